/*
 * Represents one part of a date-time field (year, month, hour, an AM/PM marker and so on) as a
 * child of a LayoutItemDateTime parent. The part type fixed at construction drives every switch in
 * the class: display name, name suffix, start position, format token, data type and whether the
 * output is numeric. Most other values are read from the parent, with fixed fallbacks when it is
 * null, or are constants whose setters discard assignments, so the part cannot be edited directly.
 * Rendering is delegated to EditDateTimePart, and the parent is added to the part's direct data
 * source fields.
 */
using System;
using DalleTro.Edit;
using DalleTro.Files;
using DalleTro.Language;
using DalleTro.PrinterInfos;

namespace DalleTro.Elements
{
    [Serializable]
    public class LayoutItemDateTimePart : LayoutItemSpecialField, ILayoutItemChildField
    {
        /// <summary>
        /// Each value selects one branch in DefaultName, SpecialName, FieldStart, Format,
        /// GetFormatString, DataType and IsNumberOnly. A new value needs a case in each of them, or
        /// those members fall back to their defaults: an empty string, 0, Input, or true.
        /// </summary>
        public enum DateTimePartTypes
        {
            Year4,
            Year2,
            YearEra,
            EraName,
            Month,
            MonthEnglish,
            Day,
            Hour24,
            Hour12,
            Minute,
            AmPmUpperCase,
            AmPmLowerCase,
            AmPmJapanese,
            DayOfWeekInNumber,
        }

        /// <summary>
        /// Static fields initialized from DisplayString when the class is first used. DefaultName
        /// returns them, and they also become part of Name.
        /// </summary>
        public static string DisplayNameDateTimeYear4 = DisplayString.DisplayNameSpecialFieldNameDateTimePartYear4;
        public static string DisplayNameDateTimeYear2 = DisplayString.DisplayNameSpecialFieldNameDateTimePartYear2;
        public static string DisplayNameDateTimeYearEra = DisplayString.DisplayNameSpecialFieldNameDateTimePartYearEra;
        public static string DisplayNameDateTimeEraName = DisplayString.DisplayNameSpecialFieldNameDateTimePartEraName;
        public static string DisplayNameDateTimeMonth = DisplayString.
            DisplayNameSpecialFieldNameDateTimePartMonth;

        public static string DisplayNameDateTimeMonthEngligh = DisplayString.
            DisplayNameSpecialFieldNameDateTimePartMonthEngligh;

        public static string DisplayNameDateTimeDay = DisplayString.DisplayNameSpecialFieldNameDateTimePartDay;
        public static string DisplayNameDateTimeHour24 = DisplayString.DisplayNameSpecialFieldNameDateTimePartHour24;
        public static string DisplayNameDateTimeHour12 = DisplayString.DisplayNameSpecialFieldNameDateTimePartHour12;
        public static string DisplayNameDateTimeMinute = DisplayString.
            DisplayNameSpecialFieldNameDateTimePartMinute;

        public static string DisplayNameDateTimeAmPmUpperCase = DisplayString.
            DisplayNameSpecialFieldNameDateTimePartAmPmUpperCase;

        public static string DisplayNameDateTimeAmPmLowerCase = DisplayString.
            DisplayNameSpecialFieldNameDateTimePartAmPmLowerCase;

        public static string DisplayNameDateTimeAmPmJapanese = DisplayString.
            DisplayNameSpecialFieldNameDateTimePartAmPmJapanese;

        public static string DisplayNameDateTimeDayOfWeekInNumber = DisplayString.
            DisplayNameSpecialFieldNameDateTimePartDayOfWeekInNumber;

        #region NameGuid値

        /// <summary>
        /// Suffixes appended to the parent's Name in SpecialName. They share one prefix and differ
        /// only in the trailing part name, so each part type under one parent yields a distinct
        /// special name.
        /// </summary>
        public const string NameGuidYear4 = "{20AEE118-C3CB-4d39-A435-16DD2D6030F1}Year4";
        public const string NameGuidYear2 = "{20AEE118-C3CB-4d39-A435-16DD2D6030F1}Year2";
        public const string NameGuidYearEra = "{20AEE118-C3CB-4d39-A435-16DD2D6030F1}YearEra";
        public const string NameGuidEraName = "{20AEE118-C3CB-4d39-A435-16DD2D6030F1}EraName";
        public const string NameGuidMonth = "{20AEE118-C3CB-4d39-A435-16DD2D6030F1}Month";
        public const string NameGuidMonthEngligh = "{20AEE118-C3CB-4d39-A435-16DD2D6030F1}MonthEnglish";
        public const string NameGuidDay = "{20AEE118-C3CB-4d39-A435-16DD2D6030F1}Day";
        public const string NameGuidHour24 = "{20AEE118-C3CB-4d39-A435-16DD2D6030F1}Hour24";
        public const string NameGuidHour12 = "{20AEE118-C3CB-4d39-A435-16DD2D6030F1}Hour12";
        public const string NameGuidMinute = "{20AEE118-C3CB-4d39-A435-16DD2D6030F1}Minute";
        public const string NameGuidAmPmUpperCase = "{20AEE118-C3CB-4d39-A435-16DD2D6030F1}AmPmUpperCase";
        public const string NameGuidAmPmLowerCase = "{20AEE118-C3CB-4d39-A435-16DD2D6030F1}AmPmLowerCase";
        public const string NameGuidAmPmJapanese = "{20AEE118-C3CB-4d39-A435-16DD2D6030F1}AmPmJapanese";
        public const string NameGuidDayOfWeekInNumber = "{20AEE118-C3CB-4d39-A435-16DD2D6030F1}DayOfWeekInNumber";

        #endregion

        /// <summary>
        /// May be null. Members then return an empty string, false or 0, or defer to the base
        /// class.
        /// </summary>
        private LayoutItemDateTime mParent = null;
        private DateTimePartTypes mDateTimePartType;

        /// <summary>
        /// Stores the parent and part type; no other member assigns them, so both stay fixed for
        /// the object's lifetime.
        /// </summary>
        public LayoutItemDateTimePart(DalleTro.Finder.LayoutItemFinder layoutFinder, LayoutItemDateTime parent,
            DateTimePartTypes type) : base(layoutFinder)
        {
            this.mParent = parent;
            this.mDateTimePartType = type;
        }

        /// <summary>
        /// Explicit interface implementation that returns the same parent, typed as
        /// LayoutItemField.
        /// </summary>
        LayoutItemField ILayoutItemChildField.Parent
        {
            get { return mParent; }
        }

        #region プロパティ

        /// <summary>
        /// 日時アイテム
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public LayoutItemDateTime Parent
        {
            get { return mParent; }
        }

        /// <summary>
        /// デフォルト項目名
        /// </summary>
        public override string DefaultName
        {
            get
            {
                // An unknown part type returns an empty string, which also makes Name return
                // empty.
                switch (this.mDateTimePartType)
                {
                    case DateTimePartTypes.Year4:
                        return DisplayNameDateTimeYear4;
                    case DateTimePartTypes.Year2:
                        return DisplayNameDateTimeYear2;
                    case DateTimePartTypes.YearEra:
                        return DisplayNameDateTimeYearEra;
                    case DateTimePartTypes.EraName:
                        return DisplayNameDateTimeEraName;
                    case DateTimePartTypes.Month:
                        return DisplayNameDateTimeMonth;
                    case DateTimePartTypes.MonthEnglish:
                        return DisplayNameDateTimeMonthEngligh;
                    case DateTimePartTypes.Day:
                        return DisplayNameDateTimeDay;
                    case DateTimePartTypes.Hour24:
                        return DisplayNameDateTimeHour24;
                    case DateTimePartTypes.Hour12:
                        return DisplayNameDateTimeHour12;
                    case DateTimePartTypes.Minute:
                        return DisplayNameDateTimeMinute;
                    case DateTimePartTypes.AmPmUpperCase:
                        return DisplayNameDateTimeAmPmUpperCase;
                    case DateTimePartTypes.AmPmLowerCase:
                        return DisplayNameDateTimeAmPmLowerCase;
                    case DateTimePartTypes.AmPmJapanese:
                        return DisplayNameDateTimeAmPmJapanese;
                    case DateTimePartTypes.DayOfWeekInNumber:
                        return DisplayNameDateTimeDayOfWeekInNumber;
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// 特殊項目名称
        /// </summary>
        public override string SpecialName
        {
            get
            {
                // Without a parent the special name is empty. Otherwise it is the parent's Name
                // followed by the part's constant, so the same part type under different parents
                // gives different names.
                if (mParent == null)
                {
                    return string.Empty;
                }

                string strNameGuidValue;
                switch (this.mDateTimePartType)
                {
                    case DateTimePartTypes.Year4:
                        strNameGuidValue = NameGuidYear4;
                        break;
                    case DateTimePartTypes.Year2:
                        strNameGuidValue = NameGuidYear2;
                        break;
                    case DateTimePartTypes.YearEra:
                        strNameGuidValue = NameGuidYearEra;
                        break;
                    case DateTimePartTypes.EraName:
                        strNameGuidValue = NameGuidEraName;
                        break;
                    case DateTimePartTypes.Month:
                        strNameGuidValue = NameGuidMonth;
                        break;
                    case DateTimePartTypes.MonthEnglish:
                        strNameGuidValue = NameGuidMonthEngligh;
                        break;
                    case DateTimePartTypes.Day:
                        strNameGuidValue = NameGuidDay;
                        break;
                    case DateTimePartTypes.Hour24:
                        strNameGuidValue = NameGuidHour24;
                        break;
                    case DateTimePartTypes.Hour12:
                        strNameGuidValue = NameGuidHour12;
                        break;
                    case DateTimePartTypes.Minute:
                        strNameGuidValue = NameGuidMinute;
                        break;
                    case DateTimePartTypes.AmPmUpperCase:
                        strNameGuidValue = NameGuidAmPmUpperCase;
                        break;
                    case DateTimePartTypes.AmPmLowerCase:
                        strNameGuidValue = NameGuidAmPmLowerCase;
                        break;
                    case DateTimePartTypes.AmPmJapanese:
                        strNameGuidValue = NameGuidAmPmJapanese;
                        break;
                    case DateTimePartTypes.DayOfWeekInNumber:
                        strNameGuidValue = NameGuidDayOfWeekInNumber;
                        break;
                    default:
                        strNameGuidValue = string.Empty;
                        break;
                }

                if (string.IsNullOrEmpty(strNameGuidValue))
                {
                    return string.Empty;
                }

                return mParent.Name + strNameGuidValue;
            }
        }

        /// <summary>
        /// 項目名
        /// </summary>
        public override string Name
        {
            get
            {
                if (mParent == null)
                {
                    return string.Empty;
                }

                string defName = DefaultName;
                if (string.IsNullOrEmpty(defName))
                {
                    return string.Empty;
                }

                // The char ' ' joined with the strings produces a space, then the parent's name,
                // then the display name. The setter below discards assignments, so this computed
                // value always wins.
                return ' ' + mParent.Name + defName;
            }
            set { }
        }

        /// <summary>
        /// 入力アイテムかどうか
        /// </summary>
        public override bool IsInputItem
        {
            get { return false; }
        }

        /// <summary>
        /// 入力フィールドかどうか
        /// </summary>
        public override bool IsInputFieldItem
        {
            get
            {
                if (mParent == null)
                {
                    return false;
                }

                // Counts as an input field only when the parent both allows references and is
                // itself an input field.
                return mParent.AllowToRefer && mParent.IsInputFieldItem;
            }
        }

        /// <summary>
        /// 直接セット可能かどうか
        /// </summary>
        public override bool IsAllowDisplay
        {
            get { return false; }
        }

        /// <summary>
        /// 条件表で利用可能かどうか
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override bool IsAllowConditionTable
        {
            get
            {
                if (mParent == null)
                {
                    return false;
                }

                // Usable in condition tables exactly when the parent is.
                return mParent.IsAllowConditionTable;
            }
        }

        /// <summary>
        /// フィールド数
        /// </summary>
        public override int FieldCount
        {
            // A part reports no sub-fields of its own.
            get { return 0; }
        }

        /// <summary>
        /// 可変長かどうか
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override bool VariableLength
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// サイズ
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override int Length
        {
            get
            {
                // The byte count of Format in the item's Encoding, so it follows the format token
                // rather than any rendered value. For EraName, it measures the configured era name
                // after the trim and pad in Format.
                int nSize = Encoding.GetByteCount(Format);
                return nSize;
            }
            set { }
        }

        /// <summary>
        /// リアルタイム項目が含まれるかどうか
        /// </summary>
        public override bool CheckRealTimeItemIncluded(System.Collections.Generic.IList<LayoutItemField> allFields)
        {
            if (mParent == null)
            {
                return base.CheckRealTimeItemIncluded(allFields);
            }

            // The part counts as real-time exactly when the parent's RealTimeData is set; only a
            // part without a parent uses the base check.
            return mParent.RealTimeData;
        }

        /// <summary>
        /// 開始フィールド位置
        /// </summary>
        public int FieldStart
        {
            get
            {
                // A fixed start position for each part. The values are not in enum order (Month 7,
                // Day 9, MonthEnglish 11, EraName 28), and an unknown type gives 0.
                switch (this.mDateTimePartType)
                {
                    case DateTimePartTypes.Year4:
                        return 1;
                    case DateTimePartTypes.Year2:
                        return 3;
                    case DateTimePartTypes.YearEra:
                        return 5;
                    case DateTimePartTypes.EraName:
                        return 28;
                    case DateTimePartTypes.Month:
                        return 7;
                    case DateTimePartTypes.MonthEnglish:
                        return 11;
                    case DateTimePartTypes.Day:
                        return 9;
                    case DateTimePartTypes.Hour24:
                        return 14;
                    case DateTimePartTypes.Hour12:
                        return 16;
                    case DateTimePartTypes.Minute:
                        return 18;
                    case DateTimePartTypes.AmPmUpperCase:
                        return 20;
                    case DateTimePartTypes.AmPmLowerCase:
                        return 22;
                    case DateTimePartTypes.AmPmJapanese:
                        return 24;
                    case DateTimePartTypes.DayOfWeekInNumber:
                        return 32;
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// 埋め方式
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override FillingTypes Filling
        {
            // All three filling properties report right alignment with zero fill, and the Filling
            // setter ignores assignments.
            get { return FillingTypes.AlignRightWithZero; }
            set { }
        }

        /// <summary>
        /// 埋め方式
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public FillingTypes HourFilling
        {
            get { return FillingTypes.AlignRightWithZero; }
        }

        /// <summary>
        /// 埋め方式
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public FillingTypes MinuteFilling
        {
            get { return FillingTypes.AlignRightWithZero; }
        }

        /// <summary>
        /// DataType
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override DataTypes DataType
        {
            get
            {
                // Only the era name is treated as text; every other part reports Input.
                switch (DateTimePartType)
                {
                    case DateTimePartTypes.EraName:
                        return DataTypes.Text;
                    default:
                        return DataTypes.Input;
                }
            }
            set { }
        }

        /// <summary>
        /// 項目文字列
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override string Text
        {
            get
            {
                // Recomputed on every read from the edit result in design mode, while the setter
                // does nothing.
                var editField = GetEditField(LayoutItem.EditMode.Design);
                return editField.Text;
            }
            set { }
        }

        [System.ComponentModel.Browsable(false)]
        public DateTimePartTypes DateTimePartType
        {
            get { return mDateTimePartType; }
        }

        public string Format
        {
            get
            {
                string format;
                switch (mDateTimePartType)
                {
                    case DateTimePartTypes.EraName:
                        // 元号
                        if (mParent == null)
                        {
                            format = string.Empty;
                        }
                        else
                        {
                            // The era name comes from the parent's user configuration rather than
                            // from a format token.
                            format = mParent.ProjectFinder.UserConfiguration.EraName;
                        }

                        // 元号を4バイトにする。超えていたら切る。
                        PrinterInfo printerInfo = PrinterInfo;
                        if (printerInfo != null)
                        {
                            // Trimmed to at most 4 bytes, then right-padded to exactly 4, so the
                            // era name always fills 4 bytes. Without printer information it is
                            // left unchanged.
                            format = printerInfo.TrimByte(format, 4, true);
                            format = printerInfo.PadRightByte(format, 4);
                        }

                        break;

                    default:
                        // 上記以外
                        format = GetFormatString(this.mDateTimePartType);
                        break;
                }

                return format;
            }
        }

        /// <summary>
        /// 年号加算値
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int EraAdditionalValue
        {
            get
            {
                if (mParent == null)
                {
                    return 0;
                }

                // Forwarded from the parent, or 0 when there is none.
                return mParent.EraAdditionalValue;
            }
        }

        /// <summary>
        /// 表示文字に数字しか存在しないかどうか
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsNumberOnly
        {
            get
            {
                // Era year, era name, English month and the three AM/PM forms are reported as not
                // digits only; all other parts, including unknown types, report true.
                switch (this.mDateTimePartType)
                {
                    case DateTimePartTypes.YearEra:
                    case DateTimePartTypes.EraName:
                    case DateTimePartTypes.MonthEnglish:
                    case DateTimePartTypes.AmPmUpperCase:
                    case DateTimePartTypes.AmPmLowerCase:
                    case DateTimePartTypes.AmPmJapanese:
                        return false;
                    default:
                        return true;
                }
            }
        }

        #endregion

        #region メソッド

        public override EditField GetPreEditField(LayoutItem.EditMode mode)
        {
            // The pre-edit result is produced entirely by EditDateTimePart for the given mode.
            EditField editField = EditDateTimePart.GetPreEditResult(this, mode);
            return editField;
        }

        /// <summary>
        /// 編集フィールドを取得する
        /// </summary>
        public override EditField GetEditField(LayoutItem.EditMode mode)
        {
            // When no page is given, page 1 is used.
            var editField = EditDateTimePart.GetEditResult(this, mode, 1);
            return editField;
        }

        /// <summary>
        /// 編集フィールドを取得する
        /// </summary>
        public override EditField GetEditField(LayoutItem.EditMode mode, int page)
        {
            var editField = EditDateTimePart.GetEditResult(this, mode, page);
            return editField;
        }

        /// <summary>
        /// 親となり得るフィールドを取得する
        /// </summary>
        protected override System.Collections.Generic.IList<LayoutItemField> GetDataSourceDirectFields(
            System.Collections.Generic.IList<LayoutItemField> allFields)
        {
            System.Collections.Generic.IList<LayoutItemField> fields = base.GetDataSourceDirectFields(allFields);
            System.Collections.Generic.List<LayoutItemField> ret =
                new System.Collections.Generic.List<LayoutItemField>(fields);

            if (mParent != null)
            {
                // The base list is copied first so that it is not modified, then the parent is
                // added if it is missing. This guarantees the parent appears exactly once more at
                // most among the direct sources.
                bool containsParent = ret.Contains(mParent);
                if (!containsParent)
                {
                    ret.Add(mParent);
                }
            }

            return ret;
        }

        /// <summary>
        /// Maps each part type to a fixed token, or an empty string for an unknown type; Format
        /// uses it for every part except EraName.
        /// </summary>
        public static string GetFormatString(DateTimePartTypes partType)
        {
            switch (partType)
            {
                case DateTimePartTypes.Year4:
                    return "YYYY";
                case DateTimePartTypes.Year2:
                    return "YY";
                case DateTimePartTypes.YearEra:
                    return "WW";
                case DateTimePartTypes.EraName:
                    return "gggg";
                case DateTimePartTypes.Month:
                    return "MM";
                case DateTimePartTypes.MonthEnglish:
                    return "MMM";
                case DateTimePartTypes.Day:
                    return "DD";
                // Several tokens differ only by case (hh for 24-hour and HH for 12-hour, MM for
                // month and mm for minute, TT and tt), so the case must be kept when editing them.
                case DateTimePartTypes.Hour24:
                    return "hh";
                case DateTimePartTypes.Hour12:
                    return "HH";
                case DateTimePartTypes.Minute:
                    return "mm";
                case DateTimePartTypes.AmPmUpperCase:
                    return "TT";
                case DateTimePartTypes.AmPmLowerCase:
                    return "tt";
                case DateTimePartTypes.AmPmJapanese:
                    return "TTTT";
                case DateTimePartTypes.DayOfWeekInNumber:
                    return "a";
                default:
                    return string.Empty;
            }
        }

        #endregion
    }
}
