/*
 * Holds the saved settings of one barcode print item as flat public fields, which XmlSerializer
 * writes as one element each under the type name Barcode, the same type name
 * LayoutFileItemBarcodeOld2 uses. Linear-code settings sit beside the PDF417, DataMatrix, QR and
 * MaxiCode groups; the prefixed fields belong to their symbology. The parameterless constructor
 * gives every barcode field a default except Wizard, which stays false, so a new item starts as a
 * JAN-13 code of twelve zeros. The constructor taking an older item only passes it to the base
 * constructor and does not run those defaults.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

using StreamingContext = System.Runtime.Serialization.StreamingContext;
using SerializationException = System.Runtime.Serialization.SerializationException;
using SerializationInfo = System.Runtime.Serialization.SerializationInfo;
using ISerializable = System.Runtime.Serialization.ISerializable;

using DisplayString = DalleTro.Language.DisplayString;

using BarcodeTypes = DalleTro.PrinterInfos.BarcodeTypes;

namespace DalleTro.Files
{
	/// <summary>
	/// 印字項目情報クラス。
	/// </summary>
	[Serializable()]
	[XmlType(TypeName = "Barcode")]
	public class LayoutFileItemBarcode : LayoutFileItemField
	{
		#region フィールド
		/// <summary>
		/// ウィザードによるバーコード生成。
		/// </summary>
		[XmlElement(ElementName = "Wizard")]
		public Boolean Wizard;

		/// <summary>
		/// バーコードタイプ。
		/// </summary>
		[XmlElement(ElementName = "BarcodeType")]
		public BarcodeTypes BarcodeType;

		/// <summary>
		/// 入力開始。
		/// </summary>
		[XmlElement(ElementName = "InputStart")]
		public Int32 InputStart;

		/// <summary>
		/// 入力文字数。
		/// </summary>
		[XmlElement(ElementName = "InputLength")]
		public Int32 InputLength;

		/// <summary>
		/// スキャナ入力許可。
		/// </summary>
		[XmlElement(ElementName = "AllowScannerInput")]
		public Boolean AllowScannerInput;


		/// <summary>
		/// 改行幅。
		/// </summary>
		[XmlElement(ElementName = "LineFeedPitch")]
		public Int32 LineFeedPitch;

		/// <summary>
		/// ＯＣＲフォント。
		/// </summary>
		[XmlElement(ElementName = "OCRPrinterFontNo")]
		public Int32 OCRPrinterFontNo;

		/// <summary>
		/// バーの幅。
		/// </summary>
		[XmlElement(ElementName = "BarWidth")]
		public Int32 BarWidth;

		/// <summary>
		/// バーの高さ。
		/// </summary>
		[XmlElement(ElementName = "BarHeight")]
		public Int32 BarHeight;

		/// <summary>
		/// バー比率。
		/// </summary>
		[XmlElement(ElementName = "BarRatio")]
		public BarRatioTypes BarRatio;

		/// <summary>
		/// 細スペース。
		/// </summary>
		[XmlElement(ElementName = "NarrowSpace")]
		public Int32 NarrowSpace;

		/// <summary>
		/// 太スペース。
		/// </summary>
		[XmlElement(ElementName = "WideSpace")]
		public Int32 WideSpace;

		/// <summary>
		/// 細バー。
		/// </summary>
		[XmlElement(ElementName = "NarrowBar")]
		public Int32 NarrowBar;

		/// <summary>
		/// 太バー。
		/// </summary>
		[XmlElement(ElementName = "WideBar")]
		public Int32 WideBar;

		/// <summary>
		/// チェックデジットの動作。
		/// </summary>
		[XmlElement(ElementName = "CheckDigitBehavior")]
		public CheckDigitBehaviorTypes CheckDigitBehavior;

		/// <summary>
		/// 人間可読文字印字。
		/// </summary>
		[XmlElement(ElementName = "OCR")]
		public Boolean OCR;

		/// <summary>
		/// スタート・ストップ文字の使用。
		/// </summary>
		[XmlElement(ElementName = "StartStopChar")]
		public Boolean StartStopChar;

		/// <summary>
		/// スタート文字。
		/// </summary>
		[XmlElement(ElementName = "StartChar")]
		public String StartChar;

		/// <summary>
		/// ストップ文字。
		/// </summary>
		[XmlElement(ElementName = "StopChar")]
		public String StopChar;

		/// <summary>
		/// 最小モジュール幅。
		/// PDF417の細長型です。
		/// </summary>
		[XmlElement(ElementName = "PDF417_MinModuleWidth")]
		public Int32 PDF417_MinModuleWidth;

		/// <summary>
		/// 最小モジュールピッチ。
		/// PDF417の細長型です。
		/// </summary>
		[XmlElement(ElementName = "PDF417_MinModulePitch")]
		public Int32 PDF417_MinModulePitch;

		/// <summary>
		/// 誤り訂正レベル。
		/// PDF417の細長型です。
		/// </summary>
		[XmlElement(ElementName = "PDF417_SecurityLevel")]
		public Int32 PDF417_SecurityLevel;


		/// <summary>
		/// データコードワード。
		/// PDF417の細長型です。
		/// </summary>
		[XmlElement(ElementName = "PDF417_DataCodeWord")]
		public Int32 PDF417_DataCodeWord;


		/// <summary>
		/// シンボル行数。
		/// PDF417の細長型です。
		/// </summary>
		[XmlElement(ElementName = "PDF417_SymbolLineCount")]
		public Int32 PDF417_SymbolLineCount;

		/// <summary>
		/// 縦幅縮小型。
		/// PDF417の細長型です。
		/// </summary>
		[XmlElement(ElementName = "PDF417_Reduced")]
		public Boolean PDF417_Reduced;


		/// <summary>
		/// [四角型]横サイズ。
		/// </summary>
		[XmlElement(ElementName = "DataMatrix_CellSizeH")]
		public Int32 DataMatrix_CellSizeH;

		/// <summary>
		/// [四角型]縦サイズ。
		/// </summary>
		[XmlElement(ElementName = "DataMatrix_CellSizeV")]
		public Int32 DataMatrix_CellSizeV;

		/// <summary>
		/// [長方形型]行のセル数。
		/// </summary>
		[XmlElement(ElementName = "DataMatrix_CellPerLine")]
		public Int32 DataMatrix_CellPerLine;

		/// <summary>
		/// [長方形型]列数。
		/// </summary>
		[XmlElement(ElementName = "DataMatrix_LineCount")]
		public Int32 DataMatrix_LineCount;


		/// <summary>
		/// [QRコード]誤り訂正率。
		/// </summary>
		[XmlElement(ElementName = "QR_ErrorCollection")]
		public QR_ErrorCollectionTypes QR_ErrorCollection;

		/// <summary>
		/// [QRコード]セルサイズ。
		/// </summary>
		[XmlElement(ElementName = "QR_CellSize")]
		public Int32 QR_CellSize;

		/// <summary>
		/// [MAXIコード]モード。
		/// </summary>
		[XmlElement(ElementName = "MAXI_Mode")]
		public MAXI_ModeTypes MAXI_Mode;

		/// <summary>
		/// [MAXIコード]サービスクラス。
		/// </summary>
		[XmlElement(ElementName = "MAXI_ServiceClass")]
		public Int32 MAXI_ServiceClass;

		/// <summary>
		/// [MAXIコード]国名。
		/// </summary>
		[XmlElement(ElementName = "MAXI_CountryCode")]
		public Int32 MAXI_CountryCode;

		/// <summary>
		/// [MAXIコード]郵便番号。
		/// </summary>
		[XmlElement(ElementName = "MAXI_PostCode")]
		public String MAXI_PostCode;
		#endregion



		#region メソッド
		/// <summary>
		/// 初期化。
		/// </summary>
		public LayoutFileItemBarcode()
			: base()
		{
			// The sample content is twelve zeros so that Text and Length, which come from the base
			// class, agree.
			this.Text = "000000000000";
			this.Length = 12;
			// JAN-13 carries twelve data digits plus one check digit, which matches twelve input
			// characters here with CheckDigitBehavior set to Generation further down.
			this.BarcodeType = BarcodeTypes.JAN13;
			this.InputStart = 1;
			// Copies Length after it was set above, so InputLength becomes 12; placed before that
			// assignment it would take whatever the base constructor left in Length.
			this.InputLength = this.Length;
			this.AllowScannerInput = true;

			this.LineFeedPitch = 0;
			this.OCRPrinterFontNo = 0;
			// Bar width 1 and height 100 are stored as raw integers; this class attaches no unit
			// to them.
			this.BarWidth = 1;
			this.BarHeight = 100;
			this.BarRatio = BarRatioTypes.Narrow1_Wide2;

			// The explicit narrow and wide widths are stored independently of BarRatio: the
			// defaults give spaces of 2 and 4 and bars of 1 and 3, and changing BarRatio alone
			// does not update them here.
			this.NarrowSpace = 2;
			this.WideSpace = 4;
			this.NarrowBar = 1;
			this.WideBar = 3;
			this.CheckDigitBehavior = CheckDigitBehaviorTypes.Generation;
			this.OCR = true;

			// Empty strings rather than null keep StartChar and StopChar as elements when
			// XmlSerializer writes the item, and spare readers a null check.
			this.StartStopChar = false;
			this.StartChar = string.Empty;
			this.StopChar = string.Empty;

			this.PDF417_MinModuleWidth = 1;
			this.PDF417_MinModulePitch = 1;
			this.PDF417_SecurityLevel = 0;

			this.PDF417_DataCodeWord = 0;
			this.PDF417_SymbolLineCount = 0;
			this.PDF417_Reduced = false;

			// The DataMatrix defaults pair a 1 by 1 square size with zero cells per line and zero
			// lines for the rectangular form.
			this.DataMatrix_CellSizeH = 1;
			this.DataMatrix_CellSizeV = 1;
			this.DataMatrix_CellPerLine = 0;
			this.DataMatrix_LineCount = 0;

			// L is the lowest QR error-correction level, recovering about 7 percent of the symbol.
			this.QR_ErrorCollection = QR_ErrorCollectionTypes.L_7;
			this.QR_CellSize = 1;

			this.MAXI_Mode = MAXI_ModeTypes.Delivery_Numeric;
			this.MAXI_ServiceClass = 1;
			this.MAXI_CountryCode = 1;
			// The postcode is kept as a string so leading zeros, as in the default 000, survive
			// serialization.
			this.MAXI_PostCode = "000";
		}

		/// <summary>
		/// 旧バージョンからデータを引継ぐ。
		/// </summary>
		/// <param name="old">旧バージョンの印字項目情報</param>
		public LayoutFileItemBarcode(LayoutFileItemBarcodeOld2 old)
			: base(old)
		{
		}
		#endregion
	}
}
