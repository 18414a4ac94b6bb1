/*
 * Loads and stores the startup-password settings by serializing this class to and from an XML
 * file: whether a startup password is used, and the password itself. Open builds a new instance
 * from a file, and Save writes the current instance to the given path.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Language = DalleTro.Language;

namespace DalleTro.Files {

	/// <summary>起動パスワードファイルのスキーマ</summary>
	[Serializable]
	[XmlRoot(Namespace = "http://www.labelprinter.example/SylaRio/StartUpPasswordFile", ElementName = "StartUpPassword")]
	public class StartUpPasswordFile {
		/// <summary>新しいインスタンスを生成する</summary>
		public StartUpPasswordFile() {
			// IsUseStartUpPassword stays false, so a fresh instance has no startup password in
			// use.
			this.Password = String.Empty;
		}

		/// <summary>ファイルを開く</summary>
		/// <param name="path">開くファイルへのパス</param>
		/// <param name="readOnly">読み取り専用として開く</param>
		public static StartUpPasswordFile Open(string path, bool readOnly) {
			//ファイルパス文字列からディレクトリ情報の文字列を返す
			string directoryPath = Path.GetDirectoryName(path);
			//ファイルパス文字列からファイル情報の文字列を返す
			string fileName = Path.GetFileName(path);

			StartUpPasswordFile templateFile;
			using (StreamReader reader = new StreamReader(path)) {

				XmlSerializer serializer = new XmlSerializer(typeof(StartUpPasswordFile));
				XmlReaderSettings settings = new XmlReaderSettings();
				// With DTD processing prohibited, a file that contains a DTD makes reading throw
				// an XmlException instead of being parsed. With no resolver, no external resources
				// are fetched.
				settings.DtdProcessing = DtdProcessing.Prohibit;
				settings.XmlResolver = null;
				using (XmlReader xmlReader = XmlReader.Create(reader, settings)) {
					// A missing file, an unreadable file or XML that does not match this schema
					// surfaces as an exception to the caller, because nothing is caught here.
					templateFile = (StartUpPasswordFile)serializer.Deserialize(xmlReader);
				}

			}

			return templateFile;
		}

		/// <summary>ファイルを書き込みで閉じる</summary>
		/// <param name="path">開くファイルへのパス</param>
		public void Save(string path) {
			// StreamWriter creates the file, or replaces its contents if it already exists.
			using (StreamWriter writer = new StreamWriter(path)) {

				XmlSerializer serializer = new XmlSerializer(typeof(StartUpPasswordFile));
				serializer.Serialize(writer, this);

			}
		}

		#region シリアライズ用メンバ

		/// <summary>【useStartUpPassword】〔起動パスワードを使用する/使用しない（使ったことベースで起動時次第）〕</summary>
		[XmlElement(ElementName = "IsUseStartUpPassword")]
		public bool IsUseStartUpPassword; // trueの時のみ、起動パスワードを使用する

		/// <summary>【StartUpPassword】〔起動パスワード〕</summary>
		[XmlElement(ElementName = "Password")]
		public string Password;// 起動パスワード

		/// <summary>スペースを保存</summary>
		[XmlAttribute(AttributeName = "xml:space")]
		public string xmlspace = "preserve";

		#endregion
	}
}
