/*
 * Shows a LayoutFileItemJoin entry in a property grid as an enabled or disabled label, and
 * supports conversion to string only. When the entry is an element of the edited LayoutItemField's
 * Join array, the field's JoinEnabled flag at the same index decides the label; otherwise the
 * entry's own Enabled flag is used.
 */
using System;
using System.ComponentModel;

using DalleTro.Language;

namespace DalleTro.Elements {
  /// <summary>LayoutItemFieldのJoinプロパティの文字列⇔値コンバータを構成するクラスです。</summary>
  public class JoinConverter : TypeConverter {
#region メソッド
    /// <summary>文字列への変換</summary>
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
      if (destinationType == typeof(string)) { return true; }
      // Only string is a supported target; the base class is not asked about other types.
      return false;
    }

    /// <summary>値をその表示文字列に変換する</summary>
    public override Object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
      LayoutItemField field = context?.Instance as LayoutItemField;

      bool enabled;
      DalleTro.Files.LayoutFileItemJoin joinObj = value as DalleTro.Files.LayoutFileItemJoin;
      if (joinObj != null && destinationType == typeof(string)) {
        if (field == null) {
          enabled = joinObj.Enabled;
        } else {
          int selected = -1;
          int fieldJoinCount = field.Join.Length;
          for (int i = 0; i < fieldJoinCount; i++) {
            // The cast to object forces reference comparison, so only the exact instance held in
            // field.Join is found, not an equal copy; the first match wins.
            if ((object)field.Join[i] == value) {
              selected = i;
              break;
            }
          }
          if (selected >= 0) {
            // JoinEnabled is indexed with Join's index, so it must be at least as long as Join;
            // its flag overrides the join object's own Enabled value.
            enabled = field.JoinEnabled[selected];
          } else {
            enabled = joinObj.Enabled;
          }
        }
        if (enabled) {
          return DisplayString.JoinEnabled;
        }
        return DisplayString.JoinDisabled;
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }
#endregion
  }
}
