/*
 * Displays a PrinterFont in a property grid as the name of its font family, looked up by font
 * number in the PrinterInfo of the edited LayoutItem. Conversion from text is refused, so the
 * value can change only through an editor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DalleTro.Language;

namespace DalleTro.Elements {
  /// <summary>プリンタフォントをプロパティグリッドの表示用文字列に変換するコンバータです。</summary>
  public class PrinterFontConverter : TypeConverter {
    /// <summary>文字列への変換</summary>
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
      if (destinationType == typeof(string)) { return true; }
      return base.CanConvertTo(context, destinationType);
    }

    /// <summary>値をその表示文字列に変換する</summary>
    public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
      PrinterFont printerFont = value as PrinterFont;
      if (destinationType == typeof(string) && printerFont != null) {
        LayoutItem itemF = context?.Instance as LayoutItem;
        DalleTro.PrinterInfos.PrinterInfo printerInfo = itemF?.PrinterInfo;
        if (printerInfo != null) {
          // A number the printer does not know, or a font without a family, shows as an empty
          // string.
          DalleTro.PrinterInfos.PrinterFontInfo font = printerInfo.GetFont(printerFont.No);
          DalleTro.PrinterInfos.PrinterFontFamilyInfo fontFamily = font?.FontFamily;
          if (fontFamily == null) {
            return string.Empty;
          }
          else {
            return fontFamily.Name;
          }
        }
      }

      // Without a LayoutItem context or printer info, the base TypeConverter formats the value
      // with ToString.
      return base.ConvertTo(context, culture, value, destinationType);
    }

    /// <summary>値を表示文字列から変換できるか</summary>
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
      // Always false, so typing in the grid cell cannot replace the font.
      return false;
    }
  }
}
