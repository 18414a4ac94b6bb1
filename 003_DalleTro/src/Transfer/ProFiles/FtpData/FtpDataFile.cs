/*
 * Holds the settings of an issue profile that sends data to an FTP server, in a form the
 * XmlSerializer can read and write, and converts them into transfer settings. Each member declared
 * here maps to an XML element with the same name as the member, so renaming an element stops
 * already saved files from filling that member. The constructor gives every value a default, with
 * strings empty rather than null. MakeTransferSettings copies the values one-to-one into an
 * FtpTransferSettings, and Clone returns a member-wise copy.
 */
using System;
using System.Xml.Serialization;
using DalleTro.Transfer.ProFiles.BaseData;

namespace DalleTro.Transfer.ProFiles.FtpData
{
	/// <summary>
	/// [発行プロファイル] ダイアログボックスにおいて、「FTP サーバーと機種データの送信」モード
	/// を選択した場合の発行プロファイル画面の取得/設定/解析する情報ファイルです。
	/// </summary>
	[Serializable]
	[XmlType("FtpDataFile")]
	public class FtpDataFile : ProFileBaseDataFile
	{
		/// <summary>
		/// FTPでのアップロードの方式
		/// </summary>
		[XmlElement(ElementName = "FtpUploadType")]
		public FtpUploadTypes FtpUploadType;

		/// <summary>
		/// FTPサーバのアドレス
		/// </summary>
		[XmlElement(ElementName = "FtpServerAddress")]
		public string FtpServerAddress;

		/// <summary>
		/// FTPサーバのユーザ名
		/// </summary>
		[XmlElement(ElementName = "FtpServerUserName")]
		public string FtpServerUserName;

		/// <summary>
		/// FTPサーバのパスワード
		/// </summary>
		[XmlElement(ElementName = "FtpServerPassword")]
		public string FtpServerPassword;

		/// <summary>
		/// FTPサーバへの接続にSSLを使用するかどうか
		/// </summary>
		[XmlElement(ElementName = "FtpServerEnableSsl")]
		public bool FtpServerEnableSsl;

		/// <summary>
		/// FTP転送方式
		/// </summary>
		[XmlElement(ElementName = "FtpTransferModes")]
		public FtpTransferModes FtpTransferModes;

		/// <summary>
		/// FTPターゲットフォルダ
		/// </summary>
		[XmlElement(ElementName = "FtpDirectory")]
		public string FtpDirectory { get; set; }

		/// <summary>
		/// FTPサーバに転送するファイル名
		/// </summary>
		[XmlElement(ElementName = "FtpFileName")]
		public string FtpFileName { get; set; }

		/// <summary>
		/// フォルダ指定タブで指定した相対パス含む発行元フォルダ
		/// </summary>
		[XmlElement(ElementName = "LocalFolderPath")]
		public string LocalFolderPath { get; set; }

		/// <summary>
		/// 発行データファイル＋送信対象ファイルパス
		/// </summary>
		[XmlElement(ElementName = "LocalFilePath")]
		public string LocalFilePath { get; set; }

		/// <summary>
		/// FTPサーバのサーバ証明書を信頼するかどうか
		/// </summary>
		[XmlElement(ElementName = "IsServerCertificateTrusted")]
		public bool IsServerCertificateTrusted { get; set; }

		/// <summary>
		/// サーバに送信後、発行データファイルと送信対象ファイルを削除するかどうか
		/// </summary>
		[XmlElement(ElementName = "DeleteFiles")]
		public bool DeleteFiles { get; set; }

		/// <summary>
		/// インスタンスを初期化します。
		/// </summary>
		public FtpDataFile()
		{
			// The defaults are upload to the server, SSL off, server certificate not trusted,
			// local files kept after sending, and passive transfer mode.
			this.FtpUploadType = FtpUploadTypes.Server;
			this.ProFileName = string.Empty;
			this.FtpServerAddress = string.Empty;
			this.FtpServerUserName = string.Empty;
			this.FtpServerPassword = string.Empty;
			this.FtpServerEnableSsl = false;
			this.FtpDirectory = string.Empty;
			this.FtpFileName = string.Empty;
			this.LocalFolderPath = string.Empty;
			this.LocalFilePath = string.Empty;
			this.IsServerCertificateTrusted = false;
			this.DeleteFiles = false;
			// The enum is written with its full name because the field declared in this class has
			// the same name, FtpTransferModes.
			this.FtpTransferModes = DalleTro.Transfer.FtpTransferModes.PassiveMode;
		}

		/// <summary>
		/// 名前を表示する
		/// </summary>
		/// <returns>名前(種類)なの書式で表した文字列</returns>
		public override string ToString()
		{
			// Shows the profile as its name followed by the FTP server label in parentheses, in
			// the form Name(label).
			return ProFileName + "(" + DalleTro.Language.DisplayString.FtpServer + ")";
		}

		/// <summary>
		/// [発行プロファイル] ダイアログボックスの「宛先」グループボックス内のラジオボタンの文字列を取得します。
		/// </summary>
		/// <returns>[発行プロファイル] ダイアログボックスの「宛先」グループボックスで「FTP サーバーと機種データの送信」を選択した時の文字列</returns>
		public static string TransferTypeString()
		{
			// This returns the same label that ToString puts in parentheses, so the radio button
			// text and the profile display stay consistent.
			return DalleTro.Language.DisplayString.FtpServer;
		}

		/// <summary>
		/// FTP転送プロファイルから転送設定情報を作成し取得します。
		/// </summary>
		/// <returns>FTP転送プロファイルの転送設定情報</returns>
		public FtpTransferSettings MakeTransferSettings()
		{
			FtpTransferSettings fts = new FtpTransferSettings();
			fts.CommandOutputFtpUploadType = this.FtpUploadType;
			fts.CommandOutputFtpServerAddress = this.FtpServerAddress;
			fts.CommandOutputFtpServerUserName = this.FtpServerUserName;
			// The password is passed on exactly as stored; this method does not transform it.
			fts.CryptoCommandOutputFtpServerPassword = this.FtpServerPassword;
			fts.CommandOutputFtpServerEnableSsl = this.FtpServerEnableSsl;
			fts.CommandOutputFtpDirectory = this.FtpDirectory;
			fts.FtpFileName = this.FtpFileName;
			fts.LocalFolderPath = this.LocalFolderPath;
			fts.LocalFilePath = this.LocalFilePath;
			fts.IsServerCertificateTrusted = this.IsServerCertificateTrusted;
			fts.DeleteFiles = this.DeleteFiles;
			// Here FtpTransferModes refers to the field of this class, not to the enum type.
			fts.FtpTransferMode = FtpTransferModes;

			return fts;
		}

		/// <summary>
		/// 自分自身の複製を作成します。
		/// </summary>
		/// <returns>自分自身の複製</returns>
		public override Object Clone()
		{
			// Uses the base class's MemberwiseClone overload with false. Every member declared
			// here is a string, a boolean or an enum, so the copy shares no mutable object
			// declared in this class.
			FtpDataFile iDataFile = (FtpDataFile)this.MemberwiseClone(false);
			return iDataFile;
		}
	}
}
