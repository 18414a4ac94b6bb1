/*
 * Holds one preset table as an XML-serializable object: header values, definitions, records, an
 * import setting and rows that failed import. Open reads it either from a plain file path or from
 * a project archive entry, runs it through a correcting deserializer, then calls Upgrade and
 * Correct, and keeps the open stream or the archive location on the object for later saves.
 * WriteFile stamps the creator and version fields before serializing, while WriteBackupFile writes
 * the same XML but puts those fields and the correction flag back afterwards. CompareVersion and
 * GetErrorCorrected let callers read, and optionally reset, the version gap and the correction
 * flag that Open leaves behind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using DalleTro.Language;

namespace DalleTro.Files
{
    /// <summary>
    /// プロジェクトで使用するプリセットテーブルのファイルクラス
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.telrivia.co.jp/SylaRio/PresetTableFile", ElementName = "PresetTable")]
    public class PresetTableFile : XmlFormattedFile
    {
        /// <summary>
        /// カレントの作成ファイルのバージョン値
        /// </summary>
        [XmlIgnore]
        public const int CurrentFileVersion = 7;
        
        /// <summary>
        /// 作成アプリのプロダクト名
        /// </summary>
        [XmlAttribute(AttributeName = "CreatorProductName")]
        public string CreatorProductName;

        /// <summary>
        /// 作成アプリのプロダクト バージョン
        /// </summary>
        [XmlAttribute(AttributeName = "CreatorProductVersion")]
        public string CreatorProductVersion;

        /// <summary>
        /// ファイルバージョン
        /// </summary>
        [XmlElement(ElementName = "FileVersion")]
        public int FileVersion;
        
        /// <summary>
        /// プリンタ番号
        /// </summary>
        [XmlElement(ElementName = "PrinterNo")]
        public int PrinterNo;

        /// <summary>
        /// 入力デバイス種別
        /// </summary>
        [XmlElement(ElementName = "InputDeviceType")]
        public string InputDeviceType;

        /// <summary>
        /// 相対配信情報
        /// </summary>
        [XmlElement(ElementName = "PresetTableRelativeDelivery")]
        public PresetTableRelativeDeliveryFile PresetTableRelativeDelivery;

        /// <summary>
        /// 付与属性詳細設定情報
        /// </summary>
        [XmlElement(ElementName = "PresetTableGrantAttributeDetailSettings")]
        public PresetTableFileGrantAttributeDetailSettings PresetTableFileGrantAttributeDetailSettings;

        /// <summary>
        /// テーブル定義のリスト
        /// </summary>
        [XmlArray(ElementName = "Definitions")]
        public List<PresetTableFileDefinition> Definitions;

        /// <summary>
        /// テーブル データのリスト
        /// </summary>
        [XmlArray(ElementName = "Records")]
        public List<PresetTableFileRecord> Records;

        /// <summary>
        /// インポート設定
        /// </summary>
        [XmlElement(ElementName = "ImportSetting")]
        public LayoutFileTextMerge ImportSetting;

        /// <summary>
        /// データインポート時に取り込めなかった行のデータ リスト
        /// </summary>
        /// <remarks>作成したテーブル出力し、入力ったデータにしたインポートすることを目的とする</remarks>
        [XmlArray(ElementName = "ImportErrorRecords")]
        public List<PresetTableImportErrorRecord> ImportErrorRecords;

        /// <summary>
        /// ファイル訂正がされたか
        /// </summary>
        private bool mIsErrorCorrected;
        
        /// <summary>
        /// 空白処理をXMLシリアライザに対して指定するフィールドです
        /// </summary>
        [XmlAttribute(AttributeName = "xml:space")]
        public string xmlspace = "preserve";
        
        /// <summary>
        /// インスタンスを初期化します
        /// </summary>
        public PresetTableFile()
            : base(null)
        {
            // XmlSerializer needs a public parameterless constructor; FileVersion stays 0 here, so
            // if it is never filled in, CompareVersion(false) returns 0 - 7 = -7, and the lists
            // start non-null so code building an instance directly can add to them without null
            // checks.
            InputDeviceType = string.Empty;
            Definitions = new List<PresetTableFileDefinition>();
            Records = new List<PresetTableFileRecord>();
            ImportErrorRecords = new List<PresetTableImportErrorRecord>();
        }

        /// <summary>
        /// インスタンスを初期化します
        /// </summary>
        /// <param name="projectArchive">プロジェクト アーカイブ</param>
        /// <param name="printerNo">プリンタ番号</param>
        /// <param name="inputDeviceType">入力デバイス種別</param>
        public PresetTableFile(ProjectArchive projectArchive, int printerNo, string inputDeviceType)
            : base(projectArchive)
        {
            // A newly created table is stamped with the current version, so CompareVersion returns
            // 0 for it.
            FileVersion = CurrentFileVersion;
            PrinterNo = printerNo;
            InputDeviceType = inputDeviceType;
            Definitions = new List<PresetTableFileDefinition>();
            Records = new List<PresetTableFileRecord>();
            ImportErrorRecords = new List<PresetTableImportErrorRecord>();
        }

        /// <summary>
        /// インスタンスのコピーを生成します
        /// </summary>
        /// <returns>コピーされたインスタンス</returns>
        public override object Clone()
        {
            // Each Definitions and Records entry is cloned into a fresh list, with null entries
            // kept as null at the same index, so editing the copy's items does not touch this
            // object's items; a null list, like a null ImportSetting, is left as base.Clone
            // produced it.
            PresetTableFile result = (PresetTableFile)base.Clone();
            if (Definitions != null)
            {
                result.Definitions = new List<PresetTableFileDefinition>();
                for (int i = Definitions.Count, j = 0; j < i; j++)
                {
                    PresetTableFileDefinition item = Definitions[j];
                    if (item == null)
                    {
                        result.Definitions.Add(null);
                    }
                    else
                    {
                        result.Definitions.Add((PresetTableFileDefinition)item.Clone());
                    }
                }
            }

            if (Records != null)
            {
                result.Records = new List<PresetTableFileRecord>();
                for (int i = Records.Count, j = 0; j < i; j++)
                {
                    PresetTableFileRecord item = Records[j];
                    if (item == null)
                    {
                        result.Records.Add(null);
                    }
                    else
                    {
                        result.Records.Add((PresetTableFileRecord)item.Clone());
                    }
                }
            }

            if (ImportSetting != null)
            {
                result.ImportSetting = (LayoutFileTextMerge)ImportSetting.Clone();
            }
            return result;
        }

        /// <summary>
        /// XMLファイルからプリセットテーブル情報オブジェクトをロードします
        /// </summary>
        /// <param name="relativePath">ファイルパス</param>
        /// <param name="projectArchive">プロジェクト アーカイブ</param>
        /// <param name="readOnly">読み取り専用で開くならtrue</param>
        /// <returns>ロードされたプリセットテーブル情報オブジェクトのインスタンス</returns>
        /// <exception cref="System.IO.FileNotFoundException">プリセットテーブルのファイルが存在しない場合に発生</exception>
        /// <exception cref="System.InvalidOperationException">プリセットテーブルのファイルが正しく読み込めなかった場合に発生</exception>
        /// <exception cref="System.IO.IOException">プリセットテーブルのファイルが正しく読み込めない場合に発生</exception>
        public static PresetTableFile Open(string relativePath, ProjectArchive projectArchive, bool readOnly)
        {
            PresetTableFile result;
            try
            {
                FileStream fileStream;
                Stream stream;
                // Without an archive, relativePath is opened as an ordinary file path: read-only
                // mode opens it for reading, otherwise for read/write, and both share it only for
                // reading, so other writers are locked out while the stream is held.
                if (projectArchive == null)
                {
                    if (readOnly)
                    {
                        fileStream = new FileStream(relativePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                    }
                    else
                    {
                        fileStream = new FileStream(relativePath, FileMode.Open, FileAccess.ReadWrite, FileShare.Read);
                    }
                    stream = fileStream;
                }
                else
                {
                    // With an archive, the archive supplies the stream and fileStream stays null,
                    // so the cleanup below closes the archive entry instead of disposing a stream.
                    fileStream = null;
                    stream = projectArchive.OpenFile(relativePath, readOnly);
                }
                try
                {
                    // The deserializer's ErrorCorrected value is copied onto the result so
                    // GetErrorCorrected can report it later; Upgrade and Correct then run in that
                    // order on the loaded object.
                    XmlCorrectingDeserializer xmlCorrectingDeserializer = new XmlCorrectingDeserializer(typeof(PresetTableFile));
                    result = (PresetTableFile)xmlCorrectingDeserializer.Deserialize(stream);
                    result.mIsErrorCorrected = xmlCorrectingDeserializer.ErrorCorrected;

                    result.Upgrade();
                    result.Correct();

                    // On success the file stream is not disposed but handed to the result, which
                    // holds it from here on; archive-backed results instead remember the archive
                    // and the path.
                    if (projectArchive == null)
                    {
                        result.Stream = fileStream;
                    }
                    else
                    {
                        result.ProjectArchive = projectArchive;
                        result.RelativePath = relativePath;
                    }
                }
                catch
                {
                    // Any failure after the stream was obtained releases it before rethrowing: the
                    // plain stream is disposed, or the archive entry is closed by its path.
                    if (projectArchive == null)
                    {
                        if (fileStream != null)
                        {
                            fileStream.Dispose();
                        }
                    }
                    else
                    {
                        projectArchive.CloseFile(relativePath);
                    }
                    throw;
                }
            }
            catch (FileNotFoundException ex)
            {
                // Caught before the IOException handler because FileNotFoundException derives from
                // IOException; each handler wraps the original exception as the inner exception
                // under a localized message.
                throw new FileNotFoundException(ErrorMessage.FileNotFound, ex);
            }
            catch (InvalidOperationException ex)
            {
                // The exception type is kept while the message changes, so callers can still tell
                // a read failure of this kind from an I/O failure.
                throw new InvalidOperationException(ErrorMessage.FailedToLoadFile, ex);
            }
            catch (IOException ex)
            {
                throw new IOException(ErrorMessage.FailedToLoadFile, ex);
            }
            catch (Exception ex)
            {
                // Exceptions of any other type propagate with their type unchanged.
                throw ex;
            }

            return (result);
        }

        /// <summary>
        /// ファイル バージョンを比較します
        /// </summary>
        /// <param name="reset">この値が true ならプロパティの値を変更します</param>
        /// <returns>プロパティ値から組み込みの値を引いた値。プロパティ値が小さければ負の値、同じなら 0、大きければ正の値が返ります</returns>
        public int CompareVersion(bool reset)
        {
            // Example: a file loaded with FileVersion 5 gives 5 - 7 = -2 (older than current), and
            // with reset true FileVersion becomes 7, so a second call returns 0.
            int result = FileVersion - CurrentFileVersion;
            if (reset)
            {
                FileVersion = CurrentFileVersion;
            }

            return (result);
        }

        /// <summary>
        /// ファイルが訂正されたかを取得する
        /// </summary>
        /// <param name="reset">この値が true ならフラグを変更します</param>
        /// <returns>ファイルが訂正されていれば true</returns>
        public bool GetErrorCorrected(bool reset)
        {
            // Read-and-clear when reset is true: the first call after a corrected load returns
            // true, and later calls return false until the flag is set again.
            bool result = mIsErrorCorrected;
            if (reset)
            {
                mIsErrorCorrected = false;
            }

            return (result);
        }

        /// <summary>
        /// XML ファイルへオブジェクトのデータを書き込みます
        /// </summary>
        /// <param name="writer"><see cref="TextWriter"/>クラスのインスタンス</param>
        protected override void WriteFile(TextWriter writer)
        {
            // 作成アプリのプロダクト名を更新
            CreatorProductName = Application.ProductName;

            // 作成アプリのプロダクトバージョンを更新
            CreatorProductVersion = Application.ProductVersion;

            // ファイルバージョンを更新
            FileVersion = CurrentFileVersion;

            // 保存
            XmlSerializer serializer = new XmlSerializer(typeof(PresetTableFile));
            // The creator fields and FileVersion are set before this call so they are written into
            // the XML; the correction flag is cleared only after Serialize returns, so a throwing
            // write leaves it set.
            serializer.Serialize(writer, this);

            // ファイルが正常であると設定
            mIsErrorCorrected = false;
        }

        /// <summary>
        /// XML ファイルへオブジェクトのデータを書き込みます
        /// </summary>
        /// <param name="writer"><see cref="TextWriter"/>クラスのインスタンス</param>
        protected override void WriteBackupFile(TextWriter writer)
        {
            // WriteFile overwrites the creator fields, FileVersion and the correction flag; these
            // are saved here and restored afterwards, so a backup leaves the object's state as it
            // was. Example: a file opened at version 5 from a corrected load still returns -2 from
            // CompareVersion(false) and true from GetErrorCorrected(false) after a backup.
            string tmpStr;
            tmpStr = CreatorProductName;
            string tmpStr2 = CreatorProductVersion;
            int tmpInt = FileVersion;
            bool tmpBool = mIsErrorCorrected;

            WriteFile(writer);

            CreatorProductName = tmpStr;
            CreatorProductVersion = tmpStr2;
            FileVersion = tmpInt;
            mIsErrorCorrected = tmpBool;
        }
        
        /// <summary>
        /// バージョンアップ時の校正
        /// </summary>
        protected void Upgrade()
        {
        }

        /// <summary>
        /// ファイルの読込み時に例外処理やファイルが壊れている際の校正処理
        /// </summary>
        protected void Correct()
        {
        }
    }
}
