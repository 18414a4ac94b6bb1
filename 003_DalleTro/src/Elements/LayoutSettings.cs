/*
 * Holds one layout's sheet, printer, cutting, tax, price and date-limit settings for the settings
 * panel. It wraps a LayoutFileSettings object that stores the raw values, and it works out what
 * each value means for the selected printer and input device. Most getters return the stored value
 * only when the device allows the feature, and a neutral default otherwise. Setters write the raw
 * value and set the changed flag; sheet type, label subtype, sensor and non-separator changes also
 * keep the label gaps in step. Device data is looked up lazily from the stored printer number and
 * device type and is not serialized, so a deserialized instance reloads it on first use.
 * Coordinate methods turn canvas positions into printer command coordinates, and ChangePrinter
 * moves sheet, size, speed, depth, cutting and currency settings to a new device, returning
 * warnings for values it had to replace.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Resources;

using DalleTro.PrinterInfos;
using DalleTro.Files;
using DalleTro.Language;
using DalleTro.Finder;

namespace DalleTro.Elements {

    /// <summary>
    /// 帳票設定クラス<br/>
    /// 帳票設定パネルと連動
    /// </summary>
    [Serializable]
    public class LayoutSettings : MarshalByRefObject, ICloneable {
        #region Members
        /// <summary>
        /// Backing store for nearly every property. Setters compare against it before writing, so
        /// assigning an unchanged value never sets mIsChanged. SetProjectFile and SetLayoutFile
        /// hand this object on, and Clone gives the copy its own instance through
        /// LayoutFileSettings.Clone.
        /// </summary>
        protected LayoutFileSettings mLayoutFileSettings;

        // プリンタ情報
        // レイアウトファイル以外ではnull
        [NonSerialized]
        private DeviceInfo mDeviceInfo;

        // パンチ穴マーク直径
        private decimal mHoleDiameter;

        // フィールド検索クラス
        // レイアウトファイルはnull
        [NonSerialized]
        private ProjectItemFinder mProjectItemFinder;

        // 更新フラグ
        // Serializeしない場合パネルを表示する前にユーザ操作が発生し、更新完了してしまうため
        [NonSerialized]
        private bool mIsChanged = false;
        #endregion

        #region Constructors
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LayoutSettings( DeviceInfo deviceInfo
                             , ProjectItemFinder projectItemFinder
                             ) {
            // A fresh LayoutFileSettings starts the layout. Only the printer number and input
            // device type are taken from the device; subtype and version keep whatever
            // LayoutFileSettings starts with.
            mLayoutFileSettings = new LayoutFileSettings();
            mProjectItemFinder = projectItemFinder;
            if ( deviceInfo != null ) {
                // The device is stored through its Clone rather than as the caller's reference,
                // because the InputDeviceSubtype and InputDeviceVersion setters write into
                // mDeviceInfo.
                mDeviceInfo = (DeviceInfo)deviceInfo.Clone();
                mLayoutFileSettings.PrinterNo = mDeviceInfo.PrinterInfo.No;
                mLayoutFileSettings.InputDeviceType = mDeviceInfo.InputDeviceInfo.DeviceTypeString;
            }
            // mHoleDiameter is set only by the constructors, always to 2, and HoleDiameter exposes
            // it read-only.
            mHoleDiameter = 2;
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LayoutSettings( LayoutFileSettings layoutFileSettings
                             , DeviceInfo deviceInfo
                             , ProjectItemFinder projectItemFinder
                             ) {
            // The loaded settings object is kept as given, not cloned, so changes made through
            // this instance land in the same LayoutFileSettings object the caller holds.
            mLayoutFileSettings = layoutFileSettings;
            mProjectItemFinder = projectItemFinder;
            // A passed device is reused only when both its printer number and its input device
            // type match the file. A missing or mismatching device leaves mDeviceInfo null, so the
            // DeviceInfo getter looks the right device up from the file on first use.
            if ( deviceInfo == null ) {
                mDeviceInfo = null;
            } else if ( deviceInfo.PrinterInfo.No == layoutFileSettings.PrinterNo
                      && deviceInfo.InputDeviceInfo.DeviceTypeString == layoutFileSettings.InputDeviceType ) {
                // Unlike the other constructor, a matching device is kept by reference, so the
                // subtype and version setters here write into the caller's DeviceInfo object.
                mDeviceInfo = deviceInfo;
            } else {
                mDeviceInfo = null;
            }
            mHoleDiameter = 2;
        }
        #endregion

        #region ICloneable
        /// <summary>
        /// 複製
        /// </summary>
        public object Clone() {
            // MemberwiseClone(false) copies every field, so the copy shares the cached device and
            // the finder and keeps the changed flag. The false argument means the copy does not
            // carry over this object's remoting identity.
            LayoutSettings result = (LayoutSettings)MemberwiseClone( false );
            if ( mLayoutFileSettings != null ) {
                // Only the file settings are replaced by their own Clone, so the copy's setters
                // write into a different LayoutFileSettings object from this one.
                result.mLayoutFileSettings = (LayoutFileSettings)mLayoutFileSettings.Clone();
            }
            return result;
        }
        #endregion

        #region Properties
        #region FileSettings
        /// <summary>
        /// DeviceInfo取得
        /// </summary>
        public DeviceInfo DeviceInfo {
            get{ 
                // A null cache is refilled from the printer number and device type stored in the
                // file settings. The cache is null after a mismatching constructor argument, after
                // deserialization, or after InitializePrinter.
                if ( mDeviceInfo == null ) {
                    mDeviceInfo = DeviceInfo.GetDeviceInfo( mLayoutFileSettings.PrinterNo
                                                          , mLayoutFileSettings.InputDeviceType
                                                          );
                    // When the lookup finds nothing, the field stays null and the lookup runs
                    // again on the next access. Every dependent property then treats the device as
                    // absent.
                    if ( mDeviceInfo != null ) {
                        // A newly looked-up device gets the subtype and version stored in the
                        // layout, which GetDeviceInfo is not given.
                        mDeviceInfo.InputDeviceSubtype = mLayoutFileSettings.InputDeviceSubtype;
                        mDeviceInfo.InputDeviceVersion = mLayoutFileSettings.InputDeviceVersion;
                    }
                }
                return mDeviceInfo;
            }
        }

        /// <summary>
        /// PrinterInfo取得
        /// </summary>
        public PrinterInfo PrinterInfo {
            // Null when no device resolves. SensorCommand, the dot-size properties and others that
            // dereference PrinterInfo directly therefore need a resolved device.
            get { return DeviceInfo == null ? null : DeviceInfo.PrinterInfo; }
        }

        /// <summary>
        /// InputDeviceInfo取得
        /// </summary>
        public InputDeviceInfo InputDeviceInfo {
            // Follows the same null rule as PrinterInfo, since both come from the one DeviceInfo
            // lookup.
            get { return DeviceInfo == null ? null : DeviceInfo.InputDeviceInfo; }
        }

        /// <summary>
        /// プロジェクトアイテム検索クラス
        /// </summary>
        public ProjectItemFinder ProjectItemFinder {
            get{ return mProjectItemFinder; }
            set {
                // The finder is not serialized and is not part of the file settings, so replacing
                // it does not set the changed flag.
                if ( mProjectItemFinder != value ) {
                    mProjectItemFinder = value;
                }
            }
        }

        /// <summary>
        /// 帳票設定情報取得
        /// </summary>
        public LayoutFileSettings FileSettings {
            get { return mLayoutFileSettings; }
        }

        /// <summary>プリンタNo</summary>
        public int PrinterNo {
            // Read from the file settings, so it reports the stored printer even when no device
            // resolves. InputDeviceType below reads the resolved device instead and is empty in
            // that case.
            get { return mLayoutFileSettings.PrinterNo; }
        }

        /// <summary>
        /// Input Device Type
        /// </summary>
        public string InputDeviceType {
            get { return InputDeviceInfo == null ? string.Empty : InputDeviceInfo.DeviceTypeString; }
        }

        /// <summary>
        /// Input Device Subtype
        /// </summary>
        public string InputDeviceSubtype {
            // The getter reads the resolved device, but the setter compares against and writes the
            // file settings. With no device resolved, a value just set still reads back as empty.
            get { return InputDeviceInfo == null ? string.Empty : InputDeviceInfo.Subtype; }
            set {
                string currentValue = mLayoutFileSettings.InputDeviceSubtype;
                if ( currentValue != value ) {
                    mLayoutFileSettings.InputDeviceSubtype = value;
                    mIsChanged = true;
                    // The cached device is updated as well, so the getter shows the new value
                    // without a fresh lookup. If no device is cached, the next lookup stamps the
                    // stored value onto the device it finds.
                    if ( mDeviceInfo != null ) {
                        mDeviceInfo.InputDeviceSubtype = value;
                    }
                }
            }
        }

        /// <summary>
        /// Input Device Version
        /// </summary>
        public string InputDeviceVersion {
            // Mirrors InputDeviceSubtype: the value is read from the device and written to the
            // file settings and the cached device.
            get { return InputDeviceInfo == null ? string.Empty : InputDeviceInfo.DeviceVersion; }
            set {
                string currentValue = mLayoutFileSettings.InputDeviceVersion;
                if ( currentValue != value ) {
                    mLayoutFileSettings.InputDeviceVersion = value;
                    mIsChanged = true;
                    if ( mDeviceInfo != null ) {
                        mDeviceInfo.InputDeviceVersion = value;
                    }
                }
            }
        }

        /// <summary>
        /// 9:20/14:40プリンタの印字起点がネガ側で限界、エラー値の計算で幅方向の調整が必要フラグ
        /// </summary>
        public bool IsFlipInvalidAround {
            // Without a finder the flip adjustment is off. The value feeds BasePoint, InvalidLeft
            // and InvalidRight in every domain, width-limit and coordinate calculation below.
            get {
                bool result = false;
                if ( ProjectItemFinder != null ) {
                    result = ProjectItemFinder.IsFlipInvalidAround;
                }
                return result;
            }
        }

        #endregion // FileSettings

        #region Sheet
        /// <summary>
        /// 用紙コード
        /// </summary>
        public string SheetTypeId {
            get { return mLayoutFileSettings.SheetTypeId; }
            // Every simple setter in this class follows this pattern: write only on a real change,
            // then set mIsChanged. Assigning the current value leaves the flag untouched.
            set {
                String currentValue = mLayoutFileSettings.SheetTypeId;
                if ( currentValue != value ) {
                    mLayoutFileSettings.SheetTypeId = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 用紙タイプ
        /// </summary>
        public SheetTypes SheetType {
            get {
                // Reading SheetType can rewrite the stored value. When the input device lacks
                // IsELabeAvailableVariableSizeSheet, the two variable-size types are replaced by
                // their fixed-size counterparts, saved back and flagged as changed. With no input
                // device, the stored type is returned as it is.
                SheetTypes sheetType = mLayoutFileSettings.SheetType;

                // ELABeの用紙サイズ変更なしセンサ指定が不可な場合は、センサ指定を変更
                if ( InputDeviceInfo != null
                  && !InputDeviceInfo.ExtendedCommandInfo.IsELabeAvailableVariableSizeSheet ) {
                    switch ( sheetType ) {
                        // ジャーナル用紙（給紙連動型）
                        case SheetTypes.VariableSizeJournalFeedBySize:
                            // ジャーナル用紙（給紙連動型）
                            // 用紙サイズ変更あり
                            //   ↓
                            // ジャーナル用紙（給紙連動型）
                            // 用紙サイズ指定給紙運動に強制変更
                            sheetType = SheetTypes.JournalFeedBySize;
                            // Saving the replacement back makes code that reads
                            // mLayoutFileSettings.SheetType directly, such as SensorType and
                            // GetSectionAvailableRectangleDot, see the same type this getter
                            // returns.
                            mLayoutFileSettings.SheetType = sheetType;
                            mIsChanged = true;
                            break;

                        // 連続用紙（無送り）
                        case SheetTypes.VariableSizeNotSensorSize:
                            // 連続用紙（無送り）
                            // 用紙サイズ変更あり、ノンセパ印字位置指定あり
                            //   ↓
                            // 連続用紙（無送り）
                            // 用紙サイズ変更なし
                            sheetType = SheetTypes.NotSensorSize;
                            mLayoutFileSettings.SheetType = sheetType;
                            mIsChanged = true;
                            break;
                    }
                }
                // IsLabel, IsJournalPaper, the enable checks and the command getters all read
                // through here, so any of them can trigger the rewrite above.
                return sheetType;
            }
            set {
                SheetTypes currentValue = mLayoutFileSettings.SheetType;
                if ( currentValue != value ) {

                    // The effective non-separator flag depends on the sheet type through
                    // IsEnabledNonSeparatorLabel. It is captured before the write so that
                    // comparing it afterwards shows whether the gaps must be parked or restored.
                    bool nonSeparatorLabelBefore = NonSeparatorLabel;
                    mLayoutFileSettings.SheetType = value;

                    switch ( value ) {
                        // ラベル用紙（ノンセパ印字位置指定フラグありだけ考慮）
                        case SheetTypes.ImarkLabel:
                        case SheetTypes.GapLabel:
                            // 識別マーク検知ラベル
                            // ラベルサブタイプ指定：後入力分のみ
                            // ラベルサブタイプ指定：前機種ラベルセンサ・有り
                            // ラベルサブタイプ指定 設定タイプ：指定しない
                            //       ↓
                            // ラベルサブタイプ指定：デフォルトのみ
                            // ラベルサブタイプ指定 設定タイプ：指定しない
                            PrinterSheetInfo sheetInfo = PrinterInfo.SheetInfo;
                            // A label type with no subtype yet gets one only when the printer uses
                            // label subtypes. The printer's subtype default wins; otherwise the
                            // first available of NotSpecified, BarlabeFixed, BarlabeFree and
                            // PetitLapin is chosen, and NotInUse stays when none is available.
                            // This branch reads PrinterInfo.SheetInfo without a null check, so it
                            // needs a resolved printer.
                            if ( mLayoutFileSettings.LabelSubType == LabelSubTypes.NotInUse ) {
                                if ( sheetInfo.IsAvailableLabelSubTypeOnly
                                  || sheetInfo.IsAvailableSheetTypeAndImarkSensorCommand
                                 ) {
                                    if ( sheetInfo.LabelSubTypeDefault == LabelSubTypes.NotInUse ) {
                                        if ( sheetInfo.IsAvailableNotSpecifiedLabel ) {
                                            mLayoutFileSettings.LabelSubType = LabelSubTypes.NotSpecified;
                                        } else if ( sheetInfo.IsAvailableBarlabeFixedLabel ) {
                                            mLayoutFileSettings.LabelSubType = LabelSubTypes.BarlabeFixed;
                                        } else if ( sheetInfo.IsAvailableBarlabeFreeLabel ) {
                                            mLayoutFileSettings.LabelSubType = LabelSubTypes.BarlabeFree;
                                        } else if ( sheetInfo.IsAvailablePetitLapinLabel ) {
                                            mLayoutFileSettings.LabelSubType = LabelSubTypes.PetitLapin;
                                        } else {
                                            mLayoutFileSettings.LabelSubType = LabelSubTypes.NotInUse;
                                        }
                                    } else {
                                        mLayoutFileSettings.LabelSubType = sheetInfo.LabelSubTypeDefault;
                                    }
                                }
                            }
                            break;

                        // 上記以外
                        default:
                            // Any non-label sheet clears the subtype. Switching from a label to a
                            // tag and back therefore starts without a subtype, and the selection
                            // above runs again.
                            mLayoutFileSettings.LabelSubType = LabelSubTypes.NotInUse;
                            break;
                    }

                    // ラベル間ギャップ指定有効、ラベル間ギャップ・余白指定無効
                    bool nonSeparatorLabelManage = NonSeparatorLabel;
                    // When the effective non-separator flag turns on, the three label gaps are
                    // saved into their Input fields and zeroed; when it turns off, they are
                    // restored from those fields. For example, GapV 3 becomes GapVInput 3 with
                    // GapV 0, and switching back restores GapV 3. A change that leaves the flag as
                    // it was does not touch the gaps.
                    if ( nonSeparatorLabelManage != nonSeparatorLabelBefore ) {
                        // ノンセパ印字位置指定フラグ切り替わり時
                        if ( nonSeparatorLabelManage ) {
                            // 入力用変数へ退避し0で更新
                            mLayoutFileSettings.LabelGapVInput = mLayoutFileSettings.LabelGapV;
                            mLayoutFileSettings.LabelGapLInput = mLayoutFileSettings.LabelGapL;
                            mLayoutFileSettings.LabelGapRInput = mLayoutFileSettings.LabelGapR;

                            mLayoutFileSettings.LabelGapV = 0;
                            mLayoutFileSettings.LabelGapL = 0;
                            mLayoutFileSettings.LabelGapR = 0;
                        } else {
                            // 入力用変数から値を復帰
                            mLayoutFileSettings.LabelGapV = mLayoutFileSettings.LabelGapVInput;
                            mLayoutFileSettings.LabelGapL = mLayoutFileSettings.LabelGapLInput;
                            mLayoutFileSettings.LabelGapR = mLayoutFileSettings.LabelGapRInput;
                        }
                    }

                    // Set once for the whole change, after the subtype and gap adjustments.
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// ラベルサブタイプ定義
        /// </summary>
        public LabelSubTypes LabelSubType {
            get { return mLayoutFileSettings.LabelSubType; }
            set {
                LabelSubTypes currentValue = mLayoutFileSettings.LabelSubType;
                if ( currentValue != value ) {

                    // 要望によりセンサ指定コードを切り替えない
                    bool nonSeparatorLabelBefore = NonSeparatorLabel;
                    // Only the subtype is written and the sheet type stays as it is. The
                    // SensorType setter, by contrast, also picks a matching sheet type.
                    mLayoutFileSettings.LabelSubType = value;

                    // ラベル間ギャップ指定有効、ラベル間ギャップ・余白指定無効
                    bool nonSeparatorLabelManage = NonSeparatorLabel;
                    // The same gap park-and-restore as in SheetType is needed here, because
                    // IsEnabledNonSeparatorLabel is false for ImarkLabel with the BarlabeFixed
                    // subtype and true for its other subtypes.
                    if ( nonSeparatorLabelManage != nonSeparatorLabelBefore ) {
                        // ノンセパ印字位置指定フラグ切り替わり時
                        if ( nonSeparatorLabelManage ) {
                            // 入力用変数へ退避し0で更新
                            mLayoutFileSettings.LabelGapVInput = mLayoutFileSettings.LabelGapV;
                            mLayoutFileSettings.LabelGapLInput = mLayoutFileSettings.LabelGapL;
                            mLayoutFileSettings.LabelGapRInput = mLayoutFileSettings.LabelGapR;

                            mLayoutFileSettings.LabelGapV = 0;
                            mLayoutFileSettings.LabelGapL = 0;
                            mLayoutFileSettings.LabelGapR = 0;
                        } else {
                            // 入力用変数から値を復帰
                            mLayoutFileSettings.LabelGapV = mLayoutFileSettings.LabelGapVInput;
                            mLayoutFileSettings.LabelGapL = mLayoutFileSettings.LabelGapLInput;
                            mLayoutFileSettings.LabelGapR = mLayoutFileSettings.LabelGapRInput;
                        }
                    }

                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// センサ指定
        /// </summary>
        [TypeConverter( typeof( SensorTypeConverter ) )]
        public object SensorType {
            get {
                // The sensor is a single value that is either a SheetTypes or a LabelSubTypes,
                // which is why the property is typed object and displayed through
                // SensorTypeConverter.
                PrinterSheetInfo sheetInfo = PrinterInfo == null ? null : PrinterInfo.SheetInfo;

                Object result;
                // Reads the raw stored sheet type, not the SheetType getter, so reading the sensor
                // never triggers the variable-size rewrite.
                switch ( mLayoutFileSettings.SheetType ) {
                    case SheetTypes.ImarkLabel:
                        // An ImarkLabel with no subtype is shown as NotSpecified when the printer
                        // supports NotSpecified under either subtype mode. Otherwise, and whenever
                        // there is no printer, the sheet type itself is the sensor. Example: with
                        // subtype NotInUse and both IsAvailableLabelSubTypeOnly and
                        // IsAvailableNotSpecifiedLabel true, the result is
                        // LabelSubTypes.NotSpecified.
                        if ( mLayoutFileSettings.LabelSubType == LabelSubTypes.NotInUse ) {
                            if ( sheetInfo == null ) {
                                result = mLayoutFileSettings.SheetType;
                            } else if ( sheetInfo.IsAvailableLabelSubTypeOnly
                                     && sheetInfo.IsAvailableNotSpecifiedLabel ) {
                                result = LabelSubTypes.NotSpecified;
                            } else if ( sheetInfo.IsAvailableSheetTypeAndImarkSensorCommand
                                     && sheetInfo.IsAvailableNotSpecifiedLabel ) {
                                result = LabelSubTypes.NotSpecified;
                            } else {
                                result = mLayoutFileSettings.SheetType;
                            }
                        } else {
                            result = mLayoutFileSettings.LabelSubType;
                        }
                        break;
                    // Every other type, GapLabel included, reports the sheet type even when a
                    // subtype is stored.
                    default:
                        result = mLayoutFileSettings.SheetType;
                        break;
                }
                return result;
            }
            set {
                // The new value is compared with the effective sensor, so assigning what the
                // getter already shows changes nothing. Example: NotSpecified for an ImarkLabel
                // with no subtype is a no-op. Boxed values of the two enum types are never Equal,
                // so switching between a sheet type and a subtype always counts as a change.
                Object currentValue = this.SensorType;
                if ( !value.Equals( currentValue ) ) {
                    bool nonSeparatorLabelBefore = NonSeparatorLabel;
                    if ( value is LabelSubTypes ) {
                        // A subtype assignment reads the printer sheet info without a null check,
                        // so it needs a resolved printer.
                        PrinterSheetInfo sheetInfo = PrinterInfo.SheetInfo;

                        mLayoutFileSettings.LabelSubType = (LabelSubTypes)value;
                        switch ( mLayoutFileSettings.LabelSubType ) {
                            // These three subtypes are always paired with ImarkLabel.
                            case LabelSubTypes.BarlabeFixed:
                            case LabelSubTypes.BarlabeFree:
                            case LabelSubTypes.PetitLapin:
                                mLayoutFileSettings.SheetType = SheetTypes.ImarkLabel;
                                break;
                            default:
                                // Other subtypes keep the printer's default type if that is a
                                // label type. Otherwise ImarkLabel is preferred over GapLabel, and
                                // ImarkLabel is also used when neither is reported available.
                                SheetTypes sheetType = sheetInfo.TypeDefault;
                                switch ( sheetType ) {
                                    case SheetTypes.ImarkLabel:
                                    case SheetTypes.GapLabel:
                                        break;
                                    default:
                                        if ( sheetInfo.IsAvailableImarkLabel ) {
                                            sheetType = SheetTypes.ImarkLabel;
                                        } else if ( sheetInfo.IsAvailableGapLabel ) {
                                            sheetType = SheetTypes.GapLabel;
                                        } else {
                                            sheetType = SheetTypes.ImarkLabel;
                                        }
                                        break;
                                }
                                mLayoutFileSettings.SheetType = sheetType;
                                break;
                        }
                    } else if ( value is SheetTypes ) {
                        // Choosing a plain sheet type drops any subtype. The getter then returns
                        // the assigned sheet type, unless the ImarkLabel-to-NotSpecified rule
                        // applies.
                        mLayoutFileSettings.SheetType = (SheetTypes)value;
                        mLayoutFileSettings.LabelSubType = LabelSubTypes.NotInUse;
                    }

                    // ラベル間ギャップ指定有効、ラベル間ギャップ・余白指定無効
                    bool nonSeparatorLabelManage = NonSeparatorLabel;
                    // Same gap park-and-restore rule as the other sensor-related setters.
                    if ( nonSeparatorLabelManage != nonSeparatorLabelBefore ) {
                        // ノンセパ印字位置指定フラグ切り替わり時
                        if ( nonSeparatorLabelManage ) {
                            // 入力用変数へ退避し0で更新
                            mLayoutFileSettings.LabelGapVInput = mLayoutFileSettings.LabelGapV;
                            mLayoutFileSettings.LabelGapLInput = mLayoutFileSettings.LabelGapL;
                            mLayoutFileSettings.LabelGapRInput = mLayoutFileSettings.LabelGapR;

                            mLayoutFileSettings.LabelGapV = 0;
                            mLayoutFileSettings.LabelGapL = 0;
                            mLayoutFileSettings.LabelGapR = 0;
                        } else {
                            // 入力用変数から値を復帰
                            mLayoutFileSettings.LabelGapV = mLayoutFileSettings.LabelGapVInput;
                            mLayoutFileSettings.LabelGapL = mLayoutFileSettings.LabelGapLInput;
                            mLayoutFileSettings.LabelGapR = mLayoutFileSettings.LabelGapRInput;
                        }
                    }

                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// センサコマンド
        /// </summary>
        public string SensorCommand {
            get {
                // The command is looked up from the effective sensor. A sheet type or subtype
                // without a case yields an empty string, and a resolved printer is required.
                Object sensorType = SensorType;
                PrinterSheetInfo sheetInfo = PrinterInfo.SheetInfo;
                if ( sensorType is SheetTypes ) {
                    switch ( (SheetTypes)sensorType ) {
                        case SheetTypes.ImarkLabel:  return sheetInfo.ImarkLabelSensorCommand;
                        case SheetTypes.GapLabel: return sheetInfo.GapLabelSensorCommand;
                        case SheetTypes.CenterHoleTag: return sheetInfo.CenterHoleTagSensorCommand;
                        case SheetTypes.SideHoleTag: return sheetInfo.SideHoleTagSensorCommand;
                        case SheetTypes.RAngleTag: return sheetInfo.CornerRoundTagSensorCommand;
                        case SheetTypes.ImarkTag: return sheetInfo.ImarkTagSensorCommand;
                        case SheetTypes.SingleThreadTag: return sheetInfo.SingleThreadTagSensorCommand;
                        case SheetTypes.SingleTag: return sheetInfo.SingleTagSensorCommand;
                        case SheetTypes.TagNotSpecified: return sheetInfo.TagNotSpecifiedSensorCommand;
                        case SheetTypes.JournalFeedBySize: return sheetInfo.JournalFeedBySizeSensorCommand;
                        case SheetTypes.JournalNoFeed: return sheetInfo.JournalNoFeedSensorCommand;
                        case SheetTypes.JournalVariableSize: return sheetInfo.JournalVariableSizeSensorCommand;
                        case SheetTypes.JournalNotSpecified: return sheetInfo.JournalNotSpecifiedSensorCommand;
                        case SheetTypes.VariableSizeJournalFeedBySize: return sheetInfo.VariableSizeJournalFeedBySizeSensorCommand;
                        case SheetTypes.IntermediateImarkDivided2:
                        case SheetTypes.IntermediateImarkDivided3:
                        case SheetTypes.IntermediateImarkDivided4: return sheetInfo.IntermediateImarkSensorCommand;
                        case SheetTypes.NotSensorSize: return sheetInfo.NotSensorSizeLabelSensorCommand;
                        case SheetTypes.NotSensorPos: return sheetInfo.NotSensorPosLabelSensorCommand;
                        case SheetTypes.VariableSizeNotSensorSize: return sheetInfo.VariableSizeNotSensorSizeLabelSensorCommand;
                    }
                } else if ( sensorType is LabelSubTypes ) {
                    switch ( (LabelSubTypes)sensorType ) {
                        case LabelSubTypes.NotSpecified: return sheetInfo.NotSpecifiedLabelSensorCommand;
                        case LabelSubTypes.BarlabeFixed: return sheetInfo.BarlabeFixedLabelSensorCommand;
                        case LabelSubTypes.BarlabeFree: return sheetInfo.BarlabeFreeLabelSensorCommand;
                        case LabelSubTypes.PetitLapin: return sheetInfo.PetitLapinLabelSensorCommand;
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// 用紙タイプコマンド
        /// </summary>
        public string SheetTypeCommand {
            get {
                // Uses the same table as SensorCommand for sheet types. The BarlabeFixed,
                // BarlabeFree and PetitLapin subtypes map to the ImarkLabel command, matching the
                // SensorType setter that pairs them with ImarkLabel; only NotSpecified keeps its
                // own command.
                Object sensorType = SensorType;
                PrinterSheetInfo sheetInfo = PrinterInfo.SheetInfo;
                if ( sensorType is SheetTypes ) {
                    switch ( (SheetTypes)sensorType ) {
                        case SheetTypes.ImarkLabel: return sheetInfo.ImarkLabelSensorCommand;
                        case SheetTypes.GapLabel: return sheetInfo.GapLabelSensorCommand;
                        case SheetTypes.CenterHoleTag: return sheetInfo.CenterHoleTagSensorCommand;
                        case SheetTypes.SideHoleTag: return sheetInfo.SideHoleTagSensorCommand;
                        case SheetTypes.RAngleTag: return sheetInfo.CornerRoundTagSensorCommand;
                        case SheetTypes.ImarkTag: return sheetInfo.ImarkTagSensorCommand;
                        case SheetTypes.SingleThreadTag: return sheetInfo.SingleThreadTagSensorCommand;
                        case SheetTypes.SingleTag: return sheetInfo.SingleTagSensorCommand;
                        case SheetTypes.TagNotSpecified: return sheetInfo.TagNotSpecifiedSensorCommand;
                        case SheetTypes.JournalFeedBySize: return sheetInfo.JournalFeedBySizeSensorCommand;
                        case SheetTypes.JournalNoFeed: return sheetInfo.JournalNoFeedSensorCommand;
                        case SheetTypes.JournalVariableSize: return sheetInfo.JournalVariableSizeSensorCommand;
                        case SheetTypes.JournalNotSpecified: return sheetInfo.JournalNotSpecifiedSensorCommand;
                        case SheetTypes.VariableSizeJournalFeedBySize: return sheetInfo.VariableSizeJournalFeedBySizeSensorCommand;
                        case SheetTypes.IntermediateImarkDivided2:
                        case SheetTypes.IntermediateImarkDivided3:
                        case SheetTypes.IntermediateImarkDivided4: return sheetInfo.IntermediateImarkSensorCommand;
                        case SheetTypes.NotSensorSize: return sheetInfo.NotSensorSizeLabelSensorCommand;
                        case SheetTypes.NotSensorPos: return sheetInfo.NotSensorPosLabelSensorCommand;
                        case SheetTypes.VariableSizeNotSensorSize: return sheetInfo.VariableSizeNotSensorSizeLabelSensorCommand;
                    }
                } else if ( sensorType is LabelSubTypes ) {
                    switch ( (LabelSubTypes)sensorType ) {
                        case LabelSubTypes.NotSpecified: return sheetInfo.NotSpecifiedLabelSensorCommand;
                        case LabelSubTypes.BarlabeFixed: return sheetInfo.ImarkLabelSensorCommand;
                        case LabelSubTypes.BarlabeFree: return sheetInfo.ImarkLabelSensorCommand;
                        case LabelSubTypes.PetitLapin: return sheetInfo.ImarkLabelSensorCommand;
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// ラベルサブタイプコマンド
        /// </summary>
        public string LabelSubTypeCommand {
            get {
                // Only subtypes produce a command here; a plain sheet type sensor returns an empty
                // string.
                Object sensorType = SensorType;
                PrinterSheetInfo sheetInfo = PrinterInfo.SheetInfo;
                if ( sensorType is LabelSubTypes ) {
                    switch ( (LabelSubTypes)sensorType ) {
                        case LabelSubTypes.NotSpecified: return sheetInfo.NotSpecifiedLabelSensorCommand;
                        case LabelSubTypes.BarlabeFixed: return sheetInfo.BarlabeFixedLabelSensorCommand;
                        case LabelSubTypes.BarlabeFree: return sheetInfo.BarlabeFreeLabelSensorCommand;
                        case LabelSubTypes.PetitLapin: return sheetInfo.PetitLapinLabelSensorCommand;
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// 中間識別マーク系動作コマンド
        /// </summary>
        public string ImarkBehaviorCommand {
            get {
                PrinterSheetInfo sheetInfo = PrinterInfo.SheetInfo;
                string result;
                // Uses the SheetType getter, so the variable-size rewrite applies. Types other
                // than ImarkLabel, ImarkTag and the three IntermediateImark cases return an empty
                // string.
                switch(this.SheetType)
                {
                    case SheetTypes.ImarkLabel:
                        result = sheetInfo.ImarkLabelBehaviorCommand;
                        break;
                    case SheetTypes.ImarkTag:
                        result = sheetInfo.ImarkTagBehaviorCommand;
                        break;
                    case SheetTypes.IntermediateImarkDivided2:
                    case SheetTypes.IntermediateImarkDivided3:
                    case SheetTypes.IntermediateImarkDivided4:
                        result = sheetInfo.IntermediateImarkBehaviorCommand;
                        break;
                    default:
                        result = string.Empty;
                        break;
                }
                return result;
            }
        }

        /// <summary>
        /// ラベルフラグ
        /// </summary>
        public bool IsLabel {
            get {
                // GapLabel and ImarkLabel are the only label types, and IsEnabledLabelGap builds
                // on this.
                switch ( SheetType ) {
                    case SheetTypes.ImarkLabel:
                    case SheetTypes.GapLabel:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// ジャーナル用紙フラグ
        /// </summary>
        public bool IsJournalPaper {
            get {
                // The five journal types. IsEnabledVariableLabel uses this to decide which
                // variable-size type applies.
                switch ( SheetType ) {
                    case SheetTypes.JournalFeedBySize:
                    case SheetTypes.JournalNoFeed:
                    case SheetTypes.JournalVariableSize:
                    case SheetTypes.VariableSizeJournalFeedBySize:
                    case SheetTypes.JournalNotSpecified:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// 用紙幅
        /// </summary>
        public decimal SheetWidth {
            get {
                return mLayoutFileSettings.AccurateSheetWidth;
            }
            set {
                decimal currentValue = mLayoutFileSettings.AccurateSheetWidth;
                if ( currentValue != value ) {
                    mLayoutFileSettings.AccurateSheetWidth = value;
                    // A rounded integer width is kept alongside the exact one, rounding half away
                    // from zero: 52.5 becomes 53 and 52.4 becomes 52.
                    mLayoutFileSettings.SheetWidth         = (int)decimal.Round( value, 0, MidpointRounding.AwayFromZero );
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 用紙幅 最小値
        /// </summary>
        public decimal SheetWidthMin {
            get {
                PrinterInfo printerInfo = PrinterInfo;
                // Unlike SheetWidthMax, there is no null check here. GetSheetWidthMin dereferences
                // the printer directly, so SheetWidthMin needs a resolved printer.
                return GetSheetWidthMin( printerInfo );
            }
        }

        /// <summary>
        /// 用紙幅 最大値
        /// </summary>
        public decimal SheetWidthMax {
            get {
                PrinterInfo printerInfo = PrinterInfo;
                // Without a printer the maximum is int.MaxValue, which leaves the width
                // effectively unbounded.
                return printerInfo == null
                     ? int.MaxValue
                     : GetSheetWidthMax( printerInfo );
            }
        }

        /// <summary>
        /// 用紙幅（ドット単位）
        /// </summary>
        public int SheetWidthDot {
            get {
                PrinterBasicInfo printerBasicInfo = PrinterInfo.BasicInfo;
                // The dot width never drops below 1, so a zero or negative width still yields a
                // one-dot sheet.
                int result = Math.Max( printerBasicInfo.MmToDot( (float)mLayoutFileSettings.AccurateSheetWidth ), 1 );
                return result;
            }
        }

        /// <summary>
        /// 用紙高
        /// </summary>
        public decimal SheetHeight {
            get {
                return mLayoutFileSettings.AccurateSheetHeight;
            }
            set {
                decimal currentValue = mLayoutFileSettings.AccurateSheetHeight;
                if ( currentValue != value ) {
                    mLayoutFileSettings.AccurateSheetHeight = value;
                    // Same exact-plus-rounded storage as SheetWidth, with the same rounding.
                    mLayoutFileSettings.SheetHeight = (int)decimal.Round( value, 0, MidpointRounding.AwayFromZero );
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 用紙高 最小値
        /// </summary>
        public decimal SheetHeightMin {
            get {
                PrinterInfo printerInfo = PrinterInfo;
                decimal result = GetSheetHeightMin( printerInfo );
                // While variable-size sheets are active, the variable minimum replaces the normal
                // one. Both are reduced by the vertical label gap inside their helper methods.
                if ( IsEnabledVariableLabel ) {
                    result = GetSheetVariableHeightMin( printerInfo );
                }
                return result;
            }
        }

        /// <summary>
        /// 用紙高 最大値
        /// </summary>
        public decimal SheetHeightMax {
            get {
                PrinterInfo printerInfo = PrinterInfo;
                // int.MaxValue without a printer, as for SheetWidthMax.
                decimal result = printerInfo == null
                               ? int.MaxValue
                               : GetSheetHeightMax( printerInfo );
                return result;
            }
        }

        /// <summary>
        /// 用紙高（ドット単位）
        /// </summary>
        public int SheetHeightDot {
            get {
                PrinterBasicInfo printerBasicInfo = PrinterInfo.BasicInfo;
                // Clamped to at least 1 dot, as SheetWidthDot is.
                int result = Math.Max( printerBasicInfo.MmToDot( (float)mLayoutFileSettings.AccurateSheetHeight ), 1 );
                return result;
            }
        }

        /// <summary>
        /// 先頭ラベル高
        /// </summary>
        public decimal HeadLabelHeight {
            get {
                return mLayoutFileSettings.AccurateHeadLabelHeight;
            }
            set {

                decimal currentValue = mLayoutFileSettings.AccurateHeadLabelHeight;
                if ( currentValue != value ) {
                    // Only the exact value is stored. Unlike SheetHeight, the head, tail and
                    // set-print heights have no rounded integer counterpart.
                    mLayoutFileSettings.AccurateHeadLabelHeight = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 最終ラベル高
        /// </summary>
        public decimal TailLabelHeight {
            get {
                return mLayoutFileSettings.AccurateTailLabelHeight;
            }
            set {
                decimal currentValue = mLayoutFileSettings.AccurateTailLabelHeight;
                if ( currentValue != value ) {
                    mLayoutFileSettings.AccurateTailLabelHeight = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 2枚目相当ラベル高
        /// </summary>
        public decimal SetPrint2Height {
            get {
                return mLayoutFileSettings.AccurateSetPrint2Height;
            }
            set {
                decimal currentValue = mLayoutFileSettings.AccurateSetPrint2Height;
                if ( currentValue != value ) {
                    mLayoutFileSettings.AccurateSetPrint2Height = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 3枚目相当ラベル高
        /// </summary>
        public decimal SetPrint3Height {
            get {
                return mLayoutFileSettings.AccurateSetPrint3Height;
            }
            set {
                decimal currentValue = mLayoutFileSettings.AccurateSetPrint3Height;
                if ( currentValue != value ) {
                    mLayoutFileSettings.AccurateSetPrint3Height = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 4枚目相当ラベル高
        /// </summary>
        public decimal SetPrint4Height {
            get {
                return mLayoutFileSettings.AccurateSetPrint4Height;
            }
            set {
                decimal currentValue = mLayoutFileSettings.AccurateSetPrint4Height;
                if ( currentValue != value ) {
                    mLayoutFileSettings.AccurateSetPrint4Height = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 可変長セット印字かつ先頭・最終ラベル印字でも用紙高が変動しないよう共通の計算に利用する用紙高目別。
        /// 計算時用
        /// </summary>
        public decimal MaxHeightForSetPrintHeadTailVariableLabel {
            get {
                // Finds the largest height any printed piece can have, so the canvas keeps one
                // size across pieces. It starts from SheetHeight, rises to set-print heights 2 to
                // SetPrintCount when set print is on, then to the head and tail heights if those
                // labels are on. Example: SheetHeight 30, SetPrintCount 3 with heights 40 and 35,
                // and head label 45 gives 45.
                decimal result = SheetHeight;
                if ( IsSetPrint ) {
                    // Counts above 4 add nothing beyond piece 4, since only cases 2, 3 and 4
                    // exist. A count of 1 or less skips the loop.
                    for ( int setPrint = 2; setPrint <= SetPrintCount; ++setPrint ) {
                        switch ( setPrint ) {
                            case 2:
                                if ( result < SetPrint2Height )
                                    result = SetPrint2Height;
                                break;
                            case 3:
                                if ( result < SetPrint3Height )
                                    result = SetPrint3Height;
                                break;
                            case 4:
                                if ( result < SetPrint4Height )
                                    result = SetPrint4Height;
                                break;
                        }
                    }
                }
                if ( IsHeadLabel && result < HeadLabelHeight ) {
                    result = HeadLabelHeight;
                }
                if ( IsTailLabel && result < TailLabelHeight ) {
                    result = TailLabelHeight;
                }
                return result;
            }
        }

        #region 可変長中間識別マーク
        /// <summary>
        /// 込み合った中間識別マーク分割数取得
        /// </summary>
        public int SectionCount {
            get {
                // 0 for every sheet type except the three IntermediateImark types, which give 2, 3
                // or 4 sections.
                int result = 0;
                switch ( SheetType ) {
                    case SheetTypes.IntermediateImarkDivided2: result = 2; break;
                    case SheetTypes.IntermediateImarkDivided3: result = 3; break;
                    case SheetTypes.IntermediateImarkDivided4: result = 4; break;
                }
                return result;
            }
        }

        /// <summary>
        /// 可変長中間識別マーク分割区間１用紙高
        /// </summary>
        public decimal Section1Height {
            get {
                // The section heights are used by GetSectionAvailableRectangleDot and
                // CalculateCommandLocation to place each section below the earlier ones.
                return mLayoutFileSettings.AccurateSection1Height;
            }
            set {
                decimal currentValue = mLayoutFileSettings.AccurateSection1Height;
                if ( currentValue != value ) {
                    mLayoutFileSettings.AccurateSection1Height = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 可変長中間識別マーク分割区間２用紙高
        /// </summary>
        public decimal Section2Height {
            get {
                return mLayoutFileSettings.AccurateSection2Height;
            }
            set {
                decimal currentValue = mLayoutFileSettings.AccurateSection2Height;
                if ( currentValue != value ) {
                    mLayoutFileSettings.AccurateSection2Height = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 可変長中間識別マーク分割区間３用紙高
        /// </summary>
        public decimal Section3Height {
            get {
                return mLayoutFileSettings.AccurateSection3Height;
            }
            set {
                decimal currentValue = mLayoutFileSettings.AccurateSection3Height;
                if ( currentValue != value ) {
                    mLayoutFileSettings.AccurateSection3Height = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 可変長中間識別マーク分割区間４用紙高
        /// </summary>
        public decimal Section4Height {
            get {
                return mLayoutFileSettings.AccurateSection4Height;
            }
            set {
                decimal currentValue = mLayoutFileSettings.AccurateSection4Height;
                if ( currentValue != value ) {
                    mLayoutFileSettings.AccurateSection4Height = value;
                    mIsChanged = true;
                }
            }
        }
        #endregion // 可変長中間識別マーク

        /// <summary>
        /// 用紙印字可能領域ドット単位
        /// </summary>
        public Rectangle SheetAvailableRectangleDot {
            get {
                // Builds the printable rectangle on the sheet in dots from the domain edges. Left
                // and top are clamped to at least 0 and shifted by one dot; right and bottom are
                // capped at the sheet size. Example: a 400-dot-wide sheet with DomainLeft
                // converting to -8 and DomainRight to 410 gives left 1 and right 400, a width of
                // 399.
                PrinterInfo printerInfo = PrinterInfo;
                PrinterBasicInfo printerBasicInfo = printerInfo.BasicInfo;
                int width = Math.Max( printerBasicInfo.MmToDot( (float)mLayoutFileSettings.AccurateSheetWidth ), 1 );
                int height = Math.Max( printerBasicInfo.MmToDot( (float)mLayoutFileSettings.AccurateSheetHeight ), 1 );
                int left = printerBasicInfo.MmToDot( (float)DomainLeft );
                left = Math.Max( 0, left ) + 1;
                int right = printerBasicInfo.MmToDot( (float)DomainRight );
                right = Math.Min( width, right );
                int top = printerBasicInfo.MmToDot( (float)DomainTop );
                top = Math.Max( 0, top ) + 1;
                int bottom = printerBasicInfo.MmToDot( (float)DomainBottom );
                bottom = Math.Min( height, bottom );
                // Width and height are not clamped, so they come out zero or negative when the
                // domain lies outside the sheet.
                Rectangle result = new Rectangle( left, top, right - left, bottom - top );
                return result;
            }
        }

        /// <summary>
        /// 選択した用紙サイズ単位での用紙印字可能領域取得
        /// </summary>
        /// <param name="headLabel"></param>
        /// <param name="tailLabel"></param>
        /// <param name="setPrintCount"></param>
        /// <returns></returns>
        public Rectangle SelectSheetAvailableRectangleDot( bool headLabel, bool tailLabel, int setPrintCount ) {

            // 含まないとlaylaと位置が合わない
            Rectangle result = SheetAvailableRectangleDot;

            SelectSheetHeightDot( headLabel, tailLabel, setPrintCount );

            PrinterInfo printerInfo = PrinterInfo;
            PrinterBasicInfo printerBasicInfo = printerInfo.BasicInfo;
            PrinterAreaInfo printerAreaInfo = printerInfo.AreaInfo;
            decimal height = this.SheetHeight;
            // With variable-size sheets, the height for the chosen piece replaces SheetHeight. For
            // backward non-separator printing the invalid height is also taken off, never going
            // below 0.
            if ( IsEnabledVariableLabel ) {
                height = SelectSheetHeight( headLabel, tailLabel, setPrintCount );
                if ( PrintDirection == PrintDirections.Backward && NonSeparatorLabel && printerAreaInfo != null ) {
                    height = Math.Max( height - printerAreaInfo.InvalidHeight, 0 );
                }
                height = Math.Max( height, 0 );
            }
            int heightDot = printerBasicInfo.MmToDot( (float)height );
            int top = printerBasicInfo.MmToDot( (float)DomainTop );
            top = Math.Max( 0, top ) + 1;
            // Only the height is replaced, measured from the same top edge as
            // SheetAvailableRectangleDot; left, top and width stay as computed there. Example: a
            // piece height of 320 dots and a top of 1 give a height of 319.
            result.Height = heightDot - top;
            return result;
        }

        /// <summary>
        /// 選択した用紙サイズ単位での用紙高さ（ドット単位）取得
        /// </summary>
        /// <param name="headLabel"></param>
        /// <param name="tailLabel"></param>
        /// <param name="setPrintCount"></param>
        /// <returns></returns>
        public int SelectSheetHeightDot( bool headLabel
                                       , bool tailLabel
                                       , int setPrintCount
                                       ) {
            // 影響避けるためローカル用変数使用
            PrinterInfo printerInfo = PrinterInfo;
            PrinterBasicInfo printerBasicInfo = printerInfo.BasicInfo;
            // Dot height of one piece, clamped to at least 1 dot. The piece is chosen as in
            // SelectSheetHeight.
            int sheetHeightDot = Math.Max( printerBasicInfo.MmToDot( (float)SelectSheetHeight( headLabel, tailLabel, setPrintCount ) ), 1 );
            return sheetHeightDot;
        }
        #endregion

        #region 計算関連

        /// <summary>
        /// 総数量分の長さを用紙長さ単位系で取得
        /// </summary>
        /// <param name="isHeadLabel"></param>
        /// <param name="isTailLabel"></param>
        /// <param name="setPrintCount"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public int TotalHeightDotForSelectSheet( Boolean isHeadLabel
                                               , Boolean isTailLabel
                                               , int setPrintCount
                                               , LayoutItem.EditMode mode
                                               ) {
            // 合計用紙高取得
            // ローカル用に保持を行う。コントロール側はセットプリント切り替えの状態保持しているため
            PrinterInfo printerInfo = PrinterInfo;
            PrinterBasicInfo printerBasicInfo = printerInfo.BasicInfo;
            // Only the two preview modes compute a length; every other mode returns 0. A resolved
            // printer is required.
            int totalHeightDot = 0;
            if ( mode == LayoutItem.EditMode.Preview || mode == LayoutItem.EditMode.DumpPreview ) {

                // 可変長か否かで使用する数量判定の影響を受ける項目が異なる
                if ( IsEnabledVariableLabel ) {
                    //--------------------
                    // 用紙高さ可変
                    //--------------------

                    int heightAll = 0;

                    // 可変長中は先出し・後出しになるので問答無用で出力しない
                    if ( isHeadLabel || ( isTailLabel && mode != LayoutItem.EditMode.DumpPreview ) ) {
                        // A head piece, or a tail piece outside dump preview, gets 0 in both
                        // branches.
                        return totalHeightDot;
                    }

                    // ダンプ印刷で先出し・後出しは5枚目となるため
                    // セットプリントしない場合１枚、する場合する場合の枚数
                    int totalPrintSheets = 0;
                    // Piece count: a tail piece counts a whole set, which is SetPrintCount, or 1
                    // without set print. Otherwise set print counts the pieces before
                    // setPrintCount, so piece 3 counts 2. Without set print and without a tail the
                    // count stays 0 and the total is 0.
                    if ( isTailLabel ) {
                        totalPrintSheets = IsSetPrint ? SetPrintCount : 1;
                    } else if ( IsSetPrint ) {
                        totalPrintSheets = setPrintCount - 1;
                    }

                    // 先出し
                    if ( IsHeadLabel && mode == LayoutItem.EditMode.DumpPreview ) {
                        // In dump preview the head label comes before the set, so its height is
                        // added first.
                        heightAll = SelectSheetHeightDot( true, false, 1 );
                    }

                    // 中間の計算
                    switch ( totalPrintSheets ) {
                        // Adds pieces 1 to totalPrintSheets, each with its own height. Counts
                        // outside 1 to 4 add nothing.
                        case 1:
                            heightAll += SelectSheetHeightDot( false, false, 1 );
                            break;
                        case 2:
                            heightAll += SelectSheetHeightDot( false, false, 1 );
                            heightAll += SelectSheetHeightDot( false, false, 2 );
                            break;
                        case 3:
                            heightAll += SelectSheetHeightDot( false, false, 1 );
                            heightAll += SelectSheetHeightDot( false, false, 2 );
                            heightAll += SelectSheetHeightDot( false, false, 3 );
                            break;
                        case 4:
                            heightAll += SelectSheetHeightDot( false, false, 1 );
                            heightAll += SelectSheetHeightDot( false, false, 2 );
                            heightAll += SelectSheetHeightDot( false, false, 3 );
                            heightAll += SelectSheetHeightDot( false, false, 4 );
                            break;
                    }

                    // センサ判定処理
                    if ( heightAll != 0 ) {
                        // The head piece also contributes one gap plus margin. Example: heights
                        // 240 and 200 dots, head 100, gap 16 and margin 8 give 540 + 24 × 3 = 612.
                        if ( IsHeadLabel && mode == LayoutItem.EditMode.DumpPreview ) {
                            totalPrintSheets++;
                        }
                        totalHeightDot = heightAll + ( LabelGapVDot + LabelMarginVDot ) * totalPrintSheets;
                    }

                } else {
                    //--------------------
                    // 用紙高さ不可変
                    //--------------------

                    // 不可変長中は先出し・後出しになるので問答無用で出力しない
                    int totalSheets = 0;
                    if ( isHeadLabel || ( isTailLabel && mode != LayoutItem.EditMode.DumpPreview ) ) {
                        return totalHeightDot;
                    }

                    // 先出しラベル出力可能最小数量（印字条件で動作）
                    if ( IsHeadLabel && mode == LayoutItem.EditMode.DumpPreview ) {
                        // In dump preview the head label counts as one extra piece.
                        totalSheets++;
                    }
                    if ( isTailLabel ) {
                        totalSheets += ( IsSetPrint ? SetPrintCount : 1 );
                    } else if ( IsSetPrint ) {
                        totalSheets += ( setPrintCount - 1 );
                    }

                    // In the fixed-height branch each piece is SheetHeightDot plus the vertical
                    // gap. Example: a 240-dot sheet, a 16-dot gap, dump preview with a head label
                    // and piece 3 of a set give 3 pieces and 768 dots.
                    totalHeightDot = (SheetHeightDot + LabelGapVDot) * totalSheets;
                }
            }
            return totalHeightDot;
        }

        /// <summary>
        /// 選択した用紙サイズ情報を取得
        /// </summary>
        /// <param name="headLabel"></param>
        /// <param name="tailLabel"></param>
        /// <param name="setPrintCount"></param>
        /// <returns></returns>
        public decimal SelectSheetHeight( bool headLabel
                                        , bool tailLabel
                                        , int setPrintCount
                                        ) {
            // 影響避けるためローカル用変数使用
            PrinterInfo printerInfo = PrinterInfo;
            // PrinterInfo.BasicInfo is read without a null check, so a resolved printer is
            // required even though the result only uses stored heights.
            PrinterBasicInfo printerBasicInfo = printerInfo.BasicInfo;
            // Without variable-size sheets every piece has the sheet height. Otherwise head wins
            // over tail, and a set-print piece number selects its own height; numbers outside 1 to
            // 4, or no set print, keep the sheet height. Example: variable sheets with set print
            // on and setPrintCount 3 give AccurateSetPrint3Height.
            decimal sheetHeight = mLayoutFileSettings.AccurateSheetHeight;
            if ( IsEnabledVariableLabel ) {
                if ( headLabel ) {
                    sheetHeight = mLayoutFileSettings.AccurateHeadLabelHeight;
                } else if ( tailLabel ) {
                    sheetHeight = mLayoutFileSettings.AccurateTailLabelHeight;
                } else if ( IsSetPrint ) {
                    switch ( setPrintCount ) {
                        case 1:
                            sheetHeight = mLayoutFileSettings.AccurateSheetHeight;
                            break;
                        case 2:
                            sheetHeight = mLayoutFileSettings.AccurateSetPrint2Height;
                            break;
                        case 3:
                            sheetHeight = mLayoutFileSettings.AccurateSetPrint3Height;
                            break;
                        case 4:
                            sheetHeight = mLayoutFileSettings.AccurateSetPrint4Height;
                            break;
                    }
                }
            }
            return sheetHeight;
        }
        #endregion

        #region 用紙設定プロパティ
        #region LabelSetting
        /// <summary>
        /// ノンセパ印字位置指定フラグ
        /// </summary>
        public bool NonSeparatorLabel {
            get{
                // Returns the stored flag only when the current sheet and printer allow
                // non-separator printing, so a flag left on from another sheet type reads false.
                return IsEnabledNonSeparatorLabel
                     ? mLayoutFileSettings.NonSeparatorLabel
                     : false;
            }
            set {
                // The setter compares the raw stored flag, not the effective one. It parks or
                // restores the gaps on every raw change, even when the sheet type makes the flag
                // ineffective.
                if ( mLayoutFileSettings.NonSeparatorLabel != value ) {
                    mLayoutFileSettings.NonSeparatorLabel = value;

                    // ラベル間ギャップ指定有効、ラベル間ギャップ・余白指定無効
                    if ( value ) {
                        // 入力用変数へ退避し0で更新
                        mLayoutFileSettings.LabelGapVInput = mLayoutFileSettings.LabelGapV;
                        mLayoutFileSettings.LabelGapLInput = mLayoutFileSettings.LabelGapL;
                        mLayoutFileSettings.LabelGapRInput = mLayoutFileSettings.LabelGapR;

                        mLayoutFileSettings.LabelGapV = 0;
                        mLayoutFileSettings.LabelGapL = 0;
                        mLayoutFileSettings.LabelGapR = 0;
                    } else {
                        // 入力用変数から値を復帰
                        mLayoutFileSettings.LabelGapV = mLayoutFileSettings.LabelGapVInput;
                        mLayoutFileSettings.LabelGapL = mLayoutFileSettings.LabelGapLInput;
                        mLayoutFileSettings.LabelGapR = mLayoutFileSettings.LabelGapRInput;
                    }
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// ノンセパ印字位置指定フラグ有効設定
        /// </summary>
        public bool IsEnabledNonSeparatorLabel {
            get{
                // Printer support is needed first. Then ImarkLabel qualifies unless its subtype is
                // BarlabeFixed, the three non-sensor types always qualify, and every other type,
                // GapLabel included, does not.
                if ( PrinterInfo != null && PrinterInfo.SheetInfo.IsAvailableNonSeparatorLabel ) {
                    switch ( SheetType ) {
                        case SheetTypes.ImarkLabel:
                            return LabelSubType != LabelSubTypes.BarlabeFixed;
                        case SheetTypes.NotSensorSize:
                        case SheetTypes.NotSensorPos:
                        case SheetTypes.VariableSizeNotSensorSize:
                            return true;
                        default:
                            return false;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// ラベル間ギャップ縦（ドット入力）
        /// <para>データ領域を使用</para>
        /// </summary>
        public decimal LabelGapV {
            get{
                // フラグに関係なくダンプ印刷時に使用するため、フラグを除外してここで有効化判定
                return IsEnabledLabelGap
                     ? mLayoutFileSettings.LabelGapV
                     : 0;
            }
            // The setter writes the raw gap even while gaps are disabled; the value becomes
            // visible again once IsEnabledLabelGap turns true.
            set {
                decimal currentValue = mLayoutFileSettings.LabelGapV;
                if ( currentValue != value ) {
                    mLayoutFileSettings.LabelGapV = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// ラベル間ギャップ縦（ドット単位）
        /// </summary>
        public int LabelGapVDot {
            // Converted through MmToDot from the raw stored value and clamped to at least 0 dots,
            // so a negative gap adds nothing to the height totals.
            get{
                return IsEnabledLabelGap
                     ? Math.Max( PrinterInfo.BasicInfo.MmToDot( (float)mLayoutFileSettings.LabelGapV ), 0 )
                     : 0;
            }
        }

        /// <summary>
        /// ラベル間ギャップ左（ドット入力）
        /// <para>データ領域を使用</para>
        /// </summary>
        public decimal LabelGapL {
            get {
                return IsEnabledLabelGap
                     ? mLayoutFileSettings.LabelGapL
                     : 0;
            }
            set {
                decimal currentValue = mLayoutFileSettings.LabelGapL;
                if ( currentValue != value ) {
                    mLayoutFileSettings.LabelGapL = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// ラベル間ギャップ左（ドット単位）
        /// </summary>
        public int LabelGapLDot {
            // Same enable rule and zero clamp as LabelGapVDot.
            get{
                return IsEnabledLabelGap
                     ? Math.Max( PrinterInfo.BasicInfo.MmToDot( (float)mLayoutFileSettings.LabelGapL ), 0 )
                     : 0;
            }
        }

        /// <summary>
        /// ラベル間ギャップ右（ドット入力）
        /// <para>データ領域を使用</para>
        /// </summary>
        public decimal LabelGapR {
            get {
                return IsEnabledLabelGap
                     ? mLayoutFileSettings.LabelGapR
                     : 0;
            }
            set {
                decimal currentValue = mLayoutFileSettings.LabelGapR;
                if ( currentValue != value ) {
                    mLayoutFileSettings.LabelGapR = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// ラベル間ギャップ右（ドット単位）
        /// </summary>
        public int LabelGapRDot {
            get {
                return IsEnabledLabelGap
                     ? Math.Max( PrinterInfo.BasicInfo.MmToDot( (float)mLayoutFileSettings.LabelGapR ), 0 )
                     : 0;
            }
        }

        /// <summary>
        /// ラベル間ギャップ利用可能フラグ
        /// </summary>
        public bool IsEnabledLabelGap {
            get {
                // Gaps apply only to label sheets that are not in non-separator mode. In every
                // other case all gap properties read 0, which also removes them from the domain,
                // limit and size calculations.
                return IsLabel && !NonSeparatorLabel;
            }
        }

        /// <summary>
        /// ラベル余白縦（ドット入力）
        /// <para>データ領域を使用</para>
        /// </summary>
        public decimal LabelMarginV {
            get {
                // Margins follow a different rule from gaps: they apply only while variable-size
                // sheets are enabled.
                return IsEnabledLabelMargin
                     ? mLayoutFileSettings.LabelMarginV
                     : 0;
            }
            set {
                decimal currentValue = mLayoutFileSettings.LabelMarginV;
                if ( currentValue != value ) {
                    mLayoutFileSettings.LabelMarginV = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// ラベル余白縦（ドット単位）
        /// </summary>
        public int LabelMarginVDot {
            get {
                return IsEnabledLabelMargin
                     ? Math.Max( PrinterInfo.BasicInfo.MmToDot( (float)mLayoutFileSettings.LabelMarginV ), 0 )
                     : 0;
            }
        }

        /// <summary>
        /// ラベル余白縦利用可能フラグ
        /// </summary>
        public bool IsEnabledLabelMargin {
            get { return IsEnabledVariableLabel; }
        }
        #endregion LabelSetting

        #region VariableSheetFlg
        /// <summary>
        /// このプロパティが使用可能フラグ
        /// </summary>
        public bool IsEnabledVariableLabel {
            get {
                bool isEnabled = false;
                // Requires a resolved input device, since ExtendedCommandInfo is read without a
                // null check. Either variable-size capability opens the check. Journals then
                // qualify only as VariableSizeJournalFeedBySize, and non-journals only in
                // non-separator mode with VariableSizeNotSensorSize.
                if ( InputDeviceInfo.ExtendedCommandInfo.IsELabeAvailableVariableSizeSheet
                  || InputDeviceInfo.ExtendedCommandInfo.IsAvailableVariableSizeSheet
                   ) {
                    if ( IsJournalPaper ) {
                        isEnabled = SheetType == SheetTypes.VariableSizeJournalFeedBySize;
                    } else if ( NonSeparatorLabel ) {
                        isEnabled = SheetType == SheetTypes.VariableSizeNotSensorSize;
                    }
                }
                return isEnabled;
            }
        }
        #endregion VariableSheetFlg

        #region Offset
        /// <summary>
        /// オフセット横
        /// </summary>
        public decimal OffsetX {
            // Both offsets are converted through MmToDot and added to every command location
            // before the direction and base-point adjustments.
            get { return mLayoutFileSettings.OffsetX; }
            set {
                decimal currentValue = mLayoutFileSettings.OffsetX;
                if ( currentValue != value ) {
                    mLayoutFileSettings.OffsetX = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// オフセット縦
        /// </summary>
        public decimal OffsetY {
            get { return mLayoutFileSettings.OffsetY; }
            set {
                decimal currentValue = mLayoutFileSettings.OffsetY;
                if ( currentValue != value ) {
                    mLayoutFileSettings.OffsetY = value;
                    mIsChanged = true;
                }
            }
        }
        #endregion // Offset

        #region System
        /// <summary>
        /// 印字方向
        /// </summary>
        [TypeConverter( typeof( PrintDirectionsConverter ) )]
        public PrintDirections PrintDirection {
            get {
                // The three types listed in IsEnabledPrintDirection always print forward, whatever
                // direction is stored.
                return IsEnabledPrintDirection
                     ? mLayoutFileSettings.PrintDirection
                     : PrintDirections.Forward;
            }
            set {
                PrintDirections currentValue = mLayoutFileSettings.PrintDirection;
                if ( currentValue != value ) {
                    mLayoutFileSettings.PrintDirection = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 印字方向 有効フラグ
        /// </summary>
        public bool IsEnabledPrintDirection {
            get {
                // Every backward-specific branch in the domain and coordinate methods is reached
                // only when this returns true.
                switch(this.SheetType)
                {
                    case SheetTypes.JournalVariableSize:                // ジャーナル用紙（用紙サイズ変更なし）
                    case SheetTypes.IntermediateImarkDivided2:          // 込み合った中間識別マーク用紙Ⅱ（センサ仕様）
                    case SheetTypes.IntermediateImarkDivided3:          // 込み合った中間識別マーク用紙Ⅲ（センサ仕様）
                    case SheetTypes.IntermediateImarkDivided4:          // 込み合った中間識別マーク用紙Ⅳ（センサ仕様）
                        return false;
                    default:                                            // 可変長ジャーナル用紙（基本動作としてサイズ追従する。）（給紙動作）、ジャーナル用紙（オート定義）、ジャーナル用紙（郵便局用）、ラベル用紙（識別マーク動作）、ラベル用紙（ギャップ動作）、ラベル用紙（プチラバン） 
                        return true;
                }
            }
        }

        /// <summary>
        /// 濃度指定フラグ
        /// </summary>
        public bool IsDepthEnabled {
            get {
                return IsEnabledDepthEnabled
                     ? mLayoutFileSettings.IsDepthEnabled
                     : false;
            }
            set {
                bool currentValue = mLayoutFileSettings.IsDepthEnabled;
                if ( currentValue != value ) {
                    mLayoutFileSettings.IsDepthEnabled = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 濃度指定Enabledフラグ
        /// </summary>
        public bool IsEnabledDepthEnabled {
            get {
                // Enabled when the printer offers at least one depth step and the sheet is not
                // JournalVariableSize. No printer counts as zero steps.
                int  depthCount = PrinterInfo == null ? 0 : PrinterInfo.OperationInfo.Depths.Count;
                bool enabled  = depthCount > 0 && SheetType != SheetTypes.JournalVariableSize;
                return enabled;
            }
        }

        /// <summary>
        /// 濃度
        /// </summary>
        public int Depth {
            get {
                // Depth is an index into the printer's depth list; ChangePrinter maps it by value
                // through IndexOf.
                return mLayoutFileSettings.Depth;
            }
            set {
                int currentValue = mLayoutFileSettings.Depth;
                if ( currentValue != value ) {
                    mLayoutFileSettings.Depth = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 速度指定フラグ
        /// </summary>
        public bool IsSpeedEnabled {
            get {
                return IsEnabledSpeedEnabled
                     ? mLayoutFileSettings.IsSpeedEnabled
                     : false;
            }
            set {
                bool currentValue = mLayoutFileSettings.IsSpeedEnabled;
                if ( currentValue != value ) {
                    mLayoutFileSettings.IsSpeedEnabled = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 速度指定Enabledフラグ
        /// </summary>
        public bool IsEnabledSpeedEnabled {
            get {
                // Same rule as depth, applied to the speed list.
                int  speedCount = PrinterInfo == null ? 0 : PrinterInfo.OperationInfo.Speeds.Count;
                bool enabled  = speedCount > 0 && SheetType != SheetTypes.JournalVariableSize;
                return enabled;
            }
        }

        /// <summary>
        /// 速度
        /// </summary>
        public int Speed {
            get {
                // Speed is likewise an index into the printer's speed list.
                return mLayoutFileSettings.Speed;
            }
            set {
                int currentValue = mLayoutFileSettings.Speed;
                if ( currentValue != value ) {
                    mLayoutFileSettings.Speed = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// セットプリント
        /// </summary>
        public bool IsSetPrint {
            get {
                return IsEnabledSetPrint
                     ? mLayoutFileSettings.SetPrint
                     : false;
            }
            set {
                bool currentValue = mLayoutFileSettings.SetPrint;
                if ( currentValue != value ) {
                    mLayoutFileSettings.SetPrint = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// セットプリントEnabledフラグ
        /// </summary>
        public bool IsEnabledSetPrint {
            get {
                // Both the input device format and the printer must allow set print. With no input
                // device the result is false; with no printer the input device alone decides.
                bool enabled = false;
                PrinterInfo printerInfo = PrinterInfo;
                if ( InputDeviceInfo != null ) {
                    enabled = InputDeviceInfo.FormatInfo.EnabledSetPrint;
                }
                if ( printerInfo != null ) {
                    enabled &= printerInfo.BasicInfo.EnableSetPrint;
                }
                return enabled;
            }
        }

        /// <summary>
        /// セット枚数
        /// </summary>
        public int SetPrintCount {
            get {
                // The stored count is returned even when set print is disabled, so the height and
                // count calculations in this class gate it with IsSetPrint.
                return mLayoutFileSettings.SetPrintCount;
            }
            set {
                int currentValue = mLayoutFileSettings.SetPrintCount;
                if ( currentValue != value ) {
                    mLayoutFileSettings.SetPrintCount = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 先頭ラベル
        /// </summary>
        public bool IsHeadLabel {
            get {
                return IsEnableHeadAndTailLabel
                     ? mLayoutFileSettings.HeadLabel
                     : false;
            }
            set {
                bool currentValue = mLayoutFileSettings.HeadLabel;
                if ( currentValue != value ) {
                    mLayoutFileSettings.HeadLabel = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 最終ラベル
        /// </summary>
        public bool IsTailLabel {
            get {
                return IsEnableHeadAndTailLabel
                     ? mLayoutFileSettings.TailLabel
                     : false;
            }
            set {
                bool currentValue = mLayoutFileSettings.TailLabel;
                if ( currentValue != value ) {
                    mLayoutFileSettings.TailLabel = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 先頭・最終ラベルEnabledフラグ
        /// </summary>
        public bool IsEnableHeadAndTailLabel {
            get {
                bool enabled = false;
                // Same two-sided rule as IsEnabledSetPrint, applied to head and tail labels.
                PrinterInfo printerInfo = PrinterInfo;
                if ( InputDeviceInfo != null ) {
                    enabled = InputDeviceInfo.FormatInfo.EnableHeedAndTailLabel;
                }
                if ( printerInfo != null ) {
                    enabled &= printerInfo.BasicInfo.EnableHeadAndTailLabel;
                }
                return enabled;
            }
        }

        /// <summary>
        /// ソーティング印字動作
        /// </summary>
        public bool IsSortingMark {
            // Stored flag only; ChangePrinter clears it when the new printer lacks sort marks.
            get {
                return mLayoutFileSettings.IsSortingMark;
            }
            set {
               bool currentValue = mLayoutFileSettings.IsSortingMark;
                if ( currentValue != value ) {
                    mLayoutFileSettings.IsSortingMark = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// カットモード
        /// </summary>
        [TypeConverter( typeof( CutterActionsConverter ) )]
        public CutterActions CutterAction {
            get {
                CutterActions result;
                // Disabled cutting reads as NoCut. The two set-based cut modes also fall back to
                // NoCut when set print is not enabled, and the stored value is left as it is.
                if ( IsEnabledCutterAction ) {
                    result = mLayoutFileSettings.CutterAction;
                } else {
                    result = CutterActions.NoCut;
                }

                // セットプリント（レール送り）場合は強制的にNo cutへ
                if ( result == CutterActions.EachSetCut && !IsEnabledSetPrint ) {
                    result = CutterActions.NoCut;
                }
                if ( result == CutterActions.SpecificationSetCut && !IsEnabledSetPrint ) {
                    result = CutterActions.NoCut;
                }
                return result;
            }
            set {
                CutterActions currentValue = mLayoutFileSettings.CutterAction;
                if ( currentValue != value ) {
                    mLayoutFileSettings.CutterAction = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// カットモードEnabledフラグ
        /// </summary>
        public bool IsEnabledCutterAction {
            get {
                PrinterOperationInfo operationInfo = PrinterInfo == null ? null : PrinterInfo.OperationInfo;
                // Needs printer sheet-cut support, and the three listed sheet types never allow
                // cutting.
                bool enabled = operationInfo == null
                             ? false
                             : operationInfo.IsAvailableSheetCut;
                switch ( SheetType ) {
                    case SheetTypes.SingleThreadTag:          // ハギレタグ用紙
                    case SheetTypes.SingleTag:                // 切り込み片面タグ用紙
                    case SheetTypes.JournalVariableSize:      // ジャーナル用紙（自動給紙用）
                        enabled = false;
                        break;
                }
                return enabled;
            }
        }

        /// <summary>
        /// 制御命令指定印字枚数
        /// </summary>
        public int CutSheets {
            // ChangePrinter caps this at the printer's SheetCutMax, treating a maximum of 0 or
            // less as 1.
            get{
                return mLayoutFileSettings.CutSheets;
            }
            set {
                int currentValue = mLayoutFileSettings.CutSheets;
                if ( currentValue != value ) {
                    mLayoutFileSettings.CutSheets = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 吐き出し切取フラグ
        /// </summary>
        public bool IsEnabledCutSheet {
            get {
                // True for the two instruction-based cut modes, read through the effective
                // CutterAction.
                return CutterAction == CutterActions.SpecificationCut
                    || CutterAction == CutterActions.SpecificationSetCut;
            }
        }

        /// <summary>
        /// 自動吐き出し切り取り
        /// </summary>
        public bool EjectionCut {
            get {
                // Starts from the stored flag. It is cleared when there is no printer or for the
                // three no-cut sheet types, and forced on when the printer ejects automatically
                // during a cutting mode. Those three sheet types also make CutterAction read
                // NoCut, so the forcing never undoes their clearing.
                bool result = mLayoutFileSettings.EjectionCut;
                PrinterOperationInfo operationInfo = PrinterInfo == null ? null : PrinterInfo.OperationInfo;
                if ( operationInfo == null ) {
                    result = false;
                } else {
                    switch ( SheetType ) {
                        case SheetTypes.SingleThreadTag:          // ハギレタグ用紙
                        case SheetTypes.SingleTag:                // 切り込み片面タグ用紙
                        case SheetTypes.JournalVariableSize:      // ジャーナル用紙（自動給紙用）
                            result = false;
                            break;
                    }
                    if ( operationInfo.AutoEjectionCut ) {
                        switch ( CutterAction ) {
                            case CutterActions.EachCut:                 // 印字毎にカット（印字長さ指定）EjectionCut
                            case CutterActions.EachSetCut:              // 印字毎にカット（セットプリント単位）EachSetCut
                            case CutterActions.SpecificationSetCut:     // 制御命令によるカット(セットプリント単位）SpecificationSetCut
                            case CutterActions.SpecificationCut:        // 制御命令によるカット(制御命令位置) SpecificationCut
                                result = true;
                                break;
                        }
                    }
                }
                return result;
            }
            set {
                bool currentValue = mLayoutFileSettings.EjectionCut;
                if ( currentValue != value ) {
                    mLayoutFileSettings.EjectionCut = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 自動吐き出し切りとり Enabledフラグ
        /// </summary>
        public bool IsEnabledEjectionCut {
            get {
                bool enabled = false;
                PrinterOperationInfo operationInfo = PrinterInfo == null ? null : PrinterInfo.OperationInfo;
                if ( operationInfo == null ) {
                    enabled = false;
                } else {
                    enabled = true;
                    if ( enabled ) {
                        switch ( SheetType ) {
                            case SheetTypes.SingleThreadTag:          // ハギレタグ用紙
                            case SheetTypes.SingleTag:                // 切り込み片面タグ用紙
                            case SheetTypes.JournalVariableSize:      // ジャーナル用紙（自動給紙用）
                                enabled = false;
                                break;
                        }
                    }
                    // Needs printer ejection-cut support. While the printer ejects automatically
                    // in one of the four cutting modes the option is disabled, and EjectionCut
                    // already reads true in that case.
                    if ( enabled && !operationInfo.IsAvailableEjectionCut ) {
                        enabled = false;
                    }
                    if ( enabled && operationInfo.AutoEjectionCut ) {
                        switch ( CutterAction ) {
                            case CutterActions.EachCut:                 // 印字毎にカット（印字長さ指定）EjectionCut
                            case CutterActions.EachSetCut:              // 印字毎にカット（セットプリント単位）EachSetCut
                            case CutterActions.SpecificationSetCut:     // 制御命令によるカット(セットプリント単位）SpecificationSetCut
                            case CutterActions.SpecificationCut:        // 制御命令によるカット(制御命令位置) SpecificationCut
                                enabled = false;
                                break;
                        }
                    }
                }
                return enabled;
            }
        }

        /// <summary>
        /// カット位置
        /// </summary>
        public decimal CutPosition {
            get {
                // ChangePrinter passes this value through MmToDot to clamp it against the
                // printer's dot limits, then stores it back through DotToMm.
                return mLayoutFileSettings.CutPosition;
            }
            set {
                decimal currentValue = mLayoutFileSettings.CutPosition;
                if ( currentValue != value ) {
                    mLayoutFileSettings.CutPosition = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// カット位置変更可能
        /// </summary>
        public bool IsEnabledCutPosition {
            get {
                PrinterInfo printerinFo = PrinterInfo;
                bool enabled;
                if ( printerinFo == null ) {
                    enabled = false;
                } else {
                    PrinterOperationInfo operationInfo = printerinFo.OperationInfo;
                    // Cut position limits come from the printer. Both limits zero means no
                    // adjustable position, and a minimum above the maximum is also treated as
                    // unavailable. Only the five hole, corner, mark and unspecified tag types then
                    // allow it.
                    int min = operationInfo.CutPositionMin;
                    int max = operationInfo.CutPositionMax;
                    enabled = true;
                    enabled = enabled && ( min != 0 || max != 0 );
                    enabled = enabled && ( min <= max );
                }
                if ( enabled ) {
                    switch ( SheetType ) {
                        case SheetTypes.CenterHoleTag:
                        case SheetTypes.SideHoleTag:
                        case SheetTypes.RAngleTag:
                        case SheetTypes.ImarkTag:
                        case SheetTypes.TagNotSpecified:
                            return true;

                        case SheetTypes.ImarkLabel:
                        case SheetTypes.GapLabel:
                        case SheetTypes.SingleThreadTag:
                        case SheetTypes.SingleTag:
                        case SheetTypes.JournalFeedBySize:
                        case SheetTypes.JournalVariableSize:
                        case SheetTypes.VariableSizeJournalFeedBySize:
                        case SheetTypes.JournalNotSpecified:
                        case SheetTypes.IntermediateImarkDivided2:
                        case SheetTypes.IntermediateImarkDivided3:
                        case SheetTypes.IntermediateImarkDivided4:
                        default:
                            return false;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// 印字回転
        /// </summary>
        [TypeConverter( typeof( SheetRotationTypesConverter ) )]
        public Files.SheetRotationTypes SheetRotation {
            get{
                return mLayoutFileSettings.SheetRotation;
            }
            set {
                SheetRotationTypes currentValue = mLayoutFileSettings.SheetRotation;
                if ( currentValue != value ) {
                    mLayoutFileSettings.SheetRotation = value;
                    mIsChanged = true;
                }
            }
        }
        #endregion // System

        #region Tax
        /// <summary>
        /// 端数処理
        /// </summary>
        [TypeConverter( typeof( RateTypesConverter ) )]
        public Files.RateTypes RateType {
            get{
                return mLayoutFileSettings.RateType;
            }
            set {
                RateTypes currentValue = mLayoutFileSettings.RateType;
                if ( currentValue != value ) {
                    mLayoutFileSettings.RateType = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 適用消費税率
        /// </summary>
        public decimal TaxRate {
            get {
                return mLayoutFileSettings.TaxRate;
            }
            set {
                decimal currentValue = mLayoutFileSettings.TaxRate;
                if ( currentValue != value ) {
                    mLayoutFileSettings.TaxRate = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 適用消費税率（２）
        /// </summary>
        public decimal TaxRate2 {
            get {
                return mLayoutFileSettings.TaxRate2;
            }
            set {
                decimal currentValue = mLayoutFileSettings.TaxRate2;
                if ( currentValue != value ) {
                    mLayoutFileSettings.TaxRate2 = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 適用割引積率
        /// </summary>
        public decimal DiscountRate {
            get {
                return mLayoutFileSettings.DiscountRate;
            }
            set {
                decimal currentValue = mLayoutFileSettings.DiscountRate;
                if ( currentValue != value ) {
                    mLayoutFileSettings.DiscountRate = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 適用消費税率(割引含む)
        /// </summary>
        public decimal TaxDiscountRate {
            get {
                // Tax returns TaxRate, Discount returns DiscountRate, and any other rate type
                // falls back to TaxRate.
                switch ( RateType ) {
                    case RateTypes.Tax:
                        return TaxRate;
                    case RateTypes.Discount:
                        return DiscountRate;
                }
                return TaxRate;
            }
        }

        /// <summary>
        /// プログラム設定の消費税率を使用する
        /// </summary>
        public bool IsReferenceCommonSettingsTaxRate {
            get {
                // A bool view of UsedRateType: true means Variable and false means Layout. Setting
                // it goes through UsedRateType, so the changed flag follows that setter.
                return UsedRateType == UsedRateTypes.Variable;
            }
            set {
                if ( IsReferenceCommonSettingsTaxRate != value ) {
                    UsedRateType = value
                                 ? UsedRateTypes.Variable
                                 : UsedRateTypes.Layout;
                }
            }
        }

        /// <summary>
        /// 利用消費税
        /// </summary>
        [TypeConverter( typeof( UsedRateTypesConverter ) )]
        public UsedRateTypes UsedRateType {
            get {
                return mLayoutFileSettings.UsedRateType;
            }
            set {
                UsedRateTypes currentValue = mLayoutFileSettings.UsedRateType;
                if ( currentValue != value ) {
                    mLayoutFileSettings.UsedRateType = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 複数消費税使用フラグ
        /// </summary>
        public bool IsMultipleTaxRate {
            get {
                return mLayoutFileSettings.IsMultipleTaxRate;
            }
            set {
                bool currentValue = mLayoutFileSettings.IsMultipleTaxRate;
                if ( currentValue != value ) {
                    mLayoutFileSettings.IsMultipleTaxRate = value;
                    mIsChanged = true;
                }
            }
        }
        #endregion // Tax

        #region Price
        /// <summary>
        /// 通貨記号
        /// </summary>
        public string CurrencySymbol {
            get {
                // An empty or null stored symbol falls back to the input device's default, so a
                // layout that never set one follows the device.
                String result = mLayoutFileSettings.CurrencySymbol;
                if ( string.IsNullOrEmpty( result ) ) {
                    InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
                    if ( inputDeviceInfo != null ) {
                        result = inputDeviceInfo.PriceItemInfo.DefaultCurrencySymbol;
                    }
                }
                return result;
            }
            set {
                // The raw field is written on any raw change, but the layout is flagged only when
                // the effective symbol changes. Example: stored empty, device default "$",
                // assigning "$" stores it without setting the changed flag.
                String currentCurrencySymbol = this.CurrencySymbol;
                String currentValue = mLayoutFileSettings.CurrencySymbol;
                if ( currentValue != value ) {
                    mLayoutFileSettings.CurrencySymbol = value;
                    if ( currentCurrencySymbol != value ) {
                        mIsChanged = true;
                    }
                }
            }
        }

        /// <summary>
        /// 小数点
        /// </summary>
        public string CurrencyDecimalSeparator {
            get {
                String result = mLayoutFileSettings.CurrencyDecimalSeparator;
                if ( string.IsNullOrEmpty( result ) ) {
                    InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
                    if ( inputDeviceInfo != null ) {
                        result = inputDeviceInfo.PriceItemInfo.DefaultDecimalSeparator;
                    }
                }
                return result;
            }
            set {
                // Same raw-versus-effective rule as CurrencySymbol.
                String currentValue = CurrencyDecimalSeparator;
                String layoutCurrentValue = mLayoutFileSettings.CurrencyDecimalSeparator;
                if ( layoutCurrentValue != value ) {
                    mLayoutFileSettings.CurrencyDecimalSeparator = value;
                    if ( currentValue != value ) {
                        mIsChanged = true;
                    }
                }
            }
        }

        /// <summary>
        /// ４桁毎の区切り文字
        /// </summary>
        public string CurrencyGroupSeparator {
            get {
                String result =  mLayoutFileSettings.CurrencyGroupSeparator;
                if ( string.IsNullOrEmpty( result ) ) {
                    InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
                    if ( inputDeviceInfo != null ) {
                        result = inputDeviceInfo.PriceItemInfo.DefaultGroupSeparator;
                    }
                }
                return result;
            }
            set {
                String currentValue = CurrencyGroupSeparator;
                String layoutCurrentValue = mLayoutFileSettings.CurrencyGroupSeparator;
                if ( layoutCurrentValue != value ) {
                    mLayoutFileSettings.CurrencyGroupSeparator = value;
                    if ( currentValue != value ) {
                        mIsChanged = true;
                    }
                }
            }
        }

        /// <summary>
        /// ゼロ価格印字
        /// </summary>
        public bool ZeroPricePrinting {
            get{
                return IsEnabledZeroPricePrinting
                     ? mLayoutFileSettings.ZeroPricePrinting
                     : false;
            }
            set {
                bool currentValue = mLayoutFileSettings.ZeroPricePrinting;
                if ( currentValue != value ) {
                    mLayoutFileSettings.ZeroPricePrinting = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// ゼロ価格印字Enabledフラグ
        /// </summary>
        public bool IsEnabledZeroPricePrinting {
            get {
                bool enabled;
                InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
                if ( inputDeviceInfo == null ) {
                    enabled = false;
                } else {
                    // Availability comes only from the input device's price item info; no device
                    // means disabled.
                    enabled = inputDeviceInfo.PriceItemInfo.IsAvailableZeroPricePrinting;
                }
                return enabled;
            }
        }

        /// <summary>
        /// フォント内蔵
        /// </summary>
        public bool FontEmbedding {
            get {
                return IsEnabledFontEmbedding
                     ? mLayoutFileSettings.FontEmbedding
                     : false;
            }
            set {
                bool currentValue = mLayoutFileSettings.FontEmbedding;
                if ( currentValue != value ) {
                    mLayoutFileSettings.FontEmbedding = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// フォント内蔵Enabledフラグ
        /// </summary>
        public bool IsEnabledFontEmbedding {
            get {
                bool enabled;
                InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
                if ( inputDeviceInfo == null ) {
                    enabled = false;
                } else {
                    // Embedding depends only on the input device's extended command support.
                    enabled = inputDeviceInfo.ExtendedCommandInfo.IsAvailableFontEmbedding;
                }
                return enabled;
            }
        }
        #endregion

        /// <summary>
        /// 印字枚数
        /// </summary>
        public int PrintPages {
            get{
                return mLayoutFileSettings.PrintPages;
            }
            set{
                int currentValue = mLayoutFileSettings.PrintPages;
                if ( currentValue != value ) {
                    mLayoutFileSettings.PrintPages = value;
                    mIsChanged = true;
                }
            }
        }

        #region Readonly
        /// <summary>
        /// タグ穴（中心タグ専用機能）
        /// </summary>
        public decimal HoleDiameter {
            // Set to 2 by both constructors; there is no setter.
            get { return mHoleDiameter; }
        }

        /// <summary>
        /// 名前で定義されている印字領域サイズの印字可能領域位置（左）取得
        // 印字可能幅の左（x方向）
        //---------------------
        // プリンタ別左右の起点について
        //---------------------
        // プリンタ／初機種印字起点
        //   HHG   左
        // NP6000  右
        //  KP100  左
        // KP1000  左
        //  KP610  右
        //  KP720  左
        //  KP330  左
        //---------------------
        // 印字起点のx位置算出について
        //---------------------
        // 00000
        // 725000
        // HHG   〜 72600  （725000dot + 左(左起点)：0 右(右起点)：1500 - 幅 (左起点)：725000 右(右起点)：725000 ) / 10 = 72600
        // 72490 〜 144590 （725000dot + 左(左起点)：0 右(右起点)：1500 - 幅 (左起点)：580900 右(右起点)：580900 ) / 10 = 72600
        // NP6000 〜 669600  669600dot + (左起点：600 右起点：900 - 左オフセット(右起点) 0 - 右オフセット判別 NP6000(右起点)：1900 その他：0)
        // NP6000 〜 679600  669600dot + (左起点：600 右起点：900 - 左オフセット(右起点) 1000 - 右オフセット判別 NP6000(右起点)：1900 その他：0)
        // KP100  〜 216600  2166000dot + (左起点：0    右起点：900 - 左オフセット(右起点) 0 - 右オフセット判別 NP6000(右起点)：1900 その他：0)
        // KP1000 〜 216600  2166000dot + (左起点：0    右起点：900 - 左オフセット(右起点) 0 - 右オフセット判別 NP6000(右起点)：1900 その他：0)
        // KP610  〜 57600   576000 + (左起点：0    右起点：900 - 左オフセット(右起点) 0 - 右オフセット判別 NP6000(右起点)：1900 その他： 0)
        // KP720  〜 120000  1200000 + (左起点：0    右起点：900 - 左オフセット(右起点) 0 - 右オフセット判別 NP6000(右起点)：1900 その他： 0)
        // KP330  〜 219600  2196000 + (左起点：0    右起点：900 - 左オフセット(右起点) 0 - 右オフセット判別 NP6000(右起点)：1900 その他： 0)
        /// </summary>
        public decimal DomainLeft {
            get {
                // The domain is the printer's printable band expressed in sheet coordinates. No
                // printer gives 0, as in DomainRight.
                PrinterInfo printerInfo = PrinterInfo;
                if ( printerInfo == null ) {
                    return 0;
                }
                PrinterAreaInfo printerAreaInfo = printerInfo.AreaInfo;

                // The flip flag changes both which base point applies and the invalid margins used
                // on each side.
                bool overflow = IsFlipInvalidAround;
                switch ( PrintDirection ) {
                    case PrintDirections.Forward:
                        switch ( printerInfo.BasicInfo.BasePoint( IsFlipInvalidAround ) ) {
                            case PrinterBasePointType.Right:          // 右起点
                                // Right base, forward: the band ends at the right invalid margin,
                                // so its left edge is sheet width plus right gap minus band width
                                // minus that margin. Example: width 50, right gap 1, band 48 and
                                // right margin 2 give 1.
                                return SheetWidth + LabelGapR - printerAreaInfo.Width - printerAreaInfo.InvalidRight( overflow );
                            case PrinterBasePointType.Left:           // 左起点
                                // Left base, forward: the band starts after the left invalid
                                // margin, shifted left by the left gap. Example: margin 2 and gap
                                // 1 give 1.
                                return printerAreaInfo.InvalidLeft( overflow ) - LabelGapL;
                            case PrinterBasePointType.Center:     // センター
                                // Center base: the band is centred on the sheet and the gaps are
                                // ignored. Example: sheet 50 and band 48 give 1.
                                return SheetWidth / 2.0m - printerAreaInfo.Width / 2.0m;
                            default:                              // プリンタ認識せず
                                return 0;
                        }
                    case PrintDirections.Backward:
                        // Backward printing mirrors the sheet, so the right-base and left-base
                        // formulas swap roles.
                        switch ( printerInfo.BasicInfo.BasePoint( IsFlipInvalidAround ) ) {
                            case PrinterBasePointType.Right:          // 右起点
                                return printerAreaInfo.InvalidRight( overflow ) - LabelGapL;
                            case PrinterBasePointType.Left:           // 左起点
                                return SheetWidth + LabelGapR - printerAreaInfo.Width - printerAreaInfo.InvalidLeft( overflow );
                            case PrinterBasePointType.Center:     // センター
                                return SheetWidth / 2.0m - printerAreaInfo.Width / 2.0m;
                            default:                               // プリンタ認識せず
                                return 0;
                        }
                }
                return 0;               // HACK: never
            }
        }


        /// <summary>
        /// 名前で定義されている印字領域サイズの印字可能領域位置（右）取得
        // 印字可能幅の右（x方向）
        //---------------------
        // プリンタ別左右の起点について
        //---------------------
        // プリンタ／初機種印字起点
        //   HHG   左
        // NP6000  右
        //  KP100  左
        // KP1000  左
        //  KP610  右
        //  KP720  左
        //  KP330  左
        /// </summary>
        public decimal DomainRight {
            get {
                PrinterInfo printerInfo = PrinterInfo;
                if ( printerInfo == null ) {
                    return 0;
                }
                PrinterAreaInfo printerAreaInfo = printerInfo.AreaInfo;

                bool overflow = IsFlipInvalidAround;
                // For every recognised base point and direction, the right edge equals DomainLeft
                // plus the band width. Unrecognised base points give 0 for both edges.
                switch ( PrintDirection ) {
                    case PrintDirections.Forward:
                        switch ( printerInfo.BasicInfo.BasePoint( overflow ) ) {
                            case PrinterBasePointType.Right:          // 右起点
                                return SheetWidth + LabelGapR - printerAreaInfo.InvalidRight( overflow );
                            case PrinterBasePointType.Left:           // 左起点
                                return printerAreaInfo.InvalidLeft( overflow ) - LabelGapL + printerAreaInfo.Width;
                            case PrinterBasePointType.Center:     // センター
                                return SheetWidth / 2.0m + printerAreaInfo.Width / 2.0m;
                            default:                               // プリンタ認識せず
                                return 0;
                        }
                    case PrintDirections.Backward:
                        switch ( printerInfo.BasicInfo.BasePoint( overflow ) ) {
                            case PrinterBasePointType.Right:          // 右起点
                                return printerAreaInfo.InvalidRight( overflow ) - LabelGapL + printerAreaInfo.Width;
                            case PrinterBasePointType.Left:           // 左起点
                                return SheetWidth + LabelGapR - printerAreaInfo.InvalidLeft( overflow );
                            case PrinterBasePointType.Center:     // センター
                                return SheetWidth / 2.0m + printerAreaInfo.Width / 2.0m;
                            default:                               // プリンタ認識せず
                                return 0;
                        }
                }
                return 0;               // HACK: never
            }
        }

        /// <summary>
        /// 名前で定義されている印字領域サイズの印字可能領域位置（上）取得
        /// </summary>
        public decimal DomainTop {
            get {
                PrinterInfo printerInfo = PrinterInfo;
                if ( printerInfo == null ) {
                    return 0;
                }
                PrinterAreaInfo printerAreaInfo = printerInfo.AreaInfo;

                decimal top = 0;
                // Only forward non-separator printing moves the top down, by the invalid height
                // but never past the band height; otherwise the top is 0.
                if ( PrintDirection == PrintDirections.Forward && NonSeparatorLabel ) {
                    // 第1ラベル開始位置（ｙ方向）が限界でマイナス起点になる場合の印字開始位置終了位置を調整する際の用紙下地印字領域
                    top = Math.Min( top + printerAreaInfo.InvalidHeight, printerAreaInfo.Height );
                }
                return top;
            }
        }

        /// <summary>
        /// 名前で定義されている印字領域サイズの印字可能領域位置（下）取得
        /// </summary>
        public decimal DomainBottom {
            get {
                PrinterInfo printerInfo = PrinterInfo;
                if ( printerInfo == null ) {
                    return 0;
                }
                PrinterAreaInfo printerAreaInfo = printerInfo.AreaInfo;

                decimal bottom = SheetHeight;
                // Backward non-separator printing takes the invalid height off the bottom instead,
                // never going below 0.
                if ( PrintDirection == PrintDirections.Backward && NonSeparatorLabel ) {
                    // 第1ラベル開始位置（ｙ方向）が限界でマイナス起点になる場合の印字開始位置終了位置を調整する際の用紙下地印字領域
                    bottom = Math.Max( bottom - printerAreaInfo.InvalidHeight, 0 );
                }
                // With variable-size sheets, a negative bottom is clamped to 0.
                if ( IsEnabledVariableLabel ) {
                    // 可変長設定で上記設定が有効な場合の下枠を調整
                    bottom = Math.Max( bottom, 0 );
                }
                return bottom;
            }
        }
        #endregion //Readonly

        #region Restriction
        /// <summary>
        /// 基準日入力上限日付変更
        /// </summary>
        public bool BaseDateUpperLimitChangeFlg {
            // The date-limit settings from here on pass straight through to the file settings
            // under the usual change-flag rule. No validation or cross-check between the upper and
            // lower limits is done here.
            get{
                return mLayoutFileSettings.BaseDateUpperLimitChangeFlg;
            }
            set {
                bool currentValue = mLayoutFileSettings.BaseDateUpperLimitChangeFlg;
                if ( currentValue != value ) {
                    mLayoutFileSettings.BaseDateUpperLimitChangeFlg = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 基準日入力下限日付変更
        /// </summary>
        public bool BaseDateLowerLimitChangeFlg {
            get {
                return mLayoutFileSettings.BaseDateLowerLimitChangeFlg;
            }
            set {
                bool currentValue = mLayoutFileSettings.BaseDateLowerLimitChangeFlg;
                if ( currentValue != value ) {
                    mLayoutFileSettings.BaseDateLowerLimitChangeFlg = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 基準日 単位
        /// </summary>
        public Files.SpecifiedUnit SpecifiedUnit {
            get{
                return mLayoutFileSettings.SpecifiedUnit;
            }
            set {
                Files.SpecifiedUnit currentValue = mLayoutFileSettings.SpecifiedUnit;
                if ( currentValue != value ) {
                    mLayoutFileSettings.SpecifiedUnit = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 基準日 入力値チェック
        /// </summary>
        public bool UpperLimitCheck {
            get{
                return mLayoutFileSettings.UpperLimitCheck;
            }
            set {
                bool currentValue = mLayoutFileSettings.UpperLimitCheck;
                if ( currentValue != value ) {
                    mLayoutFileSettings.UpperLimitCheck = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 基準日 入力値設定
        /// </summary>
        public Files.DateTimeAddValueInputRangeTypes UpperLimitCheckType {
            get {
                return mLayoutFileSettings.UpperLimitCheckType;
            }
            set {
                Files.DateTimeAddValueInputRangeTypes currentValue = mLayoutFileSettings.UpperLimitCheckType;
                if ( currentValue != value ) {
                    mLayoutFileSettings.UpperLimitCheckType = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 基準日 上限値
        /// </summary>
        public int UpperLimitValue {
            get {
                return mLayoutFileSettings.UpperLimitValue;
            }
            set {
                int currentValue = mLayoutFileSettings.UpperLimitValue;
                if ( currentValue != value ) {
                    mLayoutFileSettings.UpperLimitValue = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 基準日 フィールド参照
        /// </summary>
        public string UpperLimitReferenceFieldName {
            get {
                string result = mLayoutFileSettings.UpperLimitReferenceFieldName;
                return result;
            }
            set {
                String currentValue = mLayoutFileSettings.UpperLimitReferenceFieldName;
                if ( currentValue != value ) {
                    String dataValue = value;
                    mLayoutFileSettings.UpperLimitReferenceFieldName = dataValue;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 基準日 下限チェック
        /// </summary>
        public bool LowerLimitCheck {
            get {
                return mLayoutFileSettings.LowerLimitCheck;
            }
            set {
                bool currentValue = mLayoutFileSettings.LowerLimitCheck;
                if ( currentValue != value ) {
                    mLayoutFileSettings.LowerLimitCheck = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 基準日 下限チェック 入力値設定
        /// </summary>
        public Files.DateTimeAddValueInputRangeTypes LowerLimitCheckType {
            get{
                return mLayoutFileSettings.LowerLimitCheckType;
            }
            set {
                Files.DateTimeAddValueInputRangeTypes currentValue = mLayoutFileSettings.LowerLimitCheckType;
                if ( currentValue != value ) {
                    mLayoutFileSettings.LowerLimitCheckType = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 基準日 下限チェック 下限値
        /// </summary>
        public int LowerLimitValue {
            get {
                return mLayoutFileSettings.LowerLimitValue;
            }
            set {
                int currentValue = mLayoutFileSettings.LowerLimitValue;
                if ( currentValue != value ) {
                    mLayoutFileSettings.LowerLimitValue = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 基準日 下限チェック 参照データベースフィールド名称
        /// </summary>
        public string LowerLimitReferenceFieldName {
            get {
                string result = mLayoutFileSettings.LowerLimitReferenceFieldName;
                return result;
            }
            set {
                string currentValue = mLayoutFileSettings.LowerLimitReferenceFieldName;
                if ( currentValue != value ) {
                    string dataValue = value;
                    mLayoutFileSettings.LowerLimitReferenceFieldName = dataValue;
                    mIsChanged = true;
                }
            }
        }
        #endregion //Restriction

        #region その他プロパティ
        /// <summary>
        /// 更新フラグ
        /// </summary>
        public bool IsChanged {
            get { return mIsChanged; }
            // The setter lets callers clear or raise the flag directly, as ChangePrinter does. The
            // flag is not serialized, so a deserialized copy starts unchanged.
            set { mIsChanged = value; }
        }
        #endregion // その他プロパティ
        #endregion // 用紙設定プロパティ

        #endregion // Properties

        #region Public Methods
        /// <summary>
        /// ドメイン内に存在するか
        /// </summary>
        /// <param name="domain"><strong>ドット</strong></param>
        /// <returns></returns>
        public bool OnMount( float domain ) {
            // The value is compared directly with SheetWidth and the gaps, with no unit
            // conversion. The accepted span runs from minus the left gap to sheet width plus the
            // right gap, with the gaps swapped when the flip flag is on. Example: width 50, left
            // gap 2 and right gap 3 accept -2 to 53, or -3 to 52 when flipped.
            decimal domainMm = (decimal)domain;
            if ( IsFlipInvalidAround ) {
                return ( -LabelGapR ) <= domainMm && domainMm <= ( SheetWidth + LabelGapL );
            }

            return ( -LabelGapL ) <= domainMm && domainMm <= ( SheetWidth + LabelGapR );
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        public void Initialize() {
            // Cached culture data is cleared first, so the current regional settings are read
            // afresh. The current culture's currency symbol and separators then replace the stored
            // ones without setting the changed flag.
            System.Globalization.CultureInfo.CurrentCulture.ClearCachedData();
            System.Globalization.NumberFormatInfo info = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
            mLayoutFileSettings.CurrencySymbol = info.CurrencySymbol;
            mLayoutFileSettings.CurrencyDecimalSeparator = info.CurrencyDecimalSeparator;
            mLayoutFileSettings.CurrencyGroupSeparator = info.CurrencyGroupSeparator;
        }

        /// <summary>
        /// プリンタ情報を取得
        /// </summary>
        /// <param name="printerInfo">プリンタ情報</param>
        /// <returns>印字領域幅最小</returns>
        public decimal GetSheetWidthMin( PrinterInfo printerInfo ) {
            // Takes the printer as a parameter but the gaps from this instance, so ChangePrinter
            // can work out a new printer's limits with the current gaps.
            PrinterAreaInfo printerAreaInfo = printerInfo.AreaInfo;
            decimal result = printerAreaInfo.WidthMin;
            // A minimum of 1 or less is returned unchanged, so gaps are subtracted only from
            // larger minimums. Example: WidthMin 20 with gaps 1 and 1 gives 18.
            if ( 1 < result ) {
                result -= ( LabelGapR + LabelGapL );
            }
            return result;
        }

        /// <summary>
        /// プリンタ情報から印字領域幅の最大を取得
        /// <para>通常領域幅 + 無効領域 - ギャップで算出</para>
        /// </summary>
        /// <param name="printerInfo">プリンタ情報</param>
        /// <returns>印字領域幅最大</returns>
        public decimal GetSheetWidthMax( PrinterInfo printerInfo ) {
            PrinterAreaInfo printerAreaInfo = printerInfo.AreaInfo;
            decimal result = printerAreaInfo.Width;
            // Example: band 48, invalid margins 2 and 2, and gaps 1 and 1 give 50.
            result += printerAreaInfo.InvalidLeft( IsFlipInvalidAround ) + printerAreaInfo.InvalidRight( IsFlipInvalidAround );
            result -= ( LabelGapR + LabelGapL );
            return result;
        }

        /// <summary>
        /// プリンタ情報を取得
        /// </summary>
        /// <param name="printerInfo">プリンタ情報</param>
        /// <returns>印字領域高最小</returns>
        public decimal GetSheetHeightMin( PrinterInfo printerInfo ) {
            PrinterAreaInfo printerAreaInfo = printerInfo.AreaInfo;
            decimal result = printerAreaInfo.HeightMin;
            // Same rule as the width minimum, using only the vertical gap.
            if ( 1 < result ) {
                result -= LabelGapV;
            }
            return result;
        }

        /// <summary>
        /// プリンタ情報を取得
        /// </summary>
        /// <param name="printerInfo">プリンタ情報</param>
        /// <returns>可変長設定印字領域高最小</returns>
        public decimal GetSheetVariableHeightMin( PrinterInfo printerInfo ) {
            PrinterAreaInfo printerAreaInfo = printerInfo.AreaInfo;
            decimal result = printerAreaInfo.VariableHeightMin;
            if ( 1 < result ) {
                result -= LabelGapV;
            }
            return result;
        }

        /// <summary>
        /// プリンタ情報から印字領域高の最大を取得
        /// <para>通常領域高 - ギャップ - 余白で算出</para>
        /// </summary>
        /// <param name="printerInfo">プリンタ情報</param>
        /// <returns>印字領域高最大</returns>
        public decimal GetSheetHeightMax( PrinterInfo printerInfo ) {
            PrinterAreaInfo printerAreaInfo = printerInfo.AreaInfo;
            // Example: band height 100, vertical gap 3 and margin 2 give 95.
            decimal result = printerAreaInfo.Height - LabelGapV; // Controlが用紙高判定で復帰する際、高さ不足判定でラベル間ギャップ考慮していたためここも考慮
            result -= LabelMarginV;
            return result;
        }

        /// <summary>
        /// セクション指定で中間識別用紙での区間領域（ドット単位）を取得
        /// </summary>
        /// <param name="section"></param>
        /// <returns></returns>
        public Rectangle GetSectionAvailableRectangleDot( int section ) {
            PrinterInfo printerInfo = PrinterInfo;
            PrinterBasicInfo printerBasicInfo = printerInfo.BasicInfo;
            // Reads the raw stored type, so the variable-size rewrite in SheetType does not run
            // here.
            SheetTypes sheetType = mLayoutFileSettings.SheetType;

            // セクション指定で中間識別用紙での区間（用紙高さ指定値）を取得
            decimal accShiftHeight = 0;
            decimal accSectionheight = 0;
            // Each step adds the previous section's height to the shift and loads the next
            // section's height, but only for sheet types that have that many sections. Example:
            // three sections of 20, 30 and 25 give shift 0 and height 20 for section 0, 20 and 30
            // for section 1, and 50 and 25 for section 2. Other sheet types keep a section height
            // of 0.
            if ( 0 <= section ) {
                if ( sheetType == SheetTypes.IntermediateImarkDivided2
                  || sheetType == SheetTypes.IntermediateImarkDivided3
                  || sheetType == SheetTypes.IntermediateImarkDivided4
                   ) {
                    accSectionheight = mLayoutFileSettings.AccurateSection1Height;  // ラベル１のサイズ
                }
            }
            if ( 1 <= section ) {
                accShiftHeight += accSectionheight;
                if ( sheetType == SheetTypes.IntermediateImarkDivided2
                  || sheetType == SheetTypes.IntermediateImarkDivided3
                  || sheetType == SheetTypes.IntermediateImarkDivided4
                   ) {
                    accSectionheight = mLayoutFileSettings.AccurateSection2Height;  // ラベル２のサイズ
                }
            }
            if ( 2 <= section ) {
                accShiftHeight += accSectionheight;
                if ( sheetType == SheetTypes.IntermediateImarkDivided3
                  || sheetType == SheetTypes.IntermediateImarkDivided4
                   ) {
                    accSectionheight = mLayoutFileSettings.AccurateSection3Height;  // ラベル３のサイズ
                }
            }
            if ( 3 <= section ) {
                accShiftHeight += accSectionheight;
                if ( sheetType == SheetTypes.IntermediateImarkDivided4 ) {
                    accSectionheight = mLayoutFileSettings.AccurateSection4Height;  // ラベル４のサイズ
                }
            }
            // From section 4 on, the height is 0 while the shift keeps the accumulated sections.
            if ( 4 <= section ) {
                accShiftHeight += accSectionheight;
                accSectionheight = 0;                                               // 印字範囲外に移動してしまうため、0にリセット
            }

            // ドット単位領域取得
            int top = printerBasicInfo.MmToDot( (float)accShiftHeight ) + 1;
            int height = printerBasicInfo.MmToDot( (float)accSectionheight ) - 1;
            int width = Math.Max( printerBasicInfo.MmToDot( (float)mLayoutFileSettings.AccurateSheetWidth ), 1 );
            // Left is at least 1 dot and right at most the sheet width, taken from the same domain
            // edges as SheetAvailableRectangleDot.
            int left = Math.Max( 1, printerBasicInfo.MmToDot( (float)DomainLeft ) );
            int right = Math.Min( width, printerBasicInfo.MmToDot( (float)DomainRight ) );
            Rectangle result = new Rectangle( left, top, right - left, height );
            return result;
        }

        /// <summary>
        /// 単位を指定してドットを変換する
        /// </summary>
        /// <param name="dot">ドット値</param>
        /// <param name="measureType">単位</param>
        /// <exception cref="System.InvalidOperationException">
        /// プリンタ情報が存在しない場合
        /// </exception>
        /// <returns>キャストした値</returns>
        public decimal ConvertMeasureTypeFromDot( int dot, MeasureTypes measureType ) {
            PrinterInfo printerInfo;
            decimal result;
            // Millimetre and inch results need the printer's resolution and throw
            // InvalidOperationException when there is no printer; dots pass through unchanged.
            switch ( measureType ) {
                case MeasureTypes.Mm:
                    printerInfo = PrinterInfo;
                    if ( printerInfo == null ) {
                        throw new InvalidOperationException( ErrorMessage.PrinterInfoDoesntExist );
                    }
                    result = (decimal)printerInfo.BasicInfo.DotToMm( dot );
                    break;
                case MeasureTypes.Dot:
                    result = dot;
                    break;
                case MeasureTypes.Inch:
                    printerInfo = PrinterInfo;
                    if ( printerInfo == null ) {
                        throw new InvalidOperationException( ErrorMessage.PrinterInfoDoesntExist );
                    }
                    result = (decimal)printerInfo.BasicInfo.DotToInch( dot );
                    break;
                default:                                                 // HACK: never
                    result = dot;
                    break;
            }

            int decimalPlaces = GetDecimalPlacesOfCoordinate( measureType );
            // Rounded half away from zero to the coordinate precision: 3 places for mm, 4 for inch
            // and 0 for dot. Example: 12.3455 mm becomes 12.346.
            result = Math.Round( result, decimalPlaces, MidpointRounding.AwayFromZero );

            return result;
        }

        /// <summary>
        /// 単位を指定してドットを変換する
        /// </summary>
        /// <param name="value">変換されるドット</param>
        /// <param name="measureType">単位</param>
        /// <exception cref="System.InvalidOperationException">
        /// プリンタ情報が存在しない場合
        /// </exception>
        /// <returns>合致する値。存在しない場合は0</returns>
        public int ConvertMeasureTypeToDot( decimal value, MeasureTypes measureType ) {
            PrinterInfo printerInfo;
            int result;
            // Same printer requirement as ConvertMeasureTypeFromDot. Rounding from mm or inch to
            // dots is left to MmToDot and InchToDot.
            switch ( measureType ) {
                case MeasureTypes.Mm:
                    printerInfo = PrinterInfo;
                    if ( printerInfo == null ) {
                        throw new InvalidOperationException( ErrorMessage.PrinterInfoDoesntExist );
                    }
                    result = printerInfo.BasicInfo.MmToDot( (float)value );
                    break;
                case MeasureTypes.Dot:
                    // Dot values are rounded half away from zero, so 2.5 becomes 3 and -2.5
                    // becomes -3.
                    result = (int)Math.Round( value, 0, MidpointRounding.AwayFromZero );
                    break;
                case MeasureTypes.Inch:
                    printerInfo = PrinterInfo;
                    if ( printerInfo == null ) {
                        throw new InvalidOperationException( ErrorMessage.PrinterInfoDoesntExist );
                    }
                    result = printerInfo.BasicInfo.InchToDot( (float)value );
                    break;
                default:                                           // HACK: never
                    result = (int)Math.Round( value, 0, MidpointRounding.AwayFromZero );
                    break;
            }
            return result;
        }

        /// <summary>
        /// 矩形調整項目初期数値計算のため取得
        /// </summary>
        /// <param name="measureType">単位</param>
        /// <returns>小数点以下の有効桁数</returns>
        public static int GetDecimalPlacesOfRectangleAdjust( MeasureTypes measureType ) {
            int result;
            // Same precision table as GetDecimalPlacesOfCoordinate.
            switch ( measureType ) {
                case MeasureTypes.Mm:
                    result = 3;
                    break;
                case MeasureTypes.Dot:
                    result = 0;
                    break;
                case MeasureTypes.Inch:
                    result = 4;
                    break;
                default:                // HACK: never
                    result = 0;
                    break;
            }
            return result;
        }

        /// <summary>
        /// 座標項目設定値設定のため取得
        /// </summary>
        /// <param name="measureType">単位</param>
        /// <returns>小数点以下の有効桁数</returns>
        public static int GetDecimalPlacesOfCoordinate( MeasureTypes measureType ) {
            int result;
            switch ( measureType ) {
                case MeasureTypes.Mm:
                    result = 3;
                    break;
                case MeasureTypes.Dot:
                    result = 0;
                    break;
                case MeasureTypes.Inch:
                    result = 4;
                    break;
                default:                // HACK: never
                    result = 0;
                    break;
            }
            return result;
        }

        /// <summary>
        /// サイズ設定設定のため取得
        /// </summary>
        /// <param name="measureType">単位</param>
        /// <returns>小数点以下の有効桁数</returns>
        public static int GetDecimalPlacesOfSheetSize( MeasureTypes measureType ) {
            int result;
            // Sheet sizes use one decimal place fewer than coordinates for mm and inch, 2 and 3,
            // and none for dots.
            switch ( measureType ) {
                case MeasureTypes.Mm:
                    result = 2;
                    break;
                case MeasureTypes.Dot:
                    result = 0;
                    break;
                case MeasureTypes.Inch:
                    result = 3;
                    break;
                default:                // HACK: never
                    result = 0;
                    break;
            }
            return result;
        }

        /// <summary>
        /// 距離単位名称取得
        /// </summary>
        /// <param name="measureType">単位</param>
        /// <returns>単位の名称</returns>
        public static string GetUnitStringOfLength( MeasureTypes measureType ) {
            string result;
            switch ( measureType ) {
                case MeasureTypes.Mm:
                    result = DisplayString.UnitMillimeter;
                    break;
                case MeasureTypes.Dot:
                    result = DisplayString.UnitDot;
                    break;
                case MeasureTypes.Inch:
                    result = DisplayString.UnitInch;
                    break;
                default:                // HACK: never
                    result = string.Empty;
                    break;
            }
            return result;
        }

        /// <summary>
        /// 座標をコマンド用に変換する
        /// </summary>
        /// <param name="location">原点押下座標</param>
        /// <param name="section"></param>
        /// <param name="editMode">編集モード</param>
        /// <exception cref="System.InvalidOperationException">
        /// </exception>
        /// <returns>コマンド用の座標</returns>
        public Point CalculateCommandLocation( Point location
                                             , int section
                                             , LayoutItem.EditMode editMode
                                             ) {
            // 領域ブロック開始点取得
            int offsetV = 0;

            // プリンタ情報で調整
            // 調整が不要な場合は引数で指定した原点押下座標とする
            PrinterInfo printerInfo = PrinterInfo;
            // A resolved printer is needed here already, before the overload below checks for one.
            PrinterBasicInfo printerBasicInfo = printerInfo.BasicInfo;

            // 可変長中間識別用紙かつセクション指定がある場合
            if ( 0 <= section ) {

                // 個別区間開始点取得
                if ( 1 <= section ) {
                    // Each later section starts after the earlier ones, so the vertical offset is
                    // minus their summed dot heights: section 2 gives -(Section1 + Section2). Only
                    // the Section1 to Section3 heights are ever subtracted.
                    offsetV -= printerBasicInfo.MmToDot( (float)Section1Height );
                }
                if ( 2 <= section ) {
                    offsetV -= printerBasicInfo.MmToDot( (float)Section2Height );
                }
                if ( 3 <= section ) {
                    offsetV -= printerBasicInfo.MmToDot( (float)Section3Height );
                }
            } else {

                // 通常用紙
                // 可変長ジャーナル用紙（基本動作としてサイズ追従する。）（給紙動作）または可変長ノンセパ印字位置（基本動作としてサイズ入力値対応する。）
                // 編集キャンバス上に再度調整
                if ( IsEnabledVariableLabel && PrintDirection == PrintDirections.Backward ) {
                    // For backward variable-size printing, the two command modes use the
                    // SheetHeightMax canvas. The vertical offset is therefore reduced by the dots
                    // for the difference between SheetHeightMax and the actual SheetHeight.
                    if ( ( editMode == LayoutItem.EditMode.Command || editMode == LayoutItem.EditMode.ExCommand ) ) {
                        float maxHeight = (float)SheetHeightMax;
                        offsetV -= printerBasicInfo.MmToDot( maxHeight - (float)SheetHeight );
                    }
                }
            }

            // This overload always passes a horizontal offset of 0.
            Point result = CalculateCommandLocation( location, offsetV, 0 );

            return result;
        }

        /// <summary>
        /// マルチドロップ団体識別可能用印字領域対応機器対応
        /// </summary>
        /// <param name="location"></param>
        /// <param name="offsetV"></param>
        /// <param name="offsetH"></param>
        /// <returns></returns>
        public Point CalculateCommandLocation( Point location, int offsetV, int offsetH ) {
            Point result;
            PrinterInfo printerInfo = PrinterInfo;
            // Throws InvalidOperationException without a printer, before any conversion.
            if ( printerInfo == null ) {
                throw new InvalidOperationException();
            }
            PrinterBasicInfo printerBasicInfo = printerInfo.BasicInfo;
            // Printers with A1Command use the relative calculation below; all others go to
            // CalculateCommandAbsoluteLocation with the same offsets.
            if ( printerBasicInfo.A1Command ) {
                PrinterAreaInfo printerAreaInfo = printerInfo.AreaInfo;
                // オフセットを加算
                result = location;
                // Layout offsets and the block offset are added before any direction or base-point
                // adjustment.
                result.Y += printerBasicInfo.MmToDot( (float)OffsetY );
                result.X += printerBasicInfo.MmToDot( (float)OffsetX );


                // 領域ブロック開始点オフセットを加算
                result.Y += offsetV;
                result.X += offsetH;


                // 用紙の高さは"[用紙長さ]-[最終ラベル垂直ギャップ]"
                // 入力値より求めた用紙高を[最終ラベル垂直ギャップ]としてます。
                // [最終ラベル垂直ギャップ] < 割り出したラベルの高さ >

                //----------------
                // コマンド送信用
                //----------------
                // 正方向印字
                bool overflow = IsFlipInvalidAround;
                if ( PrintDirection == PrintDirections.Forward ) {
                    int offsetX = 0;
                    // For ImarkLabel on a top-sensor printer, the vertical gap is added in forward
                    // printing and subtracted in the backward branch.
                    if ( SheetType == SheetTypes.ImarkLabel && printerBasicInfo.IMarkSensor == IMarkSensorType.Top ) {
                        // ［印字方向正＋識別マーク検出ラベル＋下辺継続検出無効なし］
                        // ラベルギャップ（縦）指定分減ずる
                        result.Y += printerBasicInfo.MmToDot( (float)LabelGapV );
                    }
                    // Non-separator printing moves the location up by the invalid height going
                    // forward; the backward branch adds it before mirroring.
                    if ( NonSeparatorLabel ) {
                        // 印字開始位置に急きょ決定。行数取得は0行目のみのため送信時点では影響しないため急きょ追加
                        result.Y -= printerBasicInfo.MmToDot( (float)printerAreaInfo.InvalidHeight );
                    }

                    // 起点位置調整
                    switch ( printerBasicInfo.BasePoint( IsFlipInvalidAround ) ) {
                        // A left base removes the left invalid margin less the left gap; every
                        // other base point adds the left gap. Example: if the margin less the gap
                        // converts to 8 dots, X 100 becomes 92.
                        case PrinterBasePointType.Left:
                            result.X -= printerBasicInfo.MmToDot( (float)( printerAreaInfo.InvalidLeft( overflow ) - LabelGapL ) );
                            break;
                        default:                              // プリンタ認識せず、無効値、右起点、センター処理も0起点より処理しやすいため共通化
                            result.X += printerBasicInfo.MmToDot( (float)LabelGapL );
                            break;
                    }

                    // Right and center bases then subtract how far the sheet plus gaps extends
                    // beyond the printable band, and only when that overhang is positive. A left
                    // base leaves offsetX at 0.
                    switch ( printerBasicInfo.BasePoint( IsFlipInvalidAround ) ) {
                        case PrinterBasePointType.Right:          // 右起点
                            decimal valueRight = SheetWidth + LabelGapR + LabelGapL - printerAreaInfo.Width - printerAreaInfo.InvalidRight( overflow );
                            offsetX = printerBasicInfo.MmToDot( (float)valueRight );
                            break;
                        case PrinterBasePointType.Center:     // センター
                            decimal valueCenter = ( SheetWidth + LabelGapR + LabelGapL - printerAreaInfo.Width ) / 2.0m;
                            offsetX = printerBasicInfo.MmToDot( (float)valueCenter );
                            break;
                    }
                    if ( 0 < offsetX ) {
                        // 起点位置がマイナスの場合は動作が異常となる。
                        result.X -= offsetX;
                    }
                } else {
                    int offsetX = 0;
                    if ( SheetType == SheetTypes.ImarkLabel && printerBasicInfo.IMarkSensor == IMarkSensorType.Top ) {
                        // ［印字方向正＋識別マーク検出ラベル＋下辺継続検出無効なし］
                        // ラベルギャップ（縦）指定分減ずる
                        result.Y -= printerBasicInfo.MmToDot( (float)LabelGapV );
                    }
                    if ( NonSeparatorLabel ) {
                        // 印字開始位置に急きょ決定。行数取得は0行目のみのため送信時点では影響しないため急きょ追加
                        result.Y += printerBasicInfo.MmToDot( (float)printerAreaInfo.InvalidHeight );
                    }

                    // 逆方向
                    result.Y = printerBasicInfo.MmToDot( (float)SheetHeight ) - result.Y;

                    // 起点位置調整
                    switch ( printerBasicInfo.BasePoint( IsFlipInvalidAround ) ) {
                        // Backward printing mirrors both axes. Y is measured back from the sheet
                        // height, so Y 100 on a 400-dot sheet becomes 300. X is measured back from
                        // the sheet width plus right gap, or for a left base from the sheet width
                        // less the left margin plus the left gap.
                        case PrinterBasePointType.Left:
                            result.X = printerBasicInfo.MmToDot( (float)( SheetWidth - ( printerAreaInfo.InvalidLeft( overflow ) - LabelGapL ) ) ) - result.X;
                            break;
                        default:                              // プリンタ認識せず、無効値、右起点、センター処理も0起点より処理しやすいため共通化
                            result.X = printerBasicInfo.MmToDot( (float)( SheetWidth + LabelGapR ) ) - result.X;
                            break;
                    }

                    // The same positive-overhang correction as in the forward branch is applied
                    // after mirroring.
                    switch ( printerInfo.BasicInfo.BasePoint( IsFlipInvalidAround ) ) {
                        case PrinterBasePointType.Right:          // 右起点
                            decimal valueRight = SheetWidth + LabelGapR + LabelGapL - printerAreaInfo.Width - printerAreaInfo.InvalidRight( overflow );
                            offsetX = printerBasicInfo.MmToDot( (float)valueRight );
                            break;
                        case PrinterBasePointType.Center:     // センター
                            decimal valueCenter = ( SheetWidth + LabelGapR + LabelGapL - printerAreaInfo.Width ) / 2.0m;
                            offsetX = printerBasicInfo.MmToDot( (float)valueCenter );
                            break;
                    }
                    if ( 0 < offsetX ) {
                        // 起点位置がマイナスの場合は動作が異常となる。
                        result.X -= offsetX;
                    }
                }
            } else {
                result = CalculateCommandAbsoluteLocation( location, offsetV, offsetH );
            }
            return result;
        }

        /// <summary>
        /// コマンド用絶対座標値に変換する
        /// </summary>
        /// <param name="location">原点押下座標</param>
        /// <returns>変換した結果</returns>
        public Point CalculateCommandAbsoluteLocation( Point location ) {
            // Convenience overload with no block offsets.
            Point result = CalculateCommandAbsoluteLocation( location, 0, 0 );
            return result;
        }

        /// <summary>
        /// コマンド用絶対座標値に変換する
        /// </summary>
        /// <param name="location">原点押下座標</param>
        /// <param name="offsetH"></param>
        /// <param name="offsetV"></param>
        /// <returns>変換した結果</returns>
        public Point CalculateCommandAbsoluteLocation( Point location, int offsetV, int offsetH ) {
            PrinterInfo printerInfo = PrinterInfo;
            if ( printerInfo == null ) {
                throw new InvalidOperationException();
            }
            PrinterBasicInfo printerBasicInfo = printerInfo.BasicInfo;
            PrinterAreaInfo printerAreaInfo = printerInfo.AreaInfo;

            // オフセットを加算
            Point result = location;
            // Offsets are added first, exactly as in the A1Command branch of
            // CalculateCommandLocation.
            result.Y += printerBasicInfo.MmToDot( (float)OffsetY );
            result.X += printerBasicInfo.MmToDot( (float)OffsetX );


            // 領域ブロック開始点オフセットを加算
            result.Y += offsetV;
            result.X += offsetH;

            // 用紙の高さは"[用紙長さ]-[最終ラベル垂直ギャップ]"
            // 入力値より求めた用紙高を[最終ラベル垂直ギャップ]としてます。
            // [最終ラベル垂直ギャップ] < 割り出したラベルの高さ >
            if ( PrintDirection == PrintDirections.Forward ) {
                // Same vertical adjustments as the A1Command path. For ImarkLabel on a top-sensor
                // printer, the gap is added forward and subtracted backward; non-separator
                // printing moves by the invalid height in the opposite direction.
                if ( SheetType == SheetTypes.ImarkLabel && printerBasicInfo.IMarkSensor == IMarkSensorType.Top ) {
                    // ［印字方向正＋識別マーク検出ラベル＋下辺継続検出無効なし］
                    // ラベルギャップ（縦）指定分減ずる
                    result.Y += printerBasicInfo.MmToDot( (float)LabelGapV );
                }
                if ( NonSeparatorLabel ) {
                    // 印字開始位置に急きょ決定。行数取得は0行目のみのため送信時点では影響しないため急きょ追加
                    result.Y -= printerBasicInfo.MmToDot( (float)printerAreaInfo.InvalidHeight );
                }
            } else {
                // After these adjustments, the backward location is measured from the sheet
                // height, so 100 dots on a 400-dot sheet becomes 300.
                if ( SheetType == SheetTypes.ImarkLabel && printerBasicInfo.IMarkSensor == IMarkSensorType.Top ) {
                    // ［印字方向正＋識別マーク検出ラベル＋下辺継続検出無効なし］
                    // ラベルギャップ（縦）指定分減ずる
                    result.Y -= printerBasicInfo.MmToDot( (float)LabelGapV );
                }
                if ( NonSeparatorLabel ) {
                    // 印字開始位置に急きょ決定。行数取得は0行目のみのため送信時点では影響しないため急きょ追加
                    result.Y += printerBasicInfo.MmToDot( (float)printerAreaInfo.InvalidHeight );
                }

                // 逆方向の場合、ラベル全体高で判定する。
                result.Y = printerBasicInfo.MmToDot( (float)SheetHeight ) - result.Y;
            }

            switch ( printerInfo.BasicInfo.BasePoint( IsFlipInvalidAround ) ) {
                // Right base, forward: X moves by the band width plus right margin minus the sheet
                // width, less the right gap. Backward: the left gap is added and X is mirrored
                // against the band width. Each term is converted to dots separately before it is
                // added.
                case PrinterBasePointType.Right:          // 右起点
                    if ( PrintDirection == PrintDirections.Forward ) {
                        result.X -= printerBasicInfo.MmToDot( (float)LabelGapR );
                        decimal offsetXRight = printerAreaInfo.Width + printerAreaInfo.InvalidRight( IsFlipInvalidAround ) - SheetWidth;
                        result.X += printerBasicInfo.MmToDot( (float)offsetXRight );
                    } else {
                        result.X += printerBasicInfo.MmToDot( (float)LabelGapL );
                        result.X = printerBasicInfo.MmToDot( (float)printerAreaInfo.Width ) - result.X;
                    }
                    break;
                case PrinterBasePointType.Left:           // 左起点
                    // Left base, forward: the left gap is added and the left invalid margin
                    // removed. Backward: the right gap is removed and X is mirrored against the
                    // sheet width less the left margin.
                    if ( PrintDirection == PrintDirections.Forward ) {
                        result.X += printerBasicInfo.MmToDot( (float)LabelGapL );
                        result.X -= printerBasicInfo.MmToDot( (float)printerAreaInfo.InvalidLeft( IsFlipInvalidAround ) );
                    } else {
                        result.X -= printerBasicInfo.MmToDot( (float)LabelGapR );
                        decimal offsetXLeft = SheetWidth - printerAreaInfo.InvalidLeft( IsFlipInvalidAround );
                        result.X = printerBasicInfo.MmToDot( (float)offsetXLeft ) - result.X;
                    }
                    break;
                case PrinterBasePointType.Center:     // センター
                    // Center base, forward: X moves by half the difference between band and sheet,
                    // corrected by the gaps. Backward: X is mirrored against half of band plus
                    // sheet. Example: band 48, sheet 40 and no gaps shift forward X by the dots
                    // for 4.
                    if ( PrintDirection == PrintDirections.Forward ) {
                        decimal offsetXCenter = ( printerAreaInfo.Width - SheetWidth - LabelGapR + LabelGapL ) / 2.0m;
                        result.X += printerBasicInfo.MmToDot( (float)offsetXCenter );
                    } else {
                        decimal offsetXCenter = ( printerAreaInfo.Width + SheetWidth - LabelGapL + LabelGapR ) / 2.0m;
                        result.X = printerBasicInfo.MmToDot( (float)offsetXCenter ) - result.X;
                    }
                    break;
                // An unrecognised base point leaves X with only the offsets added.
                default:                               // プリンタ認識せず
                    break;
            }
            return result;
        }

        /// <summary>
        /// 用紙縦の長さを求める
        /// <para>用紙総合長計算</para>
        /// </summary>
        /// <returns></returns>
        public decimal GetSheetSizeY( LayoutItem.EditMode editMode ) {
            // Total canvas length is the sheet height, or SheetHeightMax for backward
            // variable-size printing in the two command modes. Vertical gap and margin are added
            // and the result is capped at the printer's band height. Example: height 30, gap 2,
            // margin 1 and band 100 give 33. A resolved printer is required.
            decimal result = SheetHeight;

            // 可変長ジャーナル用紙（基本動作としてサイズ追従する。）（給紙動作）または可変長ノンセパ印字位置（基本動作としてサイズ入力値対応する。）
            if ( PrintDirection == PrintDirections.Backward && IsEnabledVariableLabel ) {
                if ( ( editMode == LayoutItem.EditMode.Command || editMode == LayoutItem.EditMode.ExCommand ) ) {
                    result = SheetHeightMax;
                }
            }

            result += LabelGapV;                    // ラベル間ギャップ縦（ドット入力、mm換算）
            result += LabelMarginV;                 // ラベル余白縦（ドット入力、mm換算）

            // プリンタ制限値（用紙高さ）以上は選択しに行けない。
            PrinterInfo printerInfo = PrinterInfo;
            result = Math.Min( result, printerInfo.AreaInfo.Height );

            return result;
        }

        /// <summary>
        /// 用紙横の長さを求める
        /// <para>用紙総合長計算</para>
        /// </summary>
        /// <returns></returns>
        public decimal GetSheetSizeX() {

            // 用紙横の長さ
            decimal result = SheetWidth;
            // Total width is sheet width plus both gaps, less the invalid margin on the base side,
            // capped at the band width. Example: width 50, gaps 1 and 1, and a left base with
            // margin 2 give 50, or 48 if the band is 48 wide. Center and unrecognised bases
            // subtract nothing.
            result += LabelGapR;                    // ラベル間ギャップ右（ドット入力、mm換算）
            result += LabelGapL;                    // ラベル間ギャップ左（ドット入力、mm換算）

            // プリンタ別左右の起点について
            // プリンタ／初機種印字起点
            //   HHG   左
            // NP6000  右
            //  KP100  左

            // プリンタ制限値（用紙幅）以上は選択しに行けない。
            PrinterInfo printerInfo = PrinterInfo;
            switch ( printerInfo.BasicInfo.BasePoint( IsFlipInvalidAround ) ) {
                case PrinterBasePointType.Right:          // 右起点
                    result -= printerInfo.AreaInfo.InvalidRight( IsFlipInvalidAround );
                    break;
                case PrinterBasePointType.Left:           // 左起点
                    result -= printerInfo.AreaInfo.InvalidLeft( IsFlipInvalidAround );
                    break;
            }
            result = Math.Min( result, printerInfo.AreaInfo.Width );

            return result;
        }

        #region 機器／用紙指定関連
        /// <summary>
        /// プリンタの指定のみを行う。各言語正が表示を行うため。
        /// </summary>
        /// <param name="printerNo"></param>
        /// <param name="inputDeviceType"></param>
        public void InitializePrinter( int printerNo, string inputDeviceType ) {

            // プリンタが切り替わると選択可能
            if ( mLayoutFileSettings.PrinterNo != printerNo ) {
                // Only the stored identifiers change here. None of the sheet, size, speed, depth
                // or cutting adjustments that ChangePrinter makes are done.
                mLayoutFileSettings.PrinterNo = printerNo;
                mIsChanged = true;
            }
            if ( mLayoutFileSettings.InputDeviceType != inputDeviceType ) {
                mLayoutFileSettings.InputDeviceType = inputDeviceType;
                mIsChanged = true;
            }

            // 機種を指定が動作するためnull化
            mDeviceInfo = null;

            // ゼロ価格印字
            InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
            // Clearing the cache first makes InputDeviceInfo look up the newly stored pair, which
            // must resolve because its price info is read without a null check. Zero-price
            // printing is then set from the device's availability directly in the file settings,
            // leaving the changed flag alone.
            mLayoutFileSettings.ZeroPricePrinting = inputDeviceInfo.PriceItemInfo.IsAvailableZeroPricePrinting;
        }

        /// <summary>
        /// プリンタ切り替えを行う
        /// </summary>
        /// <returns></returns>
        public OperationMessageCollection ChangePrinter( int newPrinterNo, string newInputDeviceType ) {

            // 機種が存在するか判定
            DeviceInfo newDeviceInfo = DeviceInfo.GetDeviceInfo( newPrinterNo
                                                               , newInputDeviceType
                                                               );
            // 機種が存在しない場合は何もしない
            // バージョン情報が切り替わった場合は、バージョン情報も更新する
            if ( newDeviceInfo != null ) {

                // The new device's enabled versions are searched for the layout's current subtype
                // and version. The loop keeps the last match, and the last list entry is used when
                // nothing matches.
                IList<InputDeviceInfo> versions = newDeviceInfo.EnabledInputDeviceVersions;
                InputDeviceInfo versionInfo = null;
                String subtype = mLayoutFileSettings.InputDeviceSubtype;
                String version = mLayoutFileSettings.InputDeviceVersion;
                foreach ( InputDeviceInfo inputDeviceInfo in newDeviceInfo.EnabledInputDeviceVersions ) {
                    if ( inputDeviceInfo.Subtype == subtype
                      && inputDeviceInfo.DeviceVersion == version ) {
                        versionInfo = inputDeviceInfo;
                    }
                }
                if ( versionInfo == null ) {
                    versionInfo = versions[ versions.Count - 1 ];
                }

                // The chosen subtype and version are written back, and IsChanged is raised only
                // when they differ from the stored ones.
                if ( mLayoutFileSettings.InputDeviceSubtype != versionInfo.Subtype ) {
                    mLayoutFileSettings.InputDeviceSubtype = versionInfo.Subtype;
                    IsChanged = true;
                }
                if ( mLayoutFileSettings.InputDeviceVersion != versionInfo.DeviceVersion ) {
                    mLayoutFileSettings.InputDeviceVersion = versionInfo.DeviceVersion;
                    IsChanged = true;
                }
                // The new device object gets the layout's subtype and version before the overload
                // below installs it as mDeviceInfo.
                newDeviceInfo.InputDeviceSubtype = mLayoutFileSettings.InputDeviceSubtype;
                newDeviceInfo.InputDeviceVersion = mLayoutFileSettings.InputDeviceVersion;
            }
            // An unknown printer and device pair leaves everything untouched, including the cached
            // device, and returns an empty message list.
            if ( newDeviceInfo == null ) {
                return new OperationMessageCollection();
            }
            OperationMessageCollection result = ChangePrinter( newDeviceInfo );
            return result;
        }

        /// <summary>
        /// プリンタ切り替えを行う
        /// </summary>
        /// <returns></returns>
        public OperationMessageCollection ChangePrinter( DeviceInfo newDeviceInfo ) {

            // Collects a warning for every value that had to be replaced; the change itself is
            // always carried out.
            OperationMessageCollection result = new OperationMessageCollection();
            // Until the end of this method, mDeviceInfo still holds the old device. SensorType,
            // NonSeparatorLabel, the gaps and the cut settings are therefore judged by the old
            // printer's capabilities, while the new printer's data is passed in explicitly.
            PrinterInfo currentPrinterInfo = PrinterInfo;
            PrinterInfo newPrinterInfo = newDeviceInfo.PrinterInfo;
            InputDeviceInfo currentInputDeviceInfo = InputDeviceInfo;
            InputDeviceInfo newInputDeviceInfo = newDeviceInfo.InputDeviceInfo;
            int newPrinterNo = newPrinterInfo.No;
            string newInputDeviceType = newInputDeviceInfo.DeviceTypeString;


            // Migration runs only when the printer number or input device type differs. The stored
            // number is compared with the new one, while the device type comes from the old
            // resolved device and is empty when there was none. With the same device, only the
            // cached device is replaced.
            if ( newPrinterNo != PrinterNo
              || newInputDeviceType != InputDeviceType ) {

                bool errorPrinterChanged = false;

                // 用紙判定処理
                PrinterSheetInfo newSheetInfo = newPrinterInfo.SheetInfo;
                PrinterOperationInfo newOperationInfo = newPrinterInfo.OperationInfo;
                InputDeviceExtendedCommandInfo newExtendedCommandInfo = newInputDeviceInfo.ExtendedCommandInfo;

                // センサ設定
                // 対応センサが存在しない場合は代替センサへ切り替える
                try {
                    // Each unsupported sensor is signalled by throwing InvalidOperationException
                    // inside this try, and the catch below replaces it with a substitute. Any
                    // other exception raised in this block also ends in that catch.
                    Object checkSensorType = SensorType;
                    if ( checkSensorType is SheetTypes ) {
                        switch ( (SheetTypes)checkSensorType ) {
                            case SheetTypes.ImarkLabel:
                                if ( !newSheetInfo.IsAvailableImarkLabel ) {
                                    throw new InvalidOperationException();
                                }
                                break;
                            case SheetTypes.GapLabel:
                                if ( !newSheetInfo.IsAvailableGapLabel ) {
                                    throw new InvalidOperationException();
                                }
                                break;
                            case SheetTypes.CenterHoleTag:
                                if ( !newSheetInfo.IsAvailableCenterHoleTag ) {
                                    throw new InvalidOperationException();
                                }
                                break;
                            case SheetTypes.SideHoleTag:
                                if ( !newSheetInfo.IsAvailableSideHoleTag ) {
                                    throw new InvalidOperationException();
                                }
                                break;
                            case SheetTypes.RAngleTag:
                                if ( !newSheetInfo.IsAvailableCornerRoundTag ) {
                                    throw new InvalidOperationException();
                                }
                                break;
                            case SheetTypes.ImarkTag:
                                if ( !newSheetInfo.IsAvailableImarkTag ) {
                                    throw new InvalidOperationException();
                                }
                                break;
                            case SheetTypes.SingleThreadTag:
                                if ( !newSheetInfo.IsAvailableSingleThreadTag ) {
                                    throw new InvalidOperationException();
                                }
                                break;
                            case SheetTypes.SingleTag:
                                if ( !newSheetInfo.IsAvailableSingleTag ) {
                                    throw new InvalidOperationException();
                                }
                                break;
                            case SheetTypes.TagNotSpecified:
                                if ( !newSheetInfo.IsAvailableTagNotSpecified ) {
                                    throw new InvalidOperationException();
                                }
                                break;
                            case SheetTypes.JournalFeedBySize:
                                if ( !newSheetInfo.IsAvailableJournalFeedBySize ) {
                                    throw new InvalidOperationException();
                                }
                                break;
                            case SheetTypes.JournalNoFeed:
                                if ( !newSheetInfo.IsAvailableJournalNoFeed ) {
                                    throw new InvalidOperationException();
                                }
                                break;
                            case SheetTypes.JournalVariableSize:
                                // The variable-size journal types also need the matching extended
                                // command capability of the new input device.
                                if ( !newSheetInfo.IsAvailableJournalVariableSize
                                  || !newExtendedCommandInfo.IsAvailableVariableSizeSheet ) {
                                    throw new InvalidOperationException();
                                }
                                break;
                            case SheetTypes.VariableSizeJournalFeedBySize:
                                if ( !newSheetInfo.IsAvailableVariableSizeJournalFeedBySize
                                  || !newExtendedCommandInfo.IsELabeAvailableVariableSizeSheet ) {
                                    throw new InvalidOperationException();
                                }
                                break;
                            case SheetTypes.JournalNotSpecified:
                                if ( !newSheetInfo.IsAvailableJournalNotSpecified ) {
                                    throw new InvalidOperationException();
                                }
                                break;
                            case SheetTypes.IntermediateImarkDivided2:
                                if ( !newSheetInfo.IsAvailableIntermediateImarkDivided2 ) {
                                    throw new InvalidOperationException();
                                }
                                break;
                            case SheetTypes.IntermediateImarkDivided3:
                                if ( !newSheetInfo.IsAvailableIntermediateImarkDivided3 ) {
                                    throw new InvalidOperationException();
                                }
                                break;
                            case SheetTypes.IntermediateImarkDivided4:
                                if ( !newSheetInfo.IsAvailableIntermediateImarkDivided4 ) {
                                    throw new InvalidOperationException();
                                }
                                break;
                            case SheetTypes.NotSensorSize:
                                if ( !newSheetInfo.IsAvailableNotSensorSizeLabel ) {
                                    throw new InvalidOperationException();
                                }
                                // ノンセパ位置印字可能であっても、機種判定
                                if ( NonSeparatorLabel
                                  && newPrinterNo != 45 // L52m
                                  && newPrinterNo != 54 // L53
                                  && newPrinterNo != 55 // L56
                                  && newPrinterNo != 48 // L57D
                                  && newPrinterNo != 49 // L58
                                  && newPrinterNo != 56 // L59
                                  && newPrinterNo != 70 // L101
                                  && newPrinterNo != 71 // L102FA
                                  && newPrinterNo != 72 // L102FB
                                   ) {
                                    // ここに到達した時点で未対応機種が確定
                                    errorPrinterChanged = true;
                                    // Even with a supported non-sensor type, non-separator mode is
                                    // kept only for a fixed list of printer numbers. For other
                                    // printers a substitute sensor is set here, and a warning is
                                    // added only if the displayed sensor name changes.
                                    Object currentSensorType = SensorType;
                                    // GetSubstituteSensorType has no case for the non-sensor
                                    // types, so its fallback chain picks the first available label
                                    // subtype, label, tag or journal.
                                    Object substuteSensorType = GetSubstituteSensorType( currentSensorType
                                                                                       , newSheetInfo
                                                                                       , newExtendedCommandInfo
                                                                                       );
                                    SensorType = substuteSensorType;
                                    // 表示名が切り替わる場合は警告メッセージを通知
                                    SensorTypeConverter sensorTypeConverter = new SensorTypeConverter();
                                    String beforeName = sensorTypeConverter.ConvertToString( currentSensorType );
                                    String afterName = sensorTypeConverter.ConvertToString( substuteSensorType );
                                    if ( !string.Equals( beforeName, afterName ) ) {
                                        string message = string.Format( System.Globalization.CultureInfo.InvariantCulture
                                                                      , MessageString.ChangePrinterSheetTypeChanged
                                                                      , beforeName
                                                                      , afterName
                                                                      );
                                        OperationMessage operationMessage = new OperationMessage( MessageSeverity.Warning
                                                                                                , string.Empty
                                                                                                , string.Empty
                                                                                                , message
                                                                                                );
                                        result.Add( operationMessage );
                                    }
                                }
                                break;
                            case SheetTypes.NotSensorPos:
                                if ( !newSheetInfo.IsAvailableNotSensorPosLabel ) {
                                    throw new InvalidOperationException();
                                }
                                // ノンセパ位置印字可能であっても、機種判定
                                if ( NonSeparatorLabel
                                  && newPrinterNo != 45 // L52m
                                  && newPrinterNo != 54 // L53
                                  && newPrinterNo != 55 // L56
                                  && newPrinterNo != 48 // L57D
                                  && newPrinterNo != 49 // L58
                                  && newPrinterNo != 56 // L59
                                  && newPrinterNo != 70 // L101
                                  && newPrinterNo != 71 // L102FA
                                  && newPrinterNo != 72 // L102FB
                                   ) {
                                    // ここに到達した時点で未対応機種が確定
                                    errorPrinterChanged = true;
                                    // Same fixed-list check and substitution as for NotSensorSize.
                                    Object currentSensorType = SensorType;
                                    Object substuteSensorType = GetSubstituteSensorType( currentSensorType
                                                                                       , newSheetInfo
                                                                                       , newExtendedCommandInfo
                                                                                       );
                                    SensorType = substuteSensorType;
                                    // 表示名が切り替わる場合は警告メッセージを通知
                                    SensorTypeConverter sensorTypeConverter = new SensorTypeConverter();
                                    String beforeName = sensorTypeConverter.ConvertToString( currentSensorType );
                                    String afterName = sensorTypeConverter.ConvertToString( substuteSensorType );
                                    if ( !string.Equals( beforeName, afterName ) ) {
                                        string message = string.Format( System.Globalization.CultureInfo.InvariantCulture
                                                                      , MessageString.ChangePrinterSheetTypeChanged
                                                                      , beforeName
                                                                      , afterName
                                                                      );
                                        OperationMessage operationMessage = new OperationMessage( MessageSeverity.Warning
                                                                                                , string.Empty
                                                                                                , string.Empty
                                                                                                , message
                                                                                                );
                                        result.Add( operationMessage );
                                    }
                                }
                                break;
                            case SheetTypes.VariableSizeNotSensorSize:
                                if ( !newSheetInfo.IsAvailableVariableSizeNotSensorSize ) {
                                    // The flag is switched off before throwing, which restores the
                                    // saved gaps, so the substitute type starts outside
                                    // non-separator mode.
                                    NonSeparatorLabel = false;       // 可変長連続用紙の選択が不可な場合はノンセパ印字位置指定フラグを切る
                                    throw new InvalidOperationException();
                                }
                                break;
                            default:
                                throw new InvalidOperationException();
                        }
                    } else if ( checkSensorType is LabelSubTypes ) {
                        // ラベルサブタイプ
                        switch ( (LabelSubTypes)checkSensorType ) {
                            case LabelSubTypes.NotSpecified:
                                if ( !newSheetInfo.IsAvailableNotSpecifiedLabel ) {
                                    throw new InvalidOperationException();
                                }
                                // A NotSpecified subtype in non-separator mode also needs
                                // non-separator support on the new printer.
                                if ( NonSeparatorLabel && !newSheetInfo.IsAvailableNonSeparatorLabel ) {
                                    throw new InvalidOperationException();
                                }
                                break;
                            case LabelSubTypes.BarlabeFixed:
                                if ( !newSheetInfo.IsAvailableBarlabeFixedLabel ) {
                                    throw new InvalidOperationException();
                                }
                                break;
                            case LabelSubTypes.BarlabeFree:
                                if ( !newSheetInfo.IsAvailableBarlabeFreeLabel ) {
                                    throw new InvalidOperationException();
                                }
                                break;
                            case LabelSubTypes.PetitLapin:
                                if ( !newSheetInfo.IsAvailablePetitLapinLabel ) {
                                    throw new InvalidOperationException();
                                }
                                break;
                            default:
                                throw new InvalidOperationException();
                        }
                    } else {
                        throw new InvalidOperationException();
                    }
                } catch {
                    // 各センサの存在判定で対応外となった場合は代替センサへ置き換える
                    errorPrinterChanged = true;
                    // Substitution path: the sheet display name is captured before and after the
                    // substitute sensor is assigned through the SensorType setter, which may also
                    // park or restore the gaps. A warning is added for the sheet name and for the
                    // sensor name whenever either one changed.
                    String beforeSheetName;
                    String afterSheetName;
                    SheetTypes sheetType;
                    Object currentSensorType;
                    Object substuteSensorType;

                    // 用紙切り替えによる用紙表示名の変更
                    sheetType = mLayoutFileSettings.SheetType;
                    beforeSheetName = getSheetName( sheetType, NonSeparatorLabel );
                    currentSensorType = SensorType; // LabelSubTypeのGet設定がラベルサブタイプの値を返却しない場合はSheetTypeを返却。そのため柔軟に対応
                    substuteSensorType = GetSubstituteSensorType( currentSensorType, newSheetInfo, newExtendedCommandInfo );
                    SensorType = substuteSensorType;
                    sheetType = mLayoutFileSettings.SheetType;
                    // The after-name treats non-separator mode as on only when the new printer
                    // supports it, because NonSeparatorLabel still reflects the old printer at
                    // this point.
                    afterSheetName = getSheetName( sheetType, NonSeparatorLabel && newSheetInfo.IsAvailableNonSeparatorLabel );
                    if ( !string.Equals( beforeSheetName, afterSheetName ) ) {
                        String message = string.Format( System.Globalization.CultureInfo.InvariantCulture
                                                      , MessageString.ChangePrinterSheetNameChanged
                                                      , beforeSheetName
                                                      , afterSheetName
                                                      );
                        OperationMessage operationMessage = new OperationMessage( MessageSeverity.Warning
                                                                                , string.Empty
                                                                                , string.Empty
                                                                                , message
                                                                                );
                        result.Add( operationMessage );
                    }

                    // センサ切り替わり
                    SensorTypeConverter sensorTypeConverter = new SensorTypeConverter();
                    String beforeName = sensorTypeConverter.ConvertToString( currentSensorType );
                    String afterName = sensorTypeConverter.ConvertToString( substuteSensorType );
                    if ( !string.Equals( beforeName, afterName ) ) {
                        String message = string.Format( System.Globalization.CultureInfo.InvariantCulture
                                                      , MessageString.ChangePrinterSheetTypeChanged
                                                      , beforeName
                                                      , afterName
                                                      );
                        OperationMessage operationMessage = new OperationMessage( MessageSeverity.Warning
                                                                                , string.Empty
                                                                                , string.Empty
                                                                                , message
                                                                                );
                        result.Add( operationMessage );
                    }
                }

                // サブタイプ不正印字可能チェック（後）
                if ( !errorPrinterChanged ) {
                    // When nothing was substituted, an ImarkLabel without a subtype is checked for
                    // how the new printer would display it. Only a warning is produced; this block
                    // does not change the stored settings.
                    Object sensorType = SensorType;
                    if ( sensorType is SheetTypes && (SheetTypes)sensorType == SheetTypes.ImarkLabel ) {
                        // ［用紙タイプ＝識別マーク検出ラベル］
                        if ( mLayoutFileSettings.LabelSubType == LabelSubTypes.NotInUse && newSheetInfo != null ) {
                            // ラベルサブタイプ指定：後入力分のみ
                            // ラベルサブタイプ指定：後機種ラベルセンサ・有り
                            // ラベルサブタイプ指定 設定タイプ：指定しない
                            //   ↓
                            // ラベルサブタイプ指定：デフォルトのみid=""
                            // ラベルサブタイプ指定 設定タイプ：指定しない
                            if ( newSheetInfo.IsAvailableLabelSubTypeOnly
                              && newSheetInfo.IsAvailableNotSpecifiedLabel ) {
                                // ［用紙タイプ＝識別マーク検出ラベル＋ラベルサブタイプ指定：後入力分のみ＋後機種ラベルセンサ・有り１］
                                sensorType = LabelSubTypes.NotSpecified;
                            } else if ( newSheetInfo.IsAvailableSheetTypeAndImarkSensorCommand
                                     && newSheetInfo.IsAvailableNotSpecifiedLabel ) {
                                // ［用紙タイプ＝識別マーク検出ラベル＋前機種ラベルセンサ・有り＋後機種ラベルセンサ・有り３］
                                sensorType = LabelSubTypes.NotSpecified;
                            }
                        }
                        SensorTypeConverter converter = new SensorTypeConverter();
                        // Converter strings are compared, so a change that keeps the same display
                        // text produces no warning.
                        String currentSensorTypeForMessage = converter.ConvertToString( SensorType );
                        String substuteSensorTypeorMessage = converter.ConvertToString( sensorType );
                        if ( !string.Equals( currentSensorTypeForMessage, substuteSensorTypeorMessage ) ) {
                            String ms = string.Format( System.Globalization.CultureInfo.InvariantCulture
                                                     , MessageString.ChangePrinterSheetTypeChanged
                                                     , currentSensorTypeForMessage
                                                     , substuteSensorTypeorMessage
                                                     );
                            OperationMessage operationMessage = new OperationMessage( MessageSeverity.Warning, string.Empty, string.Empty, ms );
                            result.Add( operationMessage );
                        }
                    }
                }

                // Width and height are clamped to the new printer's limits, computed with the
                // current gaps. The maximum is applied last, so it wins if the minimum exceeds it.
                // Example: width 120 with limits 20 to 104 becomes 104.
                decimal minWidth = GetSheetWidthMin( newPrinterInfo );
                decimal maxWidth = GetSheetWidthMax( newPrinterInfo );
                decimal beforeWidth = this.SheetWidth;
                beforeWidth = Math.Max( beforeWidth, minWidth );
                beforeWidth = Math.Min( beforeWidth, maxWidth );
                // Assigning through the property also refreshes the rounded integer width and sets
                // the changed flag when the value moves.
                this.SheetWidth = beforeWidth;

                decimal minHeight = GetSheetHeightMin( newPrinterInfo );
                decimal maxHeight = GetSheetHeightMax( newPrinterInfo );
                decimal beforeHeight = this.SheetHeight;
                beforeHeight = Math.Max( beforeHeight, minHeight );
                beforeHeight = Math.Min( beforeHeight, maxHeight );
                this.SheetHeight = beforeHeight;

                #region 速度指定
                //--------------------
                // 速度指定
                //--------------------
                IList<PrinterSpeedInfo> beforeSpeeds = currentPrinterInfo.OperationInfo.Speeds;
                // Speed is an index, so it is mapped by value. The old index is clamped to the old
                // list, its value is matched to the nearest value in the new list, and ties keep
                // the earlier entry. Example: old values 50, 100 and 150 with index 2, and new
                // values 60 and 120, pick index 1.
                if ( beforeSpeeds.Count <= 0 ) {
                    IsSpeedEnabled = false;
                    // An old printer without speeds gives nothing to map, so speed selection is
                    // switched off and the new printer's default index is used.
                    Speed = newOperationInfo.SpeedDefaultIndex;
                } else {
                    IList<PrinterSpeedInfo> afterSpeeds = newOperationInfo.Speeds;
                    decimal beforeValue = beforeSpeeds[ Math.Min( Speed, beforeSpeeds.Count - 1 ) ].Value;
                    PrinterSpeedInfo choiceInfo = null;
                    foreach ( PrinterSpeedInfo speedInfo in afterSpeeds ) {
                        if ( choiceInfo == null ) {
                            choiceInfo = speedInfo;
                        } else {
                            decimal lastChoiceDistance = Math.Abs( beforeValue - choiceInfo.Value );
                            decimal currentDistance = Math.Abs( beforeValue - speedInfo.Value );
                            if ( currentDistance < lastChoiceDistance ) {
                                choiceInfo = speedInfo;
                            }
                        }
                    }
                    // An empty new list switches speed selection off and resets the index to 0.
                    if ( choiceInfo == null ) {
                        IsSpeedEnabled = false;
                        Speed = 0;
                    } else {
                        Speed = afterSpeeds.IndexOf( choiceInfo );
                    }
                }
                #endregion

                #region 濃度指定
                //--------------------
                // 濃度指定
                //--------------------
                IList<PrinterDepthInfo> beforeDepths = currentPrinterInfo.OperationInfo.Depths;
                // Depth follows the same nearest-value mapping as speed, with the same empty-list
                // fallbacks.
                if ( beforeDepths.Count <= 0 ) {
                    IsDepthEnabled = false;
                    Depth = newOperationInfo.DepthDefaultIndex;
                } else {
                    IList<PrinterDepthInfo> afterDepths = newOperationInfo.Depths;
                    decimal beforeValue = beforeDepths[ Math.Min( Depth, beforeDepths.Count - 1 ) ].Value;
                    PrinterDepthInfo choiceInfo = null;
                    foreach ( PrinterDepthInfo depthInfo in afterDepths ) {
                        if ( choiceInfo == null ) {
                            choiceInfo = depthInfo;
                        } else {
                            decimal lastChoiceDistance = Math.Abs( beforeValue - choiceInfo.Value );
                            decimal currentDistance = Math.Abs( beforeValue - depthInfo.Value );
                            if ( currentDistance < lastChoiceDistance ) {
                                choiceInfo = depthInfo;
                            }
                        }
                    }
                    if ( choiceInfo == null ) {
                        IsDepthEnabled = false;
                        Depth = 0;
                    } else {
                        Depth = afterDepths.IndexOf( choiceInfo );
                    }
                }
                #endregion

                // Sort marks are cleared only when the new printer lacks them; otherwise the
                // stored flag is kept.
                if ( !newOperationInfo.IsAvailableSortMark ) {
                    IsSortingMark = false;
                }

                // 用紙カット（切取位置指定）
                if ( !newOperationInfo.IsAvailableSheetCut ) {
                    // Without sheet-cut support, every cutting mode falls back to NoCut. The
                    // switch reads the effective CutterAction, so a mode that already reads NoCut
                    // stays stored as it was.
                    switch ( CutterAction ) {
                        case CutterActions.EachCut:
                        case CutterActions.EachSetCut:
                        case CutterActions.SpecificationSetCut:
                        case CutterActions.SpecificationCut:
                            CutterAction = CutterActions.NoCut;
                            break;
                    }
                }
                // Without ejection-cut support, both the ejection cut mode and the automatic
                // ejection flag are cleared.
                if ( !newOperationInfo.IsAvailableEjectionCut ) {
                    // 切取指定がある場合は、クリアを行う
                    if ( CutterAction == CutterActions.EjectionCut ) {
                        CutterAction = CutterActions.NoCut;
                    }
                    EjectionCut = false;
                }

                int cutSheetsMax = newOperationInfo.SheetCutMax;
                // A printer maximum of 0 or less is treated as 1. Example: CutSheets 10 with
                // maximum 0 becomes 1.
                if ( cutSheetsMax <= 0 ) {
                    cutSheetsMax = 1;
                }
                CutSheets = Math.Min( CutSheets, cutSheetsMax );

                // 切取位置（mm）範囲外は範囲内に収める
                int positionMin = newOperationInfo.CutPositionMin;
                int positionMax = newOperationInfo.CutPositionMax;
                // The limits are in dots, so the stored position is converted to dots, clamped and
                // converted back. When both limits are zero, or the minimum is above the maximum,
                // the position is kept. Example: limits 80 to 400 and a position converting to 500
                // dots give DotToMm(400).
                if ( positionMin != 0 || positionMax != 0 ) {
                    if ( positionMin <= positionMax ) {
                        // プリンタ情報の数値[1/100mm]がドットで保持。数値一致せず変換する必要がある
                        PrinterBasicInfo printerBasicInfo = newPrinterInfo.BasicInfo;
                        int dotValue = printerBasicInfo.MmToDot( (float)CutPosition );
                        if ( dotValue < positionMin || positionMax < dotValue ) {
                            dotValue = Math.Max( dotValue, positionMin );
                            dotValue = Math.Min( dotValue, positionMax );
                            CutPosition = (decimal)printerBasicInfo.DotToMm( dotValue );
                        }
                    }
                }
                // 通貨記号
                CurrencySymbol = CurrencySymbol;
                // 少数点・特殊記号
                CurrencyDecimalSeparator = CurrencyDecimalSeparator; // 設定言語によって記号が違うため、設定し直す
                // These self-assignments write the effective values, which may be the old device's
                // defaults, into the stored fields, so an empty stored value no longer follows the
                // device. They do not set the changed flag, because the effective value stays the
                // same.
                CurrencyGroupSeparator = CurrencyGroupSeparator;

                // プリンタ切り替え執行を行う
                mLayoutFileSettings.PrinterNo = newPrinterNo;
                // The new identifiers are stored last, after every property above has been judged
                // against the old device.
                mLayoutFileSettings.InputDeviceType = newInputDeviceType;
                mIsChanged = true;
            }
            // The new device is cached in every case, including when the identifiers were already
            // equal.
            mDeviceInfo = newDeviceInfo;

            return result;
        }

        /// <summary>
        /// Display name for a sheet type in change warnings. ImarkLabel and any unlisted type
        /// depend on the non-separator flag passed in.
        /// </summary>
        private static string getSheetName( SheetTypes sheetType, bool isNonSeparatorLabel ) {
            string result = string.Empty;

            switch ( sheetType ) {
                case SheetTypes.GapLabel:                  // ラベル用紙（ギャップ動作）
                    result = DisplayString.SheetFormatFreeSizeLabel;
                    break;
                case SheetTypes.CenterHoleTag:             // 手書丸穴付きタグ
                case SheetTypes.SideHoleTag:               // 手書切込始点付丸穴タグ
                case SheetTypes.RAngleTag:                 // 丸角付きタグ
                case SheetTypes.ImarkTag:                  // 印字マーク付きタグ
                case SheetTypes.SingleThreadTag:           // ハギレタグ用紙
                case SheetTypes.SingleTag:                 // 切り込み片面タグ用紙
                case SheetTypes.TagNotSpecified:           // タグ用紙
                    result = DisplayString.SheetFormatFreeSizeTag;
                    break;
                case SheetTypes.JournalFeedBySize:         // ジャーナル用紙（給紙）
                case SheetTypes.JournalNoFeed:             // ジャーナル用紙（無送り）
                case SheetTypes.JournalVariableSize:       // ジャーナル用紙（用紙サイズ変更なし）
                case SheetTypes.JournalNotSpecified:       // ジャーナル用紙
                    result = DisplayString.SheetFormatFreeSizeJournal;
                    break;
                case SheetTypes.VariableSizeJournalFeedBySize:   // 可変長ジャーナル用紙（基本動作としてサイズ追従する。）（給紙動作）
                    result = DisplayString.SheetFormatVariableSizeJournal;
                    break;
                case SheetTypes.IntermediateImarkDivided2:       // 込み合った中間識別マーク用紙Ⅱ（センサ仕様）
                case SheetTypes.IntermediateImarkDivided3:       // 込み合った中間識別マーク用紙Ⅲ（センサ仕様）
                case SheetTypes.IntermediateImarkDivided4:       // 込み合った中間識別マーク用紙Ⅳ（センサ仕様）
                    result = DisplayString.SheetFormatFreeSizeIntermediateImark;
                    break;
                case SheetTypes.NotSensorSize:              // ノンセパ用紙Ⅰ（指定サイズ給紙）
                case SheetTypes.NotSensorPos:               // ノンセパ用紙Ⅱ（連続用紙）
                    result = DisplayString.SheetFormatFreeSizeNonSeparatorLabel;
                    break;
                case SheetTypes.VariableSizeNotSensorSize:  // 連続用紙（無送り）
                    result = DisplayString.SheetFormatVariableSizeNonSeparatorLabel;
                    break;
                case SheetTypes.ImarkLabel:                // 識別マーク検出ラベル
                default:
                    if ( isNonSeparatorLabel ) {
                        result = DisplayString.SheetFormatFreeSizeNonSeparatorLabel;
                    } else {
                        result = DisplayString.SheetFormatFreeSizeLabel;
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Chooses a replacement sensor of the same family that the new sheet info supports; label
        /// sheet types become a label subtype when the printer uses subtypes. Any failure,
        /// including a type with no case such as the non-sensor types, falls back to trying
        /// subtype, label, tag and journal in that order. ImarkLabel remains if all of them fail.
        /// </summary>
        public static object GetSubstituteSensorType( Object oldSensorType
                                                    , PrinterSheetInfo newSheetInfo
                                                    , InputDeviceExtendedCommandInfo newExtendedCommandInfo
                                                    ) {
            Object result;
            try {
                if ( oldSensorType is SheetTypes ) {          // センサ指定この時点ではキャスト不可の型は判定で除外済み
                    switch ( (SheetTypes)oldSensorType ) {
                        case SheetTypes.ImarkLabel:
                        case SheetTypes.GapLabel:
                            if ( newSheetInfo.IsAvailableLabelSubTypeOnly ) {
                                result = GetAvailableLabelSubType( newSheetInfo );
                            } else if ( newSheetInfo.IsAvailableSheetTypeAndImarkSensorCommand ) {
                                result = GetAvailableLabelSubType( newSheetInfo );
                            } else {
                                result = GetAvailableLabel( newSheetInfo );
                            }
                            break;
                        case SheetTypes.CenterHoleTag:
                        case SheetTypes.SideHoleTag:
                        case SheetTypes.RAngleTag:
                        case SheetTypes.ImarkTag:
                        case SheetTypes.SingleThreadTag:
                        case SheetTypes.SingleTag:
                        case SheetTypes.TagNotSpecified:
                            result = GetAvailableTag( newSheetInfo );
                            break;
                        case SheetTypes.JournalFeedBySize:
                        case SheetTypes.JournalNoFeed:
                        case SheetTypes.JournalVariableSize:
                        case SheetTypes.VariableSizeJournalFeedBySize:
                        case SheetTypes.JournalNotSpecified:
                            result = GetAvailableJournal( newSheetInfo, newExtendedCommandInfo );
                            break;
                        case SheetTypes.IntermediateImarkDivided2:
                        case SheetTypes.IntermediateImarkDivided3:
                        case SheetTypes.IntermediateImarkDivided4:
                            result = GetAvailableIntermediateImark( newSheetInfo );
                            break;
                        default:
                            throw new InvalidOperationException();
                    }
                } else if ( oldSensorType is LabelSubTypes ) {
                    // 要望によりラベル情報は引き継ぐ
                    result = GetAvailableLabelSubType( newSheetInfo );
                } else {
                    throw new InvalidOperationException();
                }
            } catch {         // 切り替え判定のため万が一新しい機種が存在しなかった場合は、識別マーク検出ラベルを切り替えの場合は、上位でもサポートできないため、判定を下げて判定を行う。
                // notChange starts false, so the first attempt always runs, and each later attempt
                // runs only if every earlier one threw.
                bool notChange = false;
                result = SheetTypes.ImarkLabel;
                if ( !notChange ) {
                    try {
                        result = GetAvailableLabelSubType( newSheetInfo );
                        notChange = true;
                    } catch {
                    }
                }
                if ( !notChange ) {
                    try {
                        result = GetAvailableLabel( newSheetInfo );
                        notChange = true;
                    } catch {
                    }
                }
                if ( !notChange ) {
                    try {
                        result = GetAvailableTag( newSheetInfo );
                        notChange = true;
                    } catch {
                    }
                }
                if ( !notChange ) {
                    try {
                        result = GetAvailableJournal( newSheetInfo, newExtendedCommandInfo );
                        notChange = true;
                    } catch {
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Keeps the printer's default type when it is a label type; otherwise ImarkLabel, then
        /// GapLabel. It throws InvalidOperationException when neither is available, which the
        /// fallback chain in GetSubstituteSensorType relies on.
        /// </summary>
        public static SheetTypes GetAvailableLabel( PrinterSheetInfo sheetInfo ) {
            SheetTypes result;
            SheetTypes defaultType = sheetInfo.TypeDefault;
            switch ( defaultType ) {
                case SheetTypes.ImarkLabel:
                case SheetTypes.GapLabel:
                    result = defaultType;
                    break;
                default:
                    if ( sheetInfo.IsAvailableImarkLabel ) {
                        result = SheetTypes.ImarkLabel;
                    } else if ( sheetInfo.IsAvailableGapLabel ) {
                        result = SheetTypes.GapLabel;
                    } else {
                        throw new InvalidOperationException();
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Same default-first rule for the seven tag types, checked in a fixed order.
        /// </summary>
        public static SheetTypes GetAvailableTag( PrinterSheetInfo sheetInfo ) {
            SheetTypes result;
            SheetTypes defaultType = sheetInfo.TypeDefault;
            switch ( defaultType ) {
                case SheetTypes.CenterHoleTag:
                case SheetTypes.SideHoleTag:
                case SheetTypes.RAngleTag:
                case SheetTypes.ImarkTag:
                case SheetTypes.SingleThreadTag:
                case SheetTypes.SingleTag:
                case SheetTypes.TagNotSpecified:
                    result = defaultType;
                    break;
                default:
                    if ( sheetInfo.IsAvailableCenterHoleTag ) {
                        result = SheetTypes.CenterHoleTag;
                    } else if ( sheetInfo.IsAvailableSideHoleTag ) {
                        result = SheetTypes.SideHoleTag;
                    } else if ( sheetInfo.IsAvailableCornerRoundTag ) {
                        result = SheetTypes.RAngleTag;
                    } else if ( sheetInfo.IsAvailableImarkTag ) {
                        result = SheetTypes.ImarkTag;
                    } else if ( sheetInfo.IsAvailableSingleThreadTag ) {
                        result = SheetTypes.SingleThreadTag;
                    } else if ( sheetInfo.IsAvailableSingleTag ) {
                        result = SheetTypes.SingleTag;
                    } else if ( sheetInfo.IsAvailableTagNotSpecified ) {
                        result = SheetTypes.TagNotSpecified;
                    } else {
                        throw new InvalidOperationException();
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Same rule for journals. The two variable-size journal types are offered only with the
        /// matching extended command capability, and VariableSizeJournalFeedBySize is tried last.
        /// </summary>
        public static SheetTypes GetAvailableJournal( PrinterSheetInfo sheetInfo
                                                    , InputDeviceExtendedCommandInfo extendedCommandInfo
                                                    ) {
            SheetTypes result;
            SheetTypes defaultType = sheetInfo.TypeDefault;
            switch ( defaultType ) {
                case SheetTypes.JournalFeedBySize:
                case SheetTypes.JournalNoFeed:
                case SheetTypes.JournalVariableSize:
                case SheetTypes.VariableSizeJournalFeedBySize:
                case SheetTypes.JournalNotSpecified:
                    result = defaultType;
                    break;
                default:
                    if ( sheetInfo.IsAvailableJournalFeedBySize ) {
                        result = SheetTypes.JournalFeedBySize;
                    } else if ( sheetInfo.IsAvailableJournalNoFeed ) {
                        result = SheetTypes.JournalNoFeed;
                    } else if ( sheetInfo.IsAvailableJournalVariableSize
                             && extendedCommandInfo.IsAvailableVariableSizeSheet ) {
                        result = SheetTypes.JournalVariableSize;
                    } else if ( sheetInfo.IsAvailableJournalNotSpecified ) {
                        result = SheetTypes.JournalNotSpecified;
                    } else if ( sheetInfo.IsAvailableVariableSizeJournalFeedBySize
                             && extendedCommandInfo.IsELabeAvailableVariableSizeSheet ) {
                        result = SheetTypes.VariableSizeJournalFeedBySize;
                    } else {
                        throw new InvalidOperationException();
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Same rule for the intermediate mark types, trying the two-section type first.
        /// </summary>
        public static SheetTypes GetAvailableIntermediateImark( PrinterSheetInfo sheetInfo ) {
            SheetTypes result;
            SheetTypes defaultType = sheetInfo.TypeDefault;
            switch ( defaultType ) {
                case SheetTypes.IntermediateImarkDivided2:
                case SheetTypes.IntermediateImarkDivided3:
                case SheetTypes.IntermediateImarkDivided4:
                    result = defaultType;
                    break;
                default:
                    if ( sheetInfo.IsAvailableIntermediateImarkDivided2 ) {
                        result = SheetTypes.IntermediateImarkDivided2;
                    } else if ( sheetInfo.IsAvailableIntermediateImarkDivided3 ) {
                        result = SheetTypes.IntermediateImarkDivided3;
                    } else if ( sheetInfo.IsAvailableIntermediateImarkDivided4 ) {
                        result = SheetTypes.IntermediateImarkDivided4;
                    } else {
                        throw new InvalidOperationException();
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Picks the first available subtype in the order NotSpecified, BarlabeFixed, BarlabeFree,
        /// PetitLapin, and throws when the printer offers none.
        /// </summary>
        public static LabelSubTypes GetAvailableLabelSubType( PrinterSheetInfo sheetInfo ) {
            LabelSubTypes result;
            if ( sheetInfo.IsAvailableNotSpecifiedLabel ) {
                result = LabelSubTypes.NotSpecified;
            } else if ( sheetInfo.IsAvailableBarlabeFixedLabel ) {
                result = LabelSubTypes.BarlabeFixed;
            } else if ( sheetInfo.IsAvailableBarlabeFreeLabel ) {
                result = LabelSubTypes.BarlabeFree;
            } else if ( sheetInfo.IsAvailablePetitLapinLabel ) {
                result = LabelSubTypes.PetitLapin;
            } else {
                throw new InvalidOperationException();
            }
            return result;
        }

        /// <summary>
        /// Checks the effective sensor against the current printer and input device, both of which
        /// must be resolved, and throws InvalidOperationException with a formatted message when it
        /// is unsupported. It covers EtkD, which the check in ChangePrinter has no case for, and it
        /// never substitutes.
        /// </summary>
        public void ValidateSensorType() {
            Boolean available;
            Object sensorType = this.SensorType;
            PrinterSheetInfo sheetInfo = PrinterInfo.SheetInfo;
            InputDeviceExtendedCommandInfo extendedCommandInfo = InputDeviceInfo.ExtendedCommandInfo;
            if ( sensorType is SheetTypes ) {          // センサ指定この時点ではキャスト不可の型は判定で除外済み
                switch ( (SheetTypes)sensorType ) {
                    case SheetTypes.ImarkLabel:
                        available = sheetInfo.IsAvailableImarkLabel;
                        break;
                    case SheetTypes.GapLabel:
                        available = sheetInfo.IsAvailableGapLabel;
                        break;
                    case SheetTypes.CenterHoleTag:
                        available = sheetInfo.IsAvailableCenterHoleTag;
                        break;
                    case SheetTypes.SideHoleTag:
                        available = sheetInfo.IsAvailableSideHoleTag;
                        break;
                    case SheetTypes.RAngleTag:
                        available = sheetInfo.IsAvailableCornerRoundTag;
                        break;
                    case SheetTypes.ImarkTag:
                        available = sheetInfo.IsAvailableImarkTag;
                        break;
                    case SheetTypes.SingleThreadTag:
                        available = sheetInfo.IsAvailableSingleThreadTag;
                        break;
                    case SheetTypes.SingleTag:
                        available = sheetInfo.IsAvailableSingleTag;
                        break;
                    case SheetTypes.TagNotSpecified:
                        available = sheetInfo.IsAvailableTagNotSpecified;
                        break;
                    case SheetTypes.JournalFeedBySize:
                        available = sheetInfo.IsAvailableJournalFeedBySize;
                        break;
                    case SheetTypes.JournalNoFeed:
                        available = sheetInfo.IsAvailableJournalNoFeed;
                        break;
                    case SheetTypes.JournalVariableSize:
                        available = sheetInfo.IsAvailableJournalVariableSize
                                 && extendedCommandInfo.IsAvailableVariableSizeSheet;
                        break;
                    case SheetTypes.VariableSizeJournalFeedBySize:
                        available = sheetInfo.IsAvailableVariableSizeJournalFeedBySize
                                 && extendedCommandInfo.IsELabeAvailableVariableSizeSheet;
                        break;
                    case SheetTypes.JournalNotSpecified:
                        available = sheetInfo.IsAvailableJournalNotSpecified;
                        break;
                    case SheetTypes.IntermediateImarkDivided2:
                        available = sheetInfo.IsAvailableIntermediateImarkDivided2;
                        break;
                    case SheetTypes.IntermediateImarkDivided3:
                        available = sheetInfo.IsAvailableIntermediateImarkDivided3;
                        break;
                    case SheetTypes.IntermediateImarkDivided4:
                        available = sheetInfo.IsAvailableIntermediateImarkDivided4;
                        break;
                    case SheetTypes.NotSensorSize:
                        available = sheetInfo.IsAvailableNotSensorSizeLabel;
                        break;
                    case SheetTypes.NotSensorPos:
                        available = sheetInfo.IsAvailableNotSensorPosLabel;
                        break;
                    case SheetTypes.VariableSizeNotSensorSize:
                        available = sheetInfo.IsAvailableVariableSizeNotSensorSize;
                        break;
                    case SheetTypes.EtkD:
                        available = sheetInfo.IsAvailableEtkD;
                        break;
                    default:            // センサ指定
                        available = false;
                        break;
                }
            } else if ( sensorType is LabelSubTypes ) {
                switch ( (LabelSubTypes)sensorType ) {
                    case LabelSubTypes.NotSpecified:
                        available = sheetInfo.IsAvailableNotSpecifiedLabel;
                        break;
                    case LabelSubTypes.BarlabeFixed:
                        available = sheetInfo.IsAvailableBarlabeFixedLabel;
                        break;
                    case LabelSubTypes.BarlabeFree:
                        available = sheetInfo.IsAvailableBarlabeFreeLabel;
                        break;
                    case LabelSubTypes.PetitLapin:
                        available = sheetInfo.IsAvailablePetitLapinLabel;
                        break;
                    default:            // センサ指定
                        available = false;
                        break;
                }
            } else {
                available = false;
            }
            if ( !available ) {
                // The message uses the SensorType property's TypeConverter when one is found, and
                // the enum's ToString otherwise.
                PropertyDescriptor sensorTypeProperty = TypeDescriptorUtility.GetProperty( this, "SensorType", false );
                TypeConverter sensorTypeConverter = sensorTypeProperty == null ? null : sensorTypeProperty.Converter;
                String currentSensorTypeForMessage;
                if ( sensorTypeConverter == null ) {
                    currentSensorTypeForMessage = sensorType.ToString();
                } else {
                    currentSensorTypeForMessage = sensorTypeConverter.ConvertToString( sensorType );
                }
                String ms = string.Format( ErrorMessage.NotSupportedSheetTypeError, currentSensorTypeForMessage );
                throw new InvalidOperationException( ms );
            }
        }
        #endregion

        /// <summary>
        /// Gives the project these file settings as its default layout settings; nothing is
        /// assigned when there are none.
        /// </summary>
        public void SetProjectFile( ProjectFile projectFile ) {
            if ( mLayoutFileSettings != null ) {
                projectFile.DefaultLayoutSettings = mLayoutFileSettings;
            }
        }

        /// <summary>
        /// Same as SetProjectFile, for a layout file's Settings.
        /// </summary>
        public void SetLayoutFile( LayoutFile layoutFile ) {
            if ( mLayoutFileSettings != null ) {
                layoutFile.Settings = mLayoutFileSettings;
            }
        }
        #endregion // Public Methods
    }
}
