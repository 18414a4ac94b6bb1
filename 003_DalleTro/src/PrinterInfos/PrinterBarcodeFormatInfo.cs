/*
 * Describes one printer barcode format: an entry type, a barcode type and an ordered list of
 * format items, read from printer-information XML by Read or through XmlSerializer via the string
 * and array properties. FormatItemListAll is the view that Equals and ToString use; it runs
 * ConstructPriceItem, which takes the first price check-digit item and first price item out of a
 * copy of the stored list, creates missing ones for the JAN-13 price types, and appends them at
 * the end. That call writes mPriceCheckDigitItem and mPriceItem, so reading FormatItemListAll,
 * Equals or ToString changes those fields.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using DisplayString = DalleTro.Language.DisplayString;

using DalleTro.Files;


namespace DalleTro.PrinterInfos
{
	/// <summary>
	/// 価格変換バーコード書式情報クラス。
	/// </summary>
	public class PrinterBarcodeFormatInfo : IEquatable<PrinterBarcodeFormatInfo>
	{
		#region 定数定義
		// プリンターバーコード書式
		[XmlIgnore]
		public const string TAG_BarcodeFormatInfo = "BarcodeFormatInfo";

		// 入力者種類
		[XmlIgnore]
		private const string TAG_EntryType = "EntryType";
		// バーコード種類
		[XmlIgnore]
		private const string TAG_BarcodeType = "BarcodeType";
		#endregion

		#region メンバー変数
		// 入力者種類
		[XmlIgnore]
		private string mEntryTypeString;
		// バーコード種類
		[XmlIgnore]
		private string mBarcodeTypeString;

		// バーコード書式項目
		[XmlIgnore]
		private List<PrinterBarcodeFormatItemInfo> mFormatItems;

		// 価格チェックデジット項目
		[XmlIgnore]
		private PrinterBarcodeFormatItemInfo mPriceCheckDigitItem;
		// 価格項目
		[XmlIgnore]
		private PrinterBarcodeFormatItemInfo mPriceItem;
		#endregion


		#region 初期化
		/// <summary>
		/// 初期化コンストラクタ。
		/// </summary>
		public PrinterBarcodeFormatInfo()
		{
			this.mEntryTypeString = string.Empty;
			this.mBarcodeTypeString = string.Empty;

			this.mFormatItems = new List<PrinterBarcodeFormatItemInfo>();
		}
		#endregion


		#region IEquatable 実装
		/// <summary>
		/// インスタンスが等しいかを判定する。
		/// </summary>
		/// <param name="other">比較するインスタンス</param>
		/// <returns>
		/// true  : 等しい場合
		/// false : 等しくない場合
		/// </returns>
		public bool Equals(PrinterBarcodeFormatInfo other)
		{
			// Only the barcode type and the full item list, price items included, are compared;
			// EntryType plays no part.
			if (other == null)
			{
				return false;
			}

			bool isEqual = true;
			if (isEqual)
			{
				if (this.BarcodeType != other.BarcodeType)
				{
					isEqual = false;
				}
			}

			if (isEqual)
			{
				IList<PrinterBarcodeFormatItemInfo> thisList = this.FormatItemListAll;
				IList<PrinterBarcodeFormatItemInfo> otherList = other.FormatItemListAll;
				// Items are compared pairwise in order, so the same items in another order are
				// unequal.
				if (thisList.Count == otherList.Count)
				{
					for (int counter = 0; counter < thisList.Count; counter++)
					{
						if (!thisList[counter].Equals(otherList[counter]))
						{
							isEqual = false;
							break;
						}
					}
				}
				else
				{
					isEqual = false;
				}
			}

			return isEqual;
		}
		#endregion


		#region ToString
		/// <summary>
		/// このインスタンスが表す文字列を返す。
		/// </summary>
		/// <returns>このインスタンスが表す文字列</returns>
		public override string ToString()
		{
			string str;

			// Example: items Code(7) and Dept(1) under a non-price type give "[Code(7)] +
			// [Dept(1)] + " followed by the check-digit label; an empty list gives an empty string
			// and no label.
			str = string.Empty;
			foreach (PrinterBarcodeFormatItemInfo item in this.FormatItemListAll)
			{
				if (!string.IsNullOrEmpty(str))
				{
					str += " + ";
				}

				int length = item.Length;
				// Invariant culture with format D keeps the length as plain digits whatever the
				// current culture is.
				string strLength = length.ToString("D", CultureInfo.InvariantCulture);
				str += "[" + item.Name + "(" + strLength + ")]";
			}

			if (!string.IsNullOrEmpty(str))
			{
				str += " + " + DisplayString.BarcodeFormatItemCD;
			}

			return str;
		}
		#endregion


		#region バーコード書式情報入力
		/// <summary>
		/// プリンターバーコード書式情報を入力する。
		/// </summary>
		/// <param name="reader">入力するXMLリーダー</param>
		/// <returns>入力したプリンターバーコード書式情報</returns>
		public static PrinterBarcodeFormatInfo Read(XmlReader reader)
		{
			PrinterBarcodeFormatInfo printerBarcodeFormatInfo = new PrinterBarcodeFormatInfo();

			if (!reader.IsStartElement(PrinterBarcodeFormatInfo.TAG_BarcodeFormatInfo))
			{
				reader.ReadToDescendant(PrinterBarcodeFormatInfo.TAG_BarcodeFormatInfo);
			}
			// IsEmptyElement must be read before ReadStartElement moves the reader; a self-closing
			// BarcodeFormatInfo has no end tag, so the method returns at once with empty strings
			// and no items.
			bool isEmptyElement = reader.IsEmptyElement;
			reader.ReadStartElement(PrinterBarcodeFormatInfo.TAG_BarcodeFormatInfo);
			if (isEmptyElement)
			{
				return printerBarcodeFormatInfo;
			}

			while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != PrinterBarcodeFormatInfo.TAG_BarcodeFormatInfo) && !reader.EOF)
			{
				if (reader.IsStartElement()) {
					switch (reader.Name)
					{
						case TAG_EntryType:
							printerBarcodeFormatInfo.mEntryTypeString = reader.ReadElementContentAsString();
							break;
						case TAG_BarcodeType:
							printerBarcodeFormatInfo.mBarcodeTypeString = reader.ReadElementContentAsString();
							break;
						case "BarcodeFormatItemInfo":
							// The loop only moves past a nested item if
							// PrinterBarcodeFormatItemInfo.Read advances the reader beyond it.
							printerBarcodeFormatInfo.mFormatItems.Add(PrinterBarcodeFormatItemInfo.Read(reader));
							break;
						default:
							reader.Read();
							break;
					}
				} else {
					reader.Read();
				}
			}
			
			reader.ReadEndElement();

			return printerBarcodeFormatInfo;
		}
		#endregion


		#region 保護メソッド
		/// <summary>
		/// 価格項目の自動生成と整列を行う。
		/// </summary>
		protected List<PrinterBarcodeFormatItemInfo> ConstructPriceItem()
		{
			// Works on a copy so the stored list keeps every item, including the price items
			// removed from the returned list.
			List<PrinterBarcodeFormatItemInfo> formatList = new List<PrinterBarcodeFormatItemInfo>(this.mFormatItems);

			PrinterBarcodeFormatItemInfo topCheckDigitItem = null;
			PrinterBarcodeFormatItemInfo topPriceItem = null;
			foreach (PrinterBarcodeFormatItemInfo item in this.mFormatItems)
			{
				switch (item.ItemType)
				{
					case BarcodeFormatItemTypes.PriceCheckDigit:
						// Only the first PriceCheckDigit and the first Price item are taken out;
						// later ones stay in the returned list at their positions.
						if (topCheckDigitItem == null)
						{
							topCheckDigitItem = item;
							this.mPriceCheckDigitItem = item;
							formatList.Remove(item);
						}
						break;
					case BarcodeFormatItemTypes.Price:
						if (topPriceItem == null)
						{
							topPriceItem = item;
							this.mPriceItem = item;
							formatList.Remove(item);
						}
						break;
					default:
						break;
				}
			}

			// Example: stored items [Code(7), Price(4), Dept(1)] with JAN13_Price return [Code,
			// Dept], and FormatItemListAll then appends a synthesized price check digit of length
			// 1 and the stored Price item.
			switch (this.BarcodeType)
			{
				case BarcodeTypes.JAN13_Price:
				case BarcodeTypes.JAN13_Price_Extension:
				case BarcodeTypes.JAN13_Price_OCR:
					// A missing item is synthesized with length 1 for the check digit and 4 for
					// the price; because the fields persist between calls, an item synthesized
					// once is reused on later calls rather than recreated.
					if (mPriceCheckDigitItem == null)
					{
						mPriceCheckDigitItem = new PrinterBarcodeFormatItemInfo();
						mPriceCheckDigitItem.ItemType = BarcodeFormatItemTypes.PriceCheckDigit;
						mPriceCheckDigitItem.Name = DisplayString.BarcodeFormatItemPriceCD;
						mPriceCheckDigitItem.Length = 1;
					}
					if (mPriceItem == null)
					{
						mPriceItem = new PrinterBarcodeFormatItemInfo();
						mPriceItem.ItemType = BarcodeFormatItemTypes.Price;
						mPriceItem.Name = DisplayString.BarcodeFormatItemPrice;
						mPriceItem.Length = 4;
					}
					break;
				default:
					// For any other barcode type both fields are cleared, so a Price or
					// PriceCheckDigit item in the stored list is dropped from FormatItemListAll
					// entirely.
					this.mPriceCheckDigitItem = null;
					this.mPriceItem = null;
					break;
			}

			return formatList;
		}
		#endregion


		#region プロパティ
		/// <summary>
		/// 入力者種類を取得する。
		/// </summary>
		[XmlIgnore]
		public EntryTypes EntryType
		{
			get
			{
				EntryTypes entryType;
				// Compares the stored string against the enum names; an empty or unrecognised
				// string falls back to User.
				if (this.mEntryTypeString == EntryTypes.Printer.ToString())
				{
					entryType = EntryTypes.Printer;
				}
				else if(this.mEntryTypeString == EntryTypes.User.ToString())
				{
					entryType = EntryTypes.User;
				}
				else
				{
					entryType = EntryTypes.User;
				}

				return entryType;
			}

			set
			{
				this.mEntryTypeString = value.ToString();
			}
		}

		/// <summary>
		/// 入力者種類を取得する。
		/// </summary>
		[XmlElement(ElementName = TAG_EntryType)]
		public string EntryTypeString
		{
			get
			{
				return this.mEntryTypeString;
			}

			set
			{
				this.mEntryTypeString = value;
			}
		}


		/// <summary>
		/// バーコード種類を取得する。
		/// </summary>
		[XmlIgnore]
		public BarcodeTypes BarcodeType
		{
			get
			{
				// Converted from the stored string on every read via
				// PrinterBarcodeInfo.StringToBarcodeType.
				BarcodeTypes barcodeType = PrinterBarcodeInfo.StringToBarcodeType(this.mBarcodeTypeString);

				return barcodeType;
			}

			set
			{
				this.mBarcodeTypeString = value.ToString();
			}
		}

		/// <summary>
		/// バーコード種類を取得する。
		/// </summary>
		[XmlElement(ElementName = TAG_BarcodeType)]
		public string BarcodeTypeString
		{
			get
			{
				return this.mBarcodeTypeString;
			}

			set
			{
				this.mBarcodeTypeString = value;
			}
		}


		/// <summary>
		/// プリンターバーコード書式項目リストを取得する。
		/// </summary>
		/// <remarks>
		/// 必ずしも入力項目ではない。
		/// </remarks>
		[XmlIgnore]
		public IList<PrinterBarcodeFormatItemInfo> FormatItemList
		{
			get
			{
				// Returns the live internal list, so callers adding or removing items change this
				// instance, unlike FormatItemListAll.
				return this.mFormatItems;
			}
		}

		/// <summary>
		/// プリンターバーコード書式項目リストを取得する。
		/// </summary>
		/// <remarks>
		/// 必ずしも入力項目ではない。
		/// </remarks>
		[XmlIgnore]
		public IList<PrinterBarcodeFormatItemInfo> FormatItemListAll
		{
			get
			{
				List<PrinterBarcodeFormatItemInfo> formatItemList = this.ConstructPriceItem();

				if (this.mPriceCheckDigitItem != null)
				{
					formatItemList.Add(this.mPriceCheckDigitItem);
				}
				if (this.mPriceItem != null)
				{
					formatItemList.Add(this.mPriceItem);
				}

				// Each call builds a new read-only list ending with the price check digit and then
				// the price when they exist.
				return formatItemList.AsReadOnly();
			}
		}

		/// <summary>
		/// プリンターバーコード書式項目の配列を取得、設定する。
		/// </summary>
		[XmlElement(ElementName = "BarcodeFormatItemInfo")]
		public PrinterBarcodeFormatItemInfo[] FormatItemArray
		{
			get
			{
				// The getter hands XmlSerializer a copy, so changes to the returned array do not
				// reach the stored list.
				return this.mFormatItems.ToArray();
			}

			set
			{
				// The list is cleared before AddRange, so a null value throws
				// ArgumentNullException after the existing items are already gone.
				this.mFormatItems.Clear();
				this.mFormatItems.AddRange(value);
			}
		}
		#endregion
	}
}
