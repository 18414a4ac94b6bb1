/*
 * Says where a graphic comes from; Unknown is value 0 and so is the default.
 */
namespace DalleTro.Elements
{
    public enum GraphicGuiTypes
    {
        /// <summary>未設定</summary>
        Unknown,
        /// <summary>直接取り込み</summary>
        Direct,
        /// <summary>項目（固定）</summary>
        Project,
        /// <summary>図形データ形式</summary>
        ProjectDataSet,
    }
}
