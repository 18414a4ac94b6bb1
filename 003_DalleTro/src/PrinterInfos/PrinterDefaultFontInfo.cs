/*
 * Holds a printer's default font, read from a DefaultFont XML element. The settings are a font
 * type (printer or Windows), a font number, height and width zoom factors, and an outline font
 * size in dots. The type is stored as the raw element text and mapped to FontTypes when the
 * property is read. The numeric settings are stored as read. Read overwrites only the settings
 * whose child elements appear, so the constructor values act as defaults for the rest.
 */
using System.Xml;

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// プリンタデフォルトフォント情報
    /// </summary>
    public class PrinterDefaultFontInfo
    {
        #region 定数
        /// <summary>デフォルトフォント情報要素名</summary>
        public const string TAG_DefaultFont = "DefaultFont";

        /// <summary>種別要素名</summary>
        private const string TAG_DefaultFontType = "DefaultFontType";

        /// <summary>フォント番号要素名</summary>
        private const string TAG_DefaultFontNo = "DefaultFontNo";

        /// <summary>縦倍率要素名</summary>
        private const string TAG_DefaultFontHeightZoom = "DefaultFontHeightZoom";

        /// <summary>横倍率要素名</summary>
        private const string TAG_DefaultFontWidthZoom = "DefaultFontWidthZoom";

        /// <summary>縦ドット数要素名</summary>
        private const string TAG_DefaultOutlineFontHeight = "DefaultOutlineFontHeight";

        /// <summary>横ドット数要素名</summary>
        private const string TAG_DefaultOutlineFontWidth = "DefaultOutlineFontWidth";

        /// <summary>プリンタフォント</summary>
        private const string ENUM_FontType_PrinterFont = "PrinterFont";
        /// <summary>Windowsフォント</summary>
        private const string ENUM_FontType_WindowsFont = "WindowsFont";
        #endregion

        #region メンバ変数

        /// <summary>種別</summary>
        private string mDefaultFontType;

        /// <summary>フォント番号</summary>
        private int mDefaultFontNo;

        /// <summary>縦倍率</summary>
        private int mDefaultFontHeightZoom;

        /// <summary>横倍率</summary>
        private int mDefaultFontWidthZoom;

        /// <summary>縦ドット数</summary>
        private int mDefaultOutlineFontHeight;

        /// <summary>横ドット数</summary>
        private int mDefaultOutlineFontWidth;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PrinterDefaultFontInfo()
        {
            // デフォルト値を設定
            mDefaultFontType = ENUM_FontType_PrinterFont;
            // Defaults used when an element is missing: font number 1, zoom 1 by 1, outline font
            // 16 by 16 dots.
            mDefaultFontNo = 1;
            mDefaultFontHeightZoom = 1;
            mDefaultFontWidthZoom = 1;
            mDefaultOutlineFontHeight = 16;
            mDefaultOutlineFontWidth = 16;
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// 種別
        /// </summary>
        public FontTypes DefaultFontType
        {
            get
            {
                // Matching is exact and case-sensitive. Any other text, including an empty
                // DefaultFontType element, yields the printer-font default.
                switch (mDefaultFontType)
                {
                    case ENUM_FontType_PrinterFont: return FontTypes.PrinterFont;
                    case ENUM_FontType_WindowsFont: return FontTypes.WindowsFont;
                }
                return FontTypes.PrinterFont;
            }
        }

        /// <summary>
        /// フォント番号
        /// </summary>
        public int DefaultFontNo
        {
            get
            {
                return mDefaultFontNo;
            }
        }

        /// <summary>
        /// 縦倍率
        /// </summary>
        public int DefaultFontHeightZoom
        {
            get
            {
                return mDefaultFontHeightZoom;
            }
        }

        /// <summary>
        /// 横倍率
        /// </summary>
        public int DefaultFontWidthZoom
        {
            get
            {
                return mDefaultFontWidthZoom;
            }
        }

        /// <summary>
        /// 縦ドット数
        /// </summary>
        public int DefaultOutlineFontHeight
        {
            get
            {
                return mDefaultOutlineFontHeight;
            }
        }

        /// <summary>
        /// 横ドット数
        /// </summary>
        public int DefaultOutlineFontWidth
        {
            get
            {
                return mDefaultOutlineFontWidth;
            }
        }
        #endregion

        #region パブリック メソッド
        /// <summary>
        /// XMLよりプリンタデフォルトフォント情報を読み込みます。
        /// </summary>
        /// <param name="reader">読み込み対象のデータ</param>
        /// <returns>プリンタデフォルトフォント情報</returns>
        public static PrinterDefaultFontInfo Read(XmlReader reader)
        {
            PrinterDefaultFontInfo defaultFontInfo = new PrinterDefaultFontInfo();

            // ReadToDescendant searches only inside the current element, so Read expects to start
            // on DefaultFont or on an ancestor of it.
            if (!reader.IsStartElement(TAG_DefaultFont))
            {
                reader.ReadToDescendant(TAG_DefaultFont);
            }
            // Throws XmlException if no DefaultFont start tag was found. Unlike some other readers
            // here, a self-closing <DefaultFont/> is not special-cased before this call.
            reader.ReadStartElement(TAG_DefaultFont);

            // Walks children until </DefaultFont> or end of input; every branch advances the
            // reader so the loop terminates.
            while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_DefaultFont) && !reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        case TAG_DefaultFontType:
                            // The text is kept verbatim. Surrounding whitespace is not trimmed
                            // here, so " WindowsFont " would not match in DefaultFontType.
                            defaultFontInfo.mDefaultFontType = reader.ReadElementContentAsString();
                            break;
                        case TAG_DefaultFontNo:
                            // Each integer read throws if the content is not a valid integer and
                            // moves the reader past the child's end tag.
                            defaultFontInfo.mDefaultFontNo = reader.ReadElementContentAsInt();
                            break;
                        case TAG_DefaultFontHeightZoom:
                            defaultFontInfo.mDefaultFontHeightZoom = reader.ReadElementContentAsInt();
                            break;
                        case TAG_DefaultFontWidthZoom:
                            defaultFontInfo.mDefaultFontWidthZoom = reader.ReadElementContentAsInt();
                            break;
                        case TAG_DefaultOutlineFontHeight:
                            defaultFontInfo.mDefaultOutlineFontHeight = reader.ReadElementContentAsInt();
                            break;
                        case TAG_DefaultOutlineFontWidth:
                            defaultFontInfo.mDefaultOutlineFontWidth = reader.ReadElementContentAsInt();
                            break;
                        default:
                            // Unknown children are stepped over one node at a time and change
                            // nothing.
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }

            // Consumes </DefaultFont>, leaving the reader at the next sibling for the caller.
            reader.ReadEndElement();
            return defaultFontInfo;
        }

        #endregion
    }
}
