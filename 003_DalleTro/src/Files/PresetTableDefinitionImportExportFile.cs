/*
 * Reads and writes the export/import XML of preset table input definitions, kept as system and
 * user lists. Open deserializes through a correcting deserializer, records whether errors were
 * corrected, and leaves the file stream open on the instance. Callers then check
 * CompareFileVersion and GetErrorCorrected, which can also reset the version stamp and the flag.
 * Writing always stamps the current version and clears the correction flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using DalleTro.Language;

namespace DalleTro.Files
{
    /// <summary>
    /// プリセットテーブルの入力項目定義をエクスポート・インポートするファイルクラス
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "PresetTableDefinitions")]
    public class PresetTableDefinitionImportExportFile : XmlFormattedFile
    {
        /// <summary>
        /// カレントの作成ファイルのバージョン値
        /// </summary>
        [XmlIgnore]
        public const int CurrentFileVersion = 1;

        /// <summary>
        /// ファイルバージョン
        /// </summary>
        [XmlElement(ElementName = "FileVersion")]
        public int FileVersion;

        /// <summary>
        /// システム定義のリスト
        /// </summary>
        [XmlArray(ElementName = "SystemDefinitions")]
        public List<PresetTableFileDefinition> SystemDefinitions;

        /// <summary>
        /// ユーザー定義のリスト
        /// </summary>
        [XmlArray(ElementName = "UserDefinitions")]
        public List<PresetTableFileDefinition> UserDefinitions;

        /// <summary>
        /// ファイル訂正がされたか
        /// </summary>
        private bool mIsErrorCorrected;

        /// <summary>
        /// インスタンスを初期化します
        /// </summary>
        public PresetTableDefinitionImportExportFile()
            : base(null)
        {
            // A new instance has the current version and empty rather than null lists, so callers
            // can add definitions directly.
            FileVersion = CurrentFileVersion;
            SystemDefinitions = new List<PresetTableFileDefinition>();
            UserDefinitions = new List<PresetTableFileDefinition>();
        }

        /// <summary>
        /// ファイルを作成したバージョン
        /// </summary>
        [XmlIgnore]
        public int CreateFileVersion
        {
            get { return FileVersion; }
        }

        /// <summary>
        /// XMLファイルから入力項目定義を読み込みます。
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="readOnly">読み取り専用で開くならtrue</param>
        /// <returns>読み込んだインスタンス。使い終わったら Close する</returns>
        public static PresetTableDefinitionImportExportFile Open(string filePath, bool readOnly)
        {
            FileStream stream;
            try
            {
                // ReadWrite access is asked for only when the caller will save back;
                // FileShare.Read lets others read the file but not write it while it is open.
                stream = new FileStream(filePath, FileMode.Open,
                    readOnly ? FileAccess.Read : FileAccess.ReadWrite, FileShare.Read);
            }
            catch (FileNotFoundException ex)
            {
                // Only a missing file is rewrapped with the localized message; other open
                // failures, such as a missing directory, pass through as they are.
                throw new FileNotFoundException(ErrorMessage.FileNotFound, ex);
            }
            try
            {
                XmlCorrectingDeserializer deserializer = new XmlCorrectingDeserializer(typeof(PresetTableDefinitionImportExportFile));
                PresetTableDefinitionImportExportFile result = (PresetTableDefinitionImportExportFile)deserializer.Deserialize(stream);
                // The correction flag is copied here because it lives on the deserializer, which
                // is discarded after this call.
                result.mIsErrorCorrected = deserializer.ErrorCorrected;
                // The stream is kept open, and released by Close, as with the other file classes.
                result.Stream = stream;
                return result;
            }
            catch (InvalidOperationException ex)
            {
                // The caller never receives the stream when loading fails, so it is disposed here
                // before the exception goes on.
                stream.Dispose();
                throw new InvalidOperationException(ErrorMessage.FailedToLoadFile, ex);
            }
            catch
            {
                stream.Dispose();
                throw;
            }
        }

        /// <summary>
        /// ファイル バージョンを比較します
        /// </summary>
        /// <param name="reset">この値が true ならプロパティの値を変更します</param>
        /// <returns>ファイルのバージョンから組み込みの値を引いた値</returns>
        public int CompareFileVersion(bool reset)
        {
            // Positive means the file carries a newer version than this code's; e.g. FileVersion 2
            // against CurrentFileVersion 1 returns 1, and a reset then stamps 1.
            int result = FileVersion - CurrentFileVersion;
            if (reset)
            {
                FileVersion = CurrentFileVersion;
            }
            return result;
        }

        /// <summary>
        /// ファイルが訂正されたかを取得する
        /// </summary>
        /// <param name="reset">この値が true ならフラグを変更します</param>
        /// <returns>ファイルが訂正されていれば true</returns>
        public bool GetErrorCorrected(bool reset)
        {
            // Read before clearing, so a resetting call still reports the old value.
            bool result = mIsErrorCorrected;
            if (reset)
            {
                mIsErrorCorrected = false;
            }
            return result;
        }

        /// <summary>
        /// XML ファイルへオブジェクトのデータを書き込みます
        /// </summary>
        protected override void WriteFile(TextWriter writer)
        {
            // Stamping before serializing means a file opened at another version is saved as the
            // current one.
            FileVersion = CurrentFileVersion;
            XmlSerializer serializer = new XmlSerializer(typeof(PresetTableDefinitionImportExportFile));
            serializer.Serialize(writer, this);
            // Once the data has been written out, GetErrorCorrected reports false.
            mIsErrorCorrected = false;
        }

        /// <summary>
        /// XML ファイルへオブジェクトのデータを書き込みます
        /// </summary>
        protected override void WriteBackupFile(TextWriter writer)
        {
            // The backup copy is written in exactly the same format, version stamp included.
            WriteFile(writer);
        }
    }
}
