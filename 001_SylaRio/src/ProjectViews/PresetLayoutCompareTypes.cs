namespace SylaRio.ProjectViews
{
    /// <summary>
    /// プリセットレイアウトアイテム別名保存比較種別
    /// </summary>
    public enum PresetLayoutCompareTypes
    {
        /// <summary>なし</summary>
        None,
        /// <summary>IDのみ</summary>
        No,
        /// <summary>名称とID</summary>
        Name,
    }
}
