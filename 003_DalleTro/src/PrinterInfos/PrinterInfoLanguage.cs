/*
 * Loads a localized table of ID/name pairs from an XML file in a culture-named subfolder of the
 * application base directory, and looks names up by ID. Load first tries the full UI culture
 * folder, such as "ja-JP", and then the neutral language folder, such as "ja". The table is static
 * and shared by all callers. A Load that reaches a StringTable element replaces the table, and
 * GetName returns null until that has happened. ReadStringTable walks the Tuple children, and
 * ReadTuple turns each one into an instance holding an ID and a Name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// 言語対応用
    /// </summary>
    internal class PrinterInfoLanguage
    {
        /// <summary>
        /// 文字テーブルタグ
        /// </summary>
        private const string TAG_StringTable    = "StringTable";

        /// <summary>
        /// タプルタグ
        /// </summary>
        private const string TAG_Tuple          = "Tuple";

        /// <summary>
        /// ID属性タグ
        /// </summary>
        private const string TAG_Tuple_ID       = "ID";

        /// <summary>
        /// 名称属性タグ
        /// </summary>
        private const string TAG_Tuple_Name     = "Name";

        /// <summary>
        /// デフォルトの文字テーブル
        /// </summary>
        private static List<PrinterInfoLanguage> mTable = null;

        /// <summary>
        /// Defaults to 0 and the empty string; only ReadTuple sets these, so a Tuple without an ID
        /// element gets ID 0.
        /// </summary>
        private int mID;
        private string mName;
        
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public PrinterInfoLanguage()
        {
            mID     = 0;
            mName   = string.Empty;
        }

        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            get { return this.mID; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return this.mName; }
        }

        /// <summary>
        /// 指定された文字テーブルファイルから、文字テーブルを読み込む
        /// </summary>
        /// <param name="fileName">文字テーブルの存在するファイル</param>
        public static void Load(string fileName)
        {
            string sPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            string sLangFmr = System.Globalization.CultureInfo.CurrentUICulture.Name;
            
            // The first candidate folder uses the full culture name, e.g. "<base>\ja-JP".
            string sFile = Path.Combine(sPath, sLangFmr);
            string sLangFile = null;

            if( Directory.Exists(sFile) == true )
            {
                sLangFile = Path.Combine(sFile, fileName);
                if( File.Exists(sLangFile) == false )
                {
                    sLangFile = null;
                }
            }

            // Fallback to the neutral language: "ja-JP" is cut at the hyphen to "ja". A name with
            // no hyphen is retried unchanged.
            if( sLangFile == null )
            {
                int iID = sLangFmr.IndexOf('-');
                if( iID >= 0 )
                {
                    sLangFmr = sLangFmr.Substring(0, iID);
                }

                sFile = Path.Combine(sPath, sLangFmr);
                if( Directory.Exists(sFile) == true )
                {
                    sLangFile = Path.Combine(sFile, fileName);
                    if( File.Exists(sLangFile) == false )
                    {
                        sLangFile = null;
                    }
                }
            }

            // When neither folder has the file, Load returns silently and the current table stays
            // as it is.
            if( sLangFile == null )
            {
                return;
            }

            // Comments, processing instructions and whitespace are skipped, so the read loops see
            // only elements and their text. A DTD in the file is rejected.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.CheckCharacters = true;
            settings.ConformanceLevel = ConformanceLevel.Document;
            settings.IgnoreComments = true;
            settings.IgnoreProcessingInstructions = true;
            settings.IgnoreWhitespace = true;
            settings.ProhibitDtd = true;

            XmlReader reader = XmlReader.Create(sLangFile, settings);

            // If the file has no StringTable element, the table is left unchanged.
            if (reader.ReadToDescendant(TAG_StringTable) == true)
            {
                // 文字テーブルを読み込む
                ReadStringTable(reader);
            }

            reader.Close();
        }

        /// <summary>
        /// 指定されたIDの文字列を取得する
        /// </summary>
        /// <param name="nID">ID</param>
        /// <returns>文字列。存在しない場合はnull</returns>
        public static string GetName(int nID)
        {
            // The table is null until a Load has found a StringTable element.
            if (mTable == null)
            {
                return null;
            }
            int nCount = mTable.Count;

            // リストにIDが存在するか
            bool bContain = false;
            int i = 0;
            // Linear search that stops at the first match, so with duplicate IDs the earliest
            // tuple in the file wins.
            while (i < nCount && ! bContain)
            {
                if (mTable[i].ID == nID)
                {
                    bContain = true;
                }
                else
                {
                    i++;
                }
            }

            if (bContain)
            {
                return mTable[i].Name;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 文字列テーブルを読み込む
        /// </summary>
        /// <param name="reader">リーダ</param>
        private static void ReadStringTable(XmlReader reader)
        {
            // The table is replaced as soon as parsing starts; if a later tuple throws, the tuples
            // read so far remain.
            mTable = new List<PrinterInfoLanguage>();
            reader.ReadStartElement(TAG_StringTable);

            // Loops until the StringTable end tag or EOF. Other start tags are passed with a
            // single Read, which steps into them, so their children are visited too.
            while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_StringTable) && ! reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    string aName = reader.Name;

                    switch (aName)
                    {
                        case TAG_Tuple :
                            // ReadTuple consumes the whole Tuple element, including its end tag.
                            mTable.Add(ReadTuple(reader));
                            break;

                        default :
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
        }

        /// <summary>
        /// タプル要素を読み込む
        /// </summary>
        /// <param name="reader">リーダ</param>
        /// <returns>文字列テーブル</returns>
        private static PrinterInfoLanguage ReadTuple(XmlReader reader)
        {
            PrinterInfoLanguage Lang = new PrinterInfoLanguage();
            // Throws XmlException if the reader is not on a Tuple start tag.
            reader.ReadStartElement(TAG_Tuple);

            while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_Tuple) && ! reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        case TAG_Tuple_ID :
                            // ReadElementContentAsInt consumes the element up to its end tag and
                            // throws if the content is not an integer.
                            Lang.mID = reader.ReadElementContentAsInt();
                            break;

                        case TAG_Tuple_Name :
                            Lang.mName = reader.ReadElementContentAsString();
                            break;

                        default :
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }
            // Consumes the Tuple end tag, leaving the reader on the next sibling for
            // ReadStringTable.
            reader.ReadEndElement();

            return Lang;
        }
    }
}
