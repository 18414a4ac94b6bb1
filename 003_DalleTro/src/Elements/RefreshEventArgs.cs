/*
 * Carries the kind of layout refresh and the objects it concerns to event handlers; every
 * constructor ends in the list constructor, which copies the given objects into a private list.
 */
using System;
using System.Collections.Generic;

namespace DalleTro.Elements
{
    /// <summary>
    /// レイアウトの再描画(更新情報通知)イベントのデータです。
    /// 対象オブジェクトが空の場合は全体の更新を表します。
    /// </summary>
    public class RefreshEventArgs : EventArgs
    {
        /// <summary>
        /// 更新の種類
        /// </summary>
        public enum RefreshType
        {
            /// <summary>表示の更新</summary>
            View,
            /// <summary>プロパティ変更</summary>
            PropertyChange,
        }

        private RefreshType mType;
        private List<object> mTargetObjects;

        public RefreshEventArgs()
            : this(RefreshType.View, new List<object>())
        {
        }

        /// <summary>
        /// Wraps one object in a one-element list, so even a null argument gives a non-empty list
        /// rather than the empty list that means a full refresh.
        /// </summary>
        public RefreshEventArgs(RefreshType type, object targetObject)
            : this(type, new List<object>(new object[] { targetObject }))
        {
        }

        public RefreshEventArgs(RefreshType type, IList<object> targetObjects)
        {
            this.mType = type;
            // The copy keeps later changes to the caller's list from reaching handlers; a null
            // list makes the List constructor throw.
            this.mTargetObjects = new List<object>(targetObjects);
        }

        /// <summary>
        /// 更新の種類
        /// </summary>
        public RefreshType Type
        {
            get { return this.mType; }
        }

        /// <summary>
        /// 更新の対象となったオブジェクト
        /// </summary>
        public IList<object> TargetObjects
        {
            get { return this.mTargetObjects; }
        }
    }
}
