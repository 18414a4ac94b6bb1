/*
 * Handles the printer and tab-page side of the basic settings dialog. It switches the layout to
 * another printer and rolls back if the check fails or the user declines. It also checks that the
 * chosen firmware version supports the selected printer, builds the sheet-type and device-subtype
 * combo lists from the printer's sheet and input-device data, and copies saved detail values back.
 * The static GetAvailablePages works out which tab pages apply, and SetupPages removes the rest
 * from the tab control. All of it reads and writes the shared mLayoutSettings,
 * mSettingContainMaster and the dialog's combo boxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.PrinterInfos;
using SylaRio.Language;
using SylaRio.Properties;
using LayoutSettings = DalleTro.Elements.LayoutSettings;

namespace SylaRio
{
	public partial class BasicSettingsDialog : Form
	{
		/// <summary>
		/// Tries the new printer first, then commits. mLayoutSettings is switched to the selected
		/// printer only long enough for CheckBasicSettings to validate against it, and is then put
		/// back to the old printer. Only after confirmation are the basic settings saved and the
		/// change applied for real; in ProjectConvert mode no confirmation is asked. Returns false
		/// when the user declines and rethrows whatever the check throws.
		/// </summary>
		private bool ChangePrinter(PrinterInfo selectedPrinterInfo, InputDeviceInfo selectedInputDeviceInfo)
		{
			if (selectedPrinterInfo == null)
			{
				throw new InvalidOperationException(ErrorMessage.PrinterIsNotSelected);
			}

			// Snapshot of the current printer, device type, input device and container master, so
			// the trial switch below can be undone on failure or refusal.
			int currentPrinterNo = mLayoutSettings.PrinterNo;
			string currentDeviceTypeString = mLayoutSettings.InputDeviceType;
			InputDeviceInfo currentInputDeviceInfo = mLayoutSettings.InputDeviceInfo;
			SettingContainMaster currentSettingContainMaster = mSettingContainMaster;

			mLayoutSettings.InitializePrinter(selectedPrinterInfo.No, selectedInputDeviceInfo.DeviceTypeString);
			// The container master is cleared when the new printer has no container masters. It is
			// created for the new device only when none exists yet, and an existing one is kept.
			if (selectedPrinterInfo.OperationInfo.ContainerMasters == null)
			{
				mSettingContainMaster = null;
			}
			else
			{
				if (mSettingContainMaster == null)
				{
					mSettingContainMaster = new SettingContainMaster(mLayoutSettings.DeviceInfo);
					setContainerMaster(selectedPrinterInfo.OperationInfo.ContainerMasters, mLayoutSettings.DeviceInfo);
				}
			}

			// The finally block restores the old printer whether the check passes or throws. The
			// catch block also puts the old container master back before rethrowing, so a failed
			// check leaves the dialog state as it was.
			try
			{
				CheckBasicSettings();
			}
			catch
			{
				mSettingContainMaster = currentSettingContainMaster;
				throw;
			}
			finally
			{
				mLayoutSettings.InitializePrinter(currentPrinterNo, currentDeviceTypeString);
			}

			// In ELabeDesigner, if the current input device cannot drive the new printer, the
			// firmware combo is searched for the first version that lists it. That version goes
			// into an informational message, or an empty string if no version matches.
			if (Properties.Settings.Default.ToolType == Properties.ToolTypes.ELabeDesigner)
			{
				if (!currentInputDeviceInfo.AvailablePrinterNos.Contains(selectedPrinterInfo.No))
				{
					string currentFirmwareVersion = String.Empty;
					object[] items = new object[comboBoxFirmwareVersion.Items.Count];
					comboBoxFirmwareVersion.Items.CopyTo(items, 0);
					for (int i = 0; i < items.Length; i++)
					{
						InputDeviceVersion item = items[i] as InputDeviceVersion;
						if (item.InputDeviceInfo.AvailablePrinterNos.Contains(selectedPrinterInfo.No))
						{
							currentFirmwareVersion = item.InputDeviceInfo.DeviceVersion;
							break;
						}
					}
					string message = String.Format(CultureInfo.InvariantCulture, Strings.MessageChangePrinterVersionCheck, currentFirmwareVersion);
					MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}

			// Any answer but Yes restores the container master; the printer was already restored
			// in the finally block, so nothing changes.
			if (mType != SettingTypes.ProjectConvert)
			{
				string message1 = Strings.MessageChangePrinter;
				DialogResult response1 = MessageBox.Show(message1, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (response1 != DialogResult.Yes)
				{
					mSettingContainMaster = currentSettingContainMaster;
					return false;
				}
			}

			// SaveBasicSettings runs while the old printer is still set, and only then is the new
			// printer applied and passed to settingsPrinter.
			SaveBasicSettings();

			mLayoutSettings.ChangePrinter(selectedPrinterInfo.No, selectedInputDeviceInfo.DeviceTypeString);
			settingsPrinter(mLayoutSettings, true);

			return true;
		}

		/// <summary>
		/// Returns false with a message when no single printer is selected, or, outside
		/// ELabeDesigner, when the selected firmware version does not list the printer. When the
		/// device type equals the selected version's type, the device info takes that version's
		/// subtype and version. Otherwise the subtype combo is rebuilt for the printer and its
		/// current subtype selected. Both paths end in UpdateVersion.
		/// </summary>
		private bool ValidateVersion()
		{
			PrinterInfo selectPrinter;
			// Zero or several selected rows count as no printer.
			if (listViewPrinter.SelectedItems.Count == 1)
			{
				selectPrinter = listViewPrinter.SelectedItems[0].Tag as PrinterInfo;
			}
			else
			{
				selectPrinter = null;
			}
			if (selectPrinter == null)
			{
				MessageBox.Show(ErrorMessage.PrinterIsNotSelected, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			string inputDeviceType = comboBoxInputDevice.SelectedItem as string;
			// In ELabeDesigner the device type comes from mDeviceTypeString, not the combo. A null
			// type becomes "", so with no type and no version selected both sides are "" and the
			// first branch runs.
			if (Properties.Settings.Default.ToolType == Properties.ToolTypes.ELabeDesigner)
			{
				inputDeviceType = mDeviceTypeString;
			}
			if (inputDeviceType == null)
			{
				inputDeviceType = String.Empty;
			}

			var i = comboBoxFirmwareVersion.SelectedItem as InputDeviceVersion;
			InputDeviceInfo inputDeviceInfo;
			if (i == null)
			{
				inputDeviceInfo = null;
			}
			else
			{
				inputDeviceInfo = i.InputDeviceInfo;
			}

			string inputDeviceTypeString;
			if (inputDeviceInfo == null)
			{
				inputDeviceTypeString = String.Empty;
			}
			else
			{
				inputDeviceTypeString = inputDeviceInfo.DeviceTypeString;
			}

			if (inputDeviceType == inputDeviceTypeString)
			{
				if ((selectPrinter != null) && (inputDeviceInfo != null))
				{
					var availablePrinterNos = inputDeviceInfo.AvailablePrinterNos;
					if (!availablePrinterNos.Contains(selectPrinter.No))
					{
						string versionType;

						// Both printer-key device types call the version a print program in the
						// message; every other type calls it firmware.
						switch (inputDeviceInfo.DeviceType)
						{
							case InputDeviceInfo.InputDeviceTypes.PrinterKey:
							case InputDeviceInfo.InputDeviceTypes.DifferentPrinterKey:
								versionType = Strings.PrintProgramLowerCase;
								break;

							default:
								versionType = Strings.FirmwareLowerCase;
								break;
						}

						// In ELabeDesigner an unsupported version does not stop validation here;
						// it falls through to the same device-info update as a supported one.
						if (Properties.Settings.Default.ToolType != Properties.ToolTypes.ELabeDesigner)
						{
							string message = String.Format(CultureInfo.InvariantCulture, ErrorMessage.NotSupportedPrinterByFirmwareVersion,
															inputDeviceInfo.SubtypeName, inputDeviceInfo.DeviceVersion, versionType);
							MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
							return false;
						}
					}
				}

				DeviceInfo deviceInfo = DeviceInfo.GetDeviceInfo(selectPrinter.No, inputDeviceType);
				if (deviceInfo != null)
				{
					// With no version selected, subtype and version are blanked rather than left
					// from an earlier selection.
					if (inputDeviceInfo == null)
					{
						deviceInfo.InputDeviceSubtype = String.Empty;
						deviceInfo.InputDeviceVersion = String.Empty;
					}
					else
					{
						deviceInfo.InputDeviceSubtype = inputDeviceInfo.Subtype;
						deviceInfo.InputDeviceVersion = inputDeviceInfo.DeviceVersion;
					}
				}
				UpdateVersion(deviceInfo);
			}
			else
			{
				var deviceInfo = DeviceInfo.GetDeviceInfo(selectPrinter.No, inputDeviceType);

				// The subtype list is rebuilt, and a new InputDeviceSubtype is then selected. The
				// combo finds it through Equals, the same comparison CreateDeviceSubtypes uses
				// with Contains to drop duplicates.
				this.CreateDeviceSubtypes(deviceInfo);

				var subtypeInfo = deviceInfo.InputDeviceInfo;
				InputDeviceSubtype subtypeName = new InputDeviceSubtype(subtypeInfo.Subtype, selectPrinter.Name, subtypeInfo.SubtypeName);
				comboBoxDeviceType.SelectedItem = subtypeName;

				UpdateVersion(deviceInfo);
			}

			return true;
		}

		/// <summary>
		/// Fills the sensor-type combo and caches its items in mComboBoxSensorTypeItems. It then
		/// rebuilds the sheet-type combo from the standard values of the SensorType converter: each
		/// value sets a flag for a free-size sheet family, and each flag adds at most one entry.
		/// Variable-size entries, regular sheet names and the visibility of the label subtype
		/// description picture follow.
		/// </summary>
		private void CreateSensorTypeItems()
		{
			ComboBoxListHelper.CreateItemComboBoxProperty(comboBoxSensorType, mLayoutSettings, "SensorType", Site, mLayoutSettings.SensorType, false);

			// The cache is cleared first so repeated calls do not pile up old items.
			mComboBoxSensorTypeItems.Clear();
			foreach (object o in comboBoxSensorType.Items)
			{
				mComboBoxSensorTypeItems.Add(o);
			}

			comboBoxSheetType.Items.Clear();

			// If there are no settings, no descriptor, no converter or no standard-value support,
			// values stays null. Then no flag is set, and only regular sheets are listed.
			PropertyDescriptor descriptor;
			if (mLayoutSettings == null)
			{
				descriptor = null;
			}
			else
			{
				descriptor = TypeDescriptorUtility.GetProperty(mLayoutSettings, "SensorType", false);
			}
			TypeConverter converter;
			if (descriptor == null)
			{
				converter = null;
			}
			else
			{
				converter = descriptor.Converter;
			}

			TypeConverter.StandardValuesCollection values;
			if (converter == null)
			{
				values = null;
			}
			else
			{
				var context = new TypeDescriptorContext(Site, mLayoutSettings, descriptor);
				if (converter.GetStandardValuesSupported(context))
				{
					values = converter.GetStandardValues(context);
				}
				else
				{
					values = null;
				}
			}

			PrinterSheetInfo sheetInfo;
			var printerInfo = mLayoutSettings.PrinterInfo;
			if (printerInfo == null)
			{
				sheetInfo = null;
			}
			else
			{
				sheetInfo = printerInfo.SheetInfo;
			}

			bool IsEnabledLabelAndGap = false;
			bool IsEnabledNonSeparatorLabel = false;
			bool IsEnabledLabelGap = false;
			bool IsEnabledJournal = false;
			bool IsEnabledIntermediateImarkLabel = false;

			if (values != null)
			{
				foreach (object value in values)
				{
					// Every case uses continue to move to the next value. Staple and HManola add
					// nothing, and unlisted sheet types set no flag.
					if (value is SheetTypes)
					{
						var sheetTypes = (SheetTypes)value;
						switch (sheetTypes)
						{
							case SheetTypes.Staple: //ベアタグ
							case SheetTypes.HManola: //変形商品券
								continue;

							case SheetTypes.ImarkLabel: //Imarkピッチ
								IsEnabledLabelAndGap = true;
								continue;

							case SheetTypes.GapLabel: //ギャップピッチ
								IsEnabledLabelGap = true;
								continue;

							case SheetTypes.Tag_Rect: //Tag
							case SheetTypes.Tag_Round: //Tag
							case SheetTypes.Tag_Wave1: //Tag
							case SheetTypes.Tag_Wave2: //Tag
							case SheetTypes.Tag_Wave3: //Tag
							case SheetTypes.Tag_Wave4: //Tag
							case SheetTypes.Tag_Wave5: //Tag
								IsEnabledNonSeparatorLabel = true;
								continue;

							case SheetTypes.Journal: //ジャーナル
							case SheetTypes.Journal6: // Journal 6x6 
							case SheetTypes.Journal_15: // ジャーナル(最大15cm) 
							case SheetTypes.Journal_15_2:// ジャーナル(最大15cm) 二連ミシン目
								IsEnabledJournal = true;
								continue;

							case SheetTypes.ImarkHole: //Imark
							case SheetTypes.ImarkPitch3: //Imarkピッチ
							case SheetTypes.ImarkHalf: // Imark@,B,C,D
								IsEnabledIntermediateImarkLabel = true;
								continue;
						}
					}
					else if (value is LabelSubTypes)
					{
						// The bar-label subtypes enable label-and-gap directly. Label, and any
						// subtype not listed, goes on to the sheet-info check below.
						switch ((LabelSubTypes)value)
						{
							case LabelSubTypes.BarLabelLine: //BarLALINE
							case LabelSubTypes.BarLabel: //BarLA
							case LabelSubTypes.BarLabelDouble: //BarLA double
								IsEnabledLabelAndGap = true;
								continue;

							case LabelSubTypes.Label: //ラベル
								break;
						}

						// Uses the printer's default sheet type first, then its availability:
						// Imark label, then gap label, else label-and-gap. For example, a default
						// of GapLabel sets only IsEnabledLabelGap.
						if (sheetInfo != null)
						{
							var sheetFormat = sheetInfo.TypeDefault;
							switch (sheetFormat)
							{
								case SheetTypes.ImarkLabel:
									IsEnabledLabelAndGap = true;
									continue;

								case SheetTypes.GapLabel: //ギャップピッチ
									IsEnabledLabelGap = true;
									continue;
							}

							if (sheetInfo.IsAvailableImarkLabel)
							{
								IsEnabledLabelAndGap = true;
							}
							else if (sheetInfo.IsAvailableGapLabel)
							{
								IsEnabledLabelGap = true;
							}
							else
							{
								IsEnabledLabelAndGap = true;
							}
						}
					}
				}
			}

			bool isAvailableNonSeparatorLabel;
			if (sheetInfo == null)
			{
				isAvailableNonSeparatorLabel = false;
			}
			else
			{
				isAvailableNonSeparatorLabel = sheetInfo.IsAvailableNonSeparatorLabel;
			}

			// The order of these adds is the order shown in the combo. The non-separator free-size
			// label also needs label-and-gap and printer support.
			if (IsEnabledLabelAndGap || IsEnabledLabelGap)
			{
				comboBoxSheetType.Items.Add(Strings.SheetFormatFreeSizeLabel);
			}
			if (IsEnabledLabelAndGap)
			{
				if (isAvailableNonSeparatorLabel)
				{
					comboBoxSheetType.Items.Add(Strings.SheetFormatFreeSizeNonSeparatorLabel);
				}
			}
			if (IsEnabledNonSeparatorLabel)
			{
				comboBoxSheetType.Items.Add(Strings.SheetFormatFreeSizeTag);
			}
			if (IsEnabledJournal)
			{
				comboBoxSheetType.Items.Add(Strings.SheetFormatFreeSizeJournal);
			}
			if (IsEnabledIntermediateImarkLabel)
			{
				comboBoxSheetType.Items.Add(Strings.SheetFormatFreeSizeIntermediateImark);
			}

			// Variable-size entries need the input device's variable-size support and are offered
			// only for printer number 45.
			if (IsEnabledLabelAndGap)
			{
				if (isAvailableNonSeparatorLabel && mLayoutSettings.InputDeviceInfo != null)
				{
					if (mLayoutSettings.InputDeviceInfo.ExtendedCommandInfo.IsELabeAvailableVariableSizeSheet
						&& printerInfo.No == 45)
					{
						comboBoxSheetType.Items.Add(Strings.SheetFormatVariableSizeNonSeparatorLabel);
					}
				}
			}
			if (IsEnabledJournal && mLayoutSettings.InputDeviceInfo != null)
			{
				if (mLayoutSettings.InputDeviceInfo.ExtendedCommandInfo.IsELabeAvailableVariableSizeSheet
					 && printerInfo.No == 45)
				{
					comboBoxSheetType.Items.Add(Strings.SheetFormatVariableSizeJournal);
				}
			}

			// Regular sheets come after every free-size and variable-size entry, listed by name.
			if (sheetInfo != null)
			{
				foreach (PrinterRegularSheetInfo regularSheetInfo in sheetInfo.RegularSheets)
				{
					comboBoxSheetType.Items.Add(regularSheetInfo.Name);
				}
			}

			// The picture shows when any of the three label kinds is available, and stays hidden
			// without sheet info.
			bool isEnabledPetitLapinFormat;
			if (sheetInfo == null)
			{
				isEnabledPetitLapinFormat = false;
			}
			else
			{
				isEnabledPetitLapinFormat = false;
				isEnabledPetitLapinFormat = isEnabledPetitLapinFormat || sheetInfo.IsAvailableBarlabeFixedLabel;
				isEnabledPetitLapinFormat = isEnabledPetitLapinFormat || sheetInfo.IsAvailableBarlabeFreeLabel;
				isEnabledPetitLapinFormat = isEnabledPetitLapinFormat || sheetInfo.IsAvailablePetitLapinLabel;
			}
			pictureBoxLabelSubTypeDescription.Visible = isEnabledPetitLapinFormat;
		}

		/// <summary>
		/// One combo entry per distinct subtype among the enabled versions, in first-seen order.
		/// For example, versions with subtypes A, A and B give two entries. The combo is enabled
		/// only with more than one entry, so a null device or a single subtype leaves it disabled.
		/// </summary>
		private void CreateDeviceSubtypes(DeviceInfo deviceInfo)
		{
			var subtypes = comboBoxDeviceType.Items;
			subtypes.Clear();
			if (deviceInfo != null)
			{
				var addedSubtypes = new List<InputDeviceSubtype>();
				foreach (var inputDeviceInfo in deviceInfo.EnabledInputDeviceVersions)
				{
					var inputDeviceSublype = new InputDeviceSubtype(inputDeviceInfo.Subtype, deviceInfo.PrinterInfo.Name, inputDeviceInfo.SubtypeName);
					if (!addedSubtypes.Contains(inputDeviceSublype))
					{
						addedSubtypes.Add(inputDeviceSublype);
					}
				}

				foreach (InputDeviceSubtype subtype in addedSubtypes)
				{
					subtypes.Add(subtype);
				}
			}
			comboBoxDeviceType.Enabled = subtypes.Count > 1;
		}

		/// <summary>
		/// Copies detail values from savedSettings into mLayoutSettings. Non-separator, gap and
		/// margin values are copied only where savedSettings enables them. Set-print and head/tail
		/// values are copied only where the current mLayoutSettings enables them, so a printer
		/// without those features keeps its own. The two calls at the end run after all copies so
		/// they see the final values.
		/// </summary>
		private void SaveDetailSettings(LayoutSettings savedSettings)
		{
			mLayoutSettings.IsSpeedEnabled = savedSettings.IsSpeedEnabled;
			mLayoutSettings.Speed = savedSettings.Speed;

			mLayoutSettings.IsDepthEnabled = savedSettings.IsDepthEnabled;
			mLayoutSettings.Depth = savedSettings.Depth;

			mLayoutSettings.IsSortingMark = savedSettings.IsSortingMark;
			mLayoutSettings.OffsetY = savedSettings.OffsetY;
			mLayoutSettings.OffsetX = savedSettings.OffsetX;
			mLayoutSettings.PrintDirection = savedSettings.PrintDirection;

			if (savedSettings.IsEnabledNonSeparatorLabel)
			{
				mLayoutSettings.NonSeparatorLabel = savedSettings.NonSeparatorLabel;
			}

			if (savedSettings.IsEnabledLabelGap)
			{
				mLayoutSettings.LabelGapV = savedSettings.LabelGapV;
				mLayoutSettings.LabelGapL = savedSettings.LabelGapL;
				mLayoutSettings.LabelGapR = savedSettings.LabelGapR;
			}

			if (savedSettings.IsEnabledLabelMargin)
			{
				mLayoutSettings.LabelMarginV = savedSettings.LabelMarginV;
			}

			mLayoutSettings.CutterAction = savedSettings.CutterAction;
			mLayoutSettings.CutSheets = savedSettings.CutSheets;
			mLayoutSettings.EjectionCut = savedSettings.EjectionCut;
			mLayoutSettings.CutPosition = savedSettings.CutPosition;

			if (mLayoutSettings.IsEnabledSetPrint)
			{
				mLayoutSettings.IsSetPrint = savedSettings.IsSetPrint;
				mLayoutSettings.SetPrintCount = savedSettings.SetPrintCount;
			}

			if (mLayoutSettings.IsEnableHeadAndTailLabel)
			{
				mLayoutSettings.IsHeadLabel = savedSettings.IsHeadLabel;
				mLayoutSettings.IsTailLabel = savedSettings.IsTailLabel;
			}

			SetSheetFormatFromTypeSize();

			SetSheetSizeMinMax();
		}

		/// <summary>
		/// Starts from a fixed page list for each setting type and removes pages that the printer
		/// or input device cannot use; an unlisted setting type gives an empty list. When there is
		/// no input device info, Rate and the template check count as available, while every other
		/// capability counts as unavailable.
		/// </summary>
		public static IList<TabPageTypes> GetAvailablePages(SettingTypes settingType, LayoutSettings layoutSettings, bool isPresetTableProject)
		{
			DeviceInfo deviceInfo;
			if (layoutSettings == null)
			{
				deviceInfo = null;
			}
			else
			{
				deviceInfo = layoutSettings.DeviceInfo;
			}

			InputDeviceInfo inputDeviceInfo;
			if (deviceInfo == null)
			{
				inputDeviceInfo = null;
			}
			else
			{
				inputDeviceInfo = deviceInfo.InputDeviceInfo;
			}

			List<TabPageTypes> pages = new List<TabPageTypes>();

			switch (settingType)
			{
				case SettingTypes.ProjectNew:
					pages.Add(TabPageTypes.Printer);
					pages.Add(TabPageTypes.Sheet);
					pages.Add(TabPageTypes.Layout);
					pages.Add(TabPageTypes.ProjectType);
					pages.Add(TabPageTypes.ToughArmSettings);
					break;

				case SettingTypes.ProjectExist:
					pages.Add(TabPageTypes.Printer);
					pages.Add(TabPageTypes.DataOutputOption);
					pages.Add(TabPageTypes.Function);
					pages.Add(TabPageTypes.CommonSettings);
					pages.Add(TabPageTypes.ExpandedFunction);
					pages.Add(TabPageTypes.ToughArmSettings);
					break;

				case SettingTypes.LayoutDefault:
					pages.Add(TabPageTypes.Sheet);
					pages.Add(TabPageTypes.Rate);
					pages.Add(TabPageTypes.Currency);
					break;

				case SettingTypes.Layout:
					pages.Add(TabPageTypes.Sheet);
					pages.Add(TabPageTypes.Rate);
					pages.Add(TabPageTypes.Currency);
					pages.Add(TabPageTypes.BaseDate);
					break;

				case SettingTypes.ProjectConvert:
					pages.Add(TabPageTypes.Printer);
					break;
			}

			// The Printer page needs at least two choices: the enabled devices plus the current
			// printer's device even if it is disabled. For example, one enabled device and a
			// disabled current one make two, so the page stays.
			if (pages.Contains(TabPageTypes.Printer))
			{
				List<DeviceInfo> devices = new List<DeviceInfo>();
				foreach (DeviceInfo device in DeviceInfo.DeviceInfos)
				{
					if (device.Enabled || layoutSettings.PrinterInfo != null && layoutSettings.PrinterInfo.No == device.PrinterInfo.No)
					{
						devices.Add(device);
					}
				}
				if (devices.Count <= 1)
				{
					pages.Remove(TabPageTypes.Printer);
				}
			}

			if (pages.Contains(TabPageTypes.Rate))
			{
				bool isAvailableRate;
				if (inputDeviceInfo == null)
				{
					isAvailableRate = true;
				}
				else
				{
					isAvailableRate = inputDeviceInfo.IsAvailablePriceCalculation;
				}

				if (!isAvailableRate)
				{
					pages.Remove(TabPageTypes.Rate);
				}
			}

			// The Currency page stays when the currency symbol comes first or zero-price printing
			// is available.
			if (pages.Contains(TabPageTypes.Currency))
			{
				InputDevicePriceItemInfo currencyInfo;
				if (inputDeviceInfo == null)
				{
					currencyInfo = null;
				}
				else
				{
					currencyInfo = inputDeviceInfo.PriceItemInfo;
				}

				bool currencySymbolPre;
				if (currencyInfo == null)
				{
					currencySymbolPre = false;
				}
				else
				{
					currencySymbolPre = currencyInfo.SymbolType == CurrencySymbolTypes.Pre;
				}

				bool isAvailableZeroPricePrinting;
				if (currencyInfo == null)
				{
					isAvailableZeroPricePrinting = false;
				}
				else
				{
					isAvailableZeroPricePrinting = currencyInfo.IsAvailableZeroPricePrinting;
				}

				if (!currencySymbolPre && !isAvailableZeroPricePrinting)
				{
					pages.Remove(TabPageTypes.Currency);
				}
			}

			if (pages.Contains(TabPageTypes.DataOutputOption))
			{
				IList<InputDeviceInfo> inputDeviceInfoList;
				if (deviceInfo == null)
				{
					inputDeviceInfoList = new List<InputDeviceInfo>();
				}
				else
				{
					inputDeviceInfoList = deviceInfo.EnabledInputDeviceVersions;
				}

				if (inputDeviceInfoList.Count < 1)
				{
					pages.Remove(TabPageTypes.DataOutputOption);
				}
			}

			// The Function page goes only when none apply: ordinal additional-day dates, a preset
			// table editable on the console in a preset-table project, or a RecursiveCountMax of
			// zero or more. The -1 used for no device fails that last test.
			if (pages.Contains(TabPageTypes.Function))
			{
				bool isAvailableDateTime;
				if (inputDeviceInfo == null)
				{
					isAvailableDateTime = false;
				}
				else
				{
					isAvailableDateTime = inputDeviceInfo.IsAvailableDateTime && inputDeviceInfo.DateTimeItemInfo.IsAvailableAdditionalDayAsOrdinal;
				}

				bool isAvailablePresetTable;
				if (inputDeviceInfo == null)
				{
					isAvailablePresetTable = false;
				}
				else
				{
					isAvailablePresetTable = isPresetTableProject && inputDeviceInfo.PresetTableInfo.IsEditableOnConsole;
				}

				int recursiveCountMax;
				if (inputDeviceInfo == null)
				{
					recursiveCountMax = -1;
				}
				else
				{
					recursiveCountMax = inputDeviceInfo.CategoryInfo.RecursiveCountMax;
				}

				if (!isAvailableDateTime && !isAvailablePresetTable && recursiveCountMax < 0)
				{
					pages.Remove(TabPageTypes.Function);
				}
			}

			// Computed regardless of which pages are listed, because both the Layout and
			// ProjectType checks use it. ProjectType appears only with Layout, under ProjectNew,
			// so it always sees the ELabeDesigner narrowing made in the Layout check.
			bool isAvailablePresetTable1;

			if (inputDeviceInfo == null)
			{
				isAvailablePresetTable1 = false;
			}
			else
			{
				isAvailablePresetTable1 = inputDeviceInfo.PresetTableInfo.IsAvailablePresetTable;
			}

			{
				var settings = Properties.Settings.Default;

				if (pages.Contains(TabPageTypes.Layout))
				{
					bool isAvailableTemplate;
					if (inputDeviceInfo == null)
					{
						isAvailableTemplate = true;
					}
					else
					{
						isAvailableTemplate = inputDeviceInfo.IsAvailableTemplate;
					}
					if (settings.ToolType == Properties.ToolTypes.ELabeDesigner)
					{
						isAvailablePresetTable1 = isAvailablePresetTable1 && settings.IsShowPresetTableWhenCreateProjectByELabeDesignner;
					}
					// A usable preset table removes Layout and keeps ProjectType, so with
					// templates shown the two pages exclude each other.
					if (isAvailablePresetTable1 || !settings.VisibleSelectDefaultLayout || !isAvailableTemplate)
					{
						pages.Remove(TabPageTypes.Layout);
					}
				}

				if (pages.Contains(TabPageTypes.ProjectType))
				{
					if (!isAvailablePresetTable1)
					{
						pages.Remove(TabPageTypes.ProjectType);
					}
				}

				if (pages.Contains(TabPageTypes.BaseDate))
				{
					bool baseDateCangedRangeCheck;
					if (inputDeviceInfo == null)
					{
						baseDateCangedRangeCheck = false;
					}
					else
					{
						baseDateCangedRangeCheck = inputDeviceInfo.FormatInfo.BaseDateCangedRangeCheck;
					}
					if (!baseDateCangedRangeCheck)
					{
						pages.Remove(TabPageTypes.BaseDate);
					}
				}

				if (pages.Contains(TabPageTypes.ExpandedFunction))
				{
					// The ExpandedFunction page needs the menu setting and either peripheral
					// connection or expanded parameters.
					bool connectionToPeripheralUse = inputDeviceInfo != null && (inputDeviceInfo.FormatInfo.ConnectionToPeripheralUse || inputDeviceInfo.FormatInfo.ExpandedParameterUse);
					if (!settings.UsePeripheralDeviceMenu || !connectionToPeripheralUse)
					{
						pages.Remove(TabPageTypes.ExpandedFunction);
					}
				}

				if (pages.Contains(TabPageTypes.ToughArmSettings))
				{
					// This is the same container-master condition under which ChangePrinter keeps
					// or creates mSettingContainMaster.
					bool hasContainerMasters = (deviceInfo != null
												&& deviceInfo.PrinterInfo != null
												&& deviceInfo.PrinterInfo.OperationInfo != null
												&& deviceInfo.PrinterInfo.OperationInfo.ContainerMasters != null);
					if (!hasContainerMasters)
					{
						pages.Remove(TabPageTypes.ToughArmSettings);
					}
				}
			}

			return pages;
		}

		/// <summary>
		/// The list is used only to remove pages: each tab page type missing from it has its page
		/// taken out of the tab control, and pages on the list stay as the form built them.
		/// </summary>
		private void SetupPages(SettingTypes settingType)
		{
			IList<TabPageTypes> pages = GetAvailablePages(settingType, mLayoutSettings, mIsPresetTableProject);

			TabControl.TabPageCollection oPages = tabControlSettings.TabPages;

			if (!pages.Contains(TabPageTypes.Printer))
			{
				TabPage printerTabPage = GetTabPage(TabPageTypes.Printer);
				oPages.Remove(printerTabPage);
			}
			if (!pages.Contains(TabPageTypes.Sheet))
			{
				TabPage sheetTabPage = GetTabPage(TabPageTypes.Sheet);
				oPages.Remove(sheetTabPage);
			}
			if (!pages.Contains(TabPageTypes.Rate))
			{
				TabPage rateTabPage = GetTabPage(TabPageTypes.Rate);
				oPages.Remove(rateTabPage);
			}
			if (!pages.Contains(TabPageTypes.Currency))
			{
				TabPage currencyTabPage = GetTabPage(TabPageTypes.Currency);
				oPages.Remove(currencyTabPage);
			}
			if (!pages.Contains(TabPageTypes.DataOutputOption))
			{
				TabPage dataOutputOptionTabPage = GetTabPage(TabPageTypes.DataOutputOption);
				oPages.Remove(dataOutputOptionTabPage);
			}
			if (!pages.Contains(TabPageTypes.Function))
			{
				TabPage functionTabPage = GetTabPage(TabPageTypes.Function);
				oPages.Remove(functionTabPage);
			}
			if (!pages.Contains(TabPageTypes.Layout))
			{
				TabPage layoutTabPage = GetTabPage(TabPageTypes.Layout);
				oPages.Remove(layoutTabPage);
			}
			if (!pages.Contains(TabPageTypes.ProjectType))
			{
				TabPage projectTypeTabPage = GetTabPage(TabPageTypes.ProjectType);
				oPages.Remove(projectTypeTabPage);
			}
			if (!pages.Contains(TabPageTypes.CommonSettings))
			{
				TabPage commonSettingTabPage = GetTabPage(TabPageTypes.CommonSettings);
				oPages.Remove(commonSettingTabPage);
			}
			if (!pages.Contains(TabPageTypes.BaseDate))
			{
				TabPage baseDateTabPage = GetTabPage(TabPageTypes.BaseDate);
				oPages.Remove(baseDateTabPage);
			}
			if (!pages.Contains(TabPageTypes.ExpandedFunction))
			{
				TabPage expandedFunctionPage = GetTabPage(TabPageTypes.ExpandedFunction);
				oPages.Remove(expandedFunctionPage);
			}
			if (!pages.Contains(TabPageTypes.ToughArmSettings))
			{
				TabPage toughArmSettings = GetTabPage(TabPageTypes.ToughArmSettings);
				oPages.Remove(toughArmSettings);
			}

			// When the selected page is removed, Mono's TabControl selects the next one but leaves it
			// hidden, so the dialog would open on an empty page.
			ToolSettingsDialog.ShowSelectedTabPage(tabControlSettings, null, this.tabControlSettings_Deselecting, this.tabControlSettings_Selected);
		}
	}
}
