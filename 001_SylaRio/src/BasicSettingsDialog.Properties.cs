/*
 * Builds a settings dialog in one of five modes chosen by the constructor overload: new, converted
 * or existing project, layout defaults, or a single layout. A caller reads the results through
 * properties once the dialog closes. Most option properties pair an IsEnabled check with a stored
 * value. The check reads the device info of the firmware version selected in
 * comboBoxFirmwareVersion or of the layout settings, so the caller gets the stored value only when
 * that device supports the feature, and a fixed fallback otherwise. On Load the form is
 * initialized, the tab pages are snapshotted and set up for the mode, and a first tab is chosen.
 * Tab events keep the printer choice valid and cut rates to whole numbers, and a new input device
 * choice rebuilds the printer list.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;

using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using LayoutSettings = DalleTro.Elements.LayoutSettings;

namespace SylaRio
{
	public partial class BasicSettingsDialog : Form
	{
		/// <summary>
		/// ProjectNew mode: no default page, cutter defaults applied, OK always enabled, and Load
		/// starts the wizard flow instead of picking a tab.
		/// </summary>
		public BasicSettingsDialog(LayoutSettings layoutSettings)
		{
			InitializeComponent();
			mType = SettingTypes.ProjectNew;
			mLayoutSettings = layoutSettings;
			mCategoryRecursiveCount = -1;
			mClearTimingSelectedLayout = default(ClearTimingSequenceTypes);
			mSearchBarcodeMode = default(SearchBarcodeModes);
			mAllLayoutItems = null;
			mCutterDefaultSet = true;
			mConnectionToPeripheralUse = false;
			mExpandedParameterUse = false;
			mDefaultPage = TabPageTypes.NotSet;
			mComboBoxSensorTypeItems = new List<object>();
			this.buttonOK.Enabled = true;
			this.mReadOnly = false;
			this.Disposed += BasicSettingsDialog_Disposed;
		}

		/// <summary>
		/// ProjectConvert mode matches ProjectNew except that the default page is the printer tab,
		/// so Load opens that tab when the tab control still holds it.
		/// </summary>
		public BasicSettingsDialog(LayoutSettings layoutSettings, PathUtils pathUtils)
		{
			InitializeComponent();
			mType = SettingTypes.ProjectConvert;
			mLayoutSettings = layoutSettings;
			mCategoryRecursiveCount = -1;
			mClearTimingSelectedLayout = default(ClearTimingSequenceTypes);
			mSearchBarcodeMode = default(SearchBarcodeModes);
			mAllLayoutItems = null;
			mCutterDefaultSet = true;
			mConnectionToPeripheralUse = false;
			mExpandedParameterUse = false;
			mDefaultPage = TabPageTypes.Printer;
			mComboBoxSensorTypeItems = new List<object>();
			this.buttonOK.Enabled = true;
			this.mReadOnly = false;
			this.Disposed += BasicSettingsDialog_Disposed;
		}

		/// <summary>
		/// ProjectExist mode carries every stored project option. Each one is later gated by its
		/// IsEnabled property, so a value passed here is reported as its fallback when the selected
		/// firmware version lacks the feature. When readOnly is true, OK is disabled.
		/// </summary>
		public BasicSettingsDialog(LayoutSettings layoutSettings, bool isPresetTableProject, bool dateTimeAdditionalDayAsOrdinal, bool useDataJoinedItemForSearchBarcode,
			int categoryRecursiveCount, bool selectMultipleLayout, bool selectedLayout, ClearTimingSequenceTypes clearTimingSelectedLayout,
			SearchBarcodeModes searchBarcodeMode, bool searchByMultipleKeywords,
			decimal valiableTaxRate1, decimal valiableTaxRate2,
			bool connectionToPeripheralUse, bool expandedParameterUse,
			SettingContainMaster settingContainMaster, ProjectPresetTable presetTable, TemporaryExpandedParameterFile tempExpandedParameterFile,
			string inputDeviceVersion, bool readOnly)
		{
			InitializeComponent();
			mType = SettingTypes.ProjectExist;
			mLayoutSettings = layoutSettings;
			mIsPresetTableProject = isPresetTableProject;
			mDateTimeAdditionalDayAsOrdinal = dateTimeAdditionalDayAsOrdinal;
			mUseDataJoinedItemForSearchBarcode = useDataJoinedItemForSearchBarcode;
			mCategoryRecursiveCount = categoryRecursiveCount;
			mSelectMultipleLayout = selectMultipleLayout;
			mSelectedLayout = selectedLayout;
			mClearTimingSelectedLayout = clearTimingSelectedLayout;
			mSearchBarcodeMode = searchBarcodeMode;
			mSearchByMultipleKeywords = searchByMultipleKeywords;
			mValiableTaxRate1 = valiableTaxRate1;
			mValiableTaxRate2 = valiableTaxRate2;
			mInputDeviceVersion = inputDeviceVersion;
			mAllLayoutItems = null;
			mCutterDefaultSet = false;
			mConnectionToPeripheralUse = connectionToPeripheralUse;
			mExpandedParameterUse = expandedParameterUse;
			mSettingContainMaster = settingContainMaster;
			mPresetTable = presetTable;
			mTempExpandedParameterFile = tempExpandedParameterFile;
			mDefaultPage = TabPageTypes.NotSet;
			mComboBoxSensorTypeItems = new List<object>();
			this.buttonOK.Enabled = !readOnly;
			this.mReadOnly = readOnly;
			this.Disposed += BasicSettingsDialog_Disposed;
		}

		/// <summary>
		/// LayoutDefault mode edits the default layout settings. It has no layout item list, and OK
		/// is enabled unless readOnly is true.
		/// </summary>
		public BasicSettingsDialog(LayoutSettings layoutSettings, bool readOnly)
		{
			InitializeComponent();
			mType = SettingTypes.LayoutDefault;
			mLayoutSettings = layoutSettings;
			mCategoryRecursiveCount = -1;
			mClearTimingSelectedLayout = default(ClearTimingSequenceTypes);
			mSearchBarcodeMode = default(SearchBarcodeModes);
			mAllLayoutItems = null;
			mCutterDefaultSet = false;
			mConnectionToPeripheralUse = false;
			mExpandedParameterUse = false;
			mDefaultPage = TabPageTypes.NotSet;
			mComboBoxSensorTypeItems = new List<object>();
			this.buttonOK.Enabled = !readOnly;
			this.mReadOnly = readOnly;
			this.Disposed += BasicSettingsDialog_Disposed;
		}

		/// <summary>
		/// Layout mode for a single layout keeps the given item list as passed; OK is enabled
		/// unless readOnly is true.
		/// </summary>
		public BasicSettingsDialog(LayoutSettings layoutSettings, IList<LayoutItem> allLayoutItems, bool readOnly)
		{
			InitializeComponent();
			mType = SettingTypes.Layout;
			mLayoutSettings = layoutSettings;
			mCategoryRecursiveCount = -1;
			mClearTimingSelectedLayout = default(ClearTimingSequenceTypes);
			mSearchBarcodeMode = default(SearchBarcodeModes);
			mAllLayoutItems = allLayoutItems;
			mCutterDefaultSet = false;
			mConnectionToPeripheralUse = false;
			mExpandedParameterUse = false;
			mDefaultPage = TabPageTypes.NotSet;
			mComboBoxSensorTypeItems = new List<object>();
			this.buttonOK.Enabled = !readOnly;
			this.mReadOnly = readOnly;
			this.Disposed += BasicSettingsDialog_Disposed;
		}

		/// <summary>
		/// Lists every enabled device plus any device whose printer number matches the layout's
		/// current printer, so a layout that uses a disabled printer still finds it. A new list is
		/// built on each get.
		/// </summary>
		private IList<DeviceInfo> EnabledDevices
		{
			get
			{
				List<DeviceInfo> enabledDevices = new List<DeviceInfo>();

				foreach (DeviceInfo deviceInfo in DeviceInfo.DeviceInfos)
				{
					if (deviceInfo.Enabled ||
						(mLayoutSettings.PrinterInfo != null && mLayoutSettings.PrinterInfo.No == deviceInfo.PrinterInfo.No)
						)
					{
						enabledDevices.Add(deviceInfo);
					}
				}

				return enabledDevices;
			}
		}

		public TabPageTypes DefaultPage
		{
			get
			{
				return mDefaultPage;
			}
			set
			{
				mDefaultPage = value;
			}
		}

		public LayoutSettings Settings
		{
			get
			{
				return mLayoutSettings;
			}
		}

		public SettingContainMaster SettingContainMaster
		{
			get
			{
				return mSettingContainMaster;
			}
		}

		public bool IsEnabledDateTimeAdditionalDayAsOrdinal
		{
			get
			{
				var deviceVersion = this.comboBoxFirmwareVersion.SelectedItem as InputDeviceVersion;
				var deviceInfo = (deviceVersion == null) ? null : deviceVersion.InputDeviceInfo;
				var usableDateTime = (deviceInfo == null) ? false : deviceInfo.IsAvailableDateTime;
				// Reading DateTimeItemInfo only when deviceInfo is non-null lets the getter return
				// false with no firmware version selected.
				var usableDatetimeAdditionalDayAsOrdinal = (deviceInfo == null) ? false : deviceInfo.DateTimeItemInfo.IsAvailableAdditionalDayAsOrdinal;
				// The result is true only when a version is selected, its device supports
				// date-time items, and it allows the additional day as an ordinal.
				return (!usableDateTime) ? false : usableDatetimeAdditionalDayAsOrdinal;
			}
		}

		public bool DateTimeAdditionalDayAsOrdinal
		{
			get
			{
				// Falls back to false when the selected firmware version doesn't allow the ordinal
				// form, whatever value the constructor stored.
				return (this.IsEnabledDateTimeAdditionalDayAsOrdinal) ? mDateTimeAdditionalDayAsOrdinal : false;
			}
		}

		public bool IsEnabledUseDataJoinedItemForSearchBarcode
		{
			get
			{
				bool ret = false;
				// Only preset-table projects with a selected firmware version qualify. Under the
				// eLabeDesigner tool type that is enough; otherwise the device's preset table must
				// be editable on the console.
				if (mIsPresetTableProject)
				{
					var deviceVersion = this.comboBoxFirmwareVersion.SelectedItem as InputDeviceVersion;
					var deviceInfo = (deviceVersion == null) ? null : deviceVersion.InputDeviceInfo;
					if (deviceInfo != null)
					{
						if (SylaRio.Properties.Settings.Default.ToolType == SylaRio.Properties.ToolTypes.ELabeDesigner)
						{
							ret = true;
						}
						else
						{
							ret = deviceInfo.PresetTableInfo.IsEditableOnConsole;
						}
					}
				}
				return ret;
			}
		}
		public bool UseDataJoinedItemForSearchBarcode
		{
			get
			{
				// The fallback here is true, unlike the other option pairs, which fall back to
				// false.
				return this.IsEnabledUseDataJoinedItemForSearchBarcode ? mUseDataJoinedItemForSearchBarcode : true;
			}
		}

		public int CategoryRecursiveCountMax
		{
			get
			{
				var deviceVersion = this.comboBoxFirmwareVersion.SelectedItem as InputDeviceVersion;
				var deviceInfo = (deviceVersion == null) ? null : deviceVersion.InputDeviceInfo;

				// Gives -1 when no firmware version is selected.
				return (deviceInfo == null) ? -1 : deviceInfo.CategoryInfo.RecursiveCountMax;
			}
		}

		public int CategoryRecursiveCount
		{
			get
			{
				// Clamps the stored count to the device maximum. For example, a stored 5 with a
				// maximum of 3 gives 3. The -1 stored by every constructor except ProjectExist
				// stays -1 whenever the maximum is -1 or more.
				return Math.Min(mCategoryRecursiveCount, CategoryRecursiveCountMax);
			}
		}

		public bool IsEnabledSelectMultipleLayout
		{
			get
			{
				var deviceVersion = this.comboBoxFirmwareVersion.SelectedItem as InputDeviceVersion;
				var deviceInfo = (deviceVersion == null) ? null : deviceVersion.InputDeviceInfo;

				return (deviceInfo == null) ? false : deviceInfo.PresetTableInfo.IsSelectableMultipleLayout;
			}
		}

		public bool SelectMultipleLayout
		{
			get
			{
				return this.IsEnabledSelectMultipleLayout ? mSelectMultipleLayout : false;
			}
		}

		public bool IsEnabledSelectedLayout
		{
			get
			{
				var deviceVersion = this.comboBoxFirmwareVersion.SelectedItem as InputDeviceVersion;
				var deviceInfo = (deviceVersion == null) ? null : deviceVersion.InputDeviceInfo;

				return (deviceInfo == null) ? false : deviceInfo.FormatInfo.EnableSaveSelectedLayout;
			}
		}

		public bool SelectedLayout
		{
			get
			{
				return (this.IsEnabledSelectedLayout) ? mSelectedLayout : false;
			}
		}


		public bool IsEnabledClearTimingSelectedLayout
		{
			get
			{
				// The clear-timing option only applies while saving the selected layout is
				// enabled, so it shares that check.
				return (this.IsEnabledSelectedLayout);
			}
		}

		public ClearTimingSequenceTypes ClearTimingSelectedLayout
		{
			get
			{
				return (this.IsEnabledClearTimingSelectedLayout) ? mClearTimingSelectedLayout : default(ClearTimingSequenceTypes);
			}
		}

		public bool IsEnabledSearchBarcodeMode
		{
			get
			{
				// The search barcode mode depends on multiple layout selection being available.
				return IsEnabledSelectMultipleLayout;
			}
		}

		public SearchBarcodeModes SearchBarcodeMode
		{
			get
			{
				// Falls back to OnlyCurrentLayout rather than to default(SearchBarcodeModes).
				return (this.IsEnabledSelectMultipleLayout) ? mSearchBarcodeMode : SearchBarcodeModes.OnlyCurrentLayout;
			}
		}
		public bool IsEnabledSearchByMultipleKeywords
		{
			get
			{
				var deviceVersion = this.comboBoxFirmwareVersion.SelectedItem as InputDeviceVersion;
				var deviceInfo = (deviceVersion == null) ? null : deviceVersion.InputDeviceInfo;
				return (deviceInfo == null) ? false : deviceInfo.FormatInfo.EnableSearchByMultipleKeywords;
			}
		}

		public bool SearchByMultipleKeywords
		{
			get
			{
				return (this.IsEnabledSearchByMultipleKeywords) ? mSearchByMultipleKeywords : false;
			}
		}

		public bool IsEnabledMultiTaxRate
		{
			get
			{
				// Unlike the firmware-combo checks, this reads the InputDeviceInfo of the layout
				// settings, so it follows the settings object and not the current combo selection.
				var deviceInfo = (mLayoutSettings != null) ? mLayoutSettings.InputDeviceInfo : null;
				return (deviceInfo == null) ? false : deviceInfo.FormatInfo.IsMultiTax;
			}
		}

		public decimal ValiableTaxRate1
		{
			get
			{
				return mValiableTaxRate1;
			}
		}

		public decimal ValiableTaxRate2
		{
			get
			{
				return mValiableTaxRate2;
			}
		}

		public bool IsAvailablePresetTable
		{
			get
			{
				var deviceInfo = (mLayoutSettings != null) ? mLayoutSettings.InputDeviceInfo : null;
				return (deviceInfo == null) ? false : deviceInfo.PresetTableInfo.IsAvailablePresetTable;
			}
		}

		bool IsAvailableTemplateLayout
		{
			get
			{
				var deviceInfo = (mLayoutSettings != null) ? mLayoutSettings.InputDeviceInfo : null;
				// With no device info this returns true, the opposite of the other availability
				// checks.
				return (deviceInfo == null) ? true : deviceInfo.IsAvailableTemplate;
			}
		}

		public bool ConnectionToPeripheralUse
		{
			get
			{
				var deviceInfo = (mLayoutSettings != null) ? mLayoutSettings.InputDeviceInfo : null;
				// True only when device info exists, the device format allows peripheral
				// connection, and the stored flag is set.
				return (deviceInfo != null && deviceInfo.FormatInfo.ConnectionToPeripheralUse && mConnectionToPeripheralUse);
			}
		}

		public bool IsEnableExpandedParameterUse
		{
			get
			{
				var deviceVersion = this.comboBoxFirmwareVersion.SelectedItem as InputDeviceVersion;
				var deviceInfo = (deviceVersion == null) ? null : deviceVersion.InputDeviceInfo;
				return (deviceInfo != null && deviceInfo.FormatInfo.ExpandedParameterUse);
			}
		}

		public bool ExpandedParameterUse
		{
			get
			{
				// The stored flag counts only while the selected firmware version supports
				// expanded parameters.
				return (this.IsEnableExpandedParameterUse && mExpandedParameterUse);
			}
		}
		public TemporaryExpandedParameterFile TemporaryExpandedParameterFile
		{
			get
			{
				return mTempExpandedParameterFile;
			}
		}


		private void BasicSettingsDialog_Load(object sender, EventArgs e)
		{
			try
			{
				// Form initialization runs before the tab snapshot and page setup.
				IntializeForm();

				TabControl.TabPageCollection tabPages = this.tabControlSettings.TabPages;
				// Captures the full designer page list before SetupPages(mType) adjusts the tab
				// control for this mode.
				this.mTabPages = new List<TabPage>();
				foreach (TabPage tabPage in tabPages)
				{
					this.mTabPages.Add(tabPage);
				}

				this.SetupPages(this.mType);
				switch (this.mType)
				{
					case SettingTypes.ProjectNew:
					case SettingTypes.ProjectExist:
					case SettingTypes.ProjectConvert:
						this.Text = Language.Strings.TitleProjectSettings;
						break;
					case SettingTypes.LayoutDefault:
						this.Text = Language.Strings.TitleLayoutDefaultSettings;
						break;
					default:
						this.Text = Language.Strings.TitleLayoutSettings;
						break;
				}

				{
					if (mType == SettingTypes.ProjectNew)
					{
						// A new project goes through the wizard, so the default-page logic below
						// is skipped.
						this.WizardGoToNextPage();
					}
					else
					{
						TabPage selectedTabPage;
						// Deselecting is detached while the tab is changed from code, so leaving
						// the printer tab here runs no version check. The finally block reattaches
						// it even if an exception is thrown.
						this.tabControlSettings.Deselecting -= this.tabControlSettings_Deselecting;
						try
						{
							selectedTabPage = GetTabPage(this.mDefaultPage);
							if (selectedTabPage != null)
							{
								// A default page that is no longer in the tab control is treated
								// as no default.
								if (!this.tabControlSettings.TabPages.Contains(selectedTabPage))
								{
									selectedTabPage = null;
								}
							}

							if (selectedTabPage == null)
							{
								// PrinterTabページの場合、何もページを変更しない
								if (this.tabControlSettings.SelectedTab == this.tabPagePrinter)
								{
									// With no usable default and the printer tab selected, index 0
									// with at least two pages moves to index 1; otherwise index 0
									// is selected. For example, a printer tab at index 0 among
									// three pages leads to index 1.
									if (this.tabControlSettings.SelectedIndex == 0
										&& this.tabControlSettings.TabPages.Count >= 2)
									{
										this.tabControlSettings.SelectedIndex = 1;
									}
									else
									{
										this.tabControlSettings.SelectedIndex = 0;
									}
								}
							}
							else
							{
								this.tabControlSettings.SelectedTab = selectedTabPage;
							}
						}
						finally
						{
							this.tabControlSettings.Deselecting += this.tabControlSettings_Deselecting;
						}

						// When the first tab ends up selected, the Selected handler is called
						// directly, so that page's setup, such as recording the previous printer,
						// runs even if no selection event fired.
						int selectedIndex = this.tabControlSettings.SelectedIndex;
						if (selectedIndex == 0)
						{
							this.tabControlSettings_Selected(this,
								new TabControlEventArgs(this.tabControlSettings.TabPages[selectedIndex], selectedIndex, TabControlAction.Selected));
						}
					}
				}

			}
			catch (Exception ex)
			{
				// Any failure during Load shows the message, then closes the dialog with a Cancel
				// result.
				MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.DialogResult = DialogResult.Cancel;
				this.Close();
			}
		}

		/// <summary>
		/// Disposes the images held by the two picture boxes and clears the references to them.
		/// </summary>
		void BasicSettingsDialog_Disposed(object sender, EventArgs e)
		{
			try
			{
				var imageTempImage = this.pictureBoxLabelSubTypeDescription.Image;
				if (imageTempImage != null)
				{
					imageTempImage.Dispose();
					this.pictureBoxLabelSubTypeDescription.Image = null;
				}

				{
					var imageTempImage1 = this.pictureBoxFigure.Image;
					if (imageTempImage1 != null)
					{
						imageTempImage1.Dispose();
						this.pictureBoxFigure.Image = null;
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void tabControlSettings_Deselecting(object sender, TabControlCancelEventArgs e)
		{
			try
			{
				if (e.TabPage == this.tabPagePrinter)
				{
					// Leaving the printer tab requires the selected version to pass
					// ValidateVersion. On failure the tab change is cancelled and the printer
					// recorded on entry is selected and focused again.
					bool result = this.ValidateVersion();
					if (!result)
					{
						e.Cancel = true;

						// フォーカス戻し

						foreach (ListViewItem item in this.listViewPrinter.Items)
						{
							// Matches by reference against the PrinterInfo that was recorded when
							// the printer tab was selected.
							if (item.Tag == this.mPreviousPrinterInfo)
							{
								item.Selected = true;
								this.listViewPrinter.FocusedItem = item;
								this.listViewPrinter.EnsureVisible(item.Index);
								break;
							}
						}
						this.listViewPrinter.Select();
					}
				}
				else if (e.TabPage == this.tabPageDataOutputOption)
				{
					// Leaving the data output option tab refreshes the function and expanded
					// function options.
					UpdateFunctionOption();
					UpdateExpandedFunctionOption();
				}
			}
			catch (Exception ex)
			{
				// An exception also cancels the tab change, so the user stays on the current page.
				e.Cancel = true;
				MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void tabControlSettings_Selected(object sender, TabControlEventArgs e)
		{
			try
			{
				if (e.Action == TabControlAction.Selected)
				{
					if (e.TabPage == this.tabPagePrinter)
					{
						// Focuses the list, then records the single selected printer so that a
						// failed validation on leaving can restore it. No selection, or more than
						// one, records null.
						this.listViewPrinter.Select();
						ListView.SelectedListViewItemCollection selectedItems = this.listViewPrinter.SelectedItems;
						if (selectedItems.Count == 1)
						{
							this.mPreviousPrinterInfo = selectedItems[0].Tag as PrinterInfo;
						}
						else
						{
							this.mPreviousPrinterInfo = null;
						}
					}
					else if (e.TabPage == this.tabPageRate)
					{
						{
							/*
							 * プレビューで計算結果が、印字されたタグ内容と一致しなくなるため、
							 * 整数の税率のみ設定できるようにする
							 */
							decimal taxRate = this.numericUpDownTaxRate.Value;
							// Whole-number tax rates only. For example, 8.5 becomes 8, and the
							// warning shows 8.5 formatted with the invariant culture.
							decimal taxRateFloor = Math.Floor(taxRate);
							if (taxRateFloor != taxRate)
							{
								numericUpDownTaxRate.Value = taxRateFloor;

								string message = string.Format(CultureInfo.InvariantCulture, Language.MessageString.TaxRateTruncatedWarning, taxRate);
								MessageBox.Show(message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}

						{
							/*
							 * プレビューで計算結果が、印字されたタグ内容と一致しなくなるため、
							 * 整数の割引率のみ設定できるようにする
							 */
							decimal discountRate = this.numericUpDownDiscountRate.Value;
							// The discount rate is cut to a whole number the same way as the tax
							// rate, and a warning shows the original value.
							decimal discountRateFloor = Math.Floor(discountRate);
							if (discountRateFloor != discountRate)
							{
								numericUpDownDiscountRate.Value = discountRateFloor;

								string message = string.Format(CultureInfo.InvariantCulture, Language.MessageString.DiscountRateTruncatedWarning, discountRate);
								MessageBox.Show(message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void NumericUpDown_Enter(object sender, EventArgs e)
		{
			try
			{
				NumericUpDown instance = sender as NumericUpDown;
				if (instance != null)
				{
					// Selects all the text on entry, so typing replaces the value.
					instance.Select(0, instance.Text.Length);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void listViewPrinter_DoubleClick(object sender, EventArgs e)
		{
			try
			{
				// A double-click on a printer acts like pressing OK.
				this.buttonOK.PerformClick();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>入力装置選択が変更された</summary>
		private void comboBoxInputDevice_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				this.listViewPrinter.Clear();

				// 入力装置で利用可能なプリンタ候補取得
				IList<PrinterInfo> printerInfos = new List<PrinterInfo>();
				string deviceTypeString = this.comboBoxInputDevice.SelectedItem as string;

				// The printer type derived from the device string is used only under the
				// eLabeDesigner tool type, where it must match the printer kind.
				PrinterTypes targetPrinterType = this.getConvertPrinterTypes(deviceTypeString);

				SylaRio.Properties.Settings settings = SylaRio.Properties.Settings.Default;

				foreach (DeviceInfo deviceInfo in this.EnabledDevices)
				{
					bool add = true;

					string strTemp = deviceInfo.InputDeviceInfo.DeviceTypeString;

					if (add)
					{
						// eLabeDesignerツールつかってる時
						if (settings.ToolType == SylaRio.Properties.ToolTypes.ELabeDesigner)
						{
							//ELabeDesignerの場合PrinterInfo.Printerは他が擬似プリンタの場合と
							//eLabeTのときの解像度要件を満たすものか否かの判断に使うためMainForm.GetToolTypeを使わない。
							if (deviceInfo.PrinterInfo.EnabledIsSettingsLorveVelCompatiblePrinter)
							{
								// In eLabeDesigner the printer kind, LorveVel-compatible or standard,
								// must match the type derived from the selected device string.
								add = (targetPrinterType == PrinterTypes.LorveVelPrinter);
							}
							else
							{
								add = (targetPrinterType == PrinterTypes.StandardPrinter);
							}
						}

						// 個数Key-Bo使用の時
						else if (strTemp != deviceTypeString)
						{
							add = false;
						}
					}

					if (add)
					{
						// Devices that don't match the layout's current printer and input device
						// type are dropped when they are unavailable in the region. They are also
						// dropped when the layout names another input device type. The current
						// combination skips both checks.
						int printerNo = deviceInfo.PrinterInfo.No;

						// 指定したプリンタNoと、入力装置名が異なる場合
						if ((printerNo != mLayoutSettings.PrinterNo)
							|| (strTemp != this.mLayoutSettings.InputDeviceType))
						{
							bool enabled = IsEnabledPrinterCountry(deviceInfo.PrinterInfo);

							// 地域上利用出来ない場合は、リストに含めない
							if (!enabled)
							{
								add = false;
							}

							// 指定した入力装置名と、異なる場合は、リストに含めない
							if (!this.mLayoutSettings.InputDeviceType.Equals(string.Empty))
							{
								if (strTemp != this.mLayoutSettings.InputDeviceType)
								{
									add = false;
								}
							}
						}
					}

					if (add)
					{
						// Several devices can share one printer, so each printer is added once.
						if (!printerInfos.Contains(deviceInfo.PrinterInfo))
						{
							printerInfos.Add(deviceInfo.PrinterInfo);
						}
					}
				}

				// プリンタリストを作成
				{
					// Under the eLabeDesigner tool type, the device string comes from
					// mDeviceTypeString instead of the combo.
					string selectedDeviceTypeString = this.comboBoxInputDevice.SelectedItem as string;
					if (SylaRio.Properties.Settings.Default.ToolType == SylaRio.Properties.ToolTypes.ELabeDesigner)
					{
						selectedDeviceTypeString = this.mDeviceTypeString;
					}

					InputDeviceInfo selectedDeviceInfo = null;
					// If several enabled devices match the type string, the last one wins.
					foreach (DeviceInfo deviceInfo in this.EnabledDevices)
					{
						InputDeviceInfo inputDeviceInfo = deviceInfo.InputDeviceInfo;
						if (inputDeviceInfo != null && selectedDeviceTypeString == inputDeviceInfo.DeviceTypeString)
						{
							selectedDeviceInfo = inputDeviceInfo;
						}
					}


					IList<PrinterInfo> filteredPrinters = new List<PrinterInfo>();
					// The order follows AvailablePrinterNos. For example, numbers [3, 1] list
					// printer 3 before printer 1, and printers not in that list are left out.
					foreach (int availablePrinterNo in selectedDeviceInfo.AvailablePrinterNos)
					{
						foreach (PrinterInfo printerInfo in printerInfos)
						{
							if (printerInfo.No == availablePrinterNo)
							{
								if (!filteredPrinters.Contains(printerInfo)) filteredPrinters.Add(printerInfo);
							}
						}
					}
					ImageList.ImageCollection imageCollection = this.listViewPrinter.LargeImageList.Images;
					foreach (PrinterInfo printerInfo in filteredPrinters)
					{
						// The image key is the printer number as an invariant string, and each
						// icon is added to the shared image list only once.
						string str = printerInfo.No.ToString(CultureInfo.InvariantCulture);
						if (!imageCollection.ContainsKey(str))
						{
							imageCollection.Add(str, printerInfo.PrinterIcon);
						}
						ListViewItem item = new ListViewItem();
						item.ImageKey = str;
						item.Name = str;
						item.Text = printerInfo.Name;
						item.ToolTipText = printerInfo.Name;
						item.Tag = printerInfo;
						this.listViewPrinter.Items.Add(item);
					}


					// プリンタが一つでも存在する場合
					// 配列数が0でArgumentOutOfRangeExceptionが発生する不具合を修正。
					if (this.listViewPrinter.Items.Count > 0)
					{
						// A new project selects the first printer and initializes the layout
						// settings with its number and the device string. A null device string
						// becomes empty.
						if (this.mType == SettingTypes.ProjectNew)
						{
							ListViewItem printerItem = this.listViewPrinter.Items[0];
							printerItem.Selected = true;
							PrinterInfo printerInfo = printerItem.Tag as PrinterInfo;
							int printerNo = (printerInfo == null) ? 0 : printerInfo.No;
							string deviceTypeStr = this.comboBoxInputDevice.SelectedItem as string;
							if (SylaRio.Properties.Settings.Default.ToolType == SylaRio.Properties.ToolTypes.ELabeDesigner)
							{
								deviceTypeStr = this.mDeviceTypeString;
							}

							if (deviceTypeStr == null)
							{
								deviceTypeStr = string.Empty;
							}

							this.mLayoutSettings.InitializePrinter(printerNo, deviceTypeStr);
						}
						else
						{
							// The other modes select the layout's current printer by reference,
							// focus it and scroll it into view.
							PrinterInfo printerInfo = this.mLayoutSettings.PrinterInfo;
							if (printerInfo != null)
							{
								foreach (ListViewItem item in listViewPrinter.Items)
								{
									if (item.Tag == printerInfo)
									{
										item.Selected = true;
										this.listViewPrinter.FocusedItem = item;
										this.listViewPrinter.EnsureVisible(item.Index);
										break;
									}
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		#region 用紙タイプ・サイズ入力欄
		private void SheetSize_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				// Pressing Enter in a sheet size field applies the sheet format from the typed
				// type and size.
				if (e.KeyData == Keys.Return)
				{
					this.SetSheetFormatFromTypeSize();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion
	}
}
