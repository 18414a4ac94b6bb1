/*
 * Reads one integer font number from an EnableKanjiFont XML element and exposes it read-only. Read
 * positions the reader on that element, picks up a FontNo child if present, and leaves the reader
 * past the element. When the element is empty or has no FontNo, the value stays -1.
 */
using System.Xml;


namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// 入力デバイス拡張コマンド漢字フォント使用可能設定情報
    /// </summary>
    public class InputDeviceExtendedCommandEnableKanjiFontInfo
    {
        #region 定数
        /// <summary>入力デバイス 漢字フォント使用可能設定情報要素名</summary>
        public const string TAG_EnableKanjiFont = "EnableKanjiFont";

        /// <summary>漢字フォント使用可能設定要素名</summary>
		private const string TAG_FontNo = "FontNo";
        #endregion

        #region メンバ変数
        /// <summary>漢字フォント使用可能設定</summary>
		private int mEnableFontNo;
        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public InputDeviceExtendedCommandEnableKanjiFontInfo()
        {
            // -1 marks "no FontNo read" and survives an empty or FontNo-less element.
            mEnableFontNo = -1;
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// 漢字フォント使用可能設定
        /// </summary>
        public int EnableFontNo
        {
            get
            {
                return mEnableFontNo;
            }
        }
        #endregion

        #region パブリック メソッド

        /// <summary>
        /// XMLより漢字フォント使用可能設定情報を読み込みます。
        /// </summary>
        /// <param name="reader">読み込み対象のデータ</param>
        /// <returns>入力デバイス漢字フォント使用可能設定情報</returns>
        public static InputDeviceExtendedCommandEnableKanjiFontInfo Read(XmlReader reader)
        {
            InputDeviceExtendedCommandEnableKanjiFontInfo info = new InputDeviceExtendedCommandEnableKanjiFontInfo();

            if (!reader.IsStartElement(TAG_EnableKanjiFont))
            {
                // When the reader is not already on the element, it searches the current element's
                // descendants for it.
                reader.ReadToDescendant(TAG_EnableKanjiFont);
            }
            // A self-closing <EnableKanjiFont/> has no end tag, so the ReadEndElement below would
            // fail. Consuming the start tag and returning leaves the reader just past the element
            // with the default -1.
            if (reader.IsEmptyElement)
            {
                reader.ReadStartElement(TAG_EnableKanjiFont);
                return info;
            }
            reader.ReadStartElement(TAG_EnableKanjiFont);

            // Loops until the matching end tag or end of input; each branch must advance the
            // reader or the loop never ends.
            while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_EnableKanjiFont) && !reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        case TAG_FontNo:
                            // Moves the reader past the whole FontNo element and throws if its
                            // content is not an integer.
                            info.mEnableFontNo = reader.ReadElementContentAsInt();
                            break;
                        default:
                            // Read steps one node at a time, so an unknown element's children are
                            // walked through by this loop rather than skipped as a block.
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }

            // Consumes </EnableKanjiFont> so the caller continues with the next sibling.
            reader.ReadEndElement();
            return info;
        }
        #endregion
    }
}
