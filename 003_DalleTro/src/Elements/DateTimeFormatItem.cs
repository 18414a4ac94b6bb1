/*
 * Holds one date/time format string with its padding settings, era name, era offset and device
 * info, and turns them into a preview text. Each constructor sets all three fillings, using
 * AlignRightWithZero for any the caller does not give; the standard-format-info overloads copy the
 * format and fillings from those objects. ToString puts the era name into the format, renders a
 * fixed sample date through EditDateTime.EditDateTimeText, and may append a 12- or 24-hour label.
 * Printer info, input-device info and the encoding are all read through mDeviceInfo, which may be
 * null.
 */
using System;
using System.Text;
using DalleTro.PrinterInfos;

namespace DalleTro.Elements
{
    /// <summary>
    /// 日時の項目のクラスです。
    /// </summary>
    public class DateTimeFormatItem : IEquatable<DateTimeFormatItem>
    {
        #region プロパティー　メンバー変数

        /// <summary>
        /// 日時を取得します。
        /// </summary>
        string mFormat;

        /// <summary>
        /// 月日?時?分?秒?の各項目の詰め方を取得します。
        /// </summary>
        FillingTypes mFilling;

        /// <summary>
        /// 時分秒の時の詰め方を取得します。
        /// </summary>
        FillingTypes mHourFilling;

        /// <summary>
        /// 時分秒の分の詰め方を取得します。
        /// </summary>
        FillingTypes mMinuteFilling;

        /// <summary>
        /// 和暦名を取得または設定します。
        /// </summary>
        string mEraName;

        /// <summary>
        /// 和暦の追加の値を取得または設定します。
        /// </summary>
        int mEraAdditionalValue;

        /// <summary>
        /// Source for the PrinterInfo and InputDeviceInfo properties; when it is null (as after the
        /// parameterless constructor), both return null and Encoding falls back to
        /// Encoding.Default.
        /// </summary>
        DeviceInfo mDeviceInfo;
        #endregion

        #region コンストラクタ

        /// <summary>
        /// 年月日時分秒を初期化します。
        /// </summary>
        public DateTimeFormatItem() 
        {
            // Format, era name and device info stay null here, so ToString returns the
            // user-defined label for an item built this way.
            mFilling = FillingTypes.AlignRightWithZero;
            mHourFilling = FillingTypes.AlignRightWithZero;
            mMinuteFilling = FillingTypes.AlignRightWithZero;
        }

        /// <summary>
        /// 年月日時分秒を初期化します。
        /// </summary>
        /// <param name="format">日時を設定します。</param>
        /// <param name="eraName">和暦名を設定します。</param>
        /// <param name="eraAdditionalValue">和暦の追加の値を設定します。</param>
        /// <param name="deviceInfo">使用機種の情報。</param>
        public DateTimeFormatItem(string format, string eraName, int eraAdditionalValue, DeviceInfo deviceInfo)
        {
            // This overload takes no filling at all, so the general, hour and minute fillings all
            // get the zero-padded default.
            mFormat = format;
            mFilling = FillingTypes.AlignRightWithZero;
            mHourFilling = FillingTypes.AlignRightWithZero;
            mMinuteFilling = FillingTypes.AlignRightWithZero;
            mEraName = eraName;
            mEraAdditionalValue = eraAdditionalValue;
            mDeviceInfo = deviceInfo;
        }

        /// <summary>
        /// 年月日時分秒を初期化します。
        /// </summary>
        /// <param name="format">日時を設定します。</param>
        /// <param name="filling">月日?時?分?秒?の各項目の詰め方を設定します。</param>
        /// <param name="eraName">和暦名を設定します。</param>
        /// <param name="eraAdditionalValue">和暦の追加の値を設定します。</param>
        /// <param name="deviceInfo">使用機種の情報。</param>
        public DateTimeFormatItem(string format, FillingTypes filling, string eraName, int eraAdditionalValue, DeviceInfo deviceInfo)
        {
            mFormat = format;
            // Only the general filling comes from the caller; hour and minute stay zero-padded.
            mFilling = filling;
            mHourFilling = FillingTypes.AlignRightWithZero;
            mMinuteFilling = FillingTypes.AlignRightWithZero;
            mEraName = eraName;
            mEraAdditionalValue = eraAdditionalValue;
            mDeviceInfo = deviceInfo;
        }

        /// <summary>
        /// 年月日時分秒を初期化します。
        /// </summary>
        /// <param name="format">日時を設定します。</param>
        /// <param name="hourFilling">時分秒の時の詰め方を設定します。</param>
        /// <param name="minuteFilling">時分秒の分の詰め方を設定します。</param>
        /// <param name="eraName">和暦名を設定します。</param>
        /// <param name="eraAdditionalValue">和暦の追加の値を設定します。</param>
        /// <param name="deviceInfo">使用機種の情報。</param>
        public DateTimeFormatItem(string format, FillingTypes hourFilling, FillingTypes minuteFilling, string eraName, int eraAdditionalValue, DeviceInfo deviceInfo)
        {
            mFormat = format;
            mFilling = FillingTypes.AlignRightWithZero;
            // The reverse of the previous overload: the general filling keeps the default and only
            // hour and minute come from the caller.
            mHourFilling = hourFilling;
            mMinuteFilling = minuteFilling;
            mEraName = eraName;
            mEraAdditionalValue = eraAdditionalValue;
            mDeviceInfo = deviceInfo;
        }

        /// <summary>
        /// 年月日時分秒を初期化します。
        /// </summary>
        /// <param name="dateStandardFormatInfo">月日の標準書式情報。</param>
        /// <param name="eraName">和暦名を設定します。</param>
        /// <param name="eraAdditionalValue">和暦の追加の値を設定します。</param>
        /// <param name="deviceInfo">使用機種の情報。</param>
        public DateTimeFormatItem(InputDeviceDateStandardFormatInfo dateStandardFormatInfo, string eraName, int eraAdditionalValue, DeviceInfo deviceInfo)
        {
            // dateStandardFormatInfo must not be null, since reading its members throws
            // NullReferenceException; its Format and Filling are copied while the hour and minute
            // fillings keep the default.
            mFormat = dateStandardFormatInfo.Format;
            mFilling = dateStandardFormatInfo.Filling;
            mHourFilling = FillingTypes.AlignRightWithZero;
            mMinuteFilling = FillingTypes.AlignRightWithZero;
            mEraName = eraName;
            mEraAdditionalValue = eraAdditionalValue;
            mDeviceInfo = deviceInfo;
        }

        /// <summary>
        /// 年月日時分秒を初期化します。
        /// </summary>
        /// <param name="timeStandardFormatInfo">時分秒の標準書式情報を設定します。</param>
        /// <param name="eraName">和暦名を設定します。</param>
        /// <param name="eraAdditionalValue">和暦の追加の値を設定します。</param>
        /// <param name="deviceInfo">使用機種の情報。</param>
        public DateTimeFormatItem(InputDeviceTimeStandardFormatInfo timeStandardFormatInfo, string eraName, int eraAdditionalValue, DeviceInfo deviceInfo)
        {
            // Same precondition as the date overload: timeStandardFormatInfo must not be null;
            // here the hour and minute fillings come from it and the general filling keeps the
            // default.
            mFormat = timeStandardFormatInfo.Format;
            mFilling = FillingTypes.AlignRightWithZero;
            mHourFilling = timeStandardFormatInfo.HourFilling;
            mMinuteFilling = timeStandardFormatInfo.MinuteFilling;
            mEraName = eraName;
            mEraAdditionalValue = eraAdditionalValue;
            mDeviceInfo = deviceInfo;
        }
        #endregion

        #region メソッド

        /// <summary>
        /// 別のオブジェクトと等しいかを判断します。
        /// </summary>
        /// <param name="other">比較対象のオブジェクト。</param>
        /// <returns>比較に成功するかどうかを返します。</returns>
        public bool Equals(DateTimeFormatItem other)
        {
            //nullかどうかをチェック
            if (other == null)
            {
                // A null argument is never equal.
                return false;
            }
            //比較用変数
            bool result = true;
            // Each check runs only while result is still true, so the first mismatch decides the
            // answer. Only the format (ordinal string comparison) and the three fillings are
            // compared; two items differing only in era name, era value or device info compare
            // equal.
            if (result && mFormat != other.mFormat) result = false;
            if (result && mFilling != other.mFilling) result = false;
            if (result && mHourFilling != other.mHourFilling) result = false;
            if (result && mMinuteFilling != other.mMinuteFilling) result = false;
            return result;
        }
        #endregion

        #region プロパティー

        /// <summary>
        /// 日時を取得します。
        /// </summary>
        public string Format
        {
            get
            {
                return mFormat;
            }
        }

        /// <summary>
        /// 月日?時?分?秒?の詰め方を取得します。
        /// </summary>
        public FillingTypes Filling
        {
            get
            {
                return mFilling;
            }
        }

        /// <summary>
        /// 時分秒の時の詰め方を取得します。
        /// </summary>
        public FillingTypes HourFilling
        {
            get
            {
                return mHourFilling;
            }
        }

        /// <summary>
        /// 時分秒の分の詰め方を取得します。
        /// </summary>
        public FillingTypes MinuteFilling
        {
            get
            {
                return mMinuteFilling;
            }
        }

        protected PrinterInfo PrinterInfo
        {
            get
            {
                // Null-safe access: a missing DeviceInfo yields null instead of throwing.
                return mDeviceInfo == null ? null : mDeviceInfo.PrinterInfo;
            }
        }

        protected InputDeviceInfo InputDeviceInfo
        {
            get
            {
                return mDeviceInfo == null ? null : mDeviceInfo.InputDeviceInfo;
            }
        }

        protected Encoding Encoding
        {
            get
            {
                // The result is null when there is no device info, no printer info, or a printer
                // without an encoding; all three cases are then handled the same way by the
                // fallback below.
                Encoding result = PrinterInfo == null ? null : PrinterInfo.Encoding;
                if (result == null)
                {
                    result = Encoding.Default;
                }
                return result;
            }
        }
        #endregion

        #region Object メンバー

        /// <summary>
        /// オブジェクトを文字列で返します。
        /// </summary>
        /// <returns>文字列が返ります。</returns>
        public override string ToString()
        {
            // Null and empty are told apart: a null format gives the user-defined label, an empty
            // string gives the empty-format label, and neither reaches the rendering below.
            if (string.IsNullOrEmpty(mFormat))
            {
                if (mFormat == null)
                {
                    return Language.DisplayString.DateTimeFormatUserDefined;
                }
                else
                {
                    return Language.DisplayString.DateTimeFormatEmpty;
                }
            }

            //和暦を調整
            //和暦の書式を和暦名に置き換える。
            string eraName = mEraName;
            var printerInfo = PrinterInfo;
            // With any filling except AlignLeftWithSpace, the era name is trimmed to 4 bytes and then
            // left-padded to 4 bytes. This keeps its width fixed, like zero-padded numbers. Byte
            // width depends on the printer, so this step only runs when printer info exists.
            if (mFilling != FillingTypes.AlignLeftWithSpace && printerInfo != null)
            {
                eraName = printerInfo.TrimByte(eraName, 4, true);//日本語の和暦名
                eraName = printerInfo.PadLeftByte(eraName, 4);//日本語の和暦名
            }
            // Every occurrence of the era-name token in the format is replaced with the literal
            // era name, padded or not. If mEraName is null, string.Replace removes the token
            // instead.
            string eraNameFormat = LayoutItemDateTimePart.GetFormatString(LayoutItemDateTimePart.DateTimePartTypes.EraName);
            string format = mFormat.Replace(eraNameFormat, eraName);
            var inputDeviceInfo = InputDeviceInfo;
            // The day-of-week-as-number option is read from the input device; without input device
            // info it is false.
            bool isDispNumberOfDayOfWeek = inputDeviceInfo == null ? false : inputDeviceInfo.DateTimeItemInfo.IsAvailableDayOfWeekInNumber;
            //置き換え
            DateTime date = new DateTime(DateTime.Now.Year, 4, 1, 8, 0, 0);
            // The preview always renders April 1 of the current year at 08:00:00, so the text
            // shows a fixed sample rather than the actual time. The era offset, all three fillings
            // and the Encoding property (with its Encoding.Default fallback) are passed along.
            string result = Edit.EditDateTime.EditDateTimeText(date, format, isDispNumberOfDayOfWeek, mEraAdditionalValue, mFilling, mHourFilling, mMinuteFilling, Encoding);
            //補足
            string hour24FormatString = LayoutItemDateTimePart.GetFormatString(LayoutItemDateTimePart.DateTimePartTypes.Hour24);
            // The token searches run on the era-substituted format with ordinal comparison, and
            // only whether each index is at least zero is used below.
            int hour24FormatIndex = format.IndexOf(hour24FormatString, StringComparison.Ordinal);
            string hour12FormatString = LayoutItemDateTimePart.GetFormatString(LayoutItemDateTimePart.DateTimePartTypes.Hour12);
            int hour12FormatIndex = format.IndexOf(hour12FormatString, StringComparison.Ordinal);
            string jaFormatString = LayoutItemDateTimePart.GetFormatString(LayoutItemDateTimePart.DateTimePartTypes.AmPmJapanese);
            int jaFormatIndex = format.IndexOf(jaFormatString, StringComparison.Ordinal);
            string upperFormatString = LayoutItemDateTimePart.GetFormatString(LayoutItemDateTimePart.DateTimePartTypes.AmPmUpperCase);
            int upperFormatIndex = format.IndexOf(upperFormatString, StringComparison.Ordinal);
            string lowerFormatString = LayoutItemDateTimePart.GetFormatString(LayoutItemDateTimePart.DateTimePartTypes.AmPmLowerCase);
            int lowerFormatIndex = format.IndexOf(lowerFormatString, StringComparison.Ordinal);

            // Branch taken when the format has none of the three AM/PM tokens.
            if (jaFormatIndex < 0 && upperFormatIndex < 0 && lowerFormatIndex < 0)
            {
                // Neither label is added when both hour tokens or neither are present. Example: a
                // format with only the 24-hour token and no AM/PM marker gets " " plus the 24-hour
                // label appended; one with only the 12-hour token gets the 12-hour label.
                if (hour24FormatIndex >= 0 && hour12FormatIndex < 0)
                {
                    result += " " + Language.DisplayString.DisplayNameSpecialFieldNameDateTimePartHour24;
                }
                else if (hour24FormatIndex < 0 && hour12FormatIndex >= 0)
                {
                    result += " " + Language.DisplayString.DisplayNameSpecialFieldNameDateTimePartHour12;
                }
            }
            else
            {
                // When an AM/PM token is present, only the 24-hour label can be appended, and only
                // if the 12-hour token is absent; the 12-hour label is never added in this branch.
                if (hour24FormatIndex >= 0 && hour12FormatIndex < 0)
                {
                    result += " " + Language.DisplayString.DisplayNameSpecialFieldNameDateTimePartHour24;
                }
            }
            // The returned text is the rendered sample, followed by at most one hour-type label
            // separated by a single space.
            return result;
        }
        #endregion
    }
}
