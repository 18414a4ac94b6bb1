/*
 * Shows the project basic-settings dialog for the active project and applies what the user
 * accepts, in two variants: one opened on a chosen tab page that carries many project options, and
 * one built from a PathUtils that applies a narrower set. Both let the dialog edit a clone of the
 * layout settings, so Cancel leaves the project as it was. Before the dialog they snapshot
 * input-device flags, and after OK they compare them with the accepted settings to run only the
 * follow-up passes that apply. ConvertPublishingProgramsVersionChange walks every preset layout,
 * or every template and then every layout, running a fixed chain of per-layout conversions under a
 * progress display. The order matters: the new settings are assigned to the project first, because
 * the conversions read the new device info from mProject and get the old flags as arguments.
 */
namespace SylaRio
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Security.Permissions;
	using System.Windows.Forms;
	using WeifenLuo.WinFormsUI.Docking;
	using DalleTro;
	using DalleTro.Elements;
	using DalleTro.Finder;
	using DalleTro.PrinterInfos;
	using DalleTro.Projects;
	using DalleTro.Sample;
	using SylaRio;
	using System.Globalization;
	using LayoutSettings = DalleTro.Elements.LayoutSettings;


	/// <summary>This class defines application frame.</summary>
	/// <remarks>This class is MDI frame of this application.</remarks>
	public partial class MdiMainFrame : Form, IProgress
	{
		#region Methods..

		#region Methods..Event..Project

		/// <summary>This procedure is executed when this applicaiton ends project settings.</summary>
		/// <returns>Dialog result.</returns>
		private DialogResult ShowProjectSettings(BasicSettingsDialog.TabPageTypes defaultPage)
		{
			// result is assigned only inside the using block; the early return below hands back
			// Cancel without showing any dialog.
			DialogResult result;
			var activeProject        = this.ActiveProject;
			// Only standard projects get the dialog; for any other kind of project nothing is read
			// or changed and Cancel is returned.
			var isStandardProject    = new ProjectItemFinder(activeProject).IsStandardProject;
			if (!isStandardProject)
			{
				return DialogResult.Cancel;
			}

			// previousSettings keeps the live settings object, which is used to roll back after a
			// failed save and as the "before" side of AfterCheck; the dialog only ever edits the
			// clone made on the next line.
			var previousSettings           = activeProject.LayoutSettings;
			var temporarySettings          = (LayoutSettings)previousSettings.Clone();
			var previousSettingContainMaster   = activeProject.SettingContainMaster;
			// True when the project is read-only or belongs to another app; the dialog gets it,
			// and it also blocks the write of the temporary expanded parameter file after the
			// dialog closes.
			var isEditContainMaster            = mProject.ReadOnly || mProject.IsBelongingToOtherApp;

			// These three flags are taken before the dialog so that, after OK, a toggle can be
			// detected by comparing them with the same flags in the accepted settings.
			var isSortByPresetTablePrevious            = activeProject.LayoutSettings.InputDeviceInfo.CategoryInfo.IsSortByPresetTable;
			var previousJoinUserDefinitionSupport      = activeProject.LayoutSettings.InputDeviceInfo.FormatInfo.JoinUserDefinitionSupport;
			var isPreviousEnableBarcodeSearchKeyDetailSettings = activeProject.LayoutSettings.InputDeviceInfo.PresetTableInfo.IsEnableBarcodeSearchKeyDetailSettings;

			// Most project options go in as raw values; after OK, many of them are copied back
			// only when the dialog reports the matching IsEnabled flag.
			using (var basicSettingsDialog = new BasicSettingsDialog(
				temporarySettings,
				activeProject.IsPresetTableProject,
				activeProject.DateTimeAdditionalDayAsOrdinalRawValue,
				activeProject.UseDataJoinedItemForSearchBarcodeRawValue,
				activeProject.CategoryRecursiveCountRawValue,
				activeProject.SelectMultipleLayoutRawValue,
				activeProject.SelectedLayoutRawValue,
				activeProject.ClearTimingSelectedLayoutRawValue,
				activeProject.SearchBarcodeModeRawValue,
				activeProject.SearchByMultipleKeywordsValue,
				activeProject.VariableTaxRate1,
				activeProject.VariableTaxRate2,
				activeProject.ConnectionToPeripheralUse,
				activeProject.ExpandedParameterUse,
				activeProject.SettingContainMaster,
				activeProject.PresetTable,
				activeProject.TemporaryExpandedParameterFile,
				activeProject.LayoutSettings.InputDeviceVersion,
				isEditContainMaster))
			{
				#region Variables

				// Snapshot of the device capabilities before the change; each flag is read only
				// when the info is not null.
				var previousInputDeviceInfo = activeProject.InputDeviceInfo;

				// Holds the device version before the dialog and stays empty when there is no
				// device info; after OK it is compared with the new version to decide whether
				// layouts must be converted.
				var converterPrevious = string.Empty;
				// A null device info counts as every flag false and, below, as an empty kanji font
				// list, so a project with no device still yields a full set of "previous"
				// arguments for ConvertPublishingProgramsVersionChange.
				var isAditionalFunctionSequenceNumberPrevious                = (previousInputDeviceInfo == null) ? false : previousInputDeviceInfo.ExtendedCommandInfo.IsAditionalFunctionSequenceNumber;
				if (previousInputDeviceInfo != null)
				{
					converterPrevious                                        = previousInputDeviceInfo.DeviceVersion;
				}

				var isTableExpansion99Previous                               = (previousInputDeviceInfo == null) ? false : previousInputDeviceInfo.ExtendedCommandInfo.IsTableExpansion99;
				var isAvailableScalableFontPrevious                          = (previousInputDeviceInfo == null) ? false : previousInputDeviceInfo.ExtendedCommandInfo.IsAvailableScalableFont;
				var isAvailableOutLineFontPrevious                           = (previousInputDeviceInfo == null) ? false : previousInputDeviceInfo.ExtendedCommandInfo.IsAvailableOutLineFont;
				var enableKanjiFontsPrevious                                 = (previousInputDeviceInfo == null) ? new List<InputDeviceExtendedCommandEnableKanjiFontInfo>() : previousInputDeviceInfo.ExtendedCommandInfo.EnableKanjiFonts;
				var enablePrintQuantityEditMenuPrevious                      = (previousInputDeviceInfo == null) ? false : previousInputDeviceInfo.FormatInfo.EnablePrintQuantityEditMenu;
				var scalableFontHeightMagnificationIsOnePrevious             = (previousInputDeviceInfo == null) ? false : previousInputDeviceInfo.FormatInfo.ScalableFontHeightMagnificationIsOne;
				var setPrintPrevious                                         = (previousInputDeviceInfo == null) ? false : previousInputDeviceInfo.FormatInfo.EnabledSetPrint;
				var headAndTailLabelPrevious                                 = (previousInputDeviceInfo == null) ? false : previousInputDeviceInfo.FormatInfo.EnableHeedAndTailLabel;
				var joinUserDefinitionCalculationSupportPrevious             = (previousInputDeviceInfo == null) ? false : previousInputDeviceInfo.FormatInfo.JoinUserDefinitionCalculationSupport;
				var availableSettingsPriceFormatForReferencePrevious         = (previousInputDeviceInfo == null) ? false : previousInputDeviceInfo.PriceItemInfo.IsAvailableSettingsPriceFormatForReference;

				#endregion Variables

				// Selects which tab the dialog opens on before it is shown modally.
				basicSettingsDialog.DefaultPage = defaultPage;
				result = basicSettingsDialog.ShowDialog(this);

				// Set when the temporary expanded parameter file is applied on the printer or
				// device change path, so the write after the OK branch does not apply it a second
				// time.
				var checkWordsStorageExistChange = false;
				if (result == DialogResult.OK)
				{
					#region After

					// Read before LayoutSettings is replaced below; reading it afterwards would
					// compare the new settings with themselves.
					var previous = activeProject.LayoutSettings;
					var previous_PrinterNo = previous.PrinterNo;
					var previous_InputDeviceType = previous.InputDeviceType;

					var after = basicSettingsDialog.Settings;
					var after_PrinterNo = after.PrinterNo;
					var after_InputDeviceType = after.InputDeviceType;

					var isSortByPresetTableAfter = after.InputDeviceInfo.CategoryInfo.IsSortByPresetTable;
					var afterJoinUserDefinitionSupport = after.InputDeviceInfo.FormatInfo.JoinUserDefinitionSupport;
					var isAvailableScalableFontAfter = after.InputDeviceInfo.ExtendedCommandInfo.IsAvailableScalableFont;
					var isAfterEnableBarcodeSearchKeyDetailSettings = after.InputDeviceInfo.PresetTableInfo.IsEnableBarcodeSearchKeyDetailSettings;

					#endregion

					// From here on the project holds the dialog's settings object, so anything
					// read from activeProject reflects the new printer and device.
					activeProject.LayoutSettings = basicSettingsDialog.Settings;
					activeProject.SettingContainMaster = basicSettingsDialog.SettingContainMaster;
					
					// Each option guarded by an IsEnabled flag is written back only when the
					// dialog enabled it, so an option that does not apply keeps its stored project
					// value.
					if (basicSettingsDialog.IsEnabledDateTimeAdditionalDayAsOrdinal)
					{
						activeProject.DateTimeAdditionalDayAsOrdinal = basicSettingsDialog.DateTimeAdditionalDayAsOrdinal;
					}

					if (basicSettingsDialog.IsEnabledUseDataJoinedItemForSearchBarcode)
					{
						activeProject.UseDataJoinedItemForSearchBarcode = basicSettingsDialog.UseDataJoinedItemForSearchBarcode;
					}

					// A negative maximum marks the recursive count as not applicable; with zero or
					// more the chosen count is written.
					if (basicSettingsDialog.CategoryRecursiveCountMax >= 0)
					{
						activeProject.CategoryRecursiveCount = basicSettingsDialog.CategoryRecursiveCount;
					}

					if (basicSettingsDialog.IsEnabledSelectMultipleLayout)
					{
						activeProject.SelectMultipleLayoutValue = basicSettingsDialog.SelectMultipleLayout;
					}

					if (basicSettingsDialog.IsEnabledSelectedLayout)
					{
						activeProject.SelectedLayoutValue = basicSettingsDialog.SelectedLayout;
						activeProject.ClearTimingSelectedLayoutValue = basicSettingsDialog.ClearTimingSelectedLayout;
					}

					if (basicSettingsDialog.IsEnabledSearchBarcodeMode)
					{
						activeProject.SearchBarcodeModeValue = basicSettingsDialog.SearchBarcodeMode;
					}

					if (basicSettingsDialog.IsEnabledSearchByMultipleKeywords)
					{
						activeProject.SearchByMultipleKeywordsValue = basicSettingsDialog.SearchByMultipleKeywords;
					}

					// Display Info variable tax rate change.
					decimal variableTaxRate1PreivousValue = activeProject.VariableTaxRate1;
					// The previous tax rates must be read before the two assignments below
					// overwrite them.
					decimal variableTaxRate1ChangeValue = basicSettingsDialog.ValiableTaxRate1;
					decimal variableTaxRate2PreivousValue = activeProject.VariableTaxRate2;
					decimal variableTaxRate2ChangeValue = basicSettingsDialog.ValiableTaxRate2;
					var isVariableTaxRate1Change = variableTaxRate1PreivousValue != variableTaxRate1ChangeValue;
					var isVariableTaxRate2Change = variableTaxRate2PreivousValue != variableTaxRate2ChangeValue;

					activeProject.VariableTaxRate1 = basicSettingsDialog.ValiableTaxRate1;
					activeProject.VariableTaxRate2 = basicSettingsDialog.ValiableTaxRate2;

					activeProject.ConnectionToPeripheralUse = basicSettingsDialog.ConnectionToPeripheralUse;

					activeProject.ExpandedParameterUse = basicSettingsDialog.ExpandedParameterUse;

					// One of three messages is chosen: both rates changed, only rate 1, or only
					// rate 2; for example, if rate 1 goes from 8 to 10 and rate 2 is unchanged,
					// the single-rate message is built from 8 and 10. If neither changed the text
					// stays empty and no message box appears.
					var messageContent = string.Empty;
					if (isVariableTaxRate1Change && isVariableTaxRate2Change)
					{
						// Formatting uses the invariant culture, so decimal rates always appear
						// with a period as the separator.
						messageContent = string.Format(CultureInfo.InvariantCulture, Language.Strings.MessageInformationChangeProjectValiableTaxRateAndValiableTaxRate2,
							variableTaxRate1PreivousValue, variableTaxRate1ChangeValue, variableTaxRate2PreivousValue, variableTaxRate2ChangeValue);
					}
					else if (isVariableTaxRate1Change)
					{
						messageContent = string.Format(CultureInfo.InvariantCulture, Language.Strings.MessageInformationChangeProjectValiableTaxRate,
							variableTaxRate1PreivousValue, variableTaxRate1ChangeValue);
					}
					else if (isVariableTaxRate2Change)
					{
						messageContent = string.Format(CultureInfo.InvariantCulture, Language.Strings.MessageInformationChangeProjectValiableTaxRate2,
							variableTaxRate2PreivousValue, variableTaxRate2ChangeValue);
					}

					if (!string.IsNullOrEmpty(messageContent))
					{
						MessageBox.Show(messageContent, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}

					activeProject.SettingContainMaster = basicSettingsDialog.SettingContainMaster;

					#region After

					// Categories are rebuilt only when sort-by-preset-table was toggled and the
					// project is a preset table project.
					if (isSortByPresetTablePrevious != isSortByPresetTableAfter)
					{
						if (activeProject.IsPresetTableProject)
						{
							activeProject.setProjectCategoryForPreset();
						}
					}

					// A toggle of join user-definition support changes how linked barcodes size
					// themselves, so every Websid barcode is resized.
					if (previousJoinUserDefinitionSupport != afterJoinUserDefinitionSupport)
					{
						this.setLayoutIsChangeForbarcodeFilling();
					}
					// Resets the preset table barcode search key defaults when the detail-settings
					// option was toggled.
					if (isPreviousEnableBarcodeSearchKeyDetailSettings != isAfterEnableBarcodeSearchKeyDetailSettings)
					{
						ChangePresetTableDetailSettingsBarcodeSearchKeyDefault();
					}

					#endregion

					// With the same printer and device the settings are only checked through
					// AfterCheck with the old and new objects and no save happens; any change of
					// printer or device takes the else branch, which saves the whole project at
					// once.
					if (previous_PrinterNo == after_PrinterNo && previous_InputDeviceType == after_InputDeviceType)
					{
						BasicSettingsDialog.AfterCheck(
							BasicSettingsDialog.SettingTypes.ProjectExist,
							previousSettings,
							activeProject.LayoutSettings);
					}
					else
					{
						// Passes false here, while the write after the OK branch passes true;
						// setting the flag stops that later write.
						if (basicSettingsDialog.TemporaryExpandedParameterFile != null)
						{
							activeProject.SetTemporaryExpandedParameterFile(basicSettingsDialog.TemporaryExpandedParameterFile, false);
							checkWordsStorageExistChange = true;
						}

						// A negative save result puts back the pre-dialog LayoutSettings and
						// SettingContainMaster; the other project options written above are not
						// rolled back.
						var saveResult = SavingProjectHelper.SaveAll(activeProject, Project.SaveProjectType.Overwrite, this);
						if (saveResult < 0)
						{
							activeProject.LayoutSettings = previousSettings;
							activeProject.SettingContainMaster = previousSettingContainMaster;
						}

						// The graphic sample directory setting follows the new printer; it becomes
						// empty when there is no printer info or no sample path for its number.
						PrinterInfo printerInfo = activeProject.PrinterInfo;
						SamplePathInfo samplePathInfo = (printerInfo == null) ? null : SampleInfo.GetPathInfo(printerInfo.No);
						string graphicSampleDirectory = (samplePathInfo == null) ? string.Empty : samplePathInfo.GraphicDirectory;
						Properties.Settings.Default.GraphicSampleDirectory = graphicSampleDirectory;
					}

					#region After

					// A null device info gives an empty version, so a project that had no device
					// before and has none now counts as unchanged.
					var inputDeviceInfo = activeProject.InputDeviceInfo;
					var deviceVersion = string.Empty;
					if (inputDeviceInfo != null)
					{
						deviceVersion = inputDeviceInfo.DeviceVersion;
					}
					// string.Equals compares ordinally, so any difference in the version text,
					// case included, triggers the conversion.
					if (!string.Equals(deviceVersion, converterPrevious))
					{
						// Gets the flags taken before the dialog; the conversion reads the new
						// flags from the project itself.
						ConvertPublishingProgramsVersionChange(isAditionalFunctionSequenceNumberPrevious, isTableExpansion99Previous, isAvailableScalableFontPrevious, isAvailableOutLineFontPrevious, enableKanjiFontsPrevious, scalableFontHeightMagnificationIsOnePrevious, enablePrintQuantityEditMenuPrevious, setPrintPrevious, headAndTailLabelPrevious, joinUserDefinitionCalculationSupportPrevious, availableSettingsPriceFormatForReferencePrevious);
					}

					// Refreshes the project window, property view, all layout designers, menus and
					// font tool so they show the new settings.
					UpdateProjectWindow(null);
					UpdateActiveObjectForProperty();
					LayoutDesignAllRefresh(this.mProject);
					UpdateLayoutObjectMenu();
					UpdateFontTool();
					UpdateProjectWindow(null);
					#endregion
				}

				// Runs after OK and after Cancel: if the dialog holds a temporary expanded
				// parameter file that was not applied above, and the project is editable and not
				// another app's, it is set with true.
				var isBelongingOtherApp = activeProject.IsBelongingToOtherApp;
				if (basicSettingsDialog.TemporaryExpandedParameterFile != null && !checkWordsStorageExistChange && !isEditContainMaster && !isBelongingOtherApp)
				{
					activeProject.SetTemporaryExpandedParameterFile(basicSettingsDialog.TemporaryExpandedParameterFile, true);
				}
			}

			return result;
		}

		/// <summary>
		///	invisible layout project setting.
		/// </summary>
		/// <param name="pathUtils">pathUtils</param>
		/// <returns>Dialog result.</returns>
		private DialogResult ShowProjectSettings(PathUtils pathUtils)
		{
			// Variant driven by a PathUtils; it shares the first variant's guards and snapshots
			// but writes fewer options and never saves.
			DialogResult result;
			var activeProject = this.ActiveProject;
			// As in the other variant, a project that is not standard returns Cancel without
			// showing a dialog.
			var isStandardProject = new ProjectItemFinder(activeProject).IsStandardProject;
			if (!isStandardProject)
			{
				return DialogResult.Cancel;
			}

			var previousSettings = activeProject.LayoutSettings;
			// The dialog edits this clone; previousSettings keeps the live object.
			var temporarySettings = (LayoutSettings)previousSettings.Clone();
			var previousSettingContainMaster = activeProject.SettingContainMaster;
			var isEditContainMaster = mProject.ReadOnly || mProject.IsBelongingToOtherApp;

			// Flags taken before the dialog so that toggles can be found after OK.
			var isSortByPresetTablePrevious = activeProject.LayoutSettings.InputDeviceInfo.CategoryInfo.IsSortByPresetTable;
			var previousJoinUserDefinitionSupport = activeProject.LayoutSettings.InputDeviceInfo.FormatInfo.JoinUserDefinitionSupport;
			var isPreviousEnableBarcodeSearchKeyDetailSettings = activeProject.LayoutSettings.InputDeviceInfo.PresetTableInfo.IsEnableBarcodeSearchKeyDetailSettings;

			//記録媒体項目操作権限があるかを検査する
			var presetTableControllDict = new Dictionary<int, Boolean>();

			// Maps each user table number to its master-edit flag; null tables are skipped and,
			// for a repeated number, the first table's flag is kept.
			IList<ProjectTable> allTable = mProject.UserTables;
			foreach (var projectTable in allTable)
			{
				if (projectTable != null)
				{
					if (!presetTableControllDict.ContainsKey(projectTable.No))
					{
						presetTableControllDict.Add(projectTable.No, projectTable.IsEnabledMasterEdit);
					}
				}
			}

			// This dialog is built only from the settings clone and pathUtils; no raw project
			// option values are passed in.
			using (var basicSettingsDialog = new BasicSettingsDialog(temporarySettings, pathUtils))
			{
				//保存:案件の参照を記録しておく。
				#region Variables

				var previousInputDeviceInfo = activeProject.InputDeviceInfo;

				// A null device info counts as every flag false, as in the other variant.
				var isAditionalFunctionSequenceNumberPrevious = (previousInputDeviceInfo == null) ? false : previousInputDeviceInfo.ExtendedCommandInfo.IsAditionalFunctionSequenceNumber;

				var isTableExpansion99Previous = (previousInputDeviceInfo == null) ? false : previousInputDeviceInfo.ExtendedCommandInfo.IsTableExpansion99;
				// A true table-expansion flag is kept only when pathUtils has a known tool type
				// and the application's tool type setting matches one specific value; otherwise it
				// is passed to ReferTableNumberChange as false.
				if (isTableExpansion99Previous)
				{
					isTableExpansion99Previous &= pathUtils.ToolType != ToolTypes.Unknown && Properties.Settings.Default.ToolType == Properties.ToolTypes.ELabeDesigner;
				}
				var isAvailableScalableFontPrevious = (previousInputDeviceInfo == null) ? false : previousInputDeviceInfo.ExtendedCommandInfo.IsAvailableScalableFont;
				var isAvailableOutLineFontPrevious = (previousInputDeviceInfo == null) ? false : previousInputDeviceInfo.ExtendedCommandInfo.IsAvailableOutLineFont;
				// A null device info gives an empty kanji font list, so the conversion always
				// receives a list.
				var enableKanjiFontsPrevious = (previousInputDeviceInfo == null) ? new List<InputDeviceExtendedCommandEnableKanjiFontInfo>() : previousInputDeviceInfo.ExtendedCommandInfo.EnableKanjiFonts;
				var enablePrintQuantityEditMenuPrevious = (previousInputDeviceInfo == null) ? false : previousInputDeviceInfo.FormatInfo.EnablePrintQuantityEditMenu;
				var scalableFontHeightMagnificationIsOnePrevious = (previousInputDeviceInfo == null) ? false : previousInputDeviceInfo.FormatInfo.ScalableFontHeightMagnificationIsOne;
				var setPrintPrevious = (previousInputDeviceInfo == null) ? false : previousInputDeviceInfo.FormatInfo.EnabledSetPrint;
				var headAndTailLabelPrevious = (previousInputDeviceInfo == null) ? false : previousInputDeviceInfo.FormatInfo.EnableHeedAndTailLabel;
				var joinUserDefinitionCalculationSupportPrevious = (previousInputDeviceInfo == null) ? false : previousInputDeviceInfo.FormatInfo.JoinUserDefinitionCalculationSupport;
				var availableSettingsPriceFormatForReferencePrevious = (previousInputDeviceInfo == null) ? false : previousInputDeviceInfo.PriceItemInfo.IsAvailableSettingsPriceFormatForReference;

				#endregion Variables

				// No DefaultPage is set here, so the dialog opens on its own default tab.
				result = basicSettingsDialog.ShowDialog(this);

				// Unlike the other variant, this path writes no tax rates and no day-as-ordinal
				// option, and it has no save or rollback.
				if (result == DialogResult.OK)
				{
					#region After

					// Read before LayoutSettings is replaced, to find a printer or device change.
					var previous = activeProject.LayoutSettings;
					var previous_PrinterNo = previous.PrinterNo;
					var previous_InputDeviceType = previous.InputDeviceType;

					var after = basicSettingsDialog.Settings;
					var after_PrinterNo = after.PrinterNo;
					var after_InputDeviceType = after.InputDeviceType;

					var isSortByPresetTableAfter = after.InputDeviceInfo.CategoryInfo.IsSortByPresetTable;
					var afterJoinUserDefinitionSupport = after.InputDeviceInfo.FormatInfo.JoinUserDefinitionSupport;
					var isAfterEnableBarcodeSearchKeyDetailSettings = after.InputDeviceInfo.PresetTableInfo.IsEnableBarcodeSearchKeyDetailSettings;

					#endregion

					// Replaces the live settings; the conversions below read the new device info
					// from the project.
					activeProject.LayoutSettings = basicSettingsDialog.Settings;

					// Options guarded by IsEnabled flags are copied back only when the dialog
					// enabled them.
					if (basicSettingsDialog.IsEnabledUseDataJoinedItemForSearchBarcode)
					{
						activeProject.UseDataJoinedItemForSearchBarcode = basicSettingsDialog.UseDataJoinedItemForSearchBarcode;
					}

					if (basicSettingsDialog.CategoryRecursiveCountMax >= 0)
					{
						activeProject.CategoryRecursiveCount = basicSettingsDialog.CategoryRecursiveCount;
					}

					if (basicSettingsDialog.IsEnabledSelectMultipleLayout)
					{
						activeProject.SelectMultipleLayoutValue = basicSettingsDialog.SelectMultipleLayout;
					}

					if (basicSettingsDialog.IsEnabledSelectedLayout)
					{
						activeProject.SelectedLayoutValue = basicSettingsDialog.SelectedLayout;
						activeProject.ClearTimingSelectedLayoutValue = basicSettingsDialog.ClearTimingSelectedLayout;
					}

					if (basicSettingsDialog.IsEnabledSearchBarcodeMode)
					{
						activeProject.SearchBarcodeModeValue = basicSettingsDialog.SearchBarcodeMode;
					}

					if (basicSettingsDialog.IsEnabledSearchByMultipleKeywords)
					{
						activeProject.SearchByMultipleKeywordsValue = basicSettingsDialog.SearchByMultipleKeywords;
					}

					activeProject.ConnectionToPeripheralUse = basicSettingsDialog.ConnectionToPeripheralUse;

					activeProject.ExpandedParameterUse = basicSettingsDialog.ExpandedParameterUse;

				    activeProject.SettingContainMaster = basicSettingsDialog.SettingContainMaster;

					#region After

					// Categories are rebuilt only when the sort flag toggled on a preset table
					// project.
					if (isSortByPresetTablePrevious != isSortByPresetTableAfter)
					{
						if (activeProject.IsPresetTableProject)
						{
							activeProject.setProjectCategoryForPreset();
						}
					}

					// Websid barcodes are resized when join user-definition support toggled.
					if (previousJoinUserDefinitionSupport != afterJoinUserDefinitionSupport)
					{
						this.setLayoutIsChangeForbarcodeFilling();
					}
					if (isPreviousEnableBarcodeSearchKeyDetailSettings != isAfterEnableBarcodeSearchKeyDetailSettings)
					{
						ChangePresetTableDetailSettingsBarcodeSearchKeyDefault();
					}

					// A printer or device change only updates the graphic sample directory here;
					// the project is not saved.
					if (previous_PrinterNo != after_PrinterNo
						|| previous_InputDeviceType != after_InputDeviceType)
					{
						PrinterInfo printerInfo = activeProject.PrinterInfo;
						SamplePathInfo samplePathInfo = (printerInfo == null) ? null : SampleInfo.GetPathInfo(printerInfo.No);
						string graphicSampleDirectory = (samplePathInfo == null) ? string.Empty : samplePathInfo.GraphicDirectory;
						Properties.Settings.Default.GraphicSampleDirectory = graphicSampleDirectory;
					}
					#endregion

					#region After

					// The UI is refreshed before the conversion and the project window again after
					// it.
					UpdateProjectWindow(null);
					UpdateActiveObjectForProperty();
					LayoutDesignAllRefresh(this.mProject);
					UpdateLayoutObjectMenu();
					UpdateFontTool();

					// Runs on every OK, whether or not the device version changed, with the flags
					// taken before the dialog.
					ConvertPublishingProgramsVersionChange(isAditionalFunctionSequenceNumberPrevious,
														isTableExpansion99Previous,
														isAvailableScalableFontPrevious,
														isAvailableOutLineFontPrevious,
														enableKanjiFontsPrevious,
														scalableFontHeightMagnificationIsOnePrevious,
														enablePrintQuantityEditMenuPrevious,
														setPrintPrevious,
														headAndTailLabelPrevious,
														joinUserDefinitionCalculationSupportPrevious,
														availableSettingsPriceFormatForReferencePrevious);
					UpdateProjectWindow(null);
					#endregion
				}
			}

			return result;
		}

		/// <summary>
		/// 連結バーコードのサイズを再計算する
		/// </summary>
		private void setLayoutIsChangeForbarcodeFilling()
		{
			// レイアウト、テンプレートの連結バーコード内容が変更されるに場合
			foreach (ProjectLayout projectLayout in mProject.Layouts)
			{
				// Layouts whose LayoutReference is null are skipped, so only layouts already
				// loaded are resized.
				if (projectLayout.LayoutReference != null)
				{
					DalleTro.Elements.Layout tmpLayout = projectLayout.LayoutReference;
					foreach (LayoutItem tmpItem in tmpLayout.UserItems)
					{
						LayoutItemBarcode itemBarcode = tmpItem as LayoutItemBarcode;
						if (itemBarcode != null)
						{
							// Only Websid barcodes are resized; other barcode types and
							// non-barcode items are left alone.
							if (itemBarcode.BarcodeType == BarcodeTypes.Websid)
							{
								itemBarcode.SetSize();
							}
						}

					}
				}
			}

			// Templates get the same pass as layouts: every Websid barcode in each loaded template
			// is resized.
			foreach (ProjectTemplate projectLayout in mProject.Templates)
			{
				if (projectLayout.LayoutReference != null)
				{
					DalleTro.Elements.Layout tmpLayout = projectLayout.LayoutReference;
					foreach (LayoutItem tmpItem in tmpLayout.UserItems)
					{
						LayoutItemBarcode itemBarcode = tmpItem as LayoutItemBarcode;
						if (itemBarcode != null)
						{
							if (itemBarcode.BarcodeType == BarcodeTypes.Websid)
							{
								itemBarcode.SetSize();
							}
						}

					}
				}
			}

			// プリセットテンプレートの連結バーコード内容影響
			foreach (ProjectPresetLayout projectLayout in mProject.PresetLayouts)
			{
				// For preset layouts only the first Websid barcode is resized; the layout is then
				// marked changed and the break ends the scan of that layout's items.
				if (projectLayout.LayoutReference != null)
				{
					DalleTro.Elements.Layout tmpLayout = projectLayout.LayoutReference;
					foreach (LayoutItem tmpItem in tmpLayout.UserItems)
					{
						LayoutItemBarcode itemBarcode = tmpItem as LayoutItemBarcode;
						if (itemBarcode != null)
						{
							if (itemBarcode.BarcodeType == BarcodeTypes.Websid)
							{
								itemBarcode.SetSize();
								tmpLayout.IsChanged = true;
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// 入出力機器のバージョン変更に伴い、各レイアウトを変換する
		/// </summary>
		/// <param name="isPreviousAditionalFunctionSequenceNumber">付加機能のシーケンス番号が有効かどうか</param>
		/// <param name="isPreviousTableExpansion99">選択レイアウトの拡張が有効かどうか</param>
		/// <param name="isPreviousAvailableScalableFont">テキスト拡大縮小が有効かどうか</param>
		/// <param name="isPreviousAvailableOutLineFont">アクティブ文字列が有効（プリンタ内の文字を使用する）かどうか</param>
		/// <param name="previousEnableKanjiFonts">※拡張命令における直接コード値の入力を漢字対応で使用が有効かどうか</param>
		/// <param name="previousScalableFontHeightMagnificationIsOne">※データの出力にハンディBT機能を追加対応し、プリンタの文字を使用するの下にハンディBT機能（X２倍不可）のチェックボックスを追加</param>
		/// <param name="isPreviousEnablePrintQuantityEditMenu">入出力に使用する機器の出力が印刷と発行かどうか</param>
		/// <param name="isPreviousSetPrint">カテゴリの契約の設定がセット印刷かどうか</param>
		/// <param name="isPreviousHeadAndTailLabel">出力情報のセット印刷のヘッダーを有効する又はテイルラベルを有効するかどうか</param>
		/// <param name="isPreviousJoinUserDefinitionCalculationSupport">連結コードのユーザー定義の演算対応かどうか</param>
		/// <param name="isPreviousAvailableSettingsPriceFormatForReference">項目情報に割引額のユーザー定義値が有効の場合,項目編集は、割引額の値の書式のユーザー定義値が有効かどうか</param>
		private void ConvertPublishingProgramsVersionChange(bool isPreviousAditionalFunctionSequenceNumber,
														bool isPreviousTableExpansion99,
														bool isPreviousAvailableScalableFont,
														bool isPreviousAvailableOutLineFont,
														IList<InputDeviceExtendedCommandEnableKanjiFontInfo> previousEnableKanjiFonts,
														bool previousScalableFontHeightMagnificationIsOne,
														bool isPreviousEnablePrintQuantityEditMenu,
														bool isPreviousSetPrint,
														bool isPreviousHeadAndTailLabel,
														bool isPreviousJoinUserDefinitionCalculationSupport,
														bool isPreviousAvailableSettingsPriceFormatForReference)
		{
			// The progress range is the number of layouts to convert: the preset layout count for
			// a preset table project, otherwise layouts plus templates; for example 3 layouts and
			// 2 templates give 5 steps.
			var count = 0;

			var tmpIsPreLayout = mProject.IsPresetTableProject;
			if (tmpIsPreLayout)
			{
				count = mProject.PresetLayouts.Count;
			}
			else
			{
				count = mProject.Layouts.Count + mProject.Templates.Count;
			}

			var tmpIsPreLayoutNew = false;

			// The class implements IProgress, so this cast always yields the form itself.
			var iProgress = this as IProgress;
			var tmpProgressStatusText = string.Empty;
			if (iProgress != null)
			{
				// The current status text is saved so it can be restored when the conversion ends.
				tmpProgressStatusText = iProgress.Text;
				iProgress.Text = Language.MessageString.StatusConvertPublishingProgramsVersionChange;
				iProgress.Minimum = 0;
				iProgress.Maximum = count;
				iProgress.Step = 1;
				iProgress.Value = 0;
				iProgress.Show();
			}

			// Path helper for the project, passed to ReferTableNumberChange for each layout.
			var pathName = PathUtils.GetInstanceForProject(mProject);
			if (tmpIsPreLayout)
			{
				for (var i = 0; i < count; i++)
				{
					// Records whether the layout was unloaded before GetLayout; if so, the
					// reference is set back to null after converting, so the layout's loaded state
					// ends as it began.
					tmpIsPreLayoutNew = mProject.PresetLayouts[i].LayoutReference == null;

					// Every layout gets the same chain in a fixed order: set-print items, sequence
					// numbers, reference table numbers, fonts, join calculation, font height
					// magnification, print quantity, and price format.
					var tmpLayout = mProject.PresetLayouts[i].GetLayout();
					
					//項目削除機能切替対応
					DeleteSetPrintItems(tmpLayout, isPreviousSetPrint, isPreviousHeadAndTailLabel);

					//仕向け地の違いによる固定値の連番を調整する
					AdjustFixValueSequence(tmpLayout, isPreviousAditionalFunctionSequenceNumber);

					// 仕向け地によって参照テーブルの値を変更する
					ReferTableNumberChange(pathName, tmpLayout, isPreviousTableExpansion99);

					// 半角文字の自動変換が無効の場合
					ChangeNonePrinterFont(tmpLayout, isPreviousAvailableScalableFont, isPreviousAvailableOutLineFont, previousEnableKanjiFonts); ;

					// 連結コードのユーザー定義の演算の演算が無効
					ChangeJoinUserDefinitionCalculationSupport(tmpLayout, isPreviousJoinUserDefinitionCalculationSupport);

					// ハンディBT機能が無効の場合
					ScalableFontHeightMagnificationIsOne(tmpLayout, previousScalableFontHeightMagnificationIsOne);

					// 印刷と発行機能が無効の場合
					ChangePrintQuantityValueDefault(tmpLayout, isPreviousEnablePrintQuantityEditMenu);

					// 項目情報に割引額のユーザー定義値が有効の場合、項目編集は、割引額の値の書式のユーザー定義値が無効の場合
					this.ChangePriceFormatForReference(tmpLayout, isPreviousAvailableSettingsPriceFormatForReference);

					// Restores a null LayoutReference for a layout that was not loaded before this
					// pass.
					if (tmpIsPreLayoutNew)
					{
						mProject.PresetLayouts[i].LayoutReference = null;
					}

					// One progress step per converted layout.
					iProgress.Value++;
				}
			}
			else
			{
				// Templates are converted before layouts, matching the order of the two loops
				// below.
				var count1 = mProject.Templates.Count;
				var count2 = mProject.Layouts.Count;

				for (var i = 0; i < count1; i++)
				{
					tmpIsPreLayoutNew = mProject.Templates[i].LayoutReference == null;

					var tmpLayout = mProject.Templates[i].GetLayout();
					
					//項目削除機能切替対応
					DeleteSetPrintItems(tmpLayout, isPreviousSetPrint, isPreviousHeadAndTailLabel);

					//仕向け地の違いによる固定値の連番を調整する
					AdjustFixValueSequence(tmpLayout, isPreviousAditionalFunctionSequenceNumber);

					// 仕向け地によって参照テーブルの値を変更する
					ReferTableNumberChange(pathName, tmpLayout, isPreviousTableExpansion99);

					// 半角文字の自動変換が無効の場合
					ChangeNonePrinterFont(tmpLayout, isPreviousAvailableScalableFont, isPreviousAvailableOutLineFont, previousEnableKanjiFonts); ;

					// 連結コードのユーザー定義の演算の演算が無効
					ChangeJoinUserDefinitionCalculationSupport(tmpLayout, isPreviousJoinUserDefinitionCalculationSupport);

					// ハンディBT機能が無効の場合
					ScalableFontHeightMagnificationIsOne(tmpLayout, previousScalableFontHeightMagnificationIsOne);

					// 印刷と発行機能が無効の場合
					ChangePrintQuantityValueDefault(tmpLayout, isPreviousEnablePrintQuantityEditMenu);

					// 項目情報に割引額のユーザー定義値が有効の場合、項目編集は、割引額の値の書式のユーザー定義値が無効の場合
					this.ChangePriceFormatForReference(tmpLayout, isPreviousAvailableSettingsPriceFormatForReference);

					// Restores a null LayoutReference for a template that was not loaded before
					// this pass.
					if (tmpIsPreLayoutNew)
					{
						mProject.Templates[i].LayoutReference = null;
					}

					iProgress.Value++;
				}

				for (var i = 0; i < count2; i++)
				{
					tmpIsPreLayoutNew = mProject.Layouts[i].LayoutReference == null;

					var tmpLayout = mProject.Layouts[i].GetLayout();
					
					//項目削除機能切替対応
					DeleteSetPrintItems(tmpLayout, isPreviousSetPrint, isPreviousHeadAndTailLabel);

					//仕向け地の違いによる固定値の連番を調整する
					AdjustFixValueSequence(tmpLayout, isPreviousAditionalFunctionSequenceNumber);

					// 仕向け地によって参照テーブルの値を変更する
					ReferTableNumberChange(pathName, tmpLayout, isPreviousTableExpansion99);

					// 半角文字の自動変換が無効の場合
					ChangeNonePrinterFont(tmpLayout, isPreviousAvailableScalableFont, isPreviousAvailableOutLineFont, previousEnableKanjiFonts); ;

					// 連結コードのユーザー定義の演算の演算が無効
					ChangeJoinUserDefinitionCalculationSupport(tmpLayout, isPreviousJoinUserDefinitionCalculationSupport);

					// ハンディBT機能が無効の場合
					ScalableFontHeightMagnificationIsOne(tmpLayout, previousScalableFontHeightMagnificationIsOne);

					// 印刷と発行機能が無効の場合
					ChangePrintQuantityValueDefault(tmpLayout, isPreviousEnablePrintQuantityEditMenu);

					// 項目情報に割引額のユーザー定義値が有効の場合、項目編集は、割引額の値の書式のユーザー定義値が無効の場合
					this.ChangePriceFormatForReference(tmpLayout, isPreviousAvailableSettingsPriceFormatForReference);

					// Restores a null LayoutReference for a layout that was not loaded before this
					// pass.
					if (tmpIsPreLayoutNew)
					{
						mProject.Layouts[i].LayoutReference = null;
					}

					iProgress.Value++;
				}
			}
			// Puts back the saved status text and hides the progress display.
			if (iProgress != null)
			{
				iProgress.Text = tmpProgressStatusText;
				iProgress.Hide();
			}
		}

		/// <summary>
		/// 項目削除機能切替対応
		/// </summary>
		/// <param name="layout">対応レイアウト</param>
		/// <param name="isPreviousSetPrint">状態値：セット印刷を有効にする</param>
		/// <param name="isPreviousHeadAndTailLabel">状態値：ヘッダーラベル又はテイルラベルを有効にする</param>
		private void DeleteSetPrintItems(DalleTro.Elements.Layout layout, bool isPreviousSetPrint, bool isPreviousHeadAndTailLabel)
		{
			// Each of the layout's current flags is compared with the device flag from before the
			// change; action is taken only when the two differ and the current flag is false.
			var isSetPrint = layout.Settings.IsSetPrint;
			var isHeadLabel = layout.Settings.IsHeadLabel;
			var isTailLabel = layout.Settings.IsTailLabel;
			var setPrintCount = layout.Settings.SetPrintCount;
			// Example: set print was on before and the layout's flag is now off, so items are
			// deleted as if the count were 1, IsSetPrint is cleared and the stored SetPrintCount
			// is reset to 2; otherwise the stored count is passed through unchanged.
			if (isPreviousSetPrint != isSetPrint && !isSetPrint)
			{
				setPrintCount = 1;
				layout.Settings.IsSetPrint = false;
				layout.Settings.SetPrintCount = 2;
			}
			// The head and tail labels are each compared with the single previous head-and-tail
			// flag.
			if (isPreviousHeadAndTailLabel != isHeadLabel && !isHeadLabel)
			{
				layout.Settings.IsHeadLabel = false;
			}
			if (isPreviousHeadAndTailLabel != isTailLabel && !isTailLabel)
			{
				layout.Settings.IsTailLabel = false;
			}
			// The two booleans repeat the head and tail conditions above and tell the layout
			// whether to delete head or tail label items.
			layout.DeleteSetPrintItems(setPrintCount, isPreviousHeadAndTailLabel != isHeadLabel && !isHeadLabel, isPreviousHeadAndTailLabel != isTailLabel && !isTailLabel);
		}

		/// <summary>
		/// レイアウトの固定値の連番を調整する
		/// </summary>
		private void AdjustFixValueSequence(DalleTro.Elements.Layout layout, bool isPreviousAditionalFunctionSequenceNumber)
		{
			// The item count is taken once and the loop walks AllItems by index.
			var layoutItemCount = layout.AllItems.Count;

			var isLayoutSaved = false;
			// The current flag comes from the project's device info after the change; a null
			// device info counts as false.
			var isAditionalFunctionSequenceNumber = (this.mProject.InputDeviceInfo == null) ? false : this.mProject.InputDeviceInfo.ExtendedCommandInfo.IsAditionalFunctionSequenceNumber;
			for (int j = 0; j < layoutItemCount; j++)
			{
				var tmpItem = layout.AllItems[j];
				// Only sequence items are adjusted; each returns whether it changed, and the
				// results are OR-ed so one change is enough.
				if (tmpItem is LayoutItemSequence)
				{
					var items = (LayoutItemSequence)tmpItem;
					isLayoutSaved |= items.AdjustFixValueSequence(isAditionalFunctionSequenceNumber, isPreviousAditionalFunctionSequenceNumber);
				}
			}
			// The layout is saved only when some item changed and IsSaved is already true; a
			// layout whose IsSaved is false is not saved here.
			if (isLayoutSaved && layout.IsSaved)
			{
				layout.Save();
			}
		}

		#endregion

		#endregion
	}
}
