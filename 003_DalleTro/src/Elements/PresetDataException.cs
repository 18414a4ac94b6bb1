namespace DalleTro.Elements
{
  /// <summary>
  /// データプリセット時の個別レコードの問題を表す例外
  /// </summary>
  public class PresetDataException : System.Exception
  {
    /// <summary>レコード番号</summary>
    private int mRecordNo;
    
    /// <summary>Error / Warning / Informationの区別</summary>
    private MessageSeverity mSeverity;	
    
    /// <summary>標識番号</summary>
    private string mLayoutNoString;
    
    /// <summary>標識名</summary>
    private string mLayoutName;
    
    /// <summary>項目名</summary>
    private string mFieldName;
    
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public PresetDataException()
    {
      // Defaults for an exception with no record context: record 0, Error severity, and empty
      // strings rather than null, so the getters never return null here.
      mRecordNo = 0;
      mSeverity = MessageSeverity.Error;
      mLayoutNoString = string.Empty;
      mLayoutName = string.Empty;
      mFieldName = string.Empty;
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="message">異常に関する説明</param>
    public PresetDataException(string message) : base(message)
    {
      // The same defaults as the parameterless constructor; only the message is set.
      mRecordNo = 0;
      mSeverity = MessageSeverity.Error;
      mLayoutNoString = string.Empty;
      mLayoutName = string.Empty;
      mFieldName = string.Empty;
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="recordNo">レコード番号</param>
    /// <param name="severity">Error / Warning / Informationの区別</param>
    /// <param name="layoutNoString">標識番号</param>
    /// <param name="layoutName">標識名</param>
    /// <param name="fieldName">項目名</param>
    /// <param name="message">異常に関する説明</param>
    public PresetDataException(int recordNo, MessageSeverity severity, string layoutNoString, string layoutName, string fieldName, string message) : base(message)
    {
      // Values are stored as given. Null strings are not replaced with empty strings on this path,
      // so LayoutNoString, LayoutName and FieldName can return null.
      mRecordNo = recordNo;
      mSeverity = severity;
      mLayoutNoString = layoutNoString;
      mLayoutName = layoutName;
      mFieldName = fieldName;
    }
    
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="message">必要に応じて設定する文字列</param>
    /// <param name="innerException">内部例外</param>
    public PresetDataException(string message, System.Exception innerException) : base(message, innerException)
    {
      // The same defaults as the parameterless constructor. The message and inner exception go to
      // the base class.
      mRecordNo = 0;
      mSeverity = MessageSeverity.Error;
      mLayoutNoString = string.Empty;
      mLayoutName = string.Empty;
      mFieldName = string.Empty;
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="recordNo">レコード番号</param>
    /// <param name="severity">Error / Warning / Informationの区別</param>
    /// <param name="layoutNoString">標識番号</param>
    /// <param name="layoutName">標識名</param>
    /// <param name="fieldName">項目名</param>
    /// <param name="message">異常に関する説明</param>
    /// <param name="innerException">内部例外</param>
    public PresetDataException(int recordNo, MessageSeverity severity, string layoutNoString, string layoutName, string fieldName, string message, System.Exception innerException) : base(message, innerException)
    {
      // Values are stored as given, with no null-to-empty replacement, unlike the constructors
      // without record details.
      mRecordNo = recordNo;
      mSeverity = severity;
      mLayoutNoString = layoutNoString;
      mLayoutName = layoutName;
      mFieldName = fieldName;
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
    protected PresetDataException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
    {
    }
    
    /// <summary>
    /// レコード番号
    /// </summary>
    public int RecordNo
    {
      // This is 0 when no record number was supplied, and also after deserialization, because the
      // fields are not serialized.
      get { return mRecordNo; }
    }

    /// <summary>
    /// Error / Warning / Informationの区別
    /// </summary>
    public MessageSeverity Severity
    {
      // The severity defaults to Error, so an exception built without details is always treated as
      // an error.
      get { return mSeverity; }
    }

    /// <summary>
    /// 標識番号
    /// </summary>
    public string LayoutNoString
    {
      get { return mLayoutNoString; }
    }

    /// <summary>
    /// 標識名
    /// </summary>
    public string LayoutName
    {
      get { return mLayoutName; }
    }

    /// <summary>
    /// 項目名
    /// </summary>
    public string FieldName
    {
      get { return mFieldName; }
    }
  }//class
}//namespace
