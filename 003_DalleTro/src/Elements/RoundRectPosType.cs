/*
 * Names the twelve pieces of a rounded rectangle: four corners, four straight sides and four
 * semicircular ends.
 */
namespace DalleTro.Elements
{
    /// <summary>
    /// 角丸四角形を構成する部分(四隅・四辺・半円)の位置
    /// </summary>
    public enum RoundRectPosType
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Top,
        Bottom,
        Left,
        Right,
        TopSemicircle,
        BottomSemicircle,
        LeftSemicircle,
        RightSemicircle,
    }
}
