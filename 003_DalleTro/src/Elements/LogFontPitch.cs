namespace DalleTro.Elements
{
    /// <summary>
    /// フォント幅ピッチ；内部でPitchAndFamilyに対するビットフラグの形で管理される。
    /// </summary>
    public enum LogFontPitch : byte
    {
        /// <summary>既定値。フォントにまかせる。</summary>
        DEFAULT_PITCH = 0,
        /// <summary>固定ピッチ</summary>
        FIXED_PITCH = 1,
        /// <summary>可変ピッチ</summary>
        VARIABLE_PITCH = 2
    }
}
