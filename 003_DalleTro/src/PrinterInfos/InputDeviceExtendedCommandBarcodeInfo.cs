/*
 * Holds one barcode entry of the input device's extended-command settings: a barcode type name and
 * an extended command number. The entry is read from a Barcode XML element. Missing child elements
 * leave the constructor defaults in place.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace DalleTro.PrinterInfos
{
	/// <summary>
	/// プリンタ拡張コマンドバーコード情報クラス
	/// </summary>
	public class InputDeviceExtendedCommandBarcodeInfo
	{
		#region XML Serialize

		/// <summary>
		/// Barcode要素名
		/// </summary>
		public const string TAG_Barcode = "Barcode";
		/// <summary>
		/// Type要素名
		/// </summary>
		private const string TAG_Type = "Type";
		/// <summary>
		/// ExtendedCommandNo要素名
		/// </summary>
		private const string TAG_ExtendedCommandNo = "ExtendedCommandNo";

		#endregion

		/// <summary>
		/// バコードの種類
		/// </summary>
		private string mType;

		/// <summary>
		/// WDの拡張命令NO
		/// </summary>
		private int mExtendedCommandNo;

		// コンストラクタ
		public InputDeviceExtendedCommandBarcodeInfo()
		{
			// Defaults stand when the XML omits a child element: an empty type string and -1 for
			// the command number.
			this.mType = string.Empty;
			this.mExtendedCommandNo = -1;
		}

		/// <summary>
		/// バコードの種類
		/// </summary>
		public BarcodeTypes Type
		{
			get
			{
				// The raw text is converted on every read through
				// PrinterBarcodeInfo.StringToBarcodeType, so a value it does not map is handled
				// there.
				BarcodeTypes value = PrinterBarcodeInfo.StringToBarcodeType(this.mType);

				return value;
			}
		}

		/// <summary>
		/// WDの拡張命令NO
		/// </summary>
		public int ExtendedCommandNo
		{
			get
			{
				return this.mExtendedCommandNo;
			}
		}

		/// <summary>
		/// XmlReaderの読み込み処理
		/// </summary>
		/// <param name="reader">対象のXMLReader</param>
		/// <returns>プリンタ拡張コマンドバーコード情報</returns>
		public static InputDeviceExtendedCommandBarcodeInfo Read(XmlReader reader)
		{
			InputDeviceExtendedCommandBarcodeInfo inputDeviceExtendedCommandBarcodeInfo = new InputDeviceExtendedCommandBarcodeInfo();

			// If the reader is not already on a Barcode start tag, it moves to the first Barcode
			// descendant.
			if (!reader.IsStartElement(InputDeviceExtendedCommandBarcodeInfo.TAG_Barcode))
			{
				reader.ReadToDescendant(InputDeviceExtendedCommandBarcodeInfo.TAG_Barcode);
			}
			// An empty <Barcode/> is consumed and returns the defaults, since
			// ReadStartElement/ReadEndElement would not pair up for it.
			if (reader.IsStartElement(InputDeviceExtendedCommandBarcodeInfo.TAG_Barcode) && reader.IsEmptyElement)
			{
				reader.Read();
				return inputDeviceExtendedCommandBarcodeInfo;
			}
			reader.ReadStartElement(InputDeviceExtendedCommandBarcodeInfo.TAG_Barcode);
			// Loops until the closing Barcode tag; reaching EOF first leaves the loop, and
			// ReadEndElement below then fails on the reader.
			while (reader.NodeType != XmlNodeType.EndElement || reader.Name != InputDeviceExtendedCommandBarcodeInfo.TAG_Barcode)
			{
				if (reader.EOF)
				{
					break;
				}
				if (reader.IsStartElement())
				{
					switch (reader.Name)
					{
						case TAG_Type:
							// ReadElementContentAs* consume the whole child element, so the loop
							// continues at the next sibling.
							inputDeviceExtendedCommandBarcodeInfo.mType = reader.ReadElementContentAsString();
							break;
						case TAG_ExtendedCommandNo:
							inputDeviceExtendedCommandBarcodeInfo.mExtendedCommandNo = reader.ReadElementContentAsInt();
							break;
						default:
							// An unknown element is stepped into one node at a time, so its
							// descendants pass through this same loop.
							reader.Read();
							break;
					}
				}
				else
				{
					// 1Nodeすすめる
					reader.Read();
				}
			}
			reader.ReadEndElement();

			return inputDeviceExtendedCommandBarcodeInfo;
		}
	}
}
