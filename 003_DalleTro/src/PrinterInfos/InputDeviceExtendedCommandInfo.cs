/*
 * Holds the extended-command capabilities of a printer's input function as read from XML: a set of
 * yes/no flags, one count, and lists of usable kanji fonts and barcode entries. The static Read
 * method is what fills these values; the constructor only prepares empty lists, so a new instance
 * reports every flag false, a count of 0 and no entries. Read walks the children of the
 * ExtendedCommand element, storing each recognised one into its field and handing font and barcode
 * sub-elements to their own readers. After loading, the properties expose the values read-only,
 * and GetBarcode finds a barcode entry by type through a dictionary built on its first call.
 */
namespace DalleTro.PrinterInfos {
	/// <summary>
	/// 入力機能の拡張コマンド情報
	/// </summary>
	/// <remarks>
	/// xmlファイルでの記述方法は、他の情報と同じです
	/// </remarks>
	public class InputDeviceExtendedCommandInfo {
		/// <summary>
		/// Matched exactly and case-sensitively by Read, both to find the block and to detect its
		/// closing tag; public, unlike the tag names below, which only Read uses.
		/// </summary>
		public const string TAG_ExtendedCommand = "ExtendedCommand";
		/// <summary>
		/// Each name must equal the child element name exactly, since Read compares them with
		/// reader.Name in a switch; an element spelled any other way falls to the default branch
		/// and leaves its value at false or 0.
		/// </summary>
		private const string TAG_IsNecessaryPrintQuantity = "IsNecessaryPrintQuantity";								//印刷数の必須
		private const string TAG_IsNecessaryPrintQuantityValueCommand = "IsNecessaryPrintQuantityValueCommand";	//印刷数のコマンドの必須
		private const string TAG_IsAvailablePrintQuantityName = "IsAvailablePrintQuantityName";					//印刷数の名前の有効
		private const string TAG_IsAvailableDataCheck = "IsAvailableDataCheck";									//データチェック「しない」のコマンド有効
		private const string TAG_IsAvailableBarcodeCheck = "IsAvailableBarcodeCheck";							//バーコードチェック「しない」のコマンド有効
		private const string TAG_IsAvailableBarcodeKeybordInputOnly = "IsAvailableBarcodeKeybordInputOnly";		//無印刷用バーコードは、キーボード入力のみのコマンド有効
		private const string TAG_IsAdvancedPrice = "IsAdvancedPrice";											//上位価格データの複数印刷
		private const string TAG_IsAdvancedSequenceNumber = "IsAdvancedSequenceNumber";							//上位連番データの複数印刷
		private const string TAG_IsAditionalFunctionSequenceNumber = "IsAditionalFunctionSequenceNumber";		//追加機能の連番データ処理で扱う対象本数
		/// <summary>
		/// The only numeric child; it is read as an integer, so non-integer text makes Read throw.
		/// </summary>
		private const string TAG_PrinterNoMax = "PrinterNoMax";													//プリンタNo.の指定数
		private const string TAG_IsAditionalPrinterNo = "IsAditionalPrinterNo";									//プリンタNo.のコマンドを使用した連番アップ
		private const string TAG_IsTableExpansion99 = "IsTableExpansion99";										//99テーブル展開
		private const string TAG_IsAvailableGraphicDataInput = "IsAvailableGraphicDataInput";					//イメージデータ入力の有効
		private const string TAG_IsAvailableCharacterWrap = "IsAvailableCharacterWrap";							//文字の折り返しの使用
		private const string TAG_IsAvailableFontEmbedding = "IsAvailableFontEmbedding";							//フォント埋め込み
		private const string TAG_IsAvailableVariableSizeSheet = "IsAvailableVariableSizeSheet";					//VS可変用紙
		private const string TAG_IsELabeAvailableVariableSizeSheet = "IsELabeAvailableVariableSizeSheet";		//eLabel用デジタル可変用紙
		private const string TAG_IsAvailableScalableFont = "IsAvailableScalableFont";							//拡大縮小型フォント
		private const string TAG_IsAvailableOutLineFont = "IsAvailableOutLineFont";								//アウトラインフォント

		#region Private 変数

		/// <summary>
		/// All flags start false; each is written only by Read, except the two public fields below,
		/// which any code can also assign.
		/// </summary>
		private bool mIsNecessaryPrintQuantity;								//印刷数の必須
		private bool mIsNecessaryPrintQuantityValueCommand;					//印刷数のコマンドの必須
		private bool mIsAvailablePrintQuantityName;							//印刷数の名前の有効
		private bool mIsAvailableDataCheck;									//データチェック「しない」のコマンド有効
		private bool mIsAvailableBarcodeCheck;								//バーコードチェック「しない」のコマンド有効
		private bool mIsAvailableBarcodeKeybordInputOnly;					//無印刷用バーコードは、キーボード入力のみのコマンド有効
		private bool mIsAdvancedPrice;										//上位価格データの複数印刷
		private bool mIsAdvancedSequenceNumber;								//上位連番データの複数印刷
		private bool mIsAditionalFunctionSequenceNumber;					//追加機能の連番データ処理で扱う対象本数
		/// <summary>
		/// Stays 0 when the PrinterNoMax element is absent.
		/// </summary>
		private int mPrinterNoMax;											//プリンタNo.の指定数
		public bool mIsAditionalPrinterNo;							//プリンタNo.のコマンドを使用した連番アップ
		public bool mIsTableExpansion99;								//99テーブル展開
		private bool mIsAvailableGraphicDataInput;							//イメージデータ入力の有効
		private bool mIsAvailableCharacterWrap;								//文字の折り返しの使用
		private bool mIsAvailableFontEmbedding;								//フォント埋め込み
		private bool mIsAvailableVariableSizeSheet;							//VS可変用紙
		private bool mIsELabeAvailableVariableSizeSheet;					//eLabel用デジタル可変用紙
		private bool mIsAvailableScalableFont;								//拡大縮小型フォント
		private bool mIsAvailableOutLineFont;								//アウトラインフォント

		/// <summary>
		/// Filled by Read in document order; repeated entries are all kept.
		/// </summary>
		private System.Collections.Generic.List<InputDeviceExtendedCommandEnableKanjiFontInfo> mEnableKanjiFonts;
		private System.Collections.Generic.List<InputDeviceExtendedCommandBarcodeInfo> mBarcodes;
		/// <summary>
		/// Lookup cache for GetBarcode, null until that method is first called.
		/// </summary>
		private System.Collections.Generic.Dictionary<BarcodeTypes, InputDeviceExtendedCommandBarcodeInfo> mBarcodeDictionary;

		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public InputDeviceExtendedCommandInfo() {
			// The two lists are created up front so Read can append to them and the list
			// properties always have a list to wrap; the dictionary is left for GetBarcode to
			// build.
			this.mEnableKanjiFonts = new System.Collections.Generic.List<InputDeviceExtendedCommandEnableKanjiFontInfo>();
			this.mBarcodes = new System.Collections.Generic.List<InputDeviceExtendedCommandBarcodeInfo>();
		}

		/// <summary>
		/// 印刷数の必須
		/// </summary>
		public bool IsNecessaryPrintQuantity {
			// These getters return what Read stored from the matching element, or false when that
			// element never appeared.
			get { return this.mIsNecessaryPrintQuantity; }
		}

		/// <summary>
		/// 印刷数のコマンドの必須
		/// </summary>
		public bool IsNecessaryPrintQuantityValueCommand {
			get { return this.mIsNecessaryPrintQuantityValueCommand; }
		}

		/// <summary>
		/// 印刷数の名前の有効
		/// </summary>
		public bool IsAvailablePrintQuantityName {
			get { return this.mIsAvailablePrintQuantityName; }
		}

		/// <summary>
		/// データチェック「しない」のコマンド有効
		/// </summary>
		public bool IsAvailableDataCheck {
			get { return this.mIsAvailableDataCheck; }
		}

		/// <summary>
		/// バーコードチェック「しない」のコマンド有効
		/// </summary>
		public bool IsAvailableBarcodeCheck {
			get { return this.mIsAvailableBarcodeCheck; }
		}

		/// <summary>
		/// 無印刷用バーコードは、キーボード入力のみのコマンド有効
		/// </summary>
		public bool IsAvailableBarcodeKeybordInputOnly {
			get { return this.mIsAvailableBarcodeKeybordInputOnly; }
		}

		/// <summary>
		/// 上位価格データの複数印刷
		/// </summary>
		public bool IsAdvancedPrice {
			get { return this.mIsAdvancedPrice; }
		}

		/// <summary>
		/// 上位連番データの複数印刷
		/// </summary>
		public bool IsAdvancedSequenceNumber {
			get { return this.mIsAdvancedSequenceNumber; }
		}

		/// <summary>
		/// 追加機能の連番データ処理で扱う対象本数
		/// </summary>
		public bool IsAditionalFunctionSequenceNumber {
			get { return this.mIsAditionalFunctionSequenceNumber; }
		}

		/// <summary>
		/// プリンタNo.の指定数
		/// </summary>
		public int PrinterNoMax {
			get { return this.mPrinterNoMax; }
		}

		/// <summary>
		/// プリンタNo.のコマンドを使用した連番アップ
		/// </summary>
		public bool IsAditionalPrinterNo {
			// Returns the public field, so it also reflects any assignment made to that field
			// after Read.
			get { return this.mIsAditionalPrinterNo; }
		}

		/// <summary>
		/// 99テーブル展開
		/// </summary>
		public bool IsTableExpansion99 {
			get { return this.mIsTableExpansion99; }
		}

		/// <summary>
		/// イメージデータ入力の有効
		/// </summary>
		public bool IsAvailableGraphicDataInput {
			get { return this.mIsAvailableGraphicDataInput; }
		}

		/// <summary>
		/// 文字の折り返しの使用
		/// </summary>
		public bool IsAvailableCharacterWrap {
			get { return this.mIsAvailableCharacterWrap; }
		}

		/// <summary>
		/// フォント埋め込み
		/// </summary>
		public bool IsAvailableFontEmbedding {
			get { return this.mIsAvailableFontEmbedding; }
		}

		/// <summary>
		/// VS可変用紙
		/// </summary>
		public bool IsAvailableVariableSizeSheet {
			get { return this.mIsAvailableVariableSizeSheet; }
		}

		/// <summary>
		/// eLabel用デジタル可変用紙
		/// </summary>
		public bool IsELabeAvailableVariableSizeSheet {
			get { return this.mIsELabeAvailableVariableSizeSheet; }
		}

		/// <summary>
		/// 拡大縮小型フォント
		/// </summary>
		public bool IsAvailableScalableFont {
			get { return this.mIsAvailableScalableFont; }
		}

		/// <summary>
		/// アウトラインフォント
		/// </summary>
		public bool IsAvailableOutLineFont {
			get { return this.mIsAvailableOutLineFont; }
		}

		/// <summary>
		/// 使用可能な漢字フォントの情報
		/// </summary>
		public System.Collections.Generic.IList<InputDeviceExtendedCommandEnableKanjiFontInfo> EnableKanjiFonts {
			// Each call wraps the list in a new read-only view: callers can't add or remove
			// entries, the view follows the underlying list, and the entries themselves are not
			// copied.
			get { return mEnableKanjiFonts.AsReadOnly(); }
		}

		/// <summary>
		/// バーコードの種類ごとの情報
		/// </summary>
		public System.Collections.Generic.IList<InputDeviceExtendedCommandBarcodeInfo> Barcodes {
			get { return mBarcodes.AsReadOnly(); }
		}


		/// <summary>
		/// バーコードの種類から、バーコードの情報を取得
		/// </summary>
		/// <param name="barcodeType">バーコードの種類</param>
		/// <returns>バーコードの情報 見つからない場合はnull</returns>
		public InputDeviceExtendedCommandBarcodeInfo GetBarcode(BarcodeTypes barcodeType) {
			//バーコードの情報を辞書に入れてない場合
			if (mBarcodeDictionary == null) {
				//バーコードの情報を取得
				System.Collections.Generic.IList<InputDeviceExtendedCommandBarcodeInfo> barcodes = this.Barcodes;
				//バーコードの情報の辞書を設定
				mBarcodeDictionary = new System.Collections.Generic.Dictionary<BarcodeTypes, InputDeviceExtendedCommandBarcodeInfo>();
				//バーコードの種類を入れていく
				foreach (InputDeviceExtendedCommandBarcodeInfo info in barcodes) {
					// Assigning through the indexer rather than Add means a repeated barcode type
					// doesn't throw; the later entry replaces the earlier, so with two entries of
					// one type GetBarcode returns the second. The dictionary is built once and not
					// rebuilt on later calls.
					mBarcodeDictionary[info.Type] = info;
				}
			}
			//バーコードの情報の辞書にバーコードの種類がある場合
			if (mBarcodeDictionary.ContainsKey(barcodeType)) {
				//バーコードの情報を返す
				return this.mBarcodeDictionary[barcodeType];
			} else {
				//バーコードの情報がない場合はnullを返す
				return null;
			}
		}


		/// <summary>
		/// XMLから入力機能の拡張コマンドの情報を読み込む
		/// </summary>
		/// <param name="reader">XmlReader</param>
		/// <returns>入力機能の拡張コマンドの情報 エラー時null</returns>
		/// <remarks>
		/// 入力機能の拡張コマンドの情報
		/// xmlファイルでの記述方法は、他の情報と同じです
		/// </remarks>
		public static InputDeviceExtendedCommandInfo Read(System.Xml.XmlReader reader) {
			// Every value starts at its default, so any element missing from the XML leaves that
			// value false, 0 or empty.
			InputDeviceExtendedCommandInfo info = new InputDeviceExtendedCommandInfo();
			//入力機能の拡張コマンドの情報の場合
			if (!reader.IsStartElement(TAG_ExtendedCommand))
				reader.ReadToDescendant(TAG_ExtendedCommand);

			//入力機能の拡張コマンドの情報開始タグ
			reader.ReadStartElement(TAG_ExtendedCommand);
			//入力機能の拡張コマンドの情報部分で
			while (!(reader.NodeType == System.Xml.XmlNodeType.EndElement &&
							reader.Name == TAG_ExtendedCommand)) {
				// Stops the loop if the input ends before the closing ExtendedCommand tag is
				// reached.
				if (reader.EOF)//終了の場合
					break;
				//開始タグの場合以外
				if (!reader.IsStartElement()) {
					// IsStartElement first skips whitespace and comments, so what reaches here is
					// text or an end tag other than the ExtendedCommand one; a single Read moves
					// past it.
					reader.Read();//次の行へ
					continue;
				}
				//開始タグの種類ごとに
				switch (reader.Name) {
				case TAG_IsNecessaryPrintQuantity:				//印刷数の必須
					// Boolean content follows XML Schema, accepting true, false, 1 or 0; other
					// text throws. If an element occurs twice, the later value replaces the
					// earlier.
					info.mIsNecessaryPrintQuantity = reader.ReadElementContentAsBoolean();
					break;
				case TAG_IsNecessaryPrintQuantityValueCommand:	//印刷数のコマンドの必須
					info.mIsNecessaryPrintQuantityValueCommand = reader.ReadElementContentAsBoolean();
					break;
				case TAG_IsAvailablePrintQuantityName:			//印刷数の名前の有効
					info.mIsAvailablePrintQuantityName = reader.ReadElementContentAsBoolean();
					break;
				case TAG_IsAvailableDataCheck:					//データチェック「しない」のコマンド有効
					info.mIsAvailableDataCheck = reader.ReadElementContentAsBoolean();
					break;
				case TAG_IsAvailableBarcodeCheck:				//バーコードチェック「しない」のコマンド有効
					info.mIsAvailableBarcodeCheck = reader.ReadElementContentAsBoolean();
					break;
				case TAG_IsAvailableBarcodeKeybordInputOnly:	//無印刷用バーコードは、キーボード入力のみのコマンド有効
					info.mIsAvailableBarcodeKeybordInputOnly = reader.ReadElementContentAsBoolean();
					break;
				case TAG_IsAdvancedPrice:						//上位価格データの複数印刷
					info.mIsAdvancedPrice = reader.ReadElementContentAsBoolean();
					break;
				case TAG_IsAdvancedSequenceNumber:				//上位連番データの複数印刷
					info.mIsAdvancedSequenceNumber = reader.ReadElementContentAsBoolean();
					break;
				case TAG_IsAditionalFunctionSequenceNumber:		//追加機能の連番データ処理で扱う対象本数
					info.mIsAditionalFunctionSequenceNumber = reader.ReadElementContentAsBoolean();
					break;
				case TAG_PrinterNoMax:							//プリンタNo.の指定数
					info.mPrinterNoMax = reader.ReadElementContentAsInt();
					break;
				case TAG_IsAditionalPrinterNo:					//プリンタNo.のコマンドを使用した連番アップ
					info.mIsAditionalPrinterNo = reader.ReadElementContentAsBoolean();
					break;
				case TAG_IsTableExpansion99:					//99テーブル展開
					info.mIsTableExpansion99 = reader.ReadElementContentAsBoolean();
					break;
				case TAG_IsAvailableGraphicDataInput:			//イメージデータ入力の有効
					info.mIsAvailableGraphicDataInput = reader.ReadElementContentAsBoolean();
					break;
				case TAG_IsAvailableCharacterWrap:				//文字の折り返しの使用
					info.mIsAvailableCharacterWrap = reader.ReadElementContentAsBoolean();
					break;
				case TAG_IsAvailableFontEmbedding:				//フォント埋め込み
					info.mIsAvailableFontEmbedding = reader.ReadElementContentAsBoolean();
					break;
				case TAG_IsAvailableVariableSizeSheet:			//VS可変用紙
					info.mIsAvailableVariableSizeSheet = reader.ReadElementContentAsBoolean();
					break;
				case TAG_IsELabeAvailableVariableSizeSheet:		//eLabel用デジタル可変用紙
					info.mIsELabeAvailableVariableSizeSheet = reader.ReadElementContentAsBoolean();
					break;
				case TAG_IsAvailableScalableFont:				//拡大縮小型フォント
					info.mIsAvailableScalableFont = reader.ReadElementContentAsBoolean();
					break;
				case TAG_IsAvailableOutLineFont:				//アウトラインフォント
					info.mIsAvailableOutLineFont = reader.ReadElementContentAsBoolean();
					break;
				//使用可能な漢字フォントの情報部分の場合
				case "EnableKanjiFont":
					// The sub-reader gets the reader positioned on the EnableKanjiFont start tag,
					// and its result is appended as returned, in document order.
					InputDeviceExtendedCommandEnableKanjiFontInfo enableKanjiFont = InputDeviceExtendedCommandEnableKanjiFontInfo.Read(reader);
					info.mEnableKanjiFonts.Add(enableKanjiFont);
					break;
				//バーコードの情報部分の場合
				case "Barcode":
					// Barcode entries go the same way; they feed the Barcodes list and, through
					// it, the dictionary GetBarcode builds.
					InputDeviceExtendedCommandBarcodeInfo barcode = InputDeviceExtendedCommandBarcodeInfo.Read(reader);
					info.mBarcodes.Add(barcode);
					break;
				default:
					// An unknown element is entered one node at a time rather than skipped whole,
					// so its children are then visited by this same loop, and any child with a
					// recognised name is read as if it were a direct child.
					reader.Read();//次の行へ
					break;
				}
			}
			//入力機能の拡張コマンドの情報終了タグ
			reader.ReadEndElement();
			// By now ReadEndElement has consumed the closing tag, leaving the reader on the node
			// after ExtendedCommand.
			return info;
		}
	}
}
