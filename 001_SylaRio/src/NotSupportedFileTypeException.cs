using System;

namespace SylaRio
{
	/// <summary>
	/// 起動時に指定されたファイルがこのツールで扱えない種類であることを表す例外です。
	/// </summary>
	[Serializable]
	public class NotSupportedFileTypeException : ApplicationException
	{
		/// <summary>
		/// 例外を作成します。
		/// </summary>
		public NotSupportedFileTypeException()
		{
		}

		/// <summary>
		/// メッセージを指定して例外を作成します。
		/// </summary>
		/// <param name="message">メッセージ</param>
		public NotSupportedFileTypeException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// メッセージと内部例外を指定して例外を作成します。
		/// </summary>
		/// <param name="message">メッセージ</param>
		/// <param name="innerException">内部例外</param>
		public NotSupportedFileTypeException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// シリアル化したデータから例外を作成します。
		/// </summary>
		protected NotSupportedFileTypeException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
