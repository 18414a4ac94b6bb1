/*
 * Holds one printer font family read from a FontFamily XML element. It keeps the family's name,
 * its type string, outline size limits, proportional and vertical options, a code page, and lists
 * of character ranges and font members. The type string maps onto PrinterFontType, and the raster,
 * scalable and outline flags are derived from that mapping. IsInCharRange decides whether a string
 * can be printed with this family. It first checks that the given encoding round-trips the string,
 * then checks every encoded byte against the character ranges.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using DalleTro.Language;

namespace DalleTro.PrinterInfos
{
	/// <summary>
	/// プリンタフォントファミリ情報
	/// </summary>
	public class PrinterFontFamilyInfo
	{
		/// <summary>
		/// PrinterFontFamilyInfo要素名
		/// </summary>
		public const string TAG_PrinterFontFamilyInfo = "FontFamily";

		/// <summary>
		/// Name要素名
		/// </summary>
		private const string TAG_Name = "Name";
		/// <summary>
		/// Type要素名
		/// </summary>
		private const string TAG_Type = "Type";
		/// <summary>
		/// OutlineSizeMin要素名
		/// </summary>
		private const string TAG_OutlineSizeMin = "OutlineSizeMin";
		/// <summary>
		/// OutlineSizeMax要素名
		/// </summary>
		private const string TAG_OutlineSizeMax = "OutlineSizeMax";
		/// <summary>
		/// IsAvailableProportional要素名
		/// </summary>
		private const string TAG_IsAvailableProportional = "IsAvailableProportional";
		/// <summary>
		/// ProportionalWidthExpansion要素名
		/// </summary>
		private const string TAG_ProportionalWidthExpansion = "ProportionalWidthExpansion";
		/// <summary>
		/// IsAvailableVertical要素名
		/// </summary>
		private const string TAG_IsAvailableVertical = "IsAvailableVertical";
		/// <summary>
		/// CodePage要素名
		/// </summary>
		private const string TAG_CodePage = "CodePage";

		/// <summary>
		/// 字体名
		/// </summary>
		private string mName;
		/// <summary>
		/// 字体类型
		/// </summary>
		private string mType;
		/// <summary>
		/// 字体大小（下限）
		/// </summary>
		private int mOutlineSizeMin;
		/// <summary>
		/// 字体大小（上限）
		/// </summary>
		private int mOutlineSizeMax;
		/// <summary>
		/// 可否指定不定宽
		/// </summary>
		private bool mIsAvailableProportional;
		/// <summary>
		/// 不定宽时放大系数
		/// </summary>
		private float mProportionalWidthExpansion;
		/// <summary>
		/// 可否指定纵向字符
		/// </summary>
		private bool mIsAvailableVertical;
		/// <summary>
		/// 文字转换表
		/// </summary>
		private string mCodePage;
		/// <summary>
		/// 字符范围集合
		/// </summary>
		private List<PrinterCharRangeInfo> mCharRanges;
		/// <summary>
		/// 字体特殊设置集合
		/// </summary>
		private List<PrinterFontMemberInfo> mFontMembers;

		// コンストラクタ
		public PrinterFontFamilyInfo()
		{
			this.mName = string.Empty;
			this.mType = string.Empty;
			this.mOutlineSizeMin = 0;
			this.mOutlineSizeMax = 0;
			this.mIsAvailableProportional = false;
			this.mProportionalWidthExpansion = 0;
			this.mIsAvailableVertical = false;
			// The code page falls back to "us-ascii" when the XML has no CodePage element.
			this.mCodePage = "us-ascii";
			this.mCharRanges = new List<PrinterCharRangeInfo>();
			this.mFontMembers = new List<PrinterFontMemberInfo>();
		}

		/// <summary>
		/// 字体名
		/// </summary>
		public string Name
		{
			get
			{
				return this.mName;
			}
		}

		/// <summary>
		/// 字体名
		/// (Language(言語設定)をつける)
		/// </summary>
		public string DisplayName
		{
			get
			{
				// The display name is the plain name with the language prefix from DisplayString
				// put in front.
				return DisplayString.PrinterFontNamePrefix + this.mName;
			}
		}

		/// <summary>
		/// 字体类型
		/// </summary>
		public PrinterFontType Type
		{
			get
			{
				PrinterFontType type;
				// Matching is exact and case-sensitive against the enum names; an empty or
				// unmatched string, such as "ank", falls back to ANK.
				if (this.mType == PrinterFontType.ANK.ToString())
				{
					type = PrinterFontType.ANK;
				}
				else if (this.mType == PrinterFontType.Kanji.ToString())
				{
					type = PrinterFontType.Kanji;
				}
				else if (this.mType == PrinterFontType.Outline.ToString())
				{
					type = PrinterFontType.Outline;
				}
				else if (this.mType == PrinterFontType.Outline_Kanji.ToString())
				{
					type = PrinterFontType.Outline_Kanji;
				}
				else if (this.mType == PrinterFontType.Scalable.ToString())
				{
					type = PrinterFontType.Scalable;
				}
				else
				{
					type = PrinterFontType.ANK;
				}
				return type;
			}
		}

		/// <summary>
		/// ビットマップ字体判定フラグ
		/// </summary>
		public bool IsRasterFont
		{
			get
			{
				bool isRasterFont;
				// Only the three outline and scalable kinds count as non-raster; ANK, Kanji and
				// anything else report true.
				switch (this.Type)
				{
					case PrinterFontType.ANK:
					case PrinterFontType.Kanji:
					default:
						isRasterFont = true;
						break;
					case PrinterFontType.Outline:
					case PrinterFontType.Outline_Kanji:
					case PrinterFontType.Scalable:
						isRasterFont = false;
						break;
				}
				return isRasterFont;
			}
		}

		/// <summary>
		/// 可变大小字模判定フラグ
		/// </summary>
		public bool IsScalable
		{
			get
			{
				bool isScalable;
				PrinterFontType type = this.Type;
				switch (type)
				{
					// Scalable is kept apart from the outline kinds: a Scalable family is neither
					// raster nor outline.
					case PrinterFontType.Scalable:
						isScalable = true;
						break;
					default:
						isScalable = false;
						break;
				}
				return isScalable;
			}
		}

		/// <summary>
		/// 轮廓字模判定 フラグ
		/// </summary>
		public bool IsOutline
		{
			get
			{
				bool isOutline;
				PrinterFontType type = this.Type;
				switch (type)
				{
					case PrinterFontType.Outline:
					case PrinterFontType.Outline_Kanji:
						isOutline = true;
						break;
					default:
						isOutline = false;
						break;
				}
				return isOutline;
			}
		}

		/// <summary>
		/// 字体大小（下限）
		/// </summary>
		public int OutlineSizeMin
		{
			get
			{
				return this.mOutlineSizeMin;
			}
		}
		/// <summary>
		/// 字体大小（上限）
		/// </summary>
		public int OutlineSizeMax
		{
			get
			{
				return this.mOutlineSizeMax;
			}
		}
		/// <summary>
		/// 可否指定不定宽
		/// </summary>
		public bool IsAvailableProportional
		{
			get
			{
				return this.mIsAvailableProportional;
			}
		}

		/// <summary>
		/// 不定宽时放大系数
		/// </summary>
		public float ProportionalWidthExpansion
		{
			get { return this.mProportionalWidthExpansion; }
		}

		/// <summary>
		/// 可否指定纵向字符
		/// </summary>
		public bool IsAvailableVertical
		{
			get
			{
				return this.mIsAvailableVertical;
			}
		}
		/// <summary>
		/// 文字转换表
		/// </summary>
		public string CodePage
		{
			get
			{
				return this.mCodePage;
			}
		}
		/// <summary>
		/// 字符范围集合
		/// </summary>
		public IList<PrinterCharRangeInfo> CharRanges
		{
			get
			{
				// Callers get a read-only wrapper over the live list, so they cannot change it but
				// do see entries added later by Read.
				return this.mCharRanges.AsReadOnly();
			}
		}
		/// <summary>
		/// 字体特殊设置集合
		/// </summary>
		public IList<PrinterFontMemberInfo> FontMembers
		{
			get
			{
				return this.mFontMembers.AsReadOnly();
			}
		}

		/// <summary>
		/// 文字列を返す
		/// </summary>
		/// <returns>文字列</returns>
		public override string ToString()
		{
			return this.Name;
		}

		/// <summary>
		/// 指定の文字列が文字コード範囲内に収まるかをチェックする
		/// </summary>
		/// <param name="checkString">対象の文字列</param>
		/// <param name="encoding">対象の文字列が持つエンコード</param>
		/// <returns>true:範囲内にある</returns>
		public bool IsInCharRange(string checkString, Encoding encoding)
		{
			bool result = true;

			// 文字列がその文字コードを扱えるかをチェックする
			byte[] checkStringBytes = encoding.GetBytes(checkString);
			if (result)
			{
				string enDecodeString = encoding.GetString(checkStringBytes);
				if (checkString != enDecodeString)
				{
					result = false;
				}
			}

			// 各文字コードが文字コード範囲に正しくある事を判定する
			if (result && this.mCharRanges.Count > 0)
			{
				// The first byte of the encoded newline is always accepted, so line breaks pass
				// even when no range covers them.
				byte[] checkCrcNo = encoding.GetBytes("\n");
				// Bytes are checked one at a time, so every byte of a multi-byte character must
				// fall in some range. With one range 0x20–0x7E, "A\nB" gives 0x41 (in range), 0x0A
				// (newline), 0x42 (in range), and the result is true.
				foreach (byte charCode in checkStringBytes)
				{
					bool existRange = false;
					// 改行CRCチェック
					if (charCode == checkCrcNo[0])
					{
						existRange = true;
					}
					else
					{
						// 文字コードを調査
						foreach (PrinterCharRangeInfo charRange in this.mCharRanges)
						{
							// Both range bounds count as inside, and the first range that contains
							// the byte is enough.
							if (charRange.Min <= charCode && charCode <= charRange.Max)
							{
								existRange = true;
								break;
							}
						}
					}
					if (!existRange)
					{
						result = false;
						break;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// XmlReaderの読み込み処理
		/// </summary>
		/// <param name="reader">対象のXMLReader</param>
		/// <returns>プリンタフォントファミリ情報</returns>
		public static PrinterFontFamilyInfo Read(XmlReader reader)
		{
			PrinterFontFamilyInfo printerFontFamilyInfo = new PrinterFontFamilyInfo();

			// If the reader is not on a FontFamily start tag, it moves to the first FontFamily
			// descendant before the start tag is consumed.
			if (!reader.IsStartElement(PrinterFontFamilyInfo.TAG_PrinterFontFamilyInfo))
			{
				reader.ReadToDescendant(PrinterFontFamilyInfo.TAG_PrinterFontFamilyInfo);
			}
			reader.ReadStartElement(PrinterFontFamilyInfo.TAG_PrinterFontFamilyInfo);
			// Children are handled until the closing FontFamily tag or EOF. A repeated scalar
			// element overwrites the earlier value, while CharRange and FontMember entries are
			// appended in document order.
			while (reader.NodeType != XmlNodeType.EndElement || reader.Name != PrinterFontFamilyInfo.TAG_PrinterFontFamilyInfo)
			{
				if (reader.EOF)
				{
					break;
				}
				if (reader.IsStartElement())
				{
					switch (reader.Name)
					{
						case PrinterFontFamilyInfo.TAG_Name:
							// フォントファミリー名を読み取る
							printerFontFamilyInfo.mName = PrinterInfo.ReadElementContentAsLanguage(reader);
							break;
						case PrinterFontFamilyInfo.TAG_Type:
							printerFontFamilyInfo.mType = reader.ReadElementContentAsString();
							break;
						case PrinterFontFamilyInfo.TAG_OutlineSizeMin:
							printerFontFamilyInfo.mOutlineSizeMin = reader.ReadElementContentAsInt();
							break;
						case PrinterFontFamilyInfo.TAG_OutlineSizeMax:
							printerFontFamilyInfo.mOutlineSizeMax = reader.ReadElementContentAsInt();
							break;
						case PrinterFontFamilyInfo.TAG_IsAvailableProportional:
							printerFontFamilyInfo.mIsAvailableProportional = reader.ReadElementContentAsBoolean();
							break;
						case PrinterFontFamilyInfo.TAG_ProportionalWidthExpansion:
							// 不定幅字体的放大系数
							printerFontFamilyInfo.mProportionalWidthExpansion = reader.ReadElementContentAsFloat();
							break;
						case PrinterFontFamilyInfo.TAG_IsAvailableVertical:
							printerFontFamilyInfo.mIsAvailableVertical = reader.ReadElementContentAsBoolean();
							break;
						case PrinterFontFamilyInfo.TAG_CodePage:
							printerFontFamilyInfo.mCodePage = reader.ReadElementContentAsString();
							break;
						case "CharRange":
							// 文字コード範囲情報を読み取る
							printerFontFamilyInfo.mCharRanges.Add(PrinterCharRangeInfo.Read(reader, PrinterCharRangeInfo.CharRangeType.CharRange1));
							break;
						case "FontMember":
							// フォントメンバー情報を読み取る
							printerFontFamilyInfo.mFontMembers.Add(PrinterFontMemberInfo.Read(reader));
							break;
						default:
							// An unknown element is stepped into one node at a time, so its
							// children are also passed through this switch.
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

			return printerFontFamilyInfo;
		}
	}
}
