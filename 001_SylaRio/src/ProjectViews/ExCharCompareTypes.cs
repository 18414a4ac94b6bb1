namespace SylaRio.ProjectViews
{
    /// <summary>
    /// 外字アイテム別名保存比較種別
    /// </summary>
    public enum ExCharCompareTypes
    {
        /// <summary>なし</summary>
        None,
        /// <summary>IDのみ</summary>
        No,
        /// <summary>名称とID</summary>
        Name,
    }
}
