/*
 * Edits one price layout item in a dialog. The dialog takes the item from CurrentObject, fills
 * every control from it in LoadProperty, and writes each committed user change straight back to
 * the item before calling OnPropertyValueChanged. The mDataLoading flag is raised for the whole of
 * LoadProperty, so the control updates it makes are not written back as user edits. The
 * constructor must run InitializeComponent, then read the designer tooltips, then call
 * LoadProperty, in that order. Handlers report failures in message boxes, and several of them call
 * LoadProperty again so the controls show what the item really holds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;

using SylaRio.Language;

using DalleTro;
using DalleTro.Elements;
using LayoutSettings = DalleTro.Elements.LayoutSettings;
using DalleTro.PrinterInfos;
using DalleTro.Files;
using DalleTro.Help;

namespace SylaRio.PropertyDataDialog {
    /// <summary>
    /// 価格ダイアローグ
    /// </summary>
    public partial class PriceDetailDialog : DetailForm {
        /// <summary>
        /// True only while LoadProperty runs, because its finally resets it. Every write-back
        /// handler returns at once while it is set, so setting Checked, Value or DataSource in code
        /// does not change the item or raise OnPropertyValueChanged.
        /// </summary>
        private bool mDataLoading;
        /// <summary>
        /// Reports a failed write from NumericUpDown_ValueChanged. It is given the control and the
        /// value the item held before the write.
        /// </summary>
        private NumericUpDownMessage mNumericUpDownMessage;
        #region 向き位置セレクトボタンチップ表示文字列
        /// <summary>
        /// The horizontal (plain) and vertical (V suffix) tooltip texts for the three justify
        /// buttons. They are split from the designer tooltips once, in the constructor.
        /// LoadProperty later replaces each tooltip with one of the two parts, and after that the
        /// combined designer text can no longer be read back from the ToolTip.
        /// </summary>
        private string mToolTipJustifyTop;
        private string mToolTipJustifyTopV;
        private string mToolTipJustifyVerticalCenter;
        private string mToolTipJustifyVerticalCenterV;
        private string mToolTipJustifyBottom;
        private string mToolTipJustifyBottomV;
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="price"></param>
        /// <param name="notify"></param>
        public PriceDetailDialog(LayoutItemPrice price, INotifyPropertyValueChanged notify)
            : base(price, notify) {
            // Must come first, because it applies the resource tooltips that the next block reads
            // and splits.
            InitializeComponent();

            // 初期化フラグ
            mDataLoading = false;

            // 数値コントロールのメッセージヘルパー
            mNumericUpDownMessage = new NumericUpDownMessage();

            #region 回転位置セレクトボタンのチップ表示文字列を取得
            // Element 0 becomes the horizontal text and element 1 the vertical text, which
            // LoadProperty picks by FontVertical. Any part the split does not return becomes an
            // empty string, so a tooltip with no second part shows nothing in vertical mode.
            string[] textTop = MdiMainFrame.DevideToolTipString(toolTip.GetToolTip(checkBoxJustifyTop));
            if (textTop.Length > 0) {
                mToolTipJustifyTop = textTop[0];
            } else {
                mToolTipJustifyTop = string.Empty;
            }
            if (textTop.Length > 1) {
                mToolTipJustifyTopV = textTop[1];
            } else {
                mToolTipJustifyTopV = string.Empty;
            }
            //
            string[] textVertical = MdiMainFrame.DevideToolTipString(toolTip.GetToolTip(checkBoxJustifyVerticalCenter));
            if (textVertical.Length > 0) {
                mToolTipJustifyVerticalCenter = textVertical[0];
            } else {
                mToolTipJustifyVerticalCenter = string.Empty;
            }
            if (textVertical.Length > 1) {
                mToolTipJustifyVerticalCenterV = textVertical[1];
            } else {
                mToolTipJustifyVerticalCenterV = string.Empty;
            }
            //
            string[] textBottom = MdiMainFrame.DevideToolTipString(toolTip.GetToolTip(checkBoxJustifyBottom));
            if (textBottom.Length > 0) {
                mToolTipJustifyBottom = textBottom[0];
            } else {
                mToolTipJustifyBottom = string.Empty;
            }
            if (textBottom.Length > 1) {
                mToolTipJustifyBottomV = textBottom[1];
            } else {
                mToolTipJustifyBottomV = string.Empty;
            }
            #endregion

            // フォームの初期サイズを固定サイズとして採用
            this.MinimumSize = this.Size;

            // データロード
            LoadProperty();
        }

        /// <summary>
        /// ウィンドウの[ヘルプ]ボタンをクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PriceDetailDialog_HelpButtonClicked(object sender, CancelEventArgs e) {
            // Cancelling keeps the form out of the standard WinForms context-help mode, so a click
            // on the title-bar help button opens the help topic at once.
            try {
                e.Cancel = true;
                ShowHelp();
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ウィンドウが[ヘルプ]を要求
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="hlpevent"></param>
        private void PriceDetailDialog_HelpRequested(object sender, HelpEventArgs hlpevent) {
            try {
                // Marking the event handled stops it from going on to parent controls once the
                // topic has been opened here.
                hlpevent.Handled = true;
                ShowHelp();
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region チェックボックスイベント
        /// <summary>
        /// チェックボックスをクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_Click(object sender, EventArgs e) {
            try {
                // Ignores Click events raised while LoadProperty is setting Checked states.
                if (mDataLoading) return;

                // If CurrentObject is not a LayoutItemPrice, nothing is written and
                // OnPropertyValueChanged is not called.
                LayoutItemPrice price = CurrentObject as LayoutItemPrice;
                if (price != null) {
                    // Font boxes use AutoCheck, so Checked already holds the new state when Click
                    // fires and is copied as it is.
                    if (sender == checkBoxFontBold) {
                        price.Bold = checkBoxFontBold.Checked;
                    } else if (sender == checkBoxFontItalic) {
                        price.Italic = checkBoxFontItalic.Checked;
                    } else if (sender == checkBoxFontUnderLine) {
                        price.Underline = checkBoxFontUnderLine.Checked;
                    } else if (sender == checkBoxProportional) {
                        // The information message is shown only when proportional is switched on
                        // while the filling pads with spaces on either side and the font is not
                        // scalable. The property is still set either way.
                        price.Proportional = checkBoxProportional.Checked;
                        if (price.Proportional) {
                            if (price.Filling == FillingTypes.AlignRightWithSpace || price.Filling == FillingTypes.AlignLeftWithSpace) {
                                if (price.IsScalableFont == false) {
                                    MessageBox.Show(MessageString.FillingRightAndProportional, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                        }
                    } else if (sender == checkBoxJustifyTop) {
                        // The three justify boxes have AutoCheck off in the designer, so a click
                        // does not toggle them. Only VerticalAlignment is set here, and
                        // LoadProperty derives their Checked states from that value.
                        price.VerticalAlignment = VerticalAlignmentTypes.Top;
                    } else if (sender == checkBoxJustifyVerticalCenter) {
                        price.VerticalAlignment = VerticalAlignmentTypes.Middle;
                    } else if (sender == checkBoxJustifyBottom) {
                        price.VerticalAlignment = VerticalAlignmentTypes.Bottom;
                    } else if (sender == checkBoxUseRectangleAdjust) {
                        // The value is read back after the assignment, so the warning appears only
                        // for a real off-to-on change. Switching it off, or a setter that keeps
                        // the old value, shows nothing.
                        bool oldValue = price.UseRectangleAdjust;
                        price.UseRectangleAdjust = checkBoxUseRectangleAdjust.Checked;
                        if (oldValue != price.UseRectangleAdjust && price.UseRectangleAdjust) {
                            MessageBox.Show(MessageString.WarningUseRectangleAdjustON, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    } else if (sender == checkBoxTextEditingForLorveVelCompatibility) {
                        // Unlike the rectangle option, a message is shown for a change in either
                        // direction, but only if the stored value actually changed.
                        bool oldValue = price.TextEditingForLorveVelCompatibility;
                        price.TextEditingForLorveVelCompatibility = checkBoxTextEditingForLorveVelCompatibility.Checked;
                        if (oldValue != price.TextEditingForLorveVelCompatibility) {
                            if (price.TextEditingForLorveVelCompatibility) {
                                MessageBox.Show(MessageString.WarningTextEditingForLorveVelCompatibilityON, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            } else {
                                MessageBox.Show(MessageString.WarningTextEditingForLorveVelCompatibilityOFF, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }

                    // Runs after any handled click while a price is loaded, even when the value
                    // stays the same.
                    OnPropertyValueChanged();
                }
            } catch (Exception ex) {
                // Setter exceptions are shown as a warning and not rethrown.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region コンボボックスイベント
        /// <summary>
        /// 可変ラベルコンボボックス項目選択
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxUnderlyingObject_SelectionChangeCommitted(object sender, EventArgs e) {
            // Stops the reloading in LoadProperty, which sets DataSource and the selection, from
            // counting as a user choice.
            try {
                if (mDataLoading) return;

                LayoutItemPrice price = CurrentObject as LayoutItemPrice;
                // The list comes from createComboboxList, whose first entry is built with a null
                // value and means no underlying object.
                DataComboBoxObject.cmbUnderlyingItem selectedItem = comboBoxUnderlyingObject.SelectedItem as DataComboBoxObject.cmbUnderlyingItem;
                string selectedValue;
                // The blank entry stores null. Any other entry stores its display name, and
                // LoadProperty later resolves that name back to an item through
                // LayoutFinder.GetLayoutItem.
                if (selectedItem.ItemValue == null) {
                    selectedValue = null;
                } else {
                    selectedValue = selectedItem.ItemDisp;
                }
                // With no price loaded, LoadProperty disables the controls instead of writing
                // anything.
                if (price == null) {
                    LoadProperty();
                } else {
                    string oldValue = price.UnderlyingObject;
                    price.UnderlyingObject = selectedValue;
                    // Compares against the value read back, so reselecting the current item does
                    // not raise OnPropertyValueChanged.
                    if (price.UnderlyingObject != oldValue) {
                        OnPropertyValueChanged();
                    }
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 通貨記号位置リスト項目選択
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxCurrencySymbol_SelectionChangeCommitted(object sender, EventArgs e) {
            // The reload runs outside the first try. A failing setter is reported as a warning,
            // the combo box is then reset to the stored value, and a failure of that reload is
            // reported separately as an error.
            bool runExceptionRestore = false;
            try {
                if (mDataLoading) return;

                LayoutItemPrice price = CurrentObject as LayoutItemPrice;
                object selectedValue = comboBoxCurrencySymbol.SelectedItem;
                // A selected item that is not a CurrencySymbolPositionTypes value, null included,
                // just redraws the controls from the item.
                if (price == null || (selectedValue is CurrencySymbolPositionTypes) == false) {
                    LoadProperty();
                } else {
                    CurrencySymbolPositionTypes oldValue = price.SymbolPosition;
                    price.SymbolPosition = (CurrencySymbolPositionTypes)selectedValue;
                    if (oldValue != price.SymbolPosition) {
                        // Example: symbol NoSymbol and CommaFormat false, then the user picks any
                        // other position. The hint is shown, then the change is reported. Moving
                        // between two non-NoSymbol positions only reports the change.
                        if (price.CommaFormat == false && oldValue == CurrencySymbolPositionTypes.NoSymbol) {
                            // 通貨記号位置の変更で、桁区切り書式が変更されていないのに、未設定から何かに変更された場合に警告
                            MessageBox.Show(MessageString.PriceFormatSelect, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }

                        OnPropertyValueChanged();
                    }
                }
            } catch (Exception ex) {
                runExceptionRestore = true;
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            if (runExceptionRestore) {
                try {
                    LoadProperty();
                } catch (Exception ex) {
                    MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// 桁区切りリスト項目選択
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxDigitGrouping_SelectionChangeCommitted(object sender, EventArgs e) {
            // Same restore pattern as the currency handler: setter failures are a warning,
            // followed by a reload whose own failure is an error.
            bool runExceptionRestore = false;
            try {
                if (mDataLoading) return;

                TypeConverter converter;
                LayoutItemPrice price = CurrentObject as LayoutItemPrice;
                // The list holds display strings. The CommaFormat property's TypeConverter turns
                // the chosen string back into a bool, using the same property name LoadProperty
                // passes to ComboBoxListHelper.
                string name = comboBoxDigitGrouping.SelectedItem as string;
                PropertyDescriptor propertyDesc = TypeDescriptorUtility.GetProperty(price, "CommaFormat", false);
                if (propertyDesc == null) {
                    converter = null;
                } else {
                    converter = propertyDesc.Converter;
                }
                // A missing price, selection or converter leaves the item alone and only redraws
                // the controls.
                if (price == null || name == null || converter == null) {
                    LoadProperty();
                } else {
                    bool oldValue = price.CommaFormat;
                    ITypeDescriptorContext context = new TypeDescriptorContext(this.Site, price, propertyDesc);
                    // Conversion uses CurrentUICulture, the culture the display strings are
                    // expected to be in. An unconvertible string throws and falls into the restore
                    // path.
                    price.CommaFormat = (bool)converter.ConvertFrom(null, CultureInfo.CurrentUICulture, name);
                    if (price.CommaFormat != oldValue) {
                        // Example: CommaFormat false and SymbolPosition NoSymbol, then grouping is
                        // switched on. The hint is shown once before the change is reported.
                        // Switching grouping off never shows it.
                        if (price.SymbolPosition == CurrencySymbolPositionTypes.NoSymbol && oldValue == false) {
                            // 桁区切りの変更で、通貨記号位置が変更されていないのに、未設定で桁区切りあり→なしに変更された場合に警告
                            MessageBox.Show(MessageString.PriceFormatSelect, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }

                        OnPropertyValueChanged();
                    }
                }
            } catch (Exception ex) {
                runExceptionRestore = true;
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            if (runExceptionRestore) {
                try {
                    LoadProperty();
                } catch (Exception ex) {
                    MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion

        #region 数値コントロールイベント
        /// <summary>
        /// 数値コントロールGotFocus;
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NumericUpDown_Enter(object sender, EventArgs e) {
            // Selects all of the text on entry, so typing replaces the whole value instead of
            // inserting digits into it.
            try {
                NumericUpDown item = sender as NumericUpDown;
                if (item != null) {
                    item.Select(0, item.Text.Length);
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 数値コントロールDownInputKey
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NumericUpDown_KeyDown(object sender, KeyEventArgs e) {
            try {
                // KeyData includes modifiers, so only a bare Escape matches.
                Keys numericUIDUKey = e.KeyData;
                if (numericUIDUKey == Keys.Escape) {
                    // Escape throws away the typed text by loading the stored values back into
                    // every control. mDataLoading is set during that load, so the ValueChanged it
                    // causes writes nothing. Focus is then put back on the same control.
                    LoadProperty();
                    ((NumericUpDown)sender).Select();
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 数値コントロール変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NumericUpDown_ValueChanged(object sender, EventArgs e) {
            // Skipped while loading and for hidden controls, so only visible user edits are
            // written.
            if (mDataLoading) return;

            NumericUpDown numericUD = sender as NumericUpDown;
            if (numericUD == null) return;
            if (!numericUD.Visible) return;

            // Stays 0 if the write fails before the old value is read, and that 0 is what the
            // error helper receives.
            decimal oldValue = 0;
            try {
                // MessageUtility is turned off only around the write. The finally turns it back on
                // even when the write throws.
                MessageUtility.Enabled = false;

                // データ保存
                ValidateNumericUpDown(numericUD, out oldValue);
            } catch (Exception ex) {
                mNumericUpDownMessage.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxIcon.Warning, numericUD, oldValue);
            } finally {
                MessageUtility.Enabled = true;
            }
        }
        /// <summary>
        /// 数値コントロール入力チェック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NumericUpDown_Validating(object sender, CancelEventArgs e) {
            // Same guards as ValueChanged. Validating repeats the write on focus loss, so a value
            // rejected there is checked again before focus can leave.
            if (mDataLoading) return;
            if (!(sender is NumericUpDown)) return;
            NumericUpDown numericUD = (NumericUpDown)sender;
            if (!numericUD.Visible) return;

            decimal oldValue = 0;
            try {
                // データ保存
                ValidateNumericUpDown(numericUD, out oldValue);
            } catch (Exception ex) {
                // Cancelling keeps focus on the control. OK leaves the typed value in place for
                // correction, and Cancel puts back the old value. Setting Value raises
                // ValueChanged, which runs the write again with that old value.
                e.Cancel = true;
                DialogResult result = MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (result == DialogResult.Cancel) {
                    // 値を元に戻す
                    numericUD.Value = oldValue;
                }
                //  フォーカスを戻す
                numericUD.Select();
            }
        }

        /// <summary>
        /// 数値コントロール値確定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ValidateNumericUpDown(NumericUpDown sender, out decimal oldValue) {
            // oldValue is 0 when no price is loaded, and nothing is written or reported in that
            // case.
            oldValue = 0;
            LayoutItemPrice price = CurrentObject as LayoutItemPrice;
            if (price == null) return;

            decimal newValue;
            newValue = sender.Value;
            if (sender == numericUpDownDecimalPoint) {
                // DecimalPoint is an int, so the control value is truncated by the cast. Example:
                // stored 2 and the control set to 3 gives old 2 and new 3, which differ, so the
                // change is reported.
                oldValue = (decimal)price.DecimalPoint;
                price.DecimalPoint = (int)newValue;
            } else if (sender == numericUpDownRelativeValue) {
                oldValue = price.RelativeValue;
                price.RelativeValue = newValue;
            } else if (sender == numericUpDownRectangleAdjust) {
                oldValue = price.RectangleAdjust;
                price.RectangleAdjust = newValue;
                // Shows the value the property holds after assignment, in case the setter changed
                // it. If it differs from the control, ValueChanged fires again and runs this
                // method with that value.
                numericUpDownRectangleAdjust.Value = price.RectangleAdjust;
            }
            // Compares the previous property value with the control value, not with the value read
            // back, to decide whether to report.
            if (oldValue != newValue) {
                OnPropertyValueChanged();
            }
        }
        #endregion

        #region ボタンイベント
        /// <summary>
        /// 閉じるボタンをクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonClose_Click(object sender, EventArgs e) {
            try {
                // Closes the form. Any cleanup is left to the form's own close handling.
                Close();
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region データ保存と初期表示
        /// <summary>
        /// 指定したプロパティを表示する
        /// </summary>
        public override void LoadProperty() {
            // mDataLoading is raised before any control is touched and always lowered in finally.
            // Exceptions are not caught here, so they reach the caller, such as the restore paths
            // in the combo handlers.
            try {
                mDataLoading = true;

                LayoutItemPrice price = CurrentObject as LayoutItemPrice;
                if (price != null) {
                    //フォント関係
                    checkBoxFontBold.Enabled = price.IsEnabledBold;
                    checkBoxFontItalic.Enabled = price.IsEnabledItalic;
                    checkBoxFontUnderLine.Enabled = price.IsEnabledUnderline;
                    checkBoxProportional.Enabled = price.IsEnabledProportional;
                    //
                    checkBoxJustifyTop.Enabled = price.IsEnabledVerticalAlignment;
                    checkBoxJustifyVerticalCenter.Enabled = price.IsEnabledVerticalAlignment;
                    checkBoxJustifyBottom.Enabled = price.IsEnabledVerticalAlignment;
                    // 位置選択コントロールのイメージ設定
                    if (price.FontVertical) {
                        // 縦書きの場合
                        checkBoxJustifyTop.Image = Properties.Resources.ToolAlignmentTopV;
                        checkBoxJustifyVerticalCenter.Image = Properties.Resources.ToolAlignmentMiddleV;
                        checkBoxJustifyBottom.Image = Properties.Resources.ToolAlignmentBottomV;
                        // 位置選択コントロールのToolTip設定
                        toolTip.SetToolTip(checkBoxJustifyTop, mToolTipJustifyTopV);
                        toolTip.SetToolTip(checkBoxJustifyVerticalCenter, mToolTipJustifyVerticalCenterV);
                        toolTip.SetToolTip(checkBoxJustifyBottom, mToolTipJustifyBottomV);
                    } else {
                        // 横書きの場合
                        checkBoxJustifyTop.Image = Properties.Resources.ToolAlignmentTop;
                        checkBoxJustifyVerticalCenter.Image = Properties.Resources.ToolAlignmentMiddle;
                        checkBoxJustifyBottom.Image = Properties.Resources.ToolAlignmentBottom;
                        // 位置選択コントロールのToolTip設定
                        toolTip.SetToolTip(checkBoxJustifyTop, mToolTipJustifyTop);
                        toolTip.SetToolTip(checkBoxJustifyVerticalCenter, mToolTipJustifyVerticalCenter);
                        toolTip.SetToolTip(checkBoxJustifyBottom, mToolTipJustifyBottom);
                    }

                    // チェックボックスのイメージの透過色を設定
                    CheckBoxImageTypeSet(checkBoxFontBold);
                    CheckBoxImageTypeSet(checkBoxFontItalic);
                    CheckBoxImageTypeSet(checkBoxFontUnderLine);
                    CheckBoxImageTypeSet(checkBoxProportional);
                    CheckBoxImageTypeSet(checkBoxJustifyTop);
                    CheckBoxImageTypeSet(checkBoxJustifyVerticalCenter);
                    CheckBoxImageTypeSet(checkBoxJustifyBottom);

                    // チェックボックスの値を設定
                    checkBoxFontBold.Checked = price.Bold;
                    checkBoxFontItalic.Checked = price.Italic;
                    checkBoxFontUnderLine.Checked = price.Underline;
                    checkBoxProportional.Checked = price.Proportional;
                    // At most one justify box is checked. A value that is none of Top, Middle or
                    // Bottom leaves all three unchecked.
                    VerticalAlignmentTypes align = price.VerticalAlignment;
                    checkBoxJustifyTop.Checked = (align == VerticalAlignmentTypes.Top);
                    checkBoxJustifyVerticalCenter.Checked = (align == VerticalAlignmentTypes.Middle);
                    checkBoxJustifyBottom.Checked = (align == VerticalAlignmentTypes.Bottom);

                    // 通貨記号の位置
                    comboBoxCurrencySymbol.Enabled = price.IsEnabledSymbolPosition;
                    ComboBoxListHelper.CreateItemComboBoxProperty(comboBoxCurrencySymbol, price, "SymbolPosition", this.Site, price.SymbolPosition, false);
                    // 3桁区切り
                    comboBoxDigitGrouping.Enabled = price.IsEnabledCommaFormat;
                    ComboBoxListHelper.CreateItemComboBoxProperty(comboBoxDigitGrouping, price, "CommaFormat", this.Site, price.CommaFormat, true);
                    // 小数点以下の桁数
                    decimal decimalPoint = price.DecimalPoint;
                    numericUpDownDecimalPoint.Enabled = price.IsEnabledDecimalPoint;
                    // The range is widened to include the stored value, so assigning Value cannot
                    // throw when that value lies outside the item's limits. Example:
                    // DecimalPointMin 0, DecimalPointMax 4 and stored value 6 give a range of 0 to
                    // 6.
                    numericUpDownDecimalPoint.Minimum = Math.Min(price.DecimalPointMin, decimalPoint);
                    numericUpDownDecimalPoint.Maximum = Math.Max(price.DecimalPointMax, decimalPoint);
                    numericUpDownDecimalPoint.Value = decimalPoint;

                    // 長方形エリアを補正
                    checkBoxUseRectangleAdjust.Enabled = price.IsEnabledUseRectangleAdjust;
                    checkBoxUseRectangleAdjust.Checked = price.UseRectangleAdjust;
                    MeasureTypes unitOfLength;
                    // With no printer info the unit falls back to millimetres. Otherwise the
                    // library-wide unit decides the decimals, step and unit label below.
                    if (price.ProjectFinder.PrinterInfo == null) {
                        unitOfLength = MeasureTypes.Mm;
                    } else {
                        unitOfLength = LibraryConfiguration.Default.UnitOfLength;
                    }
                    int decimalPlaces = LayoutSettings.GetDecimalPlacesOfRectangleAdjust(unitOfLength);
                    decimal increment = PropertyDataWindow.GetIncrementOfLength(unitOfLength);
                    string unitString = LayoutSettings.GetUnitStringOfLength(unitOfLength);
                    numericUpDownRectangleAdjust.Increment = increment;
                    labelWidthUnit.Text = unitString;
                    numericUpDownRectangleAdjust.Enabled = price.IsEnabledRectangleAdjust;
                    decimal value = price.RectangleAdjust;
                    // Same widening as for the decimal point. DecimalPlaces is set before Value,
                    // so the value is shown at the precision of the current unit.
                    numericUpDownRectangleAdjust.Minimum = Math.Min(price.RectangleAdjustMin, value);
                    numericUpDownRectangleAdjust.Maximum = Math.Max(price.RectangleAdjustMax, value);
                    numericUpDownRectangleAdjust.DecimalPlaces = decimalPlaces;
                    numericUpDownRectangleAdjust.Value = value;

                    //KeyBo編集互換モード
                    checkBoxTextEditingForLorveVelCompatibility.Enabled = price.IsEnabledTextEditingForLorveVelCompatibility;
                    checkBoxTextEditingForLorveVelCompatibility.Checked = price.TextEditingForLorveVelCompatibility;

                    // グループに登録されているか
                    bool IsRegistrationGroup = false;
                    // The loop does not stop at the first match. The item counts as grouped if any
                    // group lists it among all its layout items.
                    foreach (LayoutGroup group in price.LayoutFinder.Groups) {
                        if (group.AllLayoutItems.Contains(price)) {
                            IsRegistrationGroup = true;
                        }
                    }

                    // グループに登録されていないか
                    bool enabled = price.Settings.IsEnabledVariableLabel && (IsRegistrationGroup == false);

                    labelUnderlyingObject.Enabled = enabled;
                    comboBoxUnderlyingObject.Enabled = enabled;

                    // 参照オブジェクト選択リストセット
                    LayoutItem underlyingObject = null;
                    // For a grouped item the list is not rebuilt and underlyingObject stays null,
                    // so the relative offset controls below end up disabled.
                    if (IsRegistrationGroup == false) {
                        createComboboxList(price, comboBoxUnderlyingObject);
                        underlyingObject = price.LayoutFinder.GetLayoutItem(price.UnderlyingObject);
                        if (underlyingObject != null) {
                            // Selects by the LayoutItem, which createComboboxList sets as the
                            // value member. A stored name that resolves to no item selects index
                            // 0, the blank entry.
                            comboBoxUnderlyingObject.SelectedValue = underlyingObject;
                        } else {
                            comboBoxUnderlyingObject.SelectedIndex = 0;
                        }
                    }

                    // 参照オフセット
                    numericUpDownRelativeValue.Maximum = price.ConvertMeasureTypeFromDot(price.YDotMax, MeasureTypes.Mm);
                    numericUpDownRelativeValue.Minimum = price.ConvertMeasureTypeFromDot(price.YDotMin, MeasureTypes.Mm);
                    bool enabledRelativeValue = (underlyingObject != null) && enabled;
                    labelRelativeValue.Enabled = enabledRelativeValue;
                    numericUpDownRelativeValue.Enabled = enabledRelativeValue;
                    labelRelativeValueUnit.Enabled = enabledRelativeValue;
                    decimal relativeValue = price.RelativeValue;
                    // Value is assigned only when the offset is editable. Otherwise the control
                    // keeps whatever it showed before.
                    if (enabledRelativeValue && enabled) {
                        // Rounded to three places to match the designer's DecimalPlaces of 3.
                        // Example: 1.2345 becomes 1.235, because midpoints round away from zero.
                        numericUpDownRelativeValue.Value = Math.Round(relativeValue, 3, MidpointRounding.AwayFromZero);
                    }
                } else {
                    //フォント関係
                    checkBoxFontBold.Enabled = false;
                    checkBoxFontItalic.Enabled = false;
                    checkBoxFontUnderLine.Enabled = false;
                    checkBoxProportional.Enabled = false;
                    //
                    checkBoxJustifyTop.Enabled = false;
                    checkBoxJustifyVerticalCenter.Enabled = false;
                    checkBoxJustifyBottom.Enabled = false;
                    // 通貨記号の位置
                    comboBoxCurrencySymbol.Enabled = false;
                    // 3桁区切り
                    comboBoxDigitGrouping.Enabled = false;
                    // 小数点以下の桁数
                    numericUpDownDecimalPoint.Enabled = false;

                    labelUnderlyingObject.Enabled = false;
                    comboBoxUnderlyingObject.Enabled = false;

                    // 参照オフセット
                    labelRelativeValue.Enabled = false;
                    numericUpDownRelativeValue.Enabled = false;
                    labelRelativeValueUnit.Enabled = false;

                    // 長方形エリアを補正
                    checkBoxUseRectangleAdjust.Enabled = false;

                    //KeyBo編集互換モード
                    checkBoxTextEditingForLorveVelCompatibility.Enabled = false;

                }
            } finally {
                // Lowered even if loading throws, so later user edits are not silently ignored.
                mDataLoading = false;
            }
        }

        /// <summary>
        /// 参照オブジェクト選択リストセット
        /// </summary>
        /// <param name="price"></param>
        /// <param name="comboBox"></param>
        private void createComboboxList(LayoutItemPrice price, ComboBox comboBox) {
            // The list always starts with the null entry, so index 0 means no underlying object,
            // which LoadProperty and the selection handler both rely on.
            List<DataComboBoxObject.cmbUnderlyingItem> listBlock = new List<DataComboBoxObject.cmbUnderlyingItem>();
            List<DataComboBoxObject.cmbUnderlyingItem> listVariableQuantity = new List<DataComboBoxObject.cmbUnderlyingItem>();
            listBlock.Add(new DataComboBoxObject.cmbUnderlyingItem(null));
            // Only text items other than this price are candidates. Duplicates are checked with
            // the item type's own equality.
            foreach (LayoutItem item in price.LayoutFinder.UserItems) {
                LayoutItemText text = item as LayoutItemText;
                if (text != null && price != item) {
                    DataComboBoxObject.cmbUnderlyingItem newUnderItem = new DataComboBoxObject.cmbUnderlyingItem(item.Name, item);
                    if (listVariableQuantity.Contains(newUnderItem) == false) {
                        // A candidate must be unrotated, horizontal, auto-adjusting, not reversed,
                        // and on the same label as the price, as IsSameLabel decides.
                        if (item.Rotation == RotationTypes.Rotation0)
                            if (!text.FontVertical)
                                if (text.AutoAdjust)
                                    if (!text.Reverse)
                                            if (price.IsSameLabel(text)) {
                                                listVariableQuantity.Add(newUnderItem);
                                    }
                    }
                }
            }
            if (listVariableQuantity.Count > 0) {
                // Only the candidates are sorted, then appended after the blank entry so that it
                // stays at index 0.
                listVariableQuantity.Sort(DataComboBoxObject.cmbUnderlyingItem.Compare);
                listBlock.AddRange(listVariableQuantity);
            }

            // DataSource is assigned before the display and value members are named, and the
            // selection is set afterwards by the caller.
            comboBox.DataSource = listBlock;
            comboBox.DisplayMember = DataComboBoxObject.cmbUnderlyingItem.DisplayMember;
            comboBox.ValueMember = DataComboBoxObject.cmbUnderlyingItem.ValueMember;
        }

        /// <summary>
        /// チェックボックスのイメージの透過色を設定
        /// </summary>
        /// <param name="checkBox"></param>
        private void CheckBoxImageTypeSet(CheckBox checkBox) {
            // Images that are not Bitmaps, or missing images, are skipped. Magenta pixels become
            // transparent so the icon background does not show.
            Bitmap img = checkBox.Image as Bitmap;
            if (img != null) {
                img.MakeTransparent(Color.Magenta);
            }
        }
        #endregion

        /// <summary>
        /// ヘルプを表示する
        /// </summary>
        private void ShowHelp() {
            // Opens the help topic keyed by the dialog's name and is shared by both help events.
            HelpInfo.ShowHelp("PriceDetailDialog");
        }
    }
}
