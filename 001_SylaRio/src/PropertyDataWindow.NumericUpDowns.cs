/*
 * Copies values typed into numeric up-down boxes of a dockable property panel into the object held
 * in CurrentObject, and reports each change. Both the ValueChanged and Validating handlers call
 * ValidateNumericUpDown. It picks the target property by comparing the sender with specific
 * controls, records the previous value, writes the new one, and raises OnPropertyValueChanged when
 * the two differ. While mDataLoading is true both handlers do nothing. MessageUtility.Enabled is
 * off for the duration of each write and turned back on in a finally block. Control_Enter passes
 * focus, once, to a control stored in mNextActivateControl.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using DalleTro;
using DalleTro.Projects;
using DalleTro.Elements;
using DalleTro.Files;

namespace SylaRio
{
    public partial class PropertyDataWindow : DockContent, IMessageFilter, PropertyDataDialog.INotifyPropertyValueChanged, PropertyDataDialog.INotifyPropertyFontValueChanged, PropertyDataDialog.INotifyPropertyVerticalRelativePositionValueChanged
    {
        /// <summary>
        /// 埋込みフォントのヘルプが要求された時に発生するイベント・ハンドラです。
        /// </summary>
        private void ActiveForm_FontEmbeddingHelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // A failure while showing help is reported in an error box rather than thrown out of
            // the help event.
            try
            {
                DalleTro.Help.HelpInfo.ShowHelp("FontEmbedding");
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void Control_Enter(object sender, EventArgs e)
        {
            try
            {
                // The pending control is cleared before ActiveControl is assigned, so an Enter
                // event raised by that assignment finds nothing pending and does not reassign
                // focus again; any exception here is swallowed.
                mActivating = false;
                if (mNextActivateControl != null)
                {
                    Control ctrl = mNextActivateControl;
                    mNextActivateControl = null;
                    base.ActiveControl = ctrl;
                }
            }
            catch
            {
            }
        }

        private void NumericUpDown_Enter(object sender, System.EventArgs e)
        {
            try
            {
                NumericUpDown numericUpDown = sender as NumericUpDown;
                if (numericUpDown != null)
                {
                    // Selects the whole text on entry, so typing replaces the current value
                    // instead of inserting into it.
                    numericUpDown.Select(0, numericUpDown.Text.Length);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void NumericUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                System.Windows.Forms.Keys key = e.KeyData;
                // Escape calls LoadProperty, then gives focus back to the box that received the
                // key.
                if (key == Keys.Escape)
                {
                    LoadProperty();
                    ((NumericUpDown)sender).Select();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void NumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Nothing is written back while mDataLoading is set.
            if (mDataLoading == true)
            {
                return;
            }

            NumericUpDown target = sender as NumericUpDown;
            if (target == null)
            {
                return;
            }

            // Hidden boxes are not written back.
            if (target.Visible == false)
            {
                return;
            }

            // oldValue is passed as an out parameter, so it aliases this variable. A previous
            // value recorded before a setter throws is already visible in the catch block;
            // otherwise the catch sees 0.
            decimal oldValue = 0;
            try
            {
                MessageUtility.Enabled = false;
                ValidateNumericUpDown(target, out oldValue);
            }
            catch (Exception exc)
            {
                // ValueChanged cannot cancel, so the error goes to mNumericUpDownMessage together
                // with the box and its previous value.
                mNumericUpDownMessage.Show(exc.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxIcon.Warning, target, oldValue);
            }
            finally
            {
                MessageUtility.Enabled = true;
            }
        }

        /// <summary>
        /// Same write as ValueChanged, but a failure cancels validation so that focus stays in the
        /// box.
        /// </summary>
        private void NumericUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (mDataLoading == true)
            {
                return;
            }

            if (((Control)sender).Visible == false)
            {
                return;
            }

            if (!(sender is NumericUpDown))
            {
                return;
            }

            NumericUpDown target = (NumericUpDown)sender;
            decimal oldValue = 0;
            try
            {
                MessageUtility.Enabled = false;
                ValidateNumericUpDown(target, out oldValue);
            }
            catch (Exception exc)
            {
                // OK keeps the rejected value in the box so the user can edit it, while Cancel
                // puts the previous property value back. In both cases the box is reselected and
                // the window reactivated after the message box closes.
                e.Cancel = true;
                this.Activate();
                DialogResult result = MessageBox.Show(exc.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (result == DialogResult.Cancel)
                {
                    target.Value = oldValue;
                }
                target.Select();
                this.Activate();
            }
        }

        /// <summary>
        /// Writes sender.Value into the property of CurrentObject that belongs to sender, and
        /// returns the previous property value in oldValue. oldValue stays 0 when the object is
        /// null or no branch matches. Setters and int.Parse may throw, and the callers report those
        /// exceptions. After a write, a change is signalled only if the old and new values differ.
        /// </summary>
        private void ValidateNumericUpDown(NumericUpDown sender, out decimal oldValue)
        {
            oldValue = 0;

            // With no current object the method returns before the change check, so no
            // notification is raised.
            object obj = this.CurrentObject;
            if (obj == null)
            {
                return;
            }

            // Read once here. The sequence branch may change newValue, and the final comparison
            // uses the changed value.
            decimal newValue = sender.Value;
            if (sender == this.numericUpDownItemNo)
            {
                // The item number is applied to four project object types. For any other type
                // nothing is stored and oldValue stays 0.
                if (obj is ProjectLayout)
                {
                    ProjectLayout layout = (ProjectLayout)obj;
                    oldValue = layout.No;
                    // The cast to int truncates the decimal toward zero, for example 4.7 becomes
                    // 4.
                    layout.No = (int)newValue;
                }
                else if (obj is ProjectTable)
                {
                    ProjectTable table = (ProjectTable)obj;
                    oldValue = table.No;
                    table.No = (int)newValue;
                }
                else if (obj is ProjectExChar)
                {
                    ProjectExChar exChar = (ProjectExChar)obj;
                    oldValue = exChar.No;
                    exChar.No = (int)newValue;
                }
                else if (obj is ProjectGraphic)
                {
                    ProjectGraphic graphic = (ProjectGraphic)obj;
                    oldValue = graphic.No;
                    graphic.No = (int)newValue;
                }
            }

            else if (sender == this.numericUpDownAddAndSubSequenceValue)
            {
                // A zero step is ignored. oldValue and newValue are then both 0, so no
                // notification follows.
                if ((int)newValue != 0)
                {
                    LayoutItemSequence sequence = obj as LayoutItemSequence;
                    if (sequence != null)
                    {
                        // For ordinary sequences the sign picks the direction. A positive value
                        // gives Addition with that step. A negative value gives Subtraction with
                        // the step forced to 1, so -3 stores Subtraction and 1. Sequences with
                        // IsAditionalFunctionSequenceNumber store the value unchanged, including a
                        // negative one.
                        if (!sequence.IsAditionalFunctionSequenceNumber)
                        {
                            if ((int)newValue > 0)
                            {
                                sequence.Direction = SequenceDirectionTypes.Addition;
                            }
                            else if ((int)newValue < 0)
                            {
                                sequence.Direction = SequenceDirectionTypes.Subtraction;
                                newValue = 1;
                            }
                        }
                        oldValue = sequence.AddAndSubSequenceValue;
                        sequence.AddAndSubSequenceValue = (int)newValue;
                    }
                }
            }

            else if (sender == this.nupInputLength)
            {
                // The length is written for any field. The digit limit below applies only when the
                // same object is also a sequence with IsAditionalFunctionSequenceNumber set.
                LayoutItemField field = obj as LayoutItemField;
                if (field != null)
                {
                    oldValue = field.Length;
                    field.Length = (int)newValue;
                    LayoutItemSequence sequence = obj as LayoutItemSequence;
                    if (sequence != null && sequence.IsAditionalFunctionSequenceNumber)
                    {
                        // total becomes 1 + 10 + … + 10^(Length-1), so maxValue is the largest
                        // number with Length digits. Length 3 gives total 111 and maxValue 999,
                        // and Length 0 gives 0.
                        int total = 0;
                        for (int i = 0; i < field.Length; i++)
                        {
                            total += (int)Math.Pow(10, i);
                        }
                        int maxValue = total * 9;
                        // Both the stored maximum and the stored minimum are lowered to the new
                        // digit limit when they exceed it.
                        if (maxValue < sequence.MaximumSequenceValue)
                        {
                            sequence.MaximumSequenceValue = maxValue;
                        }
                        if (maxValue < sequence.MinimumSequenceValue)
                        {
                            sequence.MinimumSequenceValue = maxValue;
                        }
                        // The upper limit of the maximum box follows the digit count, and the
                        // lower limit of the minimum box is reset to 0.
                        this.numericUpDownMaximumSequenceValue.Maximum = maxValue;
                        this.numericUpDownMinimumSequenceValue.Minimum = 0;
                        // When DataSetText is not empty, it is parsed as an integer and used as
                        // the inner bound of both boxes. Otherwise each box is bounded by the
                        // other's stored value, so the minimum cannot be set above the maximum.
                        // Text that is not numeric makes int.Parse throw, and the caller reports
                        // it.
                        if (!sequence.DataSetText.Equals(""))
                        {
                            this.numericUpDownMaximumSequenceValue.Minimum = int.Parse(sequence.DataSetText);
                            this.numericUpDownMinimumSequenceValue.Maximum = int.Parse(sequence.DataSetText);
                        }
                        else
                        {
                            this.numericUpDownMaximumSequenceValue.Minimum = sequence.MinimumSequenceValue;
                            this.numericUpDownMinimumSequenceValue.Maximum = sequence.MaximumSequenceValue;
                        }
                    }
                }
            }

            else if (sender == this.numericUpDownMaximumSequenceValue)
            {
                LayoutItemSequence sequence = obj as LayoutItemSequence;
                if (sequence != null)
                {
                    oldValue = sequence.MaximumSequenceValue;
                    // A new maximum is accepted only if it is not below the stored minimum.
                    // Otherwise the maximum is set equal to the minimum: with a minimum of 5,
                    // entering 3 stores 5.
                    if (sequence.MinimumSequenceValue <= (int)newValue)
                    {
                        sequence.MaximumSequenceValue = (int)newValue;
                        if (!sequence.DataSetText.Equals(""))
                        {
                            this.numericUpDownMinimumSequenceValue.Maximum = int.Parse(sequence.DataSetText);
                        }
                        else
                        {
                            // Keeps the upper limit of the minimum box at the accepted maximum.
                            this.numericUpDownMinimumSequenceValue.Maximum = (int)newValue;
                        }
                    }
                    else
                    {
                        sequence.MaximumSequenceValue = sequence.MinimumSequenceValue;
                    }
                }
            }

            else if (sender == this.numericUpDownMinimumSequenceValue)
            {
                LayoutItemSequence sequence = obj as LayoutItemSequence;
                if (sequence != null)
                {
                    oldValue = sequence.MinimumSequenceValue;
                    // Mirrors the maximum branch. A minimum above the stored maximum is replaced
                    // by the maximum, and an accepted minimum becomes the lower limit of the
                    // maximum box unless DataSetText fixes it.
                    if (sequence.MaximumSequenceValue >= (int)newValue)
                    {
                        sequence.MinimumSequenceValue = (int)newValue;
                        if (!sequence.DataSetText.Equals(""))
                        {
                            this.numericUpDownMaximumSequenceValue.Minimum = int.Parse(sequence.DataSetText);
                        }
                        else
                        {
                            this.numericUpDownMaximumSequenceValue.Minimum = (int)newValue;
                        }
                    }
                    else
                    {
                        sequence.MinimumSequenceValue = sequence.MaximumSequenceValue;
                    }
                }
            }

            else if (sender == this.nupFontPitch || sender == this.numericUpDownFontPitchDateTime)
            {
                // Two boxes share the character pitch. For objects that are not fields the value
                // goes to OnSetFontPitch, and oldValue stays 0.
                LayoutItemField field = obj as LayoutItemField;
                if (field != null)
                {
                    oldValue = field.CharPitchPt;
                    field.CharPitchPt = newValue;
                }
                else
                {
                    OnSetFontPitch(newValue);
                }
            }

            else if (sender == this.numericUpDownBarHeight)
            {
                LayoutItemBarcode barcode = obj as LayoutItemBarcode;
                if (barcode != null)
                {
                    oldValue = barcode.BarHeight;
                    barcode.BarHeight = newValue;
                }
            }

            else if (sender == this.nupBarWidth)
            {
                LayoutItemBarcode barcode = obj as LayoutItemBarcode;
                if (barcode != null)
                {
                    oldValue = barcode.BarWidth;
                    try
                    {
                        // The bar width setter may throw WarningException. The warning is shown
                        // here and not rethrown, so the caller sees success and oldValue has
                        // already been recorded.
                        barcode.BarWidthWithWarningException = (int)newValue;
                    }
                    catch (WarningException exc)
                    {
                        this.mNumericUpDownMessage.Show(exc.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }

            else if (sender == this.nupCelSize)
            {
                LayoutItemBarcode barcode = obj as LayoutItemBarcode;
                if (barcode != null)
                {
                    oldValue = barcode.QR_CellSize;
                    barcode.QR_CellSize = (int)newValue;
                }
            }

            else if (sender == this.numericUpDownSizeHeight || sender == this.numericUpDownGraphicSizeHeight)
            {
                // Two boxes each share the generic item height and width.
                LayoutItem item = obj as LayoutItem;
                if (item != null)
                {
                    oldValue = item.Height;
                    item.Height = newValue;
                }
            }

            else if (sender == this.numericUpDownSizeWidth || sender == this.numericUpDownGraphicSizeWidth)
            {
                LayoutItem item = obj as LayoutItem;
                if (item != null)
                {
                    oldValue = item.Width;
                    item.Width = newValue;
                }
            }

            else if (sender == this.numericUpDownGraphicSizeHeightPercent)
            {
                LayoutItemGraphic graphic = obj as LayoutItemGraphic;
                if (graphic != null)
                {
                    // Zoom is stored as a double, so it is converted to and from decimal at each
                    // end.
                    oldValue = (decimal)graphic.VerticalZoom;
                    graphic.VerticalZoom = (double)newValue;
                }
            }

            else if (sender == this.numericUpDownGraphicSizeWidthPercent)
            {
                LayoutItemGraphic graphic = obj as LayoutItemGraphic;
                if (graphic != null)
                {
                    oldValue = (decimal)graphic.HorizontalZoom;
                    graphic.HorizontalZoom = (double)newValue;
                }
            }

            else if (sender == this.numericUpDownLineLength)
            {
                LayoutItemLine line = obj as LayoutItemLine;
                if (line != null)
                {
                    oldValue = line.LineLength;
                    line.LineLength = newValue;
                }
            }

            else if (sender == this.numericUpDownLineWidth)
            {
                LayoutItemLine line = obj as LayoutItemLine;
                if (line != null)
                {
                    oldValue = line.LineWidth;
                    line.LineWidth = newValue;
                }
            }

            else if (sender == this.numericUpDownFrameCornerRadius)
            {
                LayoutItemFrame frame = obj as LayoutItemFrame;
                if (frame != null)
                {
                    oldValue = frame.CornerRadius;
                    frame.CornerRadius = newValue;
                }
            }

            else if (sender == this.numericUpDownFrameWidth)
            {
                LayoutItemFrame frame = obj as LayoutItemFrame;
                if (frame != null)
                {
                    oldValue = frame.LineWidth;
                    frame.LineWidth = newValue;
                }
            }

            else if (sender == this.numericUpDownTableSizeHeight)
            {
                LayoutItemTable table = obj as LayoutItemTable;
                if (table != null)
                {
                    oldValue = table.TableHeight;
                    table.TableHeight = newValue;
                }
            }

            else if (sender == this.numericUpDownTableSizeWidth)
            {
                LayoutItemTable table = obj as LayoutItemTable;
                if (table != null)
                {
                    oldValue = table.TableWidth;
                    table.TableWidth = newValue;
                }
            }

            else if (sender == this.numericUpDownTableCornerRadius)
            {
                LayoutItemTable table = obj as LayoutItemTable;
                if (table != null)
                {
                    oldValue = table.CornerRadius;
                    table.CornerRadius = newValue;
                }
            }

            else if (sender == this.numericUpDownRowCount)
            {
                LayoutItemTable table = obj as LayoutItemTable;
                if (table != null)
                {
                    oldValue = table.RowCount;
                    table.RowCount = (int)newValue;
                }
            }

            else if (sender == this.numericUpDownColumnCount)
            {
                LayoutItemTable table = obj as LayoutItemTable;
                if (table != null)
                {
                    oldValue = table.ColCount;
                    table.ColCount = (int)newValue;
                }
            }

            else if (sender == this.numericUpDownTableHorizontalLinePosition)
            {
                LayoutItemTable table = obj as LayoutItemTable;
                if (table != null)
                {
                    // Only the line selected in the combo box is moved. Its text is 1-based, so
                    // the index is the text minus 1: "2" gives index 1. An empty or blank
                    // selection writes nothing, and the text is parsed with the invariant culture.
                    if (!string.IsNullOrEmpty(this.comboBoxTableHorizontalLineSelection.Text.Trim()))
                    {
                        int index = int.Parse(this.comboBoxTableHorizontalLineSelection.Text, System.Globalization.CultureInfo.InvariantCulture) - 1;
                        oldValue = table.GetHorizontalLinePosition(index);
                        table.SetHorizontalLinePosition(index, newValue);
                    }
                }
            }

            else if (sender == this.numericUpDownTableVerticalLinePosition)
            {
                LayoutItemTable table = obj as LayoutItemTable;
                if (table != null)
                {
                    if (!string.IsNullOrEmpty(this.comboBoxTableVerticalLineSelection.Text.Trim()))
                    {
                        int index = int.Parse(this.comboBoxTableVerticalLineSelection.Text, System.Globalization.CultureInfo.InvariantCulture) - 1;
                        oldValue = table.GetVerticalLinePosition(index);
                        table.SetVerticalLinePosition(index, newValue);
                    }
                }
            }

            else if (sender == this.numericUpDownTableHorizontalLineWidth)
            {
                LayoutItemTable table = obj as LayoutItemTable;
                if (table != null)
                {
                    oldValue = table.HorizontalLineWidth;
                    table.HorizontalLineWidth = newValue;
                }
            }

            else if (sender == this.numericUpDownTableVerticalLineWidth)
            {
                LayoutItemTable table = obj as LayoutItemTable;
                if (table != null)
                {
                    oldValue = table.VerticalLineWidth;
                    table.VerticalLineWidth = newValue;
                }
            }

            else if (sender == this.numericUpDownTableFrameLineWidth)
            {
                LayoutItemTable table = obj as LayoutItemTable;
                if (table != null)
                {
                    oldValue = table.FrameLineWidth;
                    table.FrameLineWidth = newValue;
                }
            }

            else if (sender == this.numericUpDownAdditionalValue || sender == this.numericUpDownAdditionalValueAddValueReference)
            {
                // Two boxes share the date/time AddValue, which is truncated to an int.
                LayoutItemDateTime dateTime = obj as LayoutItemDateTime;
                if (dateTime != null)
                {
                    oldValue = dateTime.AddValue;
                    dateTime.AddValue = (int)newValue;
                }
            }

            else if (sender == this.numericUpDown1)
            {
                //DialogTextBoxの印刷枚数
                ProjectLayout layout = obj as ProjectLayout;
                // The print quantity is kept as text in the layout's ItemPrintQuantity field. The
                // previous value is parsed from that text, and text that is not numeric leaves
                // oldValue at 0.
                LayoutItemField field = layout.GetLayout().ItemPrintQuantity;
                int cur;
                if (int.TryParse(field.Text, out cur))
                {
                    oldValue = cur;
                }

                // An empty box clears the field's text. Value is reset to 0 and Text is then
                // cleared again, so the box still shows blank. Otherwise the numeric value is
                // stored as its string.
                if (this.numericUpDown1.Text == "")
                {
                    this.numericUpDown1.Value = 0;
                    this.numericUpDown1.Text = "";
                    field.Text = "";
                }
                else
                {
                    field.Text = this.numericUpDown1.Value.ToString();
                }
            }

            // The notification depends only on oldValue differing from newValue. When no branch
            // recorded a previous value, oldValue is 0, so any nonzero entry still raises it. A
            // change to the item number also triggers the project window update.
            if (oldValue != newValue)
            {
                OnPropertyValueChanged();
                if (sender == this.numericUpDownItemNo)
                {
                    OnProjecWindowUpdateForPropertyValueChanged();
                }
            }
        }
    }
}
