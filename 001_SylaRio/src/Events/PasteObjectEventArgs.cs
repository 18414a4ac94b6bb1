/*
 * Carries a paste request: the clipboard project item data and the currently selected target
 * object. It also has a list the handler fills with the objects it pasted, so the raiser can read
 * the result back.
 */
using System;
using System.Collections.Generic;

namespace SylaRio.Events
{
    /// <summary>
    /// 貼り付け要求イベント引数
    /// </summary>
    public class PasteObjectEventArgs : EventArgs
    {
        private DalleTro.ClipboardData.ProjectItemData mProjectItemData;
        private object mSelectedObject;
        /// <summary>
        /// Starts as an empty list, so handlers can call Add directly without a null check; the
        /// setter can still replace it, including with null.
        /// </summary>
        private IList<object> mPastedObjects = new List<object>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PasteObjectEventArgs(DalleTro.ClipboardData.ProjectItemData projectItemData, object selectedObject)
        {
            mProjectItemData = projectItemData;
            // Typed as object, so the handler must inspect its runtime type to decide where to
            // paste.
            mSelectedObject = selectedObject;
        }

        /// <summary>
        /// 貼り付けるデータ
        /// </summary>
        public DalleTro.ClipboardData.ProjectItemData ProjectItemData
        {
            get { return mProjectItemData; }
        }

        /// <summary>
        /// 貼り付け先の選択オブジェクト
        /// </summary>
        public object SelectedObject
        {
            get { return mSelectedObject; }
        }

        /// <summary>
        /// 貼り付けたオブジェクト (ハンドラが追加する)
        /// </summary>
        public IList<object> PastedObjects
        {
            get { return mPastedObjects; }
            set { mPastedObjects = value; }
        }
    }
}
