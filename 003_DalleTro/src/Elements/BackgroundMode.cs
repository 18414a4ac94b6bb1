namespace DalleTro.Elements
{
    /// <summary>
    /// 背景モード
    /// </summary>
    public enum BackgroundMode
    {
        /// <summary>
        /// Numbering starts at 1 to match the Win32 background mode values.
        /// </summary>
        TRANSPARENT = 1,    // 透明
        OPAQUE,             // 不透明(背景色)
    }
}
