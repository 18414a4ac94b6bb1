/*
 * Holds an image table as an XML document and loads it, checks it and writes it. Open picks the
 * source: a standalone file opened as a FileStream, or an entry inside a project archive. It then
 * hands the stream to Create, which deserializes it with XmlCorrectingDeserializer and runs
 * Upgrade and then Correct. Whether the deserializer had to repair the XML is stored in
 * mIsErrorCorrected. GetErrorCorrected reads that flag and can clear it, and WriteFile clears it.
 * WriteFile stamps the creator product and the current format version before serializing.
 * WriteBackupFile calls WriteFile and then restores those fields so a backup does not change the
 * in-memory state.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Xml.Serialization;

using DalleTro.Language;

namespace DalleTro.Files
{
	/// <summary>
	/// 画像テーブル(*.ptk)を格納するクラスです。
	/// </summary>
	[Serializable]
	[XmlRootAttribute("GraphicTable", Namespace = "http://www.telrivia.example/SylaRio/GraphicTableFile")]
	public class GraphicTableFile : XmlFormattedFile
	{
		#region Constants
		/// <summary>
		/// このリビジョンの画像テーブルファイルのバージョン番号
		/// </summary>
		[XmlIgnore]
		public const int CurrentFileVersion = 2;
		#endregion

		#region 変数宣言
		/// <summary>
		/// Written as an xml:space="preserve" attribute on the root, so XML readers keep the
		/// whitespace in text content.
		/// </summary>
		[XmlAttribute(AttributeName = "xml:space")]
		public string xmlspace = "preserve";
		[XmlAttribute(AttributeName = "CreatorProductName")]
		public string CreatorProductName;
																// ファイル作成者のアプリケーション製品名です。
		[XmlAttribute(AttributeName = "CreatorProductVersion")]
		public string CreatorProductVersion;
																// ファイル作成者のアプリケーション製品バージョンです。
		[XmlElement(ElementName = "FileVersion")]
		public int FileVersion;
																// 画像テーブルファイルのバージョンです。
		[XmlElement(ElementName = "PrinterNo")]
		public int PrinterNo;
																// プリンタ製品番号です。
		[XmlElement(ElementName = "InputDeviceType")]
		public string InputDeviceType;
																// 入力器プリンタのタイプです。
		[XmlElement(ElementName = "TableNo")]
		public int TableNo;
																// 画像テーブルの個別テーブル番号です。
		[XmlArray(ElementName = "Records")]
		public List<GraphicTableFileRecord> Records;
																// 画像テーブルのレコードです。
		/// <summary>
		/// 画像テーブルファイルが自動補正された場合にtrueを設定します。
		/// 補正情報はプロジェクトログとして保存されることをチェックし、当フィールドをfalseにリセットします。
		/// </summary>
		private bool mIsErrorCorrected;
		#endregion


		#region 標準コンストラクタ/デストラクタ

		/// <summary>
		/// 標準のクラスを初期化します。
		/// </summary>
		public GraphicTableFile() : base(null)
		{
			// XmlSerializer uses this constructor, so fields start as an empty string and an empty
			// list rather than null; deserialization then overwrites them.
			InputDeviceType = string.Empty;
			Records = new List<GraphicTableFileRecord>();
		}
		/// <summary>
		/// 指定されたプリンタ及び入力器情報を持つ、空の画像テーブルを初期化します。
		/// </summary>
		public GraphicTableFile(int printerNo, string inputDeviceType, int tableNo, ProjectArchive projectArchive) : base(projectArchive)
		{
			// A newly created table is stamped with the current format version, so CompareVersion
			// returns 0 for it.
			FileVersion = CurrentFileVersion;
			PrinterNo = printerNo;
			InputDeviceType = inputDeviceType;
			TableNo = tableNo;
			Records = new List<GraphicTableFileRecord>();
		}
		/// <summary>
		/// インスタンスの複製を作成します。
		/// </summary>
		/// <returns>このインスタンスの複製</returns>
		public override Object Clone()
		{
			// The base clone copies the scalar fields; Records is then rebuilt below so the copy
			// never shares record objects with this instance.
			GraphicTableFile graphicTable = (GraphicTableFile)base.Clone();
			if (this.Records != null)
			{
				graphicTable.Records = new List<GraphicTableFileRecord>();
				int iCount = Records.Count;
				for (int i = 0; i < iCount; i++)
				{
					GraphicTableFileRecord record = Records[i];
					if (record != null)
					{
// 配列の各要素を複製し、参照型のインスタンス変数はディープコピーする
						graphicTable.Records.Add((GraphicTableFileRecord)record.Clone());
					}
					else
					{
						// Null entries are kept as null so the clone has the same count and
						// indices as the original.
						graphicTable.Records.Add(null);
					}
				}
			}
			return graphicTable;
		}

		#endregion

		#region 画像テーブルファイルの入出力

		#region ファイルを開くメソッド

		/// <summary>
		/// ファイルストリームに保存されている内容から、画像テーブルを生成します。
		/// ・（プロジェクトファイルをオープンする場合）ファイルストリームはプロジェクトファイル(*.kbt)に含まれている
		///    ファイルを表すストリームを指定してください。
		///    （プロジェクトファイルに含まれている他のファイルのストリームと異なるストリームを指定する必要があります。）
		/// ・（単一のファイルをオープンする場合）ファイルストリームはファイル(*.ptk)を表すストリームを指定してください。
		/// </summary>
		public static GraphicTableFile Open(string relativePath, ProjectArchive projectArchive, bool readOnly)
		{
			GraphicTableFile graphicTable;
			try
			{
				FileStream fs;
				Stream stream;
				// With no archive, relativePath is used directly as a file path. FileShare.Read
				// lets other readers open the file but blocks other writers.
				if (projectArchive == null)
				{
					if (readOnly)
					{
						fs = new FileStream(relativePath, FileMode.Open, FileAccess.Read, FileShare.Read);
					}
					else
					{
						fs = new FileStream(relativePath, FileMode.Open, FileAccess.ReadWrite, FileShare.Read);
					}
					stream = fs;
				}
				else
				{
					fs = null;
					// Inside an archive, the archive supplies the stream; the doc comment above
					// says it must not be shared with other files in the archive.
					stream = projectArchive.OpenFile(relativePath, readOnly);
				}
				try
				{
					graphicTable = Create(stream);
					// For a standalone file the FileStream stays open and is attached to the
					// object rather than disposed here. An archive table instead remembers the
					// archive and path, so later saves and ChangeFileName can reach the entry.
					if (projectArchive == null)
					{
						graphicTable.Stream = fs;
					}
					else
					{
						graphicTable.ProjectArchive = projectArchive;
						graphicTable.RelativePath = relativePath;
					}
				}
				catch
				{
					// On a parse failure the stream is released (disposed, or closed through the
					// archive) before rethrowing, so a failed open leaves no handle behind.
					if (projectArchive == null)
					{
						if (fs != null)
						{
							fs.Dispose();
						}
					}
					else
					{
						projectArchive.CloseFile(relativePath);
					}
					throw;
				}
			}
			catch (FileNotFoundException exFile)
			{
				// This handler must come before the IOException handler because
				// FileNotFoundException derives from IOException. The errors are rewrapped with
				// localized messages and the original is kept as the inner exception.
				throw new FileNotFoundException(Language.ErrorMessage.FileNotFound, exFile);
			}
			catch (InvalidOperationException exInvalidOperationException)
			{
				// XmlSerializer reports malformed or mismatched XML as InvalidOperationException,
				// so this case covers content that could not be parsed.
				throw new InvalidOperationException(Language.ErrorMessage.FailedToLoadFile, exInvalidOperationException);
			}
			catch (IOException exIO)
			{
				throw new IOException(Language.ErrorMessage.FailedToLoadFile, exIO);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			return graphicTable;
		}
		/// <summary>
		/// ファイルストリームに保存されている内容から、画像テーブルを生成します。
		/// </summary>
		public static GraphicTableFile Create(Stream stream)
		{
			// The deserializer's ErrorCorrected flag is read right after Deserialize. Upgrade runs
			// before Correct, so version conversions happen before the per-content corrections.
			XmlCorrectingDeserializer deserializer = new XmlCorrectingDeserializer(typeof(GraphicTableFile));
			GraphicTableFile graphicTable;
			graphicTable = (GraphicTableFile)deserializer.Deserialize(stream);
			graphicTable.mIsErrorCorrected = deserializer.ErrorCorrected;
			graphicTable.Upgrade();
			graphicTable.Correct();
			return graphicTable;
		}
		#endregion

		#region ファイルのバージョン管理

		/// <summary>
		/// 指定した画像テーブルファイルの版数とリビジョンのファイルの版数を比較します。
		/// </summary>
		public int CompareVersion(bool reset)
		{
			// A negative result means an older file and a positive one a newer file. For example,
			// FileVersion 1 gives 1 - 2 = -1, and FileVersion 3 gives +1. When reset is true, the
			// file is then marked as the current version.
			int val = FileVersion - CurrentFileVersion;
			if (reset) FileVersion = CurrentFileVersion;
			return val;
		}

		#endregion

		#region ファイルの自動補正

		/// <summary>
		/// Read-and-clear: passing reset = true returns whether an auto-correction happened and
		/// clears the flag, so the same correction is reported once.
		/// </summary>
		public bool GetErrorCorrected(bool reset)
		{
			bool val = mIsErrorCorrected;
			if (reset) mIsErrorCorrected = false;
			return val;
		}

		#endregion

		#region ファイルを書き込むメソッド

		/// <summary>
		/// 画像テーブルファイルの内容をライターに出力します。
		/// </summary>
		protected override void WriteFile(TextWriter writer)
		{
			// Saving records the creator application and the current version, and clears the
			// correction flag because the saved content is now the corrected form.
			CreatorProductName = System.Windows.Forms.Application.ProductName;
			CreatorProductVersion = System.Windows.Forms.Application.ProductVersion;
			FileVersion = CurrentFileVersion;
			XmlSerializer serializer = new XmlSerializer(typeof(GraphicTableFile));
			serializer.Serialize(writer, this);
			mIsErrorCorrected = false;
		}
		protected override void WriteBackupFile(TextWriter writer)
		{
// ファイルにプロダクト情報やファイルバージョンを保存する必要はないため、現在のプロダクト情報やファイルバージョンをいったん保管しておき、
// ファイルの書き込み終了時に元に戻します。
			string creatorProductName = CreatorProductName;
			string creatorProductVersion = CreatorProductVersion;
			int fileVersion = FileVersion;
			// The correction flag is saved too, because WriteFile clears it; restoring it keeps a
			// backup from counting as the save that records the correction.
			bool errorCorrected = mIsErrorCorrected;
			WriteFile(writer);
			CreatorProductName = creatorProductName;
			CreatorProductVersion = creatorProductVersion;
			FileVersion = fileVersion;
			mIsErrorCorrected = errorCorrected;
		}
		#endregion

		/// <summary>
		/// Relies on ProjectArchive, so it applies to tables opened from an archive. The archive is
		/// told about the rename before RelativePath changes, so it receives the old path.
		/// </summary>
		public void ChangeFileName(string relativePath, bool delayed)
		{
			ProjectArchive projectArchive = this.ProjectArchive;
			projectArchive.ChangeFileName(this.RelativePath, relativePath, delayed);
			this.RelativePath = relativePath;
		}
		#endregion
		#region 版数ごとの添削処理

		/// <summary>
		/// 版数ごとの添削処理
		/// </summary>
		protected void Upgrade()
		{
		}

		/// <summary>
		/// 添削処理
		/// </summary>
		protected void Correct()
		{
		}
		#endregion
	}
}
