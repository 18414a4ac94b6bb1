namespace DalleTro.Elements
{
    /// <summary>
    /// 角丸四角形の形状種別
    /// </summary>
    public enum RoundRectType
    {
        /// <summary>おさまらない場合、四角形。</summary>
        Square,
        /// <summary>おさまらない場合、角丸長方形。</summary>
        RoundedCorner,
        /// <summary>おさまらない場合、横長卵形。</summary>
        HorizontalOval,
        /// <summary>おさまらない場合、縦長卵形。</summary>
        VerticalOval,
        /// <summary>おさまらない場合、正円。</summary>
        Circle,
    }
}
