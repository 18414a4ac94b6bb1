/*
 * Lets a property grid show an integer ExChar number as the name of the matching ProjectExChar and
 * turn a typed name back into the number. All three conversions reach the project through the
 * context instance's LayoutItem.ProjectFinder; without it, values pass to Int32Converter as plain
 * numbers. Zero means no ExChar and is shown as an empty string in both directions. The drop-down
 * lists the project's ExChar numbers in sorted order, but free input is also accepted.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;

using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.Projects;

namespace DalleTro.Elements {
  /// <summary>
  /// LayoutItemField.DataType==ExChar時のExCharNoのコンバータを構成するクラスです。
  /// 選択リストには、プロジェクトで定義されているExCharを表示するようにします。
  /// 表示文字列はExCharNoを参照して名称に変換します。
  /// </summary>
  internal class ExCharNoConverter : Int32Converter {
#region メソッド

    /// <summary>
    /// ExCharNoの表示文字列から値へ変換
    /// </summary>
    /// <param name="context">コンテキスト</param>
    /// <param name="culture">カルチャー／書式情報</param>
    /// <param name="value">表示文字列</param>
    /// <returns>値</returns>
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
      string displayString =  value as string;
      if (displayString != null) {
        // An empty entry clears the setting to 0, the value ConvertTo shows as an empty string.
        if (string.IsNullOrEmpty(displayString)) {return 0;}

        LayoutItem item = context?.Instance as LayoutItem;
        ProjectItemFinder pjFinder = item?.ProjectFinder;
        if (pjFinder != null) {
          // Matching uses each ProjectExChar's ToString, the same text ConvertTo produces, and the
          // first equal entry wins.
          foreach (ProjectExChar exChar in pjFinder.ExChars) {
            if (displayString == exChar.ToString()) {
              return exChar.No;        // 変換できた場合は、その値を返す 
            }
          }
        }
      }
      // Unmatched text such as "5" is parsed by Int32Converter as a number; text that is neither a
      // name nor a number makes it throw.
      return base.ConvertFrom(context, culture, value);
    }

    /// <summary>
    /// ExCharNoをその表示文字列へ変換
    /// </summary>
    /// <param name="context">コンテキスト</param>
    /// <param name="culture">カルチャー／書式情報</param>
    /// <param name="value">ExCharNo</param>
    /// <param name="destinationType">表示文字列の型</param>
    /// <returns>表示文字列</returns>
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
      if ((value is int) && (destinationType == typeof(string))) {
        int exNo = (int)value;
        // 0 displays blank rather than "0".
        if (exNo == 0) {return string.Empty;}

        LayoutItem item = context?.Instance as LayoutItem;
        ProjectItemFinder pjFinder = item?.ProjectFinder;
        if (pjFinder != null) {
          // A number with no project entry, or no finder, falls through and is shown as its digits
          // by Int32Converter.
          ProjectExChar foundExChar = pjFinder.GetProjectExChar(exNo);
          if (foundExChar != null) {
            return foundExChar.ToString();
          }
        }
      }

      return base.ConvertTo(context, culture, value, destinationType);
    }

    /// <summary>標準値リストを返します。</summary>
    /// <param name="context">コンテキスト</param>
    /// <returns>StandardValuesCollection，標準値コレクション</returns>
    public override TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context) {
      LayoutItem item = context?.Instance as LayoutItem;
      ProjectItemFinder pjFinder = item?.ProjectFinder;
      List<int> values = new List<int>();
      if (pjFinder != null) {
        // Sorting a copy leaves the finder's own collection in its order; the sort uses
        // ProjectExChar's comparison.
        List<ProjectExChar> exChars = new List<ProjectExChar>(pjFinder.ExChars);
        exChars.Sort();
        foreach (ProjectExChar exChar in exChars) {
          values.Add(exChar.No);
        }
      }
      // An empty project still offers 0, so the drop-down always holds the blank choice.
      if (values.Count <= 0) {
        values.Add(0);
      }

      return new TypeConverter.StandardValuesCollection(values);
    }

    /// <summary>標準値リストが使用可能か</summary>
    /// <param name="context">コンテキスト</param>
    /// <returns>標準値リスト使用可能：有効</returns>
    public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) {
      return true;
    }

    /// <summary>標準値リスト以外の入力を許容するか</summary>
    /// <param name="context">コンテキスト</param>
    /// <returns>標準値リスト以外許容：有効（リスト外の値の入力可能）</returns>
    public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) {
      // false lets a value outside the list be typed, which ConvertFrom then resolves by name or
      // by number.
      return false;
    }
#endregion

  }
}
