/*
 * Opens a modal PrinterFontDialog from the property grid to pick a printer font for a
 * LayoutItemField. The dialog edits a clone of the current PrinterFont, and only an OK result
 * replaces the value. Any other result, or a context that is not a LayoutItemField, returns the
 * original object unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DalleTro.Language;

namespace DalleTro.Elements {
  /// <summary>プリンタフォントを設定するためのエディタです。</summary>
  public class PrinterFontEditor : UITypeEditor {
    /// <summary>
    /// 編集スタイル（モーダル）
    /// </summary>
    /// <param name="context">コンテキスト</param>
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
      return UITypeEditorEditStyle.Modal;
    }

    /// <summary>値を変更するための編集UIを使用する</summary>
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
      LayoutItemField itemF = context?.Instance as LayoutItemField;
      PrinterFont printerFonr = value as PrinterFont;
      if (itemF != null && printerFonr != null) {
        // The grid's editor service shows the dialog as a child of the property grid.
        IWindowsFormsEditorService wfes = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

        LayoutItemBarcode target = itemF as LayoutItemBarcode;
        // The dialog gets the field's allowed printer font types, whether ExChar is included, and
        // whether the field is a barcode.
        PrinterFontDialog dialog = new PrinterFontDialog(itemF.AvailablePrinterFontTypes, itemF.IsIncludeExChar, (target != null));
        // Editing a clone keeps the original untouched when the dialog is cancelled.
        dialog.PrinterFont = (PrinterFont)printerFonr.Clone();

        DialogResult dResult = wfes.ShowDialog(dialog);

        if (dResult == DialogResult.OK) {
          value = dialog.PrinterFont;
        }
      }
      return value;
    }
  }
}
