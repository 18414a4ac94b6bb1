/*
 * Holds a printer's printable area, read from an Area XML element. It covers height and width,
 * their minimums, a minimum for variable height, and no-print margins at the top and on each side.
 * The side margins are exposed through methods that take a flip flag and swap left and right when
 * it is true. Read fills only the values whose elements appear; the rest keep the constructor
 * defaults.
 */
using System.Xml;

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// プリンタ印刷エリア情報クラス
    /// </summary>
    public class PrinterAreaInfo
    {
        #region 定数
        /// <summary>プリンタ印刷エリア情報要素名</summary>
        public const string TAG_Area = "Area";

        /// <summary>エリア高要素名</summary>
        private const string TAG_Height = "Height";

        /// <summary>最小エリア高要素名</summary>
        private const string TAG_Height_Min = "HeightMin";

        /// <summary>変動エリア高最小要素名</summary>
        private const string TAG_Variable_Height_Min = "VariableHeightMin";

        /// <summary>エリア幅要素名</summary>
        private const string TAG_Width = "Width";

        /// <summary>最小エリア幅要素名</summary>
        private const string TAG_Width_Min = "WidthMin";

        /// <summary>印刷禁止領域高要素名</summary>
        private const string TAG_InvalidHeight = "InvalidHeight";

        /// <summary>右印刷禁止領域要素名</summary>
        private const string TAG_InvalidRight = "InvalidRight";

        /// <summary>左印刷禁止領域要素名</summary>
        private const string TAG_InvalidLeft = "InvalidLeft";
        #endregion

        #region メンバ変数

        /// <summary>エリア高</summary>
        private decimal mHeight;

        /// <summary>最小エリア高</summary>
        private decimal mHeightMin;

        /// <summary>変動エリア高最小</summary>
        private decimal mVariableHeightMin;

        /// <summary>エリア幅</summary>
        private decimal mWidth;

        /// <summary>最小エリア幅</summary>
        private decimal mWidthMin;

        /// <summary>印刷禁止領域高</summary>
        private decimal mInvalidHeight;

        /// <summary>右印刷禁止領域</summary>
        private decimal mInvalidRight;

        /// <summary>左印刷禁止領域</summary>
        private decimal mInvalidLeft;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PrinterAreaInfo()
        {
            // Defaults for missing elements: size and margins 0, each minimum 1.
            mHeight = 0;
            mHeightMin = 1;
            mVariableHeightMin = 1;
            mWidth = 0;
            mWidthMin = 1;
            mInvalidHeight = 0;
            mInvalidRight = 0;
            mInvalidLeft = 0;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// エリア高
        /// </summary>
        public decimal Height
        {
            get
            {
                return mHeight;
            }
        }

        /// <summary>
        /// 変動エリア高最小
        /// </summary>
        public decimal VariableHeightMin
        {
            get
            {
                return mVariableHeightMin;
            }
        }

        /// <summary>
        /// 最小エリア高
        /// </summary>
        public decimal HeightMin
        {
            get
            {
                return mHeightMin;
            }
        }

        /// <summary>
        /// エリア幅
        /// </summary>
        public decimal Width
        {
            get
            {
                return mWidth;
            }
        }

        /// <summary>
        /// 最小エリア幅
        /// </summary>
        public decimal WidthMin
        {
            get
            {
                return mWidthMin;
            }
        }

        /// <summary>
        /// 印刷禁止領域高
        /// </summary>
        public decimal InvalidHeight
        {
            get
            {
                return mInvalidHeight;
            }
        }

        /// <summary>
        /// 右印刷禁止領域
        /// </summary>
        public decimal InvalidRight(bool isFlip)
        {
            // Flipping swaps the sides. For example, with right 2 and left 5, InvalidRight(true)
            // returns 5 and InvalidLeft(true) returns 2.
            return isFlip ? mInvalidLeft : mInvalidRight;
        }

        /// <summary>
        /// 左印刷禁止領域
        /// </summary>
        public decimal InvalidLeft(bool isFlip)
        {
            // Mirror of InvalidRight; with isFlip false both methods return the stored values
            // unchanged.
            return isFlip ? mInvalidRight : mInvalidLeft;
        }

        #endregion

        #region パブリック メソッド

        /// <summary>
        /// XMLよりエリア情報を読み込みます。
        /// </summary>
        /// <param name="reader">読み込み対象のデータ</param>
        /// <returns>プリンタエリア情報</returns>
        public static PrinterAreaInfo Read(XmlReader reader)
        {
            PrinterAreaInfo info = new PrinterAreaInfo();

            // When not already on <Area>, searches descendants for it. ReadStartElement then
            // throws if the reader is still not on an Area start tag.
            if (!reader.IsStartElement(TAG_Area))
            {
                reader.ReadToDescendant(TAG_Area);
            }
            reader.ReadStartElement(TAG_Area);

            // Reads children until </Area> or end of input; every branch advances the reader.
            while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_Area) && !reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        case TAG_Height:
                            // ReadElementContentAsDecimal parses XML number text, which always
                            // uses '.' as the decimal point whatever the culture ("12.5"), and
                            // moves past the child's end tag.
                            info.mHeight = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_Height_Min:
                            info.mHeightMin = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_Variable_Height_Min:
                            info.mVariableHeightMin = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_Width:
                            info.mWidth = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_Width_Min:
                            info.mWidthMin = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_InvalidHeight:
                            info.mInvalidHeight = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_InvalidRight:
                            info.mInvalidRight = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_InvalidLeft:
                            info.mInvalidLeft = reader.ReadElementContentAsDecimal();
                            break;
                        default:
                            // Unrecognised nodes are passed one node at a time and leave all
                            // values untouched.
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }

            // Consumes </Area>; if the loop stopped at end of input instead, this call throws.
            reader.ReadEndElement();
            return info;
        }
        #endregion
    }
}
