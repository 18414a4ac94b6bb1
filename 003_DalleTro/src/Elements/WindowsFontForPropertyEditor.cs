/*
 * Runs the standard FontEditor dialog for a LayoutItemField's Windows font. When the property
 * value is not a Font, one is built from the field's font name, height, style flags and charset,
 * so the dialog opens with the current settings. The edited result is returned only if it is a
 * different object from the one passed in; otherwise the original value is kept.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing;

namespace DalleTro.Elements {
  /// <summary>WindowsフォントのFontFamilyを編集するためのエディタ</summary>
  public class WindowsFontForPropertyEditor : System.Drawing.Design.FontEditor {
    /// <summary>
    /// 編集スタイル（モーダル）
    /// </summary>
    /// <param name="context">コンテキスト</param>
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
      return UITypeEditorEditStyle.Modal;
    }

    /// <summary>値を変更するための編集UIを使用する</summary>
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
      object customv;   // カスタムフォント
      
      if (value is Font) {
        customv = value;
      } else {
        LayoutItemField item = context?.Instance as LayoutItemField;
        if (item == null) {
          customv = null;
        }
        else {
          // FontFamilyのみのダイアログでは操作できないため、属性を取得し表示初期化
          FontStyle style = FontStyle.Regular;
          if (item.FontBold) { style = style | FontStyle.Bold; }
          if (item.FontItalic) { style = style | FontStyle.Italic; }
          if (item.FontUnderline) { style = style | FontStyle.Underline; }
          if (item.FontStrikeOut) { style = style | FontStyle.Strikeout; }

          // FontHeight is taken as points, and FontCharset is narrowed to a byte.
          customv = new Font(item.FontName, item.FontHeight, style, GraphicsUnit.Point, (byte)item.FontCharset);
        }
      }
      object retvalue = base.EditValue(context, provider, customv);

      // Getting the same object back means no new font was chosen, so the original value, not the
      // built Font, goes back to the grid.
      if (retvalue == customv) {    // OK以外はvalue が優先
        retvalue = value;
      }
      return retvalue;
    }
  }
}
