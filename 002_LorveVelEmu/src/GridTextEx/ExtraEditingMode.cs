namespace LorveVelEmu.GridTextEx
{
    /// <summary>
    /// Selects which strings the collection edit dialog edits.
    /// </summary>
    public enum ExtraEditingMode
    {
        /// <summary>
        /// オブジェクトのすべての文字列をコレクション編集します。
        /// </summary>
        All,
        /// <summary>
        /// レイアウトアイテムの文字列のみをコレクション編集ダイアログを利用して編集します。
        /// </summary>
        LayoutItemOnly
    }
}
