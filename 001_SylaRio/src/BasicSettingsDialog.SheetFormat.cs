/*
 * Moves basic-settings values between this dialog's controls and the shared mLayoutSettings
 * object. One helper fills a combo box with the layout fields allowed as a date base, and
 * SaveBaseDateTab writes the unit and the upper and lower limit choices back, storing fixed limits
 * in minutes. SetSheetTypeFromFormat reads the sheet-type combo and sets SheetTypeId, SheetType,
 * LabelSubType and NonSeparatorLabel, then rebuilds the sensor-type combo from a filtered copy of
 * mComboBoxSensorTypeItems. SetSheetSizeFromFormat copies the chosen regular sheet's sizes into
 * the numeric controls, and SetSheetFormatFromTypeSize works the other way, finding a regular
 * sheet that matches the current type and sizes or else selecting a free-size entry. All read
 * PrinterInfo from mLayoutSettings; when it is null the type method returns at once and the two
 * size methods skip their sheet search.
 */
using DalleTro;
using DalleTro.Files;
using DalleTro.Elements;
using DalleTro.PrinterInfos;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using LayoutSettings = DalleTro.Elements.LayoutSettings;

namespace SylaRio
{
	/// <summary>
	/// ベーシック設定ダイアログ
	/// </summary>
	public partial class BasicSettingsDialog : Form
	{
		#region セッター
		/// <summary>
		/// 日付加減算の基準日時が指定できる項目のコンボボックスの項目に項目を設定
		/// </summary>
		/// <param name="layoutItems">レイアウトアイテム一覧</param>
		/// <param name="comboBox">コンボボックス</param>
		/// <param name="allowToReferPrinterNo">プリンター番号項目を参照可能の場合はtrue</param>
		private void setComboBoxBaseDate( IList<LayoutItem> layoutItems, ComboBox comboBox, bool allowToReferPrinterNo )
		{
			// A null list leaves the combo box unchanged. The method only adds names and never
			// clears Items, so the caller must clear the box first if old entries should go.
			if (layoutItems != null) {
				foreach (LayoutItem item in layoutItems) {
					// The finder is used only to ask whether the layout is a preset layout.
					var lif = item.LayoutFinder;

					// フィールドの場合
					var itemField = item as LayoutItemField;
					// Items that are not LayoutItemField are skipped entirely, so only fields can
					// appear in the list.
					if (itemField != null) {
						// 条件設定テーブル参照可能プロパティがTRUE の場合
						bool b;
						// Layout number and layout name fields need IsAllowConditionTable. In a
						// preset layout they also need IsReferredTo, so an unreferenced one is
						// dropped even when the flag is set.
						if (itemField is LayoutItemLayoutNo || itemField is LayoutItemLayoutName) {
							b = itemField.IsAllowConditionTable;
							if (b) {
								// プリセットレイアウトの場合は、参照されている場合のみOK
								if ( lif != null && lif.IsPresetLayout ) {
									b = itemField.IsReferredTo;
								}
							}
						} else if ( item is LayoutItemPrinterNo) {
							if (allowToReferPrinterNo)
								b = itemField.IsAllowConditionTable;
							else
								b = false;
						} else {
							b = itemField.IsAllowConditionTable;
						}

						// ただし、以下タイプのフィールドの場合はNG
						if (itemField is LayoutItemDateTime)
							b = false;
						if (itemField is LayoutItemDateTimePart)
							b = false;
						if (itemField is LayoutItemSequence)
							b = false;
						if (itemField is LayoutItemTableInput)
							b = false;
						if (itemField is LayoutItemPrinterNo)
							b = false;
						if (itemField is LayoutItemPrintQuantity)
							b = false;
						if (itemField is LayoutItemScanDataSetField)
							b = false;
						if (itemField is LayoutItemBinaryData)
							b = false;

						// NG 以外だった場合
						if (b) {
							// アイテムを追加
							comboBox.Items.Add(itemField.Name);
						}
					}
				}
			}
		}

		/// <summary>
		/// ベーシック設定内容を保存する。(基準日)
		/// </summary>
		private void SaveBaseDateTab()
		{
			// 単位の情報を格納
			int unitIndex = this.comboBoxSpecifiedUnit.SelectedIndex;
			// Indexes 0, 1 and 2 map to minutes, hours and days. Any other index, such as -1 when
			// nothing is selected, leaves the previous SpecifiedUnit in place, and the limit
			// conversions below then use that old unit.
			if (unitIndex == 0) {
				this.mLayoutSettings.SpecifiedUnit = SpecifiedUnit.Minutes;
			} else if (unitIndex == 1) {
				this.mLayoutSettings.SpecifiedUnit = SpecifiedUnit.Hours;
			} else if (unitIndex == 2) {
				this.mLayoutSettings.SpecifiedUnit = SpecifiedUnit.Days;
			}

			// 日付の上限チェックの情報を格納
			this.mLayoutSettings.UpperLimitCheck = this.checkBoxUpperLimitCheck.Checked;
			// 上限チェックで設定「固定値」の情報を格納
			if (this.radioButtonUpperLimitCheckFixed.Checked) {
				// If neither radio button is checked, UpperLimitCheckType keeps its earlier value.
				this.mLayoutSettings.UpperLimitCheckType = DateTimeAddValueInputRangeTypes.Fixed;
			} else if (this.radioButtonUpperLimitCheckReference.Checked) {
				this.mLayoutSettings.UpperLimitCheckType = DateTimeAddValueInputRangeTypes.Reference;
			}

			// 上限値
			if (this.radioButtonUpperLimitCheckFixed.Checked) {
				this.mLayoutSettings.BaseDateUpperLimitChangeFlg = true;
				// Fixed limits are stored in minutes. The decimal is truncated to int, then scaled
				// by the unit: 5 hours gives 300, and 3 days gives 3 × 60 × 24 = 4320. Minutes are
				// stored as entered.
				int val = (int)this.numericUpDownUpperLimitCheck.Value;
				if( mLayoutSettings.SpecifiedUnit == SpecifiedUnit.Hours)
					val *= 60;
				else if( mLayoutSettings.SpecifiedUnit == SpecifiedUnit.Days)
					val *= 60 * 24;
				this.mLayoutSettings.UpperLimitValue = val;	// 上限値
			} else {
				// Without a fixed limit, the change flag is cleared and the value is reset to 0.
				this.mLayoutSettings.BaseDateUpperLimitChangeFlg = false;
				this.mLayoutSettings.UpperLimitValue = 0;
			}

			// 上限チェックで設定「計算対象日付項目」の情報を格納
			if (this.radioButtonUpperLimitCheckReference.Checked) {
				// SelectedItem is null when nothing is selected, and the cast then stores a null
				// field name rather than an empty string.
				string targetField = (string)this.comboBoxUpperLimitCheckReference.SelectedItem;
				this.mLayoutSettings.UpperLimitReferenceFieldName = targetField;
			} else {
				this.mLayoutSettings.UpperLimitReferenceFieldName = string.Empty;
			}

			// 日付の下限チェックの情報を格納
			this.mLayoutSettings.LowerLimitCheck = this.checkBoxLowerLimitCheck.Checked;
			// 下限チェックで設定「固定値」の情報を格納
			if (this.radioButtonLowerLimitCheckFixed.Checked) {
				// Works like the upper-limit block: the type keeps its old value when neither
				// radio button is checked.
				this.mLayoutSettings.LowerLimitCheckType = DateTimeAddValueInputRangeTypes.Fixed;
			} else if (this.radioButtonLowerLimitCheckReference.Checked) {
				this.mLayoutSettings.LowerLimitCheckType = DateTimeAddValueInputRangeTypes.Reference;
			}
			// 下限値
			if (this.radioButtonLowerLimitCheckFixed.Checked) {
				this.mLayoutSettings.BaseDateLowerLimitChangeFlg = true;
				// Same minute conversion as the upper limit, for example 2 hours → 120.
				int val = (int)this.numericUpDownLowerLimitCheck.Value;
				if( mLayoutSettings.SpecifiedUnit == SpecifiedUnit.Hours)
					val *= 60;
				else if( mLayoutSettings.SpecifiedUnit == SpecifiedUnit.Days)
					val *= 60 * 24;
				this.mLayoutSettings.LowerLimitValue = val;	// 下限値
			} else {
				// Without a fixed lower limit, the change flag is cleared and the value is reset
				// to 0.
				this.mLayoutSettings.BaseDateLowerLimitChangeFlg = false;
				this.mLayoutSettings.LowerLimitValue = 0;
			}

			// 下限チェックで設定「計算対象日付項目」の情報を格納
			if (this.radioButtonLowerLimitCheckReference.Checked) {
				// As with the upper limit, an empty selection stores a null name.
				string targetField = (string)this.comboBoxLowerLimitCheckReference.SelectedItem;
				this.mLayoutSettings.LowerLimitReferenceFieldName = targetField;
			} else {
				this.mLayoutSettings.LowerLimitReferenceFieldName = string.Empty;
			}
		}

		/// <summary>
		/// 用紙形式に応じて種別を"自由サイズ"または"自由サイズ_タグ紙"に切り替える。
		/// </summary>
		private void SetSheetTypeFromFormat()
		{
			// 用紙情報を取得
			PrinterSheetInfo info = null;
			// With no printer or no sheet info, the method returns before touching any setting or
			// the sensor combo.
			var pri = this.mLayoutSettings.PrinterInfo;
			if (pri != null) {
				info = pri.SheetInfo;
			}
			if (info == null)
				return;

			// items1 is the master list of sensor choices and items2 collects the candidates.
			// Candidates are added in master-list order, so items2[0] is the first master entry
			// that survives the filter.
			List<object> items1 = this.mComboBoxSensorTypeItems;
			List<object> items2 = new List<object>(); ;
			// Null means the NonSeparatorLabel setting is left as it is. The field is written only
			// at the end, and only when a branch assigns it.
			bool? nonSeparatorLabel = null;	// 行間切りなしモード

			// 自由サイズ
			if (this.comboBoxSheetType.Text == Language.Strings.SheetFormatFreeSizeLabel) {
				this.mLayoutSettings.SheetTypeId = string.Empty;

				foreach (var item in items1) {
					// The master list mixes boxed SheetTypes and LabelSubTypes values. Each `as`
					// yields null for the other enum, and Equals on an empty nullable returns
					// false, so an item can match only a branch of its own enum type.
					SheetTypes? sheetType = item as SheetTypes?;
					LabelSubTypes? labelSubType = item as LabelSubTypes?;
					if (sheetType.Equals(SheetTypes.Label))
						items2.Add(item);
					else if (sheetType.Equals(SheetTypes.Normal))
						items2.Add(item);
					else if (labelSubType.Equals(LabelSubTypes.Hanger))
						items2.Add(item);
					else if (labelSubType.Equals(LabelSubTypes.Aseptic))
						items2.Add(item);
					else if (labelSubType.Equals(LabelSubTypes.TwoRowPrint))
						items2.Add(item);
					else if (labelSubType.Equals(LabelSubTypes.TwoLamination))
						items2.Add(item);
				}

				// Plain free size turns non-separator mode off.
				nonSeparatorLabel = false;
			}
			// 自由サイズ(行間切りなし)
			else if (this.comboBoxSheetType.Text == Language.Strings.SheetFormatFreeSizeNonSeparatorLabel) {
				this.mLayoutSettings.SheetTypeId = string.Empty;

				foreach (var item in items1) {
					SheetTypes? sheetType = item as SheetTypes?;
					LabelSubTypes? labelSubType = item as LabelSubTypes?;

					if (sheetType.Equals(SheetTypes.Label))
						items2.Add(item);
					else if (sheetType.Equals(SheetTypes.UserSize_Optical_NonSeparator)) {
						// The two non-separator user-size sensor types are offered only when the
						// printer number is one of these listed values. For any other printer they
						// are left out.
						if( pri.No == 45 || pri.No == 54 || pri.No == 55 || pri.No == 48 || pri.No == 49 || pri.No == 56 || pri.No == 70 || pri.No == 71 || pri.No == 72)
							items2.Add(item);
					}
					else if (sheetType.Equals(SheetTypes.UserSize_Static_NonSeparator)) {
						if( pri.No == 45 || pri.No == 54 || pri.No == 55 || pri.No == 48 || pri.No == 49 || pri.No == 56 || pri.No == 70 || pri.No == 71 || pri.No == 72)
							items2.Add(item);
					}
					else if (labelSubType.Equals(LabelSubTypes.Aseptic))
						items2.Add(item);
					else if (labelSubType.Equals(LabelSubTypes.TwoRowPrint))
						items2.Add(item);
					else if (labelSubType.Equals(LabelSubTypes.TwoLamination))
						items2.Add(item);

				}

				// ラベル小種別をデフォルトにする。
				this.mLayoutSettings.LabelSubType = LabelSubTypes.NotInUse;

				nonSeparatorLabel = true;
			}
			// 可変サイズ(行間無し)
			else if (this.comboBoxSheetType.Text == Language.Strings.SheetFormatVariableSizeNonSeparatorLabel) {
				this.mLayoutSettings.SheetTypeId = string.Empty;

				foreach (var item in items1) {
					SheetTypes? sheetType = item as SheetTypes?;

					// The only candidate is the variable-size, non-separator optical type.
					if (sheetType.Equals(SheetTypes.VariableSize_NonSeparator_Optical))
						items2.Add(item);
				}

				// ラベル小種別をデフォルトにする。
				this.mLayoutSettings.LabelSubType = LabelSubTypes.NotInUse;

				nonSeparatorLabel = true;
			}
			// 自由サイズ・タグ紙
			else if (this.comboBoxSheetType.Text == Language.Strings.SheetFormatFreeSizeTag) {
				this.mLayoutSettings.SheetTypeId = string.Empty;

				foreach (var item in items1) {
					SheetTypes? sheetType = item as SheetTypes?;
					// The tag free-size format offers only the bank, recirculation, admission,
					// passbook and tag sheet types.
					if (sheetType.Equals(SheetTypes.Bank))
						items2.Add(item);
					else if (sheetType.Equals(SheetTypes.Recirculation))
						items2.Add(item);
					else if (sheetType.Equals(SheetTypes.Admission))
						items2.Add(item);
					else if (sheetType.Equals(SheetTypes.PassbookAnother))
						items2.Add(item);
					else if (sheetType.Equals(SheetTypes.PassbookCross))
						items2.Add(item);
					else if (sheetType.Equals(SheetTypes.TagAnother))
						items2.Add(item);
					else if (sheetType.Equals(SheetTypes.TagCross))
						items2.Add(item);
				}

				nonSeparatorLabel = false;
			}
			// 自由サイズ・連続紙
			else if (this.comboBoxSheetType.Text == Language.Strings.SheetFormatFreeSizeJournal) {
				this.mLayoutSettings.SheetTypeId = string.Empty;

				foreach (var item in items1) {
					SheetTypes? sheetType = item as SheetTypes?;
					// The continuous free-size format offers only the judgment, judgment-notch,
					// normal-journal and route types.
					if (sheetType.Equals(SheetTypes.Judgment))
						items2.Add(item);
					else if (sheetType.Equals(SheetTypes.JudgmentNotch))
						items2.Add(item);
					else if (sheetType.Equals(SheetTypes.NormalJournal))
						items2.Add(item);
					else if (sheetType.Equals(SheetTypes.Route))
						items2.Add(item);
				}

				nonSeparatorLabel = false;
			}
			// 可変サイズ・連続紙
			else if (this.comboBoxSheetType.Text == Language.Strings.SheetFormatVariableSizeJournal) {
				this.mLayoutSettings.SheetTypeId = string.Empty;

				foreach (var item in items1) {
					SheetTypes? sheetType = item as SheetTypes?;
					// The variable continuous format offers only VariableJournal.
					if (sheetType.Equals(SheetTypes.VariableJournal))
						items2.Add(item);
				}

				nonSeparatorLabel = false;
			}
			// 自由サイズ・Iマーク
			else if (this.comboBoxSheetType.Text == Language.Strings.SheetFormatFreeSizeIntermediateImark) {
				this.mLayoutSettings.SheetTypeId = string.Empty;

				foreach (var item in items1) {
					SheetTypes? sheetType = item as SheetTypes?;
					// The I-mark format offers only the 2-, 3- and 4-division types.
					if (sheetType.Equals(SheetTypes.IntermediateImarkDivided2))
						items2.Add(item);
					else if (sheetType.Equals(SheetTypes.IntermediateImarkDivided3))
						items2.Add(item);
					else if (sheetType.Equals(SheetTypes.IntermediateImarkDivided4))
						items2.Add(item);
				}

				nonSeparatorLabel = false;
			}
			// リグリング形式一覧から探す
			else {
				// Any other text is looked up by name in the printer's regular sheets, and the
				// first match wins. If nothing matches, no setting changes, items2 stays empty,
				// and the sensor combo is left alone.
				PrinterRegularSheetInfo sheetFormat = null;
				var sheetName = comboBoxSheetType.SelectedItem as string;
				foreach (var s in info.RegularSheets) {
					if (sheetName == s.Name) {
						sheetFormat = s;
						break;
					}
				}

				// リグリング形式の場合
				if (sheetFormat != null) {
					// リグリング形式の種別を構成ファイルの情報に基づき切り替える
					this.mLayoutSettings.SheetTypeId = sheetFormat.Id;

					// 確認が完了していない種別もあるので用紙種別が「用紙」、「光学式用紙」、「静電式用紙」「ダイカット」、
					// 以外の場合は設定しない(ハンガー紙、一般紙)
					this.mLayoutSettings.SheetType = sheetFormat.SheetType;
					// SheetType has already been set from the sheet format on the line above, so
					// it holds the format's value whichever way this test goes.
					if (sheetFormat.SheetTypeNotSensor) {
						if (mLayoutSettings.SheetType != SheetTypes.UserSize_Optical_NonSeparator && mLayoutSettings.SheetType != SheetTypes.UserSize_Static_NonSeparator)
							this.mLayoutSettings.SheetType = sheetFormat.SheetType;
					} else {
						this.mLayoutSettings.SheetType = sheetFormat.SheetType;
					}

					// 指定されている場合
					if (sheetFormat.IsSpecifiedLabelSubType)
						this.mLayoutSettings.LabelSubType = sheetFormat.LabelSubType;

					// Pushes the stored SensorType into the combo. The candidate rebuild below may
					// then replace the selection.
					comboBoxSensorType.SelectedItem = this.mLayoutSettings.SensorType;	// センサ種類の変更を反映

					// 行間切りなしモードの設定が指定されている場合
					if (sheetFormat.IsSpecifiedNonSeparatorLabel) {
						// An explicit value from the format wins. Otherwise, when non-separator
						// labels are not enabled, the mode is forced off. In any other case it
						// stays null, and the current setting is kept.
						nonSeparatorLabel = sheetFormat.NonSeparatorLabel;
					}
					// MOによるJE対応
					else if( mLayoutSettings.IsEnabledNonSeparatorLabel == false) {
						nonSeparatorLabel = false;
					}

					bool isJournalWithoutDetachSensor = false;
					// True only when the format explicitly sets non-separator mode on and gives no
					// label subtype. In that case Hanger is removed from the candidates below.
					if (sheetFormat.IsSpecifiedNonSeparatorLabel && sheetFormat.NonSeparatorLabel == true && !sheetFormat.IsSpecifiedLabelSubType) {
						isJournalWithoutDetachSensor = true;
					}

					// センサ種類を調整
					foreach (var item in items1) {
						SheetTypes? sheetType = item as SheetTypes?;
						LabelSubTypes? labelSubType = item as LabelSubTypes?;

						// Regular sheets offer Label, both non-separator user-size types and the
						// label subtypes, but never Normal.
						if (sheetType.Equals(SheetTypes.Label)) {
							items2.Add(item);
						}
						else if (sheetType.Equals(SheetTypes.Normal)) {
							// 用紙は候補に追加しない
						}
						else if (sheetType.Equals(SheetTypes.UserSize_Optical_NonSeparator)) {
							items2.Add(item);
						}
						else if (sheetType.Equals(SheetTypes.UserSize_Static_NonSeparator)) {
							items2.Add(item);
						}
						else if (labelSubType.Equals(LabelSubTypes.Hanger))
						{
							if (!isJournalWithoutDetachSensor)
								items2.Add(item);
						}
						else if (labelSubType.Equals(LabelSubTypes.Aseptic)) {
							items2.Add(item);
						}
						else if (labelSubType.Equals(LabelSubTypes.TwoRowPrint)) {
							items2.Add(item);
						}
						else if (labelSubType.Equals(LabelSubTypes.TwoLamination)) {
							items2.Add(item);
						}
					}
				}
			}

			// センサ種類の候補を格納
			if( items2.Count > 0) {
				// The combo is rebuilt only when there are candidates. The earlier selection is
				// kept if it is still offered, and otherwise the first candidate is chosen. For
				// example, if Hanger was selected and a journal-without-detach-sensor format is
				// picked, Hanger is gone from the list and items2[0] is selected.
				var currentSensorType = comboBoxSensorType.SelectedItem;
				comboBoxSensorType.Items.Clear();
				foreach (var item in items2) {
					comboBoxSensorType.Items.Add(item);
				}

				// 候補にない場合は最初を選択(ハンガーの場合は光学式にするため)
				if (!comboBoxSensorType.Items.Contains(currentSensorType))	// 現在の設定と違う場合のみ
					currentSensorType = items2[0];

				// 更新
				comboBoxSensorType.SelectedItem = currentSensorType;
				// SensorType receives the same boxed enum object that the combo shows.
				this.mLayoutSettings.SensorType = currentSensorType;
			}

			// 行間切りなしモードを設定
			if (nonSeparatorLabel != null)
				this.mLayoutSettings.NonSeparatorLabel = nonSeparatorLabel.Value;
		}

		/// <summary>
		/// サイズを画面表示
		/// </summary>
		private void SetSheetSizeFromFormat()
		{
			MeasureTypes unit;
			PrinterInfo info = this.mLayoutSettings.PrinterInfo;
			// The unit falls back to MM when there is no printer info, and the loop below is then
			// skipped.
			if (info == null) {
				unit = MeasureTypes.Mm;
			} else {
				// The configured length unit decides both the conversion and the rounding below.
				unit = LibraryConfiguration.Default.UnitOfLength;
			}
			// Decimal places for sheet sizes in the chosen unit; the same precision is used when
			// matching in SetSheetFormatFromTypeSize.
			int decimals = LayoutSettings.GetDecimalPlacesOfSheetSize( unit );

			if (info != null)
			foreach (var s in info.SheetInfo.RegularSheets) {
				// The loop does not break, so if two regular sheets share the selected name, the
				// later one's sizes overwrite the earlier one's.
				if ((string)this.comboBoxSheetType.SelectedItem == s.Name) {
					// 高さ
					decimal height = s.Height;
					decimal width = s.Width;
					decimal section1 = s.Section1Height;
					decimal section2 = s.Section2Height;
					decimal section3 = s.Section3Height;
					decimal section4 = s.Section4Height;

					// Regular-sheet sizes are held in millimetres and converted through the
					// printer's basic info for Dot or Inch. Any other unit keeps the millimetre
					// values.
					switch (unit) {
						case MeasureTypes.Dot:
							PrinterBasicInfo basic = info.BasicInfo;
							height = (decimal)basic.MmToDot((float)s.Height);
							width = (decimal)basic.MmToDot((float)s.Width);

							section1 = (decimal)basic.MmToDot((float)s.Section1Height);
							section2 = (decimal)basic.MmToDot((float)s.Section2Height);
							section3 = (decimal)basic.MmToDot((float)s.Section3Height);
							section4 = (decimal)basic.MmToDot((float)s.Section4Height);
							break;
						case MeasureTypes.Inch:
							basic = info.BasicInfo;
							height = (decimal)basic.MmToInch( (float)s.Height );
							width = (decimal)basic.MmToInch( (float)s.Width );

							section1 = (decimal)basic.MmToInch((float)s.Section1Height);
							section2 = (decimal)basic.MmToInch((float)s.Section2Height);
							section3 = (decimal)basic.MmToInch((float)s.Section3Height);
							section4 = (decimal)basic.MmToInch((float)s.Section4Height);
							break;
					}
					// Rounds half away from zero: with 2 decimals, 12.345 becomes 12.35.
					height = Math.Round(height, decimals, MidpointRounding.AwayFromZero);
					width = Math.Round(width, decimals, MidpointRounding.AwayFromZero);
					section1 = Math.Round(section1, decimals, MidpointRounding.AwayFromZero);
					section2 = Math.Round(section2, decimals, MidpointRounding.AwayFromZero);
					section3 = Math.Round(section3, decimals, MidpointRounding.AwayFromZero);
					section4 = Math.Round(section4, decimals, MidpointRounding.AwayFromZero);

					decimal ud1 = this.numericUpDownHeight.Increment;
					decimal ud2 = this.numericUpDownWidth.Increment;
					decimal ud3 = this.numericUpDownSection1Height.Increment;
					decimal ud4 = this.numericUpDownSection2Height.Increment;
					decimal ud5 = this.numericUpDownSection3Height.Increment;
					decimal ud6 = this.numericUpDownSection4Height.Increment;

					// d1 to d6 are the fractional parts of the six sizes, and d7 to dC are the
					// fractional parts of the six controls' Increment values.
					decimal d1 = Math.Abs(height - Math.Truncate(height));
					decimal d2 = Math.Abs(width - Math.Truncate(width));

					decimal d3 = Math.Abs(section1 - Math.Truncate(section1));
					decimal d4 = Math.Abs(section2 - Math.Truncate(section2));
					decimal d5 = Math.Abs(section3 - Math.Truncate(section3));
					decimal d6 = Math.Abs(section4 - Math.Truncate(section4));

					decimal d7 = Math.Abs(ud1 - Math.Truncate(ud1));
					decimal d8 = Math.Abs(ud2 - Math.Truncate(ud2));

					decimal d9 = Math.Abs(ud3 - Math.Truncate(ud3));
					decimal dA = Math.Abs(ud4 - Math.Truncate(ud4));
					decimal dB = Math.Abs(ud5 - Math.Truncate(ud5));
					decimal dC = Math.Abs(ud6 - Math.Truncate(ud6));

					// Each fraction is turned into a string by GetDecimalValueString, and only the
					// string lengths are used below.
					var s1 = GetDecimalValueString(d1);
					var s2 = GetDecimalValueString(d2);

					var s3 = GetDecimalValueString(d3);
					var s4 = GetDecimalValueString(d4);
					var s5 = GetDecimalValueString(d5);
					var s6 = GetDecimalValueString(d6);

					var s7 = GetDecimalValueString(d7);
					var s8 = GetDecimalValueString(d8);

					var s9 = GetDecimalValueString(d9);
					var sA = GetDecimalValueString(dA);
					var sB = GetDecimalValueString(dB);
					var sC = GetDecimalValueString(dC);

					// l is the longest of the twelve string lengths.
					int l = 0;
					l = Math.Max(l, s1.Length);
					l = Math.Max(l, s2.Length);
					l = Math.Max(l, s3.Length);
					l = Math.Max(l, s4.Length);
					l = Math.Max(l, s5.Length);
					l = Math.Max(l, s6.Length);

					l = Math.Max(l, s7.Length);
					l = Math.Max(l, s8.Length);
					l = Math.Max(l, s9.Length);
					l = Math.Max(l, sA.Length);
					l = Math.Max(l, sB.Length);
					l = Math.Max(l, sC.Length);

					// Two is subtracted from the longest length, floored at zero. The result
					// becomes DecimalPlaces for all six controls, so they all show the same
					// precision.
					int l2 = Math.Max(l-2, 0);

					// Setting Value outside a control's Minimum and Maximum throws
					// ArgumentOutOfRangeException, so the ranges must already admit the sheet's
					// sizes. Tag keeps a copy of the height that was applied.
					this.numericUpDownHeight.Value = height;
					this.numericUpDownHeight.Tag = height;
					this.numericUpDownWidth.Value = width;

					this.numericUpDownSection1Height.Value = section1;
					this.numericUpDownSection2Height.Value = section2;
					this.numericUpDownSection3Height.Value = section3;
					this.numericUpDownSection4Height.Value = section4;
				

					this.numericUpDownHeight.DecimalPlaces = l2;
					this.numericUpDownWidth.DecimalPlaces = l2;

					this.numericUpDownSection1Height.DecimalPlaces = l2;
					this.numericUpDownSection2Height.DecimalPlaces = l2;
					this.numericUpDownSection3Height.DecimalPlaces = l2;
					this.numericUpDownSection4Height.DecimalPlaces = l2;
				}
			}

			// 可変長ジャーナルか？
			this.numericUpDownHeight.Enabled = (!((this.mLayoutSettings.SheetType == SheetTypes.VariableJournal) && this.mLayoutSettings.IsJournalPaper))
				&& (!((this.mLayoutSettings.SheetType == SheetTypes.VariableSize_NonSeparator_Optical) && this.mLayoutSettings.NonSeparatorLabel));
		}

		/// <summary>
		/// 指定されているタイプとサイズからシート形式の項目に値を設定する
		/// </summary>
		private void SetSheetFormatFromTypeSize()
		{
			// センサ形式の選択項目が未設定の場合は、設定されない。
			// センサ形式が設定されてないため自由サイズと判定されても、値が変わらないのでOK
			if (this.comboBoxSensorType.SelectedItem == null) {
				// With no sensor selected the method returns and leaves the sheet-type combo
				// unchanged.
				return;
			}

			// サイズを調整
			PrinterInfo info = this.mLayoutSettings.PrinterInfo;
			// formatKey stays empty through the whole search, and a match returns before it is
			// used.
			string formatKey = string.Empty;

			if (info != null) {
				MeasureTypes unit = LibraryConfiguration.Default.UnitOfLength;
				int decimals = LayoutSettings.GetDecimalPlacesOfSheetSize( unit );

				// Control values are rounded with the same precision as the converted sheet sizes,
				// so the exact decimal comparisons below compare like with like.
				decimal height = Math.Round(this.numericUpDownHeight.Value, decimals, MidpointRounding.AwayFromZero);
				decimal width = Math.Round(this.numericUpDownWidth.Value, decimals, MidpointRounding.AwayFromZero);
				decimal section1 = Math.Round(this.numericUpDownSection1Height.Value, decimals, MidpointRounding.AwayFromZero);
				decimal section2 = Math.Round(this.numericUpDownSection2Height.Value, decimals, MidpointRounding.AwayFromZero);
				decimal section3 = Math.Round(this.numericUpDownSection3Height.Value, decimals, MidpointRounding.AwayFromZero);
				decimal section4 = Math.Round(this.numericUpDownSection4Height.Value, decimals, MidpointRounding.AwayFromZero);

				PrinterBasicInfo basic = info.BasicInfo;
				string type = this.mLayoutSettings.SheetTypeId;
				SheetTypes sheetType = this.mLayoutSettings.SheetType;
				LabelSubTypes labelSubType = this.mLayoutSettings.LabelSubType;
				// This local holds the NonSeparatorLabel setting and is compared with each sheet's
				// NonSeparatorLabel.
				bool labelSeparator = this.mLayoutSettings.NonSeparatorLabel;

				foreach (var sheet in info.SheetInfo.RegularSheets) {
					decimal sheetHeight;
					decimal sheetWidth;
					decimal sheetSection1;
					decimal sheetSection2;
					decimal sheetSection3;
					decimal sheetSection4;
					// The default branch covers millimetres and any other unit, and takes the
					// sheet sizes unconverted.
					switch (unit) {
						default:
							sheetHeight = sheet.Height;
							sheetWidth = sheet.Width;
							sheetSection1 = sheet.Section1Height;
							sheetSection2 = sheet.Section2Height;
							sheetSection3 = sheet.Section3Height;
							sheetSection4 = sheet.Section4Height;
							break;
						case MeasureTypes.Dot:
							sheetHeight = (decimal)basic.MmToDot((float)sheet.Height);
							sheetWidth = (decimal)basic.MmToDot((float)sheet.Width);
							sheetSection1 = (decimal)basic.MmToDot((float)sheet.Section1Height);
							sheetSection2 = (decimal)basic.MmToDot((float)sheet.Section2Height);
							sheetSection3 = (decimal)basic.MmToDot((float)sheet.Section3Height);
							sheetSection4 = (decimal)basic.MmToDot((float)sheet.Section4Height);
							break;
						case MeasureTypes.Inch:
							sheetHeight = (decimal)basic.MmToInch((float)sheet.Height);
							sheetWidth = (decimal)basic.MmToInch((float)sheet.Width);
							sheetSection1 = (decimal)basic.MmToInch((float)sheet.Section1Height);
							sheetSection2 = (decimal)basic.MmToInch((float)sheet.Section2Height);
							sheetSection3 = (decimal)basic.MmToInch((float)sheet.Section3Height);
							sheetSection4 = (decimal)basic.MmToInch((float)sheet.Section4Height);
							break;
					}

					// Rounding after the float conversion absorbs small conversion errors, so a
					// typed value can equal a converted sheet size exactly.
					sheetHeight = Math.Round(sheetHeight, decimals, MidpointRounding.AwayFromZero);
					sheetWidth = Math.Round(sheetWidth, decimals, MidpointRounding.AwayFromZero);
					sheetSection1 = Math.Round(sheetSection1, decimals, MidpointRounding.AwayFromZero);
					sheetSection2 = Math.Round(sheetSection2, decimals, MidpointRounding.AwayFromZero);
					sheetSection3 = Math.Round(sheetSection3, decimals, MidpointRounding.AwayFromZero);
					sheetSection4 = Math.Round(sheetSection4, decimals, MidpointRounding.AwayFromZero);

					bool match = true;

					// 指定されているタイプとサイズから一致確認
					match = match && type == sheet.Id;
					if (sheet.SheetTypeNotSensor)
					{
						// Sheets flagged SheetTypeNotSensor also match when the current type is
						// one of the two non-separator user-size types.
						match = match && (sheetType == sheet.SheetType
							|| sheetType == SheetTypes.UserSize_Optical_NonSeparator
							|| sheetType == SheetTypes.UserSize_Static_NonSeparator);
					}
					else
					{
						match = match && sheetType == sheet.SheetType;
					}

					// 指定されている場合
					if( sheet.IsSpecifiedLabelSubType)
						match = match && labelSubType == sheet.LabelSubType;

					if (sheet.IsSpecifiedNonSeparatorLabel)
						match = match && labelSeparator == sheet.NonSeparatorLabel;

					// Width is always compared. Height is compared only by the default case, and
					// the I-mark types compare their first N sections instead.
					match = match && width == sheetWidth;

					switch (sheet.SheetType) {
						case SheetTypes.IntermediateImarkDivided2:
							match = match && section1 == sheetSection1;
							match = match && section2 == sheetSection2;
							break;
						case SheetTypes.IntermediateImarkDivided3:
							match = match && section1 == sheetSection1;
							match = match && section2 == sheetSection2;
							match = match && section3 == sheetSection3;
							break;
						case SheetTypes.IntermediateImarkDivided4:
							match = match && section1 == sheetSection1;
							match = match && section2 == sheetSection2;
							match = match && section3 == sheetSection3;
							match = match && section4 == sheetSection4;
							break;
						default:
							match = match && height == sheetHeight;
							break;
					}

					// The first matching sheet is selected by name and the method ends, leaving
					// SheetTypeId as it was.
					if (match) {
						this.comboBoxSheetType.SelectedItem = sheet.Name;
						return;
					}
				}
			}

			// フォーマットが見つからなかったので、自由"サイズ"を表示
			if (string.IsNullOrEmpty(formatKey)) {
				// No regular sheet matched, so the setting becomes free size and the free-size
				// entry is chosen from SheetType.
				this.mLayoutSettings.SheetTypeId = string.Empty;

				switch (this.mLayoutSettings.SheetType) {
					// Normal, the tag and passbook types, and the I-mark types always switch to
					// their free-size entry.
					case SheetTypes.Normal:
						formatKey = Language.Strings.SheetFormatFreeSizeLabel;
						break;
					case SheetTypes.Bank:
					case SheetTypes.Recirculation:
					case SheetTypes.Admission:
					case SheetTypes.PassbookAnother:
					case SheetTypes.PassbookCross:
					case SheetTypes.TagAnother:
					case SheetTypes.TagCross:
						formatKey = Language.Strings.SheetFormatFreeSizeTag;
						break;
					case SheetTypes.NormalJournal:
					case SheetTypes.Judgment:
					case SheetTypes.JudgmentNotch:
					case SheetTypes.Route:
						// Journal, variable-journal and non-separator types pick a free-size entry
						// only when nothing is selected. Otherwise formatKey stays empty and the
						// current selection is kept.
						if (this.comboBoxSheetType.SelectedItem != null)
							formatKey = string.Empty;
						else
							formatKey = Language.Strings.SheetFormatFreeSizeJournal;
						break;
					case SheetTypes.VariableJournal:
						if (this.comboBoxSheetType.SelectedItem != null)
							formatKey = string.Empty;
						else
							formatKey = Language.Strings.SheetFormatVariableSizeJournal;
						break;
					case SheetTypes.IntermediateImarkDivided2:
					case SheetTypes.IntermediateImarkDivided3:
					case SheetTypes.IntermediateImarkDivided4:
						formatKey = Language.Strings.SheetFormatFreeSizeIntermediateImark;
						break;
					case SheetTypes.UserSize_Optical_NonSeparator:
					case SheetTypes.UserSize_Static_NonSeparator:
						if (this.comboBoxSheetType.SelectedItem != null)
							formatKey = string.Empty;
						else
							formatKey = Language.Strings.SheetFormatFreeSizeNonSeparatorLabel;
						break;
					case SheetTypes.VariableSize_NonSeparator_Optical:
						if (this.comboBoxSheetType.SelectedItem != null)
							formatKey = string.Empty;
						else
							formatKey = Language.Strings.SheetFormatVariableSizeNonSeparatorLabel;
						break;
					default:
						// For other types the free-size entry follows NonSeparatorLabel when
						// nothing is selected. An existing selection is left as it is.
						if (this.comboBoxSheetType.SelectedItem == null) {
							if(this.mLayoutSettings.NonSeparatorLabel) {
								formatKey = Language.Strings.SheetFormatFreeSizeNonSeparatorLabel;
							} else {
								formatKey = Language.Strings.SheetFormatFreeSizeLabel;
							}
						} else
							formatKey = string.Empty;
						break;
				}
			}

			// An empty key leaves the combo's current selection unchanged.
			if (!string.IsNullOrEmpty(formatKey)) {
				this.comboBoxSheetType.SelectedItem = formatKey;
			}
		}
		#endregion
	}
}
