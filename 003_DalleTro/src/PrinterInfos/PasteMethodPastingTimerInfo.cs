/*
 * Parses a PastingTimer element into four decimal values: Min, Max, Accelerations and a default
 * value. Read creates a zeroed instance, positions the reader on the element, copies each
 * recognised child into its field and leaves the reader after the closing tag; the properties only
 * return those fields.
 */
using System;
using System.Xml;

namespace DalleTro.PrinterInfos
{
    public class PasteMethodPastingTimerInfo
    {
        #region Enum & Const

        public const string TAG_PastingTimerInfo = "PastingTimer";
        private const string TAG_PastingTimerMinInfo = "Min";
        private const string TAG_PastingTimerMaxInfo = "Max";
        private const string TAG_PastingTimerAccelerationsInfo = "Accelerations";
        private const string TAG_DefaultPastingTimerInfo = "DefaultValue";

        #endregion

        #region Instance Constructor/Destructor

        /// <summary>
        /// All four values start at 0, which is what the properties return for any child element
        /// missing from the XML.
        /// </summary>
        public PasteMethodPastingTimerInfo()
        {
            this.mPastingTimerMin = 0;
            this.mPastingTimerMax = 0;
            this.mPastingTimerAccelerations = 0;
            this.mDefaultPastingTimer = 0;
        }

        #endregion

        #region プロパティ

        public decimal PastingTimerMin
        {
            get
            {
                return this.mPastingTimerMin;
            }
        }
        public decimal PastingTimerMax
        {
            get
            {
                return this.mPastingTimerMax;
            }
        }
        public decimal PastingTimerAccelerations
        {
            get
            {
                return this.mPastingTimerAccelerations;
            }
        }
        public decimal DefaultPastingTimer
        {
            get
            {
                return this.mDefaultPastingTimer;
            }
        }

        #endregion

        /// <summary>
        /// Follows the same reading pattern as the other PrinterInfos readers. If the reader is not
        /// on a PastingTimer start tag, ReadToDescendant searches below the current node, and
        /// ReadStartElement throws if none was found. Children may appear in any order, and a
        /// repeated one overwrites the earlier value.
        /// </summary>
        public static  PasteMethodPastingTimerInfo Read(XmlReader reader)
        {
            PasteMethodPastingTimerInfo pastingTimer = new PasteMethodPastingTimerInfo();

            if (!reader.IsStartElement(TAG_PastingTimerInfo))
            {
                reader.ReadToDescendant(TAG_PastingTimerInfo);
            }

            reader.ReadStartElement(TAG_PastingTimerInfo);
            while (reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_PastingTimerInfo)
            {
                if (reader.EOF)
                {
                    break;
                }

                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        case TAG_PastingTimerMinInfo:
                            // ReadElementContentAsDecimal parses with the culture-independent XML
                            // Schema format, so "0.5" is accepted and "0,5" throws regardless of
                            // the machine's locale.
                            pastingTimer.mPastingTimerMin = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_PastingTimerMaxInfo:
                            pastingTimer.mPastingTimerMax = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_PastingTimerAccelerationsInfo:
                            pastingTimer.mPastingTimerAccelerations = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_DefaultPastingTimerInfo:
                            pastingTimer.mDefaultPastingTimer = reader.ReadElementContentAsDecimal();
                            break;
                        // Unknown elements advance the reader by one node only; the loop then
                        // continues over their contents.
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
            // Leaves the reader just after </PastingTimer>; if the loop stopped on EOF instead,
            // this call throws.
            reader.ReadEndElement();

            return pastingTimer;
        }

        #region データメンバ

        private decimal mPastingTimerMin;
        private decimal mPastingTimerMax;
        private decimal mPastingTimerAccelerations;
        private decimal mDefaultPastingTimer;

        #endregion
    }
}
