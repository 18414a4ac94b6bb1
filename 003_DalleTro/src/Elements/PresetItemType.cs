namespace DalleTro.Elements
{
    /// <summary>
    /// プリセットの項目種別
    /// </summary>
    public enum PresetItemType
    {
        /// <summary>登録番号</summary>
        LayoutNo,
        /// <summary>レイアウト名称</summary>
        LayoutName,
        /// <summary>検索単語</summary>
        SearchWords,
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
