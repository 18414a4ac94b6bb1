using System;
using System.Collections.Generic;

namespace SylaRio.ProjectViews
{
    /// <summary>
    /// ビューインターフェイス
    /// </summary>
    public interface IProjectView
    {
        /// <summary>
        /// 選択オブジェクトが変更された
        /// </summary>
        event EventHandler SelectionChanged;

        /// <summary>
        /// 現在の表示オブジェクト
        /// </summary>
        IList<object> DisplayedObjects
        {
            // The objects the view currently shows.
            get;
        }

        /// <summary>
        /// 現在の選択オブジェクト
        /// </summary>
        IList<object> SelectedObjects
        {
            // Setting this replaces the view's selection, and it is expected to raise
            // SelectionChanged.
            get;
            set;
        }

        /// <summary>
        /// フォーカスを持っている現在のオブジェクト
        /// </summary>
        object CurrentObject
        {
            // The object that has focus. It may be null, and callers check its type before using
            // it.
            get;
        }

        /// <summary>
        /// フォルダー参照決定時の参照元オブジェクト
        /// </summary>
        object RootObject
        {
            get;
        }

        /// <summary>
        /// 現在選択しているフォルダ
        /// </summary>
        ProjectViewFolderTypes SelectedFolder
        {
            get;
        }
    }
}
