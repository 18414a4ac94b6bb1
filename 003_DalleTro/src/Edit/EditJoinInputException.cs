namespace DalleTro.Edit
{
  /// <summary>
  /// ラベル連結入力での例外
  /// </summary>
  public class EditJoinInputException : System.ApplicationException
  {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public EditJoinInputException() : base()
    {
    }
    
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="message">エラー(異常)の記述</param>
    public EditJoinInputException(string message) : base(message)
    {
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="message">エラー(異常)の記述</param>
    /// <param name="innerException">内部例外</param>
    public EditJoinInputException(string message, System.Exception innerException) : base(message, innerException)
    {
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
    public EditJoinInputException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
    {
    }
	}//class
}//namespace
