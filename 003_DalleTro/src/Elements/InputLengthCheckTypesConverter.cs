/*
 * Two property-grid converters show input length check settings as localized DisplayString text
 * and parse it back. InputLengthCheckTypesConverter handles four InputLengthCheckTypes members and
 * builds its drop-down from the LayoutItemField's TableConversion flag, its DataType and, for
 * barcodes, the barcode type. SequenceInputLengthCheckTypesConverter handles three
 * SequenceInputLengthCheckTypes members with the same display strings and narrows its list only
 * when TableConversion is set. In both, unmatched values and strings fall through to
 * EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;

using DalleTro.Files;
using DalleTro.Language;

namespace DalleTro.Elements {
  /// <summary>
  /// LayoutItemFieldのInputLengthCheckプロパティのファイル値と表示文字列を相互コンバートします。
  /// </summary>
  internal class InputLengthCheckTypesConverter : EnumConverter {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="type">対象の型</param>
    public InputLengthCheckTypesConverter(System.Type type) : base(type) { }

    /// <summary>
    /// 型から表示文字列へ変換
    /// </summary>
    /// <param name="context">コンテキスト</param>
    /// <param name="culture">カルチャー／書式情報</param>
    /// <param name="value">型</param>
    /// <param name="destinationType">表示文字列の型</param>
    /// <returns>表示文字列</returns>
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
      // Values outside the four cases leave the switch and are formatted by EnumConverter.
      if ((destinationType == typeof(string)) && (value is InputLengthCheckTypes)) {
        switch ((InputLengthCheckTypes)value) {
          case InputLengthCheckTypes.DontCare:    {return DisplayString.InputLengthCheckTypesDontCare;}
          case InputLengthCheckTypes.Completion:  {return DisplayString.InputLengthCheckTypesCompletion;}
          case InputLengthCheckTypes.InputRequired: {return DisplayString.InputLengthCheckTypesInputRequired;}
          case InputLengthCheckTypes.NoZeroInput: {return DisplayString.InputLengthCheckTypesNoZeroInput;}
        }
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }

    /// <summary>
    /// 表示文字列から型へ変換
    /// </summary>
    /// <param name="context">コンテキスト</param>
    /// <param name="culture">カルチャー／書式情報</param>
    /// <param name="value">表示文字列</param>
    /// <returns>型</returns>
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
      // A non-string value gives null and is passed to the base conversion.
      string displayString = value as string;
      if (displayString != null) {
        // Exact comparison in this order; the first DisplayString equal to the input decides the
        // member.
        if (displayString == DisplayString.InputLengthCheckTypesDontCare)     {return InputLengthCheckTypes.DontCare;}
        if (displayString == DisplayString.InputLengthCheckTypesCompletion)   {return InputLengthCheckTypes.Completion;}
        if (displayString == DisplayString.InputLengthCheckTypesInputRequired)  {return InputLengthCheckTypes.InputRequired;}
        if (displayString == DisplayString.InputLengthCheckTypesNoZeroInput)  {return InputLengthCheckTypes.NoZeroInput;}
      }
      // Other text is parsed by EnumConverter as a member name and throws if it is not one.
      return base.ConvertFrom(context, culture, value);
    }

    /// <summary>
    /// 選択可能な値を作成して返す。
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
      // Three rules are checked in priority order and each returns its own list, so an earlier
      // rule hides the later ones.
      LayoutItemField field = context?.Instance as LayoutItemField;
      if (field != null) {
        List<InputLengthCheckTypes> values = new List<InputLengthCheckTypes>();
        // TableConversion comes first: only DontCare and InputRequired are offered, even for a
        // barcode.
        if (field.TableConversion) {
          values.Add(InputLengthCheckTypes.DontCare);
          values.Add(InputLengthCheckTypes.InputRequired);
          return new TypeConverter.StandardValuesCollection(values);
        }

        // field is already a LayoutItemField, so this cast gives non-null only when the instance
        // is a barcode.
        LayoutItemBarcode bcdItem = field as LayoutItemBarcode;
        // Example: a barcode with DataType Input whose type is two-dimensional or variable length
        // gets Completion and InputRequired only, without DontCare and NoZeroInput; any other
        // barcode type falls through to the full list.
        if (field.DataType == DataTypes.Input && bcdItem != null) {
          bool is2DimentionSymbo = LayoutItemBarcode.Is2DimensionSymbol(bcdItem.BarcodeType);
          bool isVariableLength = LayoutItemBarcode.IsVariableLength(bcdItem.BarcodeType);
          if (is2DimentionSymbo || isVariableLength) {
            values.Add(InputLengthCheckTypes.Completion);
            values.Add(InputLengthCheckTypes.InputRequired);
            return new TypeConverter.StandardValuesCollection(values);
          }
        }
        // Default list: all four members in this order.
        values.Add(InputLengthCheckTypes.DontCare);
        values.Add(InputLengthCheckTypes.Completion);
        values.Add(InputLengthCheckTypes.InputRequired);
        values.Add(InputLengthCheckTypes.NoZeroInput);
        return new TypeConverter.StandardValuesCollection(values);
      }
      // Without a LayoutItemField instance, the base list of every enum value is used.
      return base.GetStandardValues(context);
    }    
  }

  /// <summary>
  /// LayoutItemFieldのInputLengthCheckプロパティのファイル値と表示文字列を相互コンバートします。
  /// </summary>
  internal class SequenceInputLengthCheckTypesConverter : EnumConverter {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="type">対象の型</param>
    public SequenceInputLengthCheckTypesConverter(System.Type type) : base(type) { }

    /// <summary>
    /// 型から表示文字列へ変換
    /// </summary>
    /// <param name="context">コンテキスト</param>
    /// <param name="culture">カルチャー／書式情報</param>
    /// <param name="value">型</param>
    /// <param name="destinationType">表示文字列の型</param>
    /// <returns>表示文字列</returns>
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
      // Each of the three members maps to the same display string as the like-named
      // InputLengthCheckTypes member, so both converters show identical text.
      if ((destinationType == typeof(string)) && (value is SequenceInputLengthCheckTypes)) {
        switch ((SequenceInputLengthCheckTypes)value) {
          case SequenceInputLengthCheckTypes.Completion: { return DisplayString.InputLengthCheckTypesCompletion; }
          case SequenceInputLengthCheckTypes.InputRequired: { return DisplayString.InputLengthCheckTypesInputRequired; }
          case SequenceInputLengthCheckTypes.NoZeroInput: { return DisplayString.InputLengthCheckTypesNoZeroInput; }
        }
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }

    /// <summary>
    /// 表示文字列から型へ変換
    /// </summary>
    /// <param name="context">コンテキスト</param>
    /// <param name="culture">カルチャー／書式情報</param>
    /// <param name="value">表示文字列</param>
    /// <returns>型</returns>
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
      // Because the strings are shared, text made by either converter parses here to the Sequence
      // member of the same name.
      string displayString = value as string;
      if (displayString != null) {
        if (displayString == DisplayString.InputLengthCheckTypesCompletion) { return SequenceInputLengthCheckTypes.Completion; }
        if (displayString == DisplayString.InputLengthCheckTypesInputRequired) { return SequenceInputLengthCheckTypes.InputRequired; }
        if (displayString == DisplayString.InputLengthCheckTypesNoZeroInput) { return SequenceInputLengthCheckTypes.NoZeroInput; }
      }
      // Text outside the three strings goes to EnumConverter, which parses member names and throws
      // on failure.
      return base.ConvertFrom(context, culture, value);
    }

    /// <summary>
    /// 選択可能な値を作成して返す。
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
      LayoutItemField field = context?.Instance as LayoutItemField;
      if (field != null) {
        List<SequenceInputLengthCheckTypes> values = new List<SequenceInputLengthCheckTypes>();
        // With TableConversion set, the list holds InputRequired alone.
        if (field.TableConversion) {
          values.Add(SequenceInputLengthCheckTypes.InputRequired);
          return new TypeConverter.StandardValuesCollection(values);
        }
      }
      // A field without TableConversion, or no field, gets every member of the enum from the base
      // class.
      return base.GetStandardValues(context);
    }
  }
}
