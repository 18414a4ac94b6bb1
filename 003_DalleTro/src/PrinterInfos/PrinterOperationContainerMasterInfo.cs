/*
 * Collects the container-master operation settings from a ContainerMaster XML element. These are a
 * list of per-method settings, single settings for conveyor speeds, pasting position, timers, stop
 * position and product length, and three default choices stored as text. Read walks the children
 * and hands each known one to its type's own Read, which must consume the whole child and leave
 * the reader on the next node. The properties expose the results read-only. The default choices
 * are mapped from their stored names to enums on each access, with fallbacks when the text is
 * missing or unknown.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using DalleTro.Files;

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// <para>プリンタ操作方法定義情報(容器経)</para>
    /// <para>Printer operation method definition information(container master)</para>
    /// </summary>
    public class PrinterOperationContainerMasterInfo
    {
        #region 定数
        /// <summary>
        /// <para>XMLタグ：印刷方式情報タグ名</para>
        /// <para>TAG: Tag Name of Operation Method Information</para>
        /// </summary>
        public const string TAG_PasteMethodInfo = "ContainerMaster";
        /// <summary>
        /// <para>XMLタグ：既定の印刷方式情報</para>
        /// <para>TAG: Default Operation Method Information</para>
        /// </summary>
        public const string TAG_DefaultPasteMethodsTypeInfo = "DefaultPasteMethodsType";
        /// <summary>
        /// <para>XMLタグ：既定の印刷方向情報</para>
        /// <para>TAG: Default Operation Direction Information</para>
        /// </summary>
        public const string TAG_DefaultDirectionTypeInfo = "DefaultDirectionType";
        /// <summary>
        /// <para>XMLタグ：既定の流動方向情報</para>
        /// <para>TAG: Default Conveyor Flow Information</para>
        /// </summary>
        public const string TAG_DefaultConveyorFlowTypeInfo = "DefaultConveyorFlowType";
        #endregion

        #region 変数
        /// <summary>
        /// <para>印刷方式リスト</para>
        /// </summary>
        private List<PrinterOperationContainerMasterPasteMethodInfo> mPasteMethods;
        /// <summary>
        /// <para>上印刷物コンベア速度</para>
        /// </summary>
        private PasteMethodUpPasteConveyorSpeedInfo mUpPasteConveyorSpeed;
        /// <summary>
        /// <para>下印刷物コンベア速度</para>
        /// </summary>
        private PasteMethodDownPasteConveyorSpeedInfo mDownPasteConveyorSpeed;
        /// <summary>
        /// <para>押印位置</para>
        /// </summary>
        private PasteMethodPastingPositionInfo mPastingPosition;
        /// <summary>
        /// <para>押印タイマー</para>
        /// </summary>
        private PasteMethodPastingTimerInfo mPastingTimer;
        /// <summary>
        /// <para>カシメタイマー</para>
        /// </summary>
        private PasteMethodCrimpingTimerInfo mCrimpingTimer;
        /// <summary>
        /// <para>噴射タイマー</para>
        /// </summary>
        private PasteMethodSprayTimerInfo mSprayTimer;
        /// <summary>
        /// <para>ストップ位置</para>
        /// </summary>
        private PasteMethodStopPositionInfo mStopPosition;
        /// <summary>
        /// <para>被印物長さ</para>
        /// </summary>
        private PasteMethodProductLengthInfo mProductLength;
        /// <summary>
        /// <para>さらに印刷:既定のPasteMethodsType(文字列形式)</para>
        /// </summary>
        private string mDefaultPasteMethodsType;
        /// <summary>
        /// <para>さらに印刷:既定のDirectionType(文字列形式)</para>
        /// </summary>
        private string mDefaultDirectionType;
        /// <summary>
        /// <para>さらに印刷:既定のConveyorFlowType(文字列形式)</para>
        /// </summary>
        private string mDefaultConveyorFlowType;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// <para>コンストラクタ</para>
        /// </summary>
        public PrinterOperationContainerMasterInfo()
        {
			// Only the list starts non-null. Each single setting stays null until its element is
			// read, so callers must check for null before using any of them.
			this.mPasteMethods = new List<PrinterOperationContainerMasterPasteMethodInfo>();
            this.mUpPasteConveyorSpeed = null;
            this.mDownPasteConveyorSpeed = null;
            this.mPastingPosition = null;
            this.mPastingTimer = null;
            this.mCrimpingTimer = null;
            this.mSprayTimer = null;
            this.mStopPosition = null;
            this.mProductLength = null;
            // Null default strings match none of the comparisons in the enum properties below and
            // so produce their fallback values.
            this.mDefaultPasteMethodsType = null;
            this.mDefaultDirectionType = null;
            this.mDefaultConveyorFlowType = null;
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// <para>印刷方式リスト(読み取り専用)</para>
        /// </summary>
        public IList<PrinterOperationContainerMasterPasteMethodInfo> PasteMethodInfos
        {
			// AsReadOnly wraps the live list without copying. The view reflects the list's
			// contents, but callers cannot add or remove entries through it.
			get { return this.mPasteMethods.AsReadOnly(); }
        }
        /// <summary>
        /// <para>指定種類の印刷方式情報</para>
        /// </summary>
        public PrinterOperationContainerMasterPasteMethodInfo PasteMethodInfo(PasteMethods type)
        {
            // A linear search returns the first entry whose PasteMethod equals type. A later entry
            // of the same type is never returned, and no match gives null.
            foreach (PrinterOperationContainerMasterPasteMethodInfo info in this.PasteMethodInfos)
            {
                if (info.PasteMethod.Equals(type))
                {
                    return info;
                }
            }
            return null;
        }
        /// <summary>
        /// <para>上印刷物コンベア速度</para>
        /// </summary>
        public PasteMethodUpPasteConveyorSpeedInfo UpPasteConveyorSpeed
        {
            get { return this.mUpPasteConveyorSpeed; }
        }
        /// <summary>
        /// <para>下印刷物コンベア速度</para>
        /// </summary>
        public PasteMethodDownPasteConveyorSpeedInfo DownPasteConveyorSpeed
        {
            get { return this.mDownPasteConveyorSpeed; }
        }
        /// <summary>
        /// <para>押印位置</para>
        /// </summary>
        public PasteMethodPastingPositionInfo PastingPosition
        {
            get { return this.mPastingPosition; }
        }
        /// <summary>
        /// <para>押印タイマー</para>
        /// </summary>
        public PasteMethodPastingTimerInfo PastingTimer
        {
            get { return this.mPastingTimer; }
        }
        /// <summary>
        /// <para>カシメタイマー</para>
        /// </summary>
        public PasteMethodCrimpingTimerInfo CrimpingTimer
        {
            get { return this.mCrimpingTimer; }
        }
        /// <summary>
        /// <para>噴射タイマー</para>
        /// </summary>
        public PasteMethodSprayTimerInfo SprayTimer
        {
            get { return this.mSprayTimer; }
        }
        /// <summary>
        /// <para>ストップ位置</para>
        /// </summary>
        public PasteMethodStopPositionInfo StopPosition
        {
            get { return this.mStopPosition; }
        }
        /// <summary>
        /// <para>被印物長さ</para>
        /// </summary>
        public PasteMethodProductLengthInfo ProductLength
        {
            get { return this.mProductLength; }
        }
        /// <summary>
        /// <para>さらに印刷:既定のPasteMethodsType(列挙型)</para>
        /// </summary>
        public PasteMethods DefaultPastePasteMethod
        {
            get
            {
                PasteMethods method;
                // Names are matched exactly and case-sensitively. Null, empty or any other text
                // falls back to Roller, so a missing DefaultPasteMethodsType gives the same result
                // as an explicit Roller.
                if (this.mDefaultPasteMethodsType == PasteMethods.Roller.ToString())
                {
                    method = PasteMethods.Roller;
                }
                else if (this.mDefaultPasteMethodsType == PasteMethods.AirBlow.ToString())
                {
                    method = PasteMethods.AirBlow;
                }
                else if (this.mDefaultPasteMethodsType == PasteMethods.PressJet.ToString())
                {
                    method = PasteMethods.PressJet;
                }
                else if (this.mDefaultPasteMethodsType == PasteMethods.CylinderJet.ToString())
                {
                    method = PasteMethods.CylinderJet;
                }
                else
                {
                    method = PasteMethods.Roller;
                }
                return method;
            }
        }
        /// <summary>
        /// <para>さらに印刷:既定のDirectionType(列挙型)</para>
        /// </summary>
        public SettingDirections DefaultDirectionType
        {
            get
            {
                SettingDirections type;
                // Only TopPaste and BottomPaste are recognized. Anything else, including null,
                // gives BottomPaste, the same as an explicit BottomPaste.
                if (this.mDefaultDirectionType == SettingDirections.TopPaste.ToString())
                {
                    type = SettingDirections.TopPaste;
                }
                else if (this.mDefaultDirectionType == SettingDirections.BottomPaste.ToString())
                {
                    type = SettingDirections.BottomPaste;
                }
                else
                {
                    type = SettingDirections.BottomPaste;
                }
                return type;
            }
        }
        /// <summary>
        /// <para>さらに印刷:既定のConveyorFlowType(列挙型)</para>
        /// </summary>
        public ConveyorFlows DefaultConveyorFlowType
        {
            get
            {
                ConveyorFlows flow;
                // Only LeftFlow and RightFlow are recognized. Anything else, including null, gives
                // RightFlow.
                if (this.mDefaultConveyorFlowType == ConveyorFlows.LeftFlow.ToString())
                {
                    flow = ConveyorFlows.LeftFlow;
                }
                else if (this.mDefaultConveyorFlowType == ConveyorFlows.RightFlow.ToString())
                {
                    flow = ConveyorFlows.RightFlow;
                }
                else
                {
                    flow = ConveyorFlows.RightFlow;
                }
                return flow;
            }
        }
        #endregion

        #region パブリック スタティック メソッド
        /// <summary>
        /// <para>XMLファイルから読み込む</para>
        /// <para>Read from XML file.</para>
        /// </summary>
        /// <param name="reader">Read content</param>
        /// <returns>印刷方式(容器経)情報(Operation method (container master) information)</returns>
        public static PrinterOperationContainerMasterInfo Read(XmlReader reader)
        {
            PrinterOperationContainerMasterInfo printerPositionInfo = new PrinterOperationContainerMasterInfo();
            // When the reader is not already on ContainerMaster, it moves to the first matching
            // descendant.
            if (!reader.IsStartElement(TAG_PasteMethodInfo))
            {
                reader.ReadToDescendant(TAG_PasteMethodInfo);
            }
            // An empty <ContainerMaster/> is stepped over with one Read and the empty instance is
            // returned. If no ContainerMaster was found, this test fails and ReadStartElement
            // below throws XmlException.
            if (reader.IsStartElement(TAG_PasteMethodInfo) && reader.IsEmptyElement)
            {
                reader.Read();
                return printerPositionInfo;
            }
            reader.ReadStartElement(TAG_PasteMethodInfo);
            // The loop stops at this element's end tag or at end of input. It relies on every
            // branch moving the reader forward.
            while (reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_PasteMethodInfo)
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        // PasteMethod children are added in document order, so several entries can
                        // be listed, even several of the same type, and PasteMethodInfo returns
                        // the first of a type.
                        case "PasteMethod":
                            PrinterOperationContainerMasterPasteMethodInfo pasteMethodInfo
                                = PrinterOperationContainerMasterPasteMethodInfo.Read(reader);
                            // Null results are skipped, so the list never holds a null entry.
                            if (pasteMethodInfo != null)
                            {
                                printerPositionInfo.mPasteMethods.Add(pasteMethodInfo);
                            }
                            break;
                        // For each single setting, a later element of the same name replaces an
                        // earlier one, and a null result keeps the previous value.
                        case PasteMethodUpPasteConveyorSpeedInfo.TAG_UpPasteConveyorSpeedInfo:
                            PasteMethodUpPasteConveyorSpeedInfo upPasteConveyorSpeed = PasteMethodUpPasteConveyorSpeedInfo.Read(reader);
                            if (upPasteConveyorSpeed != null)
                            {
                                printerPositionInfo.mUpPasteConveyorSpeed = upPasteConveyorSpeed;
                            }
                            break;
                        case "DownPasteConveyorSpeed":
                            PasteMethodDownPasteConveyorSpeedInfo downPcasteConveyorSpeed = PasteMethodDownPasteConveyorSpeedInfo.Read(reader);
                            if (downPcasteConveyorSpeed != null)
                            {
                                printerPositionInfo.mDownPasteConveyorSpeed = downPcasteConveyorSpeed;
                            }
                            break;
                        case "PastingPosition":
                            PasteMethodPastingPositionInfo pastingPositionInfo = PasteMethodPastingPositionInfo.Read(reader);
                            if (pastingPositionInfo != null)
                            {
                                printerPositionInfo.mPastingPosition = pastingPositionInfo;
                            }
                            break;
                        case "PastingTimer":
                            PasteMethodPastingTimerInfo pastingTimerInfo = PasteMethodPastingTimerInfo.Read(reader);
                            if (pastingTimerInfo != null)
                            {
                                printerPositionInfo.mPastingTimer = pastingTimerInfo;
                            }
                            break;
                        case "CrimpingTimer":
                            PasteMethodCrimpingTimerInfo crimpingTimerInfo = PasteMethodCrimpingTimerInfo.Read(reader);
                            if (crimpingTimerInfo != null)
                            {
                                printerPositionInfo.mCrimpingTimer = crimpingTimerInfo;
                            }
                            break;
                        case "SprayTimer":
                            PasteMethodSprayTimerInfo sprayTimerInfo = PasteMethodSprayTimerInfo.Read(reader);
                            if (sprayTimerInfo != null)
                            {
                                printerPositionInfo.mSprayTimer = sprayTimerInfo;
                            }
                            break;
                        case "StopPosition":
                            PasteMethodStopPositionInfo stopPositionInfo = PasteMethodStopPositionInfo.Read(reader);
                            if (stopPositionInfo != null)
                            {
                                printerPositionInfo.mStopPosition = stopPositionInfo;
                            }
                            break;
                        case "ProductLength":
                            PasteMethodProductLengthInfo productLengthInfo = PasteMethodProductLengthInfo.Read(reader);
                            if (productLengthInfo != null)
                            {
                                printerPositionInfo.mProductLength = productLengthInfo;
                            }
                            break;
                        // The default choices are kept as raw text, and a later element replaces
                        // an earlier one. Their meaning is worked out only in the Default
                        // properties.
                        case TAG_DefaultPasteMethodsTypeInfo:
                            printerPositionInfo.mDefaultPasteMethodsType = reader.ReadElementContentAsString();
                            break;
                        case TAG_DefaultDirectionTypeInfo:
                            printerPositionInfo.mDefaultDirectionType = reader.ReadElementContentAsString();
                            break;
                        case TAG_DefaultConveyorFlowTypeInfo:
                            printerPositionInfo.mDefaultConveyorFlowType = reader.ReadElementContentAsString();
                            break;
                        // An unknown start element is entered with a single Read, so the loop then
                        // visits its children itself. A child inside an unknown element whose name
                        // matches a known tag is therefore handled as if it were a direct child.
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
            // Consumes </ContainerMaster> so the caller continues after this element.
            reader.ReadEndElement();
            return printerPositionInfo;
        }
        #endregion
    }
}
