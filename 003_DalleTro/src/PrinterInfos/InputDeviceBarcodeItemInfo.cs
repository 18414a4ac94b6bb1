/*
 * Reads one BarcodeItem element from an XmlReader into read-only values: a maximum field length
 * and three flags for which data types can be taken in. Read walks the element's children by name
 * and leaves the reader just past the closing tag.
 */
using System.Xml;

namespace DalleTro.PrinterInfos
{
	/// <summary>
	/// バーコードに取り込めるデータの情報を表現するためのクラスファイルです。
	/// </summary>
	public class InputDeviceBarcodeItemInfo
	{
		#region フィールド・プロパティ・タグ

        /// <summary>
		/// データ項目の最大文字数を表すフィールドです。
		/// </summary>
		private int mFieldLengthMax;

		/// <summary>
		/// 入力型データが取り込むことができるかどうかの説明
		/// </summary>
		private bool mIsAvailableDataTypeInput;

		/// <summary>
		/// 結合型データが取り込むことができるかどうかの説明
		/// </summary>
		private bool mIsAvailableDataTypeJoined;

		/// <summary>
		/// 参照型データが取り込むことができるかどうかの説明
		/// </summary>
		private bool mIsAvailableDataTypeReference;

		/// <summary>
		/// バーコード情報を表すXMLタグ
		/// </summary>
		public const string TAG_BarcodeItem = @"BarcodeItem";

		/// <summary>
		/// データ項目の最大文字数を表すXMLタグ
		/// </summary>
		private const string TAG_FieldLengthMax = @"FieldLengthMax";

		/// <summary>
		/// 入力型データが取り込むことができるかどうかを表すXMLタグ
		/// </summary>
		private const string TAG_IsAvailableDataTypeInput = @"IsAvailableDataTypeInput";

		/// <summary>
		/// 結合型データが取り込むことができるかどうかを表すXMLタグ
		/// </summary>
		private const string TAG_IsAvailableDataTypeJoined = @"IsAvailableDataTypeJoined";

		/// <summary>
		/// 参照型データが取り込むことができるかどうかを表すXMLタグ
		/// </summary>
		private const string TAG_IsAvailableDataTypeReference = @"IsAvailableDataTypeReference";

		/// <summary>
		/// データ項目の最大文字数を取得するプロパティです。
		/// </summary>
		public int FieldLengthMax
		{
			get
			{
				return mFieldLengthMax;
			}
		}

		/// <summary>
		/// 入力型データが取り込むことができるかどうかを取得するプロパティです。
		/// </summary>
		public bool IsAvailableDataTypeInput
		{
			get
			{
				return mIsAvailableDataTypeInput;
			}
		}

		/// <summary>
		/// 結合型データが取り込むことができるかどうかを取得するプロパティです。
		/// </summary>
		public bool IsAvailableDataTypeJoined
		{
			get
			{
				return mIsAvailableDataTypeJoined;
			}
		}

		/// <summary>
		/// 参照型データが取り込むことができるかどうかを取得するプロパティです。
		/// </summary>
		public bool IsAvailableDataTypeReference
		{
			get
			{
				return mIsAvailableDataTypeReference;
			}
		}
		#endregion

		#region メソッド

		/// <summary>
		/// 指定したXmlReaderからバーコード情報を作成します。
		/// </summary>
		/// <param name="reader">XmlReader</param>
		/// <returns>読み込んだバーコード情報</returns>
		public static InputDeviceBarcodeItemInfo Read(XmlReader reader)
		{
			// Any value whose child element is missing stays at its default of 0 or false.
			InputDeviceBarcodeItemInfo lBarcodeItem = new InputDeviceBarcodeItemInfo();

			// If the reader is not on a BarcodeItem start tag, it moves down to the first
			// descendant with that name. If there is none, ReadStartElement then throws an
			// XmlException.
			if (!reader.IsStartElement(TAG_BarcodeItem))
			{
				reader.ReadToDescendant(TAG_BarcodeItem);
			}
			// IsEmptyElement has to be read before ReadStartElement moves the reader off the tag.
			// A self-closing BarcodeItem has no children and no end tag to consume, so the method
			// returns early with the defaults.
			bool lIsEmpty = reader.IsEmptyElement;
			reader.ReadStartElement(TAG_BarcodeItem);
			if (lIsEmpty)
			{
				return lBarcodeItem;
			}
			// Loops until the matching end tag or the end of input, visiting one node at a time.
			while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_BarcodeItem) && !reader.EOF)
			{
				if (reader.IsStartElement())
				{
					switch (reader.Name)
					{
						case TAG_FieldLengthMax:
							// ReadElementContentAsInt consumes the whole child element, including
							// its end tag, so no extra Read is needed. It throws if the text is
							// not an integer.
							lBarcodeItem.mFieldLengthMax = reader.ReadElementContentAsInt();
							break;

						case TAG_IsAvailableDataTypeInput:
							// Boolean children accept the XML Schema forms "true", "false", "1"
							// and "0".
							lBarcodeItem.mIsAvailableDataTypeInput = reader.ReadElementContentAsBoolean();
							break;

						case TAG_IsAvailableDataTypeJoined:
							lBarcodeItem.mIsAvailableDataTypeJoined = reader.ReadElementContentAsBoolean();
							break;

						case TAG_IsAvailableDataTypeReference:
							lBarcodeItem.mIsAvailableDataTypeReference = reader.ReadElementContentAsBoolean();
							break;

						default:
							// An unrecognized element is stepped into rather than skipped, so its
							// children are still checked by this switch on later passes.
							reader.Read();
							break;
					}
				}
				else
				{
					// Text, whitespace, comments and the end tags of stepped-into elements are
					// passed one node at a time.
					reader.Read();
				}
			}
			// Consumes the closing BarcodeItem tag, so the caller's reader sits on whatever
			// follows it.
			reader.ReadEndElement();

			return lBarcodeItem;
		}
		#endregion
	}
}
