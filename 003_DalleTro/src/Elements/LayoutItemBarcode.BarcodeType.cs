/*
 * Adds the barcode-specific layout field properties: the reference overrides, barcode type, bar
 * width and height, the OCR font and the line feed pitch. Setters that change stored data open an
 * undo transaction and write through SetFieldValue. They commit in a finally block, so the
 * transaction closes even when a check throws. Several setters first write a candidate value
 * straight into the LayoutFileItemBarcode, derive or validate from it, and put the original back
 * before recording the real change. Values are stored in dots and converted to the configured
 * length unit or to points on read and write.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using DalleTro;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.Files;
using DalleTro.Undo;
using DalleTro.PropertyDisplay;
using DalleTro.Edit;
using DalleTro.Projects;

namespace DalleTro.Elements
{
	public partial class LayoutItemBarcode : LayoutItemField
	{
		#region リファレンス項目
		// DataSetText
		public override string DataSetText
		{
			// Validates the new text by building the edit field for it, then records Text and the
			// recomputed default input value inside one transaction.
			set
			{
				// 値を保持
				LayoutFileItemBarcode fileItem = (LayoutFileItemBarcode)mLayoutFileItem;
				// Keeps the stored text and input value so that every path can put them back
				// before the real change is recorded.
				string text = fileItem.Text;
				string orgInputValue = mInputValue;
				LayoutUndoTransaction action = StartTransaction();

				try
				{
					// データセット識別子を設定する前に、データセットテキストのチェックを行う
					bool barcodeOCR;
					EditBarcode editBarcode;
					try
					{
						// The candidate text and its default input are written directly, only so
						// that GetEditField evaluates them; they are reverted below on every path.
						fileItem.Text = value; // チェック対象の値を設定
						mInputValue = GetDefaultInputText(); // チェック対象のデフォルト値を仮設定
						barcodeOCR = ((LayoutFileItemBarcode)mLayoutFileItem).OCR;
						// OCR is switched off only while the edit field is built and is set back
						// straight afterwards.
						fileItem.OCR = false;
						editBarcode = (EditBarcode)GetEditField(EditMode.ExCommand);
						fileItem.OCR = barcodeOCR;
						// An edit error becomes an InvalidOperationException, which the general
						// catch below handles by reverting and rethrowing, so nothing is recorded.
						if (editBarcode.Result == EditField.EditResultType.Error)
						{
							throw new InvalidOperationException(editBarcode.ErrorMessage);
						}
						PropertyInputCheck.CheckInputDataSetText(editBarcode.Text, this, this.Name);
					}
					catch (WarningException)
					{
						// プロパティ上では一時的に設定される値を元に回送
						fileItem.Text = text; // 元の値を設定
						// A warning still applies the value: the originals are restored, the
						// change is recorded through the transaction, and the warning is rethrown
						// to the caller.
						mInputValue = orgInputValue; // 元の値を設定
						SetFieldValue(action, fileItem, "Text", value);
						string inputValue = GetDefaultInputText();
						SetFieldValue(action, this, "mInputValue", inputValue);

						throw;
					}
					catch (Exception)
					{
						// Any other failure leaves the item as it was and records nothing.
						fileItem.Text = text; // 元の値を設定
						mInputValue = orgInputValue; // 元の値を設定
						throw;
					}

					// プロパティ上では一時的に設定される値を元に回送
					fileItem.Text = text; // 元の値を設定
					// The direct writes are undone first, so that the change goes in only through
					// SetFieldValue and the transaction.
					mInputValue = orgInputValue; // 元の値を設定
					SetFieldValue(action, fileItem, "Text", value);
					string str = GetDefaultInputText();
					SetFieldValue(action, this, "mInputValue", str);
				}
				finally
				{
					// Commits on success and on every exception path alike, including the rethrown
					// warning.
					CommitTransaction(action);
				}
			}
			get
			{
				return base.DataSetText;
			}
		}

		// IsValidDumpInputDefaultValue
		public override bool IsValidDumpInputDefaultValue
		{
			get
			{
				// A padded field (any filling but NotFill) that is not table-converted always has
				// a valid default; otherwise the base rule decides.
				if (Filling != FillingTypes.NotFill && !TableConversion)
				{
					return true;
				}

				return base.IsValidDumpInputDefaultValue;
			}
		}

		// TextUseage
		public override TextUseageTypes TextUseage
		{
			get
			{
				return base.TextUseage;
			}
			set
			{
				// 値を保持
				TextUseageTypes orgValue = TextUseage;

				// An equal value returns at once, without opening a transaction.
				if (orgValue != value)
				{
					LayoutUndoTransaction action = StartTransaction();

					try
					{
						base.TextUseage = value;
						// 内部データを強制的に更新
						string inputValue = GetDefaultInputText();
						// The cached input value depends on the text usage, so it is rebuilt
						// inside the same transaction as the usage change.
						SetFieldValue(action, this, "mInputValue", inputValue);
					}
					finally
					{
						CommitTransaction(action);
					}
				}
			}
		}

		// IsEnabledTableConversion
		public override bool IsEnabledTableConversion
		{
			get
			{
				// Each check below can only turn the result false: a wizard barcode, binary data,
				// a search barcode, or a project with no tables.
				bool result = true;

				// ウィザードをつけるときは、不可能
				if (result && Wizard)
				{
					result = false;
				}

				// データ型がバイナリの場合は、不可能
				if (result)
				{
					DataTypes dataType = DataType;
					if (dataType == DataTypes.BinaryData)
					{
						result = false;
					}
				}

				// 検索バーコードの場合は、不可能
				if (result && IsSearchBarcode)
				{
					result = false;
				}

				if (result)
				{
					// A missing ProjectFinder counts as zero tables, so table conversion is
					// disabled.
					int cnt = (this.ProjectFinder?.Tables.Count).GetValueOrDefault(0);
					if (cnt <= 0)
					{
						result = false;
					}
				}

				return result;
			}
		}

		// IsAvailableJoinedBinaryData
		public override bool IsAvailableJoinedBinaryData
		{
			get
			{
				InputDeviceInfo od = InputDeviceInfo;
				if (od == null)
				{
					return false;
				}

				// Both joined checks need device info whose command field allows at least one
				// field and supports the joined data type; only 2D symbols qualify.
				if (od.CommandFieldItemInfo.FieldCountMax <= 0 || !od.CommandFieldItemInfo.IsAvailableDataTypeJoined)
				{
					return false;
				}

				return Is2DimensionSymbol(BarcodeType);
			}
		}

		// IsAvailableJoinNotFill
		public override bool IsAvailableJoinNotFill
		{
			get
			{
				InputDeviceInfo od = InputDeviceInfo;
				if (od == null)
				{
					return false;
				}

				if (od.CommandFieldItemInfo.FieldCountMax <= 0 || !od.CommandFieldItemInfo.IsAvailableDataTypeJoined)
				{
					return false;
				}

				// Beyond the device checks, UPC add-on codes and codes with a fixed input length
				// cannot use a joined field without filling.
				if (BarcodeType == BarcodeTypes.UPCAddOn)
				{
					return false;
				}

				if (FixedInputLength > 0)
				{
					return false;
				}

				return true;
			}
		}

		// FieldCount
		public override int FieldCount
		{
			get
			{
				int count = base.FieldCount;

				// A table-converted barcode uses one extra field.
				if (TableConversion)
				{
					count++;
				}

				return count;
			}
		}

		// FieldType
		public override FieldTypes FieldType
		{
			get
			{
				FieldTypes result;
				if (IsInputFieldItem)
				{
					if (IsAvailableInput)
					{
						result = FieldTypes.Barcode;
					}
					else
					{
						result = FieldTypes.Standard;
					}
				}
				else if (ReferenceField == null)
				{
					result = FieldTypes.None;
				}
				else if (ReferenceField.IsInputFieldItem)
				{
					result = FieldTypes.Reference;
				}
				else
				{
					result = FieldTypes.None;
				}

				return result;
			}
		}

		// InputValue
		public override string InputValue
		{
			get
			{
				return mInputValue;
			}
		}

		// IsAreaDefined
		public override bool IsAreaDefined
		{
			get
			{
				// Only OCR barcodes report a defined area; for the others it is always false.
				if (OCR)
				{
					return base.IsAreaDefined;
				}
				else
				{
					return false;
				}
			}
		}

		// FreeSize
		public override bool FreeSize
		{
			get
			{
				// Barcode size follows from its settings, so free sizing is never offered.
				return false;
			}
		}
		#endregion

		#region プロパティ
		[LocalizedDisplayName("DisplayNameBarcodeWizard")]
		[LocalizedCategory("DisplayNameBarcodeCategoryBarcode")]
		[DefaultValue(false)]
		[TypeConverter(typeof(BoolTypeConverter))]
		public bool Wizard
		{
			get
			{
				return ((LayoutFileItemBarcode)mLayoutFileItem).Wizard;
			}
		}

		[LocalizedCategory("DisplayNameBarcodeCategoryBarcode")]
		[LocalizedDisplayName("DisplayNameBarcodeBarcodeType")]
		public BarcodeTypes BarcodeType
		{
			// Changing the code derives new start/stop characters and filling, resets the length,
			// input range and bar height, and rebuilds the input value. All of this is one
			// transaction, and warnings and messages are shown after it is committed.
			set
			{
				// 処理をする前に現在値を覚えておく
				LayoutFileItemBarcode fileItem = (LayoutFileItemBarcode)mLayoutFileItem;
				BarcodeTypes orgType = fileItem.BarcodeType;

				// 値に変更がある場合
				if (orgType != value)
				{
					// 変更前の値を保持
					DataTypes orgDataType = DataType;
					// These originals feed both the revert of the temporary edits and the messages
					// shown after the commit.
					bool orgTableConversion = TableConversion;
					bool orgStartStopChar = fileItem.StartStopChar;
					string orgStartChar = fileItem.StartChar;
					string orgStopChar = fileItem.StopChar;
					FillingTypes orgFilling = fileItem.Filling;
					int orgBarWidth = BarWidth;
					int orgStart = fileItem.InputStart;
					int orgLength = fileItem.InputLength;
					int orgLengthForStartLint = Length;
					LayoutUndoTransaction action = StartTransaction();
					try
					{
						PrinterInfo pi = PrinterInfo;
						PrinterBarcodeInfo orgBarInfo = pi?.GetBarcode(orgType);
						PrinterBarcodeInfo newBarInfo = pi?.GetBarcode(value);
						InputDeviceInfo idInfo = InputDeviceInfo;
						// Null when there is no input device info or the device does not list this
						// code.
						InputDeviceExtendedCommandBarcodeInfo newExBarInfo = idInfo?.ExtendedCommandInfo.GetBarcode(value);

						bool newStartStopChar;
						string newStartChar;
						string newStopChar;
						FillingTypes newFilling;

						// コードを一時的に変更し、バーコード文字を取得する
						try
						{
							// The new code is applied directly and only for a moment, so that the
							// defaults and IsEnabledFillingNotFill are computed for it; the
							// finally block captures the results and puts the old values back.
							fileItem.BarcodeType = value;
							// 先頭・終端文字を基本値に設定する
							fileItem.StartChar = GetDefaultStartChar(value);
							fileItem.StopChar = GetDefaultStopChar(value);
							// 先頭・終端文字が設定されていない場合は先頭・終端文字を付加しないよう設定
							if (string.IsNullOrEmpty(fileItem.StartChar) && string.IsNullOrEmpty(fileItem.StopChar))
							{
								// If the new code has neither a default start nor a default stop
								// character, none is added; if it has either one, both are kept
								// on.
								fileItem.StartStopChar = false;
							}
							else
							{
								fileItem.StartStopChar = true;
							}
							bool is2DimensionSymbol = Is2DimensionSymbol(value);
							// 2次元シンボル
							if (is2DimensionSymbol && orgFilling == FillingTypes.NotFill)
							{
								// 設定できない場合
								if (!IsEnabledFillingNotFill)
								{
									// Example: switching a NotFill field to a 2D symbol whose
									// NotFill filling is not allowed gives AlignLeftWithSpace
									// instead.
									fileItem.Filling = FillingTypes.AlignLeftWithSpace;
								}
							}
						}
						finally
						{
							newStartStopChar = fileItem.StartStopChar;
							newStartChar = fileItem.StartChar;
							newStopChar = fileItem.StopChar;
							newFilling = fileItem.Filling;
							// The captured values are applied below through SetFieldValue, so the
							// undo history holds the real change.
							fileItem.BarcodeType = orgType;
							fileItem.StartStopChar = (orgStartStopChar);
							fileItem.StartChar = (orgStartChar);
							fileItem.StopChar = (orgStopChar);
							fileItem.Filling = (orgFilling);
						}

						// 価格チェックデジット付きのコードに変更した場合は確認メッセージを表示
						if (!Wizard && orgBarInfo != null && newBarInfo != null && orgBarInfo.CheckDigit != CheckDigitTypes.Modulus10_3_With_Price && newBarInfo.CheckDigit == CheckDigitTypes.Modulus10_3_With_Price)
						{
							// The notice appears only when moving from a code without the price
							// check digit to one with it, and never for wizard barcodes.
							DialogResult dr = MessageBox.Show(MessageString.PriceCheckDigitBarcodeConfirmation, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}

						// コードを変更
						SetFieldValue(action, mLayoutFileItem, "BarcodeType", value);
						SetFieldValue(action, mLayoutFileItem, "StartStopChar", newStartStopChar);
						SetFieldValue(action, mLayoutFileItem, "StartChar", newStartChar);
						SetFieldValue(action, mLayoutFileItem, "StopChar", newStopChar);
						SetFieldValue(action, mLayoutFileItem, "Filling", newFilling);

						// バーコードのデータ型の項目のうち、拡張コマンド未対応コードに設定した場合は、データ型・区分変換属性を解除する
						if (newExBarInfo != null && newExBarInfo.ExtendedCommandNo < 0)
						{
							// A code with no extended command (number below zero) cannot keep
							// Input or Joined data, which fall back to Text; table conversion is
							// always cleared.
							switch (orgDataType)
							{
								case DataTypes.Input:
								case DataTypes.Joined:
									SetFieldValue(action, mLayoutFileItem, "DataType", DataTypes.Text);
									break;
							}
							SetFieldValue(action, mLayoutFileItem, "TableConversion", false);
						}

						// フィールドの長さをコードの構造上の制約に従い設定
						int length = fileItem.Length;
						try
						{
							int fixedLength = FixedInputLength;
							int length2;
							// Example: length 20 with LengthMax 13 and LengthMin 8 becomes 13; a
							// fixed input length of 13 gives 13 whatever the current length is.
							if (fixedLength <= 0)
							{
								length2 = Math.Min(length, this.LengthMax);
								length2 = Math.Max(length2, this.LengthMin);
							}
							else
							{
								length2 = fixedLength;
							}
							SetFieldValue(action, mLayoutFileItem, "Length", length2);

							// 表計算変換の場合
							if (orgTableConversion)
							{
								// データ型、表示文字数
								int index = TableNo;
								ProjectTable pt = ProjectFinder?.GetProjectTable(index);
								Table dataTable = pt?.GetTable();
								if (dataTable != null)
								{
									int maxLength = dataTable.GetMaxLength(pt.ColumnIndex);
									if (this.Length < maxLength)
									{
										// 表のデータの最大長がフィールドの長さより大きい場合
										if (IsEnabledLength)
										{
											// If the table holds longer data than the field and
											// the length can be edited, the user may choose to
											// widen the field to the table's maximum.
											string message = String.Format(CultureInfo.InvariantCulture, MessageString.TableLengthConfirmation, maxLength);
											DialogResult result = MessageBox.Show(message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
											if (result == DialogResult.Yes)
											{
												SetFieldValue(action, mLayoutFileItem, "Length", maxLength);
											}
										}
										else
										{
											string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputTableLengthError, this.Length);
											// With a non-editable length the change is refused;
											// the finally blocks below still run and commit.
											throw new TableLengthException(message);
										}
									}
								}
							}
						}
						finally
						{
							try
							{
								// The resize flags are raised for the steps below and always
								// cleared again in the inner finally.
								mWidthResize = true;
								// バーの高さを自動で設定
								int height = BarHeightDotMin;
								// The bar height is raised only when it is below the minimum for
								// the new code; a taller bar is kept.
								if (fileItem.BarHeight < height)
								{
									SetFieldValue(action, mLayoutFileItem, "BarHeight", height);
									mHeightResize = true;
								}
								else
								{
									mHeightResize = false;
								}

								// 入力開始位置を 1 に設定
								SetFieldValue(action, mLayoutFileItem, "InputStart", 1);
								// 入力文字数をフィールドの長さに設定
								SetFieldValue(action, mLayoutFileItem, "InputLength", fileItem.Length);

								// 内部データを強制的に更新
								string inputValue = GetDefaultInputText();
								SetFieldValue(action, this, "mInputValue", inputValue);

								// A search-barcode warning is only shown and the change stays. Any
								// other failure rolls back the transaction and rethrows, and the
								// outer finally still calls CommitTransaction.
								try
								{
									UpdateSearchBarcode(false);
								}
								catch (WarningException wex)
								{
									DialogResult r = MessageBox.Show(wex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
								catch (Exception)
								{
									RollbackTransaction(action);
									throw;
								}

								SetSize();
							}
							finally
							{
								mWidthResize = false;
								mHeightResize = false;
							}
						}
					}
					finally
					{
						CommitTransaction(action);
					}

					PresetTableDefinition pd = PresetTableDefinition;
					if (pd != null)
					{
						// Preset table warnings run only after the commit, so they see the settled
						// values.
						ShowWarningForDifferenceOfInputLengthCheck(pd);
						ShowWarningForDifferenceOfInputCharCheck(pd);
						var isFixedInputConnstantChar = DataType == DataTypes.Input && TextUseage == TextUseageTypes.Fixed && !string.IsNullOrEmpty(Text); //入力型の固定値
						// 入力型の固定値、または表計算変換の場合は長さの警告を出さない
						if (!isFixedInputConnstantChar && !orgTableConversion)
						{
							ShowWarningForDifferenceOfLength(pd);
						}
					}

					// ウィザード作成ではないバーコードの入力開始位置・入力文字数の警告メッセージ
					if (!Wizard)
					{
						if (IsEnabledInputStart || IsEnabledInputLength)
						{
							// The user is told about the reset when the old range did not already
							// start at 1 and cover the full old length.
							if (orgStart != 1 || orgLength != orgLengthForStartLint)
							{
								DialogResult dr = MessageBox.Show(MessageString.BarcodeInputLengthChanged, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
						}
					}

					// BarWidth変更時のメッセージを出す
					if (orgBarWidth != this.BarWidth)
					{
						ShowBarWidthChangeConfirmMessage();
					}
				}
			}
			get
			{
				LayoutItemBarcode p = null;
				// A Reference field without table conversion reports the type of the barcode it
				// refers to; otherwise the stored type is returned.
				if (DataType == DataTypes.Reference && !TableConversion)
				{
					p = ReferenceField as LayoutItemBarcode;
				}

				if (p == null)
				{
					return ((LayoutFileItemBarcode)mLayoutFileItem).BarcodeType;
				}
				else
				{
					return p.BarcodeType;
				}
			}
		}

		[Browsable(false)]
		[TypeConverter(typeof(BarcodeTypesConverterForGui))]
		public BarcodeTypes BarcodeTypeForGui
		{
			set
			{
				// The GUI property is an alias that differs only in its type converter, so all
				// checks run in BarcodeType.
				BarcodeType = value;
			}
			get
			{
				return BarcodeType;
			}
		}

		[Browsable(false)]
		public bool IsEnabledBarcodeType
		{
			get
			{
				bool result = true;
				// The type is fixed for a field that refers to another barcode and for wizard
				// barcodes.
				result = result && !(ReferenceField is LayoutItemBarcode);
				result = result && !Wizard;
				return result;
			}
		}

		[Browsable(false)]
		public bool IsAvailableInput
		{
			get
			{
				// Input needs an extended command, so this fails when ExtendedCommandNo returns
				// -1.
				return ExtendedCommandNo >= 0;
			}
		}

		[Browsable(false)]
		public int ExtendedCommandNo
		{
			get
			{
				// Returns -1 when there is no input device info or the device has no entry for
				// this code.
				InputDeviceExtendedCommandBarcodeInfo exBarInfo = InputDeviceInfo?.ExtendedCommandInfo.GetBarcode(BarcodeType);
				if (exBarInfo == null)
				{
					return -1;
				}
				else
				{
					return exBarInfo.ExtendedCommandNo;
				}
			}
		}

		[Browsable(false)]
		public bool IsEnabledLineFeedPitch
		{
			get
			{
				// Line feed pitch is only editable on OCR barcodes.
				if (OCR == false)
				{
					return false;
				}

				return true;
			}
		}

		[LocalizedDisplayName("DisplayNameTextLineFeedPitch")]
		[LocalizedCategory("DisplayNameFieldCategoryStyle")]
		[DefaultValue(typeof(decimal), "0")]
		public decimal LineFeedPitch
		{
			set
			{
				// 値を保持
				decimal orgValue = LineFeedPitch;

				if (orgValue != value)
				{
					LayoutUndoTransaction action = StartTransaction();
					try
					{
						// The entered value is in the configured length unit and is converted to
						// dots before the check and the store.
						MeasureTypes mt = LibraryConfiguration.Default.UnitOfLength;

						// 計測単位変換
						int newValue = ConvertMeasureTypeToDot(value, mt);
						// プロパティ名
						PropertyDescriptor pd = TypeDescriptorUtility.GetProperty(this, "LineFeedPitch", false);

						// 入力値チェック
						PropertyInputCheck.CheckInputLineFeedPitch(newValue, this, mt, pd);

						// プロパティ値を設定
						SetFieldValue(action, mLayoutFileItem, "LineFeedPitch", newValue);
						// SetSize runs inside the transaction, so the new size is part of the same
						// change.
						SetSize();
					}
					finally
					{
						CommitTransaction(action);
					}
				}
			}
			get
			{
				// バーコードから改行ピッチ取得
				int pitch = ((LayoutFileItemBarcode)mLayoutFileItem).LineFeedPitch;
				// 計測単位変換
				decimal value = ConvertMeasureTypeFromDot(pitch, LibraryConfiguration.Default.UnitOfLength);

				return value;
			}
		}

		[Browsable(false)]
		public decimal LineFeedPitchPt
		{
			set
			{
				// 値を保持
				decimal orgValue = LineFeedPitchPt;

				if (orgValue != value)
				{
					LayoutUndoTransaction action = StartTransaction();
					try
					{
						// プリンタ特性クラス取得
						PrinterInfo pi = PrinterInfo;
						if (pi == null)
						{
							// Points can only be converted with printer information, so setting
							// this without it throws.
							throw new InvalidOperationException(ErrorMessage.PrinterInfoDoesntExist);
						}

						// ピッチ値計算
						int newValue = pi.BasicInfo.PtToDot((float)value);

						// プロパティ名
						PropertyDescriptor pd = TypeDescriptorUtility.GetProperty(this, "LineFeedPitchPt", false);

						// 入力値チェック
						PropertyInputCheck.CheckInputLineFeedPitchPt(newValue, this, pd);

						// プロパティ値を設定
						SetFieldValue(action, mLayoutFileItem, "LineFeedPitch", newValue);
						SetSize();
					}
					finally
					{
						CommitTransaction(action);
					}
				}
			}
			get
			{
				// プリンタ特性クラス取得
				PrinterInfo pi = PrinterInfo;
				if (pi == null)
				{
					throw new InvalidOperationException(ErrorMessage.PrinterInfoDoesntExist);
				}

				int dot = ((LayoutFileItemBarcode)mLayoutFileItem).LineFeedPitch;
				decimal pt = (decimal)pi.BasicInfo.DotToPt(dot);
				// The point value is rounded to one decimal, with halves away from zero; for
				// example 10.25 becomes 10.3. This can make a read value differ slightly from the
				// dots stored.
				decimal rPt = Math.Round(pt, 1, MidpointRounding.AwayFromZero);
				return rPt;
			}
		}

		[Browsable(false)]
		public int LineFeedPitchDot
		{
			get
			{
				return ((LayoutFileItemBarcode)mLayoutFileItem).LineFeedPitch;
			}
		}

		[Browsable(false)]
		public int LineFeedPitchDotMax
		{
			get
			{
				// The maximum comes from the printer; the minimum is always 0 dots.
				return PrinterInfo.ModificationInfo.LineFeedPitchMax;
			}
		}

		[Browsable(false)]
		public int LineFeedPitchDotMin
		{
			get
			{
				return 0;
			}
		}

		[Browsable(false)]
		public decimal LineFeedPitchPtMax
		{
			get
			{
				// The point limits are the dot limits converted by the printer; these getters use
				// PrinterInfo without a null check.
				return (decimal)PrinterInfo.BasicInfo.DotToPt(LineFeedPitchDotMax);
			}
		}

		[Browsable(false)]
		public decimal LineFeedPitchPtMin
		{
			get
			{
				return (decimal)PrinterInfo.BasicInfo.DotToPt(LineFeedPitchDotMin);
			}
		}

		[Browsable(false)]
		[TypeConverter(typeof(OCRPrinterFontNoConverter))]
		public int OCRPrinterFontNo
		{
			set
			{
				LayoutFileItemBarcode fi = (LayoutFileItemBarcode)mLayoutFileItem;
				int newValue = value;
				int orgValue = fi.OCRPrinterFontNo;

				if (orgValue != newValue)
				{
					LayoutUndoTransaction action = StartTransaction();
					try
					{
						SetFieldValue(action, mLayoutFileItem, "OCRPrinterFontNo", value);
						SetSize();
					}
					finally
					{
						CommitTransaction(action);
					}
				}
			}
			get
			{
				// For the two UCC128 OCR codes the printer's OCR-B font number takes priority when
				// the printer has one; otherwise the stored number is returned.
				switch (BarcodeType)
				{
					case BarcodeTypes.UCC128_OCR_Top:
					case BarcodeTypes.UCC128_OCR_Bottom:
						PrinterFontInfo fi = PrinterInfo?.GetFont(PrinterSpecificFontType.OCR_B);
						if (fi == null)
						{
							return ((LayoutFileItemBarcode)mLayoutFileItem).OCRPrinterFontNo;
						}
						else
						{
							return fi.No;
						}
					default:
						return ((LayoutFileItemBarcode)mLayoutFileItem).OCRPrinterFontNo;
				}
			}
		}

		[LocalizedDisplayName("DisplayNameBarcodeOCRPrinterFontNo")]
		[TypeConverter(typeof(OCRPrinterFontNoForBarcodeGuiConverter))]
		[LocalizedCategory("DisplayNameBarcodeCategoryOCR")]
		public int OCRPrinterFontNoForBarcodeGui
		{
			set
			{
				// GUI alias with its own converter; the change and the resize happen in
				// OCRPrinterFontNo.
				OCRPrinterFontNo = value;
			}
			get
			{
				return OCRPrinterFontNo;
			}
		}

		[Browsable(false)]
		public bool IsEnabledOCRPrinterFontNo
		{
			get
			{
				// The font number is editable for the five JAN/UPC OCR codes listed and for no
				// other code.
				switch (BarcodeType)
				{
					case BarcodeTypes.JAN13_OCR:
					case BarcodeTypes.JAN8_OCR:
					case BarcodeTypes.UPCA_2_OCR:
					case BarcodeTypes.UPCA_OCR:
					case BarcodeTypes.JAN13_Price_OCR:
						return true;
					default:
						return false;
				}
			}
		}

		[LocalizedDisplayName("DisplayNameBarcodeBarWidth")]
		[LocalizedCategory("DisplayNameBarcodeCategoryBarcode")]
		public int BarWidth
		{
			set
			{
				try
				{
					// A warning from the inner setter is shown in a message box and swallowed; the
					// width has already been committed by then.
					BarWidthWithWarningException = value;
				}
				catch (WarningException wex)
				{
					DialogResult r = MessageBox.Show(wex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			get
			{
				return ((LayoutFileItemBarcode)mLayoutFileItem).BarWidth;
			}
		}

		[Browsable(false)]
		public int BarWidthWithWarningException
		{
			set
			{
				LayoutFileItemBarcode fi = (LayoutFileItemBarcode)mLayoutFileItem;
				int orgValue = fi.BarWidth;

				// Validates the width, then checks that a default barcode can still be built with
				// it, then records it and resizes.
				if (orgValue != value)
				{
					LayoutUndoTransaction action = StartTransaction();
					try
					{
						// 入力値チェック
						PropertyDescriptor pd = TypeDescriptorUtility.GetProperty(this, "BarWidth", false);
						PropertyInputCheck.CheckInputBarWidth(value, this, pd);

						// 設定後のバーコードが、エラーにならないかチェックする
						try
						{
							// The width is applied directly only for this check and is restored in
							// the finally block, so a failed check leaves the old width.
							fi.BarWidth = value;
							string s = EditBarcode.GetDefaultValue(this, EditBarcode.BarcodeEditMode.Barcode);
							EditBarcode.IsValidBarcodeString(s, this, EditMode.Design);
						}
						finally
						{
							fi.BarWidth = orgValue;
						}

						SetFieldValue(action, mLayoutFileItem, "BarWidth", value);
						SetSize();
						// BarWidth変更時のメッセージを出す
						if (orgValue != this.BarWidth)
						{
							// The warning is thrown after the value is recorded, and the finally
							// block still commits it.
							ThrowBarWidthChangeWarningException();
						}
					}
					finally
					{
						CommitTransaction(action);
					}
				}
			}
		}

		[Browsable(false)]
		public bool IsEnabledBarWidth
		{
			get
			{
				bool result = true;
				// Bar width is editable only for non-2D codes whose printer range allows more than
				// one value.
				result = result && !Is2DimensionSymbol(BarcodeType);
				result = result && (BarWidthMin < BarWidthMax);
				return result;
			}
		}

		[Browsable(false)]
		public int BarWidthMin
		{
			get
			{
				// Without information for this code the printer's JAN13 entry is used; with
				// neither, the minimum and maximum are both 1.
				PrinterBarcodeInfo bi = BarcodeInfo;
				if (bi == null)
				{
					bi = PrinterInfo?.GetBarcode(BarcodeTypes.JAN13);
				}
				if (bi == null)
				{
					return 1;
				}
				else
				{
					return bi.ZoomMin;
				}
			}
		}

		[Browsable(false)]
		public int BarWidthMax
		{
			get
			{
				PrinterBarcodeInfo bi = BarcodeInfo;
				if (bi == null)
				{
					bi = PrinterInfo?.GetBarcode(BarcodeTypes.JAN13);
				}
				if (bi == null)
				{
					return 1;
				}
				else
				{
					return bi.ZoomMax;
				}
			}
		}

		[LocalizedDisplayName("DisplayNameBarcodeBarHeight")]
		[LocalizedCategory("DisplayNameBarcodeCategoryBarcode")]
		public decimal BarHeight
		{
			set
			{
				// 値を保持
				decimal orgValue = BarHeight;

				if (orgValue != value)
				{
					LayoutUndoTransaction action = StartTransaction();
					try
					{
						// バーの高さを単位変換
						MeasureTypes mt = LibraryConfiguration.Default.UnitOfLength;
						// The entered height is in the configured length unit and is converted to
						// dots.
						int newValue = ConvertMeasureTypeToDot(value, mt);

						// プロパティ名
						PropertyDescriptor pd = TypeDescriptorUtility.GetProperty(this, "BarHeight", false);

						// バーの高さが０より大きい場合でかつ、バーの高さの単位ドット数が０の場合
						if ((value > 0) && (newValue == 0))
						{
							// A positive height too small to reach one dot is raised to 1 dot, so
							// it cannot be stored as zero.
							newValue = 1; // バーの高さの単位ドット数を1に自動的に設定する。
						}

						// 入力値チェック
						PropertyInputCheck.CheckInputBarHeight(
							newValue, this, mt, pd);

						// 値を設定
						SetFieldValue(action, mLayoutFileItem, "BarHeight", newValue);
						SetSize();
					}
					finally
					{
						CommitTransaction(action);
					}
				}
			}
			get
			{
				// バーコードからバーの高さ取得
				int dot = ((LayoutFileItemBarcode)mLayoutFileItem).BarHeight;
				// 計測単位変換
				decimal designValue = ConvertMeasureTypeFromDot(dot, LibraryConfiguration.Default.UnitOfLength);
				return designValue;
			}
		}

		[Browsable(false)]
		public bool IsEnabledBarHeight
		{
			get
			{
				switch (BarcodeType)
				{
					// The RSS codes listed and all 2D symbols have a height that cannot be edited.
					case BarcodeTypes.RSS14:
					case BarcodeTypes.RSS14_Truncated:
					case BarcodeTypes.RSS14_Stacked:
					case BarcodeTypes.RSS14_Stacked_Omnidirectional:
					case BarcodeTypes.RSS_Limited:
					case BarcodeTypes.RSS_UPCA:
					case BarcodeTypes.RSS_UPCE:
					case BarcodeTypes.RSS_EAN13:
					case BarcodeTypes.RSS_EAN8:
						return false;
					default:
						return !Is2DimensionSymbol(BarcodeType);
				}
			}
		}

		[Browsable(false)]
		public int BarHeightDot
		{
			get
			{
				return ((LayoutFileItemBarcode)mLayoutFileItem).BarHeight;
			}
		}

		[Browsable(false)]
		public decimal BarHeightMin
		{
			get
			{
				// The minimum in dots, converted to the configured unit.
				decimal designValue = ConvertMeasureTypeFromDot(BarHeightDotMin, LibraryConfiguration.Default.UnitOfLength);
				return designValue;
			}
		}

		[Browsable(false)]
		public int BarHeightDotMin
		{
			get
			{
				// Example: an extension barcode on a printer whose height includes the extension
				// needs 1 + 20 = 21 dots; in every other case, and without printer info, the
				// minimum is 1.
				int min = 1;
				PrinterInfo pi = PrinterInfo;
				if (pi != null)
				{
					if (IsExtensionBarcode(BarcodeType))
					{
						if (pi.BarcodeBehaviorInfo.HeightType == BarcodeHeightTypes.IncludingExtension)
						{
							min += 20;
						}
					}
				}
				return min;
			}
		}

		[Browsable(false)]
		public decimal BarHeightMax
		{
			get
			{
				// The maximum comes from BarHeightDotMax and is converted to the configured unit
				// like the minimum.
				decimal max = ConvertMeasureTypeFromDot(BarHeightDotMax, LibraryConfiguration.Default.UnitOfLength);
				return max;
			}
		}
		#endregion
	}
}
