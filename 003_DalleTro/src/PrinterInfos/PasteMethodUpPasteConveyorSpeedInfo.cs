using System.Xml;
using DalleTro.Files;

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// <para>上印刷物コンベア速度クラス</para>
    /// </summary>
    public class PasteMethodUpPasteConveyorSpeedInfo
    {
        #region 定数
        /// <summary>
        /// <para>XMLタグ：上印刷物コンベア速度情報タグ名</para>
        /// <para>TAG: The Up-Paste Pasting Conveyor Speed Information</para>
        /// </summary>
        public const string TAG_UpPasteConveyorSpeedInfo = "UpPasteConveyorSpeed";
        ///<summary>
        /// <para>XMLタグ：上印刷物コンベア速度最小値</para>
        /// <para>TAG: The Up Paste Conveyor Speed Min</para>
        /// </summary>
        private const string TAG_UpPasteConveyorSppedMinInfo = "Min";
        /// <summary>
        /// <para>XMLタグ：上印刷物コンベア速度最大値</para>
        /// <para>TAG: The Up Paste Conveyor Speed Max</para>
        /// </summary>
        private const string TAG_UpPasteConveyorSppedMaxInfo = "Max";
        /// <summary>
        /// <para>XMLタグ：上印刷物コンベア速度加速度補正値</para>
        /// <para>TAG: The Up-Paste Conveyor Speed Accelerations</para>
        /// </summary>
        private const string TAG_UpPasteConveyorAccelerationsInfo = "Accelerations";
        /// <summary>
        /// <para>XMLタグ：上印刷物コンベア速度搬送補正値</para>
        /// <para>TAG: Default The Up-Paste Conveyor Speed</para>
        /// </summary>
        private const string TAG_DefaultUpPasteConveyorSppedInfo = "DefaultValue";
        #endregion

        #region 変数
        /// <summary>
        /// <para>上印刷物コンベア速度最小値</para>
        /// <para>The Up-Paste Conveyor Speed Min</para>
        /// </summary>
        private decimal mUpPasteConveyorSppedMin;
        /// <summary>
        /// <para>上印刷物コンベア速度最大値</para>
        /// <para>The Up-Paste Conveyor Speed Max</para>
        /// </summary>
        private decimal mUpPasteConveyorSppedMax;
        /// <summary>
        /// <para>上印刷物コンベア速度加速度補正値</para>
        /// <para>The Up-Paste Conveyor Speed Accelerations</para>
        /// </summary>
        private decimal mUpPasteConveyorAccelerations;
        /// <summary>
        /// <para>上印刷物コンベア速度搬送補正値</para>
        /// <para>The Up-Paste Conveyor Speed Default</para>
        /// </summary>
        private decimal mDefaultUpPasteConveyorSpped;
        #endregion
        #region コンストラクタ
        /// <summary>
        /// <para>コンストラクタ</para>
        /// </summary>
        public PasteMethodUpPasteConveyorSpeedInfo()
        {
            // All four values default to zero when their tags are missing. Min and Max are not
            // checked against each other.
            this.mUpPasteConveyorSppedMin = 0;
            this.mUpPasteConveyorSppedMax = 0;
            this.mUpPasteConveyorAccelerations = 0;
            this.mDefaultUpPasteConveyorSpped = 0;
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// <para>上印刷物コンベア速度最小値(読み取り専用)</para>
        /// </summary>
        public decimal UpPasteConveyorSppedMin
        {
            get { return this.mUpPasteConveyorSppedMin; }
        }
        /// <summary>
        /// <para>上印刷物コンベア速度最大値(読み取り専用)</para>
        /// </summary>
        public decimal UpPasteConveyorSppedMax
        {
            get { return this.mUpPasteConveyorSppedMax; }
        }
        /// <summary>
        /// <para>上印刷物コンベア速度加速度補正値(読み取り専用)</para>
        /// </summary>
        public decimal UpPasteConveyorAccelerations
        {
            get { return this.mUpPasteConveyorAccelerations; }
        }
        /// <summary>
        /// This is the default speed, read from the DefaultValue tag.
        /// </summary>
        public decimal DefaultUpPasteConveyorSpped
        {
            get { return this.mDefaultUpPasteConveyorSpped; }
        }
        #endregion
        #region パブリック スタティック メソッド
        /// <summary>
        /// <para>XMLファイルから読み込む</para>
        /// <para>Read from XML file.</para>
        /// </summary>
        /// <param name="reader">Read content</param>
        /// <returns>上印刷物コンベア速度(Up Paste Conveyor Speed)情報</returns>
        public static PasteMethodUpPasteConveyorSpeedInfo Read(XmlReader reader)
        {
            PasteMethodUpPasteConveyorSpeedInfo upPasteConveyorSppedInfo = 
                new PasteMethodUpPasteConveyorSpeedInfo();
            if (!reader.IsStartElement(TAG_UpPasteConveyorSpeedInfo))
            {
                reader.ReadToDescendant(TAG_UpPasteConveyorSpeedInfo);
            }
            reader.ReadStartElement(TAG_UpPasteConveyorSpeedInfo);
            while (reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_UpPasteConveyorSpeedInfo)
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        // These child names are generic ("Min", "Max"), so they are matched only
                        // inside this element's loop.
                        case TAG_UpPasteConveyorSppedMinInfo:
                            upPasteConveyorSppedInfo.mUpPasteConveyorSppedMin = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_UpPasteConveyorSppedMaxInfo:
                            upPasteConveyorSppedInfo.mUpPasteConveyorSppedMax = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_UpPasteConveyorAccelerationsInfo:
                            upPasteConveyorSppedInfo.mUpPasteConveyorAccelerations = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_DefaultUpPasteConveyorSppedInfo:
                            upPasteConveyorSppedInfo.mDefaultUpPasteConveyorSpped = reader.ReadElementContentAsDecimal();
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

                if (reader.EOF)
                {
                    break;
                }
            }
            // This consumes the closing UpPasteConveyorSpeed tag, which leaves the parent's read
            // loop on the next sibling.
            reader.ReadEndElement();
            return upPasteConveyorSppedInfo;
        }
        #endregion
    }
}
