namespace DalleTro.Elements
{
    /// <summary>
    /// グラフィックスモード
    /// </summary>
    public enum GraphicsModeTypes
    {
        /// <summary>
        /// Starts at 1 to match the Win32 graphics mode constants.
        /// </summary>
        GM_COMPATIBLE = 1,  // WINDOSバージョン間の互換性を守る
        GM_ADVANCED,        // WINDOSバージョン固有の機能を拡張
    }
}
