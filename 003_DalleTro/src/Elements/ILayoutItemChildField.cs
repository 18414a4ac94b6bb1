/*
 * Lets a nested field report the LayoutItemField that contains it.
 */
namespace DalleTro.Elements
{
    /// <summary>
    /// 自身が含まれる親
    /// </summary>
    public interface ILayoutItemChildField
    {
        LayoutItemField Parent { get; }
    }
}
