/*
 * Holds the result message of an operation: its severity, optional file context, item name, code
 * and text. The file context can be set in the constructor or attached later with SetFileInfo.
 * FileTypeString turns the stored file type into a localized label for display.
 */
namespace DalleTro
{
	public class OperationMessage
	{
		/// <summary>オペレーションの結果を格納するメッセージの重要度です。</summary>
		private MessageSeverity mSeverity;
		/// <summary>
		/// The file type kind; FileTypeString maps it to display text.
		/// </summary>
		private MessageFileTypes mFileType;
		private string mFileName;				// オペレーションの結果を格納するメッセージのファイル名です。
		private string mItemName;				// オペレーションの結果を格納するメッセージのアイテム名です。
		private string mCode;					// オペレーションの結果を格納するメッセージのコードです。
		private string mMessage;				// オペレーションの結果を格納するメッセージのテキストです。

		#region 標準コンストラクタ/デストラクタ

		public OperationMessage(
			MessageSeverity severity, MessageFileTypes fileType, string fileName, string itemName, string code, string message)
		{
			mSeverity = severity;
			mFileType = fileType;
			mFileName = fileName;
			mItemName = itemName;
			mCode = code;
			mMessage = message;
		}
		/// <summary>
		/// For messages with no file context: the file type is None and the file name is empty, so
		/// FileTypeString and FileName both give empty strings until SetFileInfo is called.
		/// </summary>
		public OperationMessage(MessageSeverity severity, string itemName, string code, string message)
		{
			mSeverity = severity;
			mFileType = MessageFileTypes.None;
			mFileName = string.Empty;
			mItemName = itemName;
			mCode = code;
			mMessage = message;
		}

		#endregion

		#region Properties

		public MessageSeverity Severity
		{
			get { return mSeverity; }
		}
		/// <summary>
		/// Maps each file type to its localized label; Preset uses the PresetData string. None and
		/// any unlisted value give an empty string instead of throwing.
		/// </summary>
		public string FileTypeString
		{
			get
			{
				string fileTypeString;
				switch (mFileType)
				{
				case MessageFileTypes.Project:
					fileTypeString = Language.ObjectStrings.Project;
					break;
				case MessageFileTypes.PresetTable:
					fileTypeString = Language.ObjectStrings.PresetTable;
					break;
				case MessageFileTypes.PresetLayout:
					fileTypeString = Language.ObjectStrings.PresetLayout;
					break;
				case MessageFileTypes.Template:
					fileTypeString = Language.ObjectStrings.Template;
					break;
				case MessageFileTypes.Layout:
					fileTypeString = Language.ObjectStrings.Layout;
					break;
				case MessageFileTypes.Preset:
					fileTypeString = Language.ObjectStrings.PresetData;
					break;
				case MessageFileTypes.Table:
					fileTypeString = Language.ObjectStrings.Table;
					break;
				case MessageFileTypes.Graphic:
					fileTypeString = Language.ObjectStrings.Graphic;
					break;
				case MessageFileTypes.ExChar:
					fileTypeString = Language.ObjectStrings.ExChar;
					break;
				case MessageFileTypes.None:
				default:
					fileTypeString = string.Empty;
					break;
				}
				return fileTypeString;
			}
		}
		public string FileName
		{
			get { return mFileName; }
		}
		public string ItemName
		{
			get { return mItemName; }
		}
		public string Code
		{
			get { return mCode; }
		}
		public string Message
		{
			get { return mMessage; }
		}

		#endregion

		/// <summary>
		/// Attaches the file context after construction, for example to a message built with the
		/// shorter constructor once the file it relates to is known.
		/// </summary>
		public void SetFileInfo(MessageFileTypes fileType, string fileName)
		{
			mFileType = fileType;
			mFileName = fileName;
		}
	}
}
