namespace DalleTro
{
    /// <summary>
    /// メッセージの重要度
    /// </summary>
    public enum MessageSeverity
    {
        /// <summary>情報</summary>
        Information = 0,
        /// <summary>警告</summary>
        Warning = 1,
        /// <summary>エラー</summary>
        Error = 2,
    }
}
