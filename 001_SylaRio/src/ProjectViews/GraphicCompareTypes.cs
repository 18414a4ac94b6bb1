namespace SylaRio.ProjectViews
{
    /// <summary>
    /// 画像アイテム別名保存比較種別
    /// </summary>
    public enum GraphicCompareTypes
    {
        /// <summary>なし</summary>
        None,
        /// <summary>IDのみ</summary>
        No,
        /// <summary>名称とID</summary>
        Name,
    }
}
