namespace SylaRio.ProjectViews
{
    /// <summary>
    /// レイアウトアイテム別名保存比較種別
    /// </summary>
    public enum LayoutCompareTypes
    {
        /// <summary>なし</summary>
        None,
        /// <summary>IDのみ</summary>
        No,
        /// <summary>名称とID</summary>
        Name,
        /// <summary>グループ名とID</summary>
        GroupName,
    }
}
