namespace DalleTro.Elements
{
    /// <summary>
    /// フォントファミリー；内部でPitchAndFamilyに対するビットフラグの形で管理される。
    /// </summary>
    public enum LogFontFamily : byte
    {
        /// <summary>製作者を問わない。</summary>
        FF_DONTCARE = 0 << 4,     // Dont care or don't know.
        /// <summary>ローマン式可変幅フォント(セリフあり)</summary>
        FF_ROMAN = 1 << 4,        // Variable stroke width, serifed.
        /// <summary>スイス式可変幅フォント(セリフなし)</summary>
        FF_SWISS = 2 << 4,        // Variable stroke width, sans-serifed. 
        /// <summary>等幅フォント</summary>
        FF_MODERN = 3 << 4,       // Constant stroke width, serifed or sans-serifed.
        /// <summary>筆記体の形をしたフォント。</summary>
        FF_SCRIPT = 4 << 4,       // Cursive, etc.
        /// <summary>それ以外のフォント。</summary>
        FF_DECORATIVE = 5 << 4    // Old English, etc.
    }
}
