/*
 * Lets the user edit a barcode layout item's font name, font height and width, character and line
 * pitch, and its position relative to an underlying text item. LoadProperty copies the model into
 * the controls while mDataLoading is set, so handlers ignore events raised by that filling. Each
 * committed edit is then written straight to CurrentObject, and OnPropertyValueChanged runs only
 * when the stored value differs. The height and width controls use either Pt or PtTimes
 * properties, chosen by ToolType and the main frame's UsePt flag. Failed writes show a message,
 * and Escape or unexpected state reloads the controls from the model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Help;
using DalleTro.PrinterInfos;
using SylaRio.Language;

namespace SylaRio.PropertyDataDialog
{
    public partial class frmBarcodeShowDetail : DetailForm
    {
        /// <summary>
        /// True only while LoadProperty is writing model values into the controls. Every change
        /// handler returns at once while it is set, so combos and NumericUpDowns that are being
        /// filled programmatically are neither written back nor reported as user edits.
        /// </summary>
        private bool mDataLoading;
        /// <summary>
        /// Reports errors raised in NumericUpDown_ValueChanged. It is given the control and the
        /// value the model held before the write, in place of the MessageBox that the other
        /// handlers use.
        /// </summary>
        NumericUpDownMessage mNumericUpDownMessage;
        /// <summary>
        /// The application's MdiMainFrame, found among the open forms in the constructor. It may
        /// stay null; each unit switch below then treats ELabeDesigner as if UsePt were false and
        /// uses the PtTimes properties.
        /// </summary>
        MdiMainFrame mMainFrame;

        /// <summary>
        /// Builds the controls, keeps the designer size as the minimum size, locates the main frame
        /// and only then loads the values. LoadProperty has to come last because it reads
        /// mMainFrame to choose the Pt or PtTimes properties.
        /// </summary>
        public frmBarcodeShowDetail(LayoutItemBarcode barcode, INotifyPropertyValueChanged notify)
            : base(barcode, notify)
        {
            // InitializeComponent wires every handler listed in the designer part, so the handlers
            // can fire from this point on.
            this.InitializeComponent();

            this.mDataLoading = false;
            this.mNumericUpDownMessage = new NumericUpDownMessage();

            //初期サイズがそのまま最小サイズ
            this.MinimumSize = this.Size;

            // Scans Application.OpenForms and keeps the first MdiMainFrame; the break stops the
            // scan at the first match.
            foreach (Form form in Application.OpenForms)
            {
                if (form is MdiMainFrame)
                {
                    this.mMainFrame = (MdiMainFrame)form;
                    break;
                }
            }

            this.LoadProperty();
        }

        /// <summary>
        /// Writes the chosen font name to FontNameForBarcodeGui. The combo is a DropDownList, so
        /// only list entries reach this handler, and they arrive as strings.
        /// </summary>
        private void cmbFontName_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Set only when the write throws, so that the controls are reloaded from the model
            // after the user closes the message.
            bool loadData = false;
            try
            {
                if (this.mDataLoading)
                {
                    return;
                }

                LayoutItemBarcode barcode = this.CurrentObject as LayoutItemBarcode;
                string name = this.cmbFontName.SelectedItem as string;

                //普通は起こり得ない
                if ((barcode == null) || (name == null))
                {
                    this.LoadProperty();
                    this.cmbFontName.Select();
                    return;
                }

                //代入
                string fontNameBfore = barcode.FontNameForBarcodeGui;
                // The change check reads the property back after the assignment instead of
                // comparing against name. Choosing the entry that is already stored therefore
                // raises no notification.
                barcode.FontNameForBarcodeGui = name;

                //文字名が変更された場合
                if (barcode.FontNameForBarcodeGui != fontNameBfore)
                {
                    this.OnPropertyValueChanged();
                }
            }
            catch (Exception ex)
            {
                loadData = true;
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            // The reload runs outside the first try, so a failure in LoadProperty itself gets its
            // own message, shown with the Hand icon.
            if (loadData)
            {
                try
                {
                    this.LoadProperty();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// Shared KeyDown handler for the editable height and width combos.
        /// </summary>
        private void ComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                Keys value = e.KeyData;
                switch (value)
                {
                    case Keys.Enter:
                        //ComboBoxのプロパティがStyle.DropDownの場合は、
                        //ComboBoxのValidatingイベントハンドラ呼ばれないので、この分岐が必要
                        if (sender == this.cmbHeight)
                        {
                            // Calls the validating handler directly so that Enter commits typed
                            // text without focus leaving the combo. The new CancelEventArgs is
                            // thrown away, so a Cancel set inside has no effect beyond the message
                            // already shown.
                            this.cmbHeight_Validating(sender, new System.ComponentModel.CancelEventArgs()); //Enter規定値判定ルーチンを抜ける
                        }
                        else if (sender == this.cmbWidth)
                        {
                            this.cmbWidth_Validating(sender, new System.ComponentModel.CancelEventArgs()); //Enter規定値判定ルーチンを抜ける
                        }
                        break;
                    case Keys.Escape:
                        // Escape discards uncommitted text by reloading every control from the
                        // model, then returns focus to the combo that had it.
                        this.LoadProperty();
                        ((ComboBox)sender).Select();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Commits a height picked from the list, where the items are boxed decimals. If the item
        /// is not a decimal, or CurrentObject is not a LayoutItemField, the controls are reloaded
        /// and nothing is written.
        /// </summary>
        private void cmbHeight_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                if (this.mDataLoading)
                {
                    return;
                }

                LayoutItemField field = this.CurrentObject as LayoutItemField;
                object value = cmbHeight.SelectedItem;

                //普通は起こり得ない
                if ((field == null) || !(value is decimal))
                {
                    this.LoadProperty();
                    return;
                }

                //代入
                decimal h1, h2;
                // Unit rule: FITool and BarlabeTempoTool use FontHeightPtTimes. ELabeDesigner uses
                // FontHeightPt only when the main frame exists and UsePt is set. Any other tool
                // type uses FontHeightPt. This must match the property LoadProperty used to fill
                // the list, or the value would be written in the wrong unit.
                switch (Properties.Settings.Default.ToolType)
                {
                    case Properties.ToolTypes.FITool:
                    case Properties.ToolTypes.BarlabeTempoTool:
                        // h1 and h2 are read around the assignment, so the check below compares
                        // stored values rather than the requested one.
                        h1 = field.FontHeightPtTimes;
                        field.FontHeightPtTimes = (decimal)value;
                        h2 = field.FontHeightPtTimes;
                        break;
                    case Properties.ToolTypes.ELabeDesigner:
                        if ((this.mMainFrame != null) && this.mMainFrame.UsePt)
                        {
                            h1 = field.FontHeightPt;
                            field.FontHeightPt = (decimal)value;
                            h2 = field.FontHeightPt;
                        }
                        else
                        {
                            h1 = field.FontHeightPtTimes;
                            field.FontHeightPtTimes = (decimal)value;
                            h2 = field.FontHeightPtTimes;
                        }
                        break;
                    default:
                        h1 = field.FontHeightPt;
                        field.FontHeightPt = (decimal)value;
                        h2 = field.FontHeightPt;
                        break;
                }

                //フォントの高さが変更された場合
                if (h2 != h1)
                {
                    this.OnPropertyValueChanged();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Commits text typed into the height combo when focus leaves it, or when ComboBox_KeyDown
        /// calls it on Enter.
        /// </summary>
        private void cmbHeight_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (this.mDataLoading)
                {
                    return;
                }

                // A hidden or DropDownList combo cannot hold typed text, so such changes are left
                // to cmbHeight_SelectionChangeCommitted.
                if (!this.cmbHeight.Visible)
                {
                    return;
                }
                if (this.cmbHeight.DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    return;
                }

                LayoutItemField field = this.CurrentObject as LayoutItemField;
                object value;
                try
                {
                    // Parsed with the invariant culture, whose decimal separator is '.'. Text such
                    // as "abc" throws and becomes null, which leads to a reload that puts the
                    // stored height back.
                    value = decimal.Parse(this.cmbHeight.Text, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch
                {
                    value = null;
                }

                if ((field == null) || !(value is decimal))
                {
                    this.LoadProperty();
                }
                else
                {
                    // This inner try separates a rejection by the setter from other failures. Only
                    // a rejection cancels validation and offers to restore the old text.
                    try
                    {
                        decimal h1, h2;
                        switch (Properties.Settings.Default.ToolType)
                        {
                            case Properties.ToolTypes.FITool:
                            case Properties.ToolTypes.BarlabeTempoTool:
                                h1 = field.FontHeightPtTimes;
                                field.FontHeightPtTimes = (decimal)value;
                                h2 = field.FontHeightPtTimes;
                                break;
                            case Properties.ToolTypes.ELabeDesigner:
                                if ((this.mMainFrame != null) && this.mMainFrame.UsePt)
                                {
                                    h1 = field.FontHeightPt;
                                    field.FontHeightPt = (decimal)value;
                                    h2 = field.FontHeightPt;
                                }
                                else
                                {
                                    h1 = field.FontHeightPtTimes;
                                    field.FontHeightPtTimes = (decimal)value;
                                    h2 = field.FontHeightPtTimes;
                                }
                                break;
                            default:
                                h1 = field.FontHeightPt;
                                field.FontHeightPt = (decimal)value;
                                h2 = field.FontHeightPt;
                                break;
                        }

                        //フォントの高さが変更された場合
                        if (h2 != h1)
                        {
                            this.OnPropertyValueChanged();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Cancel keeps focus in the combo. Answering OK leaves the rejected text
                        // for correction, while Cancel rewrites the text from the model property
                        // picked by the same unit rule, formatted invariantly. SelectAll then
                        // highlights the text in both cases.
                        e.Cancel = true;
                        DialogResult answer = MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                        if (answer == DialogResult.Cancel)
                        {
                            switch (Properties.Settings.Default.ToolType)
                            {
                                case Properties.ToolTypes.FITool:
                                case Properties.ToolTypes.BarlabeTempoTool:
                                    this.cmbHeight.Text = field.FontHeightPtTimes.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                    break;
                                case Properties.ToolTypes.ELabeDesigner:
                                    if ((this.mMainFrame != null) && this.mMainFrame.UsePt)
                                    {
                                        this.cmbHeight.Text = field.FontHeightPt.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    else
                                    {
                                        this.cmbHeight.Text = field.FontHeightPtTimes.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    break;
                                default:
                                    this.cmbHeight.Text = field.FontHeightPt.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                    break;
                            }
                        }
                        this.cmbHeight.SelectAll();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Commits a width picked from the list. The list entries are strings, so they are
        /// converted to decimal by the TypeConverter of the width property that the unit rule
        /// selects, found through TypeDescriptorUtility.
        /// </summary>
        private void cmbWidth_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                if (this.mDataLoading)
                {
                    return;
                }

                LayoutItemField field = this.CurrentObject as LayoutItemField;
                string text = this.cmbWidth.SelectedItem as string;

                PropertyDescriptor pd;
                switch (Properties.Settings.Default.ToolType)
                {
                    case Properties.ToolTypes.FITool:
                    case Properties.ToolTypes.BarlabeTempoTool:
                        pd = TypeDescriptorUtility.GetProperty(field, "FontWidthPtTimes", false);
                        break;
                    case Properties.ToolTypes.ELabeDesigner:
                        if ((this.mMainFrame != null) && this.mMainFrame.UsePt)
                        {
                            pd = TypeDescriptorUtility.GetProperty(field, "FontWidthPt", false);
                        }
                        else
                        {
                            pd = TypeDescriptorUtility.GetProperty(field, "FontWidthPtTimes", false);
                        }
                        break;
                    default:
                        pd = TypeDescriptorUtility.GetProperty(field, "FontWidthPt", false);
                        break;
                }

                TypeConverter tc;
                // pd is null when the property lookup finds nothing. tc then stays null, and the
                // check below reloads the controls instead of converting.
                if (pd == null)
                {
                    tc = null;
                }
                else
                {
                    tc = pd.Converter;
                }

                //普通は起こり得ない
                if ((field == null) || (text == null) || (tc == null))
                {
                    this.LoadProperty();
                    return;
                }

                //値を計算
                TypeDescriptorContext context = new TypeDescriptorContext(this.Site, field, pd);
                // ConvertFrom gets a context naming the field and the property, plus
                // CurrentUICulture, so the list text is read as displayed. A result that is not a
                // boxed decimal makes the cast throw, and the catch below shows the message.
                decimal value = (decimal)tc.ConvertFrom(context, System.Globalization.CultureInfo.CurrentUICulture, text);

                //代入
                decimal w1, w2;
                // Same unit rule as the property lookup above. w1 and w2 are read from the
                // property actually written, so only a real change in the stored width is
                // reported.
                switch (Properties.Settings.Default.ToolType)
                {
                    case Properties.ToolTypes.FITool:
                    case Properties.ToolTypes.BarlabeTempoTool:
                        w1 = field.FontWidthPtTimes;
                        field.FontWidthPtTimes = value;
                        w2 = field.FontWidthPtTimes;
                        break;
                    case Properties.ToolTypes.ELabeDesigner:
                        if ((this.mMainFrame != null) && this.mMainFrame.UsePt)
                        {
                            w1 = field.FontWidthPt;
                            field.FontWidthPt = value;
                            w2 = field.FontWidthPt;
                        }
                        else
                        {
                            w1 = field.FontWidthPtTimes;
                            field.FontWidthPtTimes = value;
                            w2 = field.FontWidthPtTimes;
                        }
                        break;
                    default:
                        w1 = field.FontWidthPt;
                        field.FontWidthPt = value;
                        w2 = field.FontWidthPt;
                        break;
                }

                //フォントの幅が変更された場合
                if (w2 != w1)
                {
                    this.OnPropertyValueChanged();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Commits typed width text when focus leaves the combo or on Enter. It uses the same
        /// converter as the list path but catches a conversion failure separately.
        /// </summary>
        private void cmbWidth_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (this.mDataLoading)
                {
                    return;
                }

                if (!this.cmbWidth.Visible)
                {
                    return;
                }
                if (this.cmbWidth.DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    return;
                }

                LayoutItemField field = this.CurrentObject as LayoutItemField;

                PropertyDescriptor pd;
                switch (Properties.Settings.Default.ToolType)
                {
                    case Properties.ToolTypes.FITool:
                    case Properties.ToolTypes.BarlabeTempoTool:
                        pd = TypeDescriptorUtility.GetProperty(field, "FontWidthPtTimes", false);
                        break;
                    case Properties.ToolTypes.ELabeDesigner:
                        if ((this.mMainFrame != null) && this.mMainFrame.UsePt)
                        {
                            pd = TypeDescriptorUtility.GetProperty(field, "FontWidthPt", false);
                        }
                        else
                        {
                            pd = TypeDescriptorUtility.GetProperty(field, "FontWidthPtTimes", false);
                        }
                        break;
                    default:
                        pd = TypeDescriptorUtility.GetProperty(field, "FontWidthPt", false);
                        break;
                }

                TypeConverter tc;
                if (pd == null)
                {
                    tc = null;
                }
                else
                {
                    tc = pd.Converter;
                }

                if ((field == null) || (tc == null))
                {
                    this.LoadProperty();
                }
                else
                {
                    //decimalでの値を計算
                    TypeDescriptorContext context = new TypeDescriptorContext(this.Site, field, pd);

                    object value;
                    try
                    {
                        // A conversion failure, or a result that is not a decimal, becomes null
                        // and falls through to the reload in the else branch below.
                        value = (decimal)tc.ConvertFrom(context, System.Globalization.CultureInfo.CurrentUICulture, this.cmbWidth.Text);
                    }
                    catch
                    {
                        value = null;
                    }

                    //decimalでの値が取得可能な場合
                    if (value is decimal)
                    {
                        try
                        {
                            decimal w1, w2;
                            switch (Properties.Settings.Default.ToolType)
                            {
                                case Properties.ToolTypes.FITool:
                                case Properties.ToolTypes.BarlabeTempoTool:
                                    w1 = field.FontWidthPtTimes;
                                    field.FontWidthPtTimes = (decimal)value;
                                    w2 = field.FontWidthPtTimes;
                                    break;
                                case Properties.ToolTypes.ELabeDesigner:
                                    if ((this.mMainFrame != null) && this.mMainFrame.UsePt)
                                    {
                                        w1 = field.FontWidthPt;
                                        field.FontWidthPt = (decimal)value;
                                        w2 = field.FontWidthPt;
                                    }
                                    else
                                    {
                                        w1 = field.FontWidthPtTimes;
                                        field.FontWidthPtTimes = (decimal)value;
                                        w2 = field.FontWidthPtTimes;
                                    }
                                    break;
                                default:
                                    w1 = field.FontWidthPt;
                                    field.FontWidthPt = (decimal)value;
                                    w2 = field.FontWidthPt;
                                    break;
                            }

                            //フォントの幅が変更された場合
                            if (w2 != w1)
                            {
                                this.OnPropertyValueChanged();
                            }
                            //0の場合は、強制更新
                            else if ((decimal)value == 0)
                            {
                                // Entering 0 when the stored width is already 0 reports no change.
                                // The width combo is still rebuilt from the model, so the typed
                                // text is replaced.
                                this.LoadProperty();
                            }
                        }
                        catch (Exception ex)
                        {
                            // Same cancel and restore dialog as for the height. Here the restored
                            // text is produced by the property's converter with the invariant
                            // culture, not by decimal.ToString.
                            e.Cancel = true;
                            DialogResult answer = MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                            if (answer == DialogResult.Cancel)
                            {
                                switch (Properties.Settings.Default.ToolType)
                                {
                                    case Properties.ToolTypes.FITool:
                                    case Properties.ToolTypes.BarlabeTempoTool:
                                        this.cmbWidth.Text = (string)tc.ConvertTo(context, System.Globalization.CultureInfo.InvariantCulture, field.FontWidthPtTimes, typeof(string));
                                        break;
                                    case Properties.ToolTypes.ELabeDesigner:
                                        if ((this.mMainFrame != null) && this.mMainFrame.UsePt)
                                        {
                                            this.cmbWidth.Text = (string)tc.ConvertTo(context, System.Globalization.CultureInfo.InvariantCulture, field.FontWidthPt, typeof(string));
                                        }
                                        else
                                        {
                                            this.cmbWidth.Text = (string)tc.ConvertTo(context, System.Globalization.CultureInfo.InvariantCulture, field.FontWidthPtTimes, typeof(string));
                                        }
                                        break;
                                    default:
                                        this.cmbWidth.Text = (string)tc.ConvertTo(context, System.Globalization.CultureInfo.InvariantCulture, field.FontWidthPt, typeof(string));
                                        break;
                                }
                            }
                            this.cmbWidth.SelectAll();
                        }
                    }
                    //decimalでの値が取得可能ではない場合
                    else
                    {
                        // Text that does not convert to a width is dropped; the reload shows the
                        // stored width again.
                        this.LoadProperty();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Stores the underlying object by name: either the display text of the chosen entry, or
        /// null for the leading entry.
        /// </summary>
        private void comboBoxUnderlyingObject_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                if (this.mDataLoading)
                {
                    return;
                }

                LayoutItemBarcode barcode = this.CurrentObject as LayoutItemBarcode;
                DataComboBoxObject.cmbUnderlyingItem item = this.comboBoxUnderlyingObject.SelectedItem as DataComboBoxObject.cmbUnderlyingItem;
                string value;
                // A null ItemValue marks the "no underlying object" entry that createComboboxList
                // always puts first.
                if (item.ItemValue != null)
                {
                    value = item.ItemDisp;
                }
                else
                {
                    value = null;
                }

                //普通は起こり得ない
                if (barcode == null)
                {
                    // The barcode check comes after the selected item has already been read.
                    this.LoadProperty();
                    return;
                }

                //代入
                string name1 = barcode.UnderlyingObject;
                // The new name is compared with the value read back, so reselecting the current
                // entry raises no notification.
                barcode.UnderlyingObject = value;

                //下敷きが変更された場合
                if (barcode.UnderlyingObject != name1)
                {
                    this.OnPropertyValueChanged();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Highlights the whole text when a NumericUpDown gets focus, so typing replaces the value
        /// instead of being inserted into it.
        /// </summary>
        private void NumericUpDown_Enter(object sender, EventArgs e)
        {
            try
            {
                NumericUpDown upDown = sender as NumericUpDown;
                if (upDown != null)
                {
                    upDown.Select(0, upDown.Text.Length);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void NumericUpDown_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                Keys value = e.KeyData;
                switch (value)
                {
                    case Keys.Escape:
                        // Escape reloads all controls from the model, dropping uncommitted edits,
                        // then puts focus back on the sender.
                        this.LoadProperty();
                        ((NumericUpDown)sender).Select();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Applies each value change of the pitch, line pitch and relative value spinners as it
        /// happens, including changes made with the arrow buttons.
        /// </summary>
        private void NumericUpDown_ValueChanged(object sender, System.EventArgs e)
        {
            if (this.mDataLoading)
            {
                return;
            }

            NumericUpDown upDown = sender as NumericUpDown;
            if (upDown == null)
            {
                return;
            }
            // Hidden spinners are skipped, so changes raised while they are not shown are never
            // written to the model.
            if (!upDown.Visible)
            {
                return;
            }

            // Stays 0 only when ValidateNumericUpDown throws before reading the model. Otherwise
            // it holds the stored value from before the write, because an out argument writes
            // straight into this variable.
            decimal oldValue = 0;
            try
            {
                //メッセージ抑制
                MessageUtility.Enabled = false;
                //値が変更されたとき
                this.ValidateNumericUpDown(upDown, out oldValue);
            }
            catch (Exception ex)
            {
                // The message gets the control and its previous value. MessageUtility is switched
                // back on in finally, even when the write throws.
                this.mNumericUpDownMessage.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxIcon.Exclamation, upDown, oldValue);
            }
            finally
            {
                //メッセージ抑制の解除
                MessageUtility.Enabled = true;
            }
        }

        /// <summary>
        /// On leaving a spinner, writes its current value again, so that a rejection can cancel the
        /// focus change.
        /// </summary>
        private void NumericUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.mDataLoading)
            {
                return;
            }
            if (!(sender is NumericUpDown))
            {
                return;
            }

            NumericUpDown upDown = (NumericUpDown)sender;
            if (!upDown.Visible)
            {
                return;
            }

            decimal oldValue = 0;
            try
            {
                this.ValidateNumericUpDown(upDown, out oldValue);
            }
            catch (Exception ex)
            {
                // For example, the spinner is at 2.0 and CharPitchPt is 2.0, and the user types
                // 50, which the setter rejects. oldValue is then 2.0. Cancel sets the spinner back
                // to 2.0, which raises ValueChanged and writes 2.0 without a change report. OK
                // leaves 50 for correction.
                e.Cancel = true;
                DialogResult answer = MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                if (answer == DialogResult.Cancel)
                {
                    upDown.Value = oldValue;
                }
                upDown.Select();
            }
        }

        /// <summary>
        /// Writes the sender's Value to the barcode property that sender edits, chosen by comparing
        /// the control reference. oldValue returns the property's previous value to both callers.
        /// </summary>
        private void ValidateNumericUpDown(NumericUpDown sender, out decimal oldValue)
        {
            oldValue = 0;

            // When CurrentObject is not a LayoutItemBarcode, nothing is written and oldValue stays
            // 0.
            LayoutItemBarcode barcode = this.CurrentObject as LayoutItemBarcode;
            if (barcode == null)
            {
                return;
            }

            decimal value = sender.Value;
            if (sender == nupPitch)
            {
                // oldValue is read before the setter runs, so callers still get the prior value
                // when the setter throws.
                oldValue = barcode.CharPitchPt;
                barcode.CharPitchPt = value;
            }
            else if (sender == nupLinePitch)
            {
                oldValue = barcode.LineFeedPitchPt;
                barcode.LineFeedPitchPt = value;
            }
            else if (sender == numericUpDownRelativeValue)
            {
                oldValue = barcode.RelativeValue;
                barcode.RelativeValue = value;
            }

            //値が変更された場合
            if (oldValue != value)
            {
                // Unlike the combo handlers, this compares against the requested value, not
                // against a value read back after the assignment.
                this.OnPropertyValueChanged();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                // A failure while closing is reported with the Hand icon.
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Copies the current model into every control. mDataLoading is set first and cleared in
        /// finally, so handlers fired by the filling are ignored and an exception never leaves the
        /// flag set.
        /// </summary>
        public override void LoadProperty()
        {
            this.mDataLoading = true;
            try
            {
                LayoutItemBarcode barcode = this.CurrentObject as LayoutItemBarcode;
                if (barcode != null)
                {
                    // Builds the font name list from the barcode's FontNameForBarcodeGui property
                    // and selects the current name.
                    ComboBoxListHelper.CreateItemComboBoxProperty(this.cmbFontName, barcode, "FontNameForBarcodeGui", this.Site, barcode.FontNameForBarcodeGui, false);

                    // Enabled states follow the barcode's IsEnabled flags and are set before each
                    // list is rebuilt.
                    this.cmbHeight.Enabled = barcode.IsEnabledFontHeightPt;
                    // The height list follows the same unit rule as the handlers. The unit label
                    // is set only in the PtTimes branches, so in the Pt branches it keeps its
                    // previous text.
                    switch (Properties.Settings.Default.ToolType)
                    {
                        case Properties.ToolTypes.FITool:
                        case Properties.ToolTypes.BarlabeTempoTool:
                            ComboBoxListHelper.CreateItemComboBoxProperty(this.cmbHeight, barcode, "FontHeightPtTimes", this.Site, barcode.FontHeightPtTimes, false);
                            this.labelFontHeightUnit.Text = barcode.FontSizeUnitPtTimes;
                            break;
                        case Properties.ToolTypes.ELabeDesigner:
                            if ((this.mMainFrame != null) && this.mMainFrame.UsePt)
                            {
                                ComboBoxListHelper.CreateItemComboBoxProperty(this.cmbHeight, barcode, "FontHeightPt", this.Site, barcode.FontHeightPt, false);
                            }
                            else
                            {
                                ComboBoxListHelper.CreateItemComboBoxProperty(this.cmbHeight, barcode, "FontHeightPtTimes", this.Site, barcode.FontHeightPtTimes, false);
                                this.labelFontHeightUnit.Text = barcode.FontSizeUnitPtTimes;
                            }
                            break;
                        default:
                            ComboBoxListHelper.CreateItemComboBoxProperty(this.cmbHeight, barcode, "FontHeightPt", this.Site, barcode.FontHeightPt, false);
                            break;
                    }

                    this.cmbWidth.Enabled = barcode.IsEnabledFontWidthPt;
                    switch (Properties.Settings.Default.ToolType)
                    {
                        case Properties.ToolTypes.FITool:
                        case Properties.ToolTypes.BarlabeTempoTool:
                            // Width lists are built like height lists, except that true is passed
                            // as the last argument.
                            ComboBoxListHelper.CreateItemComboBoxProperty(this.cmbWidth, barcode, "FontWidthPtTimes", this.Site, barcode.FontWidthPtTimes, true);
                            this.labelFontWidthUnit.Text = barcode.FontSizeUnitPtTimes;
                            break;
                        case Properties.ToolTypes.ELabeDesigner:
                            if ((this.mMainFrame != null) && this.mMainFrame.UsePt)
                            {
                                ComboBoxListHelper.CreateItemComboBoxProperty(this.cmbWidth, barcode, "FontWidthPt", this.Site, barcode.FontWidthPt, true);
                            }
                            else
                            {
                                ComboBoxListHelper.CreateItemComboBoxProperty(this.cmbWidth, barcode, "FontWidthPtTimes", this.Site, barcode.FontWidthPtTimes, true);
                                this.labelFontWidthUnit.Text = barcode.FontSizeUnitPtTimes;
                            }
                            break;
                        default:
                            ComboBoxListHelper.CreateItemComboBoxProperty(this.cmbWidth, barcode, "FontWidthPt", this.Site, barcode.FontWidthPt, true);
                            break;
                    }

                    this.nupPitch.Enabled = barcode.IsEnabledCharPitch;
                    decimal pitch = barcode.CharPitchPt;
                    // The range is widened to include the stored value, because NumericUpDown
                    // throws when Value lies outside Minimum..Maximum. For example, CharPitchPtMin
                    // 1, CharPitchPtMax 10 and a stored pitch of 12 give a range of 1 to 12.
                    this.nupPitch.Minimum = Math.Min(barcode.CharPitchPtMin, pitch);
                    this.nupPitch.Maximum = Math.Max(barcode.CharPitchPtMax, pitch);
                    // Setting Value raises ValueChanged, which returns early because mDataLoading
                    // is set.
                    this.nupPitch.Value = pitch;

                    this.nupLinePitch.Enabled = barcode.IsEnabledLineFeedPitch;
                    decimal linePitch = barcode.LineFeedPitchPt;
                    // Same widening for the line pitch, so a stored value outside the barcode's
                    // limits still loads.
                    this.nupLinePitch.Minimum = Math.Min(barcode.LineFeedPitchPtMin, linePitch);
                    this.nupLinePitch.Maximum = Math.Max(barcode.LineFeedPitchPtMax, linePitch);
                    this.nupLinePitch.Value = linePitch;

                    bool bGroup = false;
                    // A barcode that belongs to any group gets no underlying object list. The loop
                    // keeps going after a match, but one match is enough to set the flag.
                    foreach (LayoutGroup group in barcode.LayoutFinder.Groups)
                    {
                        if (group.AllLayoutItems.Contains(barcode))
                        {
                            bGroup = true;
                        }
                    }

                    // The underlying object choice is offered only when variable labels are
                    // enabled and the barcode is not in a group.
                    bool visible = barcode.Settings.IsEnabledVariableLabel && !bGroup;
                    this.labelUnderlyingObject.Enabled = visible;
                    this.comboBoxUnderlyingObject.Enabled = visible;

                    LayoutItem foundItem = null;
                    if (!bGroup)
                    {
                        // The list is rebuilt before the selection. SelectedValue matches against
                        // each entry's ValueMember. A stored name that no longer resolves to an
                        // item falls back to index 0, the null entry.
                        this.createComboboxList(barcode, this.comboBoxUnderlyingObject);
                        foundItem = barcode.LayoutFinder.GetLayoutItem(barcode.UnderlyingObject);
                        if (foundItem != null)
                        {
                            this.comboBoxUnderlyingObject.SelectedValue = foundItem;
                        }
                        else
                        {
                            this.comboBoxUnderlyingObject.SelectedIndex = 0;
                        }
                    }

                    // The relative value can be edited only when an underlying object resolved.
                    // foundItem is set only for ungrouped barcodes, so a grouped barcode always
                    // has it disabled.
                    bool enable = (foundItem != null) ? visible : false;
                    // The limits come from the Y dot range, converted to mm like the offset. If
                    // the later Value falls outside this range, the NumericUpDown throws.
                    this.numericUpDownRelativeValue.Maximum = barcode.ConvertMeasureTypeFromDot(barcode.YDotMax, MeasureTypes.Mm);
                    this.numericUpDownRelativeValue.Minimum = barcode.ConvertMeasureTypeFromDot(barcode.YDotMin, MeasureTypes.Mm);
                    this.labelRelativeValue.Enabled = enable;
                    this.numericUpDownRelativeValue.Enabled = enable;
                    this.labelRelativeValueUnit.Enabled = enable;
                    // The stored offset, RelativeValueDot, is converted from dots to mm using the
                    // printer's basic info.
                    PrinterBasicInfo basic = barcode.ProjectFinder.PrinterInfo.BasicInfo;
                    float t = basic.DotToMm(barcode.RelativeValueDot);
                    if (enable)
                    {
                        if (visible)
                        {
                            // Rounded away from zero to three places, matching the control's
                            // DecimalPlaces; a converted 1.2345 becomes 1.235. When the control is
                            // disabled, Value is not touched.
                            this.numericUpDownRelativeValue.Value = Math.Round((decimal)t, 3, MidpointRounding.AwayFromZero);
                        }
                    }
                }
            }
            finally
            {
                this.mDataLoading = false;
            }
        }

        /// <summary>
        /// Fills the underlying object combo with a leading null entry, followed by the sorted
        /// names of text items that pass the filters below.
        /// </summary>
        private void createComboboxList(LayoutItemBarcode barcode, ComboBox comboBox)
        {
            List<DataComboBoxObject.cmbUnderlyingItem> defaultlist = new List<DataComboBoxObject.cmbUnderlyingItem>();
            List<DataComboBoxObject.cmbUnderlyingItem> list = new List<DataComboBoxObject.cmbUnderlyingItem>();

            // Kept in its own list so that it stays first after the other entries are sorted.
            defaultlist.Add(new DataComboBoxObject.cmbUnderlyingItem(null));

            foreach (LayoutItem item in barcode.LayoutFinder.UserItems)
            {
                // Only LayoutItemText items qualify, and the barcode itself is skipped.
                LayoutItemText text = item as LayoutItemText;
                if (text == null)
                {
                    continue;
                }
                if (barcode == item)
                {
                    continue;
                }

                DataComboBoxObject.cmbUnderlyingItem cmb = new DataComboBoxObject.cmbUnderlyingItem(item.Name, item);
                // Contains relies on cmbUnderlyingItem's own equality, so entries that it treats
                // as equal are added once.
                if (list.Contains(cmb))
                {
                    continue;
                }

                // The text item must be unrotated and horizontal, have AutoAdjust on and Reverse
                // off, and sit on the same label according to IsSameLabel.
                if ((item.Rotation != RotationTypes.Rotation0) || text.FontVertical)
                {
                    continue;
                }
                if (!text.AutoAdjust)
                {
                    continue;
                }
                if (text.Reverse)
                {
                    continue;
                }

                if (!barcode.IsSameLabel(text))
                {
                    continue;
                }

                list.Add(cmb);
            }

            if (list.Count > 0)
            {
                // Sorted with cmbUnderlyingItem.Compare, then appended after the null entry.
                list.Sort(DataComboBoxObject.cmbUnderlyingItem.Compare);
                defaultlist.AddRange(list);
            }

            // The list is bound as DataSource together with DisplayMember and ValueMember.
            // LoadProperty relies on ValueMember when it selects through SelectedValue.
            comboBox.DataSource = defaultlist;
            comboBox.DisplayMember = DataComboBoxObject.cmbUnderlyingItem.DisplayMember;
            comboBox.ValueMember = DataComboBoxObject.cmbUnderlyingItem.ValueMember;
        }

        /// <summary>
        /// Setting Cancel stops the form's built-in help cursor mode and opens the help topic
        /// directly instead.
        /// </summary>
        private void frmBarcodeShowDetail_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                e.Cancel = true;
                this.ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Setting Handled stops the F1 request from being passed on to parent controls.
        /// </summary>
        private void frmBarcodeShowDetail_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                hlpevent.Handled = true;
                this.ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Both help paths open the same topic, keyed by the form's name.
        /// </summary>
        private void ShowHelp()
        {
            HelpInfo.ShowHelp("frmBarcodeShowDetail");
        }
    }
}
