namespace LorveVelEmu.GridTextEx
{
    /// <summary>
    /// PopupClosed イベントを処理するメソッドを表します。
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクトを指定します。</param>
    /// <param name="e">イベント データを指定します。</param>
    public delegate void PopupClosedEventHandler(object sender, PopupClosedEventArgs e);
}
