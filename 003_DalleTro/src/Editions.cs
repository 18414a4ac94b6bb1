namespace DalleTro
{
    /// <summary>
    /// エディション
    /// </summary>
    public enum Editions
    {
        /// <summary>標準版</summary>
        Standard = 0,
        /// <summary>プロフェッショナル版</summary>
        Professional = 1,
    }
}
