namespace SylaRio.ProjectViews
{
    /// <summary>
    /// 内字アイテム別名保存比較種別
    /// </summary>
    public enum InternalCompareTypes
    {
        /// <summary>なし</summary>
        None,
        /// <summary>名称</summary>
        Name,
        /// <summary>種別名</summary>
        TypeName,
    }
}
