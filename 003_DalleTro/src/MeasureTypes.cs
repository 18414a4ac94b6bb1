namespace DalleTro
{
    /// <summary>
    /// 単位種別
    /// </summary>
    public enum MeasureTypes
    {
        /// <summary>未設定</summary>
        NotSet = 0,
        /// <summary>ミリ</summary>
        Mm = 1,
        /// <summary>ドット</summary>
        Dot = 2,
        /// <summary>インチ</summary>
        Inch = 3,
    }
}
