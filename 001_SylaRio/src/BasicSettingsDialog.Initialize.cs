/*
 * Fills the basic settings dialog's controls when it opens, using the layout settings in
 * mLayoutSettings, the mode in mType and the application settings. IntializeForm builds the device
 * list, which is filtered by enabled devices and printer country or, for the designer tool type,
 * reduced to a standard/LorveVel printer choice. It also fills the currency lists from five
 * cultures, loads per-language description bitmaps and sets the firmware wording, then calls
 * SetDefaultValue last. SetDefaultValue writes printer defaults into mLayoutSettings for new
 * layouts, converts sheet sizes from millimetres into the configured unit, clamps them into the
 * numeric controls' ranges, and loads rate, currency, device and layout choices.
 * SetDefaultBaseDateTab fills the base-date tab, but only in Layout mode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using SylaRio.Language;
using SylaRio.Properties;
using DeviceInfo = DalleTro.PrinterInfos.DeviceInfo;
using System.Drawing.Printing;
using System.IO;
using ToolTypes = SylaRio.Properties.ToolTypes;
using LayoutSettings = DalleTro.Elements.LayoutSettings;

namespace SylaRio {
	/// <summary>
	/// 基本設定画面クラスです。
	/// </summary>
	public partial class BasicSettingsDialog : Form {
		/// <summary>
		/// Maps a tab page type to its tab page field, and returns null for any value the switch
		/// does not list.
		/// </summary>
		private TabPage GetTabPage(TabPageTypes tabPageType) {
			TabPage result = null;
			switch (tabPageType) {
				case TabPageTypes.Printer:
					result = tabPagePrinter;
					break;
				case TabPageTypes.Sheet:
					result = tabPageSheet;
					break;
				case TabPageTypes.Rate:
					result = tabPageRate;
					break;
				case TabPageTypes.Currency:
					result = tabPageCurrency;
					break;
				case TabPageTypes.Function:
					result = tabPageFunction;
					break;
				case TabPageTypes.DataOutputOption:
					result = tabPageDataOutputOption;
					break;
				case TabPageTypes.Layout:
					result = tabPageLayout;
					break;
				case TabPageTypes.ProjectType:
					result = tabPageProjectType;
					break;
				case TabPageTypes.CommonSettings:
					result = tabPageCommonSettings;
					break;
				case TabPageTypes.BaseDate:
					result = tabPageBaseDate;
					break;
				case TabPageTypes.ExpandedFunction:
					result = tabPageExpandedFunction;
					break;
				case TabPageTypes.ToughArmSettings:
					result = tabPageToughArmSettings;
					break;
			}

			return result;
		}

		/// <summary>
		/// Reads the input device and printer from mLayoutSettings, fills the combo boxes and
		/// images, and finally hands over to SetDefaultValue. SetDefaultValue depends on the lists
		/// built here.
		/// </summary>
		private void IntializeForm() {
			// Both locals stay null when mLayoutSettings is null. Later branches test
			// inputDeviceInfo for null to disable the currency controls and to choose the generic
			// firmware wording.
			InputDeviceInfo inputDeviceInfo = null;
			PrinterInfo printerInfo = null;
			if (mLayoutSettings != null) {
				inputDeviceInfo = mLayoutSettings.InputDeviceInfo;
				printerInfo = mLayoutSettings.PrinterInfo;
			}

			// Only the size and colour depth of the list view's large image list are set here;
			// this method adds no images to it.
			var PrinterRadioButtonImageList = new ImageList();
			PrinterRadioButtonImageList.ImageSize = new Size(48, 48);
			PrinterRadioButtonImageList.ColorDepth = ColorDepth.Depth32Bit;
			listViewPrinter.LargeImageList = PrinterRadioButtonImageList;

			var comboBoxItems = comboBoxInputDevice.Items;
			// Clearing first keeps a repeated call from listing each device type twice.
			comboBoxItems.Clear();
			foreach (var deviceType in InputDeviceInfo.CurrentInputDeviceInfos) {
				bool existsDevice;
				// The device type of the open settings is listed even when no enabled device of
				// that type exists, so the current type stays selectable.
				if (deviceType == inputDeviceInfo) {
					existsDevice = true;
				} else {
					existsDevice = false;
					// Any other type is listed only if at least one of its devices is Enabled and
					// its printer passes IsEnabledPrinterCountry. The loop stops at the first
					// device that passes.
					var deviceInfos = DeviceInfo.GetDeviceInfo(deviceType.DeviceTypeString);
					foreach (var deviceInfo in deviceInfos) {
						bool isEnabledPrinterCountry = IsEnabledPrinterCountry(deviceInfo.PrinterInfo);
						if (deviceInfo.Enabled && isEnabledPrinterCountry) {
							existsDevice = true;
							break;
						}
					}
				}
				if (existsDevice) {
					// In the designer tool type, device types are not added to the combo.
					// mDeviceTypeString is overwritten for each type that exists, so the last one
					// in CurrentInputDeviceInfos is the one kept.
					if (Properties.Settings.Default.ToolType != ToolTypes.ELabeDesigner) {
						// eLabeProgram用具以外
						comboBoxItems.Add(deviceType.DeviceTypeString);
					} else {
						// eLabeProgram用具の場合はデバイスが無いことは無いので記憶しておく。
						mDeviceTypeString = deviceType.DeviceTypeString;
					}
				}
			}

			// Becomes true only in the designer tool type, when the AllPrinter setting or the
			// current printer's LorveVel flag is set and some known device has that flag.
			bool availabledEnabledPrinterInfo = false;
			var setting = Properties.Settings.Default;
			bool enabledEnabledPrinterInfo = false;
			if (printerInfo != null) {
				enabledEnabledPrinterInfo = printerInfo.EnabledIsSettingsLorveVelCompatiblePrinter;
			}
			// タイプ
			if (Properties.Settings.Default.ToolType == ToolTypes.ELabeDesigner) {
				// In the designer, the choice between standard and LorveVel printer appears only if
				// at least one known device is a LorveVel-compatible printer. Otherwise the single
				// remembered device type is the only entry.
				if (setting.AllPrinter || enabledEnabledPrinterInfo) {
					// Scans every known device info and stops at the first LorveVel-compatible
					// printer.
					foreach (var deviceType in DeviceInfo.DeviceInfos) {
						if (deviceType.PrinterInfo.EnabledIsSettingsLorveVelCompatiblePrinter) {
							availabledEnabledPrinterInfo = true;
							break;
						}
					}
				}

				if (availabledEnabledPrinterInfo) {
					comboBoxItems.Add(getPrinterTypesString(PrinterTypes.StandardPrinter));
					comboBoxItems.Add(getPrinterTypesString(PrinterTypes.LorveVelPrinter));
				} else {
					comboBoxItems.Add(mDeviceTypeString);
				}
			}

			// 用具タイプを選択
			if (inputDeviceInfo != null) {
				// eLabeProgram用具の場合
				if (Properties.Settings.Default.ToolType == ToolTypes.ELabeDesigner && (setting.AllPrinter || enabledEnabledPrinterInfo)) {
					// KeyBo用テンプレートまたは標準プリンタとして動作可能なプリンタを開いた場合はセットした値によって選択肢を標準プリンタとKeyBoプリンタのいずれかにする
					if (enabledEnabledPrinterInfo) {
						comboBoxInputDevice.SelectedItem = getPrinterTypesString(PrinterTypes.LorveVelPrinter);
					} else {
						comboBoxInputDevice.SelectedItem = getPrinterTypesString(PrinterTypes.StandardPrinter);
					}
				} else {
					// Outside that case, the entry equal to the device type string of the open
					// settings is selected by ordinal string comparison.
					foreach (var comboItem in comboBoxItems) {
						var comboString = comboItem as string;
						if (comboString == inputDeviceInfo.DeviceTypeString) {
							comboBoxInputDevice.SelectedItem = comboString;
							break;
						}
					}
				}
			}
			// When nothing matched, the first entry is selected. An empty list is left without a
			// selection.
			if (comboBoxInputDevice.SelectedItem == null && comboBoxItems.Count > 0) {
				comboBoxInputDevice.SelectedIndex = 0;
			}
			// The device combo is shown only when there is a choice. For example, the designer
			// with no LorveVel-compatible device has exactly one entry, so the combo is hidden.
			comboBoxInputDevice.Visible = comboBoxItems.Count >= 2;

			// 言語によって通貨記号の順番を変える
			List<CultureInfo> cultures = new List<CultureInfo>();
			// Refreshes the cached current culture, so a change the user made to regional settings
			// while the program runs is reflected in the symbols below.
			CultureInfo.CurrentCulture.ClearCachedData();
			// The current culture goes first, so its symbol and separators head each list. Later
			// cultures add only values not already present, so each list holds at most five
			// distinct entries.
			cultures.Add(CultureInfo.CurrentCulture);
			cultures.Add(CultureInfo.GetCultureInfo("ja-JP"));
			cultures.Add(CultureInfo.GetCultureInfo("en-US"));
			cultures.Add(CultureInfo.GetCultureInfo("de-DE"));
			cultures.Add(CultureInfo.GetCultureInfo("fr-FR"));

			// 通貨記号
			var symbolComboBoxItems = comboBoxCurrencySymbol.Items;
			var periodComboBoxItems = comboBoxDecimalSeparator.Items;
			var commaComboBoxItems = comboBoxGroupSeparator.Items;

			// Clearing the three lists together keeps a repeated call from duplicating entries.
			symbolComboBoxItems.Clear();
			periodComboBoxItems.Clear();
			commaComboBoxItems.Clear();
			foreach (var culture in cultures) {
				var format = culture.NumberFormat;
				var symbol = format.CurrencySymbol;
				var period = format.CurrencyDecimalSeparator;
				var comma = format.CurrencyGroupSeparator;
				if (!symbolComboBoxItems.Contains(symbol)) {
					symbolComboBoxItems.Add(symbol);
				}
				if (!periodComboBoxItems.Contains(period)) {
					periodComboBoxItems.Add(period);
				}
				if (!commaComboBoxItems.Contains(comma)) {
					commaComboBoxItems.Add(comma);
				}
			}

			// The three currency combos use the form's font family at 1.5 times its size. For
			// example, a 9 pt form font gives 13.5 pt, which makes short symbols easier to read.
			var font = Font;
			comboBoxCurrencySymbol.Font = new Font(font.FontFamily, font.Size * 1.5F);
			comboBoxDecimalSeparator.Font = new Font(font.FontFamily, font.Size * 1.5F);
			comboBoxGroupSeparator.Font = new Font(font.FontFamily, font.Size * 1.5F);

			// Without an input device nothing about prices can be edited. With one, the symbol and
			// separators can be edited only when its SymbolType is ArbitrarilySpecified, and
			// zero-price printing follows IsAvailableZeroPricePrinting.
			if (inputDeviceInfo == null) {
				comboBoxCurrencySymbol.Enabled = false;
				comboBoxDecimalSeparator.Enabled = false;
				comboBoxGroupSeparator.Enabled = false;
				checkBoxZeroPricePrinting.Enabled = false;
			} else {
				var priceItem = inputDeviceInfo.PriceItemInfo;
				comboBoxCurrencySymbol.Enabled = priceItem.SymbolType == CurrencySymbolTypes.ArbitrarilySpecified;
				comboBoxDecimalSeparator.Enabled = priceItem.SymbolType == CurrencySymbolTypes.ArbitrarilySpecified;
				comboBoxGroupSeparator.Enabled = priceItem.SymbolType == CurrencySymbolTypes.ArbitrarilySpecified;
				checkBoxZeroPricePrinting.Enabled = priceItem.IsAvailableZeroPricePrinting;
			}

			// Both layout type combos receive the same two entries in the same order, so one
			// DefaultLayout index selects the matching entry in each of them in SetDefaultValue.
			var layoutTypeComboItems = comboBoxLayoutType.Items;
			var layoutTypeProjectTypeComboItems = comboBoxLayoutType2.Items;
			layoutTypeComboItems.Add(ObjectStrings.Template);
			layoutTypeComboItems.Add(ObjectStrings.Layout);
			layoutTypeProjectTypeComboItems.Add(ObjectStrings.Template);
			layoutTypeProjectTypeComboItems.Add(ObjectStrings.Layout);

			// ラベル図と用紙図
			var appFolder = Application.StartupPath;
			// The description bitmaps are read from a subfolder named after the UI culture under
			// the startup path, for example a folder named ja-JP.
			var languageFolder = CultureInfo.CurrentUICulture.Name;
			var languageFolderPath = Path.Combine(appFolder, languageFolder);

			var labelFilePath = Path.Combine(languageFolderPath, LabelSubTypeDescriptionBitmapFileName);
			// Any failure to load the bitmap, such as a missing or unreadable file, leaves the
			// picture box empty instead of stopping the form.
			try {
				Bitmap bitmap = new Bitmap(labelFilePath);

				pictureBoxLabelSubTypeDescription.Image = bitmap;
			} catch {
				pictureBoxLabelSubTypeDescription.Image = null;
			}

			var sheetFilePath = Path.Combine(languageFolderPath, LayoutTypeDescriptionBitmapFileName);
			try {
				Bitmap bitmap = new Bitmap(sheetFilePath);

				pictureBoxFigure.Image = bitmap;
			} catch {
				pictureBoxFigure.Image = null;
			}

			// Both lists must be filled before SetDefaultValue runs. It selects a sensor type,
			// tests the sensor combo's item count, and selects an item in the device subtype
			// combo.
			CreateSensorTypeItems();
			CreateDeviceSubtypes(mLayoutSettings.DeviceInfo);

			// 注意マーク
			Icon warningIcon = new Icon(SystemIcons.Exclamation, pictureBoxWarning.Size);
			pictureBoxWarning.Image = warningIcon.ToBitmap();

			string firmwareStr;
			string firmwareDownloadStr;
			// The emulation and eLabeProgram device types are described with program wording,
			// which depends on the tool type. Every other device type, and no device at all, gets
			// firmware wording.
			if (inputDeviceInfo == null) {
				firmwareStr = Strings.FirmwareUpperCase;
				firmwareDownloadStr = Strings.FirmwareLowerCase;
			} else {
				switch (inputDeviceInfo.DeviceType) {
					case InputDeviceInfo.InputDeviceTypes.Printer_PC_Emulation:
					case InputDeviceInfo.InputDeviceTypes.eLabeProgram:
						// eLabeProgram用具
						if (Properties.Settings.Default.ToolType == ToolTypes.ELabeDesigner) {
							firmwareStr = Strings.eLabeProgramUpperCase;
							firmwareDownloadStr = Strings.eLabeProgramLowerCase;
						} else {
							// eLabe用ソフト
							firmwareStr = Strings.PrintProgramUpperCase;
							firmwareDownloadStr = Strings.PrintProgramLowerCase;
						}
						break;
					default:
						firmwareStr = Strings.FirmwareUpperCase;
						firmwareDownloadStr = Strings.FirmwareLowerCase;
						break;
				}
			}
			// The label texts act as format templates whose {0} is replaced here. After the first
			// call the placeholder is gone, so this formatting takes effect only once per form.
			labelFirmwareVersion.Text = string.Format(CultureInfo.InvariantCulture, labelFirmwareVersion.Text, firmwareStr);
			labelWarning.Text = string.Format(CultureInfo.InvariantCulture, labelWarning.Text, firmwareDownloadStr);

			// Runs last, because it selects items in the combo boxes filled above.
			SetDefaultValue();
		}

		/// <summary>
		/// Loads the starting values into the controls. Layout and ProjectConvert modes take the
		/// printer's defaults and the application settings; other modes keep the values already
		/// held in mLayoutSettings.
		/// </summary>
		private void SetDefaultValue() {
			PrinterInfo printerInfo = null;
			if (mLayoutSettings != null) {
				printerInfo = mLayoutSettings.PrinterInfo;
			}

			// 用紙種類
			if (mType == SettingTypes.Layout || mType == SettingTypes.ProjectConvert) {
				if (printerInfo != null) {
					var sheetInfo = printerInfo.SheetInfo;
					mLayoutSettings.SheetType = sheetInfo.TypeDefault;
					mLayoutSettings.LabelSubType = sheetInfo.LabelSubTypeDefault;
				}
			}
			comboBoxSensorType.SelectedItem = mLayoutSettings.SensorType;

			// 各縦横サイズ
			if (mType == SettingTypes.Layout || mType == SettingTypes.ProjectConvert) {
				if (printerInfo != null) {
					var sheetInfo = printerInfo.SheetInfo;
					mLayoutSettings.LabelGapV = sheetInfo.VerticalLabelGapDefault;
					mLayoutSettings.LabelGapL = sheetInfo.LeftLabelGapDefault;
					mLayoutSettings.LabelGapR = sheetInfo.RightLabelGapDefault;
				}
			}

			// Must run before the clamping below, because the clamps read each numeric control's
			// Minimum and Maximum.
			SetSheetSizeMinMax();

			decimal heightValue;
			decimal widthValue;
			decimal section1HeightValue;
			decimal section2HeightValue;
			decimal section3HeightValue;
			decimal section4HeightValue;
			// Printer defaults are used for a new layout or a conversion when a printer is known;
			// otherwise the values come from mLayoutSettings. In every branch, all four section
			// heights start from the same SectionHeightDefault.
			if (mType == SettingTypes.Layout || mType == SettingTypes.ProjectConvert) {
				if (printerInfo != null) {
					var sheetInfo = printerInfo.SheetInfo;
					heightValue = sheetInfo.HeightDefault;
					widthValue = sheetInfo.WidthDefault;
					section1HeightValue = sheetInfo.SectionHeightDefault;
					section2HeightValue = sheetInfo.SectionHeightDefault;
					section3HeightValue = sheetInfo.SectionHeightDefault;
					section4HeightValue = sheetInfo.SectionHeightDefault;
				} else {
					heightValue = mLayoutSettings.MaxHeightForSetPrintHeadTailVariableLabel;
					widthValue = mLayoutSettings.SheetWidth;
					section1HeightValue = mLayoutSettings.Section1Height;
					section2HeightValue = mLayoutSettings.Section2Height;
					section3HeightValue = mLayoutSettings.Section3Height;
					section4HeightValue = mLayoutSettings.Section4Height;
				}
			} else {
				heightValue = mLayoutSettings.MaxHeightForSetPrintHeadTailVariableLabel;
				widthValue = mLayoutSettings.SheetWidth;
				section1HeightValue = mLayoutSettings.Section1Height;
				section2HeightValue = mLayoutSettings.Section2Height;
				section3HeightValue = mLayoutSettings.Section3Height;
				section4HeightValue = mLayoutSettings.Section4Height;
			}

			MeasureTypes measure;
			// Without a printer the unit falls back to millimetres, because the Dot and Inch
			// conversions need printerInfo.BasicInfo.
			if (printerInfo == null) {
				measure = MeasureTypes.Mm;
			} else {
				measure = LibraryConfiguration.Default.UnitOfLength;
			}
			var decimalPlace = LayoutSettings.GetDecimalPlacesOfSheetSize(measure);
			var increment = PropertyDataWindow.GetIncrementOfLength(measure);
			var unitString = LayoutSettings.GetUnitStringOfLength(measure);

			// Converting to measurement unit and to dots
			switch (measure) {
				case MeasureTypes.Mm:
					break;
				case MeasureTypes.Dot:
					var basicInfo = printerInfo.BasicInfo;
					heightValue = (decimal)basicInfo.MmToDot((float)heightValue);
					widthValue = (decimal)basicInfo.MmToDot((float)widthValue);
					section1HeightValue = (decimal)basicInfo.MmToDot((float)section1HeightValue);
					section2HeightValue = (decimal)basicInfo.MmToDot((float)section2HeightValue);
					section3HeightValue = (decimal)basicInfo.MmToDot((float)section3HeightValue);
					section4HeightValue = (decimal)basicInfo.MmToDot((float)section4HeightValue);
					break;
				case MeasureTypes.Inch:
					var basicInfoInch = printerInfo.BasicInfo;
					heightValue = (decimal)basicInfoInch.MmToInch((float)heightValue);
					widthValue = (decimal)basicInfoInch.MmToInch((float)widthValue);
					section1HeightValue = (decimal)basicInfoInch.MmToInch((float)section1HeightValue);
					section2HeightValue = (decimal)basicInfoInch.MmToInch((float)section2HeightValue);
					section3HeightValue = (decimal)basicInfoInch.MmToInch((float)section3HeightValue);
					section4HeightValue = (decimal)basicInfoInch.MmToInch((float)section4HeightValue);
					break;
			}

			// Each value is rounded to the unit's decimal places, away from zero, and then
			// clamped. Clamping is needed because NumericUpDown.Value throws on out-of-range
			// input. For example, with one decimal place 25.35 becomes 25.4, and a maximum of 25.0
			// lowers it to 25.0.
			heightValue = Math.Round(heightValue, decimalPlace, MidpointRounding.AwayFromZero);
			heightValue = Math.Max(heightValue, numericUpDownHeight.Minimum);
			heightValue = Math.Min(heightValue, numericUpDownHeight.Maximum);
			widthValue = Math.Round(widthValue, decimalPlace, MidpointRounding.AwayFromZero);
			widthValue = Math.Max(widthValue, numericUpDownWidth.Minimum);
			widthValue = Math.Min(widthValue, numericUpDownWidth.Maximum);
			section1HeightValue = Math.Round(section1HeightValue, decimalPlace, MidpointRounding.AwayFromZero);
			section1HeightValue = Math.Max(section1HeightValue, numericUpDownSection1Height.Minimum);
			section1HeightValue = Math.Min(section1HeightValue, numericUpDownSection1Height.Maximum);
			section2HeightValue = Math.Round(section2HeightValue, decimalPlace, MidpointRounding.AwayFromZero);
			section2HeightValue = Math.Max(section2HeightValue, numericUpDownSection2Height.Minimum);
			section2HeightValue = Math.Min(section2HeightValue, numericUpDownSection2Height.Maximum);
			section3HeightValue = Math.Round(section3HeightValue, decimalPlace, MidpointRounding.AwayFromZero);
			section3HeightValue = Math.Max(section3HeightValue, numericUpDownSection3Height.Minimum);
			section3HeightValue = Math.Min(section3HeightValue, numericUpDownSection3Height.Maximum);
			section4HeightValue = Math.Round(section4HeightValue, decimalPlace, MidpointRounding.AwayFromZero);
			section4HeightValue = Math.Max(section4HeightValue, numericUpDownSection4Height.Minimum);
			section4HeightValue = Math.Min(section4HeightValue, numericUpDownSection4Height.Maximum);

			numericUpDownHeight.Value = heightValue;
			numericUpDownHeight.Tag = heightValue;
			numericUpDownWidth.Value = widthValue;
			numericUpDownSection1Height.Value = section1HeightValue;
			numericUpDownSection2Height.Value = section2HeightValue;
			numericUpDownSection3Height.Value = section3HeightValue;
			numericUpDownSection4Height.Value = section4HeightValue;

			// All six size controls share one step and one unit label, taken from the same
			// measure.
			numericUpDownHeight.Increment = increment;
			numericUpDownWidth.Increment = increment;
			numericUpDownSection1Height.Increment = increment;
			numericUpDownSection2Height.Increment = increment;
			numericUpDownSection3Height.Increment = increment;
			numericUpDownSection4Height.Increment = increment;
			labelHeightUnit.Text = unitString;
			labelWidthUnit.Text = unitString;
			labelSection1HeightUnit.Text = unitString;
			labelSection2HeightUnit.Text = unitString;
			labelSection3HeightUnit.Text = unitString;
			labelSection4HeightUnit.Text = unitString;

			// Applies the unit's decimal places to the controls after their values are set.
			SetSheetSizeDecimalPlace();

			// Each follow-up step runs only when its combo has items, so an empty list skips it.
			if (comboBoxSheetType.Items.Count > 0) {
				SetSheetFormatFromTypeSize();
			}

			if (comboBoxSensorType.Items.Count > 0) {
				SetSheetTypeFromFormat();
			}

			// The printer's default speed and depth indexes are applied only in Layout mode, not
			// in ProjectConvert mode.
			if (mType == SettingTypes.Layout) {
				if (printerInfo != null) {
					var operationInfo = printerInfo.OperationInfo;
					mLayoutSettings.Speed = operationInfo.SpeedDefaultIndex;
					mLayoutSettings.Depth = operationInfo.DepthDefaultIndex;
				}
			}

			var setting = Properties.Settings.Default;

			// 計算方法
			if (mType == SettingTypes.Layout || mType == SettingTypes.ProjectConvert) {
				radioButtonTaxRate.Checked = true;
				radioButtonDiscountRate.Checked = false;
				checkBoxIsMultiTaxRate.Checked = false;
				checkBoxIsReferenceCommonSettingsTaxRate.Checked = false;

				numericUpDownTaxRate.Value = setting.TaxRate;
				numericUpDownMultiTaxRate.Value = setting.TaxRate2;
				numericUpDownDiscountRate.Value = setting.DiscountRate;
			} else {
				// 計算方法
				radioButtonTaxRate.Checked = mLayoutSettings.RateType == RateTypes.Tax;
				radioButtonDiscountRate.Checked = mLayoutSettings.RateType == RateTypes.Discount;
				checkBoxIsMultiTaxRate.Checked = mLayoutSettings.IsMultipleTaxRate;
				checkBoxIsReferenceCommonSettingsTaxRate.Checked = mLayoutSettings.IsReferenceCommonSettingsTaxRate;

				numericUpDownTaxRate.Value = mLayoutSettings.TaxRate;
				numericUpDownMultiTaxRate.Value = mLayoutSettings.TaxRate2;
				numericUpDownDiscountRate.Value = mLayoutSettings.DiscountRate;
			}

			// Only Layout mode seeds the variable tax rates from the application settings. Every
			// other mode uses mValiableTaxRate1 and mValiableTaxRate2.
			if (mType == SettingTypes.Layout) {
				numericUpDownVariableTaxRate.Value = setting.TaxRate;
				numericUpDownVariableTaxRate2.Value = setting.TaxRate2;
			} else {
				numericUpDownVariableTaxRate.Value = mValiableTaxRate1;
				numericUpDownVariableTaxRate2.Value = mValiableTaxRate2;
			}

			// 可変通貨記号
			comboBoxCurrencySymbol.Text = mLayoutSettings.CurrencySymbol;
			comboBoxDecimalSeparator.Text = mLayoutSettings.CurrencyDecimalSeparator;
			comboBoxGroupSeparator.Text = mLayoutSettings.CurrencyGroupSeparator;
			checkBoxZeroPricePrinting.Checked = mLayoutSettings.ZeroPricePrinting;

			// 使用機器
			var inputDeviceInfo = mLayoutSettings?.InputDeviceInfo;
			InputDeviceSubtype deviceType = null;
			if (inputDeviceInfo != null) {
				deviceType = new InputDeviceSubtype(inputDeviceInfo.Subtype, mLayoutSettings.PrinterInfo.Name, inputDeviceInfo.SubtypeName);
			}
			comboBoxDeviceType.SelectedItem = deviceType;

			// 接続周辺機器有効使用
			checkBoxConnectionToPeripheralUse.Checked = mConnectionToPeripheralUse;
			// 拡張パラメータ
			checkBoxExpandedParameterUse.Checked = mExpandedParameterUse;
			// The expanded parameter editor is reachable only when the feature is on and the
			// dialog is not read-only.
			buttonExpandedParameterEdit.Enabled = mExpandedParameterUse && (!mReadOnly);

			// バージョン情報表示
			UpdateVersion(mLayoutSettings.DeviceInfo);

			SetDefaultSelectedLayout();
			UpdateFunctionOption();

			// The same DefaultLayout index is used for both layout type combos, which list their
			// entries in the same order.
			comboBoxLayoutType.SelectedIndex = setting.DefaultLayout;
			checkBoxUnvisible.Checked = !setting.VisibleSelectDefaultLayout;
			// The preset table is preselected only when it is available and the saved default
			// project type is PresetTable; otherwise the layout option is checked.
			if (IsAvailablePresetTable && setting.DefaultProjectType == DefaultProjectTypes.PresetTable) {
				radioButtonPresetTable.Checked = true;
				radioButtonLayout.Checked = false;
			} else {
				radioButtonPresetTable.Checked = false;
				radioButtonLayout.Checked = true;
			}
			comboBoxLayoutType2.SelectedIndex = setting.DefaultLayout;
			UpdateProjectTypeLayoutEnabled();

			// The base-date tab is filled only in Layout mode.
			if (mType == SettingTypes.Layout) {
				SetDefaultBaseDateTab();
			}

			// コンテナ種別の更新
			if (printerInfo != null) {
				var operationInfo = printerInfo.OperationInfo;
				if (operationInfo != null) {
					setContainerMaster(operationInfo.ContainerMasters, mLayoutSettings.DeviceInfo);
				}
			}
		}

		/// <summary>
		/// Fills the base-date tab from mLayoutSettings, which must have an InputDeviceInfo because
		/// it is used without a null check. Every control on the tab is enabled only when the
		/// format's BaseDateCangedRangeCheck is set.
		/// </summary>
		private void SetDefaultBaseDateTab() {
			bool existsBaseDateCangedRange = mLayoutSettings.InputDeviceInfo.FormatInfo.BaseDateCangedRangeCheck;
			bool isAllowToReferPrinterNo = Properties.Settings.Default.AllowToReferPrinterNo;

			labelSpecifiedUnit.Enabled = existsBaseDateCangedRange;
			comboBoxSpecifiedUnit.Enabled = existsBaseDateCangedRange;
			ComboBoxListHelper.CreateItemComboBoxProperty(comboBoxSpecifiedUnit, mLayoutSettings, "SpecifiedUnit", Site, mLayoutSettings.SpecifiedUnit, false);
			var specifiedUnit = mLayoutSettings.SpecifiedUnit;
			// Maps the stored unit to a list index: Hours gives 1, Days gives 2, and any other
			// unit gives 0.
			var specifiedUnitIndex = 0;
			if (specifiedUnit == SpecifiedUnit.Hours) {
				specifiedUnitIndex = 1;
			} else if (specifiedUnit == SpecifiedUnit.Days) {
				specifiedUnitIndex = 2;
			}
			comboBoxSpecifiedUnit.SelectedIndex = specifiedUnitIndex;
			checkBoxUpperLimitCheck.Enabled = existsBaseDateCangedRange;
			checkBoxUpperLimitCheck.Checked = mLayoutSettings.UpperLimitCheck;
			// The fixed option depends on the limit check being on, while the value box also
			// requires the fixed type to be chosen. The lower-limit block below repeats this
			// pattern.
			radioButtonUpperLimitCheckFixed.Enabled = mLayoutSettings.UpperLimitCheck && existsBaseDateCangedRange;
			radioButtonUpperLimitCheckFixed.Checked = mLayoutSettings.UpperLimitCheckType == DateTimeAddValueInputRangeTypes.Fixed;
			radioButtonUpperLimitCheckReference.Enabled = mLayoutSettings.UpperLimitCheck && mType == SettingTypes.Layout && existsBaseDateCangedRange;
			radioButtonUpperLimitCheckReference.Checked = mLayoutSettings.UpperLimitCheckType == DateTimeAddValueInputRangeTypes.Reference;
			numericUpDownUpperLimitCheck.Enabled = mLayoutSettings.UpperLimitCheck && (mLayoutSettings.UpperLimitCheckType == DateTimeAddValueInputRangeTypes.Fixed) && existsBaseDateCangedRange;
			// The stored limit is divided down into the chosen unit with integer division, so any
			// remainder is dropped. For example, 2880 with Days gives 2880/60/24 = 2, and 90 with
			// Hours gives 1.
			int upperLimitValue = mLayoutSettings.UpperLimitValue;
			if (specifiedUnit == SpecifiedUnit.Hours) {
				upperLimitValue = upperLimitValue / 60;
			} else if (specifiedUnit == SpecifiedUnit.Days) {
				upperLimitValue = upperLimitValue / 60 / 24;
			}
			numericUpDownUpperLimitCheck.Value = upperLimitValue;
			comboBoxUpperLimitCheckReference.Enabled = mLayoutSettings.UpperLimitCheck && (mLayoutSettings.UpperLimitCheckType == DateTimeAddValueInputRangeTypes.Reference) && existsBaseDateCangedRange;
			// The reference list is filled from mAllLayoutItems before its selection is set, so
			// the stored field name can be found in it.
			setComboBoxBaseDate(mAllLayoutItems, comboBoxUpperLimitCheckReference, isAllowToReferPrinterNo);
			// The stored field name is selected only when the reference type is checked; otherwise
			// the selection is set to an empty string.
			if (radioButtonUpperLimitCheckReference.Checked) {
				comboBoxUpperLimitCheckReference.SelectedItem = mLayoutSettings.UpperLimitReferenceFieldName;
			} else {
				comboBoxUpperLimitCheckReference.SelectedItem = string.Empty;
			}
			checkBoxLowerLimitCheck.Enabled = existsBaseDateCangedRange;
			checkBoxLowerLimitCheck.Checked = mLayoutSettings.LowerLimitCheck;
			radioButtonLowerLimitCheckFixed.Enabled = mLayoutSettings.LowerLimitCheck && existsBaseDateCangedRange;
			radioButtonLowerLimitCheckFixed.Checked = mLayoutSettings.LowerLimitCheckType == DateTimeAddValueInputRangeTypes.Fixed;
			radioButtonLowerLimitCheckReference.Enabled = mLayoutSettings.LowerLimitCheck && mType == SettingTypes.Layout && existsBaseDateCangedRange;
			radioButtonLowerLimitCheckReference.Checked = mLayoutSettings.LowerLimitCheckType == DateTimeAddValueInputRangeTypes.Reference;
			numericUpDownLowerLimitCheck.Enabled = mLayoutSettings.LowerLimitCheck && (mLayoutSettings.LowerLimitCheckType == DateTimeAddValueInputRangeTypes.Fixed) && existsBaseDateCangedRange;
			int lowerLimitValue = mLayoutSettings.LowerLimitValue;
			if (specifiedUnit == SpecifiedUnit.Hours) {
				lowerLimitValue = lowerLimitValue / 60;
			} else if (specifiedUnit == SpecifiedUnit.Days) {
				lowerLimitValue = lowerLimitValue / 60 / 24;
			}
			numericUpDownLowerLimitCheck.Value = lowerLimitValue;
			comboBoxLowerLimitCheckReference.Enabled = mLayoutSettings.LowerLimitCheck && (mLayoutSettings.LowerLimitCheckType == DateTimeAddValueInputRangeTypes.Reference) && existsBaseDateCangedRange;
			setComboBoxBaseDate(mAllLayoutItems, comboBoxLowerLimitCheckReference, isAllowToReferPrinterNo);
			if (radioButtonLowerLimitCheckReference.Checked) {
				comboBoxLowerLimitCheckReference.SelectedItem = mLayoutSettings.LowerLimitReferenceFieldName;
			} else {
				comboBoxLowerLimitCheckReference.SelectedItem = string.Empty;
			}
			// 記注意マーク
			Icon warningIcon = new Icon(SystemIcons.Exclamation, pictureBoxBaseDateExplanation.Size);
			pictureBoxBaseDateExplanation.Image = warningIcon.ToBitmap();
			pictureBoxLowerLimitWarning.Image = warningIcon.ToBitmap();

			// 基準日説明の生成
			DateTime nowTime = DateTime.Now;
			DateTime tommorrowTime = nowTime.AddDays(1);
			DateTime yesterdayTime = nowTime.AddDays(-1);
			// Month, day, hour and minute are padded to two digits; the year is left as it is.
			string nowMinute = setZero(nowTime.Minute.ToString());
			string nowHour = setZero(nowTime.Hour.ToString());
			string nowDay = setZero(nowTime.Day.ToString());
			string tommorrowDay = setZero(tommorrowTime.Day.ToString());
			string yesterdayDay = setZero(yesterdayTime.Day.ToString());
			string nowMonth = setZero(nowTime.Month.ToString());
			string tommorrowMonth = setZero(tommorrowTime.Month.ToString());
			string yesterdayMonth = setZero(yesterdayTime.Month.ToString());
			string nowYear = nowTime.Year.ToString();
			string tommorrowYear = tommorrowTime.Year.ToString();
			string yesterdayYear = yesterdayTime.Year.ToString();

			// Each label text is a template with placeholders {0} to {4} for year, month, day,
			// hour and minute. Like the firmware labels, it can be formatted only once.
			labelBaseDateExample.Text = string.Format(CultureInfo.InvariantCulture, labelBaseDateExample.Text, nowYear, nowMonth, nowDay, nowHour, nowMinute);
			labelUpperDay.Text = string.Format(CultureInfo.InvariantCulture, labelUpperDay.Text, tommorrowYear, tommorrowMonth, tommorrowDay, nowHour, nowMinute);
			labelLowerDay.Text = string.Format(CultureInfo.InvariantCulture, labelLowerDay.Text, yesterdayYear, yesterdayMonth, yesterdayDay, nowHour, nowMinute);
		}

		/// <summary>
		/// Prefixes a single-character string with "0", so "7" becomes "07". "12" and an empty
		/// string are returned unchanged.
		/// </summary>
		private string setZero(string value) {
			if (value.Length == 1) {
				value = "0" + value;
			}
			return value;
		}
	}
}
