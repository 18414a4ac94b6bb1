/*
 * Supplies application settings that are derived from stored values, plus helpers: a title chosen
 * from tool type, edition and region, a cached executable icon, a snapshot of project user
 * settings, and FTP and SAS transfer settings. Passwords are stored as Base64 cipher text and
 * turned back into plain text on read. The Get and Set transfer methods are meant to be used as
 * pairs. A value written by a Set method is read back by the matching Get method through
 * DecryptString, and any exception from decryption or XML deserialization reaches the caller.
 */
using System;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using DalleTro.Projects;
using DalleTro.Transfer;
using DalleTro.Transfer.Sas;
using SylaRio.Language;

namespace SylaRio.Properties
{
	/// <summary>
	/// アプリケーション設定のうち、設定値から決まるものと補助メソッドを提供します。
	/// </summary>
	public sealed partial class Settings
	{
		#region フィールド
		/// <summary>
		/// 引数 2 つの暗号化で用いる鍵
		/// </summary>
		private const string FixedCryptoKey = "SylaRio.Properties.Settings";

		/// <summary>
		/// 引数 2 つの暗号化で用いる初期ベクトル (64 ビット)
		/// </summary>
		private static readonly byte[] FixedCryptoIV = { 0x53, 0x79, 0x6c, 0x61, 0x52, 0x69, 0x6f, 0x31 };

		/// <summary>
		/// Static, so all Settings instances share one icon. The first read of ApplicationIcon
		/// extracts it, and every later read returns that same Icon object.
		/// </summary>
		private static Icon mApplicationIcon;
		#endregion

		#region プロパティ
		/// <summary>
		/// アプリケーションのタイトル (ツール種別とエディションで決まる)
		/// </summary>
		public string ApplicationTitle
		{
			get
			{
				// The app's enums are cast to the library's enums by numeric value before the
				// title is looked up.
				return GetApplicationTitle(ConvertToLibraryType(this.ToolType), ConvertToLibraryType(this.Edition), this.InstalledForJapan);
			}
		}

		/// <summary>
		/// アプリケーションのアイコン (実行ファイルのアイコン)
		/// </summary>
		public Icon ApplicationIcon
		{
			get
			{
				if (mApplicationIcon == null)
				{
					mApplicationIcon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
				}
				return mApplicationIcon;
			}
		}

		/// <summary>
		/// プロジェクト保存時に関連ファイルを出力するか (IsOutPutRelativeFilesToCALVELIXWhenSaveProjectFile と同じ値)
		/// </summary>
		public bool IsOutPutRelativeFilesToSOUKENKUNWhenSaveProjectFile
		{
			// Both property names read and write the same stored setting, so writing through
			// either one changes the other.
			get { return this.IsOutPutRelativeFilesToCALVELIXWhenSaveProjectFile; }
			set { this.IsOutPutRelativeFilesToCALVELIXWhenSaveProjectFile = value; }
		}
		#endregion

		#region GetProjectUserConfiguration - プロジェクトのユーザー構成を取得します。
		/// <summary>
		/// プロジェクトのユーザー構成を取得します。
		/// </summary>
		public Project.UserConfigurations GetProjectUserConfiguration()
		{
			// A new object is built on each call, so it is a snapshot: later changes to these
			// settings do not reach an object that was already returned.
			Project.UserConfigurations configurations = new Project.UserConfigurations();
			configurations.IsUsingWindowsFont = this.UseWindowsFont;
			configurations.IsAllowToReferPrinterNo = this.AllowToReferPrinterNo;
			configurations.EraName = this.EraName;
			configurations.EraAdditionalValue = this.EraAdditionalValue;
			configurations.IsShowPresetTableWhenCreateProjectByELabeDesignner = this.IsShowPresetTableWhenCreateProjectByELabeDesignner;
			configurations.IsOutPutRelativeFilesToSOUKENKUNWhenSaveProjectFile = this.IsOutPutRelativeFilesToSOUKENKUNWhenSaveProjectFile;
			configurations.UseMediaDisplay = this.UseMediaDisplay;
			return configurations;
		}
		#endregion

		#region FTP / SAS 転送設定
		/// <summary>
		/// FTP 転送設定を取得します。パスワードは復号して返します。
		/// </summary>
		public FtpTransferSettings GetFtpTransferSettings()
		{
			FtpTransferSettings settings = new FtpTransferSettings();
			settings.CommandOutputFtpUploadType = this.CommandOutputFtpUploadType;
			settings.CommandOutputFtpServerAddress = this.CommandOutputFtpServerAddress;
			settings.CommandOutputFtpServerUserName = this.CommandOutputFtpServerUserName;
			// On the returned object, CryptoCommandOutputFtpServerPassword holds plain text, while
			// the setting of the same name holds Base64 cipher text.
			settings.CryptoCommandOutputFtpServerPassword = DecryptString(this.CryptoCommandOutputFtpServerPassword);
			settings.CommandOutputFtpServerEnableSsl = this.CommandOutputFtpServerEnableSsl;
			settings.CommandOutputFtpDirectory = this.CommandOutputFtpDirectory;
			settings.FtpTransferMode = this.FtpTransferMode;
			return settings;
		}

		/// <summary>
		/// FTP 転送設定を保存します。パスワードは暗号化して保存します。
		/// </summary>
		public void SetFtpTransferSettings(FtpTransferSettings settings)
		{
			this.CommandOutputFtpUploadType = settings.CommandOutputFtpUploadType;
			this.CommandOutputFtpServerAddress = settings.CommandOutputFtpServerAddress;
			this.CommandOutputFtpServerUserName = settings.CommandOutputFtpServerUserName;
			// This reverses GetFtpTransferSettings: plain text from the caller is encrypted before
			// it is stored.
			this.CryptoCommandOutputFtpServerPassword = EncryptString(settings.CryptoCommandOutputFtpServerPassword);
			this.CommandOutputFtpServerEnableSsl = settings.CommandOutputFtpServerEnableSsl;
			this.CommandOutputFtpDirectory = settings.CommandOutputFtpDirectory;
			this.FtpTransferMode = settings.FtpTransferMode;
		}

		/// <summary>
		/// SAS 転送設定を取得します。パスワードは復号して返します。
		/// </summary>
		public TransferSettings GetSasTransferSettings()
		{
			TransferSettings settings;
			string xml = this.SasTransferSettings;
			// When nothing is stored, a default TransferSettings is returned and no decryption is
			// attempted.
			if (string.IsNullOrEmpty(xml))
			{
				settings = new TransferSettings();
			}
			else
			{
				using (StringReader reader = new StringReader(xml))
				{
					// Malformed XML makes Deserialize throw, and nothing here catches it.
					settings = (TransferSettings)new XmlSerializer(typeof(TransferSettings)).Deserialize(reader);
				}
				// The stored XML holds encrypted passwords, so they are decrypted after
				// deserialization. Null or empty passwords pass through unchanged.
				settings.Password = DecryptString(settings.Password);
				settings.ProxyPassword = DecryptString(settings.ProxyPassword);
			}
			return settings;
		}

		/// <summary>
		/// SAS 転送設定を保存します。パスワードは暗号化して保存します。
		/// </summary>
		public void SetSasTransferSettings(TransferSettings settings)
		{
			// Plain-text copies are kept so that the caller's object can be restored afterwards.
			string password = settings.Password;
			string proxyPassword = settings.ProxyPassword;
			// The caller's object is encrypted in place so that the serializer writes cipher text.
			// The finally block puts the plain text back even if serialization throws, so the
			// caller never keeps encrypted values.
			try
			{
				settings.Password = EncryptString(password);
				settings.ProxyPassword = EncryptString(proxyPassword);
				using (StringWriter writer = new StringWriter())
				{
					new XmlSerializer(typeof(TransferSettings)).Serialize(writer, settings);
					// The setting is assigned only after serialization succeeds, so a failure
					// leaves the earlier stored XML in place.
					this.SasTransferSettings = writer.ToString();
				}
			}
			finally
			{
				settings.Password = password;
				settings.ProxyPassword = proxyPassword;
			}
		}
		#endregion

		#region ConvertToLibraryType - ライブラリの型に変換します。
		/// <summary>
		/// ツール種別をライブラリの型に変換します (同じ順の同じメンバーを持つ)。
		/// </summary>
		public static DalleTro.ToolTypes ConvertToLibraryType(ToolTypes toolType)
		{
			// The cast keeps the numeric value, so it is correct only while both enums list the
			// same members in the same order. A value the library enum lacks falls to the default
			// branch of GetApplicationTitle.
			return (DalleTro.ToolTypes)toolType;
		}

		/// <summary>
		/// エディションをライブラリの型に変換します (同じ順の同じメンバーを持つ)。
		/// </summary>
		public static DalleTro.Editions ConvertToLibraryType(Editions edition)
		{
			return (DalleTro.Editions)edition;
		}
		#endregion

		#region GetApplicationTitle - アプリケーションのタイトルを取得します。
		/// <summary>
		/// ツール種別とエディションに対応するアプリケーションのタイトルを取得します。
		/// </summary>
		/// <param name="toolType">ツール種別</param>
		/// <param name="edition">エディション</param>
		/// <param name="installedForJapan">国内向けのときは true (国外向けの FITool は KeypadTool)</param>
		public static string GetApplicationTitle(DalleTro.ToolTypes toolType, DalleTro.Editions edition, bool installedForJapan)
		{
			// Examples: FITool with installedForJapan false gives the KeypadTool title whatever
			// the edition. FITool with true and Professional gives the FIToolProfessional title.
			// Any tool type not listed gives the SylaRio title.
			switch (toolType)
			{
				case DalleTro.ToolTypes.FITool:
					if (installedForJapan == false)
					{
						return Strings.ApplicationTitleKeypadTool;
					}
					return (edition == DalleTro.Editions.Professional) ? Strings.ApplicationTitleFIToolProfessional : Strings.ApplicationTitleFITool;
				case DalleTro.ToolTypes.BarlabeTempoTool:
					return Strings.ApplicationTitleBarlabeTempoTool;
				case DalleTro.ToolTypes.SmaPriDesigner:
					return Strings.ApplicationTitleSmaPriDesigner;
				case DalleTro.ToolTypes.ELabeDesigner:
					return Strings.ApplicationTitleELabeDesigner;
				default:
					return Strings.ApplicationTitleSylaRio;
			}
		}
		#endregion

		#region EncryptString / DecryptString - 文字列を暗号化・復号します。
		/// <summary>
		/// 固定の鍵で文字列を暗号化します (null と空文字列はそのまま返す)。
		/// </summary>
		public static string EncryptString(string plainText)
		{
			// Unset passwords stay null or empty instead of becoming cipher text. DecryptString
			// mirrors this, so an empty value round-trips unchanged.
			return string.IsNullOrEmpty(plainText) ? plainText : EncryptString(plainText, FixedCryptoKey, FixedCryptoIV);
		}

		/// <summary>
		/// 固定の鍵で暗号化された文字列を復号します (null と空文字列はそのまま返す)。
		/// </summary>
		public static string DecryptString(string cipherText)
		{
			return string.IsNullOrEmpty(cipherText) ? cipherText : DecryptString(cipherText, FixedCryptoKey, FixedCryptoIV);
		}

		/// <summary>
		/// 文字列を Triple DES (64 ビット ブロック) で暗号化し、Base64 文字列で返します。
		/// </summary>
		/// <param name="plainText">平文</param>
		/// <param name="key">鍵文字列</param>
		/// <param name="iv">初期ベクトル (8 バイト)</param>
		public static string EncryptString(string plainText, string key, byte[] iv)
		{
			// PKCS7 pads to the next multiple of 8 bytes. A 5-byte UTF-8 input becomes 8 cipher
			// bytes and 12 Base64 characters. An 8-byte input gets a full padding block: 16 bytes
			// and 24 characters.
			byte[] data = Encoding.UTF8.GetBytes(plainText);
			using (TripleDES des = CreateCipher(key, iv))
			using (ICryptoTransform transform = des.CreateEncryptor())
			{
				return Convert.ToBase64String(transform.TransformFinalBlock(data, 0, data.Length));
			}
		}

		/// <summary>
		/// EncryptString で暗号化された Base64 文字列を復号します。不正な入力は例外になります。
		/// </summary>
		/// <param name="cipherText">暗号文 (Base64)</param>
		/// <param name="key">鍵文字列</param>
		/// <param name="iv">初期ベクトル (8 バイト)</param>
		public static string DecryptString(string cipherText, string key, byte[] iv)
		{
			// Text that is not Base64 throws FormatException. Cipher text made with a different
			// key or IV usually fails the padding check in TransformFinalBlock and throws
			// CryptographicException.
			byte[] data = Convert.FromBase64String(cipherText);
			using (TripleDES des = CreateCipher(key, iv))
			using (ICryptoTransform transform = des.CreateDecryptor())
			{
				return Encoding.UTF8.GetString(transform.TransformFinalBlock(data, 0, data.Length));
			}
		}

		/// <summary>
		/// 鍵文字列と初期ベクトルから暗号器を作成します。
		/// </summary>
		private static TripleDES CreateCipher(string key, byte[] iv)
		{
			TripleDES des = TripleDES.Create();
			// The IV doubles as the salt, and Rfc2898DeriveBytes needs a salt of at least 8 bytes.
			// The same key string and IV always derive the same 24-byte (192-bit) Triple DES key,
			// which is why encryption and decryption agree. The derivation runs again on every
			// call.
			using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(key, iv, 1000))
			{
				des.Key = derive.GetBytes(24);
			}
			// TripleDES has a 64-bit block, so the IV must be exactly 8 bytes; any other length
			// makes this assignment throw.
			des.IV = iv;
			// Encryption and decryption both build their cipher here, so they always share the
			// same mode and padding.
			des.Mode = CipherMode.CBC;
			des.Padding = PaddingMode.PKCS7;
			return des;
		}
		#endregion
	}
}
