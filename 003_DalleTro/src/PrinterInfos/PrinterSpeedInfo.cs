/*
 * Builds one print-speed entry from an XML reader that sits at or before a Speed element, filling
 * a control value, a value in mm/s, a command string and two description strings. Read creates a
 * blank instance and consumes the Speed start tag. It then dispatches on each child element name
 * until the matching end tag or the end of input, and consumes the end tag so the caller's reader
 * sits just after this element. A field with no matching child keeps its default: zero for the
 * decimals and an empty string for the text.
 */
namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// プリンタ印字速度関連情報を取得します。
    /// </summary>
    public class PrinterSpeedInfo
    {
        #region 定数
        /// <summary>
        /// Speedタグ
        /// </summary>
        public const string TAG_Speed = "Speed";
        /// <summary>
        /// Child element names matched in Read; a child with any other name goes to the default
        /// branch and is stepped over.
        /// </summary>
        private const string TAG_Value = "Value";
        private const string TAG_MmpsValue = "MmpsValue";
        private const string TAG_Command = "Command";
        private const string TAG_Description = "Description";
        private const string TAG_DescriptionForEnglishUnits = "DescriptionForEnglishUnits";
        #endregion

        #region メンバ変数
        private decimal mValue;
        private decimal mMmpsValue;
        private string mCommand;
        private string mDescription;
        private string mDescriptionForEnglishUnits;
        #endregion

        /// <summary>
        /// The strings start empty rather than null, so an entry without a Command or Description
        /// element still returns empty text from its properties.
        /// </summary>
        public PrinterSpeedInfo()
        {
            this.mCommand = string.Empty;
            this.mDescription = string.Empty;
            this.mDescriptionForEnglishUnits = string.Empty;
        }

        #region プロパティ
        /// <summary>
        /// 制御値を取得
        /// </summary>
        public decimal Value
        {
            get
            {
                return this.mValue;
            }
        }

        /// <summary>
        /// 制御値 (mm/s表記)
        /// </summary>
        public decimal MmpsValue
        {
            get
            {
                return this.mMmpsValue;
            }
        }

        /// <summary>
        /// 制御コマンド
        /// </summary>
        public string Command
        {
            get
            {
                return this.mCommand;
            }
        }

        /// <summary>
        /// 印字速度の名称
        /// </summary>
        public string Description
        {
            get
            {
                return this.mDescription;
            }
        }

        /// <summary>
        /// 印字速度の名称 (ヤード・ポンド法)
        /// </summary>
        public string DescriptionForEnglishUnits
        {
            get
            {
                return this.mDescriptionForEnglishUnits;
            }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 印字設定関連の情報の読み込み
        /// </summary>
        /// <param name="reader">PrinterInfo.xmlファイルのリーダー</param>
        /// <returns>PrinterSpeedInfo</returns>
        public static PrinterSpeedInfo Read( System.Xml.XmlReader reader )
        {
            PrinterSpeedInfo speedInfo = new PrinterSpeedInfo();
            // Lets the caller pass a reader sitting on a parent node; ReadToDescendant moves
            // forward to the first Speed element below it.
            if( reader.IsStartElement( TAG_Speed ) == false )
            {
                reader.ReadToDescendant( TAG_Speed );
            }


            reader.ReadStartElement( TAG_Speed );
            // Each branch either consumes a whole element or advances one node, so the reader
            // keeps moving forward and the loop ends at the Speed end tag or at end of input.
            while( true )
            {
                if( ( reader.NodeType == System.Xml.XmlNodeType.EndElement && reader.Name == TAG_Speed ) || reader.EOF == true )
                {
                    break;
                }


                if( reader.IsStartElement() == true )
                {
                    switch( reader.Name )
                    {
                        case TAG_Value:
                            // ReadElementContentAsDecimal reads the text and moves past the end
                            // tag, so no extra Read is needed here; text that is not a number
                            // makes it throw.
                            speedInfo.mValue = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_MmpsValue:
                            speedInfo.mMmpsValue = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_Command:
                            speedInfo.mCommand = reader.ReadElementContentAsString();
                            break;
                        case TAG_Description:
                            // Description text goes through PrinterInfo's shared helper rather
                            // than plain string content, and its result is stored as is.
                            speedInfo.mDescription = PrinterInfo.ReadElementContentAsLanguage( reader );
                            break;
                        case TAG_DescriptionForEnglishUnits:
                            speedInfo.mDescriptionForEnglishUnits = PrinterInfo.ReadElementContentAsLanguage( reader );
                            break;

                        default:
                            // Read here steps over only the start tag of an unknown element, so
                            // that element's children are then checked by this same switch.
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }
            // Consumes the Speed end tag, leaving the reader on whatever follows for the caller's
            // own loop.
            reader.ReadEndElement();

            return speedInfo;
        }
        #endregion
    }
}
