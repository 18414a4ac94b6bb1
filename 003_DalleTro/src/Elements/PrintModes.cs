/*
 * Chooses whether printing runs page by page or by combined unit.
 */
namespace DalleTro.Elements
{
    public enum PrintModes
    {
        /// <summary>ページ単位</summary>
        Page,
        /// <summary>連結単位</summary>
        Combination,
    }
}
