/*
 * Reports command output errors in two forms. Built with details, it describes one error in a
 * layout. Built without arguments, it is a container whose Add collects such errors so they can be
 * reported together. The inner list is exposed read-only, so Add is the only way to fill it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DalleTro.CommandBuilder
{
	/// <summary>
	/// コマンド出力のエラーを表す例外です。
	/// 引数なしで作成した例外は入れ物で、レイアウトごとのエラーを InnerCommandOutputExceptions に持ちます。
	/// </summary>
	[Serializable]
	public class CommandOutputException : Exception
	{
		#region メンバ変数一覧

		private string mLayoutName;					// レイアウト名
		private string mErrorCode;					// エラー番号
		private string mFieldName;					// 項目名
		private List<CommandOutputException> mInnerCommandOutputExceptions;	// 個々のエラー

		#endregion

		#region コンストラクタ＆デストラクタ

		/// <summary>
		/// 個々のエラーを入れる、空の例外を初期化します。
		/// </summary>
		public CommandOutputException()
		{
			// A container reports empty strings for the layout name, error code and field name.
			mLayoutName = string.Empty;
			mErrorCode = string.Empty;
			mFieldName = string.Empty;
			mInnerCommandOutputExceptions = new List<CommandOutputException>();
		}

		/// <summary>
		/// 1件のエラーを表す例外を初期化します。
		/// </summary>
		/// <param name="layoutName">レイアウト名</param>
		/// <param name="errorCode">エラー番号</param>
		/// <param name="fieldName">項目名</param>
		/// <param name="description">エラーの説明</param>
		public CommandOutputException(string layoutName, string errorCode, string fieldName, string description)
			: base(description)
		{
			mLayoutName = layoutName;
			mErrorCode = errorCode;
			mFieldName = fieldName;
			mInnerCommandOutputExceptions = new List<CommandOutputException>();
		}

		/// <summary>
		/// Only the base Exception data is restored here; the layout name, error code and field
		/// name stay null and the inner list starts empty.
		/// </summary>
		protected CommandOutputException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			mInnerCommandOutputExceptions = new List<CommandOutputException>();
		}

		#endregion

		#region Properties

		/// <summary>レイアウト名</summary>
		public string LayoutName
		{
			get { return mLayoutName; }
		}

		/// <summary>エラー番号</summary>
		public string ErrorCode
		{
			get { return mErrorCode; }
		}

		/// <summary>項目名</summary>
		public string FieldName
		{
			get { return mFieldName; }
		}

		/// <summary>この例外に入れた個々のエラー</summary>
		public IList<CommandOutputException> InnerCommandOutputExceptions
		{
			get { return mInnerCommandOutputExceptions.AsReadOnly(); }
		}

		#endregion

		#region Methods

		/// <summary>
		/// 個々のエラーを追加します。
		/// </summary>
		/// <param name="exception">エラー</param>
		public void Add(CommandOutputException exception)
		{
			// Null and duplicate entries are accepted as given.
			mInnerCommandOutputExceptions.Add(exception);
		}

		#endregion
	}
}
