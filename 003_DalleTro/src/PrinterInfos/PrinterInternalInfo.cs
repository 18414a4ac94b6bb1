/*
 * Reads the limits for attached applications from an Internal XML element: the maximum number of
 * entries and the maximum total file size, both as int. Read is the only code that sets them, and
 * a value whose element is missing stays 0.
 */
using System.Xml;

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// <para>プリンタ付属アプリケーション登録数クラス</para>
    /// </summary>
    public class PrinterInternalInfo
    {
        #region 定数
        /// <summary>
        /// <para>XMLタグ：付属アプリ登録数タグ名</para>
        /// <para>TAG: Tag Name of Internal</para>
        /// </summary>
        public const string TAG_Internal = "Internal";
        /// <summary>
        /// <para>XMLタグ：付属アプリ登録数最大値</para>
        /// <para>TAG: EntryMax</para>
        /// </summary>
        private const string TAG_EntryMax = "EntryMax";
        /// <summary>
        /// <para>XMLタグ：付属アプリ総容量最大値</para>
        /// <para>TAG: FileSizeMax</para>
        /// </summary>
        private const string TAG_FileSizeMax = "FileSizeMax";
        #endregion

        #region 変数
        /// <summary>
        /// <para>付属アプリ登録数</para>
        /// </summary>
        private int mEntryMax;
        /// <summary>
        /// <para>付属アプリ総容量最大値</para>
        /// </summary>
        private int mFileSizeMax;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// <para>コンストラクタ</para>
        /// </summary>
        public PrinterInternalInfo()
        {
			// Zero means the corresponding element was not read.
			this.mEntryMax = 0;
        	this.mFileSizeMax = 0;
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// <para>付属アプリ登録数</para>
        /// <para>Number of attached application registration</para>
        /// </summary>
        public int EntryMax
        {
        	get { return this.mEntryMax; }
        }
        /// <summary>
        /// <para>付属アプリ総容量最大値</para>
        /// </summary>
        public int FileSizeMax
        {
            get { return this.mFileSizeMax; }
        }
        #endregion

        #region パブリック スタティック メソッド
        /// <summary>
        /// <para>XMLファイルから読み込む</para>
        /// <para>Read from XML file.</para>
        /// </summary>
        /// <param name="reader">Read content</param>
        /// <returns>付属アプリ登録数情報</returns>
        public static PrinterInternalInfo Read(XmlReader reader)
        {
            PrinterInternalInfo internalInfo = new PrinterInternalInfo();
            // When the reader is not already on the Internal start tag, it moves to the first
            // matching descendant. If none is found, ReadStartElement throws XmlException.
            if (!reader.IsStartElement(TAG_Internal))
            {
                reader.ReadToDescendant(TAG_Internal);
            }
            reader.ReadStartElement(TAG_Internal);
            // The loop runs until this element's end tag and advances the reader on every pass,
            // either by reading a whole child or by one Read.
            while (reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_Internal)
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        case TAG_EntryMax:
                            // ReadElementContentAsInt throws on text that is not a 32-bit integer,
                            // so a size above 2,147,483,647 in the XML makes the whole Read fail.
                            internalInfo.mEntryMax = reader.ReadElementContentAsInt();
                            break;
						case TAG_FileSizeMax:
							internalInfo.mFileSizeMax = reader.ReadElementContentAsInt();
							break;
                        default:
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }

                // End of input ends the loop before ReadEndElement is tried.
                if (reader.EOF)
                {
                    break;
                }
            }
            // Consumes </Internal>, leaving the caller's reader after the element.
            reader.ReadEndElement();
            return internalInfo;
        }
        #endregion
    }
}
