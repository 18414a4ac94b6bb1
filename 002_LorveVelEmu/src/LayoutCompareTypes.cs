/*
 * Kinds of layout comparison: none, by number, name or group name.
 */
namespace LorveVelEmu
{
    /// <summary>
    /// レイアウトクラスの比較方法の種類を定義します。
    /// </summary>
    public enum LayoutCompareTypes
    {
        None,
        No,
        Name,
        GroupName
    };
}
