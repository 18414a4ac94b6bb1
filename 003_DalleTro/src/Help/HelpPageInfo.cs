/*
 * Parses one HelpPage element from an XmlReader into a read-only record of an ID string, a file
 * number and a page number. Read finds the HelpPage start element, either at the current node or
 * among its descendants. It then walks the nodes inside it, captures ID, FileNo and Page by
 * element name, and steps over everything else. Finally it consumes the closing tag, which leaves
 * the reader just after the element. Children that are missing keep their defaults: an empty ID
 * and 0 for both numbers.
 */
using System.Xml;
using System.Windows.Forms;

namespace DalleTro.Help
{
    /// <summary>
    /// ヘルプ情報
    /// </summary>
    public class HelpPageInfo
    {
        #region
        /// <summary>
        /// ルートタグ
        /// </summary>
        public const string TAG_HelpPage = "HelpPage";
        /// <summary>
        /// ID
        /// </summary>
        private const string TAG_Id = "ID";
        /// <summary>
        /// ファイル番号
        /// </summary>
        private const string TAG_FileNo = "FileNo";
        /// <summary>
        /// ページ番号
        /// </summary>
        private const string TAG_Page = "Page";
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public HelpPageInfo()
        {
            // The ID starts empty rather than null, so callers get a string even when the XML has
            // no ID element.
            mId = string.Empty;
        }
        #endregion

        #region アクセサ
        /// <summary>
        /// ID
        /// </summary>
        private string mId;
        /// <summary>
        /// ID
        /// </summary>
        public string Id
        {
            get { return mId; }
        }

        /// <summary>
        /// ファイル番号
        /// </summary>
        private int mFileNo;
        /// <summary>
        /// ファイル番号
        /// </summary>
        public int FileNo
        {
            get { return mFileNo; }
        }

        /// <summary>
        /// ページ番号
        /// </summary>
        private int mPage;
        /// <summary>
        /// ページ番号
        /// </summary>
        public int Page
        {
            get { return mPage; }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// ヘルプページ情報を読み込む
        /// </summary>
        /// <param name="reader">XMLリーダ</param>
        /// <returns>ヘルプページ情報</returns>
        public static HelpPageInfo Read(XmlReader reader)
        {
            HelpPageInfo helpPageInfo = new HelpPageInfo();

            // ルート要素へ遷移する
            if (!reader.IsStartElement(TAG_HelpPage))
            {
                // If no HelpPage descendant exists, the reader is not on that element, and the
                // ReadStartElement call below throws an XmlException.
                reader.ReadToDescendant(TAG_HelpPage);
            }
            // Steps past the opening tag so that the loop starts on the first node inside
            // HelpPage.
            reader.ReadStartElement(TAG_HelpPage);

            // The loop stops at the matching end tag, or at end of input so that truncated XML
            // cannot loop forever.
            while ( ! ((reader.NodeType == XmlNodeType.EndElement)
                       && (reader.Name == TAG_HelpPage))
                    && ! reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        case TAG_Id:
                            // The ReadElementContentAs calls consume the whole child element,
                            // including its end tag, so these branches need no extra Read.
                            helpPageInfo.mId = reader.ReadElementContentAsString();
                            break;
                        case TAG_FileNo:
                            // A FileNo or Page value that does not parse as an integer makes
                            // ReadElementContentAsInt throw.
                            helpPageInfo.mFileNo = reader.ReadElementContentAsInt();
                            break;
                        case TAG_Page:
                            helpPageInfo.mPage = reader.ReadElementContentAsInt();
                            break;
                        default:
                            // Unknown elements are skipped one node at a time, so the loop still
                            // visits their children, and a nested element named ID, FileNo or Page
                            // inside one of them is captured as well.
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    // Text, whitespace, comments and end tags of unknown children are stepped over
                    // here.
                    reader.Read();
                }
            }

            // Consumes the closing HelpPage tag; if the loop stopped at end of input instead, this
            // call throws.
            reader.ReadEndElement();

            return helpPageInfo;
        }
        #endregion
    }
}
