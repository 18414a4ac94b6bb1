using System.Security.Cryptography;
using DalleTro.PrinterInfos;

namespace DalleTro
{
	/// <summary>
	/// Holds settings shared by the library. The setters accept any value without checking it,
	/// including null for the strings.
	/// </summary>
	public class LibraryConfiguration
	{
		/// <summary>
		/// One instance, created when the type is first used. Default always returns this same
		/// object, so a change made through it is seen everywhere.
		/// </summary>
		private static LibraryConfiguration mDefault = new LibraryConfiguration();
		private ToolTypes mToolType;
		private Editions mEdition;
		private string mApplicationTitle;
		private string mHelpInfoFileName;
		private string mSampleInfoFileName;
		private bool mEmbeddingFontLicenseCheck;
		private MeasureTypes mUnitOfLength;
		private PrinterFontUnit mPrinterFontUnit;

		/// <summary>
		/// A new instance starts with the SylaRio tool type, the Standard edition, empty strings,
		/// the font license check on, and both units NotSet.
		/// </summary>
		public LibraryConfiguration()
		{
			this.mToolType = ToolTypes.SylaRio;
			this.mEdition = Editions.Standard;
			this.mApplicationTitle = string.Empty;
			this.mHelpInfoFileName = string.Empty;
			this.mSampleInfoFileName = string.Empty;
			this.mEmbeddingFontLicenseCheck = true;
			this.mUnitOfLength = MeasureTypes.NotSet;
			this.mPrinterFontUnit = PrinterFontUnit.NotSet;
		}

		public static LibraryConfiguration Default
		{
			get
			{
				return mDefault;
			}
		}

		/// <summary>
		/// ツールの種類を取得または設定します。
		/// </summary>
		/// <remarks>
		/// ツールの種類によって、動作が変わります。
		/// </remarks>
		public ToolTypes ToolType
		{
			get
			{
				return this.mToolType;
			}
			set
			{
				this.mToolType = value;
			}
		}

		/// <summary>
		/// エディションを取得または設定します。
		/// </summary>
		/// <remarks>
		/// エディションによって、動作が変わります。
		/// </remarks>
		public Editions Edition
		{
			get
			{
				return this.mEdition;
			}
			set
			{
				this.mEdition = value;
			}
		}

		/// <summary>
		/// アプリケーションタイトルを取得または設定します。
		/// </summary>
		/// <remarks>
		/// デフォルト値 : string.Empty
		/// </remarks>
		public string ApplicationTitle
		{
			get
			{
				return this.mApplicationTitle;
			}
			set
			{
				this.mApplicationTitle = value;
			}
		}

		/// <summary>
		/// ヘルプ情報ファイル（ヘルプ情報.xml）のファイル名を取得または設定します。
		/// </summary>
		/// <remarks>
		/// デフォルト値 : string.Empty
		/// </remarks>
		public string HelpInfoFileName
		{
			get
			{
				return this.mHelpInfoFileName;
			}
			set
			{
				this.mHelpInfoFileName = value;
			}
		}

		/// <summary>
		/// サンプル情報ファイル（SampleInfo.xml）のファイル名を取得または設定します。
		/// </summary>
		/// <remarks>
		/// デフォルト値 : string.Empty
		/// </remarks>
		public string SampleInfoFileName
		{
			get
			{
				return this.mSampleInfoFileName;
			}
			set
			{
				this.mSampleInfoFileName = value;
			}
		}

		/// <summary>
		/// フォント埋め込みのライセンスのチェックを取得または設定します。
		/// </summary>
		/// <remarks>
		/// デフォルト値 : true
		/// </remarks>
		public bool EmbeddingFontLicenseCheck
		{
			get
			{
				return this.mEmbeddingFontLicenseCheck;
			}
			set
			{
				this.mEmbeddingFontLicenseCheck = value;
			}
		}

		/// <summary>
		/// アプリケーションの単位を取得または設定します。
		/// </summary>
		/// <remarks>
		/// デフォルト値 : MeasureTypes.NotSet
		/// </remarks>
		public MeasureTypes UnitOfLength
		{
			get
			{
				return this.mUnitOfLength;
			}
			set
			{
				this.mUnitOfLength = value;
			}
		}

		/// <summary>
		/// プリンタのフォントの単位を取得または設定します。
		/// </summary>
		/// <remarks>
		/// デフォルト値 : PrinterFontUnit.NotSet
		/// </remarks>
		public PrinterFontUnit PrinterFontUnit
		{
			get
			{
				return this.mPrinterFontUnit;
			}
			set
			{
				this.mPrinterFontUnit = value;
			}
		}
	}
}
