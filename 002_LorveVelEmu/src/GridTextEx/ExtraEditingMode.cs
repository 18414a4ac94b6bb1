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
        LayoutItemOnly,
        /// <summary>
        /// Edited with this editing control and its calculator drop-down, like All.
        /// </summary>
        CustomEditingControl,
        /// <summary>
        /// Like All, and the column wraps its text, so the editor is a multi-line text box.
        /// </summary>
        Multiline
    }
}
