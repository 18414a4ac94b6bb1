/*
 * Works out which alignment, fill and data-type choices a layout field offers in the editor, and
 * reads and writes its data settings: the data-set flag, the preset table definition name, the
 * data type and the text. Reads go to the backing file item, mLayoutFileItem cast to
 * LayoutFileItemField, and are often masked by an IsEnabled check, so a stored value can be shown
 * as false or empty without being changed. Each setter runs StartTransaction, SetFieldValue,
 * SetSize and CommitTransaction, with the commit in a finally block so the undo transaction is
 * always closed. Length and preset-table warnings are shown as message boxes after the writes.
 * Each IsEnabledDataTypeXxx property calls a virtual CheckEnabledDataTypeXxx method and turns any
 * exception it throws into false.
 */
using System.Linq;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using DalleTro.PropertyDisplay;
using DalleTro.Undo;
using DalleTroResource = DalleTro.Language;

namespace DalleTro.Elements
{
    /// <summary>
    /// フィールド情報
    /// </summary>
    public abstract partial class LayoutItemField : LayoutItem
    {
        #region 文字情報

        /// <summary>
        /// プロパティ：
        /// プロパティのEnabledの状態を返す
        /// </summary>
        /// <returns>true－入力可能、false－入力不可</returns>
        [System.ComponentModel.Browsable(false)]
        public virtual bool IsEnabledHorizontalAlignmentForGuiLeft
        {
            // Printer fonts allow left alignment in two cases: filling is editable and at least
            // one of not-fill, left-with-space or right-with-zero is selectable, or plain
            // horizontal alignment is editable. Windows fonts follow IsEnabledHorizontalAlignment
            // directly, and any other font type gets false.
            get
            {
                switch (FontType)
                {
                    case FontTypes.PrinterFont:
                        {
                            bool lEnabled = true;
                            lEnabled = lEnabled && IsEnabledFilling;
                            lEnabled = lEnabled && (
                                IsEnabledFillingNotFill
                                || IsEnabledFillingAlignLeftWithSpace
                                || IsEnabledFillingAlignRightWithZero
                                );
                            // The OR makes plain alignment enough on its own. With filling
                            // disabled (false) and IsEnabledHorizontalAlignment true, the result
                            // is true. With both false, the result is false.
                            lEnabled = lEnabled || IsEnabledHorizontalAlignment;

                            return (lEnabled);
                            
                        }
                    case FontTypes.WindowsFont:
                        {
                            return (IsEnabledHorizontalAlignment);
                        }
                    default:
                        {
                            return (false);
                        }
                }
            }
        }

        /// <summary>
        /// プロパティ：
        /// プロパティのEnabledの状態を返す
        /// </summary>
        /// <returns>true－入力可能、false－入力不可</returns>
        [System.ComponentModel.Browsable(false)]
        public virtual bool IsEnabledHorizontalAlignmentForGuiCenter
        {
            // Starts from IsEnabledHorizontalAlignment and can only turn it off; a false start
            // value is returned unchanged. Outline fonts, and fields where LorveVel-compatibility
            // editing is available, take the opposite of TextEditingForLorveVelCompatibility.
            // Other fields are narrowed only when they are LayoutItemText.
            get
            {
                bool lEnabled = IsEnabledHorizontalAlignment;
                if (lEnabled == true)
                {
                    if (IsOutlineFont || IsEnabledTextEditingForLorveVelCompatibility)
                    {
                        // Because lEnabled is already true here, the result is simply the inverse
                        // of the compatibility flag: true when that editing is off, false when it
                        // is on.
                        lEnabled = !TextEditingForLorveVelCompatibility;
                    }
                    else
                    {
                        // For any field that is not a LayoutItemText, the as-cast yields null and
                        // center keeps the base value.
                        LayoutItemText lLayoutItemText = this as LayoutItemText;
                        if (lLayoutItemText != null)
                        {
                            if (lLayoutItemText.IsScalableFont)
                            {
                                lEnabled = false;
                            }
                            else if (lLayoutItemText.LineFeedType == LineFeedTypes.CharacterWrap)
                            {
                                // With character wrapping, any one of these wrap settings removes
                                // center: a positive chars-per-line, auto line feed, or a line
                                // feed string other than empty. A null LineFeedString also counts,
                                // because string.Equals(string.Empty, null) is false.
                                if (lLayoutItemText.CharsPerLine > 0
                                  || lLayoutItemText.AutoLineFeed == true
                                  || string.Equals(string.Empty, lLayoutItemText.LineFeedString) == false
                                  )
                                {
                                    lEnabled = false;
                                }
                            }
                        }
                    }
                }

                return lEnabled;
            }
        }

        /// <summary>
        /// プロパティ：
        /// プロパティのEnabledの状態を返す
        /// </summary>
        /// <returns>true－入力可能、false－入力不可</returns>
        [System.ComponentModel.Browsable(false)]
        public virtual bool IsEnabledHorizontalAlignmentForGuiRight
        {
            // Right alignment for printer fonts needs filling to be editable with right-with-space
            // or right-with-zero selectable; failing that, plain alignment must be editable.
            // Windows fonts use IsEnabledHorizontalAlignment, and any other font type gets false.
            get
            {
                bool lEnabled;
                switch (FontType)
                {
                    case FontTypes.PrinterFont:
                        {
                            {
                                lEnabled = true;
                                lEnabled = lEnabled && IsEnabledFilling;
                                lEnabled = lEnabled && (
                                   IsEnabledFillingAlignRightWithSpace
                                   || IsEnabledFillingAlignRightWithZero
                                   );
                                // Same OR rule as the left case: editable plain alignment is
                                // enough even when no right-side fill is selectable.
                                lEnabled = lEnabled || IsEnabledHorizontalAlignment;

                                // This check runs after the OR, so a character-wrapped text item
                                // loses right alignment even when plain alignment is editable.
                                // Example: alignment enabled (true) and AutoLineFeed true gives
                                // false.
                                LayoutItemText lLayoutItemText = this as LayoutItemText;
                                if (lLayoutItemText != null)
                                {
                                    if (lLayoutItemText.LineFeedType == LineFeedTypes.CharacterWrap)
                                    {
                                        if (lLayoutItemText.AutoLineFeed == true
                                          || lLayoutItemText.CharsPerLine > 0
                                          || string.Equals(string.Empty, lLayoutItemText.LineFeedString) == false
                                          )
                                        {
                                            lEnabled = false;
                                        }
                                    }
                                }

                                // The printer-font case returns here directly; only the
                                // Windows-font and default cases reach the shared return below.
                                return (lEnabled);
                            }
                        }
                    case FontTypes.WindowsFont:
                        {
                            lEnabled = IsEnabledHorizontalAlignment;
                            break;
                        }
                    default:
                        {
                            lEnabled = false;
                            break;
                        }
                }

                return (lEnabled);
            }
        }

        /// <summary>
        /// プロパティ：
        /// プロパティのEnabledの状態を返す
        /// </summary>
        /// <returns>true－入力可能、false－入力不可</returns>
        [System.ComponentModel.Browsable(false)]
        public virtual bool IsEnabledHorizontalAlignmentForGuiEven
        {
            // Even spacing starts from IsEnabledHorizontalAlignment and can only be turned off. It
            // first works out an area-definition flag from the printer and the line feed type,
            // then applies the character-wrap check, and finally applies a three-way chain on font
            // type, vertical text and compatibility editing.
            get
            {
                bool lEnabled = IsEnabledHorizontalAlignment;
                if (lEnabled == true)
                {
                    bool lIsAreaDefinition;
                    // Without printer info the area-definition flag starts false; otherwise it
                    // comes from the printer's ModificationInfo.
                    PrinterInfo lPrinterInfo = PrinterInfo;
                    if (lPrinterInfo == null)
                    {
                        lIsAreaDefinition = false;
                    }
                    else
                    {
                        lIsAreaDefinition = lPrinterInfo.ModificationInfo.IsAvailableAreaDefinition;
                    }

                    {
                        LayoutItemText lLayoutItemText = this as LayoutItemText;
                        if (lLayoutItemText != null)
                        {
                            // For text items, area definition only holds with Pz line feeds.
                            // Example: a printer that supports area definition (true) with
                            // CharacterWrap line feeds gives false, and then the next line
                            // recomputes the flag.
                            lIsAreaDefinition &= (lLayoutItemText.LineFeedType == LineFeedTypes.Pz);
                            if (lIsAreaDefinition == false)
                            {
                                // When the flag is false, LorveVel-compatibility editing that is
                                // available but switched off counts as area definition instead.
                                // For fields that are not text items, the printer's value stands
                                // unchanged.
                                lIsAreaDefinition = IsEnabledTextEditingForLorveVelCompatibility && (TextEditingForLorveVelCompatibility == false);
                            }

                            if (lLayoutItemText.LineFeedType == LineFeedTypes.CharacterWrap)
                            {
                                if (lLayoutItemText.CharsPerLine > 0
                                  || lLayoutItemText.AutoLineFeed == true
                                  || string.Equals(string.Empty, lLayoutItemText.LineFeedString) == false
                                  )
                                {
                                    lEnabled = false;
                                }
                            }
                        }

                        // Only one branch of this chain runs. Area definition with a vertical
                        // printer font removes even spacing; otherwise a scalable or outline
                        // printer font removes it; otherwise active compatibility editing removes
                        // it. Example: area definition true, vertical false and a scalable printer
                        // font falls to the second branch, which gives false.
                        if (lIsAreaDefinition == true && FontType == FontTypes.PrinterFont && FontVertical == true)
                        {
                            //縦文字の指定がされていれば不可
                            lEnabled = false;
                        }
                        else if (FontType == FontTypes.PrinterFont && (IsScalableFont || IsOutlineFont))
                        {
                            lEnabled = false;
                        }
                        else
                        {
                            if (IsEnabledTextEditingForLorveVelCompatibility == true && TextEditingForLorveVelCompatibility == true)
                            {
                                lEnabled = false;
                            }
                        }
                    }
                }

                return (lEnabled);
            }
        }

        /// <summary>
        /// 右寄せ時のみ０埋めのチェックボックスの状態を取得・設定
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool FillingAlignRightWithZeroForGui
        {
            // Reads the Filling property rather than the backing field, so the checkbox shows
            // checked only when the effective fill is right-aligned with zeros.
            get
            {
                return (Filling == FillingTypes.AlignRightWithZero);
            }
            // Acts only when the checkbox state really changes. Checking it stores
            // AlignRightWithZero. Unchecking it picks a fallback from the backing item's
            // HorizontalAlignment. The Filling write and SetSize share one undo transaction, and
            // the transaction is committed even if either call throws.
            set
            {
                bool lLastValue = FillingAlignRightWithZeroForGui;
                if (lLastValue != value)
                {
                    LayoutUndoTransaction lUndoTransaction = StartTransaction();
                    try
                    {
                        FillingTypes lChangeFilling;
                        LayoutFileItemField lLayoutFileItemField = (LayoutFileItemField)mLayoutFileItem;
                        FillingTypes lFilling = lLayoutFileItemField.Filling;

                        if (value == true)
                        {
                            lChangeFilling = FillingTypes.AlignRightWithZero;
                        }
                        else
                        {
                            // Right alignment falls back to space padding on the right. Left,
                            // Center and any other value fall back to NotFill if that is allowed,
                            // otherwise to AlignLeftWithSpace if that is allowed, and otherwise to
                            // NotFill anyway.
                            switch (lLayoutFileItemField.HorizontalAlignment)
                            {
                                case HorizontalAlignmentTypes.Left:
                                case HorizontalAlignmentTypes.Center:
                                default:
                                    {
                                        // Example: Left alignment with NotFill not allowed but
                                        // AlignLeftWithSpace allowed stores AlignLeftWithSpace.
                                        if (IsEnabledFillingNotFill)
                                        {
                                            lChangeFilling = FillingTypes.NotFill;
                                        }
                                        else if (IsEnabledFillingAlignLeftWithSpace)
                                        {
                                            lChangeFilling = FillingTypes.AlignLeftWithSpace;
                                        }
                                        else
                                        {
                                            lChangeFilling = FillingTypes.NotFill;
                                        }
                                        break;
                                    }
                                case HorizontalAlignmentTypes.Right:
                                    {
                                        lChangeFilling = FillingTypes.AlignRightWithSpace;
                                        break;
                                    }
                            }
                        }

                        // The field name string must match the backing item's member name, because
                        // SetFieldValue records the write for undo.
                        SetFieldValue(lUndoTransaction, mLayoutFileItem, "Filling", lChangeFilling);

                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(lUndoTransaction);
                    }
                }
            }
        }

        /// <summary>
        /// プロパティ：
        /// プロパティのEnabledの状態を返す
        /// </summary>
        /// <returns>true－入力可能、false－入力不可</returns>
        [System.ComponentModel.Browsable(false)]
        public bool IsEnabledFillingAlignRightWithZeroForGui
        {
            // All three conditions must hold: filling is editable, at least one non-zero fill
            // (not-fill, left-with-space or right-with-space) is selectable, and right-with-zero
            // itself is selectable. If any one is false, the checkbox is disabled.
            get
            {
                bool lEnabled = true;
                lEnabled = lEnabled && IsEnabledFilling;
                lEnabled = lEnabled && (
                    IsEnabledFillingNotFill
                    || IsEnabledFillingAlignLeftWithSpace
                    || IsEnabledFillingAlignRightWithSpace
                    );
                lEnabled = lEnabled && IsEnabledFillingAlignRightWithZero;

                return (lEnabled);
            }
        }

        /// <summary>
        /// データ設定を取得・設定
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Data")]
        [System.ComponentModel.TypeConverter(typeof(BoolTypeConverter))]
        [System.ComponentModel.DefaultValue(false)]
        [LocalizedDisplayName("DisplayNameFieldDateSet")]
        [BrowsableWithMode(EditMode.Design), LocalizedDescription("DisplayDescriptionDataSet"), PropertyOrder(57)]
        [PropertiesComparerIgnore()]
        public override bool DataSet
        {
            // A stored true is reported as false when IsEnabledDataSet is false, for example after
            // the data type changes to Joined. The backing value is not modified, so it takes
            // effect again if the field becomes eligible.
            get
            {
                LayoutFileItemField lLayoutFileItemField = (LayoutFileItemField)mLayoutFileItem;
                bool lDataSet = lLayoutFileItemField.DataSet;

                if (lDataSet == true && IsEnabledDataSet == false)
                {
                    lDataSet = false;
                }

                return (lDataSet);
            }
            // The change test uses the raw stored flag, not the masked getter. Clearing may ask
            // for confirmation first; then the flag is written, length and preset-table checks
            // run, and SetSize runs, all in one transaction. A search-barcode notice follows
            // afterwards.
            set
            {
                LayoutFileItemField lLayoutFileItemField = (LayoutFileItemField)mLayoutFileItem;
                bool lLastValue = lLayoutFileItemField.DataSet;

                if (lLastValue != value)
                {
                    bool lIsPresetLayout;
                    bool lIsTemplate;
                    // With no layout finder, the field counts as neither a preset layout nor a
                    // template, which removes both the length notice and the search-barcode
                    // notice.
                    LayoutItemFinder lLayoutItemFinder = LayoutFinder;

                    if (lLayoutItemFinder == null)
                    {
                        lIsPresetLayout = false;
                        lIsTemplate = false;
                    }
                    else
                    {
                        lIsPresetLayout = lLayoutItemFinder.IsPresetLayout;
                        lIsTemplate = lLayoutItemFinder.IsTemplate;
                    }

                    bool lIsCanceled = false;

                    // This uses the masked getter, so a stored true that is currently masked
                    // clears without asking.
                    if (value == false && DataSet)
                    {
                        ProjectTemplate lProjectTemplate;
                        if (lLayoutItemFinder == null)
                        {
                            lProjectTemplate = null;
                        }
                        else
                        {
                            lProjectTemplate = lLayoutItemFinder.Parent as ProjectTemplate;
                        }
                        // If there is no template, the null-conditional turns the comparison into
                        // null > 0, which is false, so no dialog appears. The dialog defaults to
                        // Cancel (Button2).
                        if (lProjectTemplate?.Presets.Count > 0)
                        {
                            System.Windows.Forms.DialogResult lDialogResult = System.Windows.Forms.MessageBox.Show(DalleTroResource.MessageString.DataSetConfirmation,
                                LibraryConfiguration.Default.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OKCancel,
                                System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button2);
                            if (lDialogResult == System.Windows.Forms.DialogResult.Cancel)
                            {
                                lIsCanceled = true;
                            }
                        }
                    }

                    if (lIsCanceled)
                    {
                        // On Cancel nothing is written and no transaction is opened; the item is
                        // only redrawn so the editor shows the unchanged value again.
                        OnRedrawItem();
                    }
                    else
                    {
                        LayoutUndoTransaction lUndoTransaction = StartTransaction();

                        try
                        {
                            // Captured before the write, so the notice below fires only when the
                            // length becomes editable because of this change (false before, true
                            // after).
                            bool lIsEnabledLength = IsEnabledLength;
                            SetFieldValue(lUndoTransaction, mLayoutFileItem, "DataSet", value);

                            // The length notice is limited to preset layouts that do not use table
                            // conversion.
                            if (lIsPresetLayout && TableConversion == false)
                            {
                                if (lIsEnabledLength == false && IsEnabledLength == true)
                                {
                                    System.Windows.Forms.MessageBox.Show(DalleTroResource.MessageString.DataSetLengthConfirmation,
                                        LibraryConfiguration.Default.ApplicationTitle,
                                        System.Windows.Forms.MessageBoxButtons.OK,
                                        System.Windows.Forms.MessageBoxIcon.Information);
                                }
                            }

                            {
                                #region サイズ情報を更新

                                int lLength = lLayoutFileItemField.Length;

                                #endregion
                            }

                            {
                                #region プリセット文字テーブル定義名チェック

                                // Non-null only in a preset layout whose project preset table
                                // holds a user definition matching the name that
                                // PresetTableDefinitionName currently reports.
                                PresetTableDefinition lPresetTableDefinition = PresetTableDefinition;
                                if (lPresetTableDefinition != null)
                                {
                                    ShowWarningForDifferenceOfInputLengthCheck(lPresetTableDefinition);
                                    ShowWarningForDifferenceOfInputCharCheck(lPresetTableDefinition);

                                    // Input data with Fixed text usage and a non-empty Text counts
                                    // as a detected original message. In that case, or with table
                                    // conversion, or when length is not editable, only
                                    // ShowWarningForDifferenceOfLength runs instead of the length
                                    // reconciliation.
                                    bool lIsDetectedOriginalMessage = (DataType == DataTypes.Input)
                                        && (TextUseage == TextUseageTypes.Fixed)
                                        && !string.IsNullOrEmpty(Text);

                                    if (lIsDetectedOriginalMessage == false && TableConversion == false && IsEnabledLength == true)
                                    {
                                        int lDefineLength;
                                        int lTableLength;
                                        {
                                            // The length compared with the table is DataSetLength,
                                            // except for print-quantity items, which use Length.
                                            lDefineLength = DataSetLength;
                                            lTableLength = lPresetTableDefinition.Length;
                                        }
                                        if (this is LayoutItemPrintQuantity)
                                        {
                                            lDefineLength = Length;
                                        }

                                        // Example: a defined length of 8 against a table length of
                                        // 12 gives 8 < 12. Print-quantity items only get a
                                        // warning. Other fields get a Yes/No question, and Yes
                                        // stores Length 12 in the same transaction. When the
                                        // defined length is 12 or more, nothing happens.
                                        if (lDefineLength < lTableLength)
                                        {
                                            if (this is LayoutItemPrintQuantity)
                                            {
                                                string lMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, DalleTroResource.MessageString.PresetTableDefinitionLengthDifferentInvalid, lTableLength, lDefineLength);
                                                System.Windows.Forms.MessageBox.Show(lMessage,
                                                    LibraryConfiguration.Default.ApplicationTitle,
                                                    System.Windows.Forms.MessageBoxButtons.OK,
                                                    System.Windows.Forms.MessageBoxIcon.Warning);
                                            }
                                            else
                                            {
                                                string lMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, DalleTroResource.MessageString.PresetTableDefinitionLengthConfirmation, lTableLength, Name);
                                                System.Windows.Forms.DialogResult lDialogResult = System.Windows.Forms.MessageBox.Show(
                                                    lMessage
                                                    , LibraryConfiguration.Default.ApplicationTitle
                                                    , System.Windows.Forms.MessageBoxButtons.YesNo
                                                    , System.Windows.Forms.MessageBoxIcon.Question
                                                    );
                                                if (lDialogResult == System.Windows.Forms.DialogResult.Yes)
                                                {
                                                    // This length write joins the same undo transaction
                                                    // as the DataSet change, so a single undo reverts
                                                    // both.
                                                    SetFieldValue(lUndoTransaction, mLayoutFileItem, "Length", lTableLength);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Reached when the length reconciliation does not apply;
                                        // the definition's length is then only reported, never
                                        // written.
                                        ShowWarningForDifferenceOfLength(lPresetTableDefinition);
                                    }
                                }

                                #endregion
                            }

                            // Runs after every write above, so the size reflects both the new flag
                            // and any accepted length.
                            SetSize();
                        }
                        finally
                        {
                            CommitTransaction(lUndoTransaction);
                        }
                    }

                    {
                        // Runs after both the canceled and the written path. Turning the flag off
                        // in a preset layout or template shows an exclamation notice when the
                        // field is a search barcode.
                        if (value == false)
                        {
                            if (lIsPresetLayout || lIsTemplate)
                            {
                                if (IsSearchBarcode == true)
                                {
                                    System.Windows.Forms.MessageBox.Show(DalleTroResource.MessageString.DataSetSearchBarcodeConfirmation, LibraryConfiguration.Default.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// プロパティ：
        /// プロパティのEnabledの状態を返す
        /// </summary>
        /// <returns>true－入力可能、false－入力不可</returns>
        [System.ComponentModel.Browsable(false)]
        public virtual bool IsEnabledDataSet
        {
            // The field must belong to a template or preset layout. A preset layout with a Windows
            // font is always excluded. Text and Input data qualify in both kinds of layout;
            // BinaryData qualifies only in templates; Joined and any other type never qualify.
            get
            {
                bool lLayoutIsTemplate;
                bool lLayoutIsPresetLayout;

                {
                    LayoutItemFinder lLayoutItemFinder = LayoutFinder;
                    if (lLayoutItemFinder == null)
                    {
                        lLayoutIsTemplate = false;
                        lLayoutIsPresetLayout = false;
                    }
                    else
                    {
                        lLayoutIsTemplate = lLayoutItemFinder.IsTemplate;
                        lLayoutIsPresetLayout = lLayoutItemFinder.IsPresetLayout;
                    }
                }

                // This early exit comes before the data-type switch, so a Windows-font field in a
                // preset layout is excluded even for Text data.
                if (lLayoutIsPresetLayout
                    && (FontType == FontTypes.WindowsFont))
                {
                    return (false);
                }

                if ((lLayoutIsTemplate || lLayoutIsPresetLayout))
                {
                    switch (DataType)
                    {
                        case DataTypes.Text:
                        case DataTypes.Input:
                            {
                                return (true);
                            }
                        // Example: BinaryData in a preset layout that is not also a template gives
                        // false; in a template it gives true.
                        case DataTypes.BinaryData:
                            {
                                return (lLayoutIsTemplate);
                            }
                        case DataTypes.Joined:
                        default:
                            {
                                return (false);
                            }
                    }
                }
                return (false);
            }
        }

        /// <summary>
        /// プリセット文字テーブル定義名を取得・設定
        /// </summary>
        [System.ComponentModel.Category("Data")]
        [LocalizedDisplayName("DisplayNameFieldPresetTableDefinitionName")]
        [System.ComponentModel.TypeConverter(typeof(PresetTableDefinitionNameConverter))]
        [System.ComponentModel.Browsable(true)]
        public virtual string PresetTableDefinitionName
        {
            // Returns the stored name only when the name is editable and it exists in the project
            // preset table's user definitions. Otherwise it returns an empty string, so the
            // property grid never shows a name that cannot be resolved.
            get
            {
                LayoutFileItemField lLayoutFileItemField = (LayoutFileItemField)mLayoutFileItem;
                string lPresetTableDefinitionName = lLayoutFileItemField.PresetTableDefinitionName;

                // This masking depends on IsEnabledPresetTableDefinitionName, which follows
                // DataSet, which in turn depends on the layout kind and the data type.
                if (!string.IsNullOrEmpty(lPresetTableDefinitionName)
                    && IsEnabledPresetTableDefinitionName == false)
                {
                    lPresetTableDefinitionName = string.Empty;
                }

                if (!string.IsNullOrEmpty(lPresetTableDefinitionName))
                {
                    PresetTable lPresetTable;
                    ProjectItemFinder lProjectItemFinder = ProjectFinder;
                    if (lProjectItemFinder == null)
                    {
                        lPresetTable = null;
                    }
                    else
                    {
                        ProjectPresetTable lProjectPresetTable = lProjectItemFinder.PresetTable;
                        if (lProjectPresetTable == null)
                        {
                            lPresetTable = null;
                        }
                        else
                        {
                            lPresetTable = lProjectPresetTable.GetPresetTable();
                        }
                    }

                    // A missing project finder, preset table or loaded table all give an empty
                    // name, even when a name is stored.
                    if (lPresetTable == null)
                    {
                        lPresetTableDefinitionName = string.Empty;
                    }
                    else
                    {
                        PresetTableDefinition lPresetTableDefinition = null;

                        // The first definition with an exactly equal name (ordinal, case-sensitive
                        // ==) wins. No match empties the name.
                        foreach (PresetTableDefinition lDefinition in lPresetTable.UserDefinitions)
                        {
                            if (lDefinition.Name == lPresetTableDefinitionName)
                            {
                                lPresetTableDefinition = lDefinition;
                                break;
                            }
                        }

                        if (lPresetTableDefinition == null)
                        {
                            lPresetTableDefinitionName = string.Empty;
                        }
                    }
                }

                return (lPresetTableDefinitionName);
            }
            // Unlike most setters here there is no change test, so assigning the same name still
            // records a write and reruns the warnings, the length question and SetSize.
            set
            {
                LayoutUndoTransaction lUndoTransaction = StartTransaction();
                try
                {
                    SetFieldValue(lUndoTransaction, mLayoutFileItem, "PresetTableDefinitionName", value);

                    #region サイズ情報を更新

                    {
                        // Read back through the getters, so this sees the newly written name after
                        // its existence and enabled checks. An unknown name gives null, and then
                        // only SetSize runs.
                        PresetTableDefinition lPresetTableDefinition = PresetTableDefinition;
                        if (lPresetTableDefinition != null)
                        {
                            ShowWarningForDifferenceOfInputLengthCheck(lPresetTableDefinition);
                            ShowWarningForDifferenceOfInputCharCheck(lPresetTableDefinition);

                            bool lIsDetectedOriginalMessage = (DataType == DataTypes.Input)
                                && (TextUseage == TextUseageTypes.Fixed)
                                && !string.IsNullOrEmpty(Text);

                            // Same reconciliation as in DataSet: the definition length is compared
                            // with DataSetLength (Length for print quantity), and the user may
                            // accept the table length for the field.
                            if (lIsDetectedOriginalMessage == false && TableConversion == false && IsEnabledLength == true)
                            {
                                int lDefineLength;
                                int lTableLength;
                                {
                                    lDefineLength = DataSetLength;
                                    lTableLength = lPresetTableDefinition.Length;
                                }
                                if (this is LayoutItemPrintQuantity)
                                {
                                    lDefineLength = Length;
                                }
                                if (lDefineLength < lTableLength)
                                {
                                    if (this is LayoutItemPrintQuantity)
                                    {
                                        string lMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, DalleTroResource.MessageString.PresetTableDefinitionLengthDifferentInvalid, lTableLength, lDefineLength);
                                        System.Windows.Forms.MessageBox.Show(lMessage,
                                            LibraryConfiguration.Default.ApplicationTitle,
                                            System.Windows.Forms.MessageBoxButtons.OK,
                                            System.Windows.Forms.MessageBoxIcon.Warning);
                                    }
                                    else
                                    {
                                        string lMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, DalleTroResource.MessageString.PresetTableDefinitionLengthConfirmation, lTableLength, Name);
                                        System.Windows.Forms.DialogResult lDialogResult = System.Windows.Forms.MessageBox.Show(
                                            lMessage
                                            , LibraryConfiguration.Default.ApplicationTitle
                                            , System.Windows.Forms.MessageBoxButtons.YesNo
                                            , System.Windows.Forms.MessageBoxIcon.Question
                                            );
                                        if (lDialogResult == System.Windows.Forms.DialogResult.Yes)
                                        {
                                            SetFieldValue(lUndoTransaction, mLayoutFileItem, "Length", lTableLength);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                ShowWarningForDifferenceOfLength(lPresetTableDefinition);
                            }
                        }

                        SetSize();
                    }

                    #endregion
                }
                finally
                {
                    CommitTransaction(lUndoTransaction);
                }
            }
        }

        /// <summary>
        /// プロパティ：
        /// プロパティのEnabledの状態を返す
        /// </summary>
        /// <returns>true－入力可能、false－入力不可</returns>
        [System.ComponentModel.Browsable(false)]
        public virtual bool IsEnabledPresetTableDefinitionName
        {
            // Editable only in preset layouts, where it follows the masked DataSet value;
            // everywhere else it is false.
            get
            {
                bool lLayoutIsPresetLayout;
                {
                    LayoutItemFinder lLayoutItemFinder = LayoutFinder;
                    if (lLayoutItemFinder == null)
                    {
                        lLayoutIsPresetLayout = false;
                    }
                    else
                    {
                        lLayoutIsPresetLayout = lLayoutItemFinder.IsPresetLayout;
                    }
                }

                if (lLayoutIsPresetLayout)
                {
                    return (DataSet);
                }

                return (false);
            }
        }

        /// <summary>
        /// プリセット文字テーブル定義を取得
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public PresetTableDefinition PresetTableDefinition
        {
            // Null outside preset layouts or when the project preset table cannot be reached.
            // Otherwise the lookup uses the validated PresetTableDefinitionName, which is empty
            // when the stored name is unknown.
            get
            {
                bool lLayoutIsPresetLayout;
                {
                    LayoutItemFinder lLayoutItemFinder = LayoutFinder;
                    if (lLayoutItemFinder == null)
                    {
                        lLayoutIsPresetLayout = false;
                    }
                    else
                    {
                        lLayoutIsPresetLayout = lLayoutItemFinder.IsPresetLayout;
                    }
                }

                if (lLayoutIsPresetLayout)
                {
                    PresetTable lPresetTable;
                    ProjectItemFinder lProjectItemFinder = ProjectFinder;
                    if (lProjectItemFinder == null)
                    {
                        lPresetTable = null;
                    }
                    else
                    {
                        ProjectPresetTable lProjectPresetTable = lProjectItemFinder.PresetTable;
                        if (lProjectPresetTable == null)
                        {
                            lPresetTable = null;
                        }
                        else
                        {
                            lPresetTable = lProjectPresetTable.GetPresetTable();
                        }
                    }

                    if (lPresetTable == null)
                    {
                        return (null);
                    }

                    // What GetDefinition returns for an empty or unmatched name is decided by
                    // PresetTable; this property passes that result on unchanged.
                    PresetTableDefinition lPresetTableDefinition = lPresetTable.GetDefinition(PresetTableDefinitionName);
                    return (lPresetTableDefinition);
                }

                return (null);
            }
        }

        /// <summary>
        /// データ種別を取得・設定
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldDataType")]
        [System.ComponentModel.Category("Data")]
        [LocalizedDescription("DisplayDescriptionDataType"), System.ComponentModel.DefaultValue(DataTypes.Text), PropertyOrder(58)]
        [ExternalParameterCondition(EditMode.Design)]
        public virtual DataTypes DataType
        {
            // Unmasked read straight from the backing item.
            get
            {
                return ((LayoutFileItemField)mLayoutFileItem).DataType;
            }
            // On a real change: Table is rejected with NotSupportedException; any other type is
            // stored, search-barcode data is refreshed and the size recomputed inside one
            // transaction. Notices and preset warnings follow after the commit.
            set
            {
                LayoutFileItemField lLayoutFileItemField = (LayoutFileItemField)mLayoutFileItem;
                DataTypes lLastValue = lLayoutFileItemField.DataType;
                // Read before the change because the data type decides whether DataSet and the
                // definition name are effective; the old and new definitions are compared below.
                PresetTableDefinition lPresetTableDefinition = PresetTableDefinition;

                if (lLastValue != value)
                {
                    // Captured before the change so the Input notice below fires only when the
                    // length becomes editable because of this change.
                    bool lIsEnabledLength = IsEnabledLength;

                    LayoutUndoTransaction lUndoTransaction = StartTransaction();
                    try
                    {
                        {
                            switch (value)
                            {
                                case DataTypes.Table:
                                    {
                                        // This is thrown inside the try, so the finally still
                                        // commits the transaction, with nothing written.
                                        throw new System.NotSupportedException();
                                    }
                                default:
                                    {
                                        SetFieldValue(lUndoTransaction, lLayoutFileItemField, "DataType", value);

                                        try
                                        {
                                            // A WarningException from the barcode update is shown
                                            // and the change stays. Any other exception rolls the
                                            // transaction back and is rethrown.
                                            UpdateSearchBarcode(false);
                                        }
                                        catch (System.ComponentModel.WarningException e)
                                        {
                                            System.Windows.Forms.MessageBox.Show(e.Message,
                                                LibraryConfiguration.Default.ApplicationTitle,
                                                System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Warning);
                                        }
                                        catch
                                        {
                                            RollbackTransaction(lUndoTransaction);
                                            throw;
                                        }

                                        break;
                                    }
                            }
                        }

                        #region アイテムのサイズ狡稱

                        SetSize();

                        #endregion
                    }
                    finally
                    {
                        CommitTransaction(lUndoTransaction);
                    }

                    // Switching to Input in a field without table conversion tells the user that
                    // the length is now editable. Print-quantity items are excluded.
                    if (value == DataTypes.Input)
                    {
                        #region 入力データの制限によって設定できない可能性がある設定を警告

                        if (TableConversion == false)
                        {
                            if (lIsEnabledLength == false && IsEnabledLength == true)
                            {
                                if ((this is LayoutItemPrintQuantity) == false)
                                {
                                    System.Windows.Forms.MessageBox.Show(DalleTroResource.MessageString.DataTypeInputLengthConfirmation, LibraryConfiguration.Default.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                }
                            }
                        }

                        #endregion
                    }

                    #region サイズ情報を更新

                    // Example: in a preset layout, changing Joined to Text makes IsEnabledDataSet
                    // true. A stored DataSet true and a stored name then take effect, the old
                    // definition is null and the new one is not, so all three warnings run.
                    PresetTableDefinition lNewPresetTableDefinition = PresetTableDefinition;
                    if (lNewPresetTableDefinition != null)
                    {
                        bool lIsDetectedOriginalMessage = (value == DataTypes.Input)
                            && (TextUseage == TextUseageTypes.Fixed)
                            && !string.IsNullOrEmpty(Text);

                        // The input-length and length-difference warnings run when a definition
                        // newly applies or an original message is detected. The character warning
                        // at the next check runs only when the definition is new.
                        if (lPresetTableDefinition == null || lIsDetectedOriginalMessage)
                        {
                            ShowWarningForDifferenceOfInputLengthCheck(lNewPresetTableDefinition);
                        }

                        if (lPresetTableDefinition == null)
                        {
                            ShowWarningForDifferenceOfInputCharCheck(lNewPresetTableDefinition);
                        }

                        if (lPresetTableDefinition == null || lIsDetectedOriginalMessage)
                        {
                            ShowWarningForDifferenceOfLength(lNewPresetTableDefinition);
                        }
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// プロパティ：
        /// プロパティのEnabledの状態を返す
        /// </summary>
        /// <returns>true－入力可能、false－入力不可</returns>
        [System.ComponentModel.Browsable(false)]
        public virtual bool IsEnabledDataType
        {
            // Always true at this level; subclasses may override it.
            get
            {
                return (true);
            }
        }

        /// <summary>
        /// 文字データ指定に変更可能か取得
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsEnabledDataTypeText
        {
            // Each IsEnabledDataTypeXxx follows this pattern: call the matching Check method and
            // map any exception to false. The Check methods are virtual, so a subclass can add
            // conditions by throwing.
            get
            {
                try
                {
                    CheckEnabledDataTypeText();
                    return (true);
                }
                catch
                {
                    return (false);
                }
            }
        }

        /// <summary>
        /// No restriction at this level, so Text is selectable unless a subclass override throws.
        /// </summary>
        public virtual void CheckEnabledDataTypeText()
        {
            //特に禁止条件なし
        }

        /// <summary>
        /// バイナリーデータ指定に変更可能か取得
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsEnabledDataTypeBinaryData
        {
            get
            {
                try
                {
                    CheckEnabledDataTypeBinaryData();
                    return (true);
                }
                catch
                {
                    return (false);
                }
            }
        }

        /// <summary>
        /// BinaryData is refused for Windows fonts when font embedding is on, and for
        /// search-barcode fields.
        /// </summary>
        public virtual void CheckEnabledDataTypeBinaryData()
        {
            // If Settings is null, Settings?.FontEmbedding == true is false, so a Windows font
            // without settings can still use BinaryData.
            if (FontType == FontTypes.WindowsFont && (Settings?.FontEmbedding == true))
            {
                throw new System.InvalidOperationException(DalleTroResource.ErrorMessage.InvalidDataTypeError);
            }

            if (IsSearchBarcode)
            {
                throw new System.InvalidOperationException(DalleTroResource.ErrorMessage.InvalidDataTypeError);
            }
        }

        /// <summary>
        /// 拡張文字データ指定に変更可能か取得
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsEnabledDataTypeExChar
        {
            get
            {
                try
                {
                    CheckEnabledDataTypeExChar();
                    return (true);
                }
                catch
                {
                    return (false);
                }
            }
        }

        /// <summary>
        /// Extended-character data requires a printer font. When both the printer font info and the
        /// ExChar info are known, the font number must be listed in FontNos. Table conversion and
        /// search barcodes are refused.
        /// </summary>
        public virtual void CheckEnabledDataTypeExChar()
        {
            {
                if (FontType == FontTypes.PrinterFont)
                {
                    PrinterFontInfo lUsePrinterFontInfo;
                    PrinterExCharInfo lPrinterExCharInfo;
                    {
                        PrinterInfo lPrinterInfo = PrinterInfo;
                        if (lPrinterInfo == null)
                        {
                            lUsePrinterFontInfo = null;
                            lPrinterExCharInfo = null;
                        }
                        else
                        {
                            lUsePrinterFontInfo = lPrinterInfo.GetFont(PrinterFontNo);
                            lPrinterExCharInfo = lPrinterInfo.ExCharInfo;
                        }
                    }
                    // Without printer info, or when the font number is not found, this check is
                    // skipped and the field passes it.
                    if ((lUsePrinterFontInfo != null && lPrinterExCharInfo != null) && (lPrinterExCharInfo.FontNos.Contains(lUsePrinterFontInfo.No) == false))
                    {
                        throw new System.InvalidOperationException(DalleTroResource.ErrorMessage.InvalidDataTypeError);
                    }

                    if (TableConversion)
                    {
                        throw new System.InvalidOperationException(DalleTroResource.ErrorMessage.InvalidDataTypeError);
                    }
                }
                else
                {
                    throw new System.InvalidOperationException(DalleTroResource.ErrorMessage.InvalidDataTypeError);
                }
            }

            if (IsSearchBarcode)
            {
                throw new System.InvalidOperationException(DalleTroResource.ErrorMessage.InvalidDataTypeError);
            }
        }

        /// <summary>
        /// 入力データ指定に変更可能か取得
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsEnabledDataTypeInput
        {
            get
            {
                try
                {
                    CheckEnabledDataTypeInput();
                    return (true);
                }
                catch
                {
                    return (false);
                }
            }
        }

        public virtual void CheckEnabledDataTypeInput()
        {
            // Only printer fonts, or other fonts with font embedding explicitly on, may use Input.
            // A null Settings makes != true true, so it is refused.
            if (FontType != FontTypes.PrinterFont && (Settings?.FontEmbedding != true))
            {
                throw new System.InvalidOperationException(DalleTroResource.ErrorMessage.InvalidDataTypeError);
            }

            if (IsSearchBarcode)
            {
                throw new System.InvalidOperationException(DalleTroResource.ErrorMessage.InvalidDataTypeError);
            }
        }

        /// <summary>
        /// メモリデータ指定に変更可能か取得
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsEnabledDataTypeJoined
        {
            get
            {
                try
                {
                    CheckEnabledDataTypeJoined();
                    return (true);
                }
                catch
                {
                    return (false);
                }
            }
        }

        /// <summary>
        /// Joined uses the same font rule as Input. Search-barcode fields are refused only when the
        /// project does not allow joined items for search barcodes.
        /// </summary>
        public virtual void CheckEnabledDataTypeJoined()
        {
            if (FontType != FontTypes.PrinterFont && (Settings?.FontEmbedding != true))
            {
                throw new System.InvalidOperationException(DalleTroResource.ErrorMessage.InvalidDataTypeError);
            }

            // With no project finder the project setting is taken as true, so search-barcode
            // fields are not refused for this reason.
            bool lUseDataJoinedItemForSearchBarcode;
            {
                ProjectItemFinder lProjectItemFinder = ProjectFinder;
                if (lProjectItemFinder == null)
                {
                    lUseDataJoinedItemForSearchBarcode = true;
                }
                else
                {
                    lUseDataJoinedItemForSearchBarcode = lProjectItemFinder.UseDataJoinedItemForSearchBarcode;
                }
            }
            
            // This throws a message specific to search barcodes rather than the generic data-type
            // error.
            if (lUseDataJoinedItemForSearchBarcode == false && IsSearchBarcode)
            {
                throw new System.InvalidOperationException(DalleTroResource.ErrorMessage.InvalidDataTypeJoinedForSearchBarcode);
            }
        }

        /// <summary>
        /// 参照データ指定に変更可能か取得
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsEnabledDataTypeReference
        {
            get
            {
                try
                {
                    CheckEnabledDataTypeReference();
                    return (true);
                }
                catch
                {
                    return (false);
                }
            }
        }

        /// <summary>
        /// Same conditions as Input: a printer font or embedding explicitly on, and no search
        /// barcode.
        /// </summary>
        public virtual void CheckEnabledDataTypeReference()
        {
            if (FontType != FontTypes.PrinterFont && (Settings?.FontEmbedding != true))
            {
                throw new System.InvalidOperationException(DalleTroResource.ErrorMessage.InvalidDataTypeError);
            }

            if (IsSearchBarcode)
            {
                throw new System.InvalidOperationException(DalleTroResource.ErrorMessage.InvalidDataTypeError);
            }
        }

        /// <summary>
        /// ユーザー定義文字を含む参照データ指定に変更可能か取得
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsEnabledDataTypeReferenceUserDefinition
        {
            // Runs CheckEnabledDataTypeReference, so the result always equals
            // IsEnabledDataTypeReference.
            get
            {
                try
                {
                    CheckEnabledDataTypeReference();
                    return (true);
                }
                catch
                {
                    return (false);
                }
            }
        }

        /// <summary>
        /// データを取得・設定
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldText")]
        [System.ComponentModel.Category("Data")]
        [LocalizedDescription("DisplayDescriptionText"), System.ComponentModel.DefaultValue(""), PropertyOrder(59)]
        [System.ComponentModel.Editor(typeof(FieldMultilineTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [ExternalParameterCondition(EditMode.Design)]
        public virtual string Text
        {
            // When a reference field is set, the text comes from that field's Text getter, which
            // may itself follow a further reference. Otherwise the stored text is returned, except
            // for Text data using table conversion on a system-type project table, which reads
            // "0".
            get
            {
                string lText;

                LayoutItemField lReferenceField = ReferenceField;
                if (lReferenceField == null)
                {
                    switch (DataType)
                    {
                        case DataTypes.Text:
                            {
                                if (TableConversion)
                                {
                                    ProjectTable lProjectTable;
                                    {
                                        ProjectItemFinder lProjectItemFinder = ProjectFinder;
                                        if (lProjectItemFinder == null)
                                        {
                                            lProjectTable = null;
                                        }
                                        else
                                        {
                                            lProjectTable = lProjectItemFinder.GetProjectTable(TableNo);
                                        }
                                    }
                                    // A missing project finder or table makes lProjectTable null,
                                    // and then the stored text is returned.
                                    if (lProjectTable != null && lProjectTable.TableType == TableTypes.System)
                                    {
                                        lText = "0";
                                    }
                                    else
                                    {
                                        lText = ((LayoutFileItemField)mLayoutFileItem).Text;
                                    }
                                }
                                else
                                {
                                    lText = ((LayoutFileItemField)mLayoutFileItem).Text;
                                }
                                break;
                            }
                        default:
                            {
                                lText = ((LayoutFileItemField)mLayoutFileItem).Text;
                                break;
                            }
                    }
                }
                else
                {
                    // The stored text of this field is ignored entirely while a reference field
                    // exists.
                    lText = lReferenceField.Text;
                }
                

                return lText;
            }
            // On a real change the new Length is computed, the value is checked, the text and
            // length are written, search-barcode data is refreshed and the size recomputed. A
            // WarningException from these steps is only shown. After the commit, Text data with an
            // empty value throws NoDataException, and otherwise preset-table warnings run.
            set
            {
                LayoutFileItemField lLayoutFileItemField = (LayoutFileItemField)mLayoutFileItem;
                string lLastValue = lLayoutFileItemField.Text;

                if (lLastValue != value)
                {
                    LayoutUndoTransaction lUndoTransaction = StartTransaction();
                    int lTriggeringLength;
                    int lCalculatedLength;
                    int lLengthMax;
                    int lByteCount;

                    try
                    {
                        // LengthMax caps the computed length and the stored Length sets its floor,
                        // so for Text data the field never shrinks below its current length.
                        lLengthMax = LengthMax;
                        {
                            lTriggeringLength = lLayoutFileItemField.Length;
                        }
                        // Example: 5 encoded bytes, a stored length of 3 and a maximum of 10 give
                        // max(5,3) = 5 and min(5,10) = 5. With 15 bytes the result is min(15,10) =
                        // 10. Other data types keep the stored length.
                        switch (DataType)
                        {
                            case DataTypes.Text:
                                {
                                    {
                                        lByteCount = Encoding.GetByteCount(value);
                                        int lMaxLength = System.Math.Max(lByteCount, lTriggeringLength);
                                        lCalculatedLength = System.Math.Min(lMaxLength, lLengthMax);
                                    }

                                    break;
                                }
                            default:
                                {
                                    lCalculatedLength = lTriggeringLength;
                                    break;
                                }
                        }

                        System.ComponentModel.PropertyDescriptor lTextPropertyDescriptor = TypeDescriptorUtility.GetProperty(this, "Text", false);
                        // Tells the input check whether this value matches mInputValue, the value
                        // already entered during editing.
                        bool lEditingAlreadyEntered = mInputValue == value;
                        try
                        {
                            // A WarningException from this check skips both writes and reaches the
                            // outer catch, so the value is not stored.
                            // CharNotInRangePrinterFontException goes to the inner catch instead.
                            PropertyInputCheck.CheckInputText(value, this, lEditingAlreadyEntered, lTextPropertyDescriptor);
                            SetFieldValue(lUndoTransaction, mLayoutFileItem, "Text", value);
                            SetFieldValue(lUndoTransaction, mLayoutFileItem, "Length", lCalculatedLength);

                            #region アイテムのサイズ・変数を更新

                            try
                            {
                                UpdateSearchBarcode(false);
                            }
                            catch (System.ComponentModel.WarningException e)
                            {
                                System.Windows.Forms.MessageBox.Show(e.Message,
                                    LibraryConfiguration.Default.ApplicationTitle,
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Warning);
                            }
                            catch
                            {
                                RollbackTransaction(lUndoTransaction);
                                throw;
                            }
                            SetSize();

                            #endregion
                        }
                        catch (CharNotInRangePrinterFontException)
                        {
                            // Text outside the printer font's character range is still stored with
                            // its length, and the size is updated; the exception is then rethrown
                            // to the caller.
                            SetFieldValue(lUndoTransaction, mLayoutFileItem, "Text", value);
                            SetFieldValue(lUndoTransaction, mLayoutFileItem, "Length", lCalculatedLength);

                            #region アイテムのサイズ・変数を更新

                            try
                            {
                                UpdateSearchBarcode(false);
                            }
                            catch (System.ComponentModel.WarningException e)
                            {
                                System.Windows.Forms.MessageBox.Show(e.Message,
                                    LibraryConfiguration.Default.ApplicationTitle,
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Warning);
                            }
                            catch
                            {
                                RollbackTransaction(lUndoTransaction);
                                throw;
                            }
                            SetSize();

                            #endregion

                            // The rethrow passes through the outer catch, which only handles
                            // WarningException, but the finally still commits the writes above.
                            throw;
                        }
                    }
                    catch (System.ComponentModel.WarningException e)
                    {
                        // Warnings become a message box and the setter goes on to commit and to
                        // the checks below.
                        System.Windows.Forms.MessageBox.Show(e.Message,
                            LibraryConfiguration.Default.ApplicationTitle,
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                    finally
                    {
                        CommitTransaction(lUndoTransaction);
                    }

                    // Thrown after the commit, so an empty value stays stored and the exception
                    // only reports it. The preset warnings below are skipped in that case.
                    if (DataType == DataTypes.Text)
                    {
                        if (string.IsNullOrEmpty(value))
                        {
                            throw new NoDataException(DalleTroResource.ErrorMessage.NoPrintData);
                        }
                    }

                    #region サイズ情報を更新

                    // For Input data with Fixed usage, the warnings depend on whether the
                    // detected-original-message state changed between the old and the new text.
                    PresetTableDefinition lPresetTableDefinition = PresetTableDefinition;
                    if (lPresetTableDefinition != null)
                    {
                        // Example: old "" and new "ABC" give false and true, a change, so both
                        // warnings run. Old "A" and new "B" give true and true, so only the length
                        // warning runs. Any other data type gives false on both sides, so no
                        // warning runs.
                        bool lIsDetectedOriginalMessageMatched = (DataType == DataTypes.Input)
                            && (TextUseage == TextUseageTypes.Fixed)
                            && !string.IsNullOrEmpty(lLastValue);

                        bool lIsDetectedOriginalAndCurrentText = (DataType == DataTypes.Input)
                            && (TextUseage == TextUseageTypes.Fixed)
                            && !string.IsNullOrEmpty(value);

                        // The input-length warning runs only when the detection state flips.
                        if (lIsDetectedOriginalMessageMatched != lIsDetectedOriginalAndCurrentText)
                        {
                            ShowWarningForDifferenceOfInputLengthCheck(lPresetTableDefinition);
                        }

                        // The length warning runs on a flip, or whenever the new text keeps the
                        // detection active.
                        if (lIsDetectedOriginalMessageMatched != lIsDetectedOriginalAndCurrentText
                            || lIsDetectedOriginalAndCurrentText)
                        {
                            ShowWarningForDifferenceOfLength(lPresetTableDefinition);
                        }
                    }

                    #endregion
                }
            }
        }

        /// <summary>
        /// 設定データを取得・設定
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public virtual string DataSetText
        {
            // Raw stored text, with no reference-field or table-conversion handling, unlike Text.
            get
            {
                return ((LayoutFileItemField)mLayoutFileItem).Text;
            }
            // Has no change test and does not touch Length, SetSize or search-barcode data; only
            // the text is written, under CheckInputDataSetText with the field's Name.
            set
            {
                LayoutUndoTransaction lUndoTransaction = StartTransaction();

                try
                {
                    try
                    {
                        // Any exception from the check other than the character-range one skips
                        // the write and propagates after the commit.
                        PropertyInputCheck.CheckInputDataSetText(value, this, Name);
                        SetFieldValue(lUndoTransaction, mLayoutFileItem, "Text", value);
                    }
                    catch (CharNotInRangePrinterFontException e)
                    {
                        // Out-of-range characters are still stored before the exception is passed
                        // on, matching the Text setter.
                        SetFieldValue(lUndoTransaction, mLayoutFileItem, "Text", value);
                        throw e;
                    }
                }
                finally
                {
                    CommitTransaction(lUndoTransaction);
                }

                // As in Text, empty data for a Text field is reported only after the value has
                // been committed.
                if (DataType == DataTypes.Text)
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        throw new NoDataException(DalleTroResource.ErrorMessage.NoPrintData);
                    }
                }
            }
        }

        #endregion
    }
}
