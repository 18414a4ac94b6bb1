namespace SylaRio.ProjectViews
{
    /// <summary>
    /// プリセットデータ別名保存比較種別
    /// </summary>
    public enum PresetDataCompareTypes
    {
        /// <summary>なし</summary>
        None,
        /// <summary>名称</summary>
        Name,
        /// <summary>テンプレート名</summary>
        TemplateName,
    }
}
