namespace DalleTro.Elements
{
	/// <summary>
	/// DataSetメソッドから出力される警告
	/// </summary>
	public class DataSetWarningException : System.ComponentModel.WarningException
	{
		/// <summary>項目の名称</summary>
		protected string mItemName;
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="itemName">項目の名称</param>
		/// <param name="message">エラーの説明</param>
		public DataSetWarningException(string itemName, string message) : base(message)
		{
		  // The item name is kept for subclasses only. Deriving from WarningException lets callers
		  // tell warnings apart from DataSetException errors.
		  mItemName = itemName;
		}
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="itemName">項目の名称</param>
		/// <param name="message">エラーの説明</param>
		/// <param name="innerException">内部例外</param>
		public DataSetWarningException(string itemName, string message, System.Exception innerException) : base(message, innerException)
		{
		  // The item name is stored the same way as in the two-argument constructor; only the
		  // inner exception is added.
		  mItemName = itemName;
		}
	}//class
}//namespace
