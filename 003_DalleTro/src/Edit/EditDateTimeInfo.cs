/*
 * Holds a date-time layout item with a start offset and length inside it. A second constructor
 * rebuilds that span for another item by shifting it out of a source buffer range into the new
 * item's range, then clipping whatever falls outside the source range.
 */
using System;
using DalleTro.Elements;

namespace DalleTro.Edit
{
    /// <summary>日時の編集に必要なデータを持つクラスです。</summary>
    public class EditDateTimeInfo
    {
        private LayoutItemDateTime mDateTimeItem;
        /// <summary>
        /// Offset relative to the item; after the rebasing constructor it is never less than the
        /// new item's start position.
        /// </summary>
        private int mStartPosition;
        private int mLength;

        /// <summary>EditDateTimeInfoクラスの新しいインスタンスを初期化します。</summary>
        /// <param name="dateTimeItem">日時項目</param>
        /// <param name="startPosition">項目内での相対的な開始位置</param>
        /// <param name="length">編集する長さ</param>
        public EditDateTimeInfo(LayoutItemDateTime dateTimeItem, int startPosition, int length)
        {
            mDateTimeItem = dateTimeItem;
            mStartPosition = startPosition;
            mLength = length;
        }

        /// <summary>配置参照用のEditDateTimeInfoクラスの新しいインスタンスを初期化します。</summary>
        /// <param name="referenceDateTimeInfo">コピー元のEditDateTimeInfo</param>
        /// <param name="itemStartPosition">新しい項目の開始位置</param>
        /// <param name="referenceStartPosition">コピー元のバッファの開始位置</param>
        /// <param name="referenceLength">コピー元の項目のバッファ長</param>
        /// <remarks>
        /// コピー元の範囲からはみ出した部分は切り捨てます。すべて切り捨てられた場合、長さは0になります。
        /// </remarks>
        public EditDateTimeInfo(EditDateTimeInfo referenceDateTimeInfo, int itemStartPosition,
            int referenceStartPosition, int referenceLength)
        {
            mDateTimeItem = referenceDateTimeInfo.DateTimeItem;

            // コピー元での位置を新しい項目での位置に移す
            mStartPosition = itemStartPosition
                + referenceDateTimeInfo.StartPosition - referenceStartPosition;
            // Example: a span at 12 with length 5, a source range at 10 with length 4, and a new
            // item at 100 give start 102; the tail check then cuts 17 - 14 = 3, leaving length 2.
            mLength = referenceDateTimeInfo.Length;
            // 範囲の前にはみ出した部分を切り捨てる
            if (mStartPosition < itemStartPosition)
            {
                // For a span at 8 with length 5 and the same source range, the start lands at 98,
                // so the 2 leading positions are dropped, giving start 100 and length 3.
                mLength -= itemStartPosition - mStartPosition;
                mStartPosition = itemStartPosition;
            }
            // 範囲の後にはみ出した部分を切り捨てる
            int targetLast = referenceDateTimeInfo.StartPosition + referenceDateTimeInfo.Length;
            int referenceLast = referenceStartPosition + referenceLength;
            if (referenceLast < targetLast)
            {
                mLength -= targetLast - referenceLast;
            }
            // A span lying wholly after the source range drives the length negative, and it is
            // clamped to 0 here.
            mLength = Math.Max(0, mLength);
        }

        /// <summary>日時項目を取得します。</summary>
        public LayoutItemDateTime DateTimeItem
        {
            get { return mDateTimeItem; }
        }

        /// <summary>項目内の開始位置を取得します。</summary>
        public int StartPosition
        {
            get { return mStartPosition; }
        }

        /// <summary>長さを取得します。</summary>
        public int Length
        {
            get { return mLength; }
        }
    }
}
