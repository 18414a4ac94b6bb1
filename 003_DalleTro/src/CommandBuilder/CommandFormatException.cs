/*
 * Defines the exception raised when a printer command cannot be formatted, carrying the
 * BuildStatus that describes the failure. The BuildStatus constructors use its Description as the
 * exception message, so callers can show the text and still inspect the status.
 */
using System;
using System.Runtime.Serialization;

namespace DalleTro.CommandBuilder
{
	[Serializable]
	public class CommandFormatException : Exception
	{
		#region メンバ変数一覧

		private BuildStatus mBuildStatus; 					// エラーに関する情報です。

		#endregion

		#region コンストラクタ＆デストラクタ

		/// <summary>
		/// 標準のコンストラクタです。
		/// </summary>
		public CommandFormatException()
		{
		}
		/// <summary>
		/// エラーに関する情報を指定して、CommandFormatExceptionクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="buildStatus">エラーに関する情報を格納するBuildStatusオブジェクト</param>
		public CommandFormatException(BuildStatus buildStatus)
			: base(buildStatus.Description)
		{
			mBuildStatus = buildStatus;
		}
		/// <summary>
		/// Same as the BuildStatus-only constructor, but keeps the underlying exception as
		/// InnerException for chaining.
		/// </summary>
		public CommandFormatException(BuildStatus buildStatus, Exception innerException)
			: base(buildStatus.Description, innerException)
		{
			mBuildStatus = buildStatus;
		}
		protected CommandFormatException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Null when the exception came from the parameterless or serialization constructor,
		/// because only the BuildStatus constructors assign the field.
		/// </summary>
		public BuildStatus BuildStatus
		{
			get { return mBuildStatus; }
		}
		#endregion
	}
}
