namespace DalleTro
{
    /// <summary>
    /// プリンタフォントのサイズ単位
    /// </summary>
    public enum PrinterFontUnit
    {
        /// <summary>未設定</summary>
        NotSet = 0,
        /// <summary>倍率</summary>
        Magnification = 1,
        /// <summary>ポイント</summary>
        Point = 2,
    }
}
