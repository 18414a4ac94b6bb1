/*
 * Property-grid type converters for layout settings that turn enum values into display strings
 * from DisplayString and turn those exact strings back into enum values. The enums covered are
 * sheet types and label sub-types, sheet rotations, cutter actions and time units. Anything not
 * matched is handed to the base converter. The sheet-type and cutter-action converters also build
 * the drop-down list from the LayoutSettings instance held in the grid context. That list offers
 * the choices the selected printer's sheet and operation info allow, while keeping the currently
 * set value selectable. The converters keep no state of their own, so each list is rebuilt on
 * every call from whatever the settings object holds at that moment.
 */
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace DalleTro.Elements
{
    #region LayoutSettings class converters

    /// <summary>
    /// LayoutSettings.SensorTypeプロパティ
    /// から枚様種類を取得するコンバーター
    /// </summary>
    internal class SensorTypeConverter : TypeConverter
    {
        /// <summary>
        /// インスタンスを別の型に変換し、プロパティグリッド上の表示文字列を変化させる
        /// </summary>
        /// <param name="context">コンテキスト情報</param>
        /// <param name="culture">カルチャ情報</param>
        /// <param name="value">変換元インスタンス</param>
        /// <param name="destinationType">変換後の型</param>
        /// <returns>変形されたインスタンス</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only conversions to string are intercepted. The value may be either a SheetTypes or
            // a LabelSubTypes member, because the standard-value list built in GetStandardValues
            // mixes both enums in one property, so both are matched here.
            if ((destinationType == typeof(string)))
            {
                // A SheetTypes member with no case below falls out of the switch and reaches the
                // base call at the end instead of getting a display string.
                if (value is SheetTypes)
                {
                    switch ((SheetTypes)value)
                    {
                        case SheetTypes.ImarkLabel:
                            return DisplayString.SheetTypesImarkLabel;
                        case SheetTypes.GapLabel:
                            return DisplayString.SheetTypesGapLabel;
                        case SheetTypes.CenterHoleTag:
                            return DisplayString.SheetTypesCenterHoleTag;
                        case SheetTypes.SideHoleTag:
                            return DisplayString.SheetTypesSideHoleTag;
                        case SheetTypes.RAngleTag:
                            return DisplayString.SheetTypesRAngleTag;
                        case SheetTypes.ImarkTag:
                            return DisplayString.SheetTypesImarkTag;
                        case SheetTypes.SingleThreadTag:
                            return DisplayString.SheetTypesSingleThreadTag;
                        case SheetTypes.SingleTag:
                            return DisplayString.SheetTypesSingleTag;
                        case SheetTypes.TagNotSpecified:
                            return DisplayString.SheetTypesTagNotSpecified;
                        case SheetTypes.JournalFeedBySize:
                            return DisplayString.SheetTypesJournalFeedBySize;
                        case SheetTypes.JournalNoFeed:
                            return DisplayString.SheetTypesJournalNoFeed;
                        case SheetTypes.JournalVariableSize:
                            return DisplayString.SheetTypesJournalVariableSize;
                        case SheetTypes.JournalNotSpecified:
                            return DisplayString.SheetTypesJournalNotSpecified;
                        case SheetTypes.VariableSizeJournalFeedBySize:
                            return DisplayString.SheetTypesVariableSizeJournalFeedBySize;
                        case SheetTypes.IntermediateImarkDivided2:
                            return DisplayString.SheetTypesIntermediateImarkDivided2;
                        case SheetTypes.IntermediateImarkDivided3:
                            return DisplayString.SheetTypesIntermediateImarkDivided3;
                        case SheetTypes.IntermediateImarkDivided4:
                            return DisplayString.SheetTypesIntermediateImarkDivided4;
                        case SheetTypes.NotSensorSize:
                            return DisplayString.SheetTypesNotSensorSize;
                        case SheetTypes.NotSensorPos:
                            return DisplayString.SheetTypesNotSensorPos;
                        case SheetTypes.VariableSizeNotSensorSize:
                            return DisplayString.SheetTypesVariableSizeNotSensorSize;
                    }
                }
                else if (value is LabelSubTypes)
                {
                    // LabelSubTypes members get their own DisplayString entries, so a sub-type and
                    // a sheet type with the same underlying number still show different text.
                    switch ((LabelSubTypes)value)
                    {
                        case LabelSubTypes.NotSpecified:
                            return DisplayString.LabelSubTypesNotSpecified;
                        case LabelSubTypes.BarlabeFixed:
                            return DisplayString.LabelSubTypesBarlabeFixed;
                        case LabelSubTypes.BarlabeFree:
                            return DisplayString.LabelSubTypesBarlabeFree;
                        case LabelSubTypes.PetitLapin:
                            return DisplayString.LabelSubTypesPetitLapin;
                    }
                }
            }
            // Reached for non-string targets, for values of other types and for members with no
            // case. TypeConverter's base returns value.ToString() for a string target, which is
            // the enum member name, and throws NotSupportedException for targets it cannot
            // produce.
            return base.ConvertTo(context, culture, value, destinationType);
        }
        /// <summary>
        /// 表示文字列を元に戻す
        /// </summary>
        /// <param name="context">コンテキスト情報</param>
        /// <param name="culture">カルチャ情報</param>
        /// <param name="value">表示文字列</param>
        /// <returns>元に戻された枚様種類</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Reverse of ConvertTo: the grid passes back the chosen display string, and it is
            // compared with ordinal == against each DisplayString entry as that entry reads at
            // call time; the culture argument takes no part.
            string str = value as string;
            if ((str != null))
            {
                // The chain stops at the first match and tests every SheetTypes string before any
                // LabelSubTypes string. If two DisplayString entries had the same text, the
                // SheetTypes member would be returned and the LabelSubTypes one could never be
                // converted back.
                if ((str == DisplayString.SheetTypesImarkLabel))
                {
                    return SheetTypes.ImarkLabel;
                }
                else if ((str == DisplayString.SheetTypesGapLabel))
                {
                    return SheetTypes.GapLabel;
                }
                else if ((str == DisplayString.SheetTypesCenterHoleTag))
                {
                    return SheetTypes.CenterHoleTag;
                }
                else if ((str == DisplayString.SheetTypesSideHoleTag))
                {
                    return SheetTypes.SideHoleTag;
                }
                else if ((str == DisplayString.SheetTypesRAngleTag))
                {
                    return SheetTypes.RAngleTag;
                }
                else if ((str == DisplayString.SheetTypesImarkTag))
                {
                    return SheetTypes.ImarkTag;
                }
                else if ((str == DisplayString.SheetTypesSingleThreadTag))
                {
                    return SheetTypes.SingleThreadTag;
                }
                else if ((str == DisplayString.SheetTypesSingleTag))
                {
                    return SheetTypes.SingleTag;
                }
                else if ((str == DisplayString.SheetTypesTagNotSpecified))
                {
                    return SheetTypes.TagNotSpecified;
                }
                else if ((str == DisplayString.SheetTypesJournalFeedBySize))
                {
                    return SheetTypes.JournalFeedBySize;
                }
                else if ((str == DisplayString.SheetTypesJournalNoFeed))
                {
                    return SheetTypes.JournalNoFeed;
                }
                else if ((str == DisplayString.SheetTypesJournalVariableSize))
                {
                    return SheetTypes.JournalVariableSize;
                }
                else if ((str == DisplayString.SheetTypesJournalNotSpecified))
                {
                    return SheetTypes.JournalNotSpecified;
                }
                else if ((str == DisplayString.SheetTypesVariableSizeJournalFeedBySize))
                {
                    return SheetTypes.VariableSizeJournalFeedBySize;
                }
                else if ((str == DisplayString.SheetTypesIntermediateImarkDivided2))
                {
                    return SheetTypes.IntermediateImarkDivided2;
                }
                else if ((str == DisplayString.SheetTypesIntermediateImarkDivided3))
                {
                    return SheetTypes.IntermediateImarkDivided3;
                }
                else if ((str == DisplayString.SheetTypesIntermediateImarkDivided4))
                {
                    return SheetTypes.IntermediateImarkDivided4;
                }
                else if ((str == DisplayString.SheetTypesNotSensorSize))
                {
                    return SheetTypes.NotSensorSize;
                }
                else if ((str == DisplayString.SheetTypesNotSensorPos))
                {
                    return SheetTypes.NotSensorPos;
                }
                else if ((str == DisplayString.SheetTypesVariableSizeNotSensorSize))
                {
                    return SheetTypes.VariableSizeNotSensorSize;
                }
                else if ((str == DisplayString.LabelSubTypesNotSpecified))
                {
                    // From here on the result is a LabelSubTypes member, so the caller receives
                    // whichever enum the text belongs to and must accept both types.
                    return LabelSubTypes.NotSpecified;
                }
                else if ((str == DisplayString.LabelSubTypesBarlabeFixed))
                {
                    return LabelSubTypes.BarlabeFixed;
                }
                else if ((str == DisplayString.LabelSubTypesBarlabeFree))
                {
                    return LabelSubTypes.BarlabeFree;
                }
                else if ((str == DisplayString.LabelSubTypesPetitLapin))
                {
                    return LabelSubTypes.PetitLapin;
                }
            }
            // Null, non-string values and strings matching no entry go to the plain TypeConverter
            // base, which throws NotSupportedException for them rather than returning a default.
            return base.ConvertFrom(context, culture, value);
        }
        /// <summary>
        /// 列挙値コンバーターの値リストを返す
        /// </summary>
        /// <param name="context">コンテキスト情報</param>
        /// <returns>列挙値コンバーターのリスト</returns>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The list depends on the LayoutSettings object being edited. With a null context or
            // an instance of another type, layoutSettings is null, both later blocks are skipped
            // and an empty list is returned.
            LayoutSettings layoutSettings = context?.Instance as LayoutSettings;
            PrinterInfo printerInfo = layoutSettings?.PrinterInfo;
            InputDeviceInfo inputDeviceInfo = layoutSettings?.InputDeviceInfo;

            // Boxed SheetTypes and LabelSubTypes members share this list, and the order of the Add
            // calls below is the order the drop-down shows.
            List<object> result = new List<object>();

            //プリンターが選択されている場合
            if (printerInfo != null && inputDeviceInfo != null)
            {
                // Both a printer and an input device must be set. sheetInfo gates each choice, and
                // eInfo gates the variable-size choices in addition.
                PrinterSheetInfo sheetInfo = printerInfo.SheetInfo;    //プリンターの枚様情報
                InputDeviceExtendedCommandInfo eInfo = inputDeviceInfo.ExtendedCommandInfo;

                // The three label sub-types come first and are checked even when
                // IsAvailableLabelSubTypeOnly is true.
                if (sheetInfo.IsAvailableBarlabeFixedLabel)
                {
                    result.Add(LabelSubTypes.BarlabeFixed);
                }
                if (sheetInfo.IsAvailableBarlabeFreeLabel)
                {
                    result.Add(LabelSubTypes.BarlabeFree);
                }
                if (sheetInfo.IsAvailablePetitLapinLabel)
                {
                    result.Add(LabelSubTypes.PetitLapin);
                }
                // When the sheet info reports sub-types only, every SheetTypes choice in this
                // block is skipped. At most BarlabeFixed, BarlabeFree, PetitLapin and NotSpecified
                // are then offered, plus the current value.
                if (!sheetInfo.IsAvailableLabelSubTypeOnly)
                {
                    if (sheetInfo.IsAvailableImarkLabel)
                    {
                        result.Add(SheetTypes.ImarkLabel);
                    }
                    if (sheetInfo.IsAvailableGapLabel)
                    {
                        result.Add(SheetTypes.GapLabel);
                    }
                    if (sheetInfo.IsAvailableCenterHoleTag)
                    {
                        result.Add(SheetTypes.CenterHoleTag);
                    }
                    if (sheetInfo.IsAvailableSideHoleTag)
                    {
                        result.Add(SheetTypes.SideHoleTag);
                    }
                    // RAngleTag is offered according to IsAvailableCornerRoundTag; there is no
                    // flag named after RAngleTag itself.
                    if (sheetInfo.IsAvailableCornerRoundTag)
                    {
                        result.Add(SheetTypes.RAngleTag);
                    }
                    if (sheetInfo.IsAvailableImarkTag)
                    {
                        result.Add(SheetTypes.ImarkTag);
                    }
                    if (sheetInfo.IsAvailableSingleThreadTag)
                    {
                        result.Add(SheetTypes.SingleThreadTag);
                    }
                    if (sheetInfo.IsAvailableSingleTag)
                    {
                        result.Add(SheetTypes.SingleTag);
                    }
                    if (sheetInfo.IsAvailableTagNotSpecified)
                    {
                        result.Add(SheetTypes.TagNotSpecified);
                    }
                    if (sheetInfo.IsAvailableJournalFeedBySize)
                    {
                        result.Add(SheetTypes.JournalFeedBySize);
                    }
                    if (sheetInfo.IsAvailableJournalNoFeed)
                    {
                        result.Add(SheetTypes.JournalNoFeed);
                    }
                    // JournalVariableSize needs both the sheet flag and the input device's
                    // IsAvailableVariableSizeSheet; if either is false it is left out.
                    if (sheetInfo.IsAvailableJournalVariableSize && eInfo.IsAvailableVariableSizeSheet)
                    {
                        result.Add(SheetTypes.JournalVariableSize);
                    }
                    if (sheetInfo.IsAvailableJournalNotSpecified)
                    {
                        result.Add(SheetTypes.JournalNotSpecified);
                    }
                    if (sheetInfo.IsAvailableIntermediateImarkDivided2)
                    {
                        result.Add(SheetTypes.IntermediateImarkDivided2);
                    }
                    if (sheetInfo.IsAvailableIntermediateImarkDivided3)
                    {
                        result.Add(SheetTypes.IntermediateImarkDivided3);
                    }
                    if (sheetInfo.IsAvailableIntermediateImarkDivided4)
                    {
                        result.Add(SheetTypes.IntermediateImarkDivided4);
                    }
                    if (sheetInfo.IsAvailableNotSensorSizeLabel)
                    {
                        result.Add(SheetTypes.NotSensorSize);
                    }
                    if (sheetInfo.IsAvailableNotSensorPosLabel)
                    {
                        result.Add(SheetTypes.NotSensorPos);
                    }
                    // These two variable-size entries are gated by
                    // IsELabeAvailableVariableSizeSheet, not by the IsAvailableVariableSizeSheet
                    // flag used for JournalVariableSize. The two device flags therefore control
                    // different entries and can disagree.
                    if (sheetInfo.IsAvailableVariableSizeJournalFeedBySize && eInfo.IsELabeAvailableVariableSizeSheet)
                    {
                        result.Add(SheetTypes.VariableSizeJournalFeedBySize);
                    }
                    if (sheetInfo.IsAvailableVariableSizeNotSensorSize && eInfo.IsELabeAvailableVariableSizeSheet)
                    {
                        result.Add(SheetTypes.VariableSizeNotSensorSize);
                    }
                    if (sheetInfo.IsAvailableEtkD)
                    {
                        result.Add(SheetTypes.EtkD);
                    }
                }
                // NotSpecified is added after all sheet types and outside the sub-type-only check,
                // so when available it is the last printer-derived entry.
                if (sheetInfo.IsAvailableNotSpecifiedLabel)
                {
                    result.Add(LabelSubTypes.NotSpecified);
                }
            }

            //枚様種類リストにプロパティ値を追加する
            if (layoutSettings != null)
            {
                // Keeps the current value in the list even when the printer flags exclude it. For
                // example, after switching to a printer without GapLabel while GapLabel is set,
                // GapLabel is appended after all other entries. Contains compares boxed enums by
                // type and value, so a SheetTypes and a LabelSubTypes member with the same number
                // are not treated as duplicates.
                object val = layoutSettings.SensorType;

                // 前回の選択値が見つからなかった場合に、前回の選択値をコンボボックスに追加する
                if (!result.Contains(val))
                {
                    result.Add(val);
                }
            }

            //プリンターが選択されている場合
            if (printerInfo != null && inputDeviceInfo != null)
            {
                // This pass runs after the current value was re-added, so ImarkLabel is removed
                // even when it is the property's present value. In that case the returned list
                // does not contain the current value.
                PrinterSheetInfo sheetInfo = printerInfo.SheetInfo;    //プリンターの枚様情報

                //プリンターがImarkラベルのシートタイプとImarkラベルセンサーのコマンドを使用する場合
                if (sheetInfo.IsAvailableSheetTypeAndImarkSensorCommand)
                {
                    SheetTypes sheetType = SheetTypes.ImarkLabel;
                    //枚様種類リストからImarkラベルを削除する
                    if (result.Contains(sheetType))
                    {
                        // At most one ImarkLabel can be in the list, because the re-add above
                        // checks Contains first, so one Remove clears it.
                        result.Remove(sheetType);
                    }
                }
            }
            // With layoutSettings set, the list holds at least the current value, except when that
            // value was ImarkLabel and was just removed. With no printer or no input device, it
            // holds the current value alone.
            return new StandardValuesCollection(result);
        }
        /// <summary>
        /// 標準値リストが取得可能かを返す
        /// </summary>
        /// <param name="context">コンテキスト情報</param>
        /// <returns>true:取得可能/false:取得不可</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // Makes the grid show a drop-down filled by GetStandardValues.
            return true;
        }
        /// <summary>
        /// 標準値リストは排他的か返す
        /// </summary>
        /// <param name="context">コンテキスト情報</param>
        /// <returns>true:排他的(一覧にない値を入力不可)/false:一覧にない値を入力可能</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive makes the grid offer a pick list instead of free text, so the strings
            // reaching ConvertFrom are normally display strings produced by ConvertTo.
            return true;
        }
    }

    /// <summary>
    /// 枚様回転方向の表示文字列を変換するコンバーター
    /// </summary>
    internal class SheetRotationTypesConverter : EnumConverter
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SheetRotationTypesConverter(System.Type type) : base(type)
        {
        }
        /// <summary>
        /// インスタンスを別の型に変換し、プロパティグリッド上の表示文字列を変化させる
        /// </summary>
        /// <param name="context">コンテキスト情報</param>
        /// <param name="culture">カルチャ情報</param>
        /// <param name="value">変換元インスタンス</param>
        /// <param name="destinationType">変換後の型</param>
        /// <returns>変形されたインスタンス</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Unlike SensorTypeConverter this derives from EnumConverter with the enum type passed
            // in, and GetStandardValues is not overridden. The drop-down therefore lists every
            // SheetRotationTypes member that EnumConverter finds, shown through this ConvertTo.
            if (destinationType == typeof(string) && value is SheetRotationTypes)
            {
                switch ((SheetRotationTypes)value)
                {
                    case SheetRotationTypes.Rotation0:
                        return DisplayString.SheetRotationTypesRotation0;
                    case SheetRotationTypes.Rotation90:
                        return DisplayString.SheetRotationTypesRotation90;
                    case SheetRotationTypes.Rotation180:
                        return DisplayString.SheetRotationTypesRotation180;
                    case SheetRotationTypes.Rotation270:
                        return DisplayString.SheetRotationTypesRotation270;
                }
            }
            // Non-string targets and unmatched values are handled by EnumConverter, which for a
            // string target formats the member name.
            return base.ConvertTo(context, culture, value, destinationType);
        }
        /// <summary>
        /// 表示文字列を元に戻す
        /// </summary>
        /// <param name="context">コンテキスト情報</param>
        /// <param name="culture">カルチャ情報</param>
        /// <param name="value">表示文字列</param>
        /// <returns>元に戻された枚様回転方向</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string str = value as string;
            if (str != null)
            {
                // Exact ordinal match on the current DisplayString text; the first equal entry
                // wins.
                if (str == DisplayString.SheetRotationTypesRotation0)
                {
                    return SheetRotationTypes.Rotation0;
                }
                else if (str == DisplayString.SheetRotationTypesRotation90)
                {
                    return SheetRotationTypes.Rotation90;
                }
                else if (str == DisplayString.SheetRotationTypesRotation180)
                {
                    return SheetRotationTypes.Rotation180;
                }
                else if (str == DisplayString.SheetRotationTypesRotation270)
                {
                    return SheetRotationTypes.Rotation270;
                }
            }
            // Unmatched strings go to EnumConverter.ConvertFrom, which parses them as member names
            // ignoring case. A raw name such as Rotation90 is therefore accepted too, and text
            // that is neither throws FormatException.
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>
    /// シートカッター動作時点のリスト
    /// </summary>
    internal class CutterActionsConverter : EnumConverter
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CutterActionsConverter(System.Type type) : base(type)
        {
        }
        /// <summary>
        /// インスタンスを別の型に変換し、プロパティグリッド上の表示文字列を変化させる
        /// </summary>
        /// <param name="context">コンテキスト情報</param>
        /// <param name="culture">カルチャ情報</param>
        /// <param name="value">変換元インスタンス</param>
        /// <param name="destinationType">変換後の型</param>
        /// <returns>変形されたインスタンス</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only string targets with a CutterActions value are mapped; every other case goes to
            // the EnumConverter base below.
            if (destinationType == typeof(string) && value is CutterActions)
            {
                switch ((CutterActions)value)
                {
                    case CutterActions.Default:
                        return DisplayString.CutterActionsDefault;
                    case CutterActions.NoCut:
                        return DisplayString.CutterActionsNoCut;
                    case CutterActions.EachCut:
                        return DisplayString.CutterActionsEachCut;
                    case CutterActions.EachSetCut:
                        return DisplayString.CutterActionsEachSetCut;
                    case CutterActions.SpecificationSetCut:
                        return DisplayString.CutterActionsSpecificationSetCut;
                    case CutterActions.SpecificationCut:
                        return DisplayString.CutterActionsSpecificationCut;
                    case CutterActions.EjectionCut:
                        return DisplayString.CutterActionsEjectionCut;
                    case CutterActions.NotUsed:
                        return DisplayString.CutterActionsNotUsed;
                }
            }
            // Members without a case and non-string targets get EnumConverter's default handling,
            // i.e. the member name for a string target.
            return base.ConvertTo(context, culture, value, destinationType);
        }
        /// <summary>
        /// 表示文字列を元に戻す
        /// </summary>
        /// <param name="context">コンテキスト情報</param>
        /// <param name="culture">カルチャ情報</param>
        /// <param name="value">表示文字列</param>
        /// <returns>元に戻されたシートカッター動作時点</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string str = value as string;
            if (str != null)
            {
                // Same first-match ordinal comparison as the other converters; DisplayString
                // entries are assumed distinct, otherwise the earlier member shadows the later
                // one.
                if (str == DisplayString.CutterActionsDefault)
                {
                    return CutterActions.Default;
                }
                else if (str == DisplayString.CutterActionsNoCut)
                {
                    return CutterActions.NoCut;
                }
                else if (str == DisplayString.CutterActionsEachCut)
                {
                    return CutterActions.EachCut;
                }
                else if (str == DisplayString.CutterActionsEachSetCut)
                {
                    return CutterActions.EachSetCut;
                }
                else if (str == DisplayString.CutterActionsSpecificationSetCut)
                {
                    return CutterActions.SpecificationSetCut;
                }
                else if (str == DisplayString.CutterActionsSpecificationCut)
                {
                    return CutterActions.SpecificationCut;
                }
                else  if (str == DisplayString.CutterActionsEjectionCut)
                {
                    return CutterActions.EjectionCut;
                }
                else if (str == DisplayString.CutterActionsNotUsed)
                {
                    return CutterActions.NotUsed;
                }
            }
            // Falls back to EnumConverter.ConvertFrom, so member names are also accepted and other
            // text throws FormatException.
            return base.ConvertFrom(context, culture, value);
        }
        /// <summary>
        /// 列挙値コンバーターの値リストを返す
        /// </summary>
        /// <param name="context">コンテキスト情報</param>
        /// <returns>列挙値コンバーターのリスト</returns>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Cut choices depend on the edited LayoutSettings and on whether its printer's
            // OperationInfo allows sheet cutting; a null anywhere in that chain makes
            // isAvailableSheetCut false.
            LayoutSettings layoutSettings = context?.Instance as LayoutSettings;
            PrinterInfo printerInfo = layoutSettings?.PrinterInfo;

            PrinterOperationInfo operationInfo = printerInfo?.OperationInfo;
            bool isAvailableSheetCut = operationInfo?.IsAvailableSheetCut ?? false;

            // Built in display order: an optional Default, NoCut, then the set or single-item cut
            // modes, an optional EjectionCut, and NotUsed last.
            List<CutterActions> result = new List<CutterActions>();

            // 選択中が既定値なら既定値を表示
            if (layoutSettings != null && layoutSettings.CutterAction == CutterActions.Default)
            {
                // Default is listed only while it is the current value, so once the user picks
                // something else it disappears from the list and cannot be chosen again.
                result.Add(CutterActions.Default);
            }

            // NoCut is always offered, whatever the printer supports.
            result.Add(CutterActions.NoCut);

            // 複数セットのときは特定条件
            if (layoutSettings != null && layoutSettings.IsSetPrint)
            {
                // プリンターから判断して 項目を有効に or 選択中の値だったら選択肢に含める
                bool isSetChoice = isAvailableSheetCut;

                if (layoutSettings == null)
                {
                    // プリンター未選択時
                    if (isSetChoice)
                    {
                        result.Add(CutterActions.EachCut);
                        result.Add(CutterActions.EachSetCut);
                        result.Add(CutterActions.SpecificationSetCut);
                    }
                }
                else
                {
                    // プリンター選択中
                    CutterActions cactSelectedValue = layoutSettings.CutterAction;

                    // With set printing, each set-capable mode is offered when the printer can cut
                    // sheets, or when it is already the current value. Example: cutting
                    // unavailable and current value EachSetCut gives NoCut, EachSetCut, NotUsed.
                    if (isSetChoice || cactSelectedValue == CutterActions.EachCut)
                    {
                        result.Add(CutterActions.EachCut);
                    }

                    if (isSetChoice || cactSelectedValue == CutterActions.EachSetCut)
                    {
                        result.Add(CutterActions.EachSetCut);
                    }

                    if (isSetChoice || cactSelectedValue == CutterActions.SpecificationSetCut)
                    {
                        result.Add(CutterActions.SpecificationSetCut);
                    }
                }
            }
            // 単品のときは特定条件
            else
            {
                // プリンターから判断して 項目を有効に or 選択中の値だったら選択肢に含める
                bool isSingleChoice = isAvailableSheetCut;

                if (layoutSettings == null)
                {
                    // プリンター未選択時
                    if (isSingleChoice)
                    {
                        result.Add(CutterActions.EachCut);
                        result.Add(CutterActions.SpecificationCut);
                    }
                }
                else
                {
                    // Single-item printing offers EachCut and SpecificationCut under the same
                    // rule. EachSetCut and SpecificationSetCut are not offered on this path, even
                    // if one of them is the current value.
                    CutterActions cactSelectedValue = layoutSettings.CutterAction;

                    // プリンター選択中
                    if (isSingleChoice || cactSelectedValue == CutterActions.EachCut)
                    {
                        result.Add(CutterActions.EachCut);
                    }

                    if (isSingleChoice || cactSelectedValue == CutterActions.SpecificationCut)
                    {
                        result.Add(CutterActions.SpecificationCut);
                    }
                }
            }

            // 選択中が放出カットなら放出カットを表示
            if (layoutSettings != null && layoutSettings.CutterAction == CutterActions.EjectionCut)
            {
                // EjectionCut, like Default, is never offered as a fresh choice; it appears only
                // so that a current EjectionCut value stays visible.
                result.Add(CutterActions.EjectionCut);
            }

            // 「使用しない」 を最下部に
            result.Add(CutterActions.NotUsed);

            // With no LayoutSettings the result is just NoCut and NotUsed, because
            // isAvailableSheetCut is false and every current-value check needs the settings
            // object. With a printer that can cut and set printing, it is NoCut, EachCut,
            // EachSetCut, SpecificationSetCut, NotUsed, plus Default or EjectionCut when current.
            return new StandardValuesCollection(result);
        }
    }

    /// <summary>
    /// 時間の指定単位リスト
    /// </summary>
    internal class SpecifiedUnitConverter : EnumConverter
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SpecifiedUnitConverter(System.Type type) : base(type)
        {
        }
        /// <summary>
        /// インスタンスを別の型に変換し、プロパティグリッド上の表示文字列を変化させる
        /// </summary>
        /// <param name="context">コンテキスト情報</param>
        /// <param name="culture">カルチャ情報</param>
        /// <param name="value">変換元インスタンス</param>
        /// <param name="destinationType">変換後の型</param>
        /// <returns>変形されたインスタンス</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Display text comes from DisplayString's BaseDateSpecifiedUnit entries. Only Minutes,
            // Hours and Days have cases, and GetStandardValues is not overridden, so EnumConverter
            // supplies the drop-down with every member of the enum.
            if (destinationType == typeof(string) && value is SpecifiedUnit)
            {
                switch ((SpecifiedUnit)value)
                {
                    case SpecifiedUnit.Minutes:
                        return DisplayString.BaseDateSpecifiedUnitMinutes;
                    case SpecifiedUnit.Hours:
                        return DisplayString.BaseDateSpecifiedUnitHours;
                    case SpecifiedUnit.Days:
                        return DisplayString.BaseDateSpecifiedUnitDays;
                }
            }
            // Any other member or target type is formatted by EnumConverter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
        /// <summary>
        /// 表示文字列を元に戻す
        /// </summary>
        /// <param name="context">コンテキスト情報</param>
        /// <param name="culture">カルチャ情報</param>
        /// <param name="value">表示文字列</param>
        /// <returns>元に戻された時間の指定単位</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string str = value as string;
            if (str != null)
            {
                // Reverse mapping by exact ordinal text; the first equal entry wins.
                if (str == DisplayString.BaseDateSpecifiedUnitMinutes)
                {
                    return SpecifiedUnit.Minutes;
                }
                else if (str == DisplayString.BaseDateSpecifiedUnitHours)
                {
                    return SpecifiedUnit.Hours;
                }
                else if (str == DisplayString.BaseDateSpecifiedUnitDays)
                {
                    return SpecifiedUnit.Days;
                }
            }
            // Unmatched text is parsed by EnumConverter as a member name, ignoring case, and other
            // strings throw FormatException.
            return base.ConvertFrom(context, culture, value);
        }
    }
    #endregion
}
