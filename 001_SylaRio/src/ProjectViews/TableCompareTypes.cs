namespace SylaRio.ProjectViews
{
    /// <summary>
    /// テーブルアイテム別名保存比較種別
    /// </summary>
    public enum TableCompareTypes
    {
        /// <summary>なし</summary>
        None,
        /// <summary>IDのみ</summary>
        No,
        /// <summary>名称とID</summary>
        Name,
    }
}
