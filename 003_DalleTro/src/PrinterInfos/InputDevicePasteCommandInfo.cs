/*
 * Two small settings classes read the range, step and default of a spray timer and a crimping
 * timer from XML. Each has a static Read that finds its element and returns an all-zero instance
 * for an empty element. Otherwise Read fills the four decimal values from the Min, Max,
 * Accelerations and DefaultValue children. The values are set only by Read and exposed through
 * properties without setters.
 */
using System.Xml;

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// シールドライスプレー用メソッド設定クラス
    /// </summary>
    public class PasteMethodSprayTimerInfo
    {
        /// <summary>
        /// Public tag name of the element Read looks for. Both timer classes use the same child tag
        /// names, but each matches them only inside its own element.
        /// </summary>
        public const string TAG_SprayTimerInfo = "SprayTimer";
        private const string TAG_SprayTimerMinInfo = "Min";
        private const string TAG_SprayTimerMaxInfo = "Max";
        private const string TAG_SprayTimerAccelerationsInfo = "Accelerations";
        private const string TAG_DefaultSprayTimerInfo = "DefaultValue";

        /// <summary>
        /// All four values stay 0 for an empty element or when a child is missing.
        /// </summary>
        private decimal mSprayTimerMin;
        private decimal mSprayTimerMax;
        private decimal mSprayTimerAccelerations;
        private decimal mDefaultSprayTimer;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PasteMethodSprayTimerInfo()
        {
            mSprayTimerMin = 0;
            mSprayTimerMax = 0;
            mSprayTimerAccelerations = 0;
            mDefaultSprayTimer = 0;
        }

        /// <summary>
        /// 最小設定
        /// </summary>
        public decimal SprayTimerMin
        {
            get
            {
                return mSprayTimerMin;
            }
        }

        /// <summary>
        /// 最大設定
        /// </summary>
        public decimal SprayTimerMax
        {
            get
            {
                return mSprayTimerMax;
            }
        }

        /// <summary>
        /// 設定間隔(加速度)
        /// </summary>
        public decimal SprayTimerAccelerations
        {
            get
            {
                return mSprayTimerAccelerations;
            }
        }

        /// <summary>
        /// デフォルト設定
        /// </summary>
        public decimal DefaultSprayTimer
        {
            get
            {
                return mDefaultSprayTimer;
            }
        }

        /// <summary>
        /// シールドライスプレー用メソッド設定情報を読み込みます。
        /// </summary>
        /// <param name="reader">要素の読み込み</param>
        /// <returns>シールドライスプレー用メソッド設定情報</returns>
        public static PasteMethodSprayTimerInfo Read(XmlReader reader)
        {
            PasteMethodSprayTimerInfo sprayParamInfo = new PasteMethodSprayTimerInfo();
            // If the reader is not on the SprayTimer start tag, it moves to the first descendant
            // of that name.
            if (!reader.IsStartElement(TAG_SprayTimerInfo))
            {
                reader.ReadToDescendant(TAG_SprayTimerInfo);
            }
            // IsEmptyElement must be checked before ReadStartElement consumes the tag. A
            // self-closing SprayTimer has no end tag, so it returns here before ReadEndElement is
            // reached.
            bool isEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement(TAG_SprayTimerInfo);
            if (isEmptyElement)
            {
                return sprayParamInfo;
            }

            // Reads children until the SprayTimer end tag or the end of input.
            while (!(reader.NodeType == XmlNodeType.EndElement && reader.Name == TAG_SprayTimerInfo) && !reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        case TAG_SprayTimerMinInfo:
                            // Values are parsed as XML decimals, so a period is the decimal
                            // separator regardless of culture; invalid text throws.
                            sprayParamInfo.mSprayTimerMin = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_SprayTimerMaxInfo:
                            sprayParamInfo.mSprayTimerMax = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_SprayTimerAccelerationsInfo:
                            sprayParamInfo.mSprayTimerAccelerations = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_DefaultSprayTimerInfo:
                            sprayParamInfo.mDefaultSprayTimer = reader.ReadElementContentAsDecimal();
                            break;
                        default:
                            // Unknown children are stepped into node by node rather than skipped
                            // as a whole.
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }
            // Consumes the SprayTimer end tag, leaving the reader after the element.
            reader.ReadEndElement();

            return sprayParamInfo;
        }
    }

    /// <summary>
    /// クリンピングタイマ用メソッド設定クラス
    /// </summary>
    public class PasteMethodCrimpingTimerInfo
    {
        public const string TAG_CrimpingTimerInfo = "CrimpingTimer";
        private const string TAG_CrimpingTimerMinInfo = "Min";
        private const string TAG_CrimpingTimerMaxInfo = "Max";
        private const string TAG_CrimpingTimerAccelerationsInfo = "Accelerations";
        private const string TAG_DefaultCrimpingTimerInfo = "DefaultValue";

        private decimal mCrimpingTimerMin;
        private decimal mCrimpingTimerMax;
        private decimal mCrimpingTimerAccelerations;
        private decimal mDefaultCrimpingTimer;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PasteMethodCrimpingTimerInfo()
        {
            mCrimpingTimerMin = 0;
            mCrimpingTimerMax = 0;
            mCrimpingTimerAccelerations = 0;
            mDefaultCrimpingTimer = 0;
        }

        /// <summary>
        /// 最小設定
        /// </summary>
        public decimal CrimpingTimerMin
        {
            get
            {
                return mCrimpingTimerMin;
            }
        }

        /// <summary>
        /// 最大設定
        /// </summary>
        public decimal CrimpingTimerMax
        {
            get
            {
                return mCrimpingTimerMax;
            }
        }

        /// <summary>
        /// 設定間隔(加速度)
        /// </summary>
        public decimal CrimpingTimerAccelerations
        {
            get
            {
                return mCrimpingTimerAccelerations;
            }
        }

        /// <summary>
        /// デフォルト設定
        /// </summary>
        public decimal DefaultCrimpingTimer
        {
            get
            {
                return mDefaultCrimpingTimer;
            }
        }

        /// <summary>
        /// クリンピングタイマ用メソッド設定情報を読み込みます。
        /// </summary>
        /// <param name="reader">要素の読み込み</param>
        /// <returns>クリンピングタイマ用メソッド設定情報</returns>
        public static PasteMethodCrimpingTimerInfo Read(XmlReader reader)
        {
            PasteMethodCrimpingTimerInfo crimpingParamInfo = new PasteMethodCrimpingTimerInfo();
            // Same lookup as the spray timer: move to the first CrimpingTimer descendant when not
            // already on it.
            if (!reader.IsStartElement(TAG_CrimpingTimerInfo))
            {
                reader.ReadToDescendant(TAG_CrimpingTimerInfo);
            }
            // Captured before the start tag is consumed, so an empty CrimpingTimer returns the
            // all-zero defaults at once.
            bool isEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement(TAG_CrimpingTimerInfo);
            if (isEmptyElement)
            {
                return crimpingParamInfo;
            }

            while (!(reader.NodeType == XmlNodeType.EndElement && reader.Name == TAG_CrimpingTimerInfo) && !reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        case TAG_CrimpingTimerMinInfo:
                            // Each child value is read as an XML decimal, and the reader moves
                            // past that child.
                            crimpingParamInfo.mCrimpingTimerMin = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_CrimpingTimerMaxInfo:
                            crimpingParamInfo.mCrimpingTimerMax = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_CrimpingTimerAccelerationsInfo:
                            crimpingParamInfo.mCrimpingTimerAccelerations = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_DefaultCrimpingTimerInfo:
                            crimpingParamInfo.mDefaultCrimpingTimer = reader.ReadElementContentAsDecimal();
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
            }
            // Consumes the CrimpingTimer end tag, leaving the reader after the element.
            reader.ReadEndElement();

            return crimpingParamInfo;
        }
    }
}
