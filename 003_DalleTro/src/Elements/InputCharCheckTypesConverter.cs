/*
 * Converts InputCharCheckTypes values to and from localized DisplayString text for a property
 * grid. ConvertTo and ConvertFrom cover the same seven members, so any shown string converts back
 * to its value; everything else falls to EnumConverter. For a LayoutItemBarcode the drop-down is
 * cut to four members, while other instances get every enum value from the base class.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;

using DalleTro.Files;
using DalleTro.Language;

namespace DalleTro.Elements {
  /// <summary>
  /// LayoutItemFieldのInputCharCheckプロパティのファイル値と表示文字列を相互コンバートします。
  /// </summary>
  internal class InputCharCheckTypesConverter : EnumConverter {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="type">対象の型</param>
    public InputCharCheckTypesConverter(System.Type type) : base(type) { }

    /// <summary>
    /// 型から表示文字列へ変換
    /// </summary>
    /// <param name="context">コンテキスト</param>
    /// <param name="culture">カルチャー／書式情報</param>
    /// <param name="value">型</param>
    /// <param name="destinationType">表示文字列の型</param>
    /// <returns>表示文字列</returns>
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
      // Only an InputCharCheckTypes value going to string is localized; a value outside the seven
      // cases leaves the switch and is formatted by the base class.
      if ((destinationType == typeof(string)) && (value is InputCharCheckTypes)) {
        switch ((InputCharCheckTypes)value) {
          case InputCharCheckTypes.DontCare:              {return DisplayString.InputCharCheckTypesDontCare;}
          case InputCharCheckTypes.Numeric:               {return DisplayString.InputCharCheckTypesNumeric;}
          case InputCharCheckTypes.AlphaSymbolic:         {return DisplayString.InputCharCheckTypesAlphaSymbolic;}
          case InputCharCheckTypes.Kana:                  {return DisplayString.InputCharCheckTypesKana;}
          case InputCharCheckTypes.AlphaNumericSymbolic:  {return DisplayString.InputCharCheckTypesAlphaNumericSymbolic;}
          case InputCharCheckTypes.KanaNumeric:           {return DisplayString.InputCharCheckTypesKanaNumeric;}
          case InputCharCheckTypes.KanaAlphaSymbolic:     {return DisplayString.InputCharCheckTypesKanaAlphaSymbolic;}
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
      // Null or non-string input skips the tests and is left to EnumConverter.
      string displayString = value as string;
      if (displayString != null) {
        // Tests are exact string equality in this order, so the first DisplayString equal to the
        // input decides the result.
        if (displayString == DisplayString.InputCharCheckTypesDontCare)             {return InputCharCheckTypes.DontCare;}
        if (displayString == DisplayString.InputCharCheckTypesNumeric)              {return InputCharCheckTypes.Numeric;}
        if (displayString == DisplayString.InputCharCheckTypesAlphaSymbolic)        {return InputCharCheckTypes.AlphaSymbolic;}
        if (displayString == DisplayString.InputCharCheckTypesKana)                 {return InputCharCheckTypes.Kana;}
        if (displayString == DisplayString.InputCharCheckTypesAlphaNumericSymbolic) {return InputCharCheckTypes.AlphaNumericSymbolic;}
        if (displayString == DisplayString.InputCharCheckTypesKanaNumeric)          {return InputCharCheckTypes.KanaNumeric;}
        if (displayString == DisplayString.InputCharCheckTypesKanaAlphaSymbolic)    {return InputCharCheckTypes.KanaAlphaSymbolic;}
      }
      // Text equal to none of the display strings is parsed by EnumConverter as a member name and
      // throws if that fails.
      return base.ConvertFrom(context, culture, value);
    }

    /// <summary>
    /// 選択可能な値を作成して返す。
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
      // The type test also matches any subclass of LayoutItemBarcode.
      LayoutItemBarcode bcdItem = context?.Instance as LayoutItemBarcode;
      if (bcdItem != null) {
        // Barcodes are offered only DontCare, Numeric, AlphaSymbolic and AlphaNumericSymbolic, in
        // this order, so no Kana choice appears in their list; a Kana value already set still
        // displays through ConvertTo.
        return new TypeConverter.StandardValuesCollection(new List<InputCharCheckTypes> { InputCharCheckTypes.DontCare, InputCharCheckTypes.Numeric, InputCharCheckTypes.AlphaSymbolic, InputCharCheckTypes.AlphaNumericSymbolic});
      }
      // Non-barcode instances, or no context, get every enum value.
      return base.GetStandardValues(context);
    }    
  }
}
