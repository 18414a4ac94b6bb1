/*
 * Handles clicks from many property-panel check boxes with one handler. It finds the clicked box
 * by comparing its reference with each box field, then writes the box's state into the matching
 * property of CurrentObject and calls OnPropertyValueChanged. When CurrentObject is not a layout
 * item of the expected type, several branches call an OnSet… or OnReverse method instead, and most
 * of those then call LoadProperty. Some changes are first confirmed or announced in a message box,
 * and a refused confirmation puts the box back to its state before the click. If a sender matches
 * no box, or any exception is thrown, the handler calls LoadProperty instead of
 * OnPropertyValueChanged.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using SylaRio.Language;
using WeifenLuo.WinFormsUI.Docking;
using DialogResult = System.Windows.Forms.DialogResult;
using System.Runtime.CompilerServices;
using SylaRio.PropertyDataDialog;

namespace SylaRio
{
    public partial class PropertyDataWindow : DockContent, IMessageFilter, 
        INotifyPropertyValueChanged,
        INotifyPropertyFontValueChanged,
        INotifyPropertyVerticalRelativePositionValueChanged
    {
        #region NotifyProperty
        #region INotifyPropertyValueChanged -------------------------------------------------------

        /// <summary>
        /// Shared Click handler for the property panel's check boxes. The if/else-if chain is
        /// tested in order and at most one branch runs. If the sender matches no box, or is not a
        /// CheckBox, it reaches the final else. In each matched branch, OnPropertyValueChanged is
        /// still raised when CurrentObject is not the expected type and nothing was written.
        /// </summary>
        private void CheckBox_Click(object sender, EventArgs e)
        {
            // Chooses how the handler ends: false raises OnPropertyValueChanged after the chain,
            // and true skips it and calls LoadProperty instead. It becomes true only for an
            // unmatched sender or a caught exception.
            bool isNeedLoad = false;
            try
            {
                // While mDataLoading is set, the click is ignored completely. This return is
                // inside the try, so it also skips the final LoadProperty: nothing is written,
                // notified or reloaded.
                if (this.mDataLoading == true)
                {
                    return;
                }
                // The as-cast gives null for a non-CheckBox sender. A null sender then fails every
                // reference comparison against the assigned box fields and falls through to the
                // reload branch.
                CheckBox checkBox = sender as CheckBox;
                if (checkBox == this.checkBoxFontEmbedding)
                {
                    //フォントの埋め込みの場合
                    var layoutSetting = (CurrentObject as ProjectLayout)?.LayoutReference?.Settings;
                    // Applies only when CurrentObject is a ProjectLayout whose LayoutReference and
                    // Settings are both present; otherwise the null-conditional chain yields null
                    // and nothing is written.
                    if (layoutSetting != null)
                    {
                        // The warning is shown only when turning embedding on; turning it off
                        // writes the setting silently.
                        if (checkBox.Checked)
                        {
                            // メッセージのヘルプボタンで機能の紹介を表示
                            Form activeForm = ActiveForm;
                            // ActiveForm can be null, for example when no form of the application
                            // is active, so the help hook is attached only when a form exists.
                            if (activeForm != null)
                            {
                                // The message box below is shown with its help button (the final
                                // true argument), and pressing it raises HelpRequested on the
                                // active form, so the handler is attached just for the time the
                                // box is open.
                                activeForm.HelpRequested += ActiveForm_FontEmbeddingHelpRequested;
                            }
                            // The finally block detaches the handler even if the message box
                            // throws. Without it, each enabling click would add one more
                            // subscription, and later help requests on that form would run the
                            // handler several times.
                            try
                            {
                                MessageBox.Show(MessageString.WarningFontEmbedding, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, 0, true);
                            }
                            finally
                            {
                                if (activeForm != null)
                                {
                                    activeForm.HelpRequested -= ActiveForm_FontEmbeddingHelpRequested;
                                }
                            }
                        }

                        // Written whatever the warning box returns, because it offers only OK; the
                        // warning informs but cannot cancel the change.
                        layoutSetting.FontEmbedding = checkBox.Checked;
                    }
                }
                else if (checkBox == this.checkBoxReadOnly)
                {
                    //原紙プロジェクトでのフォームの読取専用ボタンの場合
                    var projectLayout = CurrentObject as ProjectLayout;
                    // A read-only flag exists only on ProjectLayout, so any other CurrentObject
                    // leaves the click without effect.
                    if (projectLayout != null)
                    {
                        projectLayout.ReadOnly = checkBox.Checked;
                    }
                }
                else if (checkBox == this.checkBoxTableConversion)
                {
                    //テーブル変換ボタンの場合
                    var field = CurrentObject as LayoutItemField;
                    // Only a LayoutItemField has TableConversion; other object types are ignored
                    // here.
                    if (field != null)
                    {
                        field.TableConversion = checkBox.Checked;
                    }
                }
                else if (
                    checkBox == this.checkBoxDataSet || checkBox == this.checkBoxDataSetPresetLayout
                    || checkBox == this.checkBoxDataSetGraphicField || checkBox == this.checkBoxDataSetGraphicFieldPresetLayout
                    || checkBox == this.checkBoxPrintDataSet
                )
                {
                    //フィールド/印刷個数/イメージ(フィールド)/イメージ（印刷個数）の値渡しボタンの場合
                    var field = CurrentObject as LayoutItemField;
                    // Five different boxes share this branch. A field stores the value on itself,
                    // while a layout stores it on its print-quantity item found through
                    // GetLayout().
                    var layout = CurrentObject as ProjectLayout;
                    if (field != null)
                    {
                        field.DataSet = checkBox.Checked;
                    }
                    else if (layout != null)
                    {
                        // After writing through the layout's print-quantity item, the panel is
                        // reloaded so controls that depend on that item show the new value.
                        layout.GetLayout().ItemPrintQuantity.DataSet = checkBox.Checked;
                        this.LoadProperty();
                    }
                }
                else if (checkBox == this.checkBoxAlignLeft || checkBox == this.checkBoxAlignLeftDateTime)
                {
                    //文字列属性の左寄せの場合
                    var field = CurrentObject as LayoutItemField;
                    // Alignment boxes act like radio buttons: the chosen alignment is set whether
                    // the click checked or unchecked the box. The same holds for the center, right
                    // and even branches below.
                    if (field != null)
                    {
                        field.HorizontalAlignmentForGui = HorizontalAlignmentTypes.Left;
                    }
                    else
                    {
                        // When CurrentObject is not a field, the alignment goes out through
                        // OnSetFontHorizontalAlignment instead of being written to an object here.
                        OnSetFontHorizontalAlignment(HorizontalAlignmentTypes.Left);
                    }
                } else if (checkBox == this.checkBoxAlignCenter || checkBox == this.checkBoxAlignCenterDateTime)
                {
                    //文字列属性の中央寄せの場合
                    var field = CurrentObject as LayoutItemField;
                    if (field != null)
                    {
                        field.HorizontalAlignmentForGui = HorizontalAlignmentTypes.Center;
                    }
                    else
                    {
                        OnSetFontHorizontalAlignment(HorizontalAlignmentTypes.Center);
                    }
                } else if (checkBox == this.checkBoxAlignRight || checkBox == this.checkBoxAlignRightDateTime)
                {
                    //文字列属性の右寄せの場合
                    var field = CurrentObject as LayoutItemField;
                    // Setting HorizontalAlignmentForGui may change Filling as a side effect, so
                    // Filling is read before and after the setter. The warning can appear only
                    // when the filling switches from a non-space mode into AlignRightWithSpace or
                    // AlignLeftWithSpace. If the field was already using space filling, before0 is
                    // true and no message is shown.
                    if (field != null)
                    {
                        // 0、スペースフィルタか右から詰めるフィルタ
                        bool before0 = field.Filling == FillingTypes.AlignRightWithSpace || field.Filling == FillingTypes.AlignLeftWithSpace;

                        // This must sit between the two Filling reads; moving it before the first
                        // read would make before0 and after0 equal and suppress the warning.
                        field.HorizontalAlignmentForGui = HorizontalAlignmentTypes.Right;
                        // 1、スペースフィルタか右から詰めるフィルタ
                        bool after0 = field.Filling == FillingTypes.AlignRightWithSpace || field.Filling == FillingTypes.AlignLeftWithSpace;

                        // 2、前回はfalseで、今回はtrueの場合
                        // 3、右寄せ→スペースフィルタにて空白行にスペースが入らない(プロポーショナルのときなど)のワーニングを出す
                        if (!before0 && after0)
                        {
                            // OCRなしのバーコードは対象外
                            bool barcodeWithoutOcr = field is LayoutItemBarcode barcode && barcode.OCR == false;

                            // Worked case: Filling moves from a non-space mode to
                            // AlignRightWithSpace, IsScalableFont is false and Proportional is
                            // true, and the field is not a barcode. That gives true, and the box
                            // below is shown. A barcode with OCR switched off gives false here,
                            // because barcodeWithoutOcr is true.
                            bool workaroundProportional = field.IsScalableFont == false && field.Proportional && barcodeWithoutOcr == false;
                            // The box is informational only; the alignment and filling already
                            // written are kept.
                            if (workaroundProportional == true)
                            {
                                MessageBox.Show(MessageString.FillingRightAndProportional, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                    else
                    {
                        OnSetFontHorizontalAlignment(HorizontalAlignmentTypes.Right);
                    }
                } else if (checkBox == this.checkBoxAlignEven || checkBox == this.checkBoxAlignEvenDateTime)
                {
                    //文字列属性の均等割付の場合
                    var field = CurrentObject as LayoutItemField;
                    if (field != null)
                    {
                        field.HorizontalAlignmentForGui = HorizontalAlignmentTypes.Even;
                    }
                    else
                    {
                        OnSetFontHorizontalAlignment(HorizontalAlignmentTypes.Even);
                    }
                } else if (checkBox == this.cbxZero)
                {
                    //文字列属性の0の場合
                    var field = CurrentObject as LayoutItemField;
                    // Same before/after Filling check as the right-align branch, with
                    // FillingAlignRightWithZeroForGui as the setter that may switch the filling
                    // into a space mode.
                    if (field != null)
                    {
                        // 0、スペースフィルタか右から詰めるフィルタか
                        bool before0 = field.Filling == FillingTypes.AlignRightWithSpace || field.Filling == FillingTypes.AlignLeftWithSpace;
                        // 1
                        field.FillingAlignRightWithZeroForGui = checkBox.Checked;
                        // 2、スペースフィルタか右から詰めるフィルタか
                        bool after0 = field.Filling == FillingTypes.AlignRightWithSpace || field.Filling == FillingTypes.AlignLeftWithSpace;

                        // 3、右寄せ→スペースフィルタにて0が入らない(プロポーショナルのときなど)のワーニングを出す
                        if (!before0 && after0)
                        {
                            // OCRなしのバーコードは対象外
                            bool barcodeWithoutOcr = field is LayoutItemBarcode barcode && barcode.OCR == false;

                            // Same condition as in the right-align branch: non-scalable,
                            // proportional, and not a barcode without OCR.
                            bool workaroundProportional = field.IsScalableFont == false && field.Proportional && barcodeWithoutOcr == false;

                            // Shows information only; the zero-fill change already made stays in
                            // place.
                            if (workaroundProportional == true)
                            {
                                MessageBox.Show(MessageString.FillingRightAndProportional, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                    else
                    {
                        // Without a field, the zero-fill state goes out through
                        // OnSetFontFillingAlignRightWithZero. Unlike the vertical and line-feed
                        // branches, no LoadProperty follows here.
                        OnSetFontFillingAlignRightWithZero(checkBox.Checked);
                    }
                } else if (checkBox == this.cbxSide)
                {
                    //文字列属性の縦書きの場合
                    var field = CurrentObject as LayoutItemField;
                    if (field != null)
                    {
                        // None stands for no confirmation was needed. It stays None when the box
                        // was unchecked, when the field is not a variable label, or when no item
                        // refers to the field.
                        DialogResult result = DialogResult.None;
                        // References are checked only when turning vertical writing on for a
                        // variable-label field; turning it off never asks.
                        if (checkBox.Checked && field.IsVariableLabel)
                        {
                            // Scans every user item for the first one that uses this field's name
                            // as its source. It matches an item's UnderlyingObject, a line's
                            // UnderlyingObjectLength, or a frame's UnderlyingObjectHeight. The
                            // loop breaks after the first match, so at most one confirmation box
                            // is shown.
                            foreach (LayoutItem item in field.LayoutFinder.UserItems)
                            {
                                // string.Equals with two strings compares ordinally, so names
                                // differing only in case do not count as a reference.
                                if (!string.IsNullOrEmpty(item.UnderlyingObject)
                                    && string.Equals(item.UnderlyingObject, field.Name))
                                {
                                    string message = string.Format(CultureInfo.InvariantCulture, MessageString.FontVerticalLayoutItemRefferedToUnderlyingObject, field.Name);
                                    result = MessageBox.Show(message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                                    break;
                                }
                                else
                                {
                                    // Reached only when UnderlyingObject does not match. A line or
                                    // frame can still refer to the field through its length or
                                    // height source.
                                    var line = item as LayoutItemLine;
                                    var frame = item as LayoutItemFrame;
                                    if (line != null)
                                    {
                                        // A line whose length source is empty or names another
                                        // item is skipped, and the scan moves on.
                                        if (string.IsNullOrEmpty(line.UnderlyingObjectLength)
                                            || !string.Equals(line.UnderlyingObjectLength, field.Name))
                                        {
                                            continue;
                                        }
                                        string message = string.Format(CultureInfo.InvariantCulture, MessageString.FontVerticalLayoutItemRefferedToUnderlyingObject, field.Name);
                                        result = MessageBox.Show(message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                                        break;
                                    }
                                    else if (frame != null)
                                    {
                                        // A frame refers to the field only through its height
                                        // source. Frames with another or empty height source, and
                                        // items that are neither line nor frame, are passed over.
                                        if (!string.IsNullOrEmpty(frame.UnderlyingObjectHeight)
                                            && string.Equals(frame.UnderlyingObjectHeight, field.Name))
                                        {
                                            string message = string.Format(CultureInfo.InvariantCulture, MessageString.FontVerticalLayoutItemRefferedToUnderlyingObject, field.Name);
                                            result = MessageBox.Show(message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // OK or no prompt writes the new state. Cancel, which is also the default
                        // button, leaves FontVertical unchanged.
                        if (result == DialogResult.OK || result == DialogResult.None)
                        {
                            field.FontVertical = checkBox.Checked;
                        }
                        else
                        {
                            // On Cancel the box goes back to unchecked, its state before this
                            // click. The prompt is shown only for a checking click, so false is
                            // always the earlier state.
                            checkBox.Checked = false;
                        }
                    }
                    else
                    {
                        // Without a field, the change is sent through OnSetFontVertical, and the
                        // panel is then reloaded to show the result.
                        OnSetFontVertical(checkBox.Checked);
                        this.LoadProperty();
                    }
                }
                else if (checkBox == this.cbxLine)
                {
                    //文字列属性の枠折返しの場合
                    var text = CurrentObject as LayoutItemText;
                    if (text != null)
                    {
                        // Only a LayoutItemText has AutoLineFeed. Any other CurrentObject,
                        // including a non-text field, takes the OnSetAutoLineFeed path.
                        DialogResult result;
                        // Confirmation is needed only when turning wrapping on for a non-scalable,
                        // proportional printer font. For example, a PrinterFont text with
                        // PrinterFontProportional true and IsScalableFont false prompts, while the
                        // same text with a scalable font is written directly.
                        if (checkBox.Checked && text.FontType == FontTypes.PrinterFont && text.PrinterFontProportional && !text.IsScalableFont)
                        {
                            result = MessageBox.Show(MessageString.RemoveProportionalForAutoLineFeed,
                                LibraryConfiguration.Default.ApplicationTitle,
                                MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                        }
                        else
                        {
                            result = DialogResult.OK;
                        }
                        // Only OK writes the value. Cancel, including closing the box, leaves
                        // AutoLineFeed as it was.
                        if (result == DialogResult.OK)
                        {
                            text.AutoLineFeed = checkBox.Checked;
                        }
                        else
                        {
                            // Restores the unchecked state that the box had before the click; the
                            // prompt appears only on checking.
                            checkBox.Checked = false;
                        }
                    }
                    else
                    {
                        // Without a text item, the change goes out through OnSetAutoLineFeed and
                        // the panel is reloaded.
                        OnSetAutoLineFeed(checkBox.Checked);
                        this.LoadProperty();
                    }
                }
                else if (checkBox == this.cbxAutoAdjust)
                {
                    //文字列属性の自動調節の場合
                    var text = CurrentObject as LayoutItemText;
                    if (text != null)
                    {
                        // None again means no prompt was needed. Only an explicit OK from a shown
                        // prompt also lets the change through.
                        DialogResult result = DialogResult.None;
                        // This check is the reverse of the vertical and reverse branches. Here the
                        // prompt comes when auto-adjust is being turned off, with
                        // !checkBox.Checked, on a variable label that other items refer to.
                        if (!checkBox.Checked && text.IsVariableLabel)
                        {
                            // Same first-match reference scan as the vertical-writing branch, over
                            // UnderlyingObject, a line's UnderlyingObjectLength and a frame's
                            // UnderlyingObjectHeight, with its own message.
                            foreach (LayoutItem item in text.LayoutFinder.UserItems)
                            {
                                if (!string.IsNullOrEmpty(item.UnderlyingObject)
                                    && string.Equals(item.UnderlyingObject, text.Name))
                                {
                                    string message = string.Format(CultureInfo.InvariantCulture, MessageString.AutoAdjustLayoutItemRefferedToUnderlyingObject, text.Name);
                                    result = MessageBox.Show(message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                                    break;
                                }
                                else
                                {
                                    var line = item as LayoutItemLine;
                                    var frame = item as LayoutItemFrame;
                                    if (line != null)
                                    {
                                        if (string.IsNullOrEmpty(line.UnderlyingObjectLength)
                                            || !string.Equals(line.UnderlyingObjectLength, text.Name))
                                        {
                                            continue;
                                        }
                                        string message = string.Format(CultureInfo.InvariantCulture, MessageString.AutoAdjustLayoutItemRefferedToUnderlyingObject, text.Name);
                                        result = MessageBox.Show(message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                                        break;
                                    }
                                    else if (frame != null)
                                    {
                                        if (!string.IsNullOrEmpty(frame.UnderlyingObjectHeight)
                                            && string.Equals(frame.UnderlyingObjectHeight, text.Name))
                                        {
                                            string message = string.Format(CultureInfo.InvariantCulture, MessageString.AutoAdjustLayoutItemRefferedToUnderlyingObject, text.Name);
                                            result = MessageBox.Show(message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // cbxAutoAdjust is the sender in this branch, so this reads the same state
                        // as checkBox.
                        if (result == DialogResult.OK || result == DialogResult.None)
                        {
                            text.AutoAdjust = this.cbxAutoAdjust.Checked;
                        }
                        else
                        {
                            // Cancel re-checks the box, because the prompt only appears when
                            // unchecking, so checked was the earlier state.
                            checkBox.Checked = true;
                        }
                    }
                    else
                    {
                        // Without a text item, the change goes through OnSetAutoAdjust, followed
                        // by a reload of the panel.
                        OnSetAutoAdjust(checkBox.Checked);
                        this.LoadProperty();
                    }
                }
                else if (checkBox == this.cbxAutoWidthReduction)
                {
                    //文字列属性の自動内容縮小の場合
                    var text = CurrentObject as LayoutItemText;
                    if (text != null)
                    {
                        // Written without any confirmation. A non-text object goes through
                        // OnSetAutoWidthReduction and a reload instead.
                        text.AutoWidthReduction = this.cbxAutoWidthReduction.Checked;
                    }
                    else
                    {
                        OnSetAutoWidthReduction(checkBox.Checked);
                        this.LoadProperty();
                    }
                } else if (checkBox == this.checkBoxAlignLeftGraphic)
                {
                    //イメージ属性の左寄せの場合
                    var graphic = CurrentObject as LayoutItemGraphic;
                    if (graphic != null)
                    {
                        // As with the text alignment boxes, each image alignment box sets its
                        // alignment on any click. The clicked box's Checked state is not read.
                        // Horizontal and vertical alignment are separate properties and are set
                        // independently.
                        graphic.HorizontalAlignment = HorizontalAlignmentTypes.Left;
                    }
                } else if (checkBox == this.checkBoxAlignCenterGraphic)
                {
                    //イメージ属性の中央寄せの場合
                    var graphic = CurrentObject as LayoutItemGraphic;
                    if (graphic != null)
                    {
                        graphic.HorizontalAlignment = HorizontalAlignmentTypes.Center;
                    }
                } else if (checkBox == this.checkBoxAlignRightGraphic)
                {
                    //イメージ属性の右寄せの場合
                    var graphic = CurrentObject as LayoutItemGraphic;
                    if (graphic != null)
                    {
                        graphic.HorizontalAlignment = HorizontalAlignmentTypes.Right;
                    }
                } else if (checkBox == this.checkBoxAlignTopGraphic)
                {
                    //イメージ属性の上寄せの場合
                    var graphic = CurrentObject as LayoutItemGraphic;
                    if (graphic != null)
                    {
                        graphic.VerticalAlignment = VerticalAlignmentTypes.Top;
                    }
                } else if (checkBox == this.checkBoxAlignMiddleGraphic)
                {
                    //イメージ属性の中央寄せの場合
                    var graphic = CurrentObject as LayoutItemGraphic;
                    if (graphic != null)
                    {
                        graphic.VerticalAlignment = VerticalAlignmentTypes.Middle;
                    }
                } else if (checkBox == this.checkBoxAlignBottomGraphic)
                {
                    //イメージ属性の下寄せの場合
                    var graphic = CurrentObject as LayoutItemGraphic;
                    if (graphic != null)
                    {
                        graphic.VerticalAlignment = VerticalAlignmentTypes.Bottom;
                    }
                }
                else if (checkBox == this.cbxCommentAdd)
                {
                    //バーコード属性の注記付加の場合
                    var barcode = CurrentObject as LayoutItemBarcode;
                    if (barcode != null)
                    {
                        // Barcode settings apply only when CurrentObject is a LayoutItemBarcode;
                        // otherwise the click changes nothing but is still notified.
                        barcode.OCR = checkBox.Checked;
                    }
                }
                else if (checkBox == this.cbxCDAutoAdd)
                {
                    //バーコード属性のCD自動付加の場合
                    var barcode = CurrentObject as LayoutItemBarcode;
                    if (barcode != null)
                    {
                        // The box maps onto two of the check-digit behaviours: checked means
                        // Generation and unchecked means NoAction. Whatever behaviour was set
                        // before is replaced on either click.
                        if (checkBox.Checked)
                        {
                            barcode.CheckDigitBehavior = CheckDigitBehaviorTypes.Generation;
                        }
                        else
                        {
                            barcode.CheckDigitBehavior = CheckDigitBehaviorTypes.NoAction;
                        }
                    }
                }
                else if (checkBox == this.checkBoxCalculation)
                {
                    //価格/合計/小計のその他ボタンの算出ボタンの場合
                    var price = CurrentObject as LayoutItemPrice;
                    if (price != null)
                    {
                        //算出ボタンにチェックを入れた場合その他詳細画面を開く
                        if (checkBox.Checked)
                        {
                            // Checking does not write Calculation directly but opens the "others"
                            // detail screen through its button handler, with this box as sender.
                            // Whatever that screen sets is picked up by the reload below.
                            this.buttonOthersDetail_Click(checkBox, new System.EventArgs());
                        }
                        else
                        {
                            // Unchecking clears the calculation to NoCalculation without opening
                            // the detail screen.
                            price.Calculation = PriceCalculationType.NoCalculation;
                        }
                    }
                    // Reloads for any CurrentObject, not only prices, so the box and related
                    // controls show the stored state. This matters if the detail screen left
                    // Calculation unchanged.
                    this.LoadProperty();
                }
                else if (checkBox == this.checkBoxReferenceObj)
                {
                    //価格/合計/小計のその他ボタンの項目記号付加の場合
                    var priceAdd = CurrentObject as LayoutItemPrice;
                    if (priceAdd != null)
                    {
                        // After the flag is written, the reload below shows the controls again
                        // from the updated object.
                        priceAdd.ExtendReferenceObject = checkBox.Checked;
                    }
                    this.LoadProperty();
                }
                else if (checkBox == this.checkBoxAddValueReference)
                {
                    //印刷日時の加算値で参照ボタンの場合
                    var dateTimeAdd = CurrentObject as LayoutItemDateTime;
                    if (dateTimeAdd != null)
                    {
                        // Written through the GUI-specific AddValueReferenceForGui property, not a
                        // plain field, with no further checks here.
                        dateTimeAdd.AddValueReferenceForGui = checkBox.Checked;
                    }
                }
                else if (checkBox == this.checkBoxChangeAtPrintingDateTime || checkBox == this.checkBoxChangeAtPrintingDateTimeAddValueReference)
                {
                    //印刷日時の印刷時に変更ボタンの場合
                    var dateTime = CurrentObject as LayoutItemDateTime;
                    if (dateTime != null)
                    {
                        // The warning applies only when the input-at-printing option is turned off
                        // while an upper or lower input limit for the add value is still set.
                        if (checkBox.Checked == false)
                        {
                            // Either limit flag alone is enough to warn. The message is a warning
                            // only, and the limits themselves are not cleared here.
                            if (dateTime.AddValueInputRangeUpperLimit || dateTime.AddValueInputRangeLowerLimit)
                            {
                                MessageBox.Show(ErrorMessage.WarningNotUseAddValueInputRange, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        // Written on every click, after any warning, since the box offers no
                        // cancel.
                        dateTime.InputAddValue = checkBox.Checked;
                    }
                }
                else if (checkBox == this.checkBoxDataSetDateTime)
                {
                    //印刷日時の値渡しボタンの場合
                    var dateTime = CurrentObject as LayoutItemDateTime;
                    if (dateTime != null)
                    {
                        dateTime.DataSet = checkBox.Checked;
                    }
                }
                else if (checkBox == this.checkBoxRealTimePrinting)
                {
                    //印刷日時のリアルタイムの印字※※プリンターのリアルタイムクロックを使用して印字
                    var dateTime = CurrentObject as LayoutItemDateTime;
                    // When turning real-time printing on, CheckJudgmentRealtime runs first. If it
                    // throws, the catch below shows its message and reloads the panel, and
                    // RealTimeData is never set.
                    if (checkBox.Checked)
                    {
                        //リアルタイムのセット可不可判定検査サブ関数
                        CheckJudgmentRealtime(dateTime);
                    }

                    // Turning real-time printing off skips the check and only writes the flag.
                    if (dateTime != null)
                    {
                        dateTime.RealTimeData = checkBox.Checked;
                    }
                }
                else if (checkBox == this.checkBoxShowAtPrinting)
                {
                    //印刷日時の印字前に表示ボタンの場合
                    var dateTime = CurrentObject as LayoutItemDateTime;
                    if (dateTime != null)
                    {
                        // Stores the show-before-printing flag; no other properties are touched.
                        dateTime.DisplayBeforePrinting = checkBox.Checked;
                    }
                }
                else if (checkBox == this.checkBoxAllowToRefer)
                {
                    //印刷日時の参照ボタンの場合
                    var dateTime = CurrentObject as LayoutItemDateTime;
                    if (dateTime != null)
                    {
                        dateTime.AllowToRefer = checkBox.Checked;
                    }
                }
                else if (checkBox == this.checkBoxChangeAtPrintingGraphic)
                {
                    //イメージ属性の印刷時に変更ボタンの場合
                    var graphic = CurrentObject as LayoutItemGraphic;
                    if (graphic != null)
                    {
                        // Sets whether the image can be changed at printing time; no dialog or
                        // validation is involved.
                        graphic.Input = checkBox.Checked;
                    }
                }
                else if (checkBox == this.checkBoxGraphicSizeLockAspectRatio)
                {
                    //イメージ属性の大きさ固定(比率保持)ボタンの場合
                    var graphic = CurrentObject as LayoutItemGraphic;
                    if (graphic != null)
                    {
                        // Stores the aspect-ratio lock on the image item; the item's size is not
                        // recalculated here.
                        graphic.LockAspectRatio = checkBox.Checked;
                    }
                }
                else if (checkBox == this.checkBoxAddPositionCommand)
                {
                    //任意印字の位置加算切替ボタンの場合
                    var command = CurrentObject as LayoutItemCommandField;
                    if (command != null)
                    {
                        // Only a LayoutItemCommandField has AddPosition; other objects are ignored
                        // apart from the notification.
                        command.AddPosition = checkBox.Checked;
                    }
                }
                else if (checkBox == this.checkBoxReverse || checkBox == this.checkBoxReverseField || checkBox == this.checkBoxReverseDateTime || checkBox == this.checkBoxReverseGraphic)
                {
                    //全属性の反転ボタンの場合
                    var item = CurrentObject as LayoutItem;
                    // Four reverse boxes from different attribute pages share this branch, since
                    // Reverse is defined on the LayoutItem base type.
                    if (item != null)
                    {
                        //他の項目から参照されている場合は確認する
                        DialogResult result = DialogResult.None;
                        // The reference check and prompt run only when reversing is turned on for
                        // a variable-label item. The scan matches the same three source properties
                        // as the vertical-writing branch and stops at the first hit.
                        if (checkBox.Checked && item.IsVariableLabel)
                        {
                            foreach (LayoutItem targetItem in item.LayoutFinder.UserItems)
                            {
                                if (!string.IsNullOrEmpty(targetItem.UnderlyingObject)
                                    && string.Equals(targetItem.UnderlyingObject, item.Name))
                                {
                                    string message = string.Format(CultureInfo.InvariantCulture, MessageString.ReverseLayoutItemRefferedToUnderlyingObject, item.Name);
                                    result = MessageBox.Show(message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                                    break;
                                }
                                else
                                {
                                    var targetLine = targetItem as LayoutItemLine;
                                    var frame = targetItem as LayoutItemFrame;
                                    if (targetLine != null)
                                    {
                                        if (string.IsNullOrEmpty(targetLine.UnderlyingObjectLength)
                                            || !string.Equals(targetLine.UnderlyingObjectLength, item.Name))
                                        {
                                            continue;
                                        }
                                        string message = string.Format(CultureInfo.InvariantCulture, MessageString.ReverseLayoutItemRefferedToUnderlyingObject, item.Name);
                                        result = MessageBox.Show(message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                                        break;
                                    }
                                    else if (frame != null)
                                    {
                                        if (!string.IsNullOrEmpty(frame.UnderlyingObjectHeight)
                                            && string.Equals(frame.UnderlyingObjectHeight, item.Name))
                                        {
                                            string message = string.Format(CultureInfo.InvariantCulture, MessageString.ReverseLayoutItemRefferedToUnderlyingObject, item.Name);
                                            result = MessageBox.Show(message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // OK, or no prompt at all, writes Reverse. Cancel leaves it unchanged.
                        if (result == DialogResult.OK || result == DialogResult.None)
                        {
                            item.Reverse = checkBox.Checked;
                        }
                        else
                        {
                            // Cancel unchecks the box again, undoing the checking click that
                            // caused the prompt.
                            checkBox.Checked = false;
                        }
                    }
                    else
                    {
                        // Without a LayoutItem, reversal goes through OnReverse and the panel is
                        // reloaded.
                        OnReverse(checkBox.Checked);
                        this.LoadProperty();
                    }
                } else if (checkBox == this.checkBoxPrintable || checkBox == this.checkBoxPrintableField || checkBox == this.checkBoxPrintableBarcode || checkBox == this.checkBoxPrintable2DBarcode || checkBox == this.checkBoxPrintableDateTime || checkBox == this.checkBoxPrintableGraphic || checkBox == this.checkBoxPrintableCommandField)
                {
                    //全属性の印字の場合
                    var item = CurrentObject as LayoutItem;
                    if (item != null)
                    {
                        // The box is inverted against the property. Checked writes Printable =
                        // false and unchecked writes true, for every one of the seven boxes in
                        // this branch.
                        item.Printable = !checkBox.Checked;
                    }
                    else
                    {
                        // The same inversion is passed on to OnSetPrintable, and no reload
                        // follows.
                        OnSetPrintable(!checkBox.Checked);
                    }
                }
                else if (checkBox == this.checkBoxSaveSequenceValue)
                {
                    //連番の値保存の場合
                    var sequence = CurrentObject as LayoutItemSequence;
                    if (sequence != null)
                    {
                        // Stores whether the sequence value is saved; the sequence's current
                        // number is left alone.
                        sequence.SaveSequenceValue = checkBox.Checked;
                    }
                }
                else if (checkBox == this.checkBoxSequenceEnterPasswordChange)
                {
                    //連番の随時パスワード変更の場合
                    var sequence = CurrentObject as LayoutItemSequence;
                    if (sequence != null)
                    {
                        // Stores the password-check flag for the sequence; no password is asked
                        // for or validated here.
                        sequence.SetPassCheckValue = checkBox.Checked;
                    }
                }
                else if (checkBox == this.checkBoxMasterEdit)
                {
                    //階層テーブルの整数枝番マスタ編集の場合
                    if (CurrentObject is ProjectPresetTable)
                    {
                        // ProjectPresetTable is tested first, so a preset table always takes this
                        // value. The number filter below applies only on the ProjectTable path.
                        var table = CurrentObject as ProjectPresetTable;
                        table.IsEnabledMasterEdit = checkBox.Checked;
                    }
                    else
                    {
                        //テーブルの整数値(マスタ参照)の場合
                        if (CurrentObject is ProjectTable)
                        {
                            var table = CurrentObject as ProjectTable;

                            // Only tables numbered 10 or below, exactly 90, or 111 and up accept
                            // master editing. For example, No 50 or No 100 is left unchanged, but
                            // OnPropertyValueChanged still fires.
                            if (table.No <= 10 || table.No == 90 || (table.No >= 111))
                            {
                                table.IsEnabledMasterEdit = checkBox.Checked;
                            }
                        }
                    }
                }
                else
                {
                    // An unrecognised sender writes nothing, so the panel is reloaded instead of
                    // raising a change notification.
                    isNeedLoad = true;
                }

                // Every matched branch reaches this point, including branches that found no
                // suitable CurrentObject or whose prompt was cancelled. All of them raise the
                // change notification.
                if (!isNeedLoad)
                {
                    OnPropertyValueChanged();
                }
            }
            catch (Exception ex)
            {
                // A failure in any branch or in OnPropertyValueChanged switches to reloading. This
                // brings the controls back in line with whatever part of the change was stored.
                isNeedLoad = true;

                // The exception is shown as a warning, not rethrown, so a failed setter does not
                // escape the click event.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Reached after an unmatched sender or a caught exception, but not after the early
            // return for mDataLoading.
            if (isNeedLoad)
            {
                try
                {
                    this.LoadProperty();
                }
                catch (Exception ex)
                {
                    // LoadProperty has its own try because the first catch has already run. Its
                    // failure is shown with the stop icon and the handler then ends without
                    // rethrowing.
                    MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
        }
        #endregion
        #endregion
    }
}
