/*
 * Describes the barcode wizard settings for a printer: whether the wizard is available and a list
 * of barcode formats. The object can be read two ways. The XmlSerializer attributes map the flag
 * and the format array, and the static Read walks the XML by hand. Both routes use the element
 * names BarcodeWizardInfo and BarcodeFormatInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Xml;

namespace DalleTro.PrinterInfos
{
	/// <summary>
	/// プリンタ可変長バーコードウィザード情報
	/// </summary>
	[Serializable()]
	public class PrinterBarcodeWizardInfo
	{
		#region XML Serialize

		/// <summary>
		/// BarcodeWizardInfo要素名
		/// </summary>
		[XmlIgnore]
		public const string TAG_BarcodeWizardInfo = "BarcodeWizardInfo";

		// Classフィールド
		/// <summary>
		/// IsAvailableWizard要素名
		/// </summary>
		[XmlIgnore]
		private const string TAG_IsAvailableWizard = "IsAvailableWizard";

		#endregion

		/// <summary>
		/// 結果表示フラグ
		/// </summary>
		[XmlIgnore]
		private bool mIsAvailableWizard;

		/// <summary>
		/// バーコードフォーマットリスト
		/// </summary>
		[XmlIgnore]
		private List<PrinterBarcodeFormatInfo> mFormats;


		// コンストラクタ
		public PrinterBarcodeWizardInfo()
		{
			// The wizard counts as available unless the XML says otherwise; the format list starts
			// empty.
			this.mIsAvailableWizard = true;
			this.mFormats = new List<PrinterBarcodeFormatInfo>();
		}

		/// <summary>
		/// 结果显示标志
		/// </summary>
		[XmlElement(ElementName = TAG_IsAvailableWizard)]
		public bool IsAvailableWizard
		{
			get
			{
				return this.mIsAvailableWizard;
			}
			set
			{
				this.mIsAvailableWizard = value;
			}
		}

		/// <summary>
		/// 条形码格式列表
		/// </summary>
		[XmlIgnore]
		public IList<PrinterBarcodeFormatInfo> FormatList
		{
			// Returns the live list, so callers that add or remove entries change this object
			// directly.
			get
			{
				return this.mFormats;
			}
		}

		/// <summary>
		/// Serializer-facing view of the list: the getter hands out a copy, and the setter replaces
		/// all entries, so AddRange throws ArgumentNullException if null is assigned.
		/// </summary>
		[XmlElement(ElementName = "BarcodeFormatInfo")]
		public PrinterBarcodeFormatInfo[] FormatArray
		{
			get
			{
				return this.mFormats.ToArray();
			}
			set
			{
				this.mFormats.Clear();
				this.mFormats.AddRange(value);
			}
		}

		/// <summary>
		/// XmlReaderの読み込み処理
		/// </summary>
		/// <param name="reader">対象のXMLReader</param>
		/// <returns>プリンタバーコードウィザード情報</returns>
		public static PrinterBarcodeWizardInfo Read(XmlReader reader)
		{
			PrinterBarcodeWizardInfo printerBarcodeWizardInfo = new PrinterBarcodeWizardInfo();

			if (!reader.IsStartElement(TAG_BarcodeWizardInfo))
			{
				reader.ReadToDescendant(TAG_BarcodeWizardInfo);
			}
			// An empty element is consumed whole and the defaults are returned, which keeps the
			// wizard available with no formats.
			if (reader.IsEmptyElement)
			{
				reader.ReadStartElement(TAG_BarcodeWizardInfo);
				return printerBarcodeWizardInfo;
			}
			reader.ReadStartElement(TAG_BarcodeWizardInfo);
			// Children are handled until the matching end tag or EOF; an unknown element is
			// entered one node at a time, so its descendants are visited too.
			while (reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_BarcodeWizardInfo)
			{
				if (reader.EOF)
				{
					break;
				}
				if (reader.IsStartElement())
				{
					switch (reader.Name)
					{
						// 結果表示フラグ
						case TAG_IsAvailableWizard:
							printerBarcodeWizardInfo.mIsAvailableWizard = reader.ReadElementContentAsBoolean();
							break;
						// 単項目バーコード情報
						case "BarcodeFormatInfo":
							// Each BarcodeFormatInfo child is parsed by
							// PrinterBarcodeFormatInfo.Read and appended in document order; this
							// name must stay the same as the XmlElement name on FormatArray.
							printerBarcodeWizardInfo.mFormats.Add(PrinterBarcodeFormatInfo.Read(reader));
							break;
						default:
							reader.Read();
							break;
					}
				}
				else
				{
					// 想定していない真似

					// 1Nodeすすめる
					reader.Read();
				}
			}
			reader.ReadEndElement();

			return printerBarcodeWizardInfo;
		}
	}
}
