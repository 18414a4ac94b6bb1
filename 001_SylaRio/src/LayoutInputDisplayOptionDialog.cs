/*
 * Lets the user edit one LayoutInputDisplayOption in place: display formats for image, movie and
 * web media, plus the movie auto-play and sound flags. On Load, each combo box is filled with the
 * text form of that media kind's supported formats and the current value is selected; the check
 * boxes are set from the option. On OK, the selected texts are turned back into enum values and
 * written into the same option object that was passed in, so nothing changes unless OK succeeds.
 * Any exception from loading, saving or help is shown in a message box instead of escaping the
 * event handler.
 */
using System;
using System.Windows.Forms;

namespace SylaRio
{
    using DalleTro;
    using DalleTro.Files;
    using DalleTro.Elements;

    public partial class LayoutInputDisplayOptionDialog : Form
    {
        /// <summary>
        /// The reference is kept rather than copied, so the caller sees the OK changes through its
        /// own object.
        /// </summary>
        public LayoutInputDisplayOptionDialog(LayoutInputDisplayOption layoutInputDisplayOption)
        {
            InitializeComponent();
            mLayoutInputDisplayOption = layoutInputDisplayOption;
        }

        /// <summary>
        /// Runs from the Load handler, which means a failure here leaves the dialog open with
        /// partly filled controls.
        /// </summary>
        private void InitializeForm()
        {
            InitializeComboBoxMediaDisplayFormat(comboBoxMediaImageDisplayFormat, mLayoutInputDisplayOption.SupportedMediaImageDisplayFormats, mLayoutInputDisplayOption.MediaImageDisplayFormat);
            InitializeComboBoxMediaDisplayFormat(comboBoxMediaMovieDisplayFormat, mLayoutInputDisplayOption.SupportedMediaMovieDisplayFormats, mLayoutInputDisplayOption.MediaMovieDisplayFormat);
            checkBoxMediaMovieAutoPlay.Checked = mLayoutInputDisplayOption.MediaMovieAutoPlay;
            checkBoxMediaMoviePlaySound.Checked = mLayoutInputDisplayOption.MediaMoviePlaySound;
            InitializeComboBoxMediaDisplayFormat(comboBoxMediaWebDisplayFormat, mLayoutInputDisplayOption.SupportedMediaWebDisplayFormats, mLayoutInputDisplayOption.MediaWebDisplayFormat);
        }

        /// <summary>
        /// Example: for supported formats [A, B, C] with B current, B lands at index 1 and is
        /// selected. If the current format is not in the list, the first item is selected. With an
        /// empty list nothing is selected, and reading it back gives Unknown.
        /// </summary>
        private void InitializeComboBoxMediaDisplayFormat(ComboBox comboBox, MediaDisplayFormats[] mediaDisplayFormats, MediaDisplayFormats selectDisplayFormat)
        {
            int selectedIndex = -1;

            comboBox.Items.Clear();

            foreach (MediaDisplayFormats mediaDisplayFormat in mediaDisplayFormats)
            {
                // Items hold converter text, not enum values, so GetComboBoxMediaDisplayFormat
                // must parse the text back. If a format appears twice, the last match wins.
                int index = comboBox.Items.Add(GetMediaDisplayFormatString(mediaDisplayFormat));
                if (selectDisplayFormat == mediaDisplayFormat)
                {
                    selectedIndex = index;
                }
            }

            if (0 < comboBox.Items.Count)
            {
                if (0 <= selectedIndex && selectedIndex < comboBox.Items.Count)
                {
                    comboBox.SelectedIndex = selectedIndex;
                }
                else
                {
                    comboBox.SelectedIndex = 0;
                }
            }
        }

        private void GetFormData(LayoutInputDisplayOption layoutInputDisplayOption)
        {
            layoutInputDisplayOption.MediaImageDisplayFormat = GetComboBoxMediaDisplayFormat(comboBoxMediaImageDisplayFormat);
            layoutInputDisplayOption.MediaMovieDisplayFormat = GetComboBoxMediaDisplayFormat(comboBoxMediaMovieDisplayFormat);
            layoutInputDisplayOption.MediaMovieAutoPlay = checkBoxMediaMovieAutoPlay.Checked;
            layoutInputDisplayOption.MediaMoviePlaySound = checkBoxMediaMoviePlaySound.Checked;
            layoutInputDisplayOption.MediaWebDisplayFormat = GetComboBoxMediaDisplayFormat(comboBoxMediaWebDisplayFormat);
        }

        /// <summary>
        /// Returns Unknown when there is no selection, for example when the supported list was
        /// empty.
        /// </summary>
        private MediaDisplayFormats GetComboBoxMediaDisplayFormat(ComboBox comboBox)
        {
            MediaDisplayFormats mediaDisplayFormat = MediaDisplayFormats.Unknown;

            int selectedIndex = comboBox.SelectedIndex;
            if (0 <= selectedIndex && selectedIndex < comboBox.Items.Count)
            {
                mediaDisplayFormat = GetMediaDisplayFormat(comboBox.Items[selectedIndex].ToString());
            }

            return mediaDisplayFormat;
        }

        /// <summary>
        /// Null until the constructor sets it, so a null argument fails in InitializeForm or
        /// GetFormData, and that error is reported by the calling handler.
        /// </summary>
        private LayoutInputDisplayOption mLayoutInputDisplayOption = null;

        private void LayoutInputDisplayOptionDialog_Load(object sender, EventArgs e)
        {
            try
            {
                InitializeForm();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                GetFormData(mLayoutInputDisplayOption);
                // The OK button has no DialogResult of its own in the designer, so the dialog
                // closes only on this success path.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Keeps the dialog open after a failure. Any fields assigned before the exception
                // stay changed on the option.
                this.DialogResult = DialogResult.None;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void LayoutInputDisplayOptionDialog_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Cancelling stops the default context-help cursor mode, so the question-mark
                // button opens help directly.
                e.Cancel = true;
                ShowHelp();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void LayoutInputDisplayOptionDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                // Marking the event handled stops F1 help from bubbling up to a parent control.
                hlpevent.Handled = true;
                ShowHelp();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private string GetMediaDisplayFormatString(MediaDisplayFormats mediaDisplayFormat)
        {
            string name;

            // The same converter is used in GetMediaDisplayFormat, so a name written here can be
            // parsed back there.
            System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(MediaDisplayFormats));
            if (converter != null)
            {
                name = converter.ConvertToString(mediaDisplayFormat);
            }
            else
            {
                name = string.Empty;
            }

            return name;
        }

        private MediaDisplayFormats GetMediaDisplayFormat(string name)
        {
            MediaDisplayFormats mediaDisplayFormat;

            System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(MediaDisplayFormats));
            if (converter != null)
            {
                // Text that is not a known name makes the converter throw, and buttonOK_Click
                // reports that.
                mediaDisplayFormat = (MediaDisplayFormats)converter.ConvertFromString(name);
            }
            else
            {
                mediaDisplayFormat = MediaDisplayFormats.Unknown;
            }

            return mediaDisplayFormat;
        }

        private static void ShowHelp()
        {
            // One help key serves both the question-mark button and F1.
            DalleTro.Help.HelpInfo.ShowHelp("LayoutInputDisplayOptionDialog");
        }
    }
}
