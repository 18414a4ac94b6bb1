namespace LorveVelEmu.GridTextEx
{
    /// <summary>
    /// PopupCancel イベントを処理するメソッドを表します。
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクトを指定します。</param>
    /// <param name="e">PopupCancelEventArgs クラスのインスタンスを指定します。</param>
    public delegate void PopupCancelEventHandler(object sender, PopupCancelEventArgs e);
}
