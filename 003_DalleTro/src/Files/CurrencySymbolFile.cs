/*
 * Holds the list of currency symbol entries, stored as an XML file inside a project archive, and
 * reads and writes it with XmlSerializer; whitespace is preserved through the xml:space attribute
 * on the root. Open treats the directory part of the given path as the archive location and the
 * file name as the entry inside it. It deserializes that entry, then sets the archive and relative
 * path on the result. Save runs the base save and then saves the archive, and backups use the same
 * XML form as the file.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using DalleTro;

namespace DalleTro.Files
{
    /// <summary>
    /// 通貨記号ファイル
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "CurrencySymbols", Namespace = "http://www.vendor.example/SylaRio/CurrencySymbolFile")]
    public class CurrencySymbolFile : XmlFormattedFile
    {
        /// <summary>
        /// 項目
        /// </summary>
        [XmlArray(ElementName = "Items")]
        public List<CurrencySymbolFileItem> Items;


        /// <summary>
        /// 空白がすべて読まれることを保証する
        /// </summary>
        [XmlAttribute(AttributeName = "xml:space")]
        public string xmlspace = "preserve";



        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CurrencySymbolFile()
            : base(null)
        {
            // XmlSerializer needs this public parameterless constructor; the list starts empty so
            // Items is not null on a new object.
            this.Items = new List<CurrencySymbolFileItem>();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="projectArchive">プロジェクトアーカイブ</param>
        public CurrencySymbolFile(ProjectArchive projectArchive)
            : base(projectArchive)
        {
            this.Items = new List<CurrencySymbolFileItem>();
        }

        /// <summary>
        /// 開く
        /// </summary>
        /// <param name="path">パス</param>
        /// <param name="readOnly">読み取り専用かどうか</param>
        /// <returns>通貨記号ファイル</returns>
        public static CurrencySymbolFile Open(string path, bool readOnly)
        {
            // For a path such as a\b\c.xml the archive path is a\b and the entry name is c.xml.
            CurrencySymbolFile file;

            // アーカイブパスのディレクトリ部分
            string archivePath = Path.GetDirectoryName(path);
            // アーカイブ内パスのファイル部分
            string relativePath = Path.GetFileName(path);

            // 通貨記号ファイルが格納されている便利ツールファイル
            ProjectArchive projectArchive = new ProjectArchive(archivePath);

            // 通貨記号ファイルを開く
            Stream stream = projectArchive.OpenFile(relativePath, readOnly);
            // Disposing the StreamReader also closes the archive stream it reads from.
            using (TextReader reader = new StreamReader(stream))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(CurrencySymbolFile));
                file = (CurrencySymbolFile)serializer.Deserialize(reader);
            }

            file.ProjectArchive = projectArchive;
            file.RelativePath = relativePath;

            return file;
        }

        /// <summary>
        /// 保存する
        /// </summary>
        public override void Save()
        {
            base.Save();
            // After the base save, the whole project archive is saved as well.
            ProjectArchive.Save(null);
        }

        /// <summary>
        /// ファイルを書き込む
        /// </summary>
        /// <param name="writer">ライター</param>
        protected override void WriteFile(TextWriter writer)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(CurrencySymbolFile));
            serializer.Serialize(writer, this);
        }

        /// <summary>
        /// バックアップファイルを書き込む
        /// </summary>
        /// <param name="writer">ライター</param>
        protected override void WriteBackupFile(TextWriter writer)
        {
            // Backups are written with exactly the same serialization as the regular file.
            WriteFile(writer);
        }
    }
}
