namespace DalleTro.Elements
{
  /// <summary>
  /// プリセット時に記録データがないことを示す例外
  /// </summary>
  public class PresetHeaderMismatchException : System.Exception
  {
    /// <summary>記録データ数</summary>
    private int mAvailableDataCount;
    
    /// <summary>記録データ数</summary>
    public int AvailableDataCount
    {
      // This is the count passed in at construction. After deserialization it is 0, because the
      // serialization constructor does not restore it.
      get { return mAvailableDataCount; }
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="availableDataCount">記録データ数</param>
    public PresetHeaderMismatchException(int availableDataCount) : base()
    {
      // The count is kept as given; zero or negative values are not checked.
      mAvailableDataCount = availableDataCount;
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="availableDataCount">記録データ数</param>
    /// <param name="message">エラーの説明</param>
    public PresetHeaderMismatchException(int availableDataCount, string message) : base(message)
    {
      // The count is stored as given, with the caller's message.
      mAvailableDataCount = availableDataCount;
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="availableDataCount">記録データ数</param>
    /// <param name="message">エラーの説明</param>
    /// <param name="innerException">内部例外</param>
    public PresetHeaderMismatchException(int availableDataCount, string message, System.Exception innerException) : base(message, innerException)
    {
      // The count is stored as given, with the message and the inner exception.
      mAvailableDataCount = availableDataCount;
    }
    
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="info">シリアライズ情報を保持しているオブジェクト</param>
    /// <param name="context">送信元または送信先に関するコンテキスト情報を含んでいる</param>
    /// <exception cref="System.ArgumentNullException">
    /// <para>infoがnull参照型(Visual Basicは Nothing)</para>
    /// </exception>
    /// <exception cref="System.Runtime.Serialization.SerializationException">
    /// <para>クラス名がnullであるかまたはHResultが0</para>
    /// </exception>
    public PresetHeaderMismatchException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
    {
    }
  }//class
}//namespace
