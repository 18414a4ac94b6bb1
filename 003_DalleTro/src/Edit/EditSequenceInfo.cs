/*
 * Records where a sequence item's edited part sits in an item's buffer: the item, a start offset
 * and a length. The second constructor maps a sequence part from a referenced item's buffer into a
 * new item's buffer. It shifts the start, clips the part to the referenced range, and throws when
 * no character of the part falls inside that range. Values cannot change after construction.
 */
using System;
using DalleTro.Elements;
using DalleTro.Language;

namespace DalleTro.Edit
{
    /// <summary>連番の編集に必要なデータを持つクラスです。</summary>
    public class EditSequenceInfo
    {
        private LayoutItemSequence mSequenceItem;
        private int mStartPosition;
        private int mLength;

        /// <summary>EditSequenceInfoクラスの新しいインスタンスを初期化します。</summary>
        /// <param name="sequenceItem">連番項目</param>
        /// <param name="startPosition">項目内での相対的な開始位置([0～buffer長-1])</param>
        /// <param name="length">編集する長さ</param>
        public EditSequenceInfo(LayoutItemSequence sequenceItem, int startPosition, int length)
        {
            mSequenceItem = sequenceItem;
            mStartPosition = startPosition;
            mLength = length;
        }

        /// <summary>配置参照用のEditSequenceInfoクラスの新しいインスタンスを初期化します。</summary>
        /// <param name="referenceSequenceInfo">コピー元のEditSequenceInfo</param>
        /// <param name="itemStartPosition">新しい項目の開始位置</param>
        /// <param name="referenceStartPosition">コピー元のバッファの開始位置</param>
        /// <param name="referenceLength">コピー元の項目のバッファ長</param>
        /// <exception cref="ArgumentException">参照元の配置編集結果部分が編集結果全体から外れています。</exception>
        /// <remarks>
        /// 範囲外の場合は最初の要素/最後の要素の位置に丸め込みます。
        /// </remarks>
        public EditSequenceInfo(EditSequenceInfo referenceSequenceInfo, int itemStartPosition,
            int referenceStartPosition, int referenceLength)
        {
            mSequenceItem = referenceSequenceInfo.SequenceItem;

            // Shifts the part by the distance between the two buffers: with itemStartPosition 10,
            // reference part start 5 and referenceStartPosition 3, the new start is 10 + 5 - 3 =
            // 12.
            mStartPosition = itemStartPosition
                + referenceSequenceInfo.StartPosition - referenceStartPosition;
            mLength = referenceSequenceInfo.Length;
            // 範囲外のときは1文字目になるように丸める
            if (mStartPosition < itemStartPosition)
            {
                // Clips the front: with reference part start 1, length 5, referenceStartPosition 3
                // and itemStartPosition 10, the start maps to 8, so it moves to 10 and the length
                // drops from 5 to 3.
                mLength -= itemStartPosition - mStartPosition;
                mStartPosition = itemStartPosition;
            }
            int targetLast = referenceSequenceInfo.StartPosition + referenceSequenceInfo.Length;
            int referenceLast = referenceStartPosition + referenceLength;
            // 範囲外のときは最後の1文字になるように丸める
            if (referenceLast < targetLast)
            {
                // Clips the back: with a range of start 3 and length 4 (end 7) and a part of start
                // 5 and length 5 (end 10), the length drops by 3 to 2.
                mLength -= targetLast - referenceLast;
            }
            // A part clipped at both ends can reach a negative length, so it is floored at 0.
            mLength = Math.Max(0, mLength);

            // 最後の文字の位置で範囲を確認
            int listReferenceLast = referenceStartPosition + referenceLength - 1;
            // Both last positions are inclusive, so a part that touches the range by one character
            // passes: a part ending at 3 against a range starting at 3 is accepted.
            int sequenceReferenceLast = referenceSequenceInfo.StartPosition
                + referenceSequenceInfo.Length - 1;
            // The constructor throws when the sequence part lies wholly outside the reference
            // buffer.
            if (sequenceReferenceLast < referenceStartPosition
                || listReferenceLast < referenceSequenceInfo.StartPosition)
            {
                throw new ArgumentException(ErrorMessage.EditReferenceSequencePartError);
            }
        }

        /// <summary>配置項目を取得します。</summary>
        /// <value>配置項目</value>
        public LayoutItemSequence SequenceItem
        {
            get { return mSequenceItem; }
        }

        /// <summary>項目内の開始位置を取得します。</summary>
        /// <value>項目内の開始位置</value>
        public int StartPosition
        {
            get { return mStartPosition; }
        }

        /// <summary>長さを取得します。</summary>
        /// <value>長さ</value>
        public int Length
        {
            get { return mLength; }
        }
    }
}
