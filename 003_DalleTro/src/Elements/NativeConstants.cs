namespace DalleTro.Elements
{
    /// <summary>
    /// Win32APIの定数(DCTextで使う値)
    /// </summary>
    public static class NativeConstants
    {
        /// <summary>フォントの太さ:標準</summary>
        public const int FW_NORMAL = 400;
        /// <summary>グラフィックモード:拡張(ワールド変換を使う)</summary>
        public const int GM_ADVANCED = 2;
        /// <summary>背景モード:透明</summary>
        public const int TRANSPARENT = 1;
    }
}
