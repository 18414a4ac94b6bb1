namespace DalleTro.CommandBuilder
{
    /// <summary>
    /// Says which node a field entry refers to: the item itself, one of up to three join targets, a
    /// child or a reference.
    /// </summary>
    public enum FieldNode
    {
        /// <summary>
        /// 自身
        /// </summary>
        Owner,
        /// <summary>
        /// 結合先1
        /// </summary>
        Join1,
        /// <summary>
        /// 結合先2
        /// </summary>
        Join2,
        /// <summary>
        /// 結合先3
        /// </summary>
        Join3,
        /// <summary>
        /// 子ノード
        /// </summary>
        Child,
        /// <summary>
        /// 参照先
        /// </summary>
        Reference,
        /// <summary>
        /// Has no explicit value, so it follows Reference in order.
        /// </summary>
        LCD
    }

}
