/*
 * Provides the dialog that edits the four bar and space widths of a barcode layout item through
 * NumericUpDown controls. LoadProperty copies the item's values, limits and enabled flags into the
 * controls. ValueChanged and Validating both call ValidateNumericUpDown, which writes the new
 * value back to the item, hands back the previous value and signals the base form when the value
 * differs. mDataLoading is set during LoadProperty so that the ValueChanged events fired while the
 * controls are being filled do not write back to the item. Escape reloads every control from the
 * item, and the help button or F1 opens the help topic for this form.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;


namespace SylaRio.PropertyDataDialog
{
    /// <summary>
    /// バーレート設定ダイアログクラス
    /// </summary>
    public partial class frmBarRateSetup : DetailForm
    {
        #region private member fields

        /// <summary>
        /// True only while LoadProperty runs; both change handlers return at once when it is set.
        /// </summary>
        private bool mDataLoading;
        private NumericUpDownMessage mNumericUpDownMessage;

        #endregion


        #region construcrors

        /// <summary>
        /// Create instance.
        /// </summary>
        /// <param name="barcode">A barcode.</param>
        /// <param name="notify">A INotifyPropertyValueChanged instance.</param>
        public frmBarRateSetup(DalleTro.Elements.LayoutItemBarcode barcode, INotifyPropertyValueChanged notify) : base(barcode, notify)
        {
            InitializeComponent();

            mDataLoading = false;
            mNumericUpDownMessage = new NumericUpDownMessage();
            // Stops the user from shrinking the dialog below its designed size.
            this.MinimumSize = this.Size;
            // Runs after InitializeComponent, so the controls exist before they are filled.
            this.LoadProperty();
        }

        #endregion


        #region event handler

        private void NumericUpDown_Enter(object sender, EventArgs e)
        {
            try
            {
                NumericUpDown nud = sender as NumericUpDown;
                if (nud != null)
                {
                    //TextBox内全文字列を選択状態にする
                    nud.Select(0, nud.Text.Length);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void nupCommon_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                Keys k = e.KeyData;
                if (k == Keys.Escape)
                {
                    // Escape reloads all four controls from the barcode item and then puts focus
                    // back on the control where the key was pressed.
                    this.LoadProperty();
                    ((NumericUpDown)sender).Select();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void NumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (this.mDataLoading)
            {
                return;
            }

            NumericUpDown nupSender = sender as NumericUpDown;
            if (nupSender == null)
            {
                return;
            }
            // Changes on controls that are not visible are ignored.
            if (!nupSender.Visible)
            {
                return;
            }

            decimal oldValue = 0;

            try
            {
                // データ更新中のメッセージは拒否する
                DalleTro.MessageUtility.Enabled = false;

                // バリデーションを実行
                ValidateNumericUpDown(nupSender, out oldValue);
            }
            catch (Exception ex)
            {
                // oldValue holds the item's previous value if the throw came from its setter,
                // because ValidateNumericUpDown reads the old value before it assigns the new one.
                mNumericUpDownMessage.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxIcon.Warning, nupSender, oldValue);
            }
            finally
            {
                DalleTro.MessageUtility.Enabled = true;
            }
        }

        private void nupCommon_Validating(object sender, CancelEventArgs e)
        {
            if (this.mDataLoading)
            {
                return;
            }

            if (!(sender is NumericUpDown))
            {
                return;
            }
            NumericUpDown nupSender = (NumericUpDown)sender;
            if (!nupSender.Visible)
            {
                return;
            }

            decimal oldValue = 0;

            try
            {
                // バリデーションを実行
                ValidateNumericUpDown(nupSender, out oldValue);
            }
            catch (Exception ex)
            {
                // Keeps focus on the control. Choosing Cancel puts the previous value back, while
                // OK leaves the rejected value in place for the user to edit.
                e.Cancel = true;

                DialogResult dlgRes = MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (dlgRes == DialogResult.Cancel)
                {
                    nupSender.Value = oldValue;
                }
                nupSender.Select();
            }
        }

        /// <summary>
        /// Validate a NumericUpDown.
        /// </summary>
        /// <param name="sender">A NumericUpDown object.</param>
        /// <exception cref="System.Exception">Thrown when value is invalid.</exception>
        private void ValidateNumericUpDown(NumericUpDown sender, out decimal oldValue)
        {
            // Stays 0 when there is no barcode item or the sender is not one of the four controls.
            oldValue = 0;

            DalleTro.Elements.LayoutItemBarcode bc = this.CurrentObject as DalleTro.Elements.LayoutItemBarcode;
            if (bc == null)
            {
                return;
            }

            decimal newValue = sender.Value;

            if (sender == this.nupNarrowSpaceWidth)
            {
                oldValue = bc.NarrowSpace;
                // The cast to int drops any fractional part, e.g. 3.7 is stored as 3.
                bc.NarrowSpace = (int)newValue;
            }
            else if (sender == this.nupWideSpaceWidth)
            {
                oldValue = bc.WideSpace;
                bc.WideSpace = (int)newValue;
            }
            else if (sender == this.nupNarrowBarWidth)
            {
                oldValue = bc.NarrowBar;
                bc.NarrowBar = (int)newValue;
            }
            else if (sender == this.nupWideBarWidth)
            {
                oldValue = bc.WideBar;
                bc.WideBar = (int)newValue;
            }

            // Compares the item's previous value with the control's value, so the base form is
            // notified only on a real change.
            if (oldValue != newValue)
            {
                base.OnPropertyValueChanged();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        #endregion


        #region public methods

        /// <summary>
        /// Load a object's property and display them.
        /// </summary>
        public override void LoadProperty()
        {
            // Assigning Minimum, Maximum and Value below raises ValueChanged, so this flag must be
            // set before any of them.
            this.mDataLoading = true;

            try
            {
                DalleTro.Elements.LayoutItemBarcode bc = this.CurrentObject as DalleTro.Elements.LayoutItemBarcode;
                if (bc != null)
                {
                    #region ナローバー幅

                    this.nupNarrowBarWidth.Enabled = bc.IsEnabledNarrowBar;
                    decimal narrowBar = bc.NarrowBar;
                    // The range is widened to include the current value so the Value assignment
                    // cannot fall out of range; e.g. NarrowBarMin 2 with NarrowBar 1 gives a
                    // Minimum of 1.
                    this.nupNarrowBarWidth.Minimum = Math.Min(bc.NarrowBarMin, narrowBar);
                    this.nupNarrowBarWidth.Maximum = Math.Max(bc.NarrowBarMax, narrowBar);
                    this.nupNarrowBarWidth.Value = narrowBar;

                    #endregion

                    #region ワイドバー幅

                    this.nupWideBarWidth.Enabled = bc.IsEnabledWideBar;
                    decimal wideBar = bc.WideBar;
                    this.nupWideBarWidth.Minimum = Math.Min(bc.WideBarMin, wideBar);
                    this.nupWideBarWidth.Maximum = Math.Max(bc.WideBarMax, wideBar);
                    this.nupWideBarWidth.Value = wideBar;

                    #endregion

                    #region ナロースペース幅

                    this.nupNarrowSpaceWidth.Enabled = bc.IsEnabledNarrowSpace;
                    decimal narrowSpace = bc.NarrowSpace;
                    this.nupNarrowSpaceWidth.Minimum = Math.Min(bc.NarrowSpaceMin, narrowSpace);
                    this.nupNarrowSpaceWidth.Maximum = Math.Max(bc.NarrowSpaceMax, narrowSpace);
                    this.nupNarrowSpaceWidth.Value = narrowSpace;

                    #endregion

                    #region ワイドスペース幅

                    this.nupWideSpaceWidth.Enabled = bc.IsEnabledWideSpace;
                    decimal wideSpace = bc.WideSpace;
                    this.nupWideSpaceWidth.Minimum = Math.Min(bc.WideSpaceMin, wideSpace);
                    this.nupWideSpaceWidth.Maximum = Math.Max(bc.WideSpaceMax, wideSpace);
                    this.nupWideSpaceWidth.Value = wideSpace;

                    #endregion
                }
                else
                {
                    // With no barcode item every control is disabled and keeps its old value.
                    this.nupNarrowSpaceWidth.Enabled = false;
                    this.nupWideSpaceWidth.Enabled = false;
                    this.nupNarrowBarWidth.Enabled = false;
                    this.nupWideBarWidth.Enabled = false;
                }
            }
            finally
            {
                // Cleared in finally so that an exception while loading does not leave the change
                // handlers switched off.
                this.mDataLoading = false;
            }
        }

        #endregion


        #region Help
        
        private void frmBarRateSetup_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            try 
            {
                // Cancelling keeps the form from entering its context-help cursor mode and shows
                // the help topic at once.
                e.Cancel = true;
                ShowHelp();
            }
            catch(Exception ex) 
            {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void frmBarRateSetup_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try 
            {
                // Marking the request handled stops it from being passed on to parent controls.
                hlpevent.Handled = true;
                ShowHelp();
            }
            catch(Exception ex) 
            {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void ShowHelp()
        {
            // The help topic is chosen by the form name passed as the key.
            DalleTro.Help.HelpInfo.ShowHelp("frmBarRateSetup");
        }

        #endregion
    }
}
