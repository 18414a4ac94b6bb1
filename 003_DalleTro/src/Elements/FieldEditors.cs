/*
 * Wraps the framework's MultilineStringEditor and BinaryEditor so that field properties can name
 * editor types of their own. Each class forwards both calls unchanged to its private editor
 * instance.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace DalleTro.Elements {
  /// <summary>フィールドのテキストを複数行で編集するためのエディタです。</summary>
  public class FieldMultilineTextEditor : UITypeEditor {
    /// <summary>
    /// One editor instance per wrapper, created with it and reused for every edit.
    /// </summary>
    private readonly UITypeEditor mEditor = new MultilineStringEditor();

    /// <summary>編集スタイル（ドロップダウン）</summary>
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
      return mEditor.GetEditStyle(context);
    }

    /// <summary>値を変更するための編集UIを使用する</summary>
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
      // The edited value comes back exactly as the wrapped editor returns it; no conversion is
      // done here.
      return mEditor.EditValue(context, provider, value);
    }
  }

  /// <summary>フィールドのバイナリデータを編集するためのエディタです。</summary>
  public class FieldBinaryEditor : UITypeEditor {
    private readonly UITypeEditor mEditor = new BinaryEditor();

    /// <summary>編集スタイル（モーダル）</summary>
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
      return mEditor.GetEditStyle(context);
    }

    /// <summary>値を変更するための編集UIを使用する</summary>
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
      return mEditor.EditValue(context, provider, value);
    }
  }
}
