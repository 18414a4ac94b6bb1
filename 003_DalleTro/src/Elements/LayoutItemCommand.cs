/*
 * Represents a raw printer command as a layout item and keeps its values in a
 * LayoutFileItemCommand data object. Both properties read through to that data object and write
 * through an undo transaction, so each real change can be undone and an unchanged value opens no
 * transaction. DrawItem draws only a dotted frame of the item's size in design mode. The frame is
 * colored by whether the item is printable and lies inside the sheet, and a message is recorded
 * when it lies outside.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

using DalleTro.Language;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.PropertyDisplay;
using DalleTro.Undo;

namespace DalleTro.Elements
{
    /// <summary>
    /// LayoutItemCommandクラス
    /// 
    /// [説明]
    /// プリンタへそのまま送る命令(印字命令の文字列)を扱います。
    /// 命令中の '^' は送信時に ESC に置き換えられ、位置指定を付ける場合は素材の位置の命令が前に付きます。
    /// 命令は画面に描けないので、デザイン時は素材の範囲を枠で示します。
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(LayoutItemCommandConverter))]
    public class LayoutItemCommand : LayoutItem
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="layoutFinder">レイアウト素材検索クラス</param>
        public LayoutItemCommand(LayoutItemFinder layoutFinder) : base(layoutFinder) { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileItemCommand">レイアウト素材データクラス[命令]</param>
        /// <param name="layoutFinder">レイアウト素材検索クラス</param>
        public LayoutItemCommand(LayoutFileItemCommand fileItemCommand, LayoutItemFinder layoutFinder) : base(fileItemCommand, layoutFinder) { }

        #endregion

        #region プロパティ

        /// <summary>
        /// 既定の名称を取得します
        /// </summary>
        public override string DefaultName { get { return DisplayString.DefaultCommandName; } }

        /// <summary>
        /// 命令の前に素材の位置を指定する命令を付けるかどうかを取得または設定します
        /// </summary>
        [LocalizedDisplayName("DisplayNameCommandAddPosition")]
        [LocalizedCategory("DisplayNameCommandCategoryCommand")]
        [DefaultValue(true)]
        public bool AddPosition
        {
            // The cast assumes the stored data object is a LayoutFileItemCommand, as made by
            // CreateLayoutFileItem or passed to the second constructor.
            get { return ((LayoutFileItemCommand)mLayoutFileItem).AddPosition; }
            set
            {
                // Comparing first means that assigning the current value opens no transaction and
                // adds no undo step.
                if (AddPosition != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        // Written through SetFieldValue with the transaction rather than assigned
                        // directly, so the change is recorded in that transaction. The name string
                        // must match the data class member.
                        SetFieldValue(transaction, mLayoutFileItem, "AddPosition", value);
                    }
                    finally
                    {
                        // Committed in finally, so the transaction opened above is closed even
                        // when SetFieldValue throws.
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// 送信する命令を取得または設定します
        /// </summary>
        [LocalizedDisplayName("DisplayNameCommandCommand")]
        [LocalizedCategory("DisplayNameCommandCategoryCommand")]
        public string Command
        {
            // A null stored command reads as empty, so this property never returns null.
            get { return ((LayoutFileItemCommand)mLayoutFileItem).Command ?? string.Empty; }
            set
            {
                // Null is turned into empty before comparing. For example, with a null stored
                // command, setting null gives "" against "" and writes nothing.
                string newValue = value ?? string.Empty;
                if (Command != newValue)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        SetFieldValue(transaction, mLayoutFileItem, "Command", newValue);
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 素材の描画を行います。デザイン時だけ素材の範囲を破線の枠で示します。
        /// </summary>
        public override DrawResult DrawItem(Graphics g, EditMode mode, int page)
        {
            bool printable = Printable;
            // A non-printable item forces both flags to true, so it never gets the error color or
            // an out-of-sheet message.
            bool inSheetX = !printable || IsInSheet(false, mode);
            bool inSheetY = !printable || IsInSheet(true, mode);
            Color drawingColor = printable ? PrintColor : NoPrintColor;
            // The error color applies only in design mode; for example, a printable item lying
            // horizontally outside the sheet is drawn in ErrorColor while designing.
            if ((!inSheetX || !inSheetY) && mode == EditMode.Design)
            {
                drawingColor = ErrorColor;
            }

            if (mode == EditMode.Design)
            {
                Rectangle bounds = Rectangle;
                GraphicsState state = g.Save();
                // The world transform is cleared so the frame is drawn from (0,0); the saved state
                // restores the caller's transform afterwards.
                g.ResetTransform();
                try
                {
                    using (Pen pen = new Pen(drawingColor))
                    {
                        pen.DashStyle = DashStyle.Dot;
                        // DrawRectangle outlines width+1 by height+1 pixels, hence the minus one;
                        // Math.Max keeps the frame visible for a zero-size item. For example,
                        // bounds of 100x40 draw a 99x39 rectangle.
                        g.DrawRectangle(pen, 0, 0, Math.Max(bounds.Width - 1, 1), Math.Max(bounds.Height - 1, 1));
                    }
                }
                finally
                {
                    g.Restore(state);
                }
                // The message says which axis is outside the sheet, and it is cleared once both
                // axes fit.
                mLastDrawingMessage = (inSheetX && inSheetY) ? null : GetOutOfSheetMessage(inSheetX, inSheetY, true, true);
            }
            else
            {
                // Outside design mode nothing is drawn and no earlier message is kept.
                mLastDrawingMessage = null;
            }
            // The text is empty because a command has no visible content to show.
            return new DrawResult(BackColor, drawingColor, String.Empty);
        }

        #endregion

        #region protectedメソッド

        /// <summary>
        /// 新しいレイアウト素材データクラスを作成します
        /// </summary>
        protected override LayoutFileItem CreateLayoutFileItem()
        {
            // Supplies the command-specific data object that the property casts above rely on.
            return new LayoutFileItemCommand();
        }

        #endregion
    }
}
