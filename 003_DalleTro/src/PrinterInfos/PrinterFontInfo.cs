/*
 * Holds the properties of one printer font read from a Font element: its number, its size in dots,
 * an optional barcode OCR command, the zoom ranges where bold and smoothing are allowed, and
 * LOGFONT values used to display it on screen. Read fills the fields but leaves FontFamily null.
 * FindFamily must be called afterwards with the loaded family list to link the font to the family
 * that lists its number. The two range checks combine a feature flag with inclusive minimum and
 * maximum zoom bounds applied to both axes.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace DalleTro.PrinterInfos
{
	/// <summary>
	/// プリンタフォント情報（FontInfo セクションの Font 要素ひとつ分）
	/// </summary>
	public class PrinterFontInfo
	{
		#region // 定数
		/// <summary>Font要素名</summary>
		public const string TAG_PrinterFontInfo = "Font";
		private const string TAG_No = "No";
		private const string TAG_Width = "Width";
		private const string TAG_Height = "Height";
		private const string TAG_BarcodeOCRCommand = "BarcodeOCRCommand";
		private const string TAG_IsAvailableBold = "IsAvailableBold";
		private const string TAG_IsAvailableBoldMode = "IsAvailableBoldMode";
		private const string TAG_BoldZoomMin = "BoldZoomMin";
		private const string TAG_BoldZoomMax = "BoldZoomMax";
		private const string TAG_IsAvailableSmoothing = "IsAvailableSmoothing";
		private const string TAG_SmoothingZoomMin = "SmoothingZoomMin";
		private const string TAG_SmoothingZoomMax = "SmoothingZoomMax";
		private const string TAG_LogFontHeight = "LogFontHeight";
		private const string TAG_LogFontWidth = "LogFontWidth";
		private const string TAG_LogFontEscapement = "LogFontEscapement";
		private const string TAG_LogFontOrientation = "LogFontOrientation";
		private const string TAG_LogFontWeight = "LogFontWeight";
		private const string TAG_LogFontItalic = "LogFontItalic";
		private const string TAG_LogFontUnderline = "LogFontUnderline";
		private const string TAG_LogFontStrikeOut = "LogFontStrikeOut";
		private const string TAG_LogFontCharSet = "LogFontCharSet";
		private const string TAG_LogFontOutPrecision = "LogFontOutPrecision";
		private const string TAG_LogFontClipPrecision = "LogFontClipPrecision";
		private const string TAG_LogFontQuality = "LogFontQuality";
		private const string TAG_LogFontPitchAndFamily = "LogFontPitchAndFamily";
		private const string TAG_LogFontFaceName = "LogFontFaceName";
		private const string TAG_LogFontFaceNameP = "LogFontFaceNameP";
		#endregion

		#region // メンバ変数
		private int mNo;
		private int mWidth;
		private int mHeight;
		private string mBarcodeOCRCommand;
		private bool mIsAvailableBold;
		private bool mIsAvailableBoldMode;
		private int mBoldZoomMin;
		private int mBoldZoomMax;
		private bool mIsAvailableSmoothing;
		private int mSmoothingZoomMin;
		private int mSmoothingZoomMax;
		/// <summary>
		/// Set only by FindFamily; it stays null until that method is called or when no family
		/// lists this font's number.
		/// </summary>
		private PrinterFontFamilyInfo mFontFamily;

		/// <summary>
		/// The LOGFONT fields stay 0 unless the XML supplies them. The exception is the weight,
		/// which the constructor sets to FW_NORMAL so that a font with no LogFontWeight element
		/// still gets a normal weight.
		/// </summary>
		private int mLogFontHeight;
		private int mLogFontWidth;
		private int mLogFontEscapement;
		private int mLogFontOrientation;
		private int mLogFontWeight;
		private int mLogFontItalic;
		private int mLogFontUnderline;
		private int mLogFontStrikeOut;
		private int mLogFontCharSet;
		private int mLogFontOutPrecision;
		private int mLogFontClipPrecision;
		private int mLogFontQuality;
		private int mLogFontPitchAndFamily;
		private string mLogFontFaceName;
		private string mLogFontFaceNameP;
		#endregion

		#region // コンストラクタ
		/// <summary>
		/// コンストラクタ（要素がない値の既定値）
		/// </summary>
		public PrinterFontInfo()
		{
			this.mNo = 0;
			this.mWidth = 0;
			this.mHeight = 0;
			// Empty, not null, so IsBarcodeOCR is false for a font with no BarcodeOCRCommand
			// element.
			this.mBarcodeOCRCommand = string.Empty;
			// The zoom bounds default to 1..1, so a font whose flag is set but that has no bound
			// elements allows the feature only at 1x in both directions.
			this.mBoldZoomMin = 1;
			this.mBoldZoomMax = 1;
			this.mSmoothingZoomMin = 1;
			this.mSmoothingZoomMax = 1;
			this.mLogFontWeight = DalleTro.Elements.NativeConstants.FW_NORMAL;
			this.mLogFontFaceName = string.Empty;
			this.mLogFontFaceNameP = string.Empty;
		}
		#endregion

		#region // プロパティ
		/// <summary>フォント番号</summary>
		public int No { get { return this.mNo; } }
		/// <summary>文字幅（ドット）</summary>
		public int Width { get { return this.mWidth; } }
		/// <summary>文字高さ（ドット）</summary>
		public int Height { get { return this.mHeight; } }
		/// <summary>バーコードOCR文字のコマンド（"OA"、"OB"）。OCRフォントでなければ空文字列</summary>
		public string BarcodeOCRCommand { get { return this.mBarcodeOCRCommand; } }
		/// <summary>バーコードOCRフォントかどうか</summary>
		public bool IsBarcodeOCR { get { return !string.IsNullOrEmpty(this.mBarcodeOCRCommand); } }
		/// <summary>太字が指定可能か</summary>
		public bool IsAvailableBold { get { return this.mIsAvailableBold; } }
		/// <summary>太字モードが指定可能か</summary>
		public bool IsAvailableBoldMode { get { return this.mIsAvailableBoldMode; } }
		/// <summary>太字が指定可能な倍率の下限</summary>
		public int BoldZoomMin { get { return this.mBoldZoomMin; } }
		/// <summary>太字が指定可能な倍率の上限</summary>
		public int BoldZoomMax { get { return this.mBoldZoomMax; } }
		/// <summary>スムージングが指定可能か</summary>
		public bool IsAvailableSmoothing { get { return this.mIsAvailableSmoothing; } }
		/// <summary>所属するフォントファミリ</summary>
		public PrinterFontFamilyInfo FontFamily { get { return this.mFontFamily; } }

		/// <summary>表示用LOGFONTの値</summary>
		public int LogFontHeight { get { return this.mLogFontHeight; } }
		public int LogFontWidth { get { return this.mLogFontWidth; } }
		public int LogFontEscapement { get { return this.mLogFontEscapement; } }
		public int LogFontOrientation { get { return this.mLogFontOrientation; } }
		public int LogFontWeight { get { return this.mLogFontWeight; } }
		public int LogFontItalic { get { return this.mLogFontItalic; } }
		public int LogFontUnderline { get { return this.mLogFontUnderline; } }
		public int LogFontStrikeOut { get { return this.mLogFontStrikeOut; } }
		public int LogFontCharSet { get { return this.mLogFontCharSet; } }
		public int LogFontOutPrecision { get { return this.mLogFontOutPrecision; } }
		public int LogFontClipPrecision { get { return this.mLogFontClipPrecision; } }
		public int LogFontQuality { get { return this.mLogFontQuality; } }
		public int LogFontPitchAndFamily { get { return this.mLogFontPitchAndFamily; } }
		/// <summary>表示用フォント名</summary>
		public string LogFontFaceName { get { return this.mLogFontFaceName; } }
		/// <summary>プロポーショナル表示用フォント名</summary>
		public string LogFontFaceNameP { get { return this.mLogFontFaceNameP; } }
		#endregion

		#region // メソッド
		/// <summary>
		/// 指定した倍率で太字が指定可能か（倍率は上下限を含む）
		/// </summary>
		/// <param name="height">縦倍率</param>
		/// <param name="width">横倍率</param>
		public bool IsAvailableBoldFontSize(int height, int width)
		{
			// The flag must be set, and the height zoom and width zoom must both fall inside the
			// same inclusive range. With a range of 1 to 2, (2, 1) passes and (3, 1) does not. If
			// the XML gives a minimum above the maximum, no size passes.
			return this.mIsAvailableBold
				&& (this.mBoldZoomMin <= height) && (height <= this.mBoldZoomMax)
				&& (this.mBoldZoomMin <= width) && (width <= this.mBoldZoomMax);
		}

		/// <summary>
		/// 指定した倍率でスムージングが指定可能か（倍率は上下限を含む）
		/// </summary>
		/// <param name="height">縦倍率</param>
		/// <param name="width">横倍率</param>
		public bool IsAvailableSmoothingFontSize(int height, int width)
		{
			// Uses the same rule as bold, with the smoothing flag and its own range; with the 1..1
			// defaults only (1, 1) passes.
			return this.mIsAvailableSmoothing
				&& (this.mSmoothingZoomMin <= height) && (height <= this.mSmoothingZoomMax)
				&& (this.mSmoothingZoomMin <= width) && (width <= this.mSmoothingZoomMax);
		}

		/// <summary>
		/// フォントメンバーにこのフォント番号を持つファミリを探して関連付ける
		/// </summary>
		/// <param name="listFamily">フォントファミリの一覧</param>
		/// <returns>ファミリが見つかった場合はtrue</returns>
		public bool FindFamily(List<PrinterFontFamilyInfo> listFamily)
		{
			// Clearing first means a failed search also removes a family linked by an earlier
			// call.
			this.mFontFamily = null;
			// Families are searched in list order, and the first one containing a member with the
			// same number wins; an empty list returns false.
			foreach (PrinterFontFamilyInfo family in listFamily)
			{
				foreach (PrinterFontMemberInfo member in family.FontMembers)
				{
					if (member.No == this.mNo)
					{
						this.mFontFamily = family;
						return true;
					}
				}
			}
			return false;
		}
		#endregion

		#region // XML読み込み
		/// <summary>
		/// XML読み込み
		/// </summary>
		/// <param name="reader">読み込み対象</param>
		/// <returns>フォント情報</returns>
		public static PrinterFontInfo Read(XmlReader reader)
		{
			PrinterFontInfo info = new PrinterFontInfo();
			// When the reader is not already on Font, it searches below the current node; if there
			// is no Font element, ReadStartElement then throws XmlException.
			if (!reader.IsStartElement(TAG_PrinterFontInfo))
			{
				reader.ReadToDescendant(TAG_PrinterFontInfo);
			}
			reader.ReadStartElement(TAG_PrinterFontInfo);
			// The scan ends on Font's own end tag or at end of input. Each typed read consumes its
			// whole child element, and a repeated child overwrites the earlier value.
			while (!(reader.NodeType == XmlNodeType.EndElement && reader.Name == TAG_PrinterFontInfo))
			{
				if (reader.EOF) break; // ファイルが壊れているので、Loopを終了する
				if (reader.IsStartElement())
				{
					switch (reader.Name)
					{
						// Integer children must hold a valid xs:int and boolean children an XML
						// Schema boolean, otherwise the whole read throws.
						case TAG_No: info.mNo = reader.ReadElementContentAsInt(); break;
						case TAG_Width: info.mWidth = reader.ReadElementContentAsInt(); break;
						case TAG_Height: info.mHeight = reader.ReadElementContentAsInt(); break;
						// Any non-empty text here makes IsBarcodeOCR true.
						case TAG_BarcodeOCRCommand: info.mBarcodeOCRCommand = reader.ReadElementContentAsString(); break;
						case TAG_IsAvailableBold: info.mIsAvailableBold = reader.ReadElementContentAsBoolean(); break;
						case TAG_IsAvailableBoldMode: info.mIsAvailableBoldMode = reader.ReadElementContentAsBoolean(); break;
						case TAG_BoldZoomMin: info.mBoldZoomMin = reader.ReadElementContentAsInt(); break;
						case TAG_BoldZoomMax: info.mBoldZoomMax = reader.ReadElementContentAsInt(); break;
						case TAG_IsAvailableSmoothing: info.mIsAvailableSmoothing = reader.ReadElementContentAsBoolean(); break;
						case TAG_SmoothingZoomMin: info.mSmoothingZoomMin = reader.ReadElementContentAsInt(); break;
						case TAG_SmoothingZoomMax: info.mSmoothingZoomMax = reader.ReadElementContentAsInt(); break;
						case TAG_LogFontHeight: info.mLogFontHeight = reader.ReadElementContentAsInt(); break;
						case TAG_LogFontWidth: info.mLogFontWidth = reader.ReadElementContentAsInt(); break;
						case TAG_LogFontEscapement: info.mLogFontEscapement = reader.ReadElementContentAsInt(); break;
						case TAG_LogFontOrientation: info.mLogFontOrientation = reader.ReadElementContentAsInt(); break;
						case TAG_LogFontWeight: info.mLogFontWeight = reader.ReadElementContentAsInt(); break;
						case TAG_LogFontItalic: info.mLogFontItalic = reader.ReadElementContentAsInt(); break;
						case TAG_LogFontUnderline: info.mLogFontUnderline = reader.ReadElementContentAsInt(); break;
						case TAG_LogFontStrikeOut: info.mLogFontStrikeOut = reader.ReadElementContentAsInt(); break;
						case TAG_LogFontCharSet: info.mLogFontCharSet = reader.ReadElementContentAsInt(); break;
						case TAG_LogFontOutPrecision: info.mLogFontOutPrecision = reader.ReadElementContentAsInt(); break;
						case TAG_LogFontClipPrecision: info.mLogFontClipPrecision = reader.ReadElementContentAsInt(); break;
						case TAG_LogFontQuality: info.mLogFontQuality = reader.ReadElementContentAsInt(); break;
						case TAG_LogFontPitchAndFamily: info.mLogFontPitchAndFamily = reader.ReadElementContentAsInt(); break;
						case TAG_LogFontFaceName: info.mLogFontFaceName = reader.ReadElementContentAsString(); break;
						case TAG_LogFontFaceNameP: info.mLogFontFaceNameP = reader.ReadElementContentAsString(); break;
						// Unknown start tags are only stepped into, so their inner nodes pass
						// through this same switch.
						default: reader.Read(); break;
					}
				}
				else
				{
					reader.Read();
				}
			}
			// Consuming Font's end tag leaves the reader on the next node, so consecutive Font
			// elements can be read with repeated calls.
			reader.ReadEndElement();
			return info;
		}
		#endregion
	}
}
