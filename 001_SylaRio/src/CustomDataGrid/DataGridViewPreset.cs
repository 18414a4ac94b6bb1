/*
 * Extends the validating grid with two preview events that let the owner handle keys before the
 * grid does. It also counts selected rows without the new-row placeholder, and copies either the
 * editing text box's selection or the selected cells. GetClipboard parses clipboard text into rows
 * of tab-separated fields. For key handling, a handler that sets Handled stops the grid's own
 * processing and reports the key as consumed. The parser walks the text once, tracking whether it
 * is inside a quoted field and whether the current field has just begun.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace SylaRio
{
    /// <summary>
    /// プリセットデータ入力用のデータグリッドビュー
    /// </summary>
    /// <remarks>
    /// キー処理の前に PreviewProcessDialogKey / PreviewProcessDataGridViewKey を発生させ、
    /// ハンドラが Handled にしたキーはグリッドで処理しません。
    /// </remarks>
    public class DataGridViewPreset : DataGridViewEx
    {
        #region イベント
        /// <summary>
        /// ダイアログキーを処理する前に発生します。
        /// </summary>
        public event KeyEventHandler PreviewProcessDialogKey;

        /// <summary>
        /// グリッドのキーを処理する前に発生します。
        /// </summary>
        public event KeyEventHandler PreviewProcessDataGridViewKey;
        #endregion

        #region キー処理
        /// <summary>
        /// ダイアログキーを処理します。
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // The event is read into a local so that the null check and the call use the same
            // delegate list.
            KeyEventHandler handler = this.PreviewProcessDialogKey;
            if (handler != null)
            {
                // ProcessDialogKey supplies only Keys, so an event argument is built from it,
                // modifiers included.
                KeyEventArgs e = new KeyEventArgs(keyData);
                handler(this, e);
                if (e.Handled)
                {
                    // Returning true reports the key as processed, so neither the grid nor the
                    // form handles it further.
                    return true;
                }
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// グリッドのキーを処理します。
        /// </summary>
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            KeyEventHandler handler = this.PreviewProcessDataGridViewKey;
            if (handler != null)
            {
                // The grid's own argument object goes to the handler and then, unless handled, on
                // to the base, so the base sees whatever the handler left in it.
                handler(this, e);
                if (e.Handled)
                {
                    return true;
                }
            }
            return base.ProcessDataGridViewKey(e);
        }
        #endregion

        #region SelectedRowsCount - 選択されている行の数
        /// <summary>
        /// 選択されている行 (新規行を除く) の数を取得します。
        /// </summary>
        public int SelectedRowsCount
        {
            get
            {
                int count = 0;
                foreach (DataGridViewRow row in this.SelectedRows)
                {
                    // The new-row placeholder can be part of the selection; for example, three
                    // selected rows including it count as 2.
                    if (!row.IsNewRow)
                    {
                        count++;
                    }
                }
                return count;
            }
        }
        #endregion

        #region CopyToClipboard - 選択セルをクリップボードにコピーします。
        /// <summary>
        /// 編集中ならテキストボックスの選択文字列を、そうでなければ選択セルをクリップボードにコピーします。
        /// </summary>
        public void CopyToClipboard()
        {
            // The editor may be a plain TextBox or a LorveVelEmu editing control, whose inner
            // TextBox is used instead.
            TextBox textBox = this.EditingControl as TextBox;
            if (textBox == null)
            {
                LorveVelEmu.GridTextEx.DataGridViewTextExEditingControl control = this.EditingControl as LorveVelEmu.GridTextEx.DataGridViewTextExEditingControl;
                if (control != null)
                {
                    textBox = control.TextBox;
                }
            }
            if (textBox != null)
            {
                // Only the editor's selected text is copied, and returning here keeps the selected
                // cells off the clipboard.
                textBox.Copy();
                return;
            }
            // GetClipboardContent gives null when nothing can be copied, for example with no
            // selected cells, and the clipboard is then left as it was.
            DataObject content = this.GetClipboardContent();
            if (content != null)
            {
                Clipboard.SetDataObject(content);
            }
        }
        #endregion

        #region GetClipboard - クリップボードの文字列を行と列に分けて取得します。
        /// <summary>
        /// クリップボードの文字列を、行 (改行区切り) ごとの列 (タブ区切り) の配列として取得します。
        /// 表計算ソフトの形式どおり、引用符 (") で囲まれた値は改行やタブを含むことができます。
        /// </summary>
        /// <returns>行ごとの列の値。クリップボードに文字列がなければ空のリスト</returns>
        public static List<string[]> GetClipboard()
        {
            List<string[]> records = new List<string[]>();
            // Clipboard data without text gives an empty list, the same as empty text.
            string text = Clipboard.ContainsText() ? Clipboard.GetText() : null;
            if (string.IsNullOrEmpty(text))
            {
                return records;
            }

            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            // A quote opens quoting only at the start of a field, so in a"b the quote is kept as a
            // literal character.
            bool fieldStart = true;
            int length = text.Length;
            for (int i = 0; i < length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c == '"')
                    {
                        // Inside quotes a doubled quote is an escaped quote, so "a""b" yields a"b.
                        if (i + 1 < length && text[i + 1] == '"')
                        {
                            field.Append('"');
                            i++;
                        }
                        else
                        {
                            // After the closing quote, further characters up to the next tab are
                            // appended literally: "ab"c yields abc.
                            quoted = false;
                        }
                    }
                    else
                    {
                        field.Append(c);
                    }
                }
                else if (c == '"' && fieldStart)
                {
                    quoted = true;
                    fieldStart = false;
                }
                else if (c == '\t')
                {
                    // A tab ends the current field, and the next field starts unquoted.
                    fields.Add(field.ToString());
                    field.Length = 0;
                    fieldStart = true;
                }
                else if (c == '\r' || c == '\n')
                {
                    // CRLF counts as one line break, and a lone CR or LF also ends the row; a
                    // blank line gives a row with one empty field.
                    if (c == '\r' && i + 1 < length && text[i + 1] == '\n')
                    {
                        i++;
                    }
                    fields.Add(field.ToString());
                    field.Length = 0;
                    records.Add(fields.ToArray());
                    fields.Clear();
                    fieldStart = true;
                }
                else
                {
                    field.Append(c);
                    fieldStart = false;
                }
            }
            // 最後の行に改行がなければ、その行を加える
            if (field.Length > 0 || fields.Count > 0 || !fieldStart)
            {
                // A last row without a trailing newline is still added, for example 1\t2\r\n3
                // gives the rows [1,2] and [3]. Text that ends with a newline adds nothing more
                // here, but a trailing a\t gives [a,""].
                fields.Add(field.ToString());
                records.Add(fields.ToArray());
            }
            return records;
        }
        #endregion
    }
}
