/*
 * Holds one help-file entry, a number and a file name. Only the static Read method fills these
 * fields from an XML HelpFile element, since neither field has a setter. FilePath then turns the
 * stored file name into a full path under the application's base directory.
 */
namespace DalleTro.Help
{
    using System;
    using System.IO;
    using System.Xml;
    using DalleTro.Elements;
    using DalleTro.Files;
    using DalleTro.PrinterInfos;

    /// <summary>
    /// ヘルプファイルの情報を表す
    /// </summary>
    public class HelpFileInfo
    {
        /// <summary>
        /// このクラスを表すタグ名
        /// </summary>
        public const string TAG_HelpFile = "HelpFile";

        //タグ
        private const string TAG_No = "No";
        private const string TAG_FileName = "FileName";

        private int mNo;
        private string mFileName;

        /// <summary>
        /// インスタンスのコンストラクタ
        /// </summary>
        public HelpFileInfo()
        {
            // These defaults stay when Read finds no No or FileName child. The number stays 0, and
            // the empty name makes FilePath return the base directory itself.
            mNo = 0;
            mFileName = String.Empty;
        }

        /// <summary>
        /// ヘルプファイルの番号を取得します。
        /// </summary>
        public int No
        {
            get
            {
                return this.mNo;
            }
        }

        /// <summary>
        /// マニュアルファイルのパスを取得します。
        /// </summary>
        public string FilePath
        {
            get
            {
                string retVal;
                string baseDirectory = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
                // Path.Combine returns the file name unchanged when it is already a rooted path,
                // so an absolute FileName does not end up under the base directory.
                retVal = Path.Combine(baseDirectory, this.mFileName);

                return retVal;
            }
        }

        /// <summary>
        /// XMLからヘルプファイルの情報を読み込みます。
        /// </summary>
        /// <param name="reader">XML</param>
        /// <returns>ヘルプファイルの情報</returns>
        public static HelpFileInfo Read(XmlReader reader)
        {
            HelpFileInfo info = new HelpFileInfo();

            // The reader may sit on the HelpFile element or somewhere above it. In the second case
            // it is moved down to the first descendant of that name before the start tag is
            // consumed.
            if (!reader.IsStartElement(TAG_HelpFile))
            {
                reader.ReadToDescendant(TAG_HelpFile);
            }
            reader.ReadStartElement(TAG_HelpFile);

            // Reads child nodes until the matching HelpFile end tag, or stops at the end of the
            // input.
            while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_HelpFile) && !reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        case TAG_No:
                            // ReadElementContentAsInt consumes the whole element and throws if its
                            // text is not an integer.
                            info.mNo = reader.ReadElementContentAsInt();
                            break;
                        case TAG_FileName:
                            info.mFileName = reader.ReadElementContentAsString();
                            break;
                        default:
                            // An unknown start element is stepped into rather than skipped, so its
                            // own children pass through this same switch.
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }

            // Consumes the closing HelpFile tag, so the caller's reader is left positioned after
            // this entry.
            reader.ReadEndElement();

            return info;
        }
    }
}
