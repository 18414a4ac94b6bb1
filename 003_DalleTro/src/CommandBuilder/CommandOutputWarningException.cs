/*
 * A CommandOutputException with the same layout, error code, field and description data; only its
 * type marks the entry as a warning rather than an error.
 */
using System;
using System.Runtime.Serialization;

namespace DalleTro.CommandBuilder
{
	/// <summary>
	/// コマンド出力の警告を表す例外です。出力は行われますが、一覧に警告として表示されます。
	/// </summary>
	[Serializable]
	public class CommandOutputWarningException : CommandOutputException
	{
		/// <summary>
		/// 1件の警告を表す例外を初期化します。
		/// </summary>
		/// <param name="layoutName">レイアウト名</param>
		/// <param name="errorCode">エラー番号</param>
		/// <param name="fieldName">項目名</param>
		/// <param name="description">警告の説明</param>
		public CommandOutputWarningException(string layoutName, string errorCode, string fieldName, string description)
			: base(layoutName, errorCode, fieldName, description)
		{
		}

		/// <summary>
		/// Serialization constructor; passing to the base lets the exception be restored after
		/// serialization.
		/// </summary>
		protected CommandOutputWarningException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
