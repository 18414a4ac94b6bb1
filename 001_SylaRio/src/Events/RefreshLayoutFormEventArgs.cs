/*
 * Carries the list of objects that changed, for redrawing the layout design window. The caller's
 * list is kept by reference, not copied.
 */
using System;
using System.Collections.Generic;

namespace SylaRio.Events
{
    /// <summary>
    /// レイアウト設計画面の再描画イベント引数
    /// </summary>
    public class RefreshLayoutFormEventArgs : EventArgs
    {
        private List<object> mSelectedObjects;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RefreshLayoutFormEventArgs(List<object> selectedObjects)
        {
            mSelectedObjects = selectedObjects;
        }

        /// <summary>
        /// 変更されたオブジェクト
        /// </summary>
        public List<object> SelectedObjects
        {
            get { return mSelectedObjects; }
        }
    }
}
