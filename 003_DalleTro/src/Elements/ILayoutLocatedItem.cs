/*
 * Describes a layout item that has a place on the sheet: its dot position and the allowed range
 * for it, its size in dots, its outer and inner rectangles, rotation and hit testing. XDotMin,
 * XDotMax, YDotMin and YDotMax are read-only, so they give the range a caller checks before
 * setting XDot or YDot. Both HitTest overloads take the set print count and the head and tail
 * label flags, so a caller must pass the same view settings it draws with to get matching results.
 * ChangeReferenceFieldName returns true only when it replaced something.
 */
using DalleTro.Finder;
using System;
using System.Drawing;

namespace DalleTro.Elements
{
    /// <summary>
    /// Through ICloneable, each located item must copy itself through Clone, which returns object
    /// and so needs a cast at the call site.
    /// </summary>
    public interface ILayoutLocatedItem : ICloneable
    {
        /// <summary>位置コントロール用のObjectFinderを設定または取得する。</summary>
        LayoutItemFinder LayoutFinder { get; set; }

        /// <summary>名前</summary>
        string Name { get; }
        /// <summary>
        /// 先頭ラベル変更対象か
        /// </summary>
        bool HeadLabelItem { get; set; }
        /// <summary>
        /// 末尾ラベル変更対象か
        /// </summary>
        bool TailLabelItem { get; set; }
        /// <summary>造作始点XのドットNo.</summary>
        int XDot { get; set; }
        /// <summary>造作始点XのドットNo.最小値</summary>
        int XDotMin { get; }
        /// <summary>造作始点XのドットNo.最大値</summary>
        int XDotMax { get; }
        /// <summary>造作始点YのドットNo.</summary>
        int YDot { get; set; }
        /// <summary>造作始点YのドットNo.最小値</summary>
        int YDotMin { get; }
        /// <summary>造作始点YのドットNo.最大値</summary>
        int YDotMax { get; }
        /// <summary>造作横サイズのドット数</summary>
        int WidthDot { get; set; }
        /// <summary>造作縦サイズのドット数</summary>
        int HeightDot { get; set; }
        /// <summary>クライアント領域</summary>
        Rectangle Rectangle { get; set; }
        /// <summary>枠内領域</summary>
        Rectangle ClientRectangle { get; set; }
        /// <summary>枠内最小サイズ</summary>
        Size ClientSizeMin { get; }
        /// <summary>枠内最大サイズ</summary>
        Size ClientSizeMax { get; }
        /// <summary>回転可能か</summary>
        bool IsEnabledRotation { get; }
        /// <summary>LastDrawメソッドの最後のメッセージを取得する</summary>
        string LastDrawingMessage { get; }

        /// <summary>指定した矩形に対する、回転後の矩形を取得する。</summary>
        /// <param name="rectangle">回転前の矩形</param>
        /// <returns>回転後の矩形</returns>
        Rectangle GetRotatedRectangle(Rectangle rectangle);
        /// <summary>右回転する。</summary>
        void Rotate90Degrees();

        /// <summary>項目が指定した座標にあるか判定する。</summary>
        /// <param name="point">指定した座標</param>
        /// <param name="setPrintCount">セット印字数</param>
        /// <param name="isHeadLabel">先頭ラベルのコントロール全体を含むか。</param>
        /// <param name="isTailLabel">末尾ラベルのコントロール全体を含むか。</param>
        /// <returns>判定結果</returns>
        bool HitTest(Point point, int setPrintCount, bool isHeadLabel, bool isTailLabel);

        /// <summary>項目が指定した矩形の範囲内にあるか判定する。</summary>
        /// <param name="rectangle">矩形</param>
        /// <param name="setPrintCount">セット印字数</param>
        /// <param name="isHeadLabel">先頭ラベルのコントロール全体を含むか。</param>
        /// <param name="isTailLabel">末尾ラベルのコントロール全体を含むか。</param>
        /// <returns>判定結果</returns>
        bool HitTest(Rectangle rectangle, int setPrintCount, bool isHeadLabel, bool isTailLabel);

        /// <summary>指定した文字列を含む参照項目名を置き換える。</summary>
        /// <param name="oldValue">文字列</param>
        /// <param name="newValue">置き換え先</param>
        /// <returns>結果。trueの場合は何らかの置き換えを行ったことを示す。</returns>
        bool ChangeReferenceFieldName(string oldValue, string newValue);
    }
}
