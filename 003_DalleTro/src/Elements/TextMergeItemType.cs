/*
 * Names the parts of a layout that text merging draws from. The members have no explicit numbers,
 * so they take values 0 to 7 in the order listed, and reordering them changes every member's
 * value.
 */
namespace DalleTro.Elements
{
    public enum TextMergeItemType
    {
        /// <summary>登録番号</summary>
        LayoutNo,
        /// <summary>レイアウト名称</summary>
        LayoutName,
        /// <summary>検索名称</summary>
        SearchName,
        /// <summary>大分類</summary>
        CategoryLarge,
        /// <summary>中分類</summary>
        CategoryMiddle,
        /// <summary>小分類</summary>
        CategorySmall,
        /// <summary>コンテナマスタ</summary>
        ContainerMaster,
        /// <summary>登録データ</summary>
        DataSetField,
    }
}
