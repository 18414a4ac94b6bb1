/*
 * Shows a Windows font in a property grid as one string built by
 * LayoutItemField.FormatWindowsFontDisplayString from the font name, size in points and style. A
 * value that is already a string is shown as is. Conversion from text is refused, so the font can
 * change only through its editor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;

/// <summary>
/// WindowsフォントのFontFamilyの文字列をプロパティグリッドに表示させるためのコンバータを構成するクラスです。
/// </summary>
/// <remarks>
/// フォント名にサイズ＋スタイルを付けて表示するようにします。
/// </remarks>
namespace DalleTro.Elements {
  /// <summary>WindowsフォントのFontFamilyの文字列をプロパティグリッドに表示させるためのコンバータ</summary>
  public class WindowsFontForPropertyConverter : TypeConverter {
    #region メソッド宣言

    /// <summary>フォント情報の型→文字列は可</summary>
    /// <param name="context">コンテキスト</param>
    /// <param name="destinationType">変換先の型</param>
    /// <returns>変換先の型のTypeを渡した場合は文字列を返す</returns>
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
      if (destinationType == typeof(string)) { return true; }
      return base.CanConvertTo(context, destinationType);
    }

    /// <summary>値（フォント情報）を、文字列（リソース定義文字列）に変換する</summary>
    public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
      if (destinationType == typeof(string)) {
        // A string value is returned unchanged, so text already held in the property shows without
        // formatting.
        if (value is string) {  // 再編集
          return (string)value;
        } else if (value is Font) {
          Font font = (Font)value;
          // SizeInPoints gives the size in points whatever unit the Font was created with.
          string s = LayoutItemField.FormatWindowsFontDisplayString(font.Name, font.SizeInPoints, font.Style);
          return s;
        }
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }

    /// <summary>文字列→フォント情報は不可</summary>
    /// <param name="context">コンテキスト</param>
    /// <param name="sourceType">文字列</param>
    /// <returns>常に不許可</returns>
    /// <remarks>コンバートで値を構成できないので、常に不許可とする。</remarks>
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
      // A Font cannot be rebuilt from the display string, so typed text is never accepted.
      return false;
    }

    #endregion
  }
}
