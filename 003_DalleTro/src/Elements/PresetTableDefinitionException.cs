using System;
using System.Runtime.Serialization;

namespace DalleTro.Elements
{
	/// <summary>
	/// プリセット依存テーブルの定義ファイルに異常がある場合にthrowする例外
	/// </summary>
	public class PresetTableDefinitionException : Exception
	{
		/// <summary>
		/// 例外を発生させる契機が、プリセット依存テーブルの定義ファイルに異常ががある場合の該当項目名
		/// </summary>
		/// <remarks>
		/// プリセット依存テーブルの定義ファイルが直接的な原因でない場合は空文字とします
		/// </remarks>
		private string mFieldName;

		/// <summary>
		/// 例外が発生した原因を表すメッセージにより初期化されたPresetTableDefinitionExceptionクラスの新しいインスタンスを初期化します
		/// </summary>
		/// <param name="message">例外が発生した原因を説明するメッセージ</param>
		public PresetTableDefinitionException(string message) : base(message)
		{
			// An empty string, not null, means the definition file is not the direct cause, so
			// callers can test FieldName without a null check.
			mFieldName = string.Empty;
		}

		/// <summary>
		/// プリセット依存テーブルの定義ファイルに異常ががある場合の該当フィールド名と、例外が発生した原因を表すメッセージにより初期化されたPresetTableDefinitionExceptionクラスの新しいインスタンスを初期化します
		/// </summary>
		/// <param name="fieldName">プリセット依存テーブルの定義ファイルに異常ががある場合の該当フィールド名</param>
		/// <param name="message">例外が発生した原因を説明するメッセージ</param>
		public PresetTableDefinitionException(string fieldName, string message) : base(message)
		{
			// The field name is stored as given, so passing null makes FieldName return null
			// rather than the empty-string marker.
			mFieldName = fieldName;
		}

		/// <summary>
		/// プリセット依存テーブルの定義ファイルに異常ががある場合の該当フィールド名、例外が発生した原因を表すメッセージ、およびこの例外の原因である内部例外への参照により初期化されたPresetTableDefinitionExceptionクラスの新しいインスタンスを初期化します
		/// </summary>
		/// <param name="fieldName">プリセット依存テーブルの定義ファイルに異常ががある場合の該当フィールド名</param>
		/// <param name="message">例外が発生した原因を説明するメッセージ</param>
		/// <param name="innerException">現在の例外の原因である例外</param>
		public PresetTableDefinitionException(string fieldName, string message, Exception innerException) : base(message, innerException)
		{
			mFieldName = fieldName;
		}

		/// <summary>
		/// シリアル化したデータを使用して、PresetTableDefinitionExceptionクラスの新しいインスタンスを初期化します
		/// </summary>
		/// <param name="info">スローされている例外に関するシリアル化済みオブジェクト データを保持している SerializationInfo</param>
		/// <param name="context">転送元または転送先に関する文脈情報を含んでいる StreamingContext</param>
		protected PresetTableDefinitionException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// A deserialized instance always reports FieldName as an empty string, because the
			// field name is not read from the SerializationInfo; only the message and inner
			// exception come back through the base constructor.
			mFieldName = string.Empty;
		}

		/// <summary>
		/// 例外を発生させる契機が、プリセット依存テーブルの定義ファイルに異常ががある場合の該当項目名
		/// </summary>
		/// <remarks>
		/// プリセット依存テーブルの定義ファイルが直接的な原因でない場合は空文字とします
		/// </remarks>
		public string FieldName { get { return mFieldName;}}
	}
}
