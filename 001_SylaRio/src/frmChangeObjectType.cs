/*
 * A modal dialog that converts one layout field into a field of another kind: text, price or
 * date-time. The constructor enables and pre-checks the radio buttons from the source field's
 * concrete type and its input device info, and UpdateButtons keeps OK enabled only while a visible
 * option is checked. On OK, two confirmations run first. Then a new field of the chosen kind is
 * created, and the public instance fields of a clone of the source file item are copied onto it by
 * reflection, with per-field adjustments and a set of fields left at the new field's defaults. The
 * caller reads ChangedField after the dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;

using DalleTro.Edit;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Help;
using DalleTro.PrinterInfos;

using SylaRio.Language;
using SylaRio.Properties;

namespace SylaRio
{
    public partial class frmChangeObjectType : Form
    {
        /// <summary>
        /// The field being converted; set once in the constructor and read by the OK handler,
        /// GetEditText and both confirmation methods.
        /// </summary>
        private LayoutItemField mFieldFrom;
        /// <summary>
        /// Stays null until the OK handler finishes copying. It is only assigned at the end of that
        /// handler, so an exception or a declined confirmation leaves it null.
        /// </summary>
        private LayoutItemField mChangedField;

        /// <summary>
        /// The field argument must not be null, because its InputDeviceInfo is read right after the
        /// controls are built.
        /// </summary>
        public frmChangeObjectType(LayoutItemField field)
            : base()
        {
            // Must run before the radio buttons are configured below, since it is what creates
            // them.
            InitializeComponent();

            this.mFieldFrom = field;
            this.mChangedField = null;

            // May be null. Each use below checks for that, and a null value hides the date-time
            // option.
            InputDeviceInfo info = field.InputDeviceInfo;
            // A text source never offers text. Price is always enabled, and date-time is enabled
            // only when the device accepts Input for date-time items and the source's data type is
            // Input. Nothing is pre-checked here, so OK starts disabled until the user clicks an
            // option.
            if (this.mFieldFrom is LayoutItemText)
            {
                bool eIsAvailableDateTime = (info != null && info.DateTimeItemInfo.IsAvailableDataTypeInput);

                this.radioButtonString.Enabled = false;
                this.radioButtonPrice.Enabled = true;
                this.radioButtonDateTime.Enabled = (eIsAvailableDateTime && this.mFieldFrom.DataType == DataTypes.Input);
            }
            else if (this.mFieldFrom is LayoutItemPrice)
            {
                // A price source can only become text. That option is pre-checked so UpdateButtons
                // can enable OK without a click.
                this.radioButtonString.Enabled = true;
                this.radioButtonString.Checked = true;
                this.radioButtonPrice.Enabled = false;
                this.radioButtonDateTime.Enabled = false;
            }
            else if (this.mFieldFrom is LayoutItemDateTime)
            {
                // A date-time source is treated like a price source: only text is offered, and it
                // is pre-checked.
                this.radioButtonString.Enabled = true;
                this.radioButtonString.Checked = true;
                this.radioButtonPrice.Enabled = false;
                this.radioButtonDateTime.Enabled = false;
            }

            // Visibility is separate from Enabled. A hidden option is ignored by both
            // UpdateButtons and the OK handler, even if it is checked.
            if (info == null)
            {
                this.radioButtonDateTime.Visible = false;
            }
            else
            {
                this.radioButtonDateTime.Visible = info.IsAvailableDateTime;
            }

            // Runs after every radio state above is set, so the initial OK state matches the
            // pre-checked option.
            this.UpdateButtons();
        }

        /// <summary>
        /// The converted field, or null if the dialog was cancelled or no field was created.
        /// </summary>
        public LayoutItemField ChangedField
        {
            get
            {
                return this.mChangedField;
            }
        }

        /// <summary>
        /// Shared Click handler for all three radio buttons; it only recomputes whether OK is
        /// enabled.
        /// </summary>
        private void radioButtonObjectType_Click(object sender, EventArgs e)
        {
            try
            {
                this.UpdateButtons();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// OK has no DialogResult in the designer, so the form stays open unless this handler sets
        /// DialogResult. Any early return or exception keeps the dialog open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                LayoutItemField fieldTo;

                // The reference warning comes first. Answering No returns at once, so the
                // preset-layout warning is not shown.
                DialogResult cr = this.ConfirmReference();
                if (cr != DialogResult.Yes)
                {
                    return;
                }
                DialogResult csp = this.ConfirmDataSetInPresetLayout();
                if (csp != DialogResult.Yes)
                {
                    return;
                }

                // Uses the same visible-and-checked test as UpdateButtons, so the kind created
                // matches what enabled OK.
                if (this.radioButtonString.Visible && this.radioButtonString.Checked)
                {
                    fieldTo = new LayoutItemText(this.mFieldFrom.LayoutFinder);
                }
                else if (this.radioButtonPrice.Visible && this.radioButtonPrice.Checked)
                {
                    fieldTo = new LayoutItemPrice(this.mFieldFrom.LayoutFinder);
                }
                else if (this.radioButtonDateTime.Visible && this.radioButtonDateTime.Checked)
                {
                    // A new date-time field is flagged for real-time data change as soon as it is
                    // created.
                    fieldTo = new LayoutItemDateTime(this.mFieldFrom.LayoutFinder);
                    ((LayoutItemDateTime)fieldTo).IsChangeRealTimeData = true;
                }
                else
                {
                    fieldTo = null;
                }

                PrinterInfo pi = this.mFieldFrom.PrinterInfo;
                InputDeviceInfo ii = this.mFieldFrom.InputDeviceInfo;
                // Values are read from a clone of the source file item, so formatting in
                // GetEditText works on that copy.
                LayoutFileItemField fileFieldFrom = (LayoutFileItemField)this.mFieldFrom.FileItem.Clone();
                // This is the new field's own file item, so every SetValue below changes fieldTo
                // directly.
                LayoutFileItemField fileFieldTo = (LayoutFileItemField)fieldTo.FileItem;

                Type typeField = typeof(LayoutFileItemField);
                // GetFields on the base type returns its public fields and inherited ones. Fields
                // declared only on the subclasses (the price- or date-time-specific ones) are not
                // in this list, so they keep the new field's defaults.
                FieldInfo[] ffs = typeField.GetFields();
                foreach (FieldInfo ff in ffs)
                {
                    // Skips readonly, const and static fields, leaving only writable per-instance
                    // values.
                    if (ff.IsPublic && !ff.IsInitOnly && !ff.IsLiteral && !ff.IsStatic)
                    {
                        // By default each value is copied unchanged; the name branches below
                        // either replace tsff or clear sets.
                        object tsff = ff.GetValue(fileFieldFrom);
                        bool sets = true;

                        // 長さ
                        if (ff.Name == "Length")
                        {
                            // Text to price caps the length at the device's price maximum, for
                            // example 20 with a maximum of 12 gives 12. Text to date-time keeps
                            // the new field's default length.
                            if (fileFieldFrom is LayoutFileItemText)
                            {
                                if (fileFieldTo is LayoutFileItemPrice)
                                {
                                    if (ii != null)
                                    {
                                        tsff = Math.Min((int)tsff, ii.PriceItemInfo.FieldLengthMax);
                                    }
                                }
                                else if (fileFieldTo is LayoutFileItemDateTime)
                                {
                                    sets = false;
                                }
                            }
                            else if ((fileFieldFrom is LayoutFileItemPrice || fileFieldFrom is LayoutFileItemDateTime) && fileFieldTo is LayoutFileItemText)
                            {
                                // Price or date-time to text makes the length at least the byte
                                // count of the formatted text in the field's encoding. For
                                // example, Length 6 with a 9-byte formatted value gives 9, and a
                                // text maximum of 8 then lowers it to 8.
                                string text = this.GetEditText(fileFieldFrom, pi, ii, this.mFieldFrom.ProjectFinder);
                                int cekfpt = this.mFieldFrom.Encoding.GetByteCount(text);
                                tsff = Math.Max((int)tsff, cekfpt);
                                if (ii != null)
                                {
                                    tsff = Math.Min((int)tsff, ii.TextItemInfo.FieldLengthMax);
                                }
                            }
                        }
                        // 可変
                        else if (ff.Name == "VariableLength")
                        {
                            // Forced on when a price or date-time field of data type Text becomes
                            // text; in every other case the source value is copied.
                            if (fileFieldTo is LayoutFileItemText && (fileFieldFrom is LayoutFileItemPrice || fileFieldFrom is LayoutFileItemDateTime) && fileFieldFrom.DataType == DataTypes.Text)
                            {
                                tsff = true;
                            }
                        }
                        // 縮小
                        else if (ff.Name == "Filling")
                        {
                            // Only a text source with Shrink going to price is changed, to Delet.
                            // Other filling values are copied as they are.
                            if (fileFieldFrom is LayoutFileItemText && fileFieldTo is LayoutFileItemPrice && (FillingTypes)tsff == FillingTypes.Shrink)
                            {
                                tsff = FillingTypes.Delet;
                            }
                        }
                        // データタイプ
                        else if (ff.Name == "DataType")
                        {
                            // Maps the source data type to one the target kind supports on the
                            // device. For a text target, Input and ExChar fall back to Text.
                            // Joined and Reference fall back to Input when Input is supported, and
                            // to Text otherwise. Any other value becomes Text; for example,
                            // Reference with reference unsupported but Input supported gives
                            // Input.
                            if (fileFieldTo is LayoutFileItemText)
                            {
                                InputDeviceTextItemInfo infoItem = ii.TextItemInfo;
                                switch ((DataTypes)tsff)
                                {
                                    case DataTypes.Input:
                                        if (!infoItem.IsAvailableDataTypeInput)
                                        {
                                            tsff = DataTypes.Text;
                                        }
                                        break;
                                    case DataTypes.ExChar:
                                        if (!infoItem.IsAvailableDataTypeExChar)
                                        {
                                            tsff = DataTypes.Text;
                                        }
                                        break;
                                    case DataTypes.Joined:
                                        if (!infoItem.IsAvailableDataTypeJoined)
                                        {
                                            if (infoItem.IsAvailableDataTypeInput)
                                            {
                                                tsff = DataTypes.Input;
                                            }
                                            else
                                            {
                                                tsff = DataTypes.Text;
                                            }
                                        }
                                        break;
                                    case DataTypes.Reference:
                                        if (!infoItem.IsAvailableDataTypeReference)
                                        {
                                            if (infoItem.IsAvailableDataTypeInput)
                                            {
                                                tsff = DataTypes.Input;
                                            }
                                            else
                                            {
                                                tsff = DataTypes.Text;
                                            }
                                        }
                                        break;
                                    default:
                                        tsff = DataTypes.Text;
                                        break;
                                }
                            }
                            else if (fileFieldTo is LayoutFileItemPrice)
                            {
                                // A price target keeps only Input and Reference, with the same
                                // fallbacks as for text. Every other data type becomes Text.
                                InputDevicePriceItemInfo infoItem = ii.PriceItemInfo;
                                switch ((DataTypes)tsff)
                                {
                                    case DataTypes.Input:
                                        if (!infoItem.IsAvailableDataTypeInput)
                                        {
                                            tsff = DataTypes.Text;
                                        }
                                        break;
                                    case DataTypes.Reference:
                                        if (!infoItem.IsAvailableDataTypeReference)
                                        {
                                            if (infoItem.IsAvailableDataTypeInput)
                                            {
                                                tsff = DataTypes.Input;
                                            }
                                            else
                                            {
                                                tsff = DataTypes.Text;
                                            }
                                        }
                                        break;
                                    default:
                                        tsff = DataTypes.Text;
                                        break;
                                }
                            }
                            else if (fileFieldTo is LayoutFileItemDateTime)
                            {
                                // A date-time target handles Input and Reference like price. Here,
                                // though, any other value becomes Input when the device supports
                                // it, and Text only otherwise.
                                InputDeviceDateTimeItemInfo infoItem = ii.DateTimeItemInfo;
                                switch ((DataTypes)tsff)
                                {
                                    case DataTypes.Input:
                                        if (!infoItem.IsAvailableDataTypeInput)
                                        {
                                            tsff = DataTypes.Text;
                                        }
                                        break;
                                    case DataTypes.Reference:
                                        if (!infoItem.IsAvailableDataTypeReference)
                                        {
                                            if (infoItem.IsAvailableDataTypeInput)
                                            {
                                                tsff = DataTypes.Input;
                                            }
                                            else
                                            {
                                                tsff = DataTypes.Text;
                                            }
                                        }
                                        break;
                                    default:
                                        if (infoItem.IsAvailableDataTypeInput)
                                        {
                                            tsff = DataTypes.Input;
                                        }
                                        else
                                        {
                                            tsff = DataTypes.Text;
                                        }
                                        break;
                                }
                            }
                        }
                        // テキスト
                        else if (ff.Name == "Text")
                        {
                            // A text source never passes its Text on, so the new field keeps its
                            // own default. A price or date-time source going to text gets the
                            // formatted display string.
                            if (fileFieldFrom is LayoutFileItemText)
                            {
                                sets = false;
                            }
                            else if (fileFieldFrom is LayoutFileItemPrice && fileFieldTo is LayoutFileItemText)
                            {
                                tsff = this.GetEditText(fileFieldFrom, pi, ii, this.mFieldFrom.ProjectFinder);
                            }
                            else if (fileFieldFrom is LayoutFileItemDateTime && fileFieldTo is LayoutFileItemText)
                            {
                                tsff = this.GetEditText(fileFieldFrom, pi, ii, this.mFieldFrom.ProjectFinder);
                            }
                        }
                        // 変動データ
                        else if (ff.Name == "DataSet")
                        {
                            // DataSet is copied only outside a preset layout; a missing finder
                            // counts as not preset. ConfirmDataSetInPresetLayout warns about this
                            // drop before any copying starts.
                            LayoutItemFinder finder = this.mFieldFrom.LayoutFinder;
                            sets = !(finder == null ? false : finder.IsPresetLayout);
                        }
                        else if (ff.Name == "PresetTableDefinitionName")
                        {
                            // This branch and each one after it, through SequenceDigitType, clears
                            // sets. None of these table, binary, ExChar, input-check, join,
                            // reference or sequence settings carries over, and the new field keeps
                            // its own values for them.
                            sets = false;
                        }
                        else if (ff.Name == "BinaryData")
                        {
                            sets = false;
                        }
                        else if (ff.Name == "ExCharNo")
                        {
                            sets = false;
                        }
                        else if (ff.Name == "TableNo")
                        {
                            sets = false;
                        }
                        else if (ff.Name == "TableInputType")
                        {
                            sets = false;
                        }
                        else if (ff.Name == "TableReferenceFieldName")
                        {
                            sets = false;
                        }
                        else if (ff.Name == "InputCharCheckType")
                        {
                            sets = false;
                        }
                        else if (ff.Name == "InputLengthCheck")
                        {
                            sets = false;
                        }
                        else if (ff.Name == "Join")
                        {
                            sets = false;
                        }
                        else if (ff.Name == "ReferenceFieldName")
                        {
                            sets = false;
                        }
                        else if (ff.Name == "Sequence")
                        {
                            sets = false;
                        }
                        else if (ff.Name == "SequenceCopy")
                        {
                            sets = false;
                        }
                        else if (ff.Name == "SequenceChangeValue")
                        {
                            sets = false;
                        }
                        else if (ff.Name == "SequenceLength")
                        {
                            sets = false;
                        }
                        else if (ff.Name == "SequenceLowerNoEffect")
                        {
                            sets = false;
                        }
                        else if (ff.Name == "SequenceDigitType")
                        {
                            sets = false;
                        }

                        if (sets)
                        {
                            // The boxed value must match the field's type. The branches above only
                            // ever store the same type, such as an int from Math.Min or a value of
                            // the same enum.
                            ff.SetValue(fileFieldTo, tsff);
                        }
                    }
                }

                // Setting DialogResult to OK closes the modal dialog, and it happens only when a
                // field was actually created.
                this.mChangedField = fieldTo;
                if (fieldTo != null)
                {
                    this.DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds the display text of a file item. Text returns its Text, price returns formatted
        /// currency text, date-time returns formatted date text, and any other kind returns an
        /// empty string. The printer info is used only on the date-time path.
        /// </summary>
        private string GetEditText(LayoutFileItemField fileItemField, PrinterInfo printerInfo, InputDeviceInfo inputDeviceInfo, ProjectItemFinder projectFinder)
        {
            string cekft;

            if (fileItemField is LayoutFileItemText)
            {
                cekft = fileItemField.Text;
            }
            else if (fileItemField is LayoutFileItemPrice)
            {
                LayoutFileItemPrice edigt = (LayoutFileItemPrice)fileItemField;

                // Empty or null price text gives an empty result without formatting.
                if (string.IsNullOrEmpty(edigt.Text))
                {
                    cekft = string.Empty;
                }
                else
                {
                    // Wraps the file item in a layout item only so its FontType can be read.
                    LayoutItemPrice fpr = new LayoutItemPrice(edigt, this.mFieldFrom.LayoutFinder);
                    // The printer-font flag is passed so the formatting matches how the price
                    // is printed.
                    bool eprs = (fpr.FontType == FontTypes.PrinterFont);

                    cekft = EditPrice.EditPriceFormat(edigt.Text, edigt.CommaFormat, edigt.SymbolPosition, edigt.DecimalPoint, true, fpr, eprs);
                }
            }
            else if (fileItemField is LayoutFileItemDateTime)
            {
                // Falls back to the system default encoding when the printer reports none.
                System.Text.Encoding edigft = printerInfo.Encoding;
                if (edigft == null)
                {
                    edigft = System.Text.Encoding.Default;
                }
                LayoutFileItemDateTime fdt = (LayoutFileItemDateTime)fileItemField;

                DateTime dt;
                // An Input field is shown with the current clock, so its text, and the Length
                // computed from it, depend on when OK is pressed. Other data types use the stored
                // fixed value.
                if (fdt.DataType == DataTypes.Input)
                {
                    dt = DateTime.Now;
                }
                else
                {
                    dt = fdt.FixedDateTime;
                }

                DateTimeAddIntervalTypes dtai = fdt.AddInterval;
                // Day and OrdinalDay are normalized from the project's
                // DateTimeAdditionalDayAsOrdinal setting, and a null project finder gives Day.
                // Other intervals pass through unchanged.
                switch (dtai)
                {
                    case DateTimeAddIntervalTypes.Day:
                    case DateTimeAddIntervalTypes.OrdinalDay:
                        if (projectFinder == null ? false : projectFinder.DateTimeAdditionalDayAsOrdinal)
                        {
                            dtai = DateTimeAddIntervalTypes.OrdinalDay;
                        }
                        else
                        {
                            dtai = DateTimeAddIntervalTypes.Day;
                        }
                        break;
                }

                DateTime dtq = EditDateTime.EditDateTimeAddition(dt, dtai, fdt.AddValue);

                string cstrdf, cstrtf;
                FillingTypes fdt_cft, fdt_cmt, fdt_inf;
                // A user-defined date format replaces the built-in one together with its filling.
                // A null format becomes empty.
                if (fdt.UseUserDefinedDateFormat)
                {
                    cstrdf = fdt.UserDefinedDateFormat;
                    fdt_cft = fdt.UserDefinedFilling;
                }
                else
                {
                    cstrdf = fdt.DateFormat;
                    fdt_cft = fdt.Filling;
                }
                if (cstrdf == null)
                {
                    cstrdf = string.Empty;
                }
                // The time format works the same way, with separate hour and minute filling.
                if (fdt.UseUserDefinedTimeFormat)
                {
                    cstrtf = fdt.UserDefinedTimeFormat;
                    fdt_cmt = fdt.UserDefinedHourFilling;
                    fdt_inf = fdt.UserDefinedMinuteFilling;
                }
                else
                {
                    cstrtf = fdt.TimeFormat;
                    fdt_cmt = fdt.HourFilling;
                    fdt_inf = fdt.MinuteFilling;
                }
                if (cstrtf == null)
                {
                    cstrtf = string.Empty;
                }
                string edigtt = fdt.DateTimeDelimiter;
                // The delimiter is used only when the date format, the time format and the
                // delimiter are all non-empty. For example, a date-only format gets no trailing
                // delimiter.
                if (string.IsNullOrEmpty(cstrdf) || string.IsNullOrEmpty(cstrtf) || string.IsNullOrEmpty(edigtt))
                {
                    edigtt = string.Empty;
                }
                string cstrff = cstrdf + edigtt + cstrtf;
                Settings cc = Settings.Default;
                string strey = cc.EraName;
                // Unless Filling is NotFill, the era name is cut and then left-padded to exactly 4
                // bytes, measured by the printer. This test reads fdt.Filling even when a
                // user-defined date filling is in use.
                if (fdt.Filling != FillingTypes.NotFill)
                {
                    strey = printerInfo.TrimByte(strey, 4, true);
                    strey = printerInfo.PadLeftByte(strey, 4);
                }
                // The era placeholder in the combined format is replaced by the era name text
                // before formatting, so the formatter sees it as literal text.
                string cflp = LayoutItemDateTimePart.GetFormatString(LayoutItemDateTimePart.DateTimePartTypes.EraName);
                cstrff = cstrff.Replace(cflp, strey);
                // Without device info, the day of the week is not shown as a number.
                bool eaiinwbby = (inputDeviceInfo == null ? false : inputDeviceInfo.DateTimeItemInfo.IsAvailableDayOfWeekInNumber);

                cekft = EditDateTime.EditDateTimeText(dtq, cstrff, eaiinwbby, cc.EraAdditionalValue, fdt_cft, fdt_cmt, fdt_inf, edigft);
            }
            else
            {
                cekft = string.Empty;
            }

            return cekft;
        }

        /// <summary>
        /// OK is enabled when any option is both visible and checked. The constructor and every
        /// radio click call this.
        /// </summary>
        private void UpdateButtons()
        {
            bool cBtnEn = false;

            cBtnEn = cBtnEn || (this.radioButtonString.Visible && this.radioButtonString.Checked);
            cBtnEn = cBtnEn || (this.radioButtonPrice.Visible && this.radioButtonPrice.Checked);
            cBtnEn = cBtnEn || (this.radioButtonDateTime.Visible && this.radioButtonDateTime.Checked);

            this.buttonOK.Enabled = cBtnEn;
        }

        /// <summary>
        /// Returns Yes without asking when nothing takes data from the source field. A direct
        /// destination that is not a special field triggers the warning. A special field triggers
        /// it only if it has destinations of its own, and only that one extra level is checked. The
        /// warning defaults to No.
        /// </summary>
        private DialogResult ConfirmReference()
        {
            DialogResult cr;

            bool fgr = false;
            IList<LayoutItemField> dddfs = this.mFieldFrom.GetDataDestinationDirectFields();
            foreach (LayoutItemField dddf in dddfs)
            {
                if (dddf is LayoutItemSpecialField)
                {
                    IList<LayoutItemField> dddf_dddfs = dddf.GetDataDestinationDirectFields();
                    if (dddf_dddfs.Count > 0)
                    {
                        fgr = true;
                        break;
                    }
                }
                else
                {
                    fgr = true;
                    break;
                }
            }

            if (fgr)
            {
                cr = MessageBox.Show(MessageString.ChangeObjectTypeReferenced, Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            }
            else
            {
                cr = DialogResult.Yes;
            }

            return cr;
        }

        /// <summary>
        /// Asks only when the layout is preset and the source has DataSet set, because the copy
        /// loop drops DataSet in that case. The prompt defaults to No.
        /// </summary>
        private DialogResult ConfirmDataSetInPresetLayout()
        {
            DialogResult csp;

            LayoutItemFinder finder = this.mFieldFrom.LayoutFinder;
            if ((finder == null ? false : finder.IsPresetLayout) && this.mFieldFrom.DataSet)
            {
                csp = MessageBox.Show(MessageString.ChangeObjectTypeDataSet, Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            }
            else
            {
                csp = DialogResult.Yes;
            }

            return csp;
        }

        /// <summary>
        /// Setting Cancel keeps the form out of the context-help cursor mode that the title-bar
        /// help button would start; help is shown directly instead.
        /// </summary>
        private void frmChangeObjectType_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            try
            {
                e.Cancel = true;
                this.ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Marking the event handled stops F1 from reaching parent controls, so help opens only
        /// once.
        /// </summary>
        private void frmChangeObjectType_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                hlpevent.Handled = true;
                this.ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Both help paths use the form's name as the help topic key.
        /// </summary>
        private void ShowHelp()
        {
            HelpInfo.ShowHelp("frmChangeObjectType");
        }
    }
}
