namespace DalleTro.Elements
{
    /// <summary>
    /// 変更モード
    /// </summary>
    public enum ModifyWorldTransformMode
    {
        /// <summary>
        /// Starts at 1 to match the Win32 ModifyWorldTransform mode values.
        /// </summary>
        MWT_IDENTITY = 1,   // 単位行列に変更
        MWT_LEFTMULTIPLY,   // xForm行列に左乗り
        MWT_RIGHTMULTIPLY,  // xForm行列に右乗り

    }
}
