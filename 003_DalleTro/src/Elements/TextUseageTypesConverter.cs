/*
 * Shows the two TextUseageTypes members, Default and Fixed, as localized DisplayString text in a
 * property grid and parses that text back. Other destination types, other enum values and
 * unmatched strings are handled by EnumConverter. No custom value list is given, so the drop-down
 * holds every enum member.
 */
using System;
using System.ComponentModel;
using System.Globalization;

using DalleTro.Files;
using DalleTro.Language;

namespace DalleTro.Elements {
  /// <summary>
  /// LayoutItemTextのTextUseageプロパティのファイル値と表示文字列を相互コンバートします。
  /// </summary>
  internal class TextUseageTypesConverter : EnumConverter {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="type">対象の型</param>
    public TextUseageTypesConverter(System.Type type) : base(type) { }

    /// <summary>
    /// 型から表示文字列へ変換
    /// </summary>
    /// <param name="context">コンテキスト</param>
    /// <param name="culture">カルチャー／書式情報</param>
    /// <param name="value">型</param>
    /// <param name="destinationType">表示文字列の型</param>
    /// <returns>表示文字列</returns>
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
      // An enum value outside the two cases drops through to the base conversion.
      if ((destinationType == typeof(string)) && (value is TextUseageTypes)) {
        switch ((TextUseageTypes)value) {
          case TextUseageTypes.Default:   {return DisplayString.TextUseageTypesDefault;}
          case TextUseageTypes.Fixed:     {return DisplayString.TextUseageTypesFixed;}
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
      string displayString = value as string;
      if (displayString != null) {
        // Matching is exact and case-sensitive; other text, such as a member name, falls to
        // EnumConverter, which throws if it cannot parse it.
        if (displayString == DisplayString.TextUseageTypesDefault)    {return TextUseageTypes.Default;}
        if (displayString == DisplayString.TextUseageTypesFixed)      {return TextUseageTypes.Fixed;}
      }
      return base.ConvertFrom(context, culture, value);
    }
  }
}
