/*
 * Holds the paste settings for one container master: a paste method type string and nine enable
 * flags, all false and the type unset by default. The static Read method builds an instance from a
 * PasteMethod XML element and fills fields from the child elements it recognizes. The read-only
 * properties then expose those values, and no member changes an instance after Read returns.
 */
using System;
using System.Xml;
using DalleTro.Files;
using DalleTro.Language;

namespace DalleTro.PrinterInfos
{
    public class PrinterOperationContainerMasterPasteMethodInfo
    {
        #region フィールド
        /// <summary>
        /// Public so callers can find or test for the element name this class reads; the child tag
        /// names below stay private to Read.
        /// </summary>
        public const string TAG_PasteMethodInfo = "PasteMethod";
        private const string TAG_TypeInfo = "Type";
        private const string TAG_IsEnableUpPasteInfo = "IsEnableUpPaste";
        private const string TAG_IsEnableDownPasteInfo = "IsEnableDownPaste";
        private const string TAG_IsEnablePastingPositionInfo = "IsEnablePastingPosition";
        private const string TAG_IsEnablePastingTimerInfo = "IsEnablePastingTimer";
        private const string TAG_IsEnableCrimpingTimerInfo = "IsEnableCrimpingTimer";
        private const string TAG_IsEnableSprayTimerInfo = "IsEnableSprayTimer";
        private const string TAG_IsEnableStopPositionInfo = "IsEnableStopPosition";
        private const string TAG_IsEnableConveyorSpeedInfo = "IsEnableConveyorSpeed";
        private const string TAG_IsEnableProductLengthInfo = "IsEnableProductLength";

        /// <summary>
        /// Raw text of the Type child element; it stays null when that child is absent, and
        /// PasteMethod maps null to Roller.
        /// </summary>
        private string mType;
        /// <summary>
        /// Each flag below is set only from its matching child element and otherwise keeps the
        /// constructor's false.
        /// </summary>
        private bool mIsEnableUpPaste;
        private bool mIsEnableDownPaste;
        private bool mIsEnablePastingPosition;
        private bool mIsEnablePastingTimer;
        private bool mIsEnableCrimpingTimer;
        private bool mIsEnableSprayTimer;
        private bool mIsEnableStopPosition;
        private bool mIsEnableConveyorSpeed;
        private bool mIsEnableProductLength;
        #endregion

        #region コンストラクタ
        public PrinterOperationContainerMasterPasteMethodInfo()
        {
            mIsEnableUpPaste = false;
            mIsEnableDownPaste = false;
            mIsEnablePastingPosition = false;
            mIsEnablePastingTimer = false;
            mIsEnableCrimpingTimer = false;
            mIsEnableSprayTimer = false;
            mIsEnableStopPosition = false;
            mIsEnableConveyorSpeed = false;
            mIsEnableProductLength = false;
        }
        #endregion

        #region プロパティ
        public PasteMethods PasteMethod
        {
            get
            {
                PasteMethods type;
                // Compares against enum member names exactly and case-sensitively, so "roller", an
                // unknown text or a missing type all fall to the Roller default below.
                if (mType == PasteMethods.Roller.ToString())
                {
                    type = PasteMethods.Roller;
                }
                else if (mType == PasteMethods.AirBlow.ToString())
                {
                    type = PasteMethods.AirBlow;
                }
                else if (mType == PasteMethods.PressJet.ToString())
                {
                    type = PasteMethods.PressJet;
                }
                else if (mType == PasteMethods.CylinderJet.ToString())
                {
                    type = PasteMethods.CylinderJet;
                }
                else
                {
                    type = PasteMethods.Roller;
                }
                return type;
            }
        }

        public bool IsEnableUpPaste
        {
            get { return mIsEnableUpPaste; }
        }

        public bool IsEnableDownPaste
        {
            get { return mIsEnableDownPaste; }
        }

        public bool IsEnablePastingPosition
        {
            get { return mIsEnablePastingPosition; }
        }

        public bool IsEnablePastingTimer
        {
            get { return mIsEnablePastingTimer; }
        }

        public bool IsEnableCrimpingTimer
        {
            get { return mIsEnableCrimpingTimer; }
        }

        public bool IsEnableSprayTimer
        {
            get { return mIsEnableSprayTimer; }
        }

        public bool IsEnableStopPosition
        {
            get { return mIsEnableStopPosition; }
        }

        public bool IsEnableConveyorSpeed
        {
            get { return mIsEnableConveyorSpeed; }
        }

        public bool IsEnableProductLength
        {
            get { return mIsEnableProductLength; }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// Accepts a reader positioned on the PasteMethod start tag or above it; ReadToDescendant
        /// moves it down to the first PasteMethod inside the current element. It returns with the
        /// reader past the element's end tag, or past the empty tag. If no PasteMethod is found,
        /// ReadStartElement throws XmlException.
        /// </summary>
        public static PrinterOperationContainerMasterPasteMethodInfo Read(XmlReader reader)
        {
            PrinterOperationContainerMasterPasteMethodInfo paste = new PrinterOperationContainerMasterPasteMethodInfo();
            if (!reader.IsStartElement(TAG_PasteMethodInfo))
            {
                reader.ReadToDescendant(TAG_PasteMethodInfo);
            }
            // Captured before ReadStartElement, because after that call the reader no longer sits
            // on this element; an empty element has no end tag, so the loop and ReadEndElement
            // must be skipped.
            bool isEmpty = reader.IsStartElement(TAG_PasteMethodInfo) && reader.IsEmptyElement;
            reader.ReadStartElement(TAG_PasteMethodInfo);
            if (isEmpty)
            {
                return paste;
            }

            // Stops at this element's own end tag; the EOF check keeps a truncated document from
            // looping forever.
            while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_PasteMethodInfo) && !reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    // A repeated child overwrites the earlier value, so the last one wins.
                    switch (reader.Name)
                    {
                        case TAG_TypeInfo:
                            // ReadElementContentAs* consumes the whole child including its end
                            // tag, so these cases need no extra Read. Boolean content must be
                            // xsd:boolean text such as true, false, 1 or 0, or the call throws.
                            paste.mType = reader.ReadElementContentAsString();
                            break;
                        case TAG_IsEnableUpPasteInfo:
                            paste.mIsEnableUpPaste = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsEnableDownPasteInfo:
                            paste.mIsEnableDownPaste = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsEnablePastingPositionInfo:
                            paste.mIsEnablePastingPosition = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsEnablePastingTimerInfo:
                            paste.mIsEnablePastingTimer = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsEnableCrimpingTimerInfo:
                            paste.mIsEnableCrimpingTimer = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsEnableSprayTimerInfo:
                            paste.mIsEnableSprayTimer = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsEnableStopPositionInfo:
                            paste.mIsEnableStopPosition = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsEnableConveyorSpeedInfo:
                            paste.mIsEnableConveyorSpeed = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsEnableProductLengthInfo:
                            paste.mIsEnableProductLength = reader.ReadElementContentAsBoolean();
                            break;
                        default:
                            // An unknown start tag advances one node at a time, so the loop walks
                            // through its content instead of skipping it as a block.
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    // Whitespace, text and the end tags of stepped-through children are passed
                    // here.
                    reader.Read();
                }
            }
            // Consumes the PasteMethod end tag the loop stopped on.
            reader.ReadEndElement();

            return paste;
        }
        #endregion
    }
}
