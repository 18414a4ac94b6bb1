/*
 * Produces the edited text and result state of a date/time layout field for each edit mode. A
 * caller uses GetPreEditResult to get only the formatted date text, or GetEditResult for the full
 * edit. The full edit validates the field and dispatches on the data type: Text and Input reuse a
 * pre-edit result built on a fresh instance, and Reference copies another field's edit result. The
 * date is a base (a fixed date or the current time) plus an additional value taken from the
 * settings, a raw value, or a byte slice of another field; each format token is then substituted
 * in turn. Failures inside the try blocks become an Error result carrying the exception message
 * instead of propagating.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using DalleTro.Edit;
using DalleTro.Elements;
using DalleTro.Finder;
using DalleTro.Files;
using DalleTro.Language;
using DalleTro.PrinterInfos;
namespace DalleTro.Edit
{
  /// <summary>
  /// Edit result for a LayoutItemDateTime: Text, Result and ErrorMessage are set on the instance by
  /// PerformPreEdit or PerformEdit and then read by the caller.
  /// </summary>
  public class EditDateTime : EditField
  {
    /// <summary>
    /// Protected so that instances are made through the two static factories, which run an edit
    /// step right after construction.
    /// </summary>
    protected EditDateTime(LayoutItemDateTime dateTime, LayoutItem.EditMode mode)
      : base(dateTime, mode)
    {
    }

    /// <summary>
    /// Returns a new instance holding only the formatted date text (Normal for Text, Input for
    /// Input data type) or an Error result; no field-level checks are run.
    /// </summary>
    public static EditDateTime GetPreEditResult(LayoutItemDateTime dateTime, LayoutItem.EditMode mode, int page)
    {
      var editDateTime = new EditDateTime(dateTime, mode);
      editDateTime.PerformPreEdit(page);
      return editDateTime;
    }

    /// <summary>
    /// Returns a new instance after the full edit, including the real-time count,
    /// printable-character and field checks done by PerformEdit.
    /// </summary>
    public static EditDateTime GetEditResult(LayoutItemDateTime dateTime, LayoutItem.EditMode mode, int page)
    {
      var editDateTime = new EditDateTime(dateTime, mode);
      editDateTime.PerformEdit(page);
      return editDateTime;
    }

    /// <summary>
    /// Formats the date for Text or Input fields and sets Result; any other data type ends as
    /// Error.
    /// </summary>
    protected void PerformPreEdit(int page)
    {
      var dateTime = (LayoutItemDateTime)Field;
      var encoding = dateTime.Encoding;
      var format = dateTime.Format;
      // This check and the byte-length check below sit outside the try, so they throw to the
      // caller instead of becoming an Error result. When reached through PerformEdit, that
      // caller's catch records them.
      if (format.Contains(","))
      {
        throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditDateTimeCommaError);
      }
      var inputDeviceInfo = dateTime.InputDeviceInfo;
      if (inputDeviceInfo != null)
      {
        // Length is compared in encoded bytes, not characters, so a format with multibyte
        // characters can exceed the device limit even when it looks short.
        var formatByteCount = encoding.GetByteCount(format);
        var formatLengthMax = inputDeviceInfo.DateTimeItemInfo.FieldLengthMax;
        if (formatByteCount > formatLengthMax)
        {
          var message = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.EditDataTimeFormatLengthError, formatLengthMax);
          throw new InvalidOperationException(message);
        }
      }
      try
      {
        // Day-of-week-as-number substitution is only enabled when a device is known and reports
        // support for it; without a device it stays off.
        var isAvailableDayOfWeekInNumber =
          inputDeviceInfo == null ? false : inputDeviceInfo.DateTimeItemInfo.IsAvailableDayOfWeekInNumber;
        int additionalValue;
        try
        {
          bool input;
          // The input flag is produced but not needed here; only the numeric value is used.
          additionalValue = EditDateTimeAdditionalValue(dateTime, Mode, page, out input);
        }
        catch (DumpInputDefaultValueRequiredException)
        {
          // When the value has to come from dump input that has no default, the minimum allowed
          // additional value is used so a preview can still be formatted.
          additionalValue = dateTime.AddValueMin;
        }
        switch (dateTime.DataType)
        {
          case DataTypes.Text:
            // Text fields start from the stored fixed date, while Input fields below start from
            // the current time and are marked Input.
            var dateTimeText = EditDateTimeAddition(dateTime.FixedDateTime, dateTime.AddInterval, additionalValue);
            Text = EditDateTimeText(dateTimeText, dateTime.Format, isAvailableDayOfWeekInNumber, dateTime.EraAdditionalValue, dateTime.Filling, dateTime.HourFilling, dateTime.MinuteFilling, encoding);
            Result = EditResultType.Normal;
            break;
          case DataTypes.Input:
            var dateTimeInput = EditDateTimeAddition(DateTime.Now, dateTime.AddInterval, additionalValue);
            Text = EditDateTimeText(dateTimeInput, dateTime.Format, isAvailableDayOfWeekInNumber, dateTime.EraAdditionalValue, dateTime.Filling, dateTime.HourFilling, dateTime.MinuteFilling, encoding);
            Result = EditResultType.Input;
            break;
          default:
            throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditDataTypeError);
        }
        // For ordinal-day intervals with a referenced value, the range check runs on the value
        // plus one, after the text is already built; a referenced 0 is checked as 1.
        if (dateTime.AddInterval == DateTimeAddIntervalTypes.OrdinalDay && dateTime.AddValueFieldReference)
        {
          additionalValue++;
        }
        CheckAdditionalValue(additionalValue, dateTime);
      }
      catch (Exception ex)
      {
        Result = EditResultType.Error;
        ErrorMessage = ex.Message;
      }
    }

    /// <summary>
    /// Runs the full edit. Errors from the main step blank the text; errors from the
    /// separately-printing check keep it. The empty-text check and the trailing field checks run
    /// whatever the result.
    /// </summary>
    protected void PerformEdit(int page)
    {
      var dateTime = (LayoutItemDateTime)Field;
      try
      {
        var projectFinder = dateTime.ProjectFinder;
        // A project finder that disables date/time makes every date field fail; without a project
        // finder this check is skipped.
        if (projectFinder != null && !projectFinder.IsDateTimeEnabled)
        {
          throw new InvalidOperationException(DalleTro.Language.ErrorMessage.DateTimeIsDisabled);
        }
        if (dateTime.RealTimeData)
        {
          CheckRealTimeFieldCount(dateTime.LayoutFinder, dateTime.InputDeviceInfo);
        }
        switch (dateTime.DataType)
        {
          case DataTypes.Text:
            EditDateTimeText(dateTime, Mode, page);
            break;
          case DataTypes.Input:
            EditDateTimeInput(dateTime, Mode, page);
            break;
          case DataTypes.Reference:
            EditDateTimeReference(dateTime, dateTime.LayoutFinder, Mode);
            break;
          default:
            throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditDataTypeError);
        }
        if (dateTime.Printable)
        {
          // Only printable fields must have their text inside the printer font's character range.
          IsInPrinterFontCharRange(Text, dateTime);
        }
      }
      catch (Exception ex)
      {
        // On failure the text is replaced by spaces padded to the field length, so the layout
        // keeps its width.
        Text = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, dateTime.FieldLength, dateTime.Encoding);
        Result = EditResultType.Error;
        ErrorMessage = ex.Message;
      }
      // Checks the separately printing statement only when the main edit succeeded, and only in
      // Design and ExCommand modes.
      if (Result != EditResultType.Error && dateTime.Printable)
      {
        try
        {
          switch (Mode)
          {
            case LayoutItem.EditMode.Design:
            case LayoutItem.EditMode.ExCommand:
              if (dateTime.AllowSeparatelyPrinting)
              {
                var spsProp = TypeDescriptorUtility.GetProperty(dateTime, "SeparatelyPrintingStatement", false);
                var spsParamName = PropertyInputCheck.GetParameterName(spsProp);
                IsInPrinterFontCharRange(dateTime.SeparatelyPrintingStatement, (LayoutItemField)dateTime, spsParamName);
              }
              break;
          }
        }
        catch (Exception ex)
        {
          Result = EditResultType.Error;
          ErrorMessage = ex.Message;
        }
      }
      // An empty text with a Normal result is reported as NoData; Input and Error results are kept
      // even when the text is empty.
      if (string.IsNullOrEmpty(Text) && (Result == EditResultType.Normal))
      {
        Result = EditResultType.NoData;
      }
      // These checks run after every path, including error paths.
      CheckFieldName(dateTime);
      CheckLength(dateTime);
      CheckFont(dateTime, Mode);
      CheckDataSet(dateTime);
    }

    /// <summary>
    /// Delegates to a fresh pre-edit instance and copies its text and result; an Error is rethrown
    /// so PerformEdit's catch blanks the text.
    /// </summary>
    private void EditDateTimeText(LayoutItemDateTime dateTime, LayoutItem.EditMode mode, int page)
    {
      dateTime.CheckEnabledDataTypeText();
      var editDateTime = GetPreEditResult(dateTime, mode, page);
      this.Text = editDateTime.Text;
      this.Result = editDateTime.Result;
      if (editDateTime.Result == EditResultType.Error)
      {
        throw new InvalidOperationException(editDateTime.ErrorMessage);
      }
    }

    /// <summary>
    /// Input fields show blanks for Command mode, the separately printing statement when that is on
    /// in Preview/TestPrint, and otherwise the pre-edited date text.
    /// </summary>
    private void EditDateTimeInput(LayoutItemDateTime dateTime, LayoutItem.EditMode mode, int page)
    {
      dateTime.CheckEnabledDataTypeInput();
      switch (mode)
      {
        case LayoutItem.EditMode.Command:
          {
            var encoding = dateTime.Encoding;
            int align;
            if (dateTime.AllowSeparatelyPrinting)
            {
              var printSepalatelyByteCount = encoding.GetByteCount(dateTime.SeparatelyPrintingStatement);
              // The blank area must hold whichever is wider in bytes: the field or the separately
              // printing statement. Example: field length 8 and a 12-byte statement give 12
              // spaces.
              align = Math.Max(dateTime.FieldLength, printSepalatelyByteCount);
            }
            else
            {
              align = dateTime.FieldLength;
            }
            Text = EditField.EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, align, encoding);
            Result = EditResultType.Input;
          }
          break;
        case LayoutItem.EditMode.Preview:
        case LayoutItem.EditMode.TestPrint:
          {
            // Unlike Command mode, which looks at AllowSeparatelyPrinting, this branch uses the
            // SeparatelyPrinting setting itself.
            var splittedPrinting = dateTime.SeparatelyPrinting == SeparatelyPrintingTypes.On;
            if (splittedPrinting)
            {
              //splitted printingは、常に入力項目
              Text = dateTime.SeparatelyPrintingStatement;
              Result = EditResultType.Input;
              return;
            }
            EditDateTime editDateTime = GetPreEditResult(dateTime, mode, page);
            Text = editDateTime.Text;
            Result = editDateTime.Result;
            if (editDateTime.Result == EditResultType.Error)
            {
              throw new InvalidOperationException(editDateTime.ErrorMessage);
            }
          }
          break;
        default:
          {
            EditDateTime editDateTime = GetPreEditResult(dateTime, mode, page);
            Text = editDateTime.Text;
            Result = editDateTime.Result;
            if (editDateTime.Result == EditResultType.Error)
            {
              throw new InvalidOperationException(editDateTime.ErrorMessage);
            }
          }
          break;
      }
    }

    /// <summary>
    /// Takes the edit result of the referenced field in the same mode. An error there is rethrown
    /// with the reference field name (leading spaces trimmed) and the original message.
    /// </summary>
    private void EditDateTimeReference(LayoutItemDateTime dateTime, LayoutItemFinder finder, LayoutItem.EditMode mode)
    {
      dateTime.CheckEnabledDataTypeReference();
      CheckReferenceField(dateTime);
      var referenceField = dateTime.ReferenceField;
      if (referenceField == null)
      {
        throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditReferenceFieldNotSetError);
      }
      var editField = referenceField.GetEditField(mode);
      this.Text = editField.Text;
      this.Result = editField.Result;
      if (editField.Result == EditResultType.Error)
      {
        var fieldName = dateTime.ReferenceFieldName.TrimStart(' ');
        var message = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.EditReferenceFieldDataError, fieldName, editField.ErrorMessage);
        throw new InvalidOperationException(message);
      }
    }

    /// <summary>
    /// Turns the additional value string into an int. An empty string gives AddValue for
    /// ordinal-day intervals and 0 otherwise. NumberStyles.None accepts digits only, so a sign or
    /// surrounding spaces fail like an out-of-range value. Example: min 0, max 99 and "120" raise a
    /// FormatException naming 0 and 99.
    /// </summary>
    public static int EditDateTimeAdditionalValue(LayoutItemDateTime dateTime, LayoutItem.EditMode mode, int page, out bool input)
    {
      int addValue;
      var additionalValueString = EditDateTimeAdditionalValueString(dateTime, mode, page, out input);
      if (string.IsNullOrEmpty(additionalValueString))
      {
        addValue = dateTime.AddInterval == DateTimeAddIntervalTypes.OrdinalDay ? dateTime.AddValue : 0;
      }
      else
      {
        addValue = 0;
        var isTryParseSuccess = int.TryParse(additionalValueString, NumberStyles.None, CultureInfo.InvariantCulture, out addValue);
        if ((!isTryParseSuccess) || (addValue < dateTime.AddValueMin) || (dateTime.AddValueMax < addValue))
        {
          var message = string.Format(DalleTro.Language.ErrorMessage.EditDateTimeAddValueError, dateTime.AddValueMin, dateTime.AddValueMax);
          throw new FormatException(message);
        }
      }
      return addValue;
    }

    /// <summary>
    /// Picks the additional value source, in this priority: raw value when it is entered in
    /// Preview/TestPrint, then a slice of a referenced field, then the setting chosen by mode. The
    /// out flag tells whether the value comes from input.
    /// </summary>
    public static string EditDateTimeAdditionalValueString(LayoutItemDateTime dateTime, LayoutItem.EditMode mode, int page, out bool input)
    {
      string aditionalValueString;
      if (dateTime.InputAddValue &&
        (mode == LayoutItem.EditMode.Preview || mode == LayoutItem.EditMode.TestPrint))
      {
        input = dateTime.InputAddValue;
        var rawAddValue = dateTime.RawAddValue;
        aditionalValueString = rawAddValue.ToString(CultureInfo.InvariantCulture);
      }
      else if (dateTime.AddValueFieldReference)
      {
        // Validates the referenced field before copying from it; the null test below repeats the
        // not-set check for this path.
        CheckAdditionalValueReferenceField(dateTime);
        var additionalValueField = dateTime.AddValueReferenceField;
        if (additionalValueField == null)
        {
          throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditReferenceFieldNotSetError);
        }
        var copyStart = dateTime.AddValueReferenceStart;
        var copyLenth = dateTime.AddValueReferenceLength;
        var copyLengthMax = dateTime.AddValueReferenceLengthMax;
        if (copyLenth > copyLengthMax)
        {
          var message = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.EditDateTimeAddValueReferenceFieldLengthError, copyLengthMax);
          throw new InvalidOperationException(message);
        }
        var copySettingList = new List<FieldCopySetting>();
        var copySetting = new FieldCopySetting();
        copySetting.CopyField = additionalValueField;
        copySetting.CopyStart = copyStart;
        copySetting.CopyLength = copyLenth;
        // Right-aligned zero filling is declared for the copy so CheckCopyFields validates the
        // slice as a numeric copy.
        copySetting.Filling = FillingTypes.AlignRightWithZero;
        copySettingList.Add(copySetting);
        CheckCopyFields(dateTime, copySettingList);
        var encodedAdditionalValueString = EditReferenceField(additionalValueField, mode, page, null, out input);
        // The copy start is 1-based and counted in encoded bytes. The length is clipped to the
        // bytes available. Example: 6 bytes, start 3, length 5 gives index 2 and length min(5, 4)
        // = 4; a start past the end gives length 0.
        var replaceIndex = copyStart - 1;
        var replaceCopyLength = copyLenth;
        if (replaceIndex < encodedAdditionalValueString.ByteCount)
        {
          replaceCopyLength = Math.Min(replaceCopyLength, encodedAdditionalValueString.ByteCount - replaceIndex);
        }
        else
        {
          replaceCopyLength = 0;
        }
        encodedAdditionalValueString = encodedAdditionalValueString.Substring(replaceIndex, replaceCopyLength);
        aditionalValueString = encodedAdditionalValueString.ToString();
        aditionalValueString = aditionalValueString.Trim(' ');
        try
        {
          // Normalizes numeric text such as "007" to "7" so the digit-only parse later accepts it;
          // non-numeric or empty text is left as is.
          aditionalValueString = int.Parse(aditionalValueString).ToString();
        }
        catch (FormatException)
        {
          //整数でない場合、変換を行わない。このエラーは後段の値補正で見つける。
        }
      }
      else
      {
        input = dateTime.InputAddValue;
        int addValue;
        // Design, ExCommand, Command and unknown modes use AddValue. Preview and dump modes use
        // the raw value unless the interval is NotAdd.
        switch (mode)
        {
          case LayoutItem.EditMode.Design:
            addValue = dateTime.AddValue;
            break;
          case LayoutItem.EditMode.ExCommand:
          case LayoutItem.EditMode.Command:
            addValue = dateTime.AddValue;
            break;
          case LayoutItem.EditMode.Preview:
          case LayoutItem.EditMode.DumpPreview:
          case LayoutItem.EditMode.TestPrint:
          case LayoutItem.EditMode.DumpPrint:
            if (dateTime.AddInterval == DateTimeAddIntervalTypes.NotAdd)
            {
              addValue = dateTime.AddValue;
            }
            else
            {
              addValue = dateTime.RawAddValue;
            }
            break;
          default:
            addValue = dateTime.AddValue;
            break;
        }
        aditionalValueString = addValue.ToString(CultureInfo.InvariantCulture);
      }
      return aditionalValueString;
    }

    /// <summary>
    /// Adds the value in the unit chosen by the interval. Any interval not listed, such as NotAdd,
    /// returns the date unchanged. AddYears and AddMonths clamp to the month's last day, so Jan 31
    /// plus one month gives the end of February.
    /// </summary>
    public static DateTime EditDateTimeAddition(DateTime dateTime, DateTimeAddIntervalTypes interval, int addValue)
    {
      var addedDateTime = dateTime;
      switch (interval)
      {
        case DateTimeAddIntervalTypes.Year:
          addedDateTime = dateTime.AddYears(addValue);
          break;
        case DateTimeAddIntervalTypes.Month:
          addedDateTime = dateTime.AddMonths(addValue);
          break;
        case DateTimeAddIntervalTypes.Day:
          addedDateTime = dateTime.Add(new TimeSpan(addValue, 0, 0, 0));
          break;
        case DateTimeAddIntervalTypes.OrdinalDay:
          //1月1日起算の場合は、付加値から1を引いた日を足す
          addedDateTime = dateTime.Add(new TimeSpan(addValue - 1, 0, 0, 0));
          break;
        case DateTimeAddIntervalTypes.Hour:
          addedDateTime = dateTime.Add(new TimeSpan(addValue, 0, 0));
          break;
      }
      return addedDateTime;
    }

    /// <summary>
    /// Substitutes each date part into the format, one token at a time. Each step searches text
    /// that already holds the earlier replacements, so the order of these blocks decides what can
    /// still match. Numeric parts are padded to the token's length in the given encoding.
    /// </summary>
    public static string EditDateTimeText(DateTime dateTime, string format, bool isAvailableDayOfWeekInNumber, int calenderAdd, FillingTypes fillDate, FillingTypes fillHour, FillingTypes fillMinute, Encoding encoding)
    {
      string ampmDesignator;
      string ampmUpper;
      string ampmLower;
      var reformattedDateTimeString = format;
      // DayOfWeek numbers run from Sunday = 0 to Saturday = 6.
      if (isAvailableDayOfWeekInNumber)
      {
        string formatDayOfWeek = LayoutItemDateTimePart.GetFormatString(LayoutItemDateTimePart.DateTimePartTypes.DayOfWeekInNumber);
        string dayOfWeek = ((int)dateTime.DayOfWeek).ToString(CultureInfo.InvariantCulture);
        reformattedDateTimeString = ReplaceStrings(reformattedDateTimeString, formatDayOfWeek, dayOfWeek);
      }
      {
        var formatYear4 = LayoutItemDateTimePart.GetFormatString(LayoutItemDateTimePart.DateTimePartTypes.Year4);
        var replaceYear4 = dateTime.Year.ToString(CultureInfo.InvariantCulture);
        replaceYear4 = EditField.EditFilling(replaceYear4, FillingTypes.AlignRightWithSpace, formatYear4.Length, encoding);
        reformattedDateTimeString = ReplaceStrings(reformattedDateTimeString, formatYear4, replaceYear4);
      }
      {
        var formatYear2 = LayoutItemDateTimePart.GetFormatString(LayoutItemDateTimePart.DateTimePartTypes.Year2);
        // Only the last two digits are kept and zero filled. Example: 2005 gives "5", padded to
        // "05" for a two-character token.
        var replaceYear2 = (dateTime.Year % 100).ToString(CultureInfo.InvariantCulture);
        replaceYear2 = EditField.EditFilling(replaceYear2, FillingTypes.AlignRightWithZero, formatYear2.Length, encoding);
        reformattedDateTimeString = ReplaceStrings(reformattedDateTimeString, formatYear2, replaceYear2);
      }
      {
        var formatYearEra = LayoutItemDateTimePart.GetFormatString(LayoutItemDateTimePart.DateTimePartTypes.YearEra);
        // The calendar addition shifts the year before the last two digits are taken. Example:
        // year 2024 with an addition of 10 gives 34, space padded.
        var replaceYearEra = ((dateTime.Year + calenderAdd) % 100).ToString(CultureInfo.InvariantCulture);
        replaceYearEra = EditField.EditFilling(replaceYearEra, FillingTypes.AlignRightWithSpace, formatYearEra.Length, encoding);
        reformattedDateTimeString = ReplaceStrings(reformattedDateTimeString, formatYearEra, replaceYearEra);
      }
      {
        var formatMonthEnglish = LayoutItemDateTimePart.GetFormatString(LayoutItemDateTimePart.DateTimePartTypes.MonthEnglish);
        var englishCulture = new CultureInfo("en-US");
        // Uses en-US abbreviated genitive month names, upper-cased and not padded. Example: March
        // gives "MAR".
        var replaceMonthEnglish =
          englishCulture.DateTimeFormat.AbbreviatedMonthGenitiveNames[dateTime.Month - 1];
        replaceMonthEnglish = replaceMonthEnglish.ToUpperInvariant();
        reformattedDateTimeString = ReplaceStrings(reformattedDateTimeString, formatMonthEnglish, replaceMonthEnglish);
      }
      {
        var formatMonth = LayoutItemDateTimePart.GetFormatString(LayoutItemDateTimePart.DateTimePartTypes.Month);
        var replaceMonth = dateTime.Month.ToString(CultureInfo.InvariantCulture);
        // Month and day share the date filling; both hour tokens share the hour filling.
        replaceMonth = EditField.EditFilling(replaceMonth, fillDate, formatMonth.Length, encoding);
        reformattedDateTimeString = ReplaceStrings(reformattedDateTimeString, formatMonth, replaceMonth);
      }
      {
        var formatDay = LayoutItemDateTimePart.GetFormatString(LayoutItemDateTimePart.DateTimePartTypes.Day);
        var replaceDay = dateTime.Day.ToString(CultureInfo.InvariantCulture);
        replaceDay = EditField.EditFilling(replaceDay, fillDate, formatDay.Length, encoding);
        reformattedDateTimeString = ReplaceStrings(reformattedDateTimeString, formatDay, replaceDay);
      }
      {
        var formatHour24 = LayoutItemDateTimePart.GetFormatString(LayoutItemDateTimePart.DateTimePartTypes.Hour24);
        var replaceHour24 = dateTime.Hour.ToString(CultureInfo.InvariantCulture);
        replaceHour24 = EditField.EditFilling(replaceHour24, fillHour, formatHour24.Length, encoding);
        reformattedDateTimeString = ReplaceStrings(reformattedDateTimeString, formatHour24, replaceHour24);
      }
      {
        var formatHour12 = LayoutItemDateTimePart.GetFormatString(LayoutItemDateTimePart.DateTimePartTypes.Hour12);
        // Hour % 12 maps both noon and midnight to 0.
        var replaceHour12 = (dateTime.Hour % 12).ToString(CultureInfo.InvariantCulture);
        replaceHour12 = EditField.EditFilling(replaceHour12, fillHour, formatHour12.Length, encoding);
        reformattedDateTimeString = ReplaceStrings(reformattedDateTimeString, formatHour12, replaceHour12);
      }
      {
        var formatMinute = LayoutItemDateTimePart.GetFormatString(LayoutItemDateTimePart.DateTimePartTypes.Minute);
        var replaceMinute = (dateTime.Minute).ToString(CultureInfo.InvariantCulture);
        replaceMinute = EditField.EditFilling(replaceMinute, fillMinute, formatMinute.Length, encoding);
        reformattedDateTimeString = ReplaceStrings(reformattedDateTimeString, formatMinute, replaceMinute);
      }
      {
        var formatAMPMJapanese = LayoutItemDateTimePart.GetFormatString(LayoutItemDateTimePart.DateTimePartTypes.AmPmJapanese);
        // Hours 0 to 11 are AM, 12 to 23 are PM; the Japanese designator strings come from
        // DisplayString.
        if (dateTime.Hour < 12)
        {
          ampmDesignator = DisplayString.TimeFormatAMDesignator;
        }
        else
        {
          ampmDesignator = DisplayString.TimeFormatPMDesignator;
        }
        reformattedDateTimeString = ReplaceStrings(reformattedDateTimeString, formatAMPMJapanese, ampmDesignator);
      }
      {
        var formatAMPMUpper = LayoutItemDateTimePart.GetFormatString(LayoutItemDateTimePart.DateTimePartTypes.AmPmUpperCase);
        if (dateTime.Hour < 12)
        {
          ampmUpper = "AM";
        }
        else
        {
          ampmUpper = "PM";
        }
        reformattedDateTimeString = ReplaceStrings(reformattedDateTimeString, formatAMPMUpper, ampmUpper);
      }
      {
        var formatAMPMLower = LayoutItemDateTimePart.GetFormatString(LayoutItemDateTimePart.DateTimePartTypes.AmPmLowerCase);
        if (dateTime.Hour < 12)
        {
          ampmLower = "am";
        }
        else
        {
          ampmLower = "pm";
        }
        reformattedDateTimeString = ReplaceStrings(reformattedDateTimeString, formatAMPMLower, ampmLower);
      }
      return reformattedDateTimeString;
    }

    /// <summary>
    /// Counts printable user fields that include a real-time item, excluding additional items. It
    /// throws when the count is above the device maximum. Without a finder the count stays 0;
    /// without a device nothing is compared.
    /// </summary>
    public static void CheckRealTimeFieldCount(LayoutItemFinder layoutFinder, InputDeviceInfo inputDeviceInfo)
    {
      var realTimeFieldCount = 0;
      if (layoutFinder != null)
      {
        realTimeFieldCount = 0;
        //各フィールドの個数チェック
        var addItems = layoutFinder.AdditionalItems;
        var fields = layoutFinder.AllFields;
        foreach (var item in layoutFinder.UserItems)
        {
          try
          {
            if (!addItems.Contains(item) && item.Printable)
            {
              var itemField = item as LayoutItemField;
              if (itemField != null)
              {
                bool isRealTimeFieldIncluded = itemField.CheckRealTimeItemIncluded(fields);
                if (isRealTimeFieldIncluded)
                {
                  //日時指定なら、リアルタイムでなくても＋１
                  realTimeFieldCount++;
                  var itemBarcode = itemField as LayoutItemBarcode;
                  if (itemBarcode != null)
                  {
                    var isExtensionOCRBarcode = LayoutItemBarcode.IsExtensionOCRBarcode(itemBarcode.BarcodeType);
                    // An extension OCR barcode, or a barcode with OCR set, adds a second count on
                    // top of the one above. Example: such a barcode alone counts as 2.
                    if (isExtensionOCRBarcode || itemBarcode.OCR)
                    {
                      //拡張OCRバーコードの場合は、常に＋１。OCRに文字が入力されているならば、OCRの文字も＋１。
                      realTimeFieldCount += 1;
                    }
                  }
                }
              }
            }
          }
          catch
          {
            //フィールドデータの取得に失敗した場合も、印面リアルタイム指定数として数えない
          }
        }
      }
      {
        //入力器ごとのリアルタイム指定フィールド数の上限チェック
        if (inputDeviceInfo != null)
        {
          var realTimeFieldCountMax = inputDeviceInfo.DateTimeItemInfo.RealTimeFieldCountMax;
          if (realTimeFieldCountMax < realTimeFieldCount)
          {
            // The message reports the first count that is too many and the maximum. Example:
            // maximum 2 and three fields give "3" and "2".
            var message = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.EditDateTimeRealTimeFieldMaxError,
              realTimeFieldCountMax + 1, realTimeFieldCountMax);
            throw new InvalidOperationException(message);
          }
        }
      }
    }
    /// <summary>
    /// Range check shared with the pre-edit path; it is skipped entirely when the interval is
    /// NotAdd.
    /// </summary>
    public static void CheckAdditionalValue(int additionalValue, LayoutItemDateTime dateTime)
    {
      if (dateTime.AddInterval != DateTimeAddIntervalTypes.NotAdd)
      {
        int copyValidMin = dateTime.AddValueMin;
        int copyValidMax = dateTime.AddValueMax;
        if (additionalValue < copyValidMin || copyValidMax < additionalValue)
        {
          var message = string.Format(DalleTro.Language.ErrorMessage.EditDateTimeAddValueError, copyValidMin, copyValidMax);
          throw new InvalidOperationException(message);
        }
      }
    }
    /// <summary>
    /// Rejects a referenced additional-value field when the device does not allow it, the field is
    /// unset, its name is duplicated, or it references without table conversion. It also rejects a
    /// field that is or draws from a print quantity, a field of a disallowed type, or an Input
    /// field without numeric check. Without a finder the duplicate and source checks see empty
    /// lists.
    /// </summary>
    protected static void CheckAdditionalValueReferenceField(LayoutItemDateTime dateTime)
    {
      if (!dateTime.AddValueFieldReference)
      {
        return;
      }
      var inputDeviceInfo = dateTime.InputDeviceInfo;
      if (inputDeviceInfo != null && !inputDeviceInfo.DateTimeItemInfo.IsAvailableReferenceAsAdditionalValue)
      {
        throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditDateTimeAddValueReferenceFieldUnavailableError);
      }
      var additionalValueField = dateTime.AddValueReferenceField;
      if (additionalValueField == null)
      {
        throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditReferenceFieldNotSetError);
      }
      IList<LayoutItemField> fields;
      IList<LayoutItemField> duplicatedNameFields;
      var finder = dateTime.LayoutFinder;
      if (finder == null)
      {
        fields = new List<LayoutItemField>();
        duplicatedNameFields = new List<LayoutItemField>();
      }
      else
      {
        fields = finder.AllFields;
        duplicatedNameFields = finder.GetDuplicateNameFields();
      }
      if (duplicatedNameFields.Contains(additionalValueField))
      {
        var fieldName = additionalValueField.Name.TrimStart(' ');
        var message = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.EditReferenceFieldNameDuplicateError, fieldName);
        throw new InvalidOperationException(message);
      }
      if (additionalValueField.DataType == DataTypes.Reference && !additionalValueField.TableConversion)
      {
        var fieldName = additionalValueField.Name.TrimStart(' ');
        var message = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.EditReferenceFieldReferenceError, fieldName);
        throw new InvalidOperationException(message);
      }
      if (additionalValueField is LayoutItemPrintQuantity)
      {
        var fieldName = additionalValueField.Name.TrimStart(' ');
        var message = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.EditDateTimeAddValueReferenceFieldContainsError, fieldName);
        throw new InvalidOperationException(message);
      }
      var dataSourceFields = additionalValueField.GetDataSourceFields(fields);
      // A print quantity is refused even as an indirect data source, not only as the referenced
      // field itself.
      foreach (var dataSourceField in dataSourceFields)
      {
        if (dataSourceField is LayoutItemPrintQuantity)
        {
          var fieldName = dataSourceField.Name.TrimStart(' ');
          var message = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.EditDateTimeAddValueReferenceFieldContainsError, fieldName);
          throw new InvalidOperationException(message);
        }
      }
      var allowedType = dateTime.IsAllowedAdditionalValueReferenceField(additionalValueField, fields);
      if (allowedType != LayoutItemField.ReferenceFieldAllowedTypes.Allowed)
      {
        var fieldName = additionalValueField.Name.TrimStart(' ');
        var message = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.EditReferenceFieldTypeError, fieldName);
        throw new InvalidOperationException(message);
      }
      switch (additionalValueField.DataType)
      {
        case DataTypes.Input:
          if (additionalValueField.InputCharCheckType != InputCharCheckTypes.Numeric)
          {
            throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditDateTimeAddValueReferenceInputCheckError);
          }
          break;
      }
    }

    /// <summary>
    /// Repeats Replace until the old string is gone, since one pass can join pieces into a new
    /// occurrence. Example: removing "ab" from "aabb" gives "ab" on the first pass and "" on the
    /// second.
    /// </summary>
    private static string ReplaceStrings(string targetString, string oldString, string newString)
    {
      var resultString = targetString;
      var index = resultString.IndexOf(oldString, StringComparison.Ordinal);
      while (index >= 0)
      {
        resultString = resultString.Replace(oldString, newString);
        index = resultString.IndexOf(oldString, StringComparison.Ordinal);
      }
      return resultString;
    }
  }
}
