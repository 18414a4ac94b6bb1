/*
 * Describes a previewable label layout: its sheet color, settings, print quantity parameters,
 * zoom, origin and user item lists, plus methods that measure and draw the sheet, the mount and
 * the items. Most measuring and drawing calls take the set print count and the head and tail label
 * flags, so a caller should pass one consistent set of values across them to keep sizes and
 * drawings aligned. VarilableSheetHeightChange applies variable-print length for the given edit
 * mode.
 */
using System.Collections.Generic;
using System.Drawing;

namespace DalleTro.Elements
{
    public interface ILayoutPreview
    {
        /// <summary>シートの色</summary>
        Color SheetColor { get; }
        /// <summary>レイアウト設定</summary>
        LayoutSettings Settings { get; }
        /// <summary>レイアウト印字に関するパラメーター取得する。</summary>
        LayoutItemPrintQuantity ItemPrintQuantity { get; }
        /// <summary>表示倍率</summary>
        float Zoom { get; set; }
        /// <summary>原点座標</summary>
        PointF Origin { get; set; }
        /// <summary>ユーザ項目の一覧</summary>
        IList<LayoutItem> UserItems { get; }
        /// <summary>ユーザ相対項目の一覧</summary>
        IList<LayoutItem> UserRelativeItems { get; }

        /// <summary>
        /// Returns the sheet size in pixels at the given zoom as a float size, for the given label
        /// flags and set print count.
        /// </summary>
        SizeF GetSheetSizePixel(Graphics g, float zoom, bool isHeadLabel, bool isTailLabel, int setPrintCount);
        /// <summary>
        /// Same as GetSheetSizePixel, but the size also includes the mount.
        /// </summary>
        SizeF GetSheetAndMountSizePixel(Graphics g, float zoom, bool isHeadLabel, bool isTailLabel, int setPrintCount);
        /// <summary>
        /// Returns the maximum rectangle for the given label flags, set print count and edit mode.
        /// </summary>
        Rectangle GetMaxRectangle(bool headLabel, bool tailLabel, int setPrintCount, LayoutItem.EditMode editMode);
        /// <summary>
        /// This overload has no base color. Its parameter order differs from DrawItem: preview
        /// comes before setPrintCount, and the label flags come last.
        /// </summary>
        void DrawMount(System.Drawing.Graphics g, bool preview, int setPrintCount, bool isHeadLabel, bool isTailLabel);
        /// <summary>台紙を描画する</summary>
        /// <param name="g">グラフィックオブジェクト</param>
        /// <param name="baseColor">台紙の色</param>
        /// <param name="preview">プレビュー描画時はtrue；グリッド線ありで描画する。</param>
        /// <param name="setPrintCount">セット印字数</param>
        /// <param name="isHeadLabel">先頭ラベル描画か</param>
        /// <param name="isTailLabel">末尾ラベルを描画するか</param>
        void DrawMount(System.Drawing.Graphics g, Color baseColor, bool preview, int setPrintCount, bool isHeadLabel, bool isTailLabel);

        /// <summary>ラベルを描画する</summary>
        /// <param name="bitmap">出力先ビットマップ；モードにExChar1もしくはExChar2を指定する場合、複数のビットマップ横幅が等倍で、順に横並びに結合されているものとする。</param>
        /// <param name="mode">描画対象項目モード</param>
        /// <param name="setPrintCount">セット印字数</param>
        /// <param name="isHeadLabel">先頭ラベルを描画するか。</param>
        /// <param name="isTailLabel">末尾ラベルを描画するか。</param>
        void DrawItem(Bitmap bitmap, LayoutItem.EditMode mode, int setPrintCount, bool isHeadLabel, bool isTailLabel);

        /// <summary>ラベルを描画する</summary>
        /// <param name="bitmap">結合ビットマップ；モードにExChar1もしくはExChar2を指定する場合、複数のビットマップ横幅が等倍で、順に横並びに結合されているものとする。</param>
        /// <param name="mode">描画対象項目モード</param>
        /// <param name="page">図形を描画する絶対ページ番号。0の場合は全ページ参照対象とする。</param>
        /// <param name="setPrintCount">セット印字数</param>
        /// <param name="isHeadLabel">先頭ラベルを描画するか。</param>
        /// <param name="isTailLabel">末尾ラベルを描画するか</param>
        void DrawItem(Bitmap bitmap, LayoutItem.EditMode mode, int page, int setPrintCount, bool isHeadLabel, bool isTailLabel);

        /// <summary>可変印刷時の長さを反映する。</summary>
        /// <param name="mode">対象項目</param>
        void VarilableSheetHeightChange(LayoutItem.EditMode mode);
    }
}
