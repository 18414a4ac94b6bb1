/*
 * Adds two fields to an undo transaction: the object selected before a text input edit and the
 * name of the edited input item. Both are plain settable fields with no checks, so null is
 * accepted for either.
 */
using System.Windows.Forms;

namespace DalleTro.Undo
{
    /// <summary>文字入力パネルでの編集のトランザクション情報です。</summary>
    public class LayoutInputUndoTransaction : UndoTransaction
    {
        /// <summary>編集操作前に選択していたオブジェクトへの参照。</summary>
        private object mSelectedObject;
        /// <summary>文字列入力の項目名称</summary>
        private string mPropertyName;

        /// <summary>編集操作前に選択していなたオブジェクトを取得または設定します。</summary>
        /// <value>編集操作前に選択していたオブジェクト。</value>
        public object SelectedObject
        {
            get { return mSelectedObject; }
            set { mSelectedObject = value; }
        }

        /// <summary>文字列入力の項目名称を取得または設定します。</summary>
        /// <value>文字列入力の項目名称。</value>
        public string PropertyName
        {
            get { return mPropertyName; }
            set { mPropertyName = value; }
        }
    }
}
