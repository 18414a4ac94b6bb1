namespace DalleTro.Elements
{
  /// <summary>
  /// DataSetメソッドから出力される例外
  /// </summary>
  /// <remarks>例外が発生した場合は、内部状態を変更しないものとする。</remarks>
  public class DataSetException : System.Exception
  {
    /// <summary>項目の名称</summary>
    protected string mItemName;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="itemName">項目の名称</param>
    /// <param name="message">エラーの説明</param>
    public DataSetException(string itemName, string message)
      : base(message)
    {
      // The item name is kept for subclasses only; this class exposes no public accessor for it.
      mItemName = itemName;
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="itemName">項目の名称</param>
    /// <param name="message">エラーの説明</param>
    /// <param name="innerException">内部例外</param>
    public DataSetException(string itemName, string message, System.Exception innerException)
      : base(message, innerException)
    {
      // The item name is stored the same way as in the two-argument constructor; only the inner
      // exception differs.
      mItemName = itemName;
    }
	}//class
}//namespace
