using System;
using System.Runtime.Serialization;
using DalleTro.Language;

namespace DalleTro.Projects
{
    /// <summary>
    ///  非対応データ形式エラー
    /// </summary>
    public class NotSupportedFormatException : ApplicationException
    {
        /// <summary>
        /// デフォルトのコンストラクタ
        /// </summary>
        public NotSupportedFormatException()
            : base(ErrorMessage.NotSupportedFile)
        {
        }
        
        /// <summary>
        /// メッセージを指定して、NotSupportedFormatException クラスのインスタンスを初期化します
        /// </summary>
        /// <param name="message">エラーの原因を説明するメッセージ</param>
        public NotSupportedFormatException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// NotSupportedFormatExceptionクラスの新しいインスタンスを、
        /// 指定したエラー メッセージと、この例外の原因である内部例外への参照を格納して初期化します。
        /// </summary>
        /// <param name="message">エラーの原因を説明するエラー メッセージ</param>
        /// <param name="innerException">現在の例外の原因である例外
        /// innerException パラメータが null でない場合、現在の例外は、内部例外が catch されたときに raise されます。</param>
        public NotSupportedFormatException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// NotSupportedFormatException の新しいインスタンスを初期化します。 
        /// 指定したNotSupportedFormatException とコンテキストを使用します。
        /// </summary>
        /// <param name="info">スローされている例外に関するシリアル化されたオブジェクト データを保持している SerializationInfo</param>
        /// <param name="context">転送元または転送先に関するコンテキスト情報を含む他、転送ストリームに関する情報を含んでいる StreamingContext</param>
        public NotSupportedFormatException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
