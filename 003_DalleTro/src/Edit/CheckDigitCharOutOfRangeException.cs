using System;
using System.Runtime.Serialization;
using DalleTro.Language;

namespace DalleTro.Edit
{
    /// <summary>
    /// バーコードチェックデジット計算文字列範囲外例外
    /// </summary>
    public class CheckDigitCharOutOfRangeException : ApplicationException
    {
        #region Constructor
        /// <summary>
        /// 既定のエラーメッセージを使って CheckDigitCharOutOfRangeException クラスの新しいインスタンスを初期化します。
        /// </summary>
        public CheckDigitCharOutOfRangeException()
            : base(ErrorMessage.EditBarcodeCheckDigitCalcError)
        {
        }

        /// <summary>
        /// 指定したエラーメッセージを使って CheckDigitCharOutOfRangeException クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="message">エラーを説明するメッセージ。</param>
        public CheckDigitCharOutOfRangeException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// 指定したエラーメッセージと、この例外の原因となった内部例外への参照を使って CheckDigitCharOutOfRangeException クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="message">エラーを説明するメッセージ。</param>
        /// <param name="innerException">現在の例外の原因である例外。innerException パラメータが null の場合は、現在の例外は発生しません。</param>
        public CheckDigitCharOutOfRangeException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// 指定したシリアル化情報とコンテキストを使って CheckDigitCharOutOfRangeException クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="info">スローされている例外に関する、シリアル化されたオブジェクト データを格納している SerializationInfo。</param>
        /// <param name="context">転送元または転送先に関する文脈情報を含んでいる StreamingContext。</param>
        public CheckDigitCharOutOfRangeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
    }
}
