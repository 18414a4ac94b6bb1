namespace SylaRio
{
    /// <summary>
    /// セル背景色変更用列挙
    /// </summary>
    public enum CellColorSetting
    {
        /// <summary>
        /// インポートエラー時用
        /// </summary>
        mImportErrorBackGoroundCellColor,

        /// <summary>
        /// 書込み不可背景セル色
        /// </summary>
        mNotWritableBackGoroundCellColor,

        /// <summary>
        /// 明るいグレー
        /// </summary>
        mCellColorGray,
        
        /// <summary>
        /// 白色
        /// </summary>
        mCellColorWhite,

        /// <summary>
        /// 細目モードに上手に戻す為、色のないモード
        /// </summary>
        mDefaultColor
    };
}
