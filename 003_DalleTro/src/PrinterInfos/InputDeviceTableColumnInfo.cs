/*
 * Reads one input-device table column (number, display name and maximum length) from
 * printer-information XML and exposes the values read-only; apart from the constructor's defaults,
 * Read is where the fields get filled.
 */
using System.Xml;
using System.Xml.Serialization;

using DisplayString = DalleTro.Language.DisplayString;

using DalleTro.Files;


namespace DalleTro.PrinterInfos
{
	/// <summary>
	/// 入力デバイステーブル列情報クラス。
	/// </summary>
	public class InputDeviceTableColumnInfo
	{
		#region 定数定義
		// 入力デバイス列
		public const string TAG_TableColumn = "TableColumn";
		// 入力デバイス列番号
		private const string TAG_No = "No";
		// 入力デバイス列名
		private const string TAG_Name = "Name";
		// 入力デバイス列長
		private const string TAG_LengthMax = "LengthMax";
		#endregion

		#region メンバー変数
		// 入力デバイス列番号
		private int mNo;
		// 入力デバイス列名
		private string mName;
		// 入力デバイス列長
		private int mLengthMax;
		#endregion


		#region 初期化
		/// <summary>
		/// 初期化コンストラクタ。
		/// </summary>
		public InputDeviceTableColumnInfo()
		{
			this.mNo = 0;
			this.mName = string.Empty;
			this.mLengthMax = 0;
		}
		#endregion


		#region 入力デバイステーブル列情報入力
		/// <summary>
		/// 入力デバイステーブル列情報を入力する。
		/// </summary>
		/// <param name="reader">入力するXMLリーダー</param>
		/// <returns>入力したテーブル列情報</returns>
		public static InputDeviceTableColumnInfo Read(XmlReader reader)
		{
			InputDeviceTableColumnInfo printerConvertTableColumnInfo = new InputDeviceTableColumnInfo();

			// When the reader is not on a TableColumn start tag it moves to the first descendant
			// of that name; if none exists ReadStartElement then throws XmlException.
			if (!reader.IsStartElement(InputDeviceTableColumnInfo.TAG_TableColumn))
			{
				reader.ReadToDescendant(InputDeviceTableColumnInfo.TAG_TableColumn);
			}
			reader.ReadStartElement(InputDeviceTableColumnInfo.TAG_TableColumn);

			// Loops until the closing TableColumn tag or end of input; every branch advances the
			// reader so the loop cannot stall.
			while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != InputDeviceTableColumnInfo.TAG_TableColumn) && !reader.EOF)
			{
				if (reader.IsStartElement()) {
					switch (reader.Name)
					{
						case TAG_No:
							// ReadElementContentAsInt consumes the whole element and throws if its
							// text is not an integer.
							printerConvertTableColumnInfo.mNo = reader.ReadElementContentAsInt();
							break;
						case TAG_Name:
							printerConvertTableColumnInfo.mName = PrinterInfo.ReadElementContentAsLanguage(reader);
							break;
						case TAG_LengthMax:
							printerConvertTableColumnInfo.mLengthMax = reader.ReadElementContentAsInt();
							break;
						default:
							// Read only steps into an unknown element, so its children are still
							// visited by this loop and a nested No, Name or LengthMax would be
							// picked up.
							reader.Read();
							break;
					}
				} else {
					reader.Read();
				}
			}
			
			// Consumes the closing TableColumn tag, leaving the reader just after this column.
			reader.ReadEndElement();

			return printerConvertTableColumnInfo;
		}
		#endregion


		#region プロパティ
		public int No
		{
			get
			{
				return this.mNo;
			}
		}

		public string Name
		{
			get
			{
				return this.mName;
			}
		}

		public int LengthMax
		{
			get
			{
				return this.mLengthMax;
			}
		}
		#endregion
	}
}
