/*
 * Copies the settings of the selected layout object into the controls of the data and display
 * group boxes of the property window. Four data-setup methods each fill one variant of the data
 * group box from a single LayoutItemField. The variants differ in whether the data is a rich text
 * box or a combo box, and in whether there is a preset table definition combo.
 * GroupBoxDisplayFieldSetup fills the display group box from a single field, and hands any other
 * CurrentObject to GroupBoxDisplayFieldMultipleSetup, which merges flags across a selection list
 * or group. Most controls take Enabled from the item's matching IsEnabled property and their value
 * from the matching property, and exceptions are shown in a message box instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using DalleTro.Elements;
using DalleTro.Files;
using SylaRio.Language;
using SylaRio.Properties;

namespace SylaRio
{
	/// <summary>
	/// データ タブ ウインドウを表すクラスです。
	/// </summary>
	public partial class PropertyDataWindow : DockContent, IMessageFilter, PropertyDataDialog.INotifyPropertyValueChanged,
		PropertyDataDialog.INotifyPropertyFontValueChanged, PropertyDataDialog.INotifyPropertyVerticalRelativePositionValueChanged
	{
        #region データ グループボックスメソッド

        /// <summary>
        /// データ グループボックスの情報をセットアップする
        /// (従来の①固定値 / ②直接入力 / ⑤他の項目参照 / ⑥システム変数 で使う)
        /// </summary>
        private void GroupBoxDataSetup()
        {
            // Any exception from the model getters or the combo helper is caught below and shown
            // with the application title. Controls already assigned keep their new values, and the
            // rest keep whatever they showed before.
            try
            {
                // Only a single field is handled here. For null, a selection list or a group, the
                // method does nothing and the controls keep their previous state.
                if (this.CurrentObject is LayoutItemField)
                {
                    LayoutItemField layoutItemField = this.CurrentObject as LayoutItemField;

                    #region データ

                    // Enabled and Text are set independently, so the item's text is still shown
                    // when editing is not allowed.
                    richTextBoxData.Enabled = layoutItemField.IsEnabledText;
                    richTextBoxData.Text = layoutItemField.Text;

                    #endregion

                    #region 単品印字

                    checkBoxDataSet.Enabled = layoutItemField.IsEnabledDataSet;
                    checkBoxDataSet.Checked = layoutItemField.DataSet;

                    #endregion

                    #region ボタン 解説ダイアログを開く

                    // The as-cast gives null for fields that are not command fields. The detail
                    // button is then enabled only through IsEnabledTextUseage, while command
                    // fields can also enable it through IsEnabledEscapeString.
                    LayoutItemCommandField layoutItemCommandField = layoutItemField as LayoutItemCommandField;
                    this.buttonDataDetail.Enabled = layoutItemField.IsEnabledTextUseage 
                        || (layoutItemCommandField != null && layoutItemCommandField.IsEnabledEscapeString);

                    #endregion
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// データ グループボックスの情報をセットアップする
        /// (新しい⑧定義表使用 で使う)
        /// </summary>
        private void GroupBoxDataPresetLayoutSetup()
        {
            // Same steps as GroupBoxDataSetup, but with the preset-layout controls and the extra
            // preset table definition combo.
            try
            {
                if (this.CurrentObject is LayoutItemField)
                {
                    LayoutItemField layoutItemField = this.CurrentObject as LayoutItemField;

                    #region データ

                    richTextBoxDataPresetLayout.Enabled = layoutItemField.IsEnabledText;
                    richTextBoxDataPresetLayout.Text = layoutItemField.Text;

                    #endregion

                    #region 単品印字

                    checkBoxDataSetPresetLayout.Enabled = layoutItemField.IsEnabledDataSet;
                    checkBoxDataSetPresetLayout.Checked = layoutItemField.DataSet;

                    #endregion

                    #region 文字情報 定義レイアウト

                    comboBoxPresetTableDefinition.Enabled = layoutItemField.IsEnabledPresetTableDefinitionName;
                    // The helper fills the combo for the PresetTableDefinitionName property using
                    // the designer Site and the current value.
                    ComboBoxListHelper.CreateItemComboBoxProperty(comboBoxPresetTableDefinition, layoutItemField,
                        "PresetTableDefinitionName", this.Site, layoutItemField.PresetTableDefinitionName, false);
                    // Added after the helper call, so the add-new entry comes after the entries
                    // the helper put in the list.
                    comboBoxPresetTableDefinition.Items.Add(Strings.PresetTableDefinitionAddNew);
                    // The current definition name is written after the list is built, including
                    // the add-new entry.
                    comboBoxPresetTableDefinition.SelectedText = layoutItemField.PresetTableDefinitionName;

                    #endregion

                    #region ボタン 解説ダイアログを開く

                    // Same rule as the other data variant: text usage explanation, or escape
                    // strings on a command field.
                    LayoutItemCommandField layoutItemCommandField = layoutItemField as LayoutItemCommandField;
                    this.buttonDataDetailPresetLayout.Enabled = layoutItemField.IsEnabledTextUseage
                        || (layoutItemCommandField != null && layoutItemCommandField.IsEnabledEscapeString);

                    #endregion
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// データ グループボックスの情報をセットアップする
        /// (⑦システム変数一覧 で使う)
        /// </summary>
        private void GroupBoxDataGraphicFieldSetup()
        {
            // Variant for a field whose data is chosen from a combo instead of typed into a rich
            // text box.
            try
            {
                if (this.CurrentObject is LayoutItemField)
                {
                    LayoutItemField layoutItemField = this.CurrentObject as LayoutItemField;
                    // データ
                    comboBoxData.Enabled = layoutItemField.IsEnabledText;
                    // Unlike the definition combos, this call binds the Text property and passes
                    // true as the last argument.
                    ComboBoxListHelper.CreateItemComboBoxProperty(comboBoxData, layoutItemField,
                        "Text", this.Site, layoutItemField.Text, true);
                    // The field's text is written after the helper has built the list.
                    comboBoxData.SelectedText = layoutItemField.Text;
                    // 単品印字
                    checkBoxDataSetGraphicField.Enabled = layoutItemField.IsEnabledDataSet;
                    checkBoxDataSetGraphicField.Checked = layoutItemField.DataSet;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// データ グループボックスの情報をセットアップする
        /// (⑧定義表使用_⑦システム変数一覧 で使う)
        /// </summary>
        private void GroupBoxDataGraphicFieldPresetLayoutSetup()
        {
            try
            {
                // Combines the graphic-field data combo with the preset definition combo. Both
                // combos are filled by the same helper in the same order as in the two methods
                // above.
                if (this.CurrentObject is LayoutItemField)
                {
                    LayoutItemField layoutItemField = this.CurrentObject as LayoutItemField;
                    // データ
                    comboBoxDataPresetLayout.Enabled = layoutItemField.IsEnabledText;
                    ComboBoxListHelper.CreateItemComboBoxProperty(comboBoxDataPresetLayout, layoutItemField,
                        "Text", this.Site, layoutItemField.Text, true);
                    // Written after the list is built, as in GroupBoxDataGraphicFieldSetup.
                    comboBoxDataPresetLayout.SelectedText = layoutItemField.Text;
                    // 単品印字
                    checkBoxDataSetGraphicFieldPresetLayout.Enabled = layoutItemField.IsEnabledDataSet;
                    checkBoxDataSetGraphicFieldPresetLayout.Checked = layoutItemField.DataSet;
                    // 文字情報 定義レイアウト
                    comboBoxPresetTableDefinitionGraphicField.Enabled = layoutItemField.IsEnabledPresetTableDefinitionName;
                    // Same definition combo handling as GroupBoxDataPresetLayoutSetup, on the
                    // graphic-field control.
                    ComboBoxListHelper.CreateItemComboBoxProperty(comboBoxPresetTableDefinitionGraphicField, layoutItemField,
                        "PresetTableDefinitionName", this.Site, layoutItemField.PresetTableDefinitionName, false);
                    // Appended after the helper's entries, so the add-new choice comes after the
                    // entries the helper added.
                    comboBoxPresetTableDefinitionGraphicField.Items.Add(Strings.PresetTableDefinitionAddNew);
                    comboBoxPresetTableDefinitionGraphicField.SelectedText = layoutItemField.PresetTableDefinitionName;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region 表示グループボックスメソッド

        /// <summary>
        /// 表示グループボックスの情報をセットアップする
        /// </summary>
        private void GroupBoxDisplayFieldSetup()
        {
            try
            {
                // The remaining steps assume one field. A list or a group goes to the merged
                // setup, and its result is not followed by any single-field step.
                if (!(this.CurrentObject is LayoutItemField))
                {
                    GroupBoxDisplayFieldMultipleSetup();
                    return;
                }

                LayoutItemField layoutItemField = this.CurrentObject as LayoutItemField;

                #region フォント名
                
                // The font name combo is filled from FontNameForGui.
                ComboBoxListHelper.CreateItemComboBoxProperty(this.cmbFontName, layoutItemField,
                    "FontNameForGui", this.Site, layoutItemField.FontNameForGui, false);
                // No IsEnabled property is consulted here. The combo is usable only when the
                // helper produced at least one entry, and the null check covers an Items
                // collection that is not there.
                this.cmbFontName.Enabled = this.cmbFontName.Items != null && this.cmbFontName.Items.Count > 0;
                #endregion

                #region サイズ（縦）。

                this.cmbFontHeight.Enabled = layoutItemField.IsEnabledFontHeightPt;
                // The height combo and unit label depend on the tool type. FITool and
                // BarlabeTempoTool always use the PtTimes property and unit, and ELabeDesigner
                // chooses between Pt and PtTimes by the main frame's UsePt. Any other tool type
                // binds FontHeightPt and leaves labelFontHeightUnit as it was.
                switch (Settings.Default.ToolType)
                {
                case ToolTypes.FITool:
                case ToolTypes.BarlabeTempoTool:
                    ComboBoxListHelper.CreateItemComboBoxProperty(this.cmbFontHeight, layoutItemField,
                        "FontHeightPtTimes", this.Site, layoutItemField.FontHeightPtTimes, false);
                    this.labelFontHeightUnit.Text = layoutItemField.FontSizeUnitPtTimes;
                    break;
                case ToolTypes.ELabeDesigner:
                    // Requires the window to be hosted in an MdiMainFrame, because the parent form
                    // is cast to read UsePt.
                    if (((MdiMainFrame)this.ParentForm).UsePt)
                    {
                        ComboBoxListHelper.CreateItemComboBoxProperty(this.cmbFontHeight, layoutItemField,
                            "FontHeightPt", this.Site, layoutItemField.FontHeightPt, false);
                        this.labelFontHeightUnit.Text = layoutItemField.FontSizeUnitPt;
                    }
                    else
                    {
                        ComboBoxListHelper.CreateItemComboBoxProperty(this.cmbFontHeight, layoutItemField,
                            "FontHeightPtTimes", this.Site, layoutItemField.FontHeightPtTimes, false);
                        this.labelFontHeightUnit.Text = layoutItemField.FontSizeUnitPtTimes;
                    }
                    break;
                default:
                    ComboBoxListHelper.CreateItemComboBoxProperty(this.cmbFontHeight, layoutItemField,
                        "FontHeightPt", this.Site, layoutItemField.FontHeightPt, false);
                    break;
                }
                #endregion

                #region サイズ（横）

                // The width follows the same tool-type rules as the height, but every width call
                // passes true as the last helper argument where the height calls pass false.
                this.cmbFontWidth.Enabled = layoutItemField.IsEnabledFontWidthPt;
                switch (Settings.Default.ToolType)
                {
                case ToolTypes.FITool:
                case ToolTypes.BarlabeTempoTool:
                    ComboBoxListHelper.CreateItemComboBoxProperty(this.cmbFontWidth, layoutItemField,
                        "FontWidthPtTimes", this.Site, layoutItemField.FontWidthPtTimes, true);
                    this.labelFontWidthUnit.Text = layoutItemField.FontSizeUnitPtTimes;
                    break;
                case ToolTypes.ELabeDesigner:
                    if (((MdiMainFrame)this.ParentForm).UsePt)
                    {
                        ComboBoxListHelper.CreateItemComboBoxProperty(this.cmbFontWidth, layoutItemField,
                            "FontWidthPt", this.Site, layoutItemField.FontWidthPt, true);
                        this.labelFontWidthUnit.Text = layoutItemField.FontSizeUnitPt;
                    }
                    else
                    {
                        ComboBoxListHelper.CreateItemComboBoxProperty(this.cmbFontWidth, layoutItemField,
                            "FontWidthPtTimes", this.Site, layoutItemField.FontWidthPtTimes, true);
                        this.labelFontWidthUnit.Text = layoutItemField.FontSizeUnitPtTimes;
                    }
                    break;
                // As with the height, the default branch does not touch labelFontWidthUnit.
                default:
                    ComboBoxListHelper.CreateItemComboBoxProperty(this.cmbFontWidth, layoutItemField,
                        "FontWidthPt", this.Site, layoutItemField.FontWidthPt, true);
                    break;
                }
                #endregion

                #region 文字間隔

                this.nupFontPitch.Enabled = layoutItemField.IsEnabledCharPitch;
                // The range is widened to include the current pitch, because NumericUpDown rejects
                // a Value outside Minimum..Maximum. For example, with limits 0 and 10 and a stored
                // pitch of 12, Maximum becomes 12 and the value 12 is shown instead of throwing.
                decimal charPitch = layoutItemField.CharPitchPt;
                this.nupFontPitch.Minimum = Math.Min(layoutItemField.CharPitchPtMin, charPitch);
                this.nupFontPitch.Maximum = Math.Max(layoutItemField.CharPitchPtMax, charPitch);
                // Value is assigned last so that it is already inside the widened range.
                this.nupFontPitch.Value = charPitch;
                #endregion

                #region 表示/印字形式

                // Only price items fill the display format combo. For other fields,
                // cmbDisplayFormat keeps whatever items and enabled state it had before.
                LayoutItemPrice layoutItemPrice = layoutItemField as LayoutItemPrice;
                if (layoutItemPrice != null)
                {
                    ComboBoxListHelper.CreateItemComboBoxProperty(this.cmbDisplayFormat, layoutItemPrice,
                        "CurrencyFormatForGui", this.Site, layoutItemPrice.CurrencyFormatForGui, false);
                    this.cmbDisplayFormat.Enabled = layoutItemPrice.IsEnabledCurrencyFormatForGui;
                }
                #endregion

                #region 横位置調整H/V & 縦横

                // 縦書きなら縦位置調整の絵文字に置き換える
                if (layoutItemField.FontVertical)
                {
                    // The icons follow FontVertical, which is also the value cbxSide is checked
                    // with below, so the icons and the check state agree.
                    this.checkBoxAlignLeft.Image = Properties.Resources.ToolAlignmentLeftV;
                    this.checkBoxAlignCenter.Image = Properties.Resources.ToolAlignmentCenterV;
                    this.checkBoxAlignRight.Image = Properties.Resources.ToolAlignmentRightV;
                    this.checkBoxAlignEven.Image = Properties.Resources.ToolAlignmentEvenV;
                    this.cbxSide.Image = Properties.Resources.ToolFontVertical;
                    // Called after each new image is assigned to cbxSide, in both branches.
                    this.TransparentCheckBoxImage(this.cbxSide);

                    // 「横」位置調整のときのツールチップを「縦」位置調整用に切り替える
                    this.toolTip.SetToolTip(this.checkBoxAlignLeft, this.mToolTipJustifyLeftV);
                    // The tooltips are switched together with the icons so that text and image
                    // describe the same orientation.
                    this.toolTip.SetToolTip(this.checkBoxAlignCenter, this.mToolTipJustifyHorizontalCenterV);
                    this.toolTip.SetToolTip(this.checkBoxAlignRight, this.mToolTipJustifyRightV);
                    this.toolTip.SetToolTip(this.checkBoxAlignEven, this.mToolTipJustifyEvenV);
                }
                else
                {
                    // Horizontal text uses the normal alignment and orientation icons.
                    this.checkBoxAlignLeft.Image = Properties.Resources.ToolAlignmentLeft;
                    this.checkBoxAlignCenter.Image = Properties.Resources.ToolAlignmentCenter;
                    this.checkBoxAlignRight.Image = Properties.Resources.ToolAlignmentRight;
                    this.checkBoxAlignEven.Image = Properties.Resources.ToolAlignmentEven;
                    this.cbxSide.Image = Properties.Resources.ToolFontHorizontal;
                    this.TransparentCheckBoxImage(this.cbxSide);

                    // 「縦」位置調整のときのツールチップを「横」位置調整用に切り替える
                    this.toolTip.SetToolTip(this.checkBoxAlignLeft, this.mToolTipJustifyLeft);
                    this.toolTip.SetToolTip(this.checkBoxAlignCenter, this.mToolTipJustifyHorizontalCenter);
                    this.toolTip.SetToolTip(this.checkBoxAlignRight, this.mToolTipJustifyRight);
                    this.toolTip.SetToolTip(this.checkBoxAlignEven, this.mToolTipJustifyEven);
                }
                
                // Each alignment button is enabled on its own from the matching field property.
                this.checkBoxAlignLeft.Enabled = layoutItemField.IsEnabledHorizontalAlignmentForGuiLeft;
                this.checkBoxAlignCenter.Enabled = layoutItemField.IsEnabledHorizontalAlignmentForGuiCenter;
                this.checkBoxAlignRight.Enabled = layoutItemField.IsEnabledHorizontalAlignmentForGuiRight;
                this.checkBoxAlignEven.Enabled = layoutItemField.IsEnabledHorizontalAlignmentForGuiEven;
                // ひとつでも使用可の位置調整があるか
                bool isEnabled4Align = false;
                // Becomes true if at least one of the four alignment buttons is enabled.
                isEnabled4Align = isEnabled4Align || this.checkBoxAlignLeft.Enabled;
                isEnabled4Align = isEnabled4Align || this.checkBoxAlignCenter.Enabled;
                isEnabled4Align = isEnabled4Align || this.checkBoxAlignRight.Enabled;
                isEnabled4Align = isEnabled4Align || this.checkBoxAlignEven.Enabled;

                HorizontalAlignmentTypes horizontalAlignmentForGui = layoutItemField.HorizontalAlignmentForGui;
                // When no alignment button is enabled, all four are shown unchecked. Otherwise
                // only the button that equals HorizontalAlignmentForGui is checked, and a value
                // outside the four cases leaves all of them unchecked.
                this.checkBoxAlignLeft.Checked = isEnabled4Align && horizontalAlignmentForGui == HorizontalAlignmentTypes.Left;
                this.checkBoxAlignCenter.Checked = isEnabled4Align && horizontalAlignmentForGui == HorizontalAlignmentTypes.Center;
                this.checkBoxAlignRight.Checked = isEnabled4Align && horizontalAlignmentForGui == HorizontalAlignmentTypes.Right;
                this.checkBoxAlignEven.Checked = isEnabled4Align && horizontalAlignmentForGui == HorizontalAlignmentTypes.Even;

                // 左ゼロうめ
                this.cbxZero.Enabled = layoutItemField.IsEnabledFillingAlignRightWithZeroForGui;
                // Left zero filling shows the field's FillingAlignRightWithZeroForGui value.
                this.cbxZero.Checked = layoutItemField.FillingAlignRightWithZeroForGui;

                // 縦横
                this.cbxSide.Enabled = layoutItemField.IsEnabledFontVertical;
                // The same FontVertical value that picked the icons above.
                this.cbxSide.Checked = layoutItemField.FontVertical;

                #endregion

                #region 改行 / 自動調整 / 自動縮小

                // Line feed, auto adjust and auto width reduction exist only on text items. For
                // other fields these three checkboxes keep their previous state.
                LayoutItemText layoutItemText = layoutItemField as LayoutItemText;
                if (layoutItemText != null)
                {
                    // 改行
                    this.cbxLine.Enabled = layoutItemText.IsEnabledAutoLineFeed;
                    this.cbxLine.Checked = layoutItemText.AutoLineFeed;

                    // 自動調整
                    this.cbxAutoAdjust.Enabled = layoutItemText.IsEnabledAutoAdjust;
                    this.cbxAutoAdjust.Checked = layoutItemText.AutoAdjust;

                    // 自動縮小
                    this.cbxAutoWidthReduction.Enabled = layoutItemText.IsEnabledAutoWidthReduction;
                    this.cbxAutoWidthReduction.Checked = layoutItemText.AutoWidthReduction;
                }

                #endregion

                #region 反転 / 非印刷

                // 反転
                this.checkBoxReverseField.Enabled = layoutItemField.IsEnabledReverse;
                // The reverse checkbox shows the field's Reverse value directly.
                this.checkBoxReverseField.Checked = layoutItemField.Reverse;

                // 非印字
                this.checkBoxPrintableField.Enabled = layoutItemField.IsEnabledPrintable;
                // The checkbox means not printable, so it shows the inverse of Printable.
                this.checkBoxPrintableField.Checked = !layoutItemField.Printable;

                #endregion
            }
            catch (Exception ex)
            {
                // Also catches exceptions from GroupBoxDisplayFieldMultipleSetup, which has no
                // handler of its own.
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 表示グループボックスの情報をセットアップする(複数選択時)
        /// </summary>
        private void GroupBoxDisplayFieldMultipleSetup()
        {
            // 対象すべてのフォント設定を含むかを調べて、設定GUIに反映する
            this.GroupBoxDisplayFieldMultipleUpdateFont();

            #region 面付け一致 / 左/中央/右/均等割付 の表示

            // 対象すべてがFont設定を持つなら表示を合わせる
            UpdateFaceAndAlignmentTool();
            #endregion

            #region 反転 / 非印刷 / 縦横 / 改行 / 自動調整 / 自動縮小

            // 対象のリストを抽出する
            List<ILayoutLocatedItem> ilayoutLocatedItemList = this.CurrentObject as List<ILayoutLocatedItem>;
            // A multiple selection arrives as a list of located items, and a group arrives as a
            // LayoutGroup. Each gives its own list of layout items below.
            LayoutGroup layoutGroup = this.CurrentObject as LayoutGroup;
            IList<LayoutItem> layoutItemList;
            if (ilayoutLocatedItemList != null)
            {
                // The selected located items are turned into layout items.
                layoutItemList = this.GetSelectedLayoutItems(ilayoutLocatedItemList);
            }
            else if (layoutGroup != null)
            {
                // A group contributes all the layout items it holds.
                layoutItemList = layoutGroup.AllLayoutItems;
            }
            else
            {
                // Any other object gives an empty list, and every flag below then ends up disabled
                // and unchecked.
                layoutItemList = new List<LayoutItem>();
            }

            // 非印刷
            bool isEnabled4Printable = layoutItemList.Count > 0;
            // Both flags start true only when there is at least one item, and the loop can only
            // turn them false.
            bool isChecked4NotPrintable = layoutItemList.Count > 0;

            // 反転（対象の中に可でmしないものがあれば、無効にする（起動しない）
            List<LayoutItem> layoutItemForReverseList = new List<LayoutItem>();

            // 縦横（対象の中に可でmしないものがあれば、無効にする（起動しない）
            List<LayoutItemText> layoutItemForSideList = new List<LayoutItemText>();

            // 改行（対象の中に可でmしないものがあれば、無効にする（起動しない）
            List<LayoutItemText> layoutItemForLineFeedList = new List<LayoutItemText>();

            // 自動調整（対象の中に可でmしないものがあれば、無効にする（起動しない）
            List<LayoutItemText> layoutItemForAutoAdjustList = new List<LayoutItemText>();

            // 自動縮小（対象の中に可でmしないものがあれば、無効にする（起動しない）
            List<LayoutItemText> layoutItemForAutoWidthReductionList = new List<LayoutItemText>();       

            // One pass handles printability on every item and collects, for each other feature,
            // only the items that have that feature enabled.
            foreach (LayoutItem layoutItem in layoutItemList)
            {
                #region 非印刷のチェック

                // The printable box is usable only if every item allows it, and checked only if
                // every item is non-printable. For example, with three items of which one is
                // printable, the box shows unchecked.
                isEnabled4Printable = isEnabled4Printable && layoutItem.IsEnabledPrintable;
                isChecked4NotPrintable = isChecked4NotPrintable && !layoutItem.Printable;

                #endregion

                #region 反転のチェック

                // Items that cannot reverse are skipped rather than disabling the box, unlike
                // printability above.
                if (layoutItem.IsEnabledReverse)
                {
                    layoutItemForReverseList.Add(layoutItem);
                }

                #endregion

                #region 以降のチェックは、文字列型のオブジェクトなら

                // Items that are not text items add nothing to the orientation, line feed, adjust
                // or reduction lists.
                LayoutItemText layoutItemText = layoutItem as LayoutItemText;
                if (layoutItemText != null)
                {
                    #region 縦横のチェック

                    // Only text items whose orientation can be changed are collected.
                    if (layoutItemText.IsEnabledFontVertical)
                    {
                        layoutItemForSideList.Add(layoutItemText);
                    }
                    #endregion

                    #region 改行のチェック

                    // Only text items that allow automatic line feed are collected.
                    if (layoutItemText.IsEnabledAutoLineFeed)
                    {
                        layoutItemForLineFeedList.Add(layoutItemText);
                    }

                    #endregion

                    #region 自動調整のチェック

                    // Only text items that allow auto adjust are collected.
                    if (layoutItemText.IsEnabledAutoAdjust)
                    {
                        layoutItemForAutoAdjustList.Add(layoutItemText);
                    }

                    #endregion

                    #region 自動縮小のチェック

                    // Only text items that allow auto width reduction are collected.
                    if (layoutItemText.IsEnabledAutoWidthReduction)
                    {
                        layoutItemForAutoWidthReductionList.Add(layoutItemText);
                    }

                    #endregion

                }

                #endregion
            }

            #region 非印刷のGUIチェック

            // Reflects the merged printable result computed in the loop.
            this.checkBoxPrintableField.Enabled = isEnabled4Printable;
            this.checkBoxPrintableField.Checked = isChecked4NotPrintable;

            #endregion

            #region 反転のGUIチェック

            // The box is enabled when at least one item can reverse. The list holds only items
            // whose IsEnabledReverse was true, so the loop repeats that test.
            bool isEnabled4Reverse = layoutItemForReverseList.Count > 0;
            bool isChecked4Reverse = layoutItemForReverseList.Count > 0;

            foreach (LayoutItem layoutItemForReverse in layoutItemForReverseList)
            {
                isEnabled4Reverse = isEnabled4Reverse && layoutItemForReverse.IsEnabledReverse;
                // Checked only if every collected item is reversed. For example, with two
                // reversible items of which one is reversed, the box is enabled but unchecked.
                isChecked4Reverse = isChecked4Reverse && layoutItemForReverse.Reverse;
            }
            this.checkBoxReverseField.Enabled = isEnabled4Reverse;
            this.checkBoxReverseField.Checked = isChecked4Reverse;

            #endregion

            #region 縦横のGUIチェック

            // The same merge for orientation: enabled if any text item can change it, checked only
            // if all of those items are vertical.
            bool isEnabled4Side = layoutItemForSideList.Count > 0;
            bool isChecked4Side = layoutItemForSideList.Count > 0;

            foreach (LayoutItemText layoutItemForSide in layoutItemForSideList)
            {
                isEnabled4Side = isEnabled4Side && layoutItemForSide.IsEnabledFontVertical;
                isChecked4Side = isChecked4Side && layoutItemForSide.FontVertical;
            }
            this.cbxSide.Enabled = isEnabled4Side;
            this.cbxSide.Checked = isChecked4Side;

            #endregion

            #region 改行のGUIチェック

            // The same merge for automatic line feed over the text items that allow it.
            bool isEnabled4LineFeed = layoutItemForLineFeedList.Count > 0;
            bool isChecked4LineFeed = layoutItemForLineFeedList.Count > 0;

            foreach (LayoutItemText layoutItemForLineFeed in layoutItemForLineFeedList)
            {
                isEnabled4LineFeed = isEnabled4LineFeed && layoutItemForLineFeed.IsEnabledAutoLineFeed;
                isChecked4LineFeed = isChecked4LineFeed && layoutItemForLineFeed.AutoLineFeed;
            }
            this.cbxLine.Enabled = isEnabled4LineFeed;
            this.cbxLine.Checked = isChecked4LineFeed;

            #endregion

            #region 自動調整のGUIチェック

            // The same merge for auto adjust: an empty list disables the box, and one unadjusted
            // item leaves it unchecked.
            bool isEnabled4AutoAdjust = layoutItemForAutoAdjustList.Count > 0;
            bool isChecked4AutoAdjust = layoutItemForAutoAdjustList.Count > 0;

            foreach (LayoutItemText layoutItemForAutoAdjust in layoutItemForAutoAdjustList)
            {
                isEnabled4AutoAdjust = isEnabled4AutoAdjust && layoutItemForAutoAdjust.IsEnabledAutoAdjust;
                isChecked4AutoAdjust = isChecked4AutoAdjust && layoutItemForAutoAdjust.AutoAdjust;
            }
            this.cbxAutoAdjust.Enabled = isEnabled4AutoAdjust;
            this.cbxAutoAdjust.Checked = isChecked4AutoAdjust;

            #endregion

            #region 自動縮小のGUIチェック

            // The same merge for auto width reduction. Only text items that allow it decide both
            // the enabled and the checked state.
            bool isEnabled4AutoWidthReduction = layoutItemForAutoWidthReductionList.Count > 0;
            bool isChecked4AutoWidthReduction = layoutItemForAutoWidthReductionList.Count > 0;

            foreach (LayoutItemText layoutItemForAutoWidthReduction in layoutItemForAutoWidthReductionList)
            {
                isEnabled4AutoWidthReduction = isEnabled4AutoWidthReduction && layoutItemForAutoWidthReduction.IsEnabledAutoWidthReduction;
                isChecked4AutoWidthReduction = isChecked4AutoWidthReduction && layoutItemForAutoWidthReduction.AutoWidthReduction;
            }
            // Set last, which leaves every merged checkbox in the display group box updated for
            // the current selection.
            this.cbxAutoWidthReduction.Enabled = isEnabled4AutoWidthReduction;
            this.cbxAutoWidthReduction.Checked = isChecked4AutoWidthReduction;

            #endregion

            #endregion
        }

        #endregion
    }
}
