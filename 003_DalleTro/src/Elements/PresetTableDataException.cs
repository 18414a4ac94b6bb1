using System;
using System.Runtime.Serialization;

namespace DalleTro.Elements
{
	/// <summary>
	/// プリセット依存テーブルのデータに異常がある場合にthrowする例外
	/// </summary>
	public class PresetTableDataException : Exception
	{
		/// <summary>
		/// テーブルの何件目のレコードで発生したかを表す件数
		/// </summary>
		/// <remarks>
		/// プリセットNo、プリセット名に対応できないような場合は直前のレコードで発生している
		/// 
		/// 例外が発生しない場合は成功件数を表す
		/// </remarks>
		private int mRecordNo;
		/// <summary>
		/// 発生時のメッセージの重要度
		/// </summary>
		private MessageSeverity mSeverity;

		/// <summary>
		/// プリセットNoの文字列
		/// </summary>
		private string mPresetNoString;

		/// <summary>
		/// プリセット名
		/// </summary>
		private string mPresetName;

		/// <summary>
		/// 発生時点で使用中のフィールド名
		/// </summary>
		/// <remarks>
		/// プリセット依存テーブルの定義ファイルのフィールド名（項目名）
		/// </remarks>
		private string mFieldName;

		/// <summary>
		/// PresetTableDataExceptionクラスの新しいインスタンスを初期化します
		/// </summary>
		public PresetTableDataException()
		{
			// Zero here means no record position is known, so it should not be read as a count of
			// records loaded.
			mRecordNo = 0;
			// Error is the default severity whenever the caller gives none, so a consumer that
			// filters by severity still treats these exceptions as errors.
			mSeverity = MessageSeverity.Error;
			// The empty preset number, preset name and field name stand for "not known", so
			// message builders can join them without null checks.
			mPresetNoString = string.Empty;
			mPresetName = string.Empty;
			mFieldName = string.Empty;
		}

		/// <summary>
		/// 例外が発生した原因を表すメッセージにより初期化されたPresetTableDataExceptionクラスの新しいインスタンスを初期化します
		/// </summary>
		/// <param name="message">例外が発生した原因を説明するメッセージ</param>
		public PresetTableDataException(string message) : base(message)
		{
			// These are the same defaults as in the parameterless constructor, so an exception
			// built from a message alone cannot be told apart from one built with no arguments by
			// its properties.
			mRecordNo = 0;
			mSeverity = MessageSeverity.Error;
			mPresetNoString = string.Empty;
			mPresetName = string.Empty;
			mFieldName = string.Empty;
		}

		/// <summary>
		/// 例外の詳細情報により初期化されたPresetTableDataExceptionクラスの新しいインスタンスを初期化します
		/// </summary>
		/// <param name="recordNo">その時点でのレコードNo</param>
		/// <param name="severity">発生時のメッセージの重要度</param>
		/// <param name="presetNoString">発生時でのプリセットNo.</param>
		/// <param name="presetName">発生時でのプリセット名</param>
		/// <param name="fieldName">発生時に参照していたフィールド名</param>
		/// <param name="message">例外が発生した原因を説明するメッセージ</param>
		public PresetTableDataException(int recordNo, MessageSeverity severity, string presetNoString, string presetName, string fieldName, string message) : base(message)
		{
			// RecordNo counts records in the table. If the preset number or name cannot be
			// matched, the fault lies in the record before this one. Without an exception, the
			// same count is the number of records loaded successfully.
			mRecordNo = recordNo;
			mSeverity = severity;
			mPresetNoString = presetNoString;
			mPresetName = presetName;
			mFieldName = fieldName;
		}
		/// <summary>
		/// 指定したエラー メッセージおよびこの例外の原因である内部例外の参照を使用して、PresetTableDataExceptionクラスの新しいインスタンスを初期化します
		/// </summary>
		/// <param name="message">例外について説明しているエラー メッセージ</param>
		/// <param name="innerException">現在の例外の原因である例外。内部例外が指定されていない場合は null 参照</param>
		public PresetTableDataException(string message, Exception innerException) : base(message, innerException)
		{
			// Only the message and inner exception are carried here. The record position and
			// preset context keep the "not known" defaults, with Error as the severity.
			mRecordNo = 0;
			mSeverity = MessageSeverity.Error;
			mPresetNoString = string.Empty;
			mPresetName = string.Empty;
			mFieldName = string.Empty;
		}

		/// <summary>
		/// 例外の詳細情報、指定したエラー メッセージ、およびこの例外の原因である内部例外の参照を使用して、PresetTableDataExceptionクラスの新しいインスタンスを初期化します
		/// </summary>
		/// <param name="recordNo">その時点でのレコードNo</param>
		/// <param name="severity">発生時のメッセージの重要度</param>
		/// <param name="presetNoString">発生時でのプリセットNo.</param>
		/// <param name="presetName">発生時でのプリセット名</param>
		/// <param name="fieldName">発生時に参照していたフィールド名</param>
		/// <param name="message">例外について説明しているエラー メッセージ</param>
		/// <param name="innerException">現在の例外の原因である例外。内部例外が指定されていない場合は null 参照</param>
		public PresetTableDataException(int recordNo, MessageSeverity severity, string presetNoString, string presetName, string fieldName, string message, Exception innerException) : base(message, innerException)
		{
			// The fields are copied unchecked, so null strings or a negative record number passed
			// here come back unchanged through the properties.
			mRecordNo = recordNo;
			mSeverity = severity;
			mPresetNoString = presetNoString;
			mPresetName = presetName;
			mFieldName = fieldName;
		}
		/// <summary>
		/// シリアル化したデータを使用して、PresetTableDataExceptionクラスの新しいインスタンスを初期化します
		/// </summary>
		/// <param name="info">スローされている例外に関するシリアル化済みオブジェクト データを保持している SerializationInfo</param>
		/// <param name="context">転送元または転送先に関する文脈情報を含んでいる StreamingContext</param>
		protected PresetTableDataException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// その時点でのレコードNo
		/// </summary>
		public int RecordNo { get { return mRecordNo; }}
		/// <summary>
		/// 発生時点での重要度
		/// </summary>
		public MessageSeverity Severity { get { return mSeverity; }}
		/// <summary>
		/// 発生時点でのプリセットNoの文字列
		/// </summary>
		public string PresetNoString { get { return mPresetNoString; }}
		/// <summary>
		/// 発生時点でのプリセット名
		/// </summary>
		public string PresetName { get { return mPresetName; }}
		/// <summary>
		/// 発生時点で使用中のフィールド名
		/// </summary>
		/// <remarks>
		/// プリセット依存テーブルの定義ファイルのフィールド名（項目名）
		/// </remarks>
		public string FieldName { get { return mFieldName;}}
	}
}
