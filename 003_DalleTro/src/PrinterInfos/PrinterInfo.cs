/*
 * Holds the per-printer settings read from XML files. ReadPrinter parses one Printer entry from an
 * index file, builds an instance with its directory and file names, and appends it to a shared
 * static list. Each instance then loads its detailed sections lazily from its own info file on
 * first property access. Display sections, font lists, barcode lists and wizard data are read with
 * an XmlReader. Command tables are read into a schema-backed DataSet and wrapped in command
 * objects. The byte-based trim and pad helpers measure strings in the printer's code page.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DalleTro.PrinterCommands;

#endregion

namespace DalleTro.PrinterInfos
{
	/// <summary>
	/// Instances are created only through ReadPrinter or a subclass, because the constructor is
	/// protected. CompareTo gives a sort order that puts Japan printers first, then follows
	/// registration order.
	/// </summary>
	public class PrinterInfo : IComparable<PrinterInfo>
	{

		#region 定数
		// XMLファイル用の定数定義 //
		public const string TAG_Printer = "Printer";
		/// <summary>
		/// Child element names of a Printer entry. ReadPrinter's switch matches them by exact,
		/// case-sensitive comparison with reader.Name.
		/// </summary>
		private const string TAG_Printer_No = "No";
		private const string TAG_Printer_Type = "Type";
		private const string TAG_Printer_Name = "Name";
		private const string TAG_Printer_Enabled = "Enabled";
		private const string TAG_Printer_EnabledIsSettingsAllPrinter = "EnabledIsSettingsAllPrinter";
		private const string TAG_Printer_EnabledIsSettingsLorveVelCompatiblePrinter = "EnabledIsSettingsLorveVelCompatiblePrinter";
		private const string TAG_Printer_Country = "Country";
		private const string TAG_Printer_CodepageName = "CodepageName";
		private const string TAG_Printer_SBPLVersion = "SBPLVersion";
		private const string TAG_Printer_InfoFileName = "InfoFileName";
		private const string TAG_Printer_InfoSchemaFileName = "InfoSchemaFileName";
		private const string TAG_Printer_IconFilePathName = "IconFilePathName";
		private const string TAG_Printer_MLPrinterNo = "MLPrinterNo";

		private const string TAG_PrinterFile_Root    = "Printer";

		private const string TAG_PrinterInfo         = "PrinterInfo";
		private const string TAG_FontInfo            = "FontInfo";
		private const string TAG_BarcodeInfo         = "BarcodeInfo";

		// XMLファイル用の属性名の定数定義
		private const string TAG_Attribute_Language = "Language";
		/// <summary>
		/// Read only when the Language attribute is "true" in any letter case or "1". A missing,
		/// zero or non-numeric value means the element text is kept as written.
		/// </summary>
		private const string TAG_Attribute_ID = "ID";
		// XMLファイル用の属性値の定数定義
		// プリンター情報
		private const string ENUM_Country_JP = "JP";
		#endregion

		#region メンバ変数
		// プリンター情報
		private static List<PrinterInfo> mPrinterInfoList;

		// XMLファイル格納ディレクトリ
		private string mPath = string.Empty;

		// 情報登録エントリ
		private Editions mEdition = Editions.Standard;
		/// <summary>
		/// ReadPrinter fills these from the Printer entry. Any element absent from the entry keeps
		/// the initial value shown here.
		/// </summary>
		private int mNo;
		private string mType = string.Empty;
		private string mName = string.Empty;
		private bool mEnabled;
		private bool mEnabledIsSettingsAllPrinter;
		private bool mEnabledIsSettingsLorveVelCompatiblePrinter;
		private string mCountry = string.Empty;
		/// <summary>
		/// Used when the entry has no CodepageName element. The Encoding property resolves this
		/// name once and caches the result.
		/// </summary>
		private string mCodepageName = "us-ascii";
		/// <summary>
		/// Set on first use of the Encoding property and then reused. A later change to
		/// mCodepageName has no effect once this is set.
		/// </summary>
		private Encoding mEncoding;
		private string mSbplVersion = string.Empty;
		private string mInfoFileName = string.Empty;
		private string mInfoSchemaFileName = string.Empty;
		private string mIconFilePathName = string.Empty;
		/// <summary>
		/// Stays null when loading fails, so each PrinterIcon access tries the file again until one
		/// load succeeds.
		/// </summary>
		private Icon mPrinterIcon;
		private uint mMLPrinterNo;

		// 表示仕様
		private PrinterBasicInfo      mBasicInfo;
		/// <summary>
		/// These section fields are filled by ReadPrinterInfo, one field per child element of
		/// PrinterInfo. Each getter uses a null value as the trigger to load the file.
		/// </summary>
		private PrinterAreaInfo       mAreaInfo;
		private PrinterSheetInfo      mSheetInfo;
		private PrinterOperationInfo  mOperationInfo;
		private PrinterBarcodeBehaviorInfo mBarcodeBehaviorInfo;
		private PrinterModificationInfo    mModificationInfo;
		private PrinterLineInfo       mLineInfo;
		private PrinterArcInfo        mArcInfo;
		private PrinterReverseInfo    mReverseInfo;
		private PrinterExCharInfo     mExCharInfo;
		private PrinterGraphicInfo    mGraphicInfo;
		private PrinterInternalInfo   mInternalInfo;
		private PrinterDefaultFontInfo mDefaultFontInfo;
		private PrinterDefaultBarcodeOCRFontInfo mDefaultBarcodeOCRFontInfo;
		private PrinterInitialSelectFontInfo mInitialSelectFontInfo;

		// フォント情報
		private List<PrinterFontFamilyInfo> mFontFamilies;
		/// <summary>
		/// Filled together with mFontFamilies by ReadFontInfo. Fonts whose family cannot be found
		/// are removed before the list is used.
		/// </summary>
		private List<PrinterFontInfo>   mFonts;

		// バーコード情報
		private List<PrinterBarcodeInfo> mBarcodes;
		/// <summary>
		/// Built from mBarcodes by GetBarcode on first call. Any code that replaces or clears
		/// mBarcodes sets this to null, so the lookup is rebuilt from the current list.
		/// </summary>
		private Dictionary<BarcodeTypes, PrinterBarcodeInfo> mBarcodeDictionary;

		// バーコードウィザード情報
		private PrinterBarcodeWizardInfo mBarcodeWizardInfo;

		// プリンターコマンド情報
		private DataSet            mPrinterInfoDataSet;
		/// <summary>
		/// Each command object is built once from its DataTable and then cached. A null field means
		/// the table was not found, and the next access looks it up again.
		/// </summary>
		private PrinterCommandHeader mCommandMainHeader;
		private PrinterCommandHeader mCommandSubHeader;
		private PrinterCommandFooter mCommandSubFooter;
		private PrinterCommandFooter mCommandMainFooter;
		private PrinterCommandSpeed          mCommandSpeed;
		private PrinterCommandDepth          mCommandDepth;
		private PrinterCommandSheetSize      mCommandSheetSize;
		private PrinterCommandPositionCorrection mCommandPositionCorrection;
		private PrinterCommandSheetCut       mCommandSheetCut;
		private PrinterCommandEjectionCut    mCommandEjectionCut;
		private PrinterCommandExFont         mCommandExFont;
		private PrinterCommandVerticalPosition mCommandVerticalPosition;
		private PrinterCommandIntermediateImark mCommandIntermediateImark;
		private PrinterCommandFont           mCommandFont;
		private PrinterCommandBarcode        mCommandBarcode;
		private PrinterCommandPdf417         mCommandPdf417;
		private PrinterCommandDataMatrix     mCommandDataMatrix;
		private PrinterCommandQR1            mCommandQR1;
		private PrinterCommandQR2            mCommandQR2;
		private PrinterCommandMicroQR        mCommandMicroQR;
		private PrinterCommandMaxi           mCommandMaxi;
		private PrinterCommandLine           mCommandLine;
		private PrinterCommandBox            mCommandBox;
		private PrinterCommandCircle         mCommandCircle;
		private PrinterCommandReverse        mCommandReverse;
		private PrinterCommandGraphic        mCommandGraphic;
		private PrinterCommandLocate         mCommandLocate;
		#endregion

		#region インポートモジュール
		// バイト毎の文字チェックを行うロジック
		[DllImport("Kernel32.dll", CharSet = CharSet.Ansi)]
		protected static extern int IsDBCSLeadByte(byte testChar);
		#endregion

		#region 列挙型
		// XMLファイルから読み込む情報の種類
		protected enum PrinterInfoType
		{
			PrinterInfo,
			FontInfo,
			BarcodeInfo,
			BarcodeWizardInfo,
			/// <summary>
			/// LoadPrinterInfo(type) has no case for CommandInfo, so passing it reads nothing.
			/// Command data goes through the DataSet path instead.
			/// </summary>
			CommandInfo,
		}

		// プリンタコマンド種別
		protected enum PrinterCommandType
		{
			/// <summary>
			/// GetCommandInfo uses each member name, by ToString, as a DataTable name. For example,
			/// CommandPDF417 looks up a table named "CommandPDF417". Renaming a member therefore
			/// changes which table is found.
			/// </summary>
			CommandMainHeader,
			CommandSubHeader,
			CommandSubFooter,
			CommandMainFooter,

			CommandSpeed,
			CommandDepth,
			CommandSheetSize,
			CommandPositionCorrection,

			CommandSheetCut,
			CommandEjectionCut,
			CommandExFont,
			CommandVerticalPosition,
			CommandIntermediateImark,
			CommandFont,

			CommandBarcode,
			CommandPDF417,
			CommandDataMatrix,
			CommandQR1,
			CommandQR2,
			CommandMicroQR,
			CommandMaxi,

			CommandLine,
			CommandBox,
			CommandCircle,

			CommandReverse,
			CommandGraphic,

			CommandLocate,
		}

		// 言語テーブル(PrinterInfoLanguage)で名前を引く、入力装置のユーザーテーブル名のID
		public static class UserTableNames
		{
			// コンテナマスタ
			public const int ContainerMaster = 900;
		}
		#endregion

		#region コンストラクタ
		// 生成禁止
		protected PrinterInfo()
		{
		}
		#endregion

		#region プロパティ情報
		// プリンター情報
		public static IList<PrinterInfo> PrinterInfos
		{
			// Returns a read-only wrapper around the live static list, so printers added later by
			// ReadPrinter appear in it. Before any ReadPrinter call it returns an empty collection
			// instead of null.
			get
			{
				return (mPrinterInfoList != null ? mPrinterInfoList : new List<PrinterInfo>()).AsReadOnly();
			}
		}

		// 情報登録エントリ
		/// <summary>ビューワー&amp;プリンター情報 No</summary>
		public int No
		{
			get
			{
				return mNo;
			}
		}
		public string Type
		{
			get
			{
				return mType;
			}
		}
		public string Name
		{
			get
			{
				return mName;
			}
		}
		public bool Enabled
		{
			get
			{
				return mEnabled;
			}
		}
		public bool EnabledIsSettingsAllPrinter
		{
			get
			{
				return mEnabledIsSettingsAllPrinter;
			}
		}
		public bool EnabledIsSettingsLorveVelCompatiblePrinter
		{
			get
			{
				return mEnabledIsSettingsLorveVelCompatiblePrinter;
			}
		}
		public PrinterCountryType Country
		{
			get
			{
				// Computed on every access from the stored string. Only the exact, case-sensitive
				// value "JP" gives Japan. An empty or missing value counts as International.
				return GetPrinterCountry(mCountry);
			}
		}

		public string CodepageName
		{
			get
			{
				return mCodepageName;
			}
		}

		public Encoding Encoding
		{
			get
			{
				// Encoding.GetEncoding throws for a name it does not know. That exception reaches
				// the caller here and in every helper that reads this property.
				if (mEncoding == null)
				{
					mEncoding = Encoding.GetEncoding(mCodepageName);
				}
				return mEncoding;
			}
		}

		public string SbplVersion
		{
			get
			{
				return mSbplVersion;
			}
		}

		public string InfoFileName
		{
			get
			{
				return mInfoFileName;
			}
		}

		public string InfoSchemaFileName
		{
			get
			{
				return mInfoSchemaFileName;
			}
		}

		public Icon PrinterIcon
		{
			get
			{
				if (mPrinterIcon == null)
				{
					string startupPath = Application.StartupPath;
					string path;

					// A leading ".\" is removed before the path is joined with the startup folder.
					// For example, ".\icons\p.ico" becomes StartupPath\icons\p.ico. A rooted path
					// is used as is, because Path.Combine returns the second part when it is
					// rooted.
					if (mIconFilePathName.StartsWith(".\\", StringComparison.Ordinal))
					{
						path = mIconFilePathName.Substring(2);
					}
					else
					{
						path = mIconFilePathName;
					}
					string filename = Path.Combine(startupPath, path);
					// A missing or unreadable icon file, or an empty path that resolves to the
					// folder itself, ends in the catch. The property then returns null.
					try
					{
						mPrinterIcon = new Icon(filename);
					}
					catch
					{
						mPrinterIcon = null;
					}
				}
				return mPrinterIcon;
			}
		}

		public uint MLPrinterNo
		{
			get
			{
				return mMLPrinterNo;
			}
		}

		// プリンタ基本情報
		public PrinterBasicInfo BasicInfo
		{
			get
			{
				// LoadPrinterInfo rereads the whole PrinterInfo block. It replaces every section
				// field it resets, not just this one. When this section is missing from the file,
				// each later access of another missing section reloads again. Objects returned
				// earlier keep their old values.
				if (mBasicInfo == null)
				{
					LoadPrinterInfo( PrinterInfoType.PrinterInfo );
				}

				// A section absent from the file, or a file with no Printer element, leaves the
				// field null. An empty default object then stands in, so callers never get null
				// here.
				if (mBasicInfo == null)
				{
					mBasicInfo = new PrinterBasicInfo();
				}

				return mBasicInfo;
			}
		}

		// プリンタ領域情報
		public PrinterAreaInfo AreaInfo
		{
			get
			{
				if (mAreaInfo == null)
				{
					LoadPrinterInfo( PrinterInfoType.PrinterInfo );
				}

				if (mAreaInfo == null)
				{
					mAreaInfo = new PrinterAreaInfo();
				}

				return mAreaInfo;
			}
		}

		// プリンタ用紙情報
		public  PrinterSheetInfo SheetInfo
		{
			get
			{
				if( mSheetInfo == null )
				{
					LoadPrinterInfo( PrinterInfoType.PrinterInfo );
				}

				if( mSheetInfo == null )
				{
					mSheetInfo = new PrinterSheetInfo();
				}

				return mSheetInfo;
			}
		}

		// プリンタ動作情報
		public PrinterOperationInfo OperationInfo
		{
			get
			{
				if (mOperationInfo == null)
				{
					LoadPrinterInfo( PrinterInfoType.PrinterInfo );
				}

				if (mOperationInfo == null)
				{
					mOperationInfo = new PrinterOperationInfo();
				}

				return mOperationInfo;
			}
		}

		// バーコード挙動情報
		public PrinterBarcodeBehaviorInfo BarcodeBehaviorInfo
		{
			get
			{
				if( mBarcodeBehaviorInfo == null )
				{
					LoadPrinterInfo( PrinterInfoType.PrinterInfo );
				}

				if( mBarcodeBehaviorInfo == null )
				{
					mBarcodeBehaviorInfo = new PrinterBarcodeBehaviorInfo();
				}

				return mBarcodeBehaviorInfo;
			}
		}

		// 文字修飾情報
		public PrinterModificationInfo ModificationInfo
		{
			get
			{
				if (mModificationInfo == null)
				{
					LoadPrinterInfo( PrinterInfoType.PrinterInfo );
				}

				if (mModificationInfo == null)
				{
					mModificationInfo = new PrinterModificationInfo();
				}

				return mModificationInfo;
			}
		}

		// 直線情報
		public PrinterLineInfo LineInfo
		{
			get
			{
				if (mLineInfo == null)
				{
					LoadPrinterInfo( PrinterInfoType.PrinterInfo );
				}

				if (mLineInfo == null)
				{
					mLineInfo = new PrinterLineInfo();
				}

				return mLineInfo;
			}
		}

		// 円弧情報
		public PrinterArcInfo ArcInfo
		{
			get
			{
				if (mArcInfo == null)
				{
					LoadPrinterInfo( PrinterInfoType.PrinterInfo );
				}

				if (mArcInfo == null)
				{
					mArcInfo = new PrinterArcInfo();
				}

				return mArcInfo;
			}
		}

		// 反転情報
		public PrinterReverseInfo ReverseInfo
		{
			get
			{
				if (mReverseInfo == null)
				{
					LoadPrinterInfo( PrinterInfoType.PrinterInfo );
				}

				if (mReverseInfo == null)
				{
					mReverseInfo = new PrinterReverseInfo();
				}

				return mReverseInfo;
			}
		}

		// 外字情報
		public PrinterExCharInfo ExCharInfo
		{
			get
			{
				if (mExCharInfo == null)
				{
					LoadPrinterInfo( PrinterInfoType.PrinterInfo );
				}

				if (mExCharInfo == null)
				{
					mExCharInfo = new PrinterExCharInfo();
				}

				return mExCharInfo;
			}
		}

		// グラフィック情報
		public PrinterGraphicInfo GraphicInfo
		{
			get
			{
				if (mGraphicInfo == null)
				{
					LoadPrinterInfo( PrinterInfoType.PrinterInfo );
				}

				if (mGraphicInfo == null)
				{
					mGraphicInfo = new PrinterGraphicInfo();
				}

				return mGraphicInfo;
			}
		}

		// プリンタ通信情報
		public PrinterInternalInfo InternalInfo
		{
			get
			{
				if (mInternalInfo == null)
				{
					LoadPrinterInfo( PrinterInfoType.PrinterInfo );
				}

				if (mInternalInfo == null)
				{
					mInternalInfo = new PrinterInternalInfo();
				}

				return mInternalInfo;
			}
		}

		// プリンタ標準フォント情報
		public PrinterDefaultFontInfo DefaultFontInfo
		{
			get
			{
				if( mDefaultFontInfo == null )
				{
					LoadPrinterInfo( PrinterInfoType.PrinterInfo );
				}

				if( mDefaultFontInfo == null )
				{
					mDefaultFontInfo = new PrinterDefaultFontInfo();
				}

				return mDefaultFontInfo;
			}
		}

		// プリンタ初期選択フォント情報
		public PrinterInitialSelectFontInfo InitialSelectFontInfo
		{
			get
			{
				// This getter has no default fallback, unlike the other sections. It returns null
				// when the file has no InitialSelectFont element.
				if (mInitialSelectFontInfo == null)
				{
					LoadPrinterInfo(PrinterInfoType.PrinterInfo);
				}
				return mInitialSelectFontInfo;
			}
		}

		// BarcodeOCR標準フォント情報
		public PrinterDefaultBarcodeOCRFontInfo DefaultBarcodeOCRFontInfo
		{
			get
			{
				if( mDefaultBarcodeOCRFontInfo == null )
				{
					LoadPrinterInfo( PrinterInfoType.PrinterInfo );
				}

				if( mDefaultBarcodeOCRFontInfo == null )
				{
					mDefaultBarcodeOCRFontInfo = new PrinterDefaultBarcodeOCRFontInfo();
				}

				return mDefaultBarcodeOCRFontInfo;
			}
		}

		// フォント情報
		// フォントファミリ情報
		public IList<PrinterFontFamilyInfo> FontFamilies
		{
			get
			{
				if( mFontFamilies == null )
				{
					LoadPrinterInfo( PrinterInfoType.FontInfo );
				}

				if( mFontFamilies == null )
				{
					mFontFamilies = new List<PrinterFontFamilyInfo>();
				}

				// The wrapper shares the cached list. A later ReadFontInfo call replaces the list
				// rather than changing it, so wrappers handed out earlier keep showing the old
				// contents.
				return mFontFamilies.AsReadOnly();
			}
		}

		// フォント情報
		public IList<PrinterFontInfo> Fonts
		{
			get
			{
				if( mFonts == null )
				{
					LoadPrinterInfo( PrinterInfoType.FontInfo );
				}

				if( mFonts == null )
				{
					mFonts = new List<PrinterFontInfo>();
				}

				return mFonts.AsReadOnly();
			}
		}

		// バーコード情報
		public IList<PrinterBarcodeInfo> Barcodes
		{
			get
			{
				if( mBarcodes == null )
				{
					LoadPrinterInfo( PrinterInfoType.BarcodeInfo );
				}

				if( mBarcodes == null )
				{
					mBarcodes = new List<PrinterBarcodeInfo>();
					// The dictionary is cleared so that GetBarcode rebuilds it from this empty
					// list and not from stale data.
					mBarcodeDictionary = null;
				}

				return mBarcodes.AsReadOnly();
			}
		}

		// バーコードウィザード情報
		public PrinterBarcodeWizardInfo BarcodeWizardInfo
		{
			get
			{
				if( mBarcodeWizardInfo == null )
				{
					LoadPrinterInfo( PrinterInfoType.BarcodeWizardInfo );
				}

				if( mBarcodeWizardInfo == null )
				{
					mBarcodeWizardInfo = new PrinterBarcodeWizardInfo();
				}

				return mBarcodeWizardInfo;
			}
		}

		// プリンタコマンド情報
		private DataSet PrinterInfoDataSet
		{
			get
			{
				// A failed load leaves the field null. Every later access then retries the schema
				// and data read.
				if (mPrinterInfoDataSet == null)
				{
					LoadPrinterInfo();
				}
				return mPrinterInfoDataSet;
			}
		}

		public PrinterCommandHeader CommandMainHeader
		{
			get
			{
				// GetCommandInfo returns null when the DataSet failed to load or has no table with
				// this name. The property then returns null, and the next access tries again. The
				// same pattern repeats for every command property below.
				if (mCommandMainHeader == null)
				{
					DataTable dataTable = GetCommandInfo(PrinterCommandType.CommandMainHeader);
					// The command constructor receives the shared DataTable from the DataSet, not
					// a copy made here.
					if (dataTable != null)
					{
						mCommandMainHeader = new PrinterCommandHeader(dataTable);
					}
				}
				return mCommandMainHeader;
			}
		}

		public PrinterCommandHeader CommandSubHeader
		{
			get
			{
				if (mCommandSubHeader == null)
				{
					DataTable dataTable = GetCommandInfo(PrinterCommandType.CommandSubHeader);
					if (dataTable != null)
					{
						mCommandSubHeader = new PrinterCommandHeader(dataTable);
					}
				}
				return mCommandSubHeader;
			}
		}

		public PrinterCommandFooter CommandSubFooter
		{
			get
			{
				if (mCommandSubFooter == null)
				{
					DataTable dataTable = GetCommandInfo(PrinterCommandType.CommandSubFooter);
					if (dataTable != null)
					{
						mCommandSubFooter = new PrinterCommandFooter(dataTable);
					}
				}
				return mCommandSubFooter;
			}
		}

		public PrinterCommandFooter CommandMainFooter
		{
			get
			{
				if (mCommandMainFooter == null)
				{
					DataTable dataTable = GetCommandInfo(PrinterCommandType.CommandMainFooter);
					if (dataTable != null)
					{
						mCommandMainFooter = new PrinterCommandFooter(dataTable);
					}
				}
				return mCommandMainFooter;
			}
		}

		public PrinterCommandSpeed CommandSpeed
		{
			get
			{
				if (mCommandSpeed == null)
				{
					DataTable dataTable = GetCommandInfo(PrinterCommandType.CommandSpeed);
					if (dataTable != null)
					{
						mCommandSpeed = new PrinterCommandSpeed(dataTable);
					}
				}
				return mCommandSpeed;
			}
		}

		public PrinterCommandDepth CommandDepth
		{
			get
			{
				if (mCommandDepth == null)
				{
					DataTable dataTable = GetCommandInfo(PrinterCommandType.CommandDepth);
					if (dataTable != null)
					{
						mCommandDepth = new PrinterCommandDepth(dataTable);
					}
				}
				return mCommandDepth;
			}
		}

		public PrinterCommandSheetSize CommandSheetSize
		{
			get
			{
				if (mCommandSheetSize == null)
				{
					DataTable dataTable = GetCommandInfo(PrinterCommandType.CommandSheetSize);
					if (dataTable != null)
					{
						mCommandSheetSize = new PrinterCommandSheetSize(dataTable);
					}
				}
				return mCommandSheetSize;
			}
		}

		public PrinterCommandPositionCorrection CommandPositionCorrection
		{
			get
			{
				if (mCommandPositionCorrection == null)
				{
					DataTable dataTable = GetCommandInfo(PrinterCommandType.CommandPositionCorrection);
					if (dataTable != null)
					{
						mCommandPositionCorrection = new PrinterCommandPositionCorrection(dataTable);
					}
				}
				return mCommandPositionCorrection;
			}
		}

		public PrinterCommandSheetCut CommandSheetCut
		{
			get
			{
				if (mCommandSheetCut == null)
				{
					DataTable dataTable = GetCommandInfo(PrinterCommandType.CommandSheetCut);
					if (dataTable != null)
					{
						mCommandSheetCut = new PrinterCommandSheetCut(dataTable);
					}
				}
				return mCommandSheetCut;
			}
		}

		public PrinterCommandEjectionCut CommandEjectionCut
		{
			get
			{
				if (mCommandEjectionCut == null)
				{
					DataTable dataTable = GetCommandInfo(PrinterCommandType.CommandEjectionCut);
					if (dataTable != null)
					{
						mCommandEjectionCut = new PrinterCommandEjectionCut(dataTable);
					}
				}
				return mCommandEjectionCut;
			}
		}

		public PrinterCommandExFont CommandExFont
		{
			get
			{
				if (mCommandExFont == null)
				{
					DataTable dataTable = GetCommandInfo(PrinterCommandType.CommandExFont);
					if (dataTable != null)
					{
						mCommandExFont = new PrinterCommandExFont(dataTable);
					}
				}
				return mCommandExFont;
			}
		}

		public PrinterCommandVerticalPosition CommandVerticalPosition
		{
			get
			{
				if (mCommandVerticalPosition == null)
				{
					DataTable dataTable = GetCommandInfo(PrinterCommandType.CommandVerticalPosition);
					if (dataTable != null)
					{
						mCommandVerticalPosition = new PrinterCommandVerticalPosition(dataTable);
					}
				}
				return mCommandVerticalPosition;
			}
		}

		public PrinterCommandIntermediateImark CommandIntermediateImark
		{
			get
			{
				if (mCommandIntermediateImark == null)
				{
					DataTable dataTable = GetCommandInfo(PrinterCommandType.CommandIntermediateImark);
					if (dataTable != null)
					{
						mCommandIntermediateImark = new PrinterCommandIntermediateImark(dataTable);
					}
				}
				return mCommandIntermediateImark;
			}
		}

		public PrinterCommandFont CommandFont
		{
			get
			{
				if (mCommandFont == null)
				{
					DataTable dataTable = GetCommandInfo(PrinterCommandType.CommandFont);
					if (dataTable != null)
					{
						mCommandFont = new PrinterCommandFont(dataTable);
					}
				}
				return mCommandFont;
			}
		}

		public PrinterCommandBarcode CommandBarcode
		{
			get
			{
				if (mCommandBarcode == null)
				{
					DataTable dataTable = GetCommandInfo(PrinterCommandType.CommandBarcode);
					if (dataTable != null)
					{
						mCommandBarcode = new PrinterCommandBarcode(dataTable);
					}
				}
				return mCommandBarcode;
			}
		}

		public PrinterCommandPdf417 CommandPdf417
		{
			get
			{
				if (mCommandPdf417 == null)
				{
					DataTable dataTable = GetCommandInfo(PrinterCommandType.CommandPDF417);
					if (dataTable != null)
					{
						mCommandPdf417 = new PrinterCommandPdf417(dataTable);
					}
				}
				return mCommandPdf417;
			}
		}

		public PrinterCommandDataMatrix CommandDataMatrix
		{
			get
			{
				if (mCommandDataMatrix == null)
				{
					DataTable dataTable = GetCommandInfo(PrinterCommandType.CommandDataMatrix);
					if (dataTable != null)
					{
						mCommandDataMatrix = new PrinterCommandDataMatrix(dataTable);
					}
				}
				return mCommandDataMatrix;
			}
		}

		public PrinterCommandQR1 CommandQR1
		{
			get
			{
				if (mCommandQR1 == null)
				{
					DataTable dataTable = GetCommandInfo(PrinterCommandType.CommandQR1);
					if (dataTable != null)
					{
						mCommandQR1 = new PrinterCommandQR1(dataTable);
					}
				}
				return mCommandQR1;
			}
		}

		public PrinterCommandQR2 CommandQR2
		{
			get
			{
				if (mCommandQR2 == null)
				{
					DataTable dataTable = GetCommandInfo(PrinterCommandType.CommandQR2);
					if (dataTable != null)
					{
						mCommandQR2 = new PrinterCommandQR2(dataTable);
					}
				}
				return mCommandQR2;
			}
		}

		public PrinterCommandMicroQR CommandMicroQR
		{
			get
			{
				if (mCommandMicroQR == null)
				{
					DataTable dataTable = GetCommandInfo(PrinterCommandType.CommandMicroQR);
					if (dataTable != null)
					{
						mCommandMicroQR = new PrinterCommandMicroQR(dataTable);
					}
				}
				return mCommandMicroQR;
			}
		}

		public PrinterCommandMaxi CommandMaxi
		{
			get
			{
				if (mCommandMaxi == null)
				{
					DataTable dataTable = GetCommandInfo(PrinterCommandType.CommandMaxi);
					if (dataTable != null)
					{
						mCommandMaxi = new PrinterCommandMaxi(dataTable);
					}
				}
				return mCommandMaxi;
			}
		}

		public PrinterCommandLine CommandLine
		{
			get
			{
				if (mCommandLine == null)
				{
					DataTable dataTable = GetCommandInfo(PrinterCommandType.CommandLine);
					if (dataTable != null)
					{
						mCommandLine = new PrinterCommandLine(dataTable);
					}
				}
				return mCommandLine;
			}
		}

		public PrinterCommandBox CommandBox
		{
			get
			{
				if (mCommandBox == null)
				{
					DataTable dataTable = GetCommandInfo(PrinterCommandType.CommandBox);
					if (dataTable != null)
					{
						mCommandBox = new PrinterCommandBox(dataTable);
					}
				}
				return mCommandBox;
			}
		}

		public PrinterCommandCircle CommandCircle
		{
			get
			{
				if (mCommandCircle == null)
				{
					DataTable dataTable = GetCommandInfo(PrinterCommandType.CommandCircle);
					if (dataTable != null)
					{
						mCommandCircle = new PrinterCommandCircle(dataTable);
					}
				}
				return mCommandCircle;
			}
		}

		public PrinterCommandReverse CommandReverse
		{
			get
			{
				if (mCommandReverse == null)
				{
					DataTable dataTable = GetCommandInfo(PrinterCommandType.CommandReverse);
					if (dataTable != null)
					{
						mCommandReverse = new PrinterCommandReverse(dataTable);
					}
				}
				return mCommandReverse;
			}
		}

		public PrinterCommandGraphic CommandGraphic
		{
			get
			{
				if (mCommandGraphic == null)
				{
					DataTable dataTable = GetCommandInfo(PrinterCommandType.CommandGraphic);
					if (dataTable != null)
					{
						mCommandGraphic = new PrinterCommandGraphic(dataTable);
					}
				}
				return mCommandGraphic;
			}
		}

		public PrinterCommandLocate CommandLocate
		{
			get
			{
				if (mCommandLocate == null)
				{
					DataTable dataTable = GetCommandInfo(PrinterCommandType.CommandLocate);
					if (dataTable != null)
					{
						mCommandLocate = new PrinterCommandLocate(dataTable);
					}
				}
				return mCommandLocate;
			}
		}
		#endregion

		#region パブリックメソッド
		public int CompareTo(PrinterInfo other)
		{
			int result;
			// Printers from the same country sort by their position in PrinterInfos, which is the
			// order ReadPrinter added them. Japan sorts before International. For example, with
			// list [A(Intl), B(JP), C(JP)], B and C come before A, and B stays ahead of C.
			if (Country == other.Country)
			{
				// A printer missing from the list gets index -1, so it sorts ahead of listed
				// printers from the same country. Two unlisted printers compare as equal.
				IList<PrinterInfo> list = PrinterInfos;
				int indexSelf = list.IndexOf(this);
				int indexOther = list.IndexOf(other);
				if (indexSelf < indexOther)
				{
					result = -1;
				}
				else if (indexSelf == indexOther)
				{
					result = 0;
				}
				else
				{
					result = 1;
				}
			}
			else
			{
				// Only two country values exist, so when the countries differ, exactly one side is
				// Japan.
				if (Country == PrinterCountryType.Japan)
				{
					result = -1;
				}
				else
				{
					result = 1;
				}
			}
			return result;
		}
		
		public override string ToString()
		{
			return Name;
		}

		// 各情報の解放
		public void FreeExtra()
		{
			// Clears the cached XML sections so the next property access rereads the info file.
			// mInternalInfo, mInitialSelectFontInfo, the encoding, the DataSet and the command
			// objects are not touched and stay cached.
			mPrinterIcon               = null;
			mBasicInfo                 = null;
			mAreaInfo                  = null;
			mSheetInfo                 = null;
			mOperationInfo             = null;
			mBarcodeBehaviorInfo       = null;
			mModificationInfo          = null;
			mLineInfo                  = null;
			mArcInfo                   = null;
			mReverseInfo               = null;
			mExCharInfo                = null;
			mGraphicInfo               = null;
			mDefaultFontInfo           = null;
			mDefaultBarcodeOCRFontInfo = null;
			mFontFamilies              = null;
			mFonts                     = null;
			mBarcodes                  = null;
			mBarcodeDictionary=null;
			mBarcodeWizardInfo = null;
		}

		// NoによるFont情報の取得
		public PrinterFontInfo GetFont(int fontNo)
		{
			PrinterFontInfo printerFontInfo = null;

			// Loads font data only when no list is cached yet. If the file has no Printer element,
			// mFonts stays null and the method returns null.
			if (mFonts == null)
			{
				LoadPrinterInfo( PrinterInfoType.FontInfo );
			}

			if (mFonts != null)
			{
				foreach (PrinterFontInfo temp in mFonts)
				{
					if (temp.No == fontNo)
					{
						printerFontInfo = temp;
						break;
					}
				}
			}

			return printerFontInfo;
		}

		// フォント情報取得
		public PrinterFontInfo GetFont(PrinterSpecificFontType specificFontType)
		{
			string barcodeOCRCommand;
			// Only OCR_A and OCR_B map to a command string. Any other type returns null without
			// loading the font list.
			switch (specificFontType)
			{
				case PrinterSpecificFontType.OCR_A:
					barcodeOCRCommand = "OA";
					break;
				case PrinterSpecificFontType.OCR_B:
					barcodeOCRCommand = "OB";
					break;
				default:
					barcodeOCRCommand = null;
					break;
			}

			PrinterFontInfo printerFontInfo = null;
			if (barcodeOCRCommand != null)
			{
				foreach (PrinterFontInfo temp in Fonts)
				{
					if (temp.BarcodeOCRCommand == barcodeOCRCommand)
					{
						printerFontInfo = temp;
						break;
					}
				}
			}
			return printerFontInfo;
		}

		// バーコード情報の取得
		public PrinterBarcodeInfo GetBarcode(BarcodeTypes barcodeType)
		{
			PrinterBarcodeInfo result;
			// The first call builds the lookup from Barcodes, which loads the barcode section if
			// needed. Later calls reuse it until the barcode list is reloaded or freed.
			if (mBarcodeDictionary == null)
			{
				IList<PrinterBarcodeInfo> list = Barcodes;
				mBarcodeDictionary = new Dictionary<BarcodeTypes, PrinterBarcodeInfo>();
				foreach (PrinterBarcodeInfo item in list)
				{
					// When two entries share a barcode type, the later one in the file replaces
					// the earlier one. A type that appears in no entry gives null.
					mBarcodeDictionary[item.Type] = item;
				}
			}
			if (mBarcodeDictionary.ContainsKey(barcodeType))
			{
				result = mBarcodeDictionary[barcodeType];
			}
			else
			{
				result = null;
			}
			return result;
		}

		// プリンタ情報のString用文字列TRIM処理
		public string TrimByte( string str, int byteCount, bool isEmptyStringAllowed )
		{
			// The string is encoded once, and the cut point is then chosen so a double-byte
			// character is never split. IsDBCSLeadByte is a Win32 call, and it classifies each
			// byte by the system ANSI code page.
			Encoding encoding = Encoding ?? Encoding.Default;
			byte[] strBytes = encoding.GetBytes(str);
			string result;
			// A string that already fits is returned unchanged. So is a string of exactly
			// byteCount bytes.
			if (strBytes.Length > byteCount)
			{
				if (byteCount > 0)
				{
					// With a one-byte limit, a leading double-byte character would leave nothing.
					// When empty results are not allowed, the limit grows to 2 so that whole
					// character is kept. For example, with one double-byte character and byteCount
					// 1, the result holds that character in 2 bytes.
					if (byteCount == 1 && !isEmptyStringAllowed)
					{
						if (IsDBCSLeadByte(strBytes[0]) != 0)
						{
							byteCount = 2;
						}
					}
					else
					{
						// The walk steps 1 for a single-byte character and 2 for a lead byte. It
						// stops before a lead byte whose trail byte would cross the limit. For
						// example, "A" plus a 2-byte character plus "B" with byteCount 2 goes:
						// index 0 to 1, then a lead byte at 1 where 1+1>=2, so the result is "A".
						// With byteCount 3 the result is "A" plus the double-byte character.
						int index = 0;
						bool exitFlag = false;
						while (index < byteCount && !exitFlag)
						{
							if (IsDBCSLeadByte(strBytes[index]) != 0)
							{
								// This stop can leave index at 0. For example, with byteCount 1
								// and an empty result allowed, a first byte that is a lead byte
								// gives an empty string.
								if (index + 1 >= byteCount)
								{
									exitFlag = true;
								}
								else
								{
									index += 2;
								}
							}
							else
							{
								index++;
							}
						}
						// The final index may fall one byte below the limit when a double-byte
						// character did not fit. The index can also pass the limit only through
						// the one-byte case above, never in this loop.
						byteCount = index;
					}
				}
				else
				{
					byteCount = 0;
				}
				if (byteCount > 0)
				{
					result = encoding.GetString(strBytes, 0, byteCount);
				}
				else
				{
					result = string.Empty;
				}
			}
			else
			{
				result = str;
			}
			return result;
		}

		public string PadRightByte(string str, int byteCount)
		{
			return PadRightByte(str, byteCount, ' ');
		}

		public string PadRightByte(string str, int byteCount, char paddingChar)
		{
			Encoding encoding = Encoding ?? Encoding.Default;
			// The shortfall is measured in bytes but filled with that many characters. This gives
			// the target width only when the padding character encodes to one byte. For example,
			// "AB" with byteCount 5 gets 3 spaces. Strings that are already longer are not
			// trimmed.
			int pad = byteCount - encoding.GetByteCount(str);
			string result;
			if (pad > 0)
			{
				// Padding a string of length L by pad characters means the target length for
				// PadRight is L + pad.
				result = str.PadRight(str.Length + pad, paddingChar);
			}
			else
			{
				result = str;
			}
			return result;
		}

		public string PadLeftByte(string str, int byteCount)
		{
			return PadLeftByte(str, byteCount, ' ');
		}

		public string PadLeftByte(string str, int byteCount, char paddingChar)
		{
			Encoding encoding = Encoding ?? Encoding.Default;
			// Same byte-shortfall rule as PadRightByte, but the padding goes on the left. For
			// example, "7" with byteCount 3 becomes "  7".
			int pad = byteCount - encoding.GetByteCount(str);
			string result;
			if (pad > 0)
			{
				result = str.PadLeft(str.Length + pad, paddingChar);
			}
			else
			{
				result = str;
			}
			return result;
		}
		#endregion

		#region プライベートメソッド
		// XMLファイルから、プリンターエントリを読み込む
		public static void ReadPrinter(XmlReader reader, string directoryPath, Editions edition)
		{
			// Each call adds one new instance, with no check for a repeated No. The order of calls
			// sets the order of PrinterInfos, which CompareTo relies on.
			PrinterInfo printerInfo = new PrinterInfo();
			printerInfo.mPath = directoryPath;
			printerInfo.mEdition = edition;

			// If the reader is not already on a Printer element, it moves to the first Printer
			// descendant. ReadStartElement then throws if none was found.
			if (! reader.IsStartElement(TAG_Printer))
			{
				reader.ReadToDescendant(TAG_Printer);
			}

			reader.ReadStartElement(TAG_Printer);
			// The loop ends at the closing Printer tag or at end of file. ReadElementContentAs*
			// calls move past each consumed element, so the loop makes progress.
			while (!((reader.NodeType == XmlNodeType.EndElement) && (reader.Name == TAG_Printer))&& !reader.EOF)
			{
				if (reader.IsStartElement())
				{
					switch (reader.Name)
					{
						case TAG_Printer_No:
							printerInfo.mNo = reader.ReadElementContentAsInt();
							break;

						case TAG_Printer_Type:
							printerInfo.mType = reader.ReadElementContentAsString();
							break;

						case TAG_Printer_Name:
							printerInfo.mName = ReadElementContentAsLanguage(reader);
							break;

						case TAG_Printer_Enabled:
							printerInfo.mEnabled = reader.ReadElementContentAsBoolean();
							break;

						case TAG_Printer_EnabledIsSettingsAllPrinter:
							printerInfo.mEnabledIsSettingsAllPrinter = reader.ReadElementContentAsBoolean();
							break;

						case TAG_Printer_EnabledIsSettingsLorveVelCompatiblePrinter:
							printerInfo.mEnabledIsSettingsLorveVelCompatiblePrinter = reader.ReadElementContentAsBoolean();
							break;

						case TAG_Printer_Country:
							printerInfo.mCountry = reader.ReadElementContentAsString();
							break;

						case TAG_Printer_CodepageName:
							printerInfo.mCodepageName = reader.ReadElementContentAsString();
							break;

						case TAG_Printer_SBPLVersion:
							printerInfo.mSbplVersion = reader.ReadElementContentAsString();
							break;

						case TAG_Printer_InfoFileName:
							printerInfo.mInfoFileName = ReadElementContentAsLanguage(reader);
							break;

						case TAG_Printer_InfoSchemaFileName:
							printerInfo.mInfoSchemaFileName = reader.ReadElementContentAsString();
							break;

						case TAG_Printer_IconFilePathName:
							printerInfo.mIconFilePathName = reader.ReadElementContentAsString();
							break;

						case TAG_Printer_MLPrinterNo:
							// The value is read as a long so that numbers above int.MaxValue, up
							// to the uint range, parse before the cast.
							printerInfo.mMLPrinterNo = (uint)reader.ReadElementContentAsLong();
							break;

						default:
							// An unknown element is stepped into, not skipped as a whole. Its
							// child elements are then checked against the same tag names.
							reader.Read();
							break;
					}
				}
				else
				{
					reader.Read();
				}
			}
			reader.ReadEndElement();

			// The shared list is created on the first registration only.
			if (mPrinterInfoList == null)
			{
				mPrinterInfoList = new List<PrinterInfo>();
			}
			mPrinterInfoList.Add(printerInfo);
		}

		// 言語属性によって変化するString値の読み取り
		public static string ReadElementContentAsLanguage(XmlReader reader)
		{
			// Both attributes must be read before ReadElementContentAsString, because that call
			// moves the reader past the element and its attributes.
			string idStr;
			int id;
			// 言語判定用属性
			string attrLanguage = reader.GetAttribute(TAG_Attribute_Language) ?? bool.FalseString;
			// A result of 0 means the attribute equals "true" in any letter case. A missing
			// attribute is treated as "False".
			int isUsingLanguage = string.Compare(attrLanguage, bool.TrueString, StringComparison.OrdinalIgnoreCase);
			if (isUsingLanguage == 0 || attrLanguage == "1")
			{
				// 言語ID
				idStr = reader.GetAttribute(TAG_Attribute_ID);
				if (!int.TryParse(idStr, out id))
				{
					// 失敗した場合は使用不可
					id = 0;
				}
			}
			else
			{
				// 使用しない場合
				id = 0;
			}
			// 文字列を取得する
			string result = reader.ReadElementContentAsString();
			// Replacement happens only with a non-zero ID, and only when the language table
			// returns a value. Otherwise the element text is kept.
			if (id != 0)
			{
				// 言語置換を行う
				string replaceString = PrinterInfoLanguage.GetName(id);
				if (replaceString != null)
				{
					result = replaceString;
				}
			}
			return result;
		}

		public static string ReadElementContentAsEditionDependentString(XmlReader reader, Editions edition)
		{
			// The attribute name is the edition value's name. For example, Editions.Standard
			// checks an attribute called "Standard".
			string editionDependentAttribute = edition.ToString();
			string isUsingEdition = reader.GetAttribute(editionDependentAttribute) ?? bool.FalseString;
			// The content is read in every case so the reader moves past the element, even when
			// the value is then discarded.
			string result = reader.ReadElementContentAsString();
			int compareResult = string.Compare(isUsingEdition, bool.TrueString, StringComparison.OrdinalIgnoreCase);
			// Only "true", in any letter case, or "1" keeps the text. A missing attribute or any
			// other value gives an empty string.
			if (compareResult != 0 && isUsingEdition != "1")
			{
				result = string.Empty;
			}
			return result;
		}

		public static string ReadElementContentAsEditionDependentLanguage(XmlReader reader, Editions edition)
		{
			string idStr;
			int id;
			// エディション情報を取得する
			string editionDependentAttribute = edition.ToString();
			// Both the edition and language attributes are read before the element content moves
			// the reader on.
			string isUsingEdition = reader.GetAttribute(editionDependentAttribute) ?? bool.FalseString;
			// 言語判定用属性
			string attrLanguage = reader.GetAttribute(TAG_Attribute_Language) ?? bool.FalseString;
			int isUsingLanguage = string.Compare(attrLanguage, bool.TrueString, StringComparison.OrdinalIgnoreCase);
			if (isUsingLanguage == 0 || attrLanguage == "1")
			{
				// 言語ID
				idStr = reader.GetAttribute(TAG_Attribute_ID);
				if (!int.TryParse(idStr, out id))
				{
					// 失敗した場合は使用不可
					id = 0;
				}
			}
			else
			{
				// 使用しない場合
				id = 0;
			}

			// 文字列を取得する
			string result = reader.ReadElementContentAsString();

			int compareResult = string.Compare(isUsingEdition, bool.TrueString, StringComparison.OrdinalIgnoreCase);
			// The edition check takes priority. A string hidden for this edition stays empty, even
			// when a language ID is present.
			if (compareResult != 0 && isUsingEdition != "1")
			{
				result = string.Empty;
			}
			else if (id != 0)
			{
				// 言語置換を行う
				string replaceString = PrinterInfoLanguage.GetName(id);
				if (replaceString != null)
				{
					result = replaceString;
				}
			}
			return result;
		}

		// XMLファイルからプリンタ設定情報を読み込む
		private void LoadPrinterInfo(PrinterInfoType type)
		{
			// mPath and mInfoFileName come from ReadPrinter. Failures to open or parse the file
			// are not caught here and reach the caller of the property.
			string fileName = Path.Combine(mPath, mInfoFileName);

			XmlReaderSettings readerSettings = new XmlReaderSettings();
			readerSettings.CheckCharacters = true;
			readerSettings.ConformanceLevel = ConformanceLevel.Document;
			readerSettings.IgnoreComments = true;
			readerSettings.IgnoreProcessingInstructions = true;
			readerSettings.IgnoreWhitespace = true;
			// A document that contains a DTD is rejected. Whitespace nodes are dropped so the name
			// checks in the Read* loops see only elements and end tags.
			readerSettings.ProhibitDtd = true;

			XmlReader reader = XmlReader.Create(fileName, readerSettings);
			// When no Printer element exists, nothing is read. The section fields stay null, and
			// the getters substitute their defaults.
			if (reader.ReadToDescendant(TAG_Printer))
			{
				switch (type)
				{
					case PrinterInfoType.PrinterInfo:
						ReadPrinterInfo(reader);
						break;

					case PrinterInfoType.FontInfo:
						ReadFontInfo(reader);
						break;

					case PrinterInfoType.BarcodeInfo:
						ReadBarcodeInfo(reader);
						break;

					case PrinterInfoType.BarcodeWizardInfo:
						mBarcodeWizardInfo = PrinterBarcodeWizardInfo.Read(reader);
						break;
				}
			}
			// The reader is closed after any successful section read. An exception thrown during
			// reading skips this line.
			reader.Close();

			return;
		}

		// コマンド情報の読み込み
		private void LoadPrinterInfo()
		{
			// Returns early once a DataSet is published, so the schema and data files are read at
			// most once per successful load.
			if (mPrinterInfoDataSet != null)
			{
				return;
			}
			string xmlPath = Path.Combine(mPath, mInfoFileName);
			string schemaPath = Path.Combine(mPath, mInfoSchemaFileName);
			// The DataSet is published only once it is fully read, so a command build on another
			// thread never sees a half-loaded set.
			DataSet dataSet = new DataSet();
			dataSet.Locale = System.Globalization.CultureInfo.InvariantCulture;
			try
			{
				dataSet.ReadXmlSchema(schemaPath);
				dataSet.ReadXml(xmlPath);
				mPrinterInfoDataSet = dataSet;
			}
			catch
			{
				// Any schema or data failure throws away the partly filled set.
				mPrinterInfoDataSet = null;
			}
		}

		// コマンド種別からDataTableを取得する
		private DataTable GetCommandInfo(PrinterCommandType type)
		{
			DataTable dataTable;
			try
			{
				// When PrinterInfoDataSet is null, the member access throws and the catch returns
				// null. A missing table name already gives null from the Tables indexer.
				dataTable = PrinterInfoDataSet.Tables[type.ToString()];
			}
			catch
			{
				dataTable = null;
			}
			return dataTable;
		}

		// XMLファイルから、プリンター基本情報を読み込む
		private void ReadPrinterInfo(XmlReader reader)
		{
			// Resets the sections so that ones missing from this read fall back to defaults in
			// their getters. mInitialSelectFontInfo and mDefaultBarcodeOCRFontInfo are not reset,
			// so they keep any earlier value when their element is absent.
			mBasicInfo                 = null;
			mAreaInfo                  = null;
			mSheetInfo                 = null;
			mOperationInfo             = null;
			mBarcodeBehaviorInfo       = null;
			mModificationInfo          = null;
			mLineInfo                  = null;
			mArcInfo                   = null;
			mReverseInfo               = null;
			mExCharInfo                = null;
			mGraphicInfo               = null;
			mInternalInfo              = null;
			mDefaultFontInfo           = null;

			if( ! reader.IsStartElement( TAG_PrinterInfo ) )
			{
				reader.ReadToDescendant( TAG_PrinterInfo );
			}

			reader.ReadStartElement( TAG_PrinterInfo );
			// Each known child is handed to its type's Read method, which is expected to consume
			// the element. Other nodes advance with reader.Read.
			while( !(( reader.NodeType == XmlNodeType.EndElement ) && ( reader.Name == TAG_PrinterInfo )) && ! reader.EOF )
			{
				if( reader.IsStartElement() )
				{
					switch( reader.Name )
					{
						case "Basic":
							mBasicInfo = PrinterBasicInfo.Read( reader );
							break;

						case "Area":
							mAreaInfo = PrinterAreaInfo.Read( reader );
							break;

						case "Sheet":
							mSheetInfo = PrinterSheetInfo.Read( reader );
							break;

						case "Operation":
							mOperationInfo = PrinterOperationInfo.Read( reader );
							break;

						case "BarcodeBehavior":
							mBarcodeBehaviorInfo = PrinterBarcodeBehaviorInfo.Read( reader );
							break;

						case "Modification":
							mModificationInfo = PrinterModificationInfo.Read( reader );
							break;

						case "Line":
							mLineInfo = PrinterLineInfo.Read( reader );
							break;

						case "Arc":
							mArcInfo = PrinterArcInfo.Read( reader );
							break;

						case "Reverse":
							mReverseInfo = PrinterReverseInfo.Read( reader );
							break;

						case "ExChar":
							mExCharInfo = PrinterExCharInfo.Read( reader );
							break;

						case "Graphic":
							mGraphicInfo = PrinterGraphicInfo.Read( reader );
							break;

						case "Internal":
							mInternalInfo = PrinterInternalInfo.Read( reader );
							break;

						case "DefaultFont":
							mDefaultFontInfo = PrinterDefaultFontInfo.Read( reader );
							break;

						case "InitialSelectFont":
							mInitialSelectFontInfo = PrinterInitialSelectFontInfo.Read(reader);
							break;

						case "DefaultBarcodeOCRFont":
							mDefaultBarcodeOCRFontInfo = PrinterDefaultBarcodeOCRFontInfo.Read( reader );
							break;

						default:
							// An unrecognized element is stepped into, so its children are also
							// matched against the section names.
							reader.Read();
							break;
					}
				}
				else
				{
					reader.Read();
				}
			}
			reader.ReadEndElement();

			return;
		}

		// XMLファイルから、フォント情報を読み込む
		private void ReadFontInfo(XmlReader reader)
		{
			// Both lists are replaced before reading, so a reload never appends to old entries.
			mFontFamilies = new List<PrinterFontFamilyInfo>();
			mFonts = new List<PrinterFontInfo>();

			if (! reader.IsStartElement(TAG_FontInfo))
			{
				reader.ReadToDescendant(TAG_FontInfo);
			}

			reader.ReadStartElement(TAG_FontInfo);
			while (!((reader.NodeType == XmlNodeType.EndElement) && (reader.Name == TAG_FontInfo)) && !reader.EOF)
			{
				if (reader.IsStartElement())
				{
					switch (reader.Name)
					{
						case "FontFamily":
							mFontFamilies.Add( PrinterFontFamilyInfo.Read( reader ) );
							break;

						case "Font":
							mFonts.Add( PrinterFontInfo.Read( reader ) );
							break;

						default:
							reader.Read();
							break;
					}
				}
				else
				{
					reader.Read();
				}
			}
			reader.ReadEndElement();

			// Families must all be read first, because each font looks up its family in the full
			// family list.
			AssociateFontFamilyToFont( mFontFamilies, mFonts );

			return;
		}

		// フォント情報にフォントファミリとの関連付けする
		protected void AssociateFontFamilyToFont( List<PrinterFontFamilyInfo> listFamily, List<PrinterFontInfo> listFont )
		{
			int       count  = listFont.Count;
			int       index  = 0;

			// The index moves forward only when a font is kept. After a removal the next font
			// shifts into the same index, and count drops by one. For example, [a ok, b bad, c ok]
			// keeps a, removes b, then checks c at index 1, which leaves [a, c].
			while( index < count )
			{
				bool    blValid = listFont[index].FindFamily( listFamily );

				if( blValid == true )
				{
					index++;
				}
				else
				{
					listFont.RemoveAt( index );
					count--;
				}
			}

			return;
		}

		// XMLファイルから、バーコード情報を読み込む
		private void ReadBarcodeInfo(XmlReader reader)
		{
			mBarcodes = new List<PrinterBarcodeInfo>();
			// Cleared together with the list, so GetBarcode rebuilds its lookup from the fresh
			// entries.
			mBarcodeDictionary = null;

			if (! reader.IsStartElement(TAG_BarcodeInfo))
			{
				reader.ReadToDescendant(TAG_BarcodeInfo);
			}

			reader.ReadStartElement(TAG_BarcodeInfo);
			while (!((reader.NodeType == XmlNodeType.EndElement) && (reader.Name == TAG_BarcodeInfo)) && !reader.EOF)
			{
				if (reader.IsStartElement())
				{
					string elementName;
					// Only elements named Barcode are parsed. Any other node is passed over with
					// reader.Read.
					if ((elementName = reader.Name) != null && elementName == "Barcode")
					{
						mBarcodes.Add(PrinterBarcodeInfo.Read(reader));
					}
					else
					{
						reader.Read();
					}
				}
				else
				{
					reader.Read();
				}
			}
			reader.ReadEndElement();
		}

		public static PrinterCountryType GetPrinterCountry(string countryString)
		{
			PrinterCountryType result;
			// Exact, case-sensitive match. For example, "jp" or "JPN" both map to International.
			if (countryString == ENUM_Country_JP)
			{
				result = PrinterCountryType.Japan;
			}
			else
			{
				result = PrinterCountryType.International;
			}
			return result;
		}
		// プリンタの単位判定取得
		public bool UsePt
		{
			get
			{
				// The value is fixed and does not depend on the loaded printer data.
				return false;
			}
		}
		#endregion
	}
}
