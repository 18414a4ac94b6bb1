/*
 * Routes the main frame's arrange, view, window and font tool-strip events to the active
 * LayoutDesignWindow child. Most command handlers share one shape: clear the status label, stop if
 * ValidateActiveForm returns false, cast ActiveMdiChild to LayoutDesignWindow, call one method on
 * it, and show any exception in an error box titled with the application title. On Enter, the
 * position handler parses X and Y, converts between the configured length unit and printer dots
 * through PrinterBasicInfo, checks the value against the selection's bounding rectangle and moves
 * the selection. Value-entry handlers answer bad input by refreshing their tools through
 * UpdatePositionTool or UpdateFontTool rather than by an error box.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.PrinterInfos;
using LayoutSettings = DalleTro.Elements.LayoutSettings;

namespace SylaRio
{
    public partial class MdiMainFrame : System.Windows.Forms.Form, DalleTro.IProgress
    {
        #region メニューイベントハンドラ 

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [[位置設定]]ツールストリップ テキストボックス キーダウン イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。</param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void toolStripTextBoxPosition_KeyDown(object sender, KeyEventArgs e)
        {
            // The outer try reports only exceptions raised outside the inner try. One example is
            // an exception thrown by UpdatePositionTool while the inner catch is restoring the
            // boxes; it is shown in an error box titled with the application title.
            try
            {
                // The status label is cleared on every key press, not just on Enter. Any message
                // left there by an earlier command disappears as soon as the user types in a
                // position box.
                toolStripStatusLabel.Text = string.Empty;
                // KeyData includes modifier bits, so only a bare Enter matches the case below.
                // Shift+Enter or Ctrl+Enter fall through the switch, and the typed text is not
                // applied.
                switch (e.KeyData)
                {
                    case Keys.Enter:
                        // Any failure inside this block lands in the bare catch at the end, which
                        // puts the current position back into the boxes instead of showing a
                        // message. This covers a parse error, a conversion error and the
                        // ArgumentException thrown by the range checks below.
                        try
                        {
                            // Both boxes are parsed whichever box raised the event, so invalid
                            // text left in the other box also causes a revert. The invariant
                            // culture with the default number style makes '.' the decimal point
                            // and ',' a group separator, so "12,5" parses as 125, not 12.5.
                            decimal positionX = decimal.Parse(toolStripTextBoxPositionX.Text, CultureInfo.InvariantCulture);
                            decimal positionY = decimal.Parse(toolStripTextBoxPositionY.Text, CultureInfo.InvariantCulture);
                            // ActiveMdiChild is null when no child is open, and the as-cast gives
                            // null for a child that is not a LayoutDesignWindow. The null chain
                            // that follows handles both cases.
                            LayoutDesignWindow activeForm = this.ActiveMdiChild as LayoutDesignWindow;
                            Layout layoutObject = (activeForm == null) ? default(Layout) :
                                                  activeForm.LayoutObject;
                            LayoutSettings layoutSettings = (layoutObject == null) ? default(LayoutSettings) :
                                                            layoutObject.Settings;
                            PrinterInfo printerInfo = (layoutSettings == null) ? default(PrinterInfo) :
                                                      layoutSettings.PrinterInfo;
                            // Each step of the chain down to PrinterInfo tolerates a missing
                            // piece. With no design window, layout, settings or printer info, this
                            // test fails and the key press does nothing at all; the boxes are not
                            // reverted either.
                            if ((activeForm != null) && (printerInfo != null))
                            {
                                // The printer's basic info supplies all four conversions used
                                // below between dots and millimetres or inches. The window's
                                // position methods all work in dots.
                                PrinterBasicInfo printerInfoBasic = printerInfo.BasicInfo;
                                // setPosition is combined with | and tested with &, so each axis
                                // is checked separately. The combined value X | Y enables both
                                // range checks.
                                LayoutDesignWindow.SetPositionType setPosition;
                                // The sender decides which axes are range-checked and which flags
                                // are passed to SetSelectedItemsPosition. The X box selects X
                                // only, the Y box selects Y only, and any other sender selects
                                // both.
                                if (sender == this.toolStripTextBoxPositionX)
                                {
                                    setPosition = LayoutDesignWindow.SetPositionType.X;
                                }
                                else if (sender == this.toolStripTextBoxPositionY)
                                {
                                    setPosition = LayoutDesignWindow.SetPositionType.Y;
                                }
                                else
                                {
                                    // With both flags set, each coordinate must fall inside its
                                    // own bounds, or the whole entry is rejected and reverted.
                                    setPosition = LayoutDesignWindow.SetPositionType.X | LayoutDesignWindow.SetPositionType.Y;
                                }
                                // 選択されている複数のレイアウトオブジェクトの全てが含まれる最小の矩形を考えます。
                                // その、矩形の、x座標の座標値が最小の位置と
                                // y座標の座標値が最小の位置を含む点
                                Point selected = activeForm.GetSelectedItemsMinPositionDot();
                                // 選択されている複数のレイアウトオブジェクトの全てが含まれる最小の矩形を考えます。
                                // その、矩形の、x座標の座標値が最大の位置と
                                // y座標の座標値が最大の位置を含む点
                                Point maxSelected = activeForm.GetSelectedItemsMaxPositionDot();
                                // 長さの単位
                                MeasureTypes unitLength = LibraryConfiguration.Default.UnitOfLength;
                                // 座標の小数点以下の有効桁数
                                int decimalPlaces = LayoutSettings.GetDecimalPlacesOfCoordinate(unitLength);
                                // 単位毎の座標の値の取得・変換
                                switch (unitLength)
                                {
                                    // Millimetre case: the dot bounds are converted to
                                    // millimetres, then the bounds and the input are rounded to
                                    // the same number of places and compared. An accepted input is
                                    // converted back to dots. Example with decimalPlaces 2: a
                                    // minimum of 8.4666 mm becomes 8.47, and a typed 8.465 rounds
                                    // away from zero to 8.47. It passes even though it lies below
                                    // the unrounded minimum.
                                    case MeasureTypes.Mm:
                                        // ミリメートル

                                        #region ミリメートル

                                        // ドット単位の座標値をミリメートル単位の値に変換します。
                                        PointF minPoint = printerInfoBasic.DotToMm(selected);
                                        PointF maxPoint = printerInfoBasic.DotToMm(maxSelected);

                                        // The float coordinates are cast to decimal before
                                        // rounding, so the comparison below is done entirely in
                                        // decimal with the same rounding rule as the input.
                                        decimal minPointX = Math.Round((decimal)minPoint.X, decimalPlaces, MidpointRounding.AwayFromZero);
                                        decimal minPointY = Math.Round((decimal)minPoint.Y, decimalPlaces, MidpointRounding.AwayFromZero);
                                        decimal maxPointX = Math.Round((decimal)maxPoint.X, decimalPlaces, MidpointRounding.AwayFromZero);
                                        decimal maxPointY = Math.Round((decimal)maxPoint.Y, decimalPlaces, MidpointRounding.AwayFromZero);
                                        // 範囲内判定のため、小数点以下の有効桁数より精度が低い値は
                                        // 四捨五入
                                        positionX = Math.Round(positionX, decimalPlaces, MidpointRounding.AwayFromZero);
                                        positionY = Math.Round(positionY, decimalPlaces, MidpointRounding.AwayFromZero);
                                        // 範囲判定(X)
                                        if ((setPosition & LayoutDesignWindow.SetPositionType.X) == LayoutDesignWindow.SetPositionType.X)
                                        {
                                            // Both ends are inclusive: a value equal to the
                                            // rounded minimum or the rounded maximum is accepted.
                                            if ((positionX < minPointX) || (maxPointX < positionX))
                                            {
                                                string errorMessage = string.Format(CultureInfo.InvariantCulture, SylaRio.Language.ErrorMessage.OutOfX, minPointX, maxPointX);
                                                throw new ArgumentException(errorMessage);
                                            }
                                        }
                                        // 範囲判定(Y)
                                        if ((setPosition & LayoutDesignWindow.SetPositionType.Y) == LayoutDesignWindow.SetPositionType.Y)
                                        {
                                            // The Y check mirrors the X check, with the same
                                            // inclusive ends and the same rounding. It is skipped
                                            // when only the X flag is set, even though the Y text
                                            // is still used below.
                                            if ((positionY < minPointY) || (maxPointY < positionY))
                                            {
                                                string errorMessage = string.Format(CultureInfo.InvariantCulture, SylaRio.Language.ErrorMessage.OutOfY, minPointY, maxPointY);
                                                throw new ArgumentException(errorMessage);
                                            }
                                        }
                                        // The rounded decimals are narrowed to float for the
                                        // PointF that MmToDot expects. Digits beyond float
                                        // precision are lost before the conversion to dots.
                                        PointF valuePoint = new PointF((float)positionX, (float)positionY);
                                        // 入力値のミリメートル値をドット単位に変換します。
                                        selected = printerInfoBasic.MmToDot(valuePoint);

                                        #endregion

                                        // From here on, selected holds the target position in dots
                                        // rather than the selection's minimum point.
                                        break;
                                    // Dot case: the bounds are already in dots and are compared as
                                    // integers widened to decimal, with no conversion. The input
                                    // is rounded to decimalPlaces for the check and then to a
                                    // whole dot for the result. Example with a selection spanning
                                    // X 100 to 300: typing 150.5 passes and becomes X 151. Typing
                                    // 300.4 is rejected when decimalPlaces keeps the .4, because
                                    // only the last step would round it to 300.
                                    case MeasureTypes.Dot:
                                        // ドット

                                        #region ドット

                                        // 範囲内判定のため、小数点以下の有効桁数より精度が低い値は
                                        // 四捨五入
                                        positionX = Math.Round(positionX, decimalPlaces, MidpointRounding.AwayFromZero);
                                        positionY = Math.Round(positionY, decimalPlaces, MidpointRounding.AwayFromZero);
                                        // 範囲判定(X)
                                        if ((setPosition & LayoutDesignWindow.SetPositionType.X) == LayoutDesignWindow.SetPositionType.X)
                                        {
                                            // Widening the int bounds to decimal keeps any
                                            // fraction left in the input after the first rounding,
                                            // so 300.4 compares as greater than 300.
                                            if ((positionX < (decimal)selected.X) || ((decimal)maxSelected.X < positionX))
                                            {
                                                string errorMessage = string.Format(CultureInfo.InvariantCulture, SylaRio.Language.ErrorMessage.OutOfX, selected.X, maxSelected.X);
                                                throw new ArgumentException(errorMessage);
                                            }
                                        }
                                        // 範囲判定(Y)
                                        if ((setPosition & LayoutDesignWindow.SetPositionType.Y) == LayoutDesignWindow.SetPositionType.Y)
                                        {
                                            if ((positionY < (decimal)selected.Y) || ((decimal)maxSelected.Y < positionY))
                                            {
                                                string errorMessage = string.Format(CultureInfo.InvariantCulture, SylaRio.Language.ErrorMessage.OutOfY, selected.Y, maxSelected.Y);
                                                throw new ArgumentException(errorMessage);
                                            }
                                        }
                                        // A fresh Point replaces the minimum point, so both
                                        // coordinates come from the typed values. The Y box text
                                        // is used even when only X was range-checked.
                                        selected = new Point();
                                        // 小数第１位で四捨五入します。
                                        selected.X = (int)Math.Round(positionX, 0, MidpointRounding.AwayFromZero);
                                        selected.Y = (int)Math.Round(positionY, 0, MidpointRounding.AwayFromZero);

                                        #endregion

                                        break;
                                    // Inch case: the same steps as the millimetre case, using
                                    // DotToInch for the bounds and InchToDot for the result.
                                    // decimalPlaces was obtained for the configured unit, so here
                                    // it is whatever precision LayoutSettings gives for inches.
                                    case MeasureTypes.Inch:
                                        // インチ

                                        #region インチ

                                        // ドット単位の座標値をインチ単位の値に変換します。
                                        PointF minPointInch = printerInfoBasic.DotToInch(selected);
                                        PointF maxPointInch = printerInfoBasic.DotToInch(maxSelected);

                                        // Like the millimetre bounds, these are rounded to the
                                        // same precision as the input, so a typed value equal to a
                                        // displayed bound compares equal to it.
                                        decimal minPointXInch = Math.Round((decimal)minPointInch.X, decimalPlaces, MidpointRounding.AwayFromZero);
                                        decimal minPointYInch = Math.Round((decimal)minPointInch.Y, decimalPlaces, MidpointRounding.AwayFromZero);
                                        decimal maxPointXInch = Math.Round((decimal)maxPointInch.X, decimalPlaces, MidpointRounding.AwayFromZero);
                                        decimal maxPointYInch = Math.Round((decimal)maxPointInch.Y, decimalPlaces, MidpointRounding.AwayFromZero);
                                        // 範囲内判定のため、小数点以下の有効桁数より精度が低い値は
                                        // 四捨五入
                                        positionX = Math.Round(positionX, decimalPlaces, MidpointRounding.AwayFromZero);
                                        positionY = Math.Round(positionY, decimalPlaces, MidpointRounding.AwayFromZero);
                                        // 範囲判定(X)
                                        if ((setPosition & LayoutDesignWindow.SetPositionType.X) == LayoutDesignWindow.SetPositionType.X)
                                        {
                                            if ((positionX < minPointXInch) || (maxPointXInch < positionX))
                                            {
                                                string errorMessage = string.Format(CultureInfo.InvariantCulture, SylaRio.Language.ErrorMessage.OutOfX, minPointXInch, maxPointXInch);
                                                throw new ArgumentException(errorMessage);
                                            }
                                        }
                                        // 範囲判定(Y)
                                        if ((setPosition & LayoutDesignWindow.SetPositionType.Y) == LayoutDesignWindow.SetPositionType.Y)
                                        {
                                            if ((positionY < minPointYInch) || (maxPointYInch < positionY))
                                            {
                                                string errorMessage = string.Format(CultureInfo.InvariantCulture, SylaRio.Language.ErrorMessage.OutOfY, minPointYInch, maxPointYInch);
                                                throw new ArgumentException(errorMessage);
                                            }
                                        }
                                        // The rounded inch values are narrowed to float for
                                        // InchToDot, as in the millimetre branch.
                                        PointF valuePointInch = new PointF((float)positionX, (float)positionY);
                                        // 入力値のインチ値をドット単位に変換します。
                                        selected = printerInfoBasic.InchToDot(valuePointInch);

                                        #endregion

                                        break;
                                    // Any other unit leaves selected as Point.Empty. The IsEmpty
                                    // test below turns that into a revert of the boxes without
                                    // moving anything.
                                    default:
                                        selected = Point.Empty;
                                        break;
                                }
                                // 入力値が不正な場合は、現在値に戻します。
                                if (selected.IsEmpty)
                                {
                                    // Point.IsEmpty is true whenever both coordinates are zero. A
                                    // converted target of exactly (0, 0) dots also takes this
                                    // branch, and the selection is not moved there.
                                    UpdatePositionTool();
                                }
                                else
                                {
                                    // 基準点のドット座標値へ変更します。
                                    Point oldBasePoint = activeForm.GetSelectedItemsBasePointDot(true);
                                    // The converted point and the axis flags go to the window
                                    // together. The base point is read with the same argument
                                    // before and after this call so that the two readings can be
                                    // compared.
                                    activeForm.SetSelectedItemsPosition(selected, setPosition);
                                    Point newBasePoint = activeForm.GetSelectedItemsBasePointDot(true);
                                    // 基準点が変更されなかった場合は、
                                    // ここで、数値をセットします。
                                    if (oldBasePoint == newBasePoint)
                                    {
                                        // Point equality compares both whole-dot coordinates. When
                                        // the base point did change, this handler leaves the text
                                        // boxes as they are and does not call UpdatePositionTool.
                                        UpdatePositionTool();
                                    }
                                }
                            }
                        }
                        catch
                        {
                            // 入力値が不正な場合は、現在値に戻します。
                            UpdatePositionTool();
                        }
                        // This break ends the Enter case. The switch has no default, so every
                        // other key passes through this handler with no effect.
                        break;
                }
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [左揃え]ツールストリップボタン/メニュー クリック イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void AlignLeft_Click(object sender, EventArgs e)
        {
            // Any exception from the validation or from the alignment call is caught here and
            // shown in an error box, so it does not leave this handler.
            try
            {
                // The status label is cleared before any work, so a message from an earlier
                // command does not remain next to the result of this one.
                toolStripStatusLabel.Text = string.Empty;
                // ValidateActiveForm runs before the child is read. When it returns false the
                // handler stops at once, and the layout is left unchanged.
                bool valid = this.ValidateActiveForm();
                if (valid == false)
                {
                    return;
                }

                // The as-cast gives null when the active child is another kind of form or no child
                // is active. In that case the click does nothing.
                LayoutDesignWindow valueForm = this.ActiveMdiChild as LayoutDesignWindow;
                if (valueForm != null)
                {
                    // LocateLeft takes no arguments, so which items are aligned and to what is
                    // decided entirely inside LayoutDesignWindow, from its current selection.
                    valueForm.LocateLeft();
                }
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [右揃え]ツールストリップボタン/メニュー クリック イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void AlignRight_Click(object sender, EventArgs e)
        {
            // This handler follows the same validate, cast and call sequence as AlignLeft_Click.
            // Exceptions end in the same error box.
            try
            {
                toolStripStatusLabel.Text = string.Empty;
                // A false result from the validation returns before the active child is touched.
                bool valid = this.ValidateActiveForm();
                if (valid == false)
                {
                    return;
                }

                // A null cast result means there is no design window to align, and the handler
                // ends silently.
                LayoutDesignWindow valueForm = this.ActiveMdiChild as LayoutDesignWindow;
                if (valueForm != null)
                {
                    // Only the called method differs from AlignLeft_Click. LocateRight acts on the
                    // window's current selection.
                    valueForm.LocateRight();
                }
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [水平方向中央揃え]ツールストリップボタン/メニュー クリック イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void AlignCenter_Click(object sender, EventArgs e)
        {
            // Exceptions from the validation or from LocateCenter are reported in the error box
            // below rather than propagated.
            try
            {
                toolStripStatusLabel.Text = string.Empty;
                // アクティブエディタ等のチェック。
                bool valid = this.ValidateActiveForm();
                // When validation fails, nothing is changed and the status label stays empty.
                if (valid == false)
                {
                    return;
                }

                // Without an active LayoutDesignWindow there is nothing to centre, and the click
                // has no effect.
                LayoutDesignWindow valueForm = this.ActiveMdiChild as LayoutDesignWindow;
                if (valueForm != null)
                {
                    // LocateCenter takes no arguments; the items and the reference it centres on
                    // are decided inside LayoutDesignWindow.
                    valueForm.LocateCenter();
                }
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [水平方向均等割付]ツールストリップボタン/メニュー クリック イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void AlignHorizontalEven_Click(object sender, EventArgs e)
        {
            // This handler has the same shape as the other alignment handlers. Only LocateHEven is
            // called once the checks pass.
            try
            {
                toolStripStatusLabel.Text = string.Empty;
                // アクティブエディタ等のチェック。
                bool valid = this.ValidateActiveForm();
                if (valid == false)
                {
                    return;
                }

                // A non-design child, or no child at all, leaves valueForm null and skips the
                // call.
                LayoutDesignWindow valueForm = this.ActiveMdiChild as LayoutDesignWindow;
                if (valueForm != null)
                {
                    // LocateHEven works on the window's current selection. How many items it needs
                    // and how it spaces them are decided in LayoutDesignWindow.
                    valueForm.LocateHEven();
                }
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [上揃え]ツールストリップボタン/メニュー クリック イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void AlignTop_Click(object sender, EventArgs e)
        {
            // The top, bottom and middle alignments follow the same pattern as the horizontal
            // ones, each ending in one Locate call.
            try
            {
                toolStripStatusLabel.Text = string.Empty;
                // アクティブエディタ等のチェック。
                bool valid = this.ValidateActiveForm();
                if (valid == false)
                {
                    return;
                }

                // A null result here means the active child is not a layout design window.
                LayoutDesignWindow valueForm = this.ActiveMdiChild as LayoutDesignWindow;
                if (valueForm != null)
                {
                    // LocateTop is called with no arguments and acts on the window's current
                    // selection.
                    valueForm.LocateTop();
                }
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [下揃え]ツールストリップボタン/メニュー クリック イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void AlignBottom_Click(object sender, EventArgs e)
        {
            try
            {
                toolStripStatusLabel.Text = string.Empty;
                // アクティブエディタ等のチェック。
                bool valid = this.ValidateActiveForm();
                if (valid == false)
                {
                    return;
                }

                // The cast is repeated in every handler instead of being cached, so each click
                // acts on whichever child is active at that moment.
                LayoutDesignWindow valueForm = this.ActiveMdiChild as LayoutDesignWindow;
                if (valueForm != null)
                {
                    // LocateBottom acts on the window's current selection; the handler passes
                    // nothing else.
                    valueForm.LocateBottom();
                }
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [垂直方向中央揃え]ツールストリップボタン/メニュー クリック イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void AlignMiddle_Click(object sender, EventArgs e)
        {
            try
            {
                toolStripStatusLabel.Text = string.Empty;
                // アクティブエディタ等のチェック。
                bool valid = this.ValidateActiveForm();
                if (valid == false)
                {
                    return;
                }

                // An inactive or non-design child makes this click a no-op.
                LayoutDesignWindow valueForm = this.ActiveMdiChild as LayoutDesignWindow;
                if (valueForm != null)
                {
                    // LocateMiddle takes no arguments; the vertical reference it aligns to is
                    // decided in LayoutDesignWindow.
                    valueForm.LocateMiddle();
                }
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [垂直方向均等割付]ツールストリップボタン/メニュー クリック イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void AlignVerticalEven_Click(object sender, EventArgs e)
        {
            try
            {
                toolStripStatusLabel.Text = string.Empty;
                // アクティブエディタ等のチェック。
                bool valid = this.ValidateActiveForm();
                if (valid == false)
                {
                    return;
                }

                // Reading ActiveMdiChild after validation means the call goes to the child that is
                // active when the click arrives.
                LayoutDesignWindow valueForm = this.ActiveMdiChild as LayoutDesignWindow;
                if (valueForm != null)
                {
                    // LocateVEven spreads the window's current selection vertically; the spacing
                    // rule lives in LayoutDesignWindow.
                    valueForm.LocateVEven();
                }
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [グループ化]ツールストリップボタン/メニュー クリック イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void Group_Click(object sender, EventArgs e)
        {
            // The grouping handlers below follow the same validate, cast and call pattern.
            // Exceptions raised inside Group, Ungroup or Regroup are shown in the error box.
            try
            {
                toolStripStatusLabel.Text = string.Empty;
                // アクティブエディタ等のチェック。
                bool valid = this.ValidateActiveForm();
                if (valid == false)
                {
                    return;
                }

                // With no active design window, the click neither groups nor reports anything.
                LayoutDesignWindow valueForm = this.ActiveMdiChild as LayoutDesignWindow;
                if (valueForm != null)
                {
                    // Group takes no arguments, so what is grouped is determined by the window's
                    // current selection.
                    valueForm.Group();
                }
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [グループ解除]ツールストリップボタン/メニュー クリック イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void Ungroup_Click(object sender, EventArgs e)
        {
            try
            {
                toolStripStatusLabel.Text = string.Empty;
                // アクティブエディタ等のチェック。
                bool valid = this.ValidateActiveForm();
                if (valid == false)
                {
                    return;
                }

                LayoutDesignWindow valueForm = this.ActiveMdiChild as LayoutDesignWindow;
                if (valueForm != null)
                {
                    // Ungroup is called with no arguments. Which groups are dissolved depends on
                    // the window's current selection.
                    valueForm.Ungroup();
                }
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [再グループ化]ツールストリップボタン/メニュー クリック イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void Regroup_Click(object sender, EventArgs e)
        {
            try
            {
                toolStripStatusLabel.Text = string.Empty;
                // アクティブエディタ等のチェック。
                bool valid = this.ValidateActiveForm();
                if (valid == false)
                {
                    return;
                }

                LayoutDesignWindow valueForm = this.ActiveMdiChild as LayoutDesignWindow;
                if (valueForm != null)
                {
                    // Regroup takes no arguments. What it rebuilds is held inside
                    // LayoutDesignWindow.
                    valueForm.Regroup();
                }
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [最前面へ移動]ツールストリップボタン/メニュー クリック イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void BringToMostForward_Click(object sender, EventArgs e)
        {
            // The four z-order handlers from here differ only in the ZOrderChangeType value they
            // pass to SetZorderSelectedItems.
            try
            {
                toolStripStatusLabel.Text = string.Empty;
                bool valid = this.ValidateActiveForm();
                if (valid == false)
                {
                    return;
                }

                LayoutDesignWindow valueForm = this.ActiveMdiChild as LayoutDesignWindow;
                if (valueForm != null)
                {
                    // MostForward is one of the four values these handlers pass; the others are
                    // MostBack, Forward and Back. All four go through the same
                    // SetZorderSelectedItems method on the current selection.
                    valueForm.SetZorderSelectedItems(LayoutDesignWindow.ZOrderChangeType.MostForward);
                }
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [最背面へ移動]ツールストリップボタン/メニュー クリック イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void BringToMostBack_Click(object sender, EventArgs e)
        {
            try
            {
                toolStripStatusLabel.Text = string.Empty;
                bool valid = this.ValidateActiveForm();
                if (valid == false)
                {
                    return;
                }

                LayoutDesignWindow valueForm = this.ActiveMdiChild as LayoutDesignWindow;
                if (valueForm != null)
                {
                    // MostBack is passed to the same method as the other z-order commands, so only
                    // the enum value distinguishes them.
                    valueForm.SetZorderSelectedItems(LayoutDesignWindow.ZOrderChangeType.MostBack);
                }
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [前面へ移動]ツールストリップボタン/メニュー クリック イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void BringToForward_Click(object sender, EventArgs e)
        {
            try
            {
                toolStripStatusLabel.Text = string.Empty;
                bool valid = this.ValidateActiveForm();
                if (valid == false)
                {
                    return;
                }

                LayoutDesignWindow valueForm = this.ActiveMdiChild as LayoutDesignWindow;
                if (valueForm != null)
                {
                    // Forward is the single-step counterpart of MostForward, passed to the same
                    // z-order method.
                    valueForm.SetZorderSelectedItems(LayoutDesignWindow.ZOrderChangeType.Forward);
                }
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [背面へ移動]ツールストリップボタン/メニュー クリック イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void BringToBack_Click(object sender, EventArgs e)
        {
            try
            {
                toolStripStatusLabel.Text = string.Empty;
                bool valid = this.ValidateActiveForm();
                if (valid == false)
                {
                    return;
                }

                LayoutDesignWindow valueForm = this.ActiveMdiChild as LayoutDesignWindow;
                if (valueForm != null)
                {
                    // Back is the single-step counterpart of MostBack, passed to the same z-order
                    // method.
                    valueForm.SetZorderSelectedItems(LayoutDesignWindow.ZOrderChangeType.Back);
                }
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [種類を変更]ツールストリップボタン/メニュー クリック イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void ChangeObjectType_Click(object sender, EventArgs e)
        {
            // Any exception from ChangeObjectType, including one raised by dialogs or conversions
            // inside it, is shown in the error box below.
            try
            {
                toolStripStatusLabel.Text = string.Empty;
                bool valid = this.ValidateActiveForm();
                if (valid == false)
                {
                    return;
                }

                LayoutDesignWindow valueForm = this.ActiveMdiChild as LayoutDesignWindow;
                if (valueForm != null)
                {
                    // ChangeObjectType takes no arguments and works on the window's current
                    // selection.
                    valueForm.ChangeObjectType();
                }
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [[標準]ツールストリップ]メニュー クリック イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void ToolbarStandard_Click(object sender, EventArgs e)
        {
            try
            {
                toolStripStatusLabel.Text = string.Empty;
                bool valid = this.ValidateActiveForm();
                // Toolbar toggles are gated by ValidateActiveForm, unlike StatusBar_Click. When
                // the check fails, the strip's visibility stays as it was.
                if (valid == false)
                {
                    return;
                }
                // Visibility is copied from the menu item's Checked state, and Checked itself is
                // not changed here. The strip follows whatever state the item holds when Click is
                // raised.
                toolStripStandard.Visible = toolStripMenuItemToolbarStandard.Checked;
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [[位置設定]ツールストリップ]メニュー クリック イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void ToolbarAdjustment_Click(object sender, EventArgs e)
        {
            try
            {
                toolStripStatusLabel.Text = string.Empty;
                bool valid = this.ValidateActiveForm();
                if (valid == false)
                {
                    return;
                }

                // The Adjustment menu item drives toolStripPosition; the two names differ, so
                // trace this pair by the field names.
                this.toolStripPosition.Visible = toolStripMenuItemToolbarAdjustment.Checked;
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [[レイアウトビュー]ツールストリップ]メニュー クリック イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void ToolbarLayoutView_Click(object sender, EventArgs e)
        {
            try
            {
                toolStripStatusLabel.Text = string.Empty;
                bool valid = this.ValidateActiveForm();
                if (valid == false)
                {
                    return;
                }
                // The layout view strip's visibility mirrors its menu item's Checked state at
                // click time.
                this.toolStripLayoutView.Visible = toolStripMenuItemToolbarLayoutView.Checked;
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [[フォント]ツールストリップ]メニュー クリック イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void ToolbarFont_Click(object sender, EventArgs e)
        {
            try
            {
                toolStripStatusLabel.Text = string.Empty;
                bool valid = this.ValidateActiveForm();
                if (valid == false)
                {
                    return;
                }
                // The font strip's visibility is set from the menu item's Checked state and is not
                // toggled independently here.
                toolStripFont.Visible = toolStripMenuItemToolbarFont.Checked;
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [[フェース/配置]ツールストリップ]メニュー クリック イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void ToolbarFaceAndAlignment_Click(object sender, EventArgs e)
        {
            try
            {
                toolStripStatusLabel.Text = string.Empty;
                bool valid = this.ValidateActiveForm();
                if (valid == false)
                {
                    return;
                }
                // The FaceAndAlignment menu item drives toolStripFaceAndJustification; the names
                // differ, so trace this pair by the field names.
                toolStripFaceAndJustification.Visible = toolStripMenuItemToolbarFaceAndAlignment.Checked;
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [[レイアウトオブジェクト]ツールストリップ]メニュー クリック イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void ToolbarLayoutObject_Click(object sender, EventArgs e)
        {
            try
            {
                toolStripStatusLabel.Text = string.Empty;
                bool valid = this.ValidateActiveForm();
                if (valid == false)
                {
                    return;
                }
                // The layout object strip's visibility mirrors its menu item's Checked state.
                this.toolStripLayoutObject.Visible = toolStripMenuItemToolbarLayoutObject.Checked;
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [ツールバーのリセット]メニュー クリック イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void ToolbarReset_Click(object sender, EventArgs e)
        {
            // The outer try exists for its finally. ResumeLayout runs on every exit, including the
            // early return after a failed validation and the path where the inner catch has
            // reported an exception.
            try
            {
                try
                {
                    toolStripStatusLabel.Text = string.Empty;
                    bool valid = this.ValidateActiveForm();
                    if (valid == false)
                    {
                        return;
                    }
                    // Layout is suspended only after validation succeeds. The strip changes made
                    // by SetDefaultToolStrip are then laid out in one pass instead of after each
                    // change.
                    this.SuspendLayout();
                    this.SetDefaultToolStrip(true);
                    // UpdateViewMenu runs after SetDefaultToolStrip, so whatever it reads reflects
                    // the strips after the reset.
                    this.UpdateViewMenu();
                }
                catch (Exception ex)
                {
                    // 例外処理
                    MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                // Passing true makes the form carry out any layout requests held back during the
                // reset as soon as layout resumes.
                this.ResumeLayout(true);
            }
        }

        #endregion

        #region ウィンドウメニュー

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [プロジェクトウィンドウ]メニュー クリック イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        private void ProjectWindow_Click(object sender, EventArgs e)
        {
            try
            {
                toolStripStatusLabel.Text = string.Empty;
                bool valid = this.ValidateActiveForm();
                if (valid == false)
                {
                    return;
                }
                // The menu item's Checked state is read, not toggled: checked shows the project
                // window in dockPanel, unchecked hides it.
                if (this.toolStripMenuItemProjectWindow.Checked)
                {
                    // The window is shown inside the main frame's dockPanel. Because
                    // mProjectWindow is not cleared by Hide below, the same instance is reused by
                    // the next Show.
                    this.mProjectWindow.Show(this.dockPanel);
                }
                else
                {
                    this.mProjectWindow.Hide();
                }
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [プロパティ／データウィンドウ]メニュー クリック イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        private void PropertyData_Click(object sender, EventArgs e)
        {
            try
            {
                toolStripStatusLabel.Text = string.Empty;
                // アクティブエディタ等のチェック。
                bool valid = this.ValidateActiveForm();
                if (valid == false)
                {
                    return;
                }
                // toolStripMenuItemDataWindow's Checked state decides whether mPropertyDataWindow
                // is shown in dockPanel or hidden.
                if (this.toolStripMenuItemDataWindow.Checked)
                {
                    this.mPropertyDataWindow.Show(this.dockPanel);
                }
                else
                {
                    // Hiding leaves mPropertyDataWindow assigned, so checking the menu item again
                    // shows the same window instance.
                    this.mPropertyDataWindow.Hide();
                }
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [ステータスバー]メニュー クリック イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        private void StatusBar_Click(object sender, EventArgs e)
        {
            try
            {
                // StatusBar_Click does not call ValidateActiveForm, so the status bar can be
                // toggled whether or not the active form check would pass.
                toolStripStatusLabel.Text = string.Empty;
                // The status strip's visibility follows the menu item's Checked state at the
                // moment of the click.
                statusStrip.Visible = toolStripMenuItemStatusBar.Checked;
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region ツールストリップ/ツールストリップ/フォントツールストリップ

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [フォント]ツールストリップ コンボボックス エンター イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void toolStripComboBoxFont_Enter(object sender, EventArgs e)
        {
            // When focus enters the font combo box, UpdateEditMenu refreshes the Edit menu; the
            // Leave handler does the same when focus goes.
            try
            {
                // フォームメニュー編集のチェック。
               this.UpdateEditMenu();
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [フォント]ツールストリップ コンボボックス リーブ イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void toolStripComboBoxFont_Leave(object sender, EventArgs e)
        {
            // The font name Leave handler only refreshes the Edit menu. Unlike the height and
            // width Leave handlers, it does not call UpdateFontTool, so the text of this box is
            // not rewritten when focus leaves.
            try
            {
                // フォームメニュー編集のチェック。
                this.UpdateEditMenu();
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [フォント]ツールストリップ コンボボックス 
        ///     セレクトインデックスチェンジド イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。</param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void toolStripComboBoxFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Selection changes clear the status label before the new font name is applied.
                toolStripStatusLabel.Text = string.Empty;
                // A failure from SetFontName is caught here and answered with UpdateFontTool
                // rather than an error box. Only an exception from UpdateFontTool itself reaches
                // the outer catch.
                try
                {
                    // SelectedItem is cast with as, so a non-string item gives null and is ignored
                    // like an empty name.
                    string fontName = this.toolStripComboBoxFont.SelectedItem as string;
                    LayoutDesignWindow activeForm = this.ActiveMdiChild as LayoutDesignWindow;
                    // Without an active LayoutDesignWindow nothing is applied, and the combo box
                    // keeps its new selection.
                    if (string.IsNullOrEmpty(fontName) == false && (activeForm != null))
                    {
                        activeForm.SetFontName(fontName);
                    }
                }
                catch
                {
                    // 入力値が不正な場合は、現在値に戻します。
                    this.UpdateFontTool();
                }
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [フォント高さ]ツールストリップ コンボボックス エンター イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void toolStripComboBoxFontHeight_Enter(object sender, EventArgs e)
        {
            // Entering the height box refreshes the Edit menu through UpdateEditMenu, as the font
            // name box does.
            try
            {
                // フォームメニュー編集のチェック。
               this.UpdateEditMenu();
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [フォント高さ]ツールストリップ コンボボックス リーブ イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void toolStripComboBoxFontHeight_Leave(object sender, EventArgs e)
        {
            try
            {
                // UpdateFontTool runs first when focus leaves, rewriting the font tools from the
                // current state so typed height text that was never committed does not stay. The
                // Edit menu is refreshed afterwards.
                this.UpdateFontTool();

                // フォームメニュー編集のチェック。
               this.UpdateEditMenu();
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [フォント高さ]ツールストリップ コンボボックス 
        ///     セレクトインデックスチェンジド イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。</param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void toolStripComboBoxFontHeight_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Choosing a height from the list clears the status label before the value is
                // applied.
                toolStripStatusLabel.Text = string.Empty;
                try
                {
                    // SelectedItem is used here, so this path sees only list entries. Typed values
                    // go through the KeyDown handler, which reads Text.
                    string value = this.toolStripComboBoxFontHeight.SelectedItem as string;
                    LayoutDesignWindow activeForm = this.ActiveMdiChild as LayoutDesignWindow;
                    // An empty selection or no active design window leaves the layout unchanged,
                    // without a revert.
                    if (string.IsNullOrEmpty(value) == false && (activeForm != null))
                    {
                        // ToolType decides how the height string is interpreted. FITool and
                        // BarlabeTempoTool use SetFontHeightPtTimes, and SylaRio and unknown
                        // types use SetFontHeightPt. ELabeDesigner chooses between the two by
                        // UsePt. The same table appears in the KeyDown handler, and the two must
                        // be kept identical.
                        switch (Properties.Settings.Default.ToolType)
                        {
                            case Properties.ToolTypes.FITool:
                            case Properties.ToolTypes.BarlabeTempoTool:
                                activeForm.SetFontHeightPtTimes(value);
                                break;
                            case Properties.ToolTypes.SylaRio:
                                activeForm.SetFontHeightPt(value);
                                break;
                            case Properties.ToolTypes.ELabeDesigner:
                                // UsePt is read at each selection, so a change to it takes effect
                                // with the next height chosen.
                                if (UsePt)
                                {
                                    activeForm.SetFontHeightPt(value);
                                }
                                else
                                {
                                    activeForm.SetFontHeightPtTimes(value);
                                }
                                break;
                            default:
                                activeForm.SetFontHeightPt(value);
                                break;
                        }
                    }
                }
                catch
                {
                    // 入力値が不正な場合は、現在値に戻します。
                    this.UpdateFontTool();
                }
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [フォント高さ]ツールストリップ コンボボックス キーダウン イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void toolStripComboBoxFontHeight_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                toolStripStatusLabel.Text = string.Empty;
                // KeyData includes modifiers, so only a bare Enter applies the typed height.
                switch (e.KeyData)
                {
                    case Keys.Enter:
                        try
                        {
                            // Text is read instead of SelectedItem, so a height typed by hand, not
                            // only a list entry, is passed on as typed.
                            string value = this.toolStripComboBoxFontHeight.Text;
                            LayoutDesignWindow activeForm = this.ActiveMdiChild as LayoutDesignWindow;
                            // An empty box or no active design window makes Enter do nothing, and
                            // the box is not reset in that case.
                            if (string.IsNullOrEmpty(value) == false && (activeForm != null))
                            {
                                // Any exception from either setter reaches the bare catch below,
                                // where UpdateFontTool rewrites the font tools from the current
                                // state.
                                switch (Properties.Settings.Default.ToolType)
                                {
                                    case Properties.ToolTypes.FITool:
                                    case Properties.ToolTypes.BarlabeTempoTool:
                                        activeForm.SetFontHeightPtTimes(value);
                                        break;
                                    case Properties.ToolTypes.SylaRio:
                                        activeForm.SetFontHeightPt(value);
                                        break;
                                    case Properties.ToolTypes.ELabeDesigner:
                                        if (UsePt)
                                        {
                                            activeForm.SetFontHeightPt(value);
                                        }
                                        else
                                        {
                                            activeForm.SetFontHeightPtTimes(value);
                                        }
                                        break;
                                    default:
                                        activeForm.SetFontHeightPt(value);
                                        break;
                                }
                            }
                        }
                        catch
                        {
                            // 入力値が不正な場合は、現在値に戻します。
                            this.UpdateFontTool();
                        }
                        // Keys other than a bare Enter fall out of the switch with no effect.
                        break;
                }
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [フォント幅]ツールストリップ コンボボックス エンター 
        ///     イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void toolStripComboBoxFontWidth_Enter(object sender, EventArgs e)
        {
            // Entering the width box refreshes the Edit menu, like the other font boxes.
            try
            {
                // フォームメニュー編集のチェック。
               this.UpdateEditMenu();
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// ----- ------- ----------- ------------- ------------
        /// <summary>
        ///     [フォント幅]ツールストリップ コンボボックス リーブ 
        ///     イベント ハンドラ </summary>
        /// <param name="sender">
        ///     イベントの送信者。 </param>
        /// <param name="e">
        ///     イベント データを格納しているオブジェクト。</param>
        /// <remarks>
        ///     ツールストリップのイベントハンドラの共通の動作は以下の通りです。<br/>
        ///     1)アクティブなフォームのチェックを行います。<br/>
        ///     ※ツールストリップがチェックされていないとき以外は、
        ///      全てのツールストリップのイベントハンドラがこの処理をします。<br/>
        ///     2)処理を行います。
        /// </remarks>
        private void toolStripComboBoxFontWidth_Leave(object sender, EventArgs e)
        {
            try
            {
                // As in the height Leave handler, UpdateFontTool rewrites the font tools from the
                // current state before the Edit menu is refreshed, so uncommitted width text does
                // not remain.
                this.UpdateFontTool();

                // フォームメニュー編集のチェック。
               this.UpdateEditMenu();
            }
            catch (Exception ex)
            {
                // 例外処理
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
