/*
 * Builds the data a barcode layout field carries and records the outcome in the inherited Result,
 * ErrorMessage and Text. The two static factories create an instance and run either
 * PerformPreEdit, which builds a placeholder of the right size for a pre-issue check, or
 * PerformEdit, which dispatches on the field's data type to the text, input, joined or reference
 * editor. PerformEdit then optionally applies table conversion to that result and falls back to
 * per-symbology default values when editing fails or yields no data. Every editor writes into the
 * shared mData, and most finish through PostEditBarcodeField, which adds start/stop characters and
 * a generated check digit via AddCheckDigit and the GetCD_ helpers. The remaining static helpers
 * check characters, lengths and drawability and supply default, dump and MAXI postal code values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;

using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.Projects;

namespace DalleTro.Edit
{
	/// <summary>バーコードフィールドのデータ編集処理を提供します。</summary>
	public class EditBarcode : EditField
	{
		/// <summary>印字データ編集の際に使用するバーコードの編集タイプを指示します。</summary>
		public enum BarcodeEditMode {
			/// <summary>バーコードのデータ編集をします。</summary>
			Barcode, 
			/// <summary>フィールドとしてのデータ編集をします。</summary>
			Field }

		/// <summary>
		/// Edited data in the barcode's encoding. Each editor below reads or replaces it, and both
		/// Text and Data are derived from it once editing ends.
		/// </summary>
		private EncodedString mData;
		/// <summary>
		/// When true, Data yields an empty array in every mode except Design; the constructor
		/// starts it at false.
		/// </summary>
		private bool mIsEmptyBarCodeunEnteredPermission;//空データ許可フラグ
		/// <summary>
		/// ASCII bytes of the MAXI postal code, set only when the barcode type is MAXI and null for
		/// every other type.
		/// </summary>
		private byte[] mMAXI_PostCode;

		#region 公開プロパティ

		/// <summary>描画データ　読み取りのみ</summary>
		public byte[] Data
		{
			get
			{
				// Outside Design mode the empty-data flag overrides the edited bytes with an empty
				// array; in Design mode the edited bytes are always returned.
				byte[] result = this.mData.ToBytes();
				if (this.mIsEmptyBarCodeunEnteredPermission == true && this.Mode != LayoutItem.EditMode.Design) {
					return new byte[0];
				}
				return result;
			}
		}

		/// <summary>[MAXI] MAXI コードの郵便番号データ 読み取りのみ</summary>
		public byte[] MAXI_PostCode
		{
			get
			{
				// Null unless the last edit ran for a MAXI barcode, in which case it holds the
				// configured or default postal code as ASCII.
				return this.mMAXI_PostCode;
			}
		}

		#endregion

		#region 構築

		/// <summary>インスタンスを初期化します。
		/// 
		/// </summary>
		/// <param name="barcode">バーコードを指定します</param>
		/// <param name="mode">編集モードを指定します。</param>
		protected EditBarcode(LayoutItemBarcode barcode, LayoutItem.EditMode mode)
			: base(barcode, mode)
		{
			// The buffer takes the barcode's encoding, so every byte count compared with Length,
			// InputLength or InputStart below is measured in that encoding.
			this.mData = new EncodedString(barcode.Encoding);
			this.mMAXI_PostCode = null;
			this.mIsEmptyBarCodeunEnteredPermission = false;
		}

		#endregion

		#region 編集処理

		#region 編集プレビュー

		/// <summary>発行前確認のデータ編集をします。</summary>
		/// <param name="barcode">編集対象のバーコードを指定します。</param>
		/// <param name="mode">編集モードを指定します。</param>
		/// <returns>編集結果</returns>
		public static EditBarcode GetPreEditResult(LayoutItemBarcode barcode, LayoutItem.EditMode mode)
		{
			// The constructor is protected, so this factory and GetEditResult are how a result is
			// obtained. The instance is returned even on failure, with Result and ErrorMessage
			// describing the error, because PerformPreEdit catches every exception.
			EditBarcode result = new EditBarcode(barcode, mode);
			result.PerformPreEdit();
			return result;
		}

		/// <summary>指定したバーコードフィールドのデータ編集およびチェックをします。</summary>
		/// <param name="barcode">編集対象のバーコードフィールドを指定します。</param>
		/// <param name="mode">編集モードを指定します。</param>
		/// <param name="page">編集対象フィールドのページを指定します。</param>
		/// <param name="barcodeEditMode">バーコード編集モードを指定します。</param>
		/// <returns>編集結果</returns>
		public static EditBarcode GetEditResult(LayoutItemBarcode barcode, LayoutItem.EditMode mode, int page, BarcodeEditMode barcodeEditMode)
		{
			// Unlike the pre-edit path, PerformEdit replaces failed or empty data with a default
			// value, so Text still holds a drawable value when Result is Error.
			EditBarcode result = new EditBarcode(barcode, mode);
			result.PerformEdit(page, barcodeEditMode);
			return result;
		}

		/// <summary>発行前確認のデータ編集をします。エラー時はResult、ErrorMessageに値が返ります。</summary>
		protected void PerformPreEdit()
		{
			// Every exception inside this block becomes an Error result carrying the exception's
			// message, so this method itself does not throw.
			try {
				string inputValue;
				LayoutItemBarcode barcode = (LayoutItemBarcode)this.Field;
				System.Text.Encoding encoding = barcode.Encoding;
				PrinterBarcodeInfo barcodeInfo = barcode.BarcodeInfo;
				// Without printer barcode information the field cannot be edited; the throw is
				// turned into an Error by the catch below.
				if (barcodeInfo == null) {
					throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditBarcodeNotSupported);
				}

				PresetTableDefinition presetTable = barcode.PresetTableDefinition;
				// With table conversion or a preset table the final value comes from a table, so
				// only a fixed input text is kept and the data is space-padded to Length.
				if (barcode.TableConversion || presetTable != null) {
					if (barcode.DataType == DataTypes.Input && barcode.TextUseage == TextUseageTypes.Fixed) {
						this.mData.SetValue(barcode.Text);
					} else {
						this.mData.Clear();
					}
					this.mData = EditField.EditFilling(this.mData, FillingTypes.AlignLeftWithSpace, barcode.Length);
				} else {
					switch (barcode.DataType) {
						case DataTypes.Input:
							{
								this.mData.SetValue(barcode.Text);
								// Fixed-length fields are filled to Length with the configured
								// filling before the input value is spliced in at InputStart.
								if (!barcode.VariableLength) {
									this.mData = EditField.EditFilling(this.mData, barcode.Filling, barcode.Length);
								}
								// When a fixed text already fills Length there is nothing left to
								// enter, so the data is blanked to spaces of the same byte count;
								// otherwise an input value is chosen by mode and spliced in.
								if (barcode.TextUseage == TextUseageTypes.Fixed && this.mData.ByteCount >= barcode.Length) {
									string blank = EditField.EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, this.mData.ByteCount, encoding);
									this.mData.SetValue(blank);
								} else {
									switch (this.Mode) {
										case LayoutItem.EditMode.Preview:
										case LayoutItem.EditMode.DumpPreview:
										case LayoutItem.EditMode.TestPrint:
										case LayoutItem.EditMode.DumpPrint:
											// Preview and print modes fill the input value to
											// InputLength with the field's own filling type.
											inputValue = EditField.EditFilling(barcode.InputValue, barcode.Filling, barcode.InputLength, encoding);
											break;
										case LayoutItem.EditMode.ExCommand:
											// For ExCommand, variable-length symbologies and QR2
											// with InputRequired keep the field's filling; all
											// other cases are padded left-aligned with spaces.
											bool isVariableLength = LayoutItemBarcode.IsVariableLength(barcode.BarcodeType);
											if ((isVariableLength || barcode.BarcodeType == BarcodeTypes.QR2) && barcode.InputLengthCheck == InputLengthCheckTypes.InputRequired) {
												inputValue = EditField.EditFilling(barcode.InputValue, barcode.Filling, barcode.InputLength, encoding);
											} else {
												inputValue = EditField.EditFilling(barcode.InputValue, FillingTypes.AlignLeftWithSpace, barcode.InputLength, encoding);
											}
											break;
										default:
											// Other modes pad the raw input value on the left with
											// '0' by the missing byte count: InputValue "12" with
											// InputLength 5 in ASCII becomes "00012". The count is
											// in bytes but added as characters, so it reaches
											// InputLength only when each '0' is one byte.
											inputValue = barcode.InputValue;
											int inputLengthByte = encoding.GetByteCount(inputValue);
											if (inputLengthByte < barcode.InputLength) {
												inputValue = inputValue.PadLeft(inputValue.Length + (barcode.InputLength - inputLengthByte), '0');
											}
											break;
									}
									this.mData = EditBarcodeInputDefault(this.mData, inputValue, barcode);
								}

								// The result rests on the configured Text, not on the edited data:
								// Normal when a fixed text fills Length in bytes, otherwise Input.
								int textLength = encoding.GetByteCount(barcode.Text);
								if (barcode.TextUseage == TextUseageTypes.Fixed && textLength >= barcode.Length) {
									this.Result = EditResultType.Normal;
								} else {
									this.Result = EditResultType.Input;
								}
							}
							break;
						case DataTypes.Text:
						case DataTypes.BinaryData:
							{
								// Text and binary data are loaded only to measure their size after
								// filling; the content is then replaced by spaces of that byte
								// count.
								if (barcode.DataType == DataTypes.BinaryData) {
									this.mData.SetValue(barcode.BinaryData);
								} else {
									this.mData.SetValue(barcode.Text);
								}
								if (!barcode.VariableLength) {
									this.mData = EditField.EditFilling(this.mData, barcode.Filling, barcode.Length);
								}
								string blank = EditField.EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, this.mData.ByteCount, encoding);
								this.mData.SetValue(blank);
								this.Result = EditResultType.Normal;
							}
							break;
						case DataTypes.Joined:
							{
								// Joined data is represented by Length spaces; the joined source
								// fields are not evaluated on this path.
								string blank = EditField.EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, barcode.Length, encoding);
								this.mData.SetValue(blank);
								this.Result = EditResultType.Normal;
							}
							break;
						default:
							// Any other data type yields empty data, which skips post-editing
							// below.
							this.mData.Clear();
							this.Result = EditResultType.Normal;
							break;
					}
				}

				// Post-editing runs only on non-empty data because AddCheckDigit throws on an
				// empty array. Dummy check digits are used, so the placeholder spaces are neither
				// range-checked nor fed to a digit calculation.
				if (this.mData.ByteCount > 0) {
					this.mData = PostEditBarcodeField(this.mData, barcode, BarcodeEditMode.Field, true);
				}
				this.Text = this.mData.ToString();

				if (barcode.BarcodeType == BarcodeTypes.MAXI) {
					this.mMAXI_PostCode = System.Text.Encoding.ASCII.GetBytes(barcode.MAXI_PostCode);
				} else {
					this.mMAXI_PostCode = null;
				}

				// CheckLength runs last, inside the try, once Text and the MAXI postal code are
				// set.
				CheckLength(barcode);
			} catch (Exception exception) {
				this.Result = EditResultType.Error;
				this.ErrorMessage = exception.Message;
			}
		}

		/// <summary>指定したバーコードフィールドのデータ編集およびチェックをします。Result、ErrorMessage、Textに値が返ります。</summary>
		/// <param name="page">編集対象フィールドのページを指定します。</param>
		/// <param name="barcodeEditMode">編集処理における、個々の編集対象を指定します。</param>
		protected void PerformEdit(int page, BarcodeEditMode barcodeEditMode)
		{
			// The cast sits outside the try so both catch blocks can use barcode to build default
			// values.
			LayoutItemBarcode barcode = (LayoutItemBarcode)this.Field;

			try {
				// A missing barcode info or IsAvailableInput false is reported as an Error, and
				// the catch below replaces the data with GetDefaultValue.
				if (barcode.BarcodeInfo == null || !barcode.IsAvailableInput) {
					throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditBarcodeNotSupported);
				}

				// Each data-type editor fills mData and sets Result; any exception from them goes
				// to the catch blocks at the end of this try.
				switch (barcode.DataType) {
					case DataTypes.Text:
					case DataTypes.BinaryData:
						this.EditBarcodeText(barcode, this.Mode, barcodeEditMode);
						break;
					case DataTypes.Input:
						this.EditBarcodeInput(barcode, this.Mode, barcodeEditMode);
						break;
					case DataTypes.Joined:
						this.EditBarcodeJoin(barcode, barcode.LayoutFinder, this.Mode, page, barcodeEditMode);
						break;
					case DataTypes.Reference:
						this.EditBarcodeReference(barcode, barcode.LayoutFinder, this.Mode, page, barcodeEditMode);
						break;
					default:
						throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditDataTypeError);
				}

				// Table conversion must follow the data-type edit because EditBarcodeTable reads
				// the current mData as its lookup key.
				if (barcode.TableConversion == true) {
					try {
						this.EditBarcodeTable(barcode, this.Mode, barcodeEditMode);
					} catch (NoTableInputValueException e) {
						// In dump modes a missing table input value for data with an Input result
						// becomes a DumpInputDefaultValueRequiredException, which the outer catch
						// answers with the dump default value; every other case rethrows and ends
						// as an Error.
						switch (this.Mode) {
							case LayoutItem.EditMode.DumpPreview:
							case LayoutItem.EditMode.DumpPrint:
								if (this.Result == EditResultType.Input) {
									throw new DumpInputDefaultValueRequiredException(e.Message, e);
								} else {
									throw;
								}
							default:
								throw;
						}
					} catch (TableDataNotFoundException e) {
						// Same mapping as above for a table lookup that found no matching data.
						switch (this.Mode) {
							case LayoutItem.EditMode.DumpPreview:
							case LayoutItem.EditMode.DumpPrint:
								if (this.Result == EditResultType.Input) {
									throw new DumpInputDefaultValueRequiredException(e.Message, e);
								} else {
									throw;
								}
							default:
								throw;
						}
					}
				}

				if (barcode.BarcodeType == BarcodeTypes.MAXI) {
					this.mMAXI_PostCode = System.Text.Encoding.ASCII.GetBytes(barcode.MAXI_PostCode);
				} else {
					this.mMAXI_PostCode = null;
				}

				// Only Barcode edits in design, preview and print modes check characters,
				// symbology length rules and drawability here; Field edits and other modes skip
				// it.
				switch (this.Mode) {
					case LayoutItem.EditMode.Design:
					case LayoutItem.EditMode.Preview:
					case LayoutItem.EditMode.DumpPreview:
					case LayoutItem.EditMode.TestPrint:
					case LayoutItem.EditMode.DumpPrint:
						switch (barcodeEditMode) {
							case BarcodeEditMode.Barcode:
								IsValidBarcodeString(this.mData, barcode, this.Mode);
								break;
							default:
								break;
						}
						break;
					default:
						break;
				}
			} catch (DumpInputDefaultValueRequiredException) {
				// The dump default is post-edited like real data, so start/stop characters and a
				// computed check digit are added; Result then records that a substitute value was
				// used.
				string dumpValue = GetDumpDefaultInputValue(barcode);
				this.mData.SetValue(dumpValue);
				this.mData = PostEditBarcodeField(this.mData, barcode, barcodeEditMode, false);
				this.Result = EditResultType.DumpDefaultInputValue;
			} catch (Exception exception) {
				// On any other failure the data becomes the symbology's zero-filled default, and
				// for MAXI the postal code its default, so Text and later checks still see a
				// drawable value while Result stays Error.
				string defaultValue = GetDefaultValue(barcode, barcodeEditMode);
				this.mData.SetValue(defaultValue);
				if (barcode.BarcodeType == BarcodeTypes.MAXI) {
					this.mMAXI_PostCode = System.Text.Encoding.ASCII.GetBytes(GetDefaultMAXIPostCode(barcode));
				}
				this.Result = EditResultType.Error;
				this.ErrorMessage = exception.Message;
			}

			// CODE39 はスタートストップ文字以外に '*' を使用できない
			if (this.Result != EditResultType.Error && this.mData != null && barcode.BarcodeType == BarcodeTypes.CODE39) {
				string checkText = this.mData.ToString();
				// Outside ExCommand, with start/stop characters on, the configured start and stop
				// lengths are cut from the ends before searching, since ExCommand edits skip
				// PostEditBarcodeField and add none. With start and stop "*", "*AB*C*" leaves
				// "AB*C" and fails; data no longer than a start or stop part becomes empty.
				if (this.Mode != LayoutItem.EditMode.ExCommand && barcode.StartStopChar) {
					int startLength = barcode.StartChar.Length;
					int stopLength = barcode.StopChar.Length;
					if (startLength > 0) {
						if (checkText.Length > startLength) {
							checkText = checkText.Substring(startLength, checkText.Length - startLength);
						} else {
							checkText = string.Empty;
						}
					}
					if (stopLength > 0) {
						if (checkText.Length > stopLength) {
							checkText = checkText.Substring(0, checkText.Length - stopLength);
						} else {
							checkText = string.Empty;
						}
					}
				}
				if (checkText.IndexOf('*') >= 0) {
					this.ErrorMessage = DalleTro.Language.ErrorMessage.EditBarcodeCharOutOfRangeError;
					this.Result = EditResultType.Error;
				}
			}

			if (this.Result != EditResultType.Error) {
				// Empty data that is not already an error becomes NoData.
				if (this.mData.ByteCount <= 0) {
					this.Result = EditResultType.NoData;
				}
				if (this.Result == EditResultType.NoData) {
					string defaultValue = GetDefaultValue(barcode, barcodeEditMode);
					// Design mode quietly shows the default value and keeps NoData; preview and
					// print modes show it too but report an Error. Other modes leave the data
					// empty with NoData.
					switch (this.Mode) {
						case LayoutItem.EditMode.Design:
							this.mData.SetValue(defaultValue);
							if (barcode.BarcodeType == BarcodeTypes.MAXI) {
								this.mMAXI_PostCode = System.Text.Encoding.ASCII.GetBytes(GetDefaultMAXIPostCode(barcode));
							}
							break;
						case LayoutItem.EditMode.Preview:
						case LayoutItem.EditMode.DumpPreview:
						case LayoutItem.EditMode.TestPrint:
						case LayoutItem.EditMode.DumpPrint:
							this.mData.SetValue(defaultValue);
							if (barcode.BarcodeType == BarcodeTypes.MAXI) {
								this.mMAXI_PostCode = System.Text.Encoding.ASCII.GetBytes(GetDefaultMAXIPostCode(barcode));
							}
							this.ErrorMessage = DalleTro.Language.ErrorMessage.EditBarcodeNoDataError;
							this.Result = EditResultType.Error;
							break;
					}
				}
			}

			// Text is taken from the final data before the checks run; CheckBarcode only adds an
			// error when Result is not already Error, so an earlier message is kept.
			this.Text = this.mData.ToString();
			CheckFieldName(barcode);
			CheckLength(barcode);
			this.CheckBarcode(barcode, this.Mode, barcodeEditMode);
			CheckDataSet(barcode);
			CheckSearchBarcode(barcode, this.Mode);
		}

		/// <summary>データタイプがテキスト、バイナリデータのバーコードフィールドのデータ編集をします。</summary>
		/// <param name="barcode">編集対象のバーコード</param>
		/// <param name="mode">編集モードを指定します。</param>
		/// <param name="barcodeEditMode">編集処理における、個々の編集対象を指定します。</param>
		private void EditBarcodeText(LayoutItemBarcode barcode, LayoutItem.EditMode mode, BarcodeEditMode barcodeEditMode)
		{
			// The CheckEnabled call matching the data type runs first; an exception from it
			// reaches PerformEdit's catch.
			switch (barcode.DataType) {
				case DataTypes.Text:
					barcode.CheckEnabledDataTypeText();
					break;
				case DataTypes.BinaryData:
					barcode.CheckEnabledDataTypeBinaryData();
					break;
			}

			System.Text.Encoding encoding = barcode.Encoding;

			// In Command mode the text is discarded and only the size is kept: an empty buffer
			// padded to Length is post-edited with a dummy check digit and then replaced by spaces
			// of the resulting byte count. With one-character start and stop and a check digit
			// type that adds one byte, Length 12 gives 15 spaces.
			if (mode == LayoutItem.EditMode.Command && barcode.FieldType == FieldTypes.Barcode) {
				// ITEM出力コマンドの場合は全て入力扱い
				EncodedString temp = new EncodedString(encoding);
				temp = EditField.EditFilling(temp, FillingTypes.AlignLeftWithSpace, barcode.Length);
				temp = PostEditBarcodeField(temp, barcode, barcodeEditMode, true);
				string resultString = EditField.EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, temp.ByteCount, encoding);
				this.mData.SetValue(resultString);
				return;
			}

			// The unfilled original is kept in text because the Design-mode check digit
			// verification below works on it rather than on the filled data.
			EncodedString text = new EncodedString(encoding);
			if (barcode.DataType == DataTypes.Text) {
				text.SetValue(barcode.Text);
			} else if (barcode.DataType == DataTypes.BinaryData) {
				text.SetValue(barcode.BinaryData);
			} else {
				text.Clear();
			}

			this.mData.SetValue(text);
			this.Result = EditResultType.Normal;

			// With table conversion, filling, length checks and post-editing are left to
			// EditBarcodeTable, which runs afterwards in PerformEdit.
			if (!barcode.TableConversion) {
				if (!barcode.VariableLength) {
					this.mData = this.mData = EditField.EditFilling(this.mData, barcode.Filling, barcode.Length);
				}

				ProjectItemFinder projectScopeFinder = barcode.ProjectFinder;
				int fixedLength = barcode.FixedInputLength;
				// A positive FixedInputLength requires the filled data to have exactly that many
				// bytes; otherwise editing stops with the formatted length error.
				if (fixedLength > 0) {
					if (this.mData.ByteCount != fixedLength) {
						string message;
						if (barcode.Filling == FillingTypes.AlignLeftWithSpace) {
							message = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.EditBarcodeTextFixedLengthError, fixedLength);
							throw new InvalidOperationException(message);
						}
						message = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.EditBarcodeTextFixedLengthError, fixedLength);
						throw new InvalidOperationException(message);
					}
				}

				// Check digit verification runs only in Design mode. CheckInput passes true and
				// Generation false as the fourth argument; any other behavior skips verification.
				if (mode == LayoutItem.EditMode.Design) {
					try {
						byte[] data = text.ToBytes();
						switch (barcode.CheckDigitBehavior) {
							case CheckDigitBehaviorTypes.CheckInput:
								PropertyInputCheck.CheckInputBarcodeCheckDigit(data, barcode, string.Empty, true, false);
								break;
							case CheckDigitBehaviorTypes.Generation:
								PropertyInputCheck.CheckInputBarcodeCheckDigit(data, barcode, string.Empty, false, false);
								break;
							default:
								break;
						}
					} catch (CheckDigitCharOutOfRangeException e) {
						// An out-of-range character is rethrown with a check-digit specific
						// message.
						throw new CheckDigitCharOutOfRangeException(DalleTro.Language.ErrorMessage.EditBarcodeCharOutOfRangeCheckDigitError, e);
					} catch {
						// Any other verification failure only marks the result as an Error;
						// editing continues to post-editing.
						this.Result = EditResultType.Error;
						this.ErrorMessage = DalleTro.Language.ErrorMessage.EditBarcodeCheckDigitCheckError;
					}
				}

				// ExCommand data is left without start/stop characters and without a generated
				// check digit.
				if (mode != LayoutItem.EditMode.ExCommand) {
					this.mData = PostEditBarcodeField(this.mData, barcode, barcodeEditMode, false);
				}
			}

		}

		/// <summary>データタイプが入力のバーコードフィールドのデータ編集をします。</summary>
		/// <param name="barcode">編集対象のバーコード</param>
		/// <param name="mode">編集モードを指定します。</param>
		/// <param name="barcodeEditMode">編集処理における、個々の編集対象を指定します。</param>
		private void EditBarcodeInput(LayoutItemBarcode barcode, LayoutItem.EditMode mode, BarcodeEditMode barcodeEditMode)
		{
			barcode.CheckEnabledDataTypeInput();

			System.Text.Encoding encoding = barcode.Encoding;
			// Same size-only placeholder as in EditBarcodeText; Result is set by the switch at the
			// end of this method.
			if (mode == LayoutItem.EditMode.Command) {
				// ITEM出力コマンドの場合は全て入力扱い
				EncodedString temp = new EncodedString(encoding);
				temp = EditField.EditFilling(temp, FillingTypes.AlignLeftWithSpace, barcode.Length);
				temp = PostEditBarcodeField(temp, barcode, barcodeEditMode, true);
				string resultString = EditField.EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, temp.ByteCount, encoding);
				this.mData.SetValue(resultString);
			} else {
				// Dump modes need a valid dump default; the exception makes PerformEdit substitute
				// GetDumpDefaultInputValue.
				if (mode == LayoutItem.EditMode.DumpPreview || mode == LayoutItem.EditMode.DumpPrint) {
					// ダンプの場合は入力値が有効かを確認する
					if (!barcode.IsValidDumpInputDefaultValue) {
						throw new DumpInputDefaultValueRequiredException();
					}
				}

				// With table conversion the raw key is stored without filling: preview and test
				// print use the operator's InputValue, other modes the configured Text;
				// EditBarcodeTable converts it afterwards.
				if (barcode.TableConversion) {
					switch (mode) {
						case LayoutItem.EditMode.Preview:
						case LayoutItem.EditMode.TestPrint:
							this.mData.SetValue(barcode.InputValue);
							break;
						default:
							this.mData.SetValue(barcode.Text);
							break;
					}
				} else {
					this.mData.SetValue(barcode.Text);
					if (!barcode.VariableLength) {
						this.mData = EditField.EditFilling(this.mData, barcode.Filling, barcode.Length);
					}

					// The input value is spliced in unless a fixed text already fills Length.
					if (barcode.TextUseage != TextUseageTypes.Fixed || this.mData.ByteCount < barcode.Length) {
						// 全て半角文字と想定して作成
						string temp;
						switch (mode) {
							case LayoutItem.EditMode.Preview:
							case LayoutItem.EditMode.DumpPreview:
							case LayoutItem.EditMode.TestPrint:
							case LayoutItem.EditMode.DumpPrint:
								// Preview and print modes fill the input value to InputLength with
								// the field's filling.
								temp = EditField.EditFilling(barcode.InputValue, barcode.Filling, barcode.InputLength, encoding);
								break;
							default:
								// Other modes start from the raw input value; 2D symbologies, and
								// variable-length ones with InputRequired, are filled to
								// InputLength first. If still short and input is not required, '0'
								// is appended on the right for the missing bytes: "12" with
								// InputLength 5 in ASCII becomes "12000".
								temp = barcode.InputValue;
								bool is2Dimension = LayoutItemBarcode.Is2DimensionSymbol(barcode.BarcodeType);
								bool isVariableLength = LayoutItemBarcode.IsVariableLength(barcode.BarcodeType);
								if (is2Dimension || (isVariableLength && barcode.InputLengthCheck == InputLengthCheckTypes.InputRequired)) {
									temp = EditField.EditFilling(temp, barcode.Filling, barcode.InputLength, encoding);
								}
								int inputLengthByte = encoding.GetByteCount(temp);
								if (inputLengthByte < barcode.InputLength && barcode.InputLengthCheck != InputLengthCheckTypes.InputRequired) {
									temp = temp.PadRight(temp.Length + (barcode.InputLength - inputLengthByte), '0');
								}
								break;
						}

						// EditBarcodeInputDefault replaces InputLength bytes starting at
						// InputStart and throws when those positions fall outside the field.
						this.mData = EditBarcodeInputDefault(this.mData, temp, barcode);

					}

					ProjectItemFinder projectScopeFinder = barcode.ProjectFinder;

					if (mode != LayoutItem.EditMode.ExCommand) {
						this.mData = PostEditBarcodeField(this.mData, barcode, barcodeEditMode, false);
					}


					// The Text property's parameter name is passed to the character check and used
					// in the line-feed error message.
					PropertyDescriptor propertyTest = TypeDescriptorUtility.GetProperty(barcode, "Text", false);
					String parameterName = PropertyInputCheck.GetParameterName(propertyTest);
					// A fixed text must pass the field's input character check type. A non-fixed
					// text may contain a line feed only when the input device reports line-feed
					// input support; a missing device counts as no support.
					switch (barcode.TextUseage) {
						case TextUseageTypes.Fixed:
							PropertyInputCheck.CheckInputCharacterCheckType(barcode.Text, barcode.InputCharCheckType, null, parameterName);
							break;
						default:
							InputDeviceInfo inputDeviceInfo = barcode.InputDeviceInfo;
							bool isAvailableLineFeedInput = inputDeviceInfo != null && inputDeviceInfo.FunctionInfo.IsAvailableLineFeedInput;
							if (!isAvailableLineFeedInput) {
								if (barcode.Text.Contains("\n")) {
									string trimResult = parameterName.TrimStart(' ');
									string invalidMessage = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.InputNoReturnCodeError, trimResult);
									throw new InvalidOperationException(invalidMessage);
								}
							}
							break;
					}
				}
			}

			// The result follows the same rule as in the pre-edit, in every mode: Normal when a
			// fixed Text fills Length in bytes, Input otherwise.
			int textLength = encoding.GetByteCount(barcode.Text);

			switch (mode) {
				case LayoutItem.EditMode.Preview:
				case LayoutItem.EditMode.DumpPreview:
				case LayoutItem.EditMode.TestPrint:
				case LayoutItem.EditMode.DumpPrint:
					if (barcode.TextUseage == TextUseageTypes.Fixed && textLength >= barcode.Length) {
						this.Result = EditResultType.Normal;
					} else {
						this.Result = EditResultType.Input;
					}
					break;
				default:
					if (barcode.TextUseage == TextUseageTypes.Fixed && textLength >= barcode.Length) {
						this.Result = EditResultType.Normal;
					} else {
						this.Result = EditResultType.Input;
					}
					break;
			}


		}

		/// <summary>データタイプが結合のバーコードフィールドのデータ編集をします。</summary>
		/// <param name="barcode">編集対象のバーコード</param>
		/// <param name="finder">ファインダを指定します。</param>
		/// <param name="mode">編集モードを指定します。</param>
		/// <param name="page">編集対象フィールドのページを指定</param>
		/// <param name="barcodeEditMode">編集処理における、個々の編集対象を指定します。</param>
		private void EditBarcodeJoin(LayoutItemBarcode barcode, DalleTro.Finder.LayoutItemFinder finder, LayoutItem.EditMode mode, int page, BarcodeEditMode barcodeEditMode)
		{
			barcode.CheckEnabledDataTypeJoined();

			// isEnabled records whether any join slot is switched on; isFormatJoin and
			// isNumberingJoin are only set for ITF and CODE128C, whose data must have an even byte
			// count.
			bool isEnabled = false;
			bool isFormatJoin = false;
			bool isNumberingJoin = false;
			int length = barcode.Join.Length;
			bool[] joinEnabled = barcode.JoinEnabled;
			int i;
			for (i = 0; i < length; i++) {
				if (joinEnabled[i] == true) {
					isEnabled = true;
					break;
				}
			}
			switch (barcode.BarcodeType) {
				case BarcodeTypes.Interleaved2of5:
				case BarcodeTypes.CODE128C:
				case BarcodeTypes.CODE128HighResolutionC:
					// A right-aligned zero-filled slot fed by an Input field sets both flags and
					// ends the scan; one fed by a Text field with DataSet sets only isFormatJoin.
					for (i = 0; i < length; i++) {
						if (joinEnabled[i] == true) {
							if (barcode.Join[i].Filling == FillingTypes.AlignRightWithZero && barcode.JoinField[i].DataType == DataTypes.Input) {
								isFormatJoin = true;
								isNumberingJoin = true;
								break;
							} else if (barcode.Join[i].Filling == FillingTypes.AlignRightWithZero && barcode.JoinField[i].DataType == DataTypes.Text && barcode.JoinField[i].DataSet == true) {
								isFormatJoin = true;
							}
						}
					}
					break;
				default:
					break;
			}


			// No enabled slot at all stops the edit with the reference-not-set message.
			if (isEnabled == false) {
				throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditReferenceFieldNotSetError);
			}

			EditField.CheckJoinItem(barcode);

			System.Text.Encoding encoding = barcode.Encoding;
			switch (mode) {
				case LayoutItem.EditMode.ExCommand:
				case LayoutItem.EditMode.Command:
					// Command modes do not build joined data. The field is edited once in Design
					// mode and its error stops this edit, except the odd-length ITF and CODE128C
					// errors when a zero-filled slot is present; the OCR variant is checked the
					// same way without exceptions.
					EditField backEdit = barcode.GetEditBarcode(LayoutItem.EditMode.Design);
					if (backEdit.Result == EditResultType.Error) {
						bool ignore = false;
						if (isFormatJoin) {
							if (String.Equals(DalleTro.Language.ErrorMessage.EditBarcodeCODE128CLengthIncludingCheckDigitError, backEdit.ErrorMessage, StringComparison.Ordinal)) {
								ignore = true;
							} else if (String.Equals(DalleTro.Language.ErrorMessage.EditBarcodeCODE128CLengthError, backEdit.ErrorMessage, StringComparison.Ordinal)) {
								ignore = true;
							} else if (String.Equals(DalleTro.Language.ErrorMessage.EditBarcodeITFLengthIncludingCheckDigitError, backEdit.ErrorMessage, StringComparison.Ordinal)) {
								ignore = true;
							} else if (String.Equals(DalleTro.Language.ErrorMessage.EditBarcodeITFLengthError, backEdit.ErrorMessage, StringComparison.Ordinal)) {
								ignore = true;
							}
						}
						if (ignore) {
							if (isNumberingJoin) {
								this.Result = EditResultType.Input;
							} else {
								this.Result = EditResultType.Normal;
							}
						} else {

							throw new InvalidOperationException(backEdit.ErrorMessage);
						}
					}

					if (barcode.OCR) {
						EditField backEditOCR = barcode.GetEditBarcodeOCR(LayoutItem.EditMode.Design);
						if (backEditOCR.Result == EditResultType.Error) {
							throw new InvalidOperationException(backEditOCR.ErrorMessage);
						}
					}

					InputDeviceInfo inputDeviceInfo = barcode.InputDeviceInfo;
					// Sequence info is collected only when the input device supports advanced
					// sequence numbers; a missing device counts as no support.
					bool isAdvancedSequenceNumber = inputDeviceInfo != null && inputDeviceInfo.ExtendedCommandInfo.IsAdvancedSequenceNumber;
					if (isAdvancedSequenceNumber) {
						this.SequenceInfo = EditField.EditJoinSequence(barcode, finder.AllFields);
					} else {
						this.SequenceInfo = null;
					}

					// As with other data types in command mode, only the post-edited size survives
					// as spaces, and Result ends as Normal.
					EncodedString temp = new EncodedString(encoding);
					temp = EditField.EditFilling(temp, FillingTypes.AlignLeftWithSpace, barcode.Length);
					temp = PostEditBarcodeField(temp, barcode, barcodeEditMode, true);
					string resultString = EditField.EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, temp.ByteCount, encoding);
					this.mData.SetValue(resultString);
					this.Result = EditResultType.Normal;
					return;
			}

			//---フィールド型の編集---
			bool checkDigitDummy = false;
			// Without table conversion, a positive FixedInputLength must equal the total copy
			// length of the joined fields.
			if (barcode.TableConversion == false) {
				int fixedLength = barcode.FixedInputLength;
				if (fixedLength > 0 && fixedLength != barcode.JoinFieldCopyLengthTotal) {
					string message = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.EditBarcodeJoinLengthError, fixedLength);
					throw new InvalidOperationException(message);
				}

			}

			// EditJoin assembles the data from the joined fields for this page and reports through
			// checkDigitDummy; when that flag is true the result is Input, otherwise Normal.
			this.mData = EditField.EditJoin(barcode, finder, mode, page, (IList<EditExCharInfo>)null, out checkDigitDummy);

			if (checkDigitDummy) {
				this.Result = EditResultType.Input;
			} else {
				this.Result = EditResultType.Normal;
			}

			if (barcode.TableConversion == false) {
				try {
					byte[] data = this.mData.ToBytes();
					// For NoAction and CheckInput, date/time and sequence parts must not cover the
					// check digit position. CheckInput and Generation also verify the digit, but
					// only in Design mode while Result is Normal.
					switch (barcode.CheckDigitBehavior) {
						case CheckDigitBehaviorTypes.NoAction:
							IList<LayoutItemField> layout = finder.AllFields;
							IList<EditDateTimeInfo> dateTimeInfos = EditField.EditJoinDateTime(barcode, layout);
							EditSequenceInfo sequenceInfo = EditField.EditJoinSequence(barcode, layout);
							CheckReferenceFieldTypeForCheckDigit(data, barcode, dateTimeInfos, sequenceInfo);
							break;
						case CheckDigitBehaviorTypes.CheckInput:
							layout = finder.AllFields;
							dateTimeInfos = EditField.EditJoinDateTime(barcode, layout);
							sequenceInfo = EditField.EditJoinSequence(barcode, layout);
							CheckReferenceFieldTypeForCheckDigit(data, barcode, dateTimeInfos, sequenceInfo);
							if (mode == LayoutItem.EditMode.Design && this.Result == EditResultType.Normal) {
								PropertyInputCheck.CheckInputBarcodeCheckDigit(data, barcode, string.Empty, true, false);
							}
							break;
						case CheckDigitBehaviorTypes.Generation:
							if (mode == LayoutItem.EditMode.Design && this.Result == EditResultType.Normal) {
								PropertyInputCheck.CheckInputBarcodeCheckDigit(data, barcode, string.Empty, false, false);
							}
							break;
					}


				} catch (CheckDigitCharOutOfRangeException e) {
					// Out-of-range characters are rethrown with the check-digit message, and a bad
					// reference position is rethrown unchanged.
					throw new CheckDigitCharOutOfRangeException(DalleTro.Language.ErrorMessage.EditBarcodeCharOutOfRangeCheckDigitError, e);
				} catch (InvalidCheckDigitReferenceException) {
					throw;
				} catch {
					// Any other failure only sets an Error; editing goes on to post-editing.
					this.Result = EditResultType.Error;
					this.ErrorMessage = DalleTro.Language.ErrorMessage.EditBarcodeCheckDigitCheckError;
				}

				if (mode != LayoutItem.EditMode.ExCommand) {
					// In Design mode, empty data with an Input result skips post-editing, since
					// AddCheckDigit throws on an empty array when a digit is generated.
					if (mode != LayoutItem.EditMode.Design || this.mData.ByteCount > 0 || this.Result != EditResultType.Input) {
						this.mData = PostEditBarcodeField(this.mData, barcode, barcodeEditMode, false);
					}
				}
			}


		}

		/// <summary>データタイプが参照のバーコードフィールドのデータ編集をします。</summary>
		/// <param name="barcode">編集対象のバーコード</param>
		/// <param name="finder">ファインダを指定します。</param>
		/// <param name="mode">編集モードを指定します。</param>
		/// <param name="page">編集対象フィールドのページを指定</param>
		/// <param name="barcodeEditMode">編集処理における、個々の編集対象を指定します。</param>
		private void EditBarcodeReference(LayoutItemBarcode barcode, LayoutItemFinder finder, LayoutItem.EditMode mode, int page, BarcodeEditMode barcodeEditMode)
		{
			barcode.CheckEnabledDataTypeReference();

			EditField referenceField;
			EditField backEdit;

			EditField.CheckReferenceField(barcode);

			// In command modes the barcode is first edited in Design mode, and the OCR variant too
			// when OCR is on; an Error in either stops this edit with that message. Editing then
			// continues with the referenced field.
			switch (mode) {
				case LayoutItem.EditMode.ExCommand:
				case LayoutItem.EditMode.Command:

					backEdit = barcode.GetEditBarcode(LayoutItem.EditMode.Design);
					if (backEdit.Result == EditResultType.Error) {
						throw new InvalidOperationException(backEdit.ErrorMessage);
					}

					if (barcode.OCR) {
						EditField backEditOCR = barcode.GetEditBarcodeOCR(LayoutItem.EditMode.Design);
						if (backEditOCR.Result == EditResultType.Error) {
							throw new InvalidOperationException(backEditOCR.ErrorMessage);
						}
					}

					break;
			}


			//----参照フィールドの編集を行う。----
			LayoutItemField field = barcode.ReferenceField;
			// A barcode whose data type is Reference needs a referenced field; none set stops the
			// edit.
			if (field == null) {
				throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditReferenceFieldNotSetError);
			}

			// With table conversion any field may be referenced and text fields use their
			// reference edit. Without it only barcode fields are accepted, edited as barcode or as
			// field to match barcodeEditMode; other types raise the reference type error with the
			// trimmed field name.
			if (barcode.TableConversion) {
				if (field is LayoutItemText) {
					referenceField = ((LayoutItemText)field).GetEditFieldReference(mode, page);
				} else {
					referenceField = field.GetEditField(mode, page);
				}
			} else {
				if (field is LayoutItemBarcode || barcode.TableConversion) {
					switch (barcodeEditMode) {
						case BarcodeEditMode.Barcode:
							referenceField = ((LayoutItemBarcode)field).GetEditBarcode(mode, page);
							break;
						case BarcodeEditMode.Field:
						default:
							referenceField = ((LayoutItemBarcode)field).GetEditField(mode, page);
							break;
					}
				} else {
					string referenceLabel = barcode.ReferenceFieldName.TrimStart(' ');
					string message = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.EditReferenceFieldTypeError, referenceLabel);
					throw new InvalidOperationException(message);
				}
			}

			// A referenced field that fell back to its dump default passes that state on as an
			// exception, so PerformEdit substitutes this barcode's own dump default.
			if (referenceField.Result == EditResultType.DumpDefaultInputValue) {
				throw new DumpInputDefaultValueRequiredException();
			}

			// An EditBarcode source hands over its encoded buffer directly; any other source hands
			// over its Text string.
			if (referenceField is EditBarcode) {
				this.mData.SetValue(((EditBarcode)referenceField).mData);
			} else {
				this.mData.SetValue(referenceField.Text);
			}
			this.SequenceInfo = referenceField.SequenceInfo;
			// Result and sequence info follow the referenced edit; a referenced Error is wrapped
			// with the reference name and the referenced message.
			this.Result = referenceField.Result;
			if (this.Result == EditResultType.Error) {
				string referenceLabel = barcode.ReferenceFieldName.TrimStart(' ');
				string message = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.EditReferenceFieldDataError, referenceLabel, referenceField.ErrorMessage);
				throw new InvalidOperationException(message);
			}


			// In Design mode, data with an Input result that fails the character range check is
			// swapped for the default value instead of raising an error; only Barcode edits are
			// checked.
			if (barcode.TableConversion == false && this.Result == EditResultType.Input && mode == LayoutItem.EditMode.Design) {
				try {
					if (barcodeEditMode == BarcodeEditMode.Barcode) {
						IsInBarcodeCharRange(this.mData, barcode);
					}
				} catch {
					string defaultValue = GetDefaultValue(barcode, barcodeEditMode);
					this.mData.SetValue(defaultValue);
					if (barcode.BarcodeType == BarcodeTypes.MAXI) {
						this.mMAXI_PostCode = System.Text.Encoding.ASCII.GetBytes(GetDefaultMAXIPostCode(barcode));
					}
				}
			}


		}


		/// <summary>テーブル変換をするバーコードフィールドのデータ編集をします。</summary>
		/// <param name="barcode">編集対象のバーコード</param>
		/// <param name="mode">編集モードを指定します。</param>
		/// <param name="barcodeEditMode">編集処理における、個々の編集対象を指定します。</param>
		/// <remarks>
		/// テーブルが見つからない場合、利用できない場合は、InvalidOperationExceptionが発生します。
		/// </remarks>
		private void EditBarcodeTable(LayoutItemBarcode barcode, LayoutItem.EditMode mode, BarcodeEditMode barcodeEditMode)
		{
			System.Text.Encoding encoding = barcode.Encoding;
			// Command mode keeps only the post-edited size as spaces and always reports Input.
			if (mode == LayoutItem.EditMode.Command) {
				// ITEM出力コマンドの場合は全て入力扱い
				EncodedString temp = new EncodedString(encoding);
				temp = EditField.EditFilling(temp, FillingTypes.AlignLeftWithSpace, barcode.Length);
				temp = PostEditBarcodeField(temp, barcode, barcodeEditMode, true);
				string resultString = EditField.EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, temp.ByteCount, encoding);
				this.mData.SetValue(resultString);
				this.Result = EditResultType.Input;
				return;
			}

			int tableNo = barcode.TableNo;

			//テーブルの有効性チェックを行う。
			ProjectTable projectTable = barcode.ProjectFinder?.GetProjectTable(tableNo);
			Table table = projectTable?.GetTable();
			if (table == null) {
				throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditNoTableError);
			}
			InputDeviceInfo inputDeviceInfo = barcode.InputDeviceInfo;
			// A device that disables this table number stops the edit; with no device the table is
			// accepted.
			if (inputDeviceInfo != null) {
				bool enabled = inputDeviceInfo.TableInfo.IsEnabled(tableNo);
				if (enabled == false) {
					string projectTableString = projectTable.ToString();
					string message = string.Format(DalleTro.Language.ErrorMessage.EditTableUnavailable, projectTableString);
					throw new InvalidOperationException(message);
				}
			}

			// Length must be at least the maximum length of the table's column, or the edit fails.
			int maxLength = table.GetMaxLength(projectTable.ColumnIndex);
			if (barcode.Length < maxLength) {
				throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditTableLengthError);
			}



			//テーブルの編集
			if (mode != LayoutItem.EditMode.ExCommand) {
				string srcString;
				if (this.mData == null) {
					srcString = null;
				} else {
					srcString = this.mData.ToString();
				}
				try {
					bool isJoinOrReference;
					switch (barcode.DataType) {
						case DataTypes.Joined:
						case DataTypes.Reference:
							isJoinOrReference = true;
							break;
						default:
							isJoinOrReference = false;
							break;
					}
					bool isNotFound;
					ProjectItemFinder projectScopeFinder = barcode.ProjectFinder;
					string temp = EditField.EditTable(tableNo, srcString, projectScopeFinder, isJoinOrReference, out isNotFound);
					// A missing entry throws in dump modes; the catch below rethrows it to
					// PerformEdit because the mode is not Design. Other modes show the default
					// value and mark the result Input.
					if (isNotFound) {
						switch (mode) {
							case LayoutItem.EditMode.DumpPreview:
							case LayoutItem.EditMode.DumpPrint:
								throw new TableDataNotFoundException();
							default:
								{
									string resultString = GetDefaultValue(barcode, barcodeEditMode);
									this.mData.SetValue(resultString);
									this.Result = EditResultType.Input;
								}
								break;
						}
					} else {
						// Fixed-length one-dimensional barcodes require the converted value to be
						// exactly Length bytes; 2D symbologies and variable-length fields skip
						// this.
						if (!barcode.VariableLength) {
							if (LayoutItemBarcode.Is2DimensionSymbol(barcode.BarcodeType) == false) {
								int tableLength = encoding.GetByteCount(temp);
								if (tableLength != barcode.Length) {
									throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditTableDataLengthError);
								}
							}
						}
						this.mData.SetValue(temp);
						// The converted value is then filled to Length and post-edited like
						// directly entered data.
						this.mData = EditField.EditFilling(this.mData, barcode.Filling, barcode.Length);
						this.mData = PostEditBarcodeField(this.mData, barcode, barcodeEditMode, false);
					}
				} catch (NoTableInputValueException) {
					// Design-mode data with an Input result falls back to the default value; every
					// other case rethrows to PerformEdit.
					if (mode == LayoutItem.EditMode.Design && this.Result == EditResultType.Input) {
						string defaultValue = GetDefaultValue(barcode, barcodeEditMode);
						this.mData.SetValue(defaultValue);
					} else {
						throw;
					}
				} catch (TableDataNotFoundException) {
					if (mode == LayoutItem.EditMode.Design && this.Result == EditResultType.Input) {
						string defaultValue = GetDefaultValue(barcode, barcodeEditMode);
						this.mData.SetValue(defaultValue);
					} else {
						throw;
					}
				}
			}

			// As in EditBarcodeReference, Design-mode Input data that fails the range check is
			// replaced by the default value, with the MAXI postal code reset too.
			if (this.Result == EditResultType.Input && mode == LayoutItem.EditMode.Design) {
				try {
					if (barcodeEditMode == BarcodeEditMode.Barcode) {
						IsInBarcodeCharRange(this.mData, barcode);
					}
				} catch {
					string defaultValue = GetDefaultValue(barcode, barcodeEditMode);
					this.mData.SetValue(defaultValue);
					if (barcode.BarcodeType == BarcodeTypes.MAXI) {
						this.mMAXI_PostCode = System.Text.Encoding.ASCII.GetBytes(GetDefaultMAXIPostCode(barcode));
					}
				}
			}


		}

		/// <summary>入力データの指定位置に入力値を代入します。</summary>
		/// <param name="data">入力データを指定します。</param>
		/// <param name="inputValue">入力値を指定します。</param>
		/// <param name="barcode">編集対象のバーコードを指定します。</param>
		/// <returns>編集結果</returns>
		public static EncodedString EditBarcodeInputDefault(EncodedString data, String inputValue, LayoutItemBarcode barcode)
		{

			// Positions are checked against LengthMax for variable-length fields and against
			// Length otherwise.
			int rightMin;
			if (barcode.VariableLength) {
				rightMin = barcode.LengthMax;
			} else {
				rightMin = barcode.Length;
			}

			int start = barcode.InputStart;
			int length = barcode.InputLength;

			// With a positive limit, InputStart must lie in 1..limit and InputLength in
			// 1..limit-start+1; for limit 10 and start 4, the length may be 1 to 7. A limit below
			// 1 checks only the lower bounds.
			if (rightMin >= 1) {
				if (start < 1 || start > rightMin) {
					string invalid = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.EditBarcodeInputStartScopeError, 1, rightMin);
					throw new InvalidOperationException(invalid);
				}
				if (length < 1 || length > rightMin - start + 1) {
					string invalid = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.EditBarcodeInputLengthScopeError, 1, rightMin - start + 1);
					throw new InvalidOperationException(invalid);
				}
			} else {
				if (start < 1) {
					string invalid = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.EditBarcodeInputStartUnderXError, 1);
					throw new InvalidOperationException(invalid);
				}
				if (length < 1) {
					string invalid = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.EditBarcodeInputLengthUnderXError, 1);
					throw new InvalidOperationException(invalid);
				}
			}

			// The data must hold at least the bytes before InputStart, or there is no prefix to
			// keep.
			if (data.ByteCount < start - 1) {
				string message = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.EditBarcodeTextUnderLengthError, start - 1);
				throw new InvalidOperationException(message);
			}

			// The result is the data before InputStart, the input value cut to InputLength, then
			// the data after the replaced span. Data "ABCDEFGH", InputStart 3, InputLength 2 and
			// input "xyz" give "ABxyEFGH"; input "x" gives "ABxEFGH", since the whole span is
			// always removed.
			EncodedString resultData = new EncodedString(data.Encoding);

			if (start > 1) {
				EncodedString preData = data.Substring(0, start - 1);
				resultData.Append(preData);
			}

			EncodedString middleData = new EncodedString(data.Encoding);
			middleData.Append(inputValue);
			int middleLength = Math.Min(middleData.ByteCount, length);
			middleData = middleData.Substring(0, middleLength);
			resultData.Append(middleData);

			// When the data ends inside the replaced span, nothing follows the input value.
			if (start + length - 1 < data.ByteCount) {
				EncodedString rightData = data.Substring(start + length - 1, data.ByteCount - (start + length - 1));
				resultData.Append(rightData);
			}

			return resultData;
		}

		#endregion

		#region 編集チェック

		/// <summary>指定した文字列にバーコードデータとして識別できない文字が含まれていないか確認します。含まれている場合は、例外を発生させます。</summary>
		/// <param name="checkString">確認対象文字列を指定します。</param>
		/// <param name="barcode">確認対象のバーコードを指定します。</param>
		/// <param name="mode">編集モードを指定します。</param>
		/// <remarks>指定した文字列に含まれる文字が、barcodeで指定したバーコード仕様に割り当てられているかをチェックします。</remarks>
		public static void IsValidBarcodeString(string checkString, LayoutItemBarcode barcode, LayoutItem.EditMode mode)
		{
			// Wraps the string in the barcode's encoding and applies the EncodedString overload.
			EncodedString temp = new EncodedString(barcode.Encoding);
			temp.SetValue(checkString);
			IsValidBarcodeString(temp, barcode, mode);
		}

		/// <summary>指定した文字列にバーコードデータとして識別できない文字が含まれていないか確認します。含まれている場合は、例外を発生させます。</summary>
		/// <param name="checkString">確認対象文字列を指定します。</param>
		/// <param name="barcode">確認対象のバーコードを指定します。</param>
		/// <param name="mode">編集モードを指定します。</param>
		/// <remarks>指定した文字列に含まれる文字が、barcodeで指定したバーコード仕様に割り当てられているかをチェックします。</remarks>
		public static void IsValidBarcodeString(EncodedString checkString, LayoutItemBarcode barcode, LayoutItem.EditMode mode)
		{
			// A null string passes without any check.
			if (checkString == null) {
				return;
			}

			IsInBarcodeCharRange(checkString, barcode);

			// After the character range check, ITF and CODE128C require an even byte count,
			// choosing the message that mentions the check digit when one is generated; a UPC
			// add-on must have exactly 2 or 5 bytes. Seven ITF digits fail, eight pass.
			switch (barcode.BarcodeType) {
				case BarcodeTypes.Interleaved2of5:
					if (checkString.ByteCount % 2 != 0) {
						string message;
						if (barcode.CheckDigitBehavior == CheckDigitBehaviorTypes.Generation) {
							message = DalleTro.Language.ErrorMessage.EditBarcodeITFLengthIncludingCheckDigitError;
						} else {
							message = DalleTro.Language.ErrorMessage.EditBarcodeITFLengthError;
						}
						throw new InvalidOperationException(message);
					}
					break;
				case BarcodeTypes.CODE128C:
				case BarcodeTypes.CODE128HighResolutionC:
					if (checkString.ByteCount % 2 != 0) {
						string message;
						if (barcode.CheckDigitBehavior == CheckDigitBehaviorTypes.Generation) {
							message = DalleTro.Language.ErrorMessage.EditBarcodeCODE128CLengthIncludingCheckDigitError;
						} else {
							message = DalleTro.Language.ErrorMessage.EditBarcodeCODE128CLengthError;
						}
						throw new InvalidOperationException(message);
					}
					break;
				case BarcodeTypes.UPCAddOn:
					switch (checkString.ByteCount) {
						case 2:
						case 5:
							break;
						default:
							throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditBarcodeUPCAddOnLengthError);
					}
					break;
			}

			// Only non-empty data in Design, Preview and DumpPreview is test-drawn, onto a 1×1
			// bitmap with the Confirm draw type; a false result raises the drawing error. The
			// bitmap is disposed in finally even when drawing throws.
			if (checkString.ByteCount > 0) {
				// 実際にバーコードを描画して、描画できることを確認する
				switch (mode) {
					case LayoutItem.EditMode.Design:
					case LayoutItem.EditMode.Preview:
					case LayoutItem.EditMode.DumpPreview:
						{
							Bitmap bitmap = new Bitmap(1, 1);
							try {
								using (Graphics graphics = System.Drawing.Graphics.FromImage(bitmap)) {
									byte[] data = checkString.ToBytes();
									bool drawingResult = barcode.DummyDrawBarcode(data, null, graphics, BarcodeDrawType.Confirm);
									if (!drawingResult) {
										throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditBarcodeDrawingError);
									}
								}
							} finally {
								if (bitmap != null) {
									bitmap.Dispose();
								}
							}
						}
						break;
				}
			}

		}

		/// <summary>指定した文字列に識別できないバーコード文字が含まれていないか確認します。</summary>
		/// <param name="checkString">確認対象文字列を指定します。</param>
		/// <param name="barcode">確認対象のバーコードを指定します。</param>
		/// <remarks>指定した文字列に含まれる文字が、barcodeで指定したバーコード仕様に割り当てられているかをチェックします。
		/// 含まれている場合は、ArgumentExceptionを発生させます。</remarks>
		public static void IsInBarcodeCharRange(EncodedString checkString, LayoutItemBarcode barcode)
		{
			// With no printer barcode information no range check is possible and the data passes.
			PrinterBarcodeInfo barcodeInfo = barcode.BarcodeInfo;
			if (barcodeInfo == null) {
				return;
			}

			// Characters that failed to encode are reported before the byte check, with the same
			// out-of-range message.
			if (checkString.IsEncodingError) {
				throw new ArgumentException(DalleTro.Language.ErrorMessage.EditBarcodeCharOutOfRangeError);
			}

			System.Text.Encoding encoding = barcode.Encoding;
			byte[] temp = checkString.ToBytes();

			// The encoded bytes are checked against the barcode's character range in its encoding;
			// a failure raises ArgumentException rather than InvalidOperationException.
			if (temp != null) {
				bool isInCharRange = barcodeInfo.IsInCharRange(temp, encoding);
				if (isInCharRange == false) {
					throw new ArgumentException(DalleTro.Language.ErrorMessage.EditBarcodeCharOutOfRangeError);
				}
			}
		}

		/// <summary>指定したバーコード属性のデフォルト値を、文字列で返します。</summary>
		/// <param name="barcode">バーコードフィールドを指定してください。</param>
		/// <param name="barcodeEditMode">バーコード編集モードを指定します。</param>
		/// <returns>指定したバーコード属性のデフォルト値を、文字列で返します。</returns>
		public static string GetDefaultValue(LayoutItemBarcode barcode, BarcodeEditMode barcodeEditMode)
		{
			// Builds a zero-filled placeholder sized for the symbology. Most cases take the
			// character length of a variable-length Text field, otherwise Length, and add one when
			// a check digit is generated. MSI, BookLand and unlisted types get an empty string.
			string defaultValue = string.Empty;
			switch (barcode.BarcodeType) {
				// JAN types use a fixed size regardless of the field's length settings.
				case BarcodeTypes.JAN13:
				case BarcodeTypes.JAN13_Extension:
				case BarcodeTypes.JAN13_OCR:
				case BarcodeTypes.JAN13_Price:
				case BarcodeTypes.JAN13_Price_Extension:
				case BarcodeTypes.JAN13_Price_OCR:
					{
						defaultValue = new string('0', 13);
					}
					break;
				case BarcodeTypes.JAN8:
				case BarcodeTypes.JAN8_Extension:
				case BarcodeTypes.JAN8_OCR:
					{
						defaultValue = new string('0', 8);
					}
					break;
				case BarcodeTypes.NW7:
				case BarcodeTypes.NW7_Short:
				case BarcodeTypes.NW7_SATOC:
					{
						int maxLength;
						if (barcode.DataType == DataTypes.Text && barcode.VariableLength) {
							maxLength = barcode.Text.Length;
						} else {
							maxLength = barcode.Length;
						}
						// Start and stop default to "A" and are counted into the length only when
						// configured and valid. Length 6 gives "A0000A"; valid one-character start
						// "B" and stop "C" give "B000000C". A total below 3 is raised to 3,
						// keeping at least one '0' between start and stop.
						if (barcode.CheckDigitBehavior == CheckDigitBehaviorTypes.Generation) {
							maxLength++;
						}
						string startchar = "A";
						string stopchar = "A";
						if (barcode.StartStopChar) {
							PrinterBarcodeInfo barcodeInfo = barcode.BarcodeInfo;
							if (barcodeInfo != null) {
								if (!string.IsNullOrEmpty(barcode.StartChar)) {
									if (barcodeInfo.IsValidStartChar(barcode.StartChar)) {
										startchar = barcode.StartChar;
										maxLength = maxLength + startchar.Length;
									}
								}
								if (!string.IsNullOrEmpty(barcode.StopChar)) {
									if (barcodeInfo.IsValidStopChar(barcode.StopChar)) {
										stopchar = barcode.StopChar;
										maxLength = maxLength + stopchar.Length;
									}
								}
							}
						}
						if (maxLength < 3) {
							maxLength = 3;
						}
						defaultValue = startchar + new string('0', maxLength - 2) + stopchar;
					}
					break;
				case BarcodeTypes.CODE39:
					{
						int maxLength;
						if (barcode.DataType == DataTypes.Text && barcode.VariableLength) {
							maxLength = barcode.Text.Length;
						} else {
							maxLength = barcode.Length;
						}
						if (barcode.CheckDigitBehavior == CheckDigitBehaviorTypes.Generation) {
							maxLength++;
						}
						// Same scheme as NW7 with "*" as the default start and stop: Length 4
						// without other settings gives "*00*".
						string startchar = "*";
						string stopchar = "*";
						if (barcode.StartStopChar) {
							PrinterBarcodeInfo barcodeInfo = barcode.BarcodeInfo;
							if (barcodeInfo != null) {
								if (!string.IsNullOrEmpty(barcode.StartChar)) {
									if (barcodeInfo.IsValidStartChar(barcode.StartChar)) {
										startchar = barcode.StartChar;
										maxLength = maxLength + startchar.Length;
									}
								}
								if (!string.IsNullOrEmpty(barcode.StopChar)) {
									if (barcodeInfo.IsValidStopChar(barcode.StopChar)) {
										stopchar = barcode.StopChar;
										maxLength = maxLength + stopchar.Length;
									}
								}
							}
						}
						if (maxLength < 3) {
							maxLength = 3;
						}
						defaultValue = startchar + new string('0', maxLength - 2) + stopchar;
					}
					break;

				case BarcodeTypes.Interleaved2of5:
				case BarcodeTypes.CODE128C:
				case BarcodeTypes.CODE128HighResolutionC:
					{
						int length;
						if (barcode.DataType == DataTypes.Text && barcode.VariableLength) {
							length = barcode.Text.Length;
						} else {
							length = barcode.Length;
						}
						// The length is raised to at least 2 and rounded down to even, so Length 5
						// with a generated check digit gives six zeros, and Length 6 with one also
						// gives six.
						if (barcode.CheckDigitBehavior == CheckDigitBehaviorTypes.Generation) {
							length++;
						}
						if (length < 2) {
							length = 2;
						}
						if (length % 2 != 0) {
							length--;
						}
						defaultValue = new string('0', length);
					}
					break;

				case BarcodeTypes.Industrial2of5:
				case BarcodeTypes.Matrix2of5:
				case BarcodeTypes.CODE128:
				case BarcodeTypes.CODE128A:
				case BarcodeTypes.CODE128B:
				case BarcodeTypes.EAN128:
				case BarcodeTypes.CODE11:
				case BarcodeTypes.CODE128HighResolutionA:
				case BarcodeTypes.CODE128HighResolutionB:
					{
						int length;
						if (barcode.DataType == DataTypes.Text && barcode.VariableLength) {
							length = barcode.Text.Length;
						} else {
							length = barcode.Length;
						}
						if (barcode.CheckDigitBehavior == CheckDigitBehaviorTypes.Generation) {
							length++;
						}
						// These types need at least one character, so a zero or negative length
						// becomes a single "0".
						if (length < 1) {
							length = 1;
						}
						defaultValue = new string('0', length);
					}
					break;
				case BarcodeTypes.UCC128:
				case BarcodeTypes.UCC128_OCR_Top:
				case BarcodeTypes.UCC128_OCR_Bottom:
					{
						// UCC128 types use a fixed 17 zeros.
						defaultValue = new string('0', 17);
					}
					break;

				case BarcodeTypes.CODE93:
					{
						int maxLength;
						if (barcode.DataType == DataTypes.Text && barcode.VariableLength) {
							maxLength = barcode.Text.Length;
						} else {
							maxLength = barcode.Length;
						}
						if (barcode.CheckDigitBehavior == CheckDigitBehaviorTypes.Generation) {
							maxLength++;
						}
						// CODE93 keeps the length within 1..99.
						if (maxLength < 1) {
							maxLength = 1;
						} else if (maxLength > 99) {
							maxLength = 99;
						}
						defaultValue = new string('0', maxLength);
					}
					break;

				case BarcodeTypes.UPCE:
					// Barcode edits get one digit fewer than Field edits, in line with
					// PostEditBarcodeField, which appends no check digit to these types for
					// Barcode edits.
					switch (barcodeEditMode) {
						case BarcodeEditMode.Barcode:
							defaultValue = new string('0', 6);
							break;
						case BarcodeEditMode.Field:
						default:
							defaultValue = new string('0', 7);
							break;
					}
					break;

				case BarcodeTypes.UPCA_2:
				case BarcodeTypes.UPCA_2_Extension:
				case BarcodeTypes.UPCA_2_OCR:
				case BarcodeTypes.UPCA:
				case BarcodeTypes.UPCA_Extension:
				case BarcodeTypes.UPCA_OCR:
					// Same rule as UPC-E: 11 zeros for Barcode edits, 12 for Field edits.
					switch (barcodeEditMode) {
						case BarcodeEditMode.Barcode:
							defaultValue = new string('0', 11);
							break;
						case BarcodeEditMode.Field:
						default:
							defaultValue = new string('0', 12);
							break;
					}
					break;

				case BarcodeTypes.RSS14:
				case BarcodeTypes.RSS14_Truncated:
				case BarcodeTypes.RSS14_Stacked:
				case BarcodeTypes.RSS14_Stacked_Omnidirectional:
				case BarcodeTypes.RSS_Limited:
					// Same rule for the RSS-14 family: 13 zeros for Barcode edits, 14 for Field
					// edits.
					switch (barcodeEditMode) {
						case BarcodeEditMode.Barcode:
							defaultValue = new string('0', 13);
							break;
						case BarcodeEditMode.Field:
						default:
							defaultValue = new string('0', 14);
							break;
					}
					break;
				case BarcodeTypes.MSI:
				case BarcodeTypes.BookLand:
					defaultValue = string.Empty;
					break;
				case BarcodeTypes.UPCAddOn:
					// Length 2 gives two zeros and any other Length five, the two sizes
					// IsValidBarcodeString accepts for an add-on.
					if (barcode.Length == 2) {
						defaultValue = new string('0', 2);
					} else {
						defaultValue = new string('0', 5);
					}
					break;
				case BarcodeTypes.RSS_UPCA:
					{
						int length;
						if (barcode.DataType == DataTypes.Text && barcode.VariableLength) {
							length = barcode.Text.Length;
						} else {
							length = barcode.Length;
						}
						// Composite RSS types build a linear part, a '|' separator and a
						// remainder, with the total kept between linear+2 and 120. RSS_UPCA with
						// Length 20 gives 11 zeros, '|', then 8 zeros.
						int linearLength = 11;
						if (length < linearLength + 2) {
							length = linearLength + 2;
						} else if (length > 120) {
							length = 120;
						}
						defaultValue = new string('0', linearLength);
						defaultValue += "|";
						defaultValue += new string('0', length - linearLength - 1);
					}
					break;

				case BarcodeTypes.RSS_UPCE:
					{
						int length;
						if (barcode.DataType == DataTypes.Text && barcode.VariableLength) {
							length = barcode.Text.Length;
						} else {
							length = barcode.Length;
						}
						int linearLength = 10;
						if (length < linearLength + 2) {
							length = linearLength + 2;
						} else if (length > 120) {
							length = 120;
						}
						defaultValue = new string('0', linearLength);
						defaultValue += "|";
						defaultValue += new string('0', length - linearLength - 1);
					}
					break;
				case BarcodeTypes.RSS_EAN13:
					{
						int length;
						if (barcode.DataType == DataTypes.Text && barcode.VariableLength) {
							length = barcode.Text.Length;
						} else {
							length = barcode.Length;
						}
						int linearLength = 12;
						if (length < linearLength + 2) {
							length = linearLength + 2;
						} else if (length > 120) {
							length = 120;
						}
						defaultValue = new string('0', linearLength);
						defaultValue += "|";
						defaultValue += new string('0', length - linearLength - 1);
					}
					break;
				case BarcodeTypes.RSS_EAN8:
					{
						int length;
						if (barcode.DataType == DataTypes.Text && barcode.VariableLength) {
							length = barcode.Text.Length;
						} else {
							length = barcode.Length;
						}
						int linearLength = 7;
						if (length < linearLength + 2) {
							length = linearLength + 2;
						} else if (length > 120) {
							length = 120;
						}
						defaultValue = new string('0', linearLength);
						defaultValue += "|";
						defaultValue += new string('0', length - linearLength - 1);
					}
					break;
				case BarcodeTypes.RSS_128_CCAB:
					{
						int length;
						int linearLength;
						if (barcode.DataType == DataTypes.Text && barcode.VariableLength) {
							length = barcode.Text.Length;
							// For variable text the linear part is the index of the first '|', or
							// the whole text when there is none or it comes first; fixed fields
							// use half of Length. The linear part is clamped to 5..48 first, then
							// the total: Length 30 gives 15 zeros, '|', 14 zeros.
							linearLength = barcode.Text.IndexOf('|');
							if (linearLength <= 0) {
								linearLength = length;
							}
						} else {
							length = barcode.Length;
							linearLength = length / 2;
						}
						if (linearLength < 5) {
							linearLength = 5;
						} else if (linearLength > 48) {
							linearLength = 48;
						}
						if (length < linearLength + 2) {
							length = linearLength + 2;
						} else if (length > 120) {
							length = 120;
						}
						defaultValue = new string('0', linearLength);
						defaultValue += "|";
						defaultValue += new string('0', length - linearLength - 1);
					}
					break;

				case BarcodeTypes.RSS_128_CCC:
					{
						int length;
						int linearLength;
						if (barcode.DataType == DataTypes.Text && barcode.VariableLength) {
							length = barcode.Text.Length;
							linearLength = barcode.Text.IndexOf('|');
							if (linearLength <= 0) {
								linearLength = length;
							}
						} else {
							length = barcode.Length;
							linearLength = length / 2;
						}
						// Same as RSS_128_CCAB, except the linear part may go down to 3.
						if (linearLength < 3) {
							linearLength = 3;
						} else if (linearLength > 48) {
							linearLength = 48;
						}
						if (length < linearLength + 2) {
							length = linearLength + 2;
						} else if (length > 120) {
							length = 120;
						}
						defaultValue = new string('0', linearLength);
						defaultValue += "|";
						defaultValue += new string('0', length - linearLength - 1);
					}
					break;
				case BarcodeTypes.PDF417:
					{
						int maxLength;
						if (barcode.DataType == DataTypes.Text && barcode.VariableLength) {
							maxLength = barcode.Text.Length;
						} else {
							maxLength = barcode.Length;
						}
						// PDF417 keeps the length between 1 and the cap shown.
						if (maxLength < 1) {
							maxLength = 1;
						} else if (maxLength > 2681) {
							maxLength = 2681;
						}
						defaultValue = new string('0', maxLength);
					}
					break;

				case BarcodeTypes.DataMatrix:
					{
						int maxLength;
						if (barcode.DataType == DataTypes.Text && barcode.VariableLength) {
							maxLength = barcode.Text.Length;
						} else {
							maxLength = barcode.Length;
						}
						// DataMatrix keeps the length between 1 and the cap shown.
						if (maxLength < 1) {
							maxLength = 1;
						} else if (maxLength > 1556) {
							maxLength = 1556;
						}
						defaultValue = new string('0', maxLength);
					}
					break;
				case BarcodeTypes.QR1:
					{
						int maxLength;
						if (barcode.DataType == DataTypes.Text && barcode.VariableLength) {
							maxLength = barcode.Text.Length;
						} else {
							maxLength = barcode.Length;
						}
						if (maxLength < 1) {
							maxLength = 1;
						}

						// The cap depends on the error-correction level; H_30 and any unlisted
						// level share the smallest one.
						switch (barcode.QR_ErrorCollection) {
							case QR_ErrorCollectionTypes.L_7:
								if (maxLength > 1167) {
									maxLength = 1167;
								}
								break;
							case QR_ErrorCollectionTypes.M_15:
								if (maxLength > 877) {
									maxLength = 877;
								}
								break;
							case QR_ErrorCollectionTypes.Q_25:
								if (maxLength > 738) {
									maxLength = 738;
								}
								break;
							case QR_ErrorCollectionTypes.H_30:
							default:
								if (maxLength > 498) {
									maxLength = 498;
								}
								break;
						}
						defaultValue = new string('0', maxLength);
					}
					break;
				case BarcodeTypes.QR2:
					{
						int maxLength;
						if (barcode.DataType == DataTypes.Text && barcode.VariableLength) {
							maxLength = barcode.Text.Length;
						} else {
							maxLength = barcode.Length;
						}
						if (maxLength < 1) {
							maxLength = 1;
						}
						// Same per-level capping as QR1 with the QR2 caps.
						switch (barcode.QR_ErrorCollection) {
							case QR_ErrorCollectionTypes.L_7:
								if (maxLength > 7089) {
									maxLength = 7089;
								}
								break;
							case QR_ErrorCollectionTypes.M_15:
								if (maxLength > 5596) {
									maxLength = 5596;
								}
								break;
							case QR_ErrorCollectionTypes.Q_25:
								if (maxLength > 3993) {
									maxLength = 3993;
								}
								break;
							case QR_ErrorCollectionTypes.H_30:
							default:
								if (maxLength > 3057) {
									maxLength = 3057;
								}
								break;
						}
						defaultValue = new string('0', maxLength);
					}
					break;
				case BarcodeTypes.MicroQR:
					{
						int maxLength;
						if (barcode.DataType == DataTypes.Text && barcode.VariableLength) {
							maxLength = barcode.Text.Length;
						} else {
							maxLength = barcode.Length;
						}
						if (maxLength < 1) {
							maxLength = 1;
						}
						// Q_25 and any other level share the smallest MicroQR cap.
						switch (barcode.QR_ErrorCollection) {
							case QR_ErrorCollectionTypes.L_7:
								if (maxLength > 35) {
									maxLength = 35;
								}
								break;
							case QR_ErrorCollectionTypes.M_15:
								if (maxLength > 30) {
									maxLength = 30;
								}
								break;
							case QR_ErrorCollectionTypes.Q_25:
							default:
								if (maxLength > 21) {
									maxLength = 21;
								}
								break;
						}
						defaultValue = new string('0', maxLength);
					}
					break;
				case BarcodeTypes.MAXI:
					{
						int maxLength;
						if (barcode.DataType == DataTypes.Text && barcode.VariableLength) {
							maxLength = barcode.Text.Length;
						} else {
							maxLength = barcode.Length;
						}
						if (maxLength < 1) {
							maxLength = 1;
						}
						// The cap depends on the MAXI mode; Delivery_Numeric and unlisted modes
						// share one cap.
						switch (barcode.MAXI_Mode) {
							case MAXI_ModeTypes.Delivery_AlphaNumeric:
								if (maxLength > 84) {
									maxLength = 84;
								}
								break;
							case MAXI_ModeTypes.Standard:
							case MAXI_ModeTypes.Reader:
								if (maxLength > 138) {
									maxLength = 138;
								}
								break;
							case MAXI_ModeTypes.Delivery_Numeric:
							default:
								if (maxLength > 123) {
									maxLength = 123;
								}
								break;
						}
						defaultValue = new string('0', maxLength);
					}
					break;
				default:
					defaultValue = string.Empty;
					break;
			}
			return defaultValue;
		}

		/// <summary>指定したバーコード属性の郵便番号のデフォルト値を、文字列で返します。</summary>
		/// <param name="field">バーコードフィールドを指定してください。</param>
		/// <returns>指定したバーコード属性のデフォルト郵便番号を、文字列で返します。MAXIコード以外の場合はnullを返します。</returns>
		public static string GetDefaultMAXIPostCode(LayoutItemBarcode field)
		{
			string postCode;
			// Delivery_Numeric keeps the configured postal code's length within 1..9,
			// Delivery_AlphaNumeric always uses 6, other MAXI modes give an empty string, and
			// non-MAXI fields null. A configured "12345" in Delivery_Numeric gives "00000".
			if (field.BarcodeType == BarcodeTypes.MAXI) {
				int postCodeLength;
				switch (field.MAXI_Mode) {
					case MAXI_ModeTypes.Delivery_Numeric:
						postCodeLength = field.MAXI_PostCode.Length;
						if (postCodeLength < 1) {
							postCodeLength = 1;
						}
						if (postCodeLength > 9) {
							postCodeLength = 9;
						}
						break;
					case MAXI_ModeTypes.Delivery_AlphaNumeric:
						postCodeLength = 6;
						break;
					default:
						postCodeLength = 0;
						break;
				}
				postCode = new string('0', postCodeLength);
			} else {
				postCode = null;
			}
			return postCode;
		}

		/// <summary>指定したバーコード属性のDUMP時のデフォルト値を、文字列で返します。</summary>
		/// <param name="barcode">バーコードフィールドを指定してください。</param>
		/// <returns>指定したバーコード属性のDUMPデフォルト値を、文字列で返します。</returns>
		/// <remarks>
		/// 固定テキストにフィールド長まで埋め文字を付加した文字列を返します。
		/// </remarks>
		public static string GetDumpDefaultInputValue(LayoutItemBarcode barcode)
		{
			string textValue;
			// Only a fixed Text is kept, and the rest up to Length bytes is filled. Right-aligned
			// zero filling appends '9' on the right instead of zeros: fixed "AB" with Length 6
			// gives "AB9999". Other fillings come from EditFilling on an empty string; a text at
			// or over Length is returned as is.
			if (barcode.TextUseage == TextUseageTypes.Fixed) {
				textValue = barcode.Text;
			} else {
				textValue = string.Empty;
			}
			System.Text.Encoding encoding = barcode.Encoding;
			int textValueByteCount = encoding.GetByteCount(textValue);
			string result = textValue;
			int length = barcode.Length - textValueByteCount;
			if (length > 0) {
				FillingTypes fillingTypes = barcode.Filling;
				string temp;
				if (fillingTypes == FillingTypes.AlignRightWithZero) {
					string numberChars = "9";
					temp = new string(numberChars[0], length);
				} else {
					temp = EditField.EditFilling(string.Empty, fillingTypes, length, encoding);
				}
				result = result + temp;
			}
			return result;
		}

		/// <summary>バーコードデータにスタートストップ文字とチェックディジットを付加します。</summary>
		/// <param name="data">対象データを指定します。</param>
		/// <param name="barcode">編集対象のバーコードを指定します。</param>
		/// <param name="barcodeEditMode">バーコード編集モードを指定します。</param>
		/// <param name="dummyCheckDigit">ダミーのチェックディジットを付加する場合はtrueを指定します。</param>
		/// <returns>編集結果が返されます。</returns>
		public static EncodedString PostEditBarcodeField(EncodedString data, LayoutItemBarcode barcode, BarcodeEditMode barcodeEditMode, bool dummyCheckDigit)
		{
			// Start/stop characters are added before the check digit, so AddCheckDigit sees them
			// and, for NW7 and CODE39, inserts the digit in front of the stop character.
			bool isAddOnOrPlaceholderOrRss = false;
			EncodedString temp = data;
			if (barcode.StartStopChar == true) {
				temp = AddStartStopChar(temp, barcode.StartChar, barcode.StopChar);
			}
			switch (barcode.BarcodeType) {
				case BarcodeTypes.UPCE:
				case BarcodeTypes.UPCA_2:
				case BarcodeTypes.UPCA_2_Extension:
				case BarcodeTypes.UPCA_2_OCR:
				case BarcodeTypes.UPCA:
				case BarcodeTypes.UPCA_Extension:
				case BarcodeTypes.UPCA_OCR:
				case BarcodeTypes.RSS14:
				case BarcodeTypes.RSS14_Truncated:
				case BarcodeTypes.RSS14_Stacked:
				case BarcodeTypes.RSS14_Stacked_Omnidirectional:
				case BarcodeTypes.RSS_Limited:
					isAddOnOrPlaceholderOrRss = true;
					break;
			}
			// Real data is range-checked here; dummy edits built from spaces skip the check.
			if (dummyCheckDigit == false) {
				IsInBarcodeCharRange(temp, barcode);
			}
			// The listed UPC-E, UPC-A and RSS-14 family types get no generated digit in Barcode
			// edits; every other combination gets one when CheckDigitBehavior is Generation.
			if (isAddOnOrPlaceholderOrRss == false || barcodeEditMode != BarcodeEditMode.Barcode) {
				if (barcode.CheckDigitBehavior == CheckDigitBehaviorTypes.Generation) {
					byte[] data1 = temp.ToBytes();
					data1 = AddCheckDigit(data1, barcode, dummyCheckDigit);
					temp.SetValue(data1);
				}
			}

			return temp;
		}

		/// <summary>指定したデータにスタートストップ文字を付加します。 </summary>
		/// <param name="data">対象データを指定します。</param>
		/// <param name="startChar">スタート文字データを指定します。</param>
		/// <param name="stopChar">ストップ文字データを指定します。</param>
		/// <param name="encoding">対象データの文字コードを指定します。</param>
		/// <returns>編集結果が返されます。</returns>
		public static byte[] AddStartStopChar(byte[] data, string startChar, string stopChar, System.Text.Encoding encoding)
		{

			// Wraps the bytes in an EncodedString of the given encoding, applies the EncodedString
			// overload and returns the resulting bytes.
			EncodedString temp = new EncodedString(encoding);
			temp.Append(data);
			temp = AddStartStopChar(temp, startChar, stopChar);
			byte[] result = temp.ToBytes();
			return result;
		}

		/// <summary>指定したデータにスタートストップ文字を付加します。 </summary>
		/// <param name="data">対象データを指定します。</param>
		/// <param name="startChar">スタート文字データを指定します。</param>
		/// <param name="stopChar">ストップ文字データを指定します。</param>
		/// <returns>編集結果が返されます。</returns>
		public static EncodedString AddStartStopChar(EncodedString data, string startChar, string stopChar)
		{
			// Each non-empty part creates a new buffer, so the input instance comes back only when
			// both parts are null or empty; "123" with "*" and "*" becomes "*123*".
			EncodedString result = data;

			if (!string.IsNullOrEmpty(startChar)) {
				EncodedString temp = new EncodedString(result.Encoding);
				temp.Append(startChar);
				temp.Append(result);
				result = temp;
			}

			if (!string.IsNullOrEmpty(stopChar)) {
				EncodedString temp = new EncodedString(result.Encoding);
				temp.Append(result);
				temp.Append(stopChar);
				result = temp;
			}


			return result;
		}

		/// <summary>指定したデータにバーコードのチェックディジットを付加し、付加後のデータを返します。 </summary>
		/// <param name="data">対象データを指定します。</param>
		/// <param name="barcode">編集対象のバーコードを指定します。</param>
		/// <param name="dummy">チェックディジットを計算せず、ダミー文字を付加する場合はtrueを指定します。</param>
		/// <returns>編集結果を返します。</returns>
		public static byte[] AddCheckDigit(byte[] data, LayoutItemBarcode barcode, bool dummy)
		{
			// Null or empty data throws ArgumentException; PerformPreEdit avoids that by
			// post-editing only non-empty data.
			if (data == null) {
				throw new ArgumentException();
			}
			if (data.Length <= 0) {
				throw new ArgumentException();
			}



			CheckDigitTypes checkDigitTypes;

			byte[] result;

			// The check digit type comes from the printer's barcode information; with none, the
			// data passes through unchanged.
			PrinterBarcodeInfo barcodeInfo = barcode.BarcodeInfo;
			if (barcodeInfo == null) {
				checkDigitTypes = CheckDigitTypes.None;
			} else {
				checkDigitTypes = barcodeInfo.CheckDigit;
			}
			byte[] temp = data;
			switch (checkDigitTypes) {
				case CheckDigitTypes.Modulus10_3:
				case CheckDigitTypes.Modulus10_3_With_Price:
					{
						// For the price variant with at least 12 bytes, a price digit computed
						// from bytes 8 to 11 overwrites byte 7 in a copy, before the usual MOD10-3
						// digit is added over the whole data; dummy mode writes "P" there instead.
						if (barcodeInfo.CheckDigit == CheckDigitTypes.Modulus10_3_With_Price && data.Length >= 12) {
							byte[] priceTemp = new byte[4];
							System.Array.Copy(data, 8, priceTemp, 0, priceTemp.Length);
							if (dummy) {
								result = System.Text.Encoding.ASCII.GetBytes("P");
							} else {
								result = GetCD_Price(priceTemp);
							}
							temp = new byte[data.Length];
							System.Array.Copy(data, temp, data.Length);
							temp[7] = result[0];
							data = temp;
						}



						switch (barcode.BarcodeType) {
							case BarcodeTypes.NW7:
							case BarcodeTypes.NW7_Short:
							case BarcodeTypes.NW7_SATOC:
								{
									// The digit is computed without the first and last byte and
									// inserted before the last one: "A123A" becomes "A1236A".
									// Fewer than 3 bytes raise the NW7 length error; dummy mode
									// inserts "C".
									if (data.Length < 3) {
										throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditBarcodeNW7LengthError);
									}
									byte[] innerData = new byte[data.Length - 2];
									Array.Copy(data, 1, innerData, 0, data.Length - 2);
									if (dummy) {
										result = System.Text.Encoding.ASCII.GetBytes("C");
									} else {
										result = GetCD_Modulus10_3(innerData);
									}
									temp = new byte[data.Length + result.Length];
									Array.Copy(data, 0, temp, 0, data.Length - 1);
									Array.Copy(result, 0, temp, data.Length - 1, result.Length);
									temp[data.Length + result.Length - 1] = data[data.Length - 1];
								}
								break;
							default:
								// Other types append the digit computed over all bytes: "123"
								// becomes "1236"; dummy mode appends "C".
								if (dummy) {
									result = System.Text.Encoding.ASCII.GetBytes("C");
								} else {
									result = GetCD_Modulus10_3(data);
								}
								temp = new byte[data.Length + result.Length];
								Array.Copy(data, 0, temp, 0, data.Length);
								Array.Copy(result, 0, temp, data.Length, result.Length);
								break;
						}
					}
					break;

				case CheckDigitTypes.Modulus10_UPCE:
					// The UPC-E digit is only valid for the UPC-E type and is appended at the end;
					// any other type raises the check-digit type error.
					if (barcode.BarcodeType == BarcodeTypes.UPCE) {
						if (dummy) {
							result = System.Text.Encoding.ASCII.GetBytes("C");
						} else {
							result = GetCD_Modulus10_UPCE(data);
						}
						temp = new byte[data.Length + result.Length];
						Array.Copy(data, 0, temp, 0, data.Length);
						Array.Copy(result, 0, temp, data.Length, result.Length);
					} else {
						throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditBarcodeCheckDigitTypeError);
					}
					break;

				case CheckDigitTypes.Modulus43:
					// CODE39 uses the same inner-data rule as NW7: "*AB*" becomes "*ABL*", since A
					// and B add up to 21, which maps to L.
					if (barcode.BarcodeType == BarcodeTypes.CODE39) {
						if (data.Length < 3) {
							throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditBarcodeCODE39LengthError);
						}
						byte[] innerData = new byte[data.Length - 2];
						Array.Copy(data, 1, innerData, 0, data.Length - 2);
						if (dummy) {
							result = System.Text.Encoding.ASCII.GetBytes("C");
						} else {
							result = GetCD_Modulus43(innerData);
						}
						temp = new byte[data.Length + result.Length];
						Array.Copy(data, 0, temp, 0, data.Length - 1);
						Array.Copy(result, 0, temp, data.Length - 1, result.Length);
						temp[data.Length + result.Length - 1] = data[data.Length - 1];
					} else {
						throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditBarcodeCheckDigitTypeError);
					}
					break;

				// CODE128 types accept MOD103 but no digit is added here, so the data returns
				// unchanged; any other type raises the check-digit type error.
				case CheckDigitTypes.Modulus103:
					switch (barcode.BarcodeType) {
						case BarcodeTypes.CODE128:
						case BarcodeTypes.CODE128A:
						case BarcodeTypes.CODE128B:
						case BarcodeTypes.CODE128C:
						case BarcodeTypes.CODE128HighResolutionA:
						case BarcodeTypes.CODE128HighResolutionB:
						case BarcodeTypes.CODE128HighResolutionC:
							break;
						default:
							throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditBarcodeCheckDigitTypeError);
					}
					break;
				// Same inner-data rule as NW7 with the CHECK7 digit: "A123A" becomes "A1234A",
				// since 123 mod 7 is 4.
				case CheckDigitTypes.Check7_DR:
					switch (barcode.BarcodeType) {
						case BarcodeTypes.NW7:
						case BarcodeTypes.NW7_Short:
						case BarcodeTypes.NW7_SATOC:
							if (data.Length < 3) {
								throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditBarcodeNW7LengthError);
							}
							byte[] innerData = new byte[data.Length - 2];
							Array.Copy(data, 1, innerData, 0, data.Length - 2);
							if (dummy) {
								result = System.Text.Encoding.ASCII.GetBytes("C");
							} else {
								result = GetCD_Check7_DR(innerData);
							}
							temp = new byte[data.Length + result.Length];
							Array.Copy(data, 0, temp, 0, data.Length - 1);
							Array.Copy(result, 0, temp, data.Length - 1, result.Length);
							temp[data.Length + result.Length - 1] = data[data.Length - 1];
							break;
						default:
							throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditBarcodeCheckDigitTypeError);
					}
					break;
				// Unknown check digit types raise the type error; None returns the data unchanged.
				default:
					throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditBarcodeCheckDigitTypeError);
				case CheckDigitTypes.None:
					break;
			}

			return temp;
		}

		/// <summary>指定したデータのMOD10-3チェックディジットを生成します</summary>
		/// <param name="data">チェックディジット生成対象データを指定します。</param>
		/// <returns>右から奇数番目の数字を3倍、偶数番目の数字を1倍して合計し、下1桁が0でない場合は10の補数を返します。</returns>
		public static byte[] GetCD_Modulus10_3(byte[] data)
		{
			System.Text.Encoding encoding = System.Text.Encoding.ASCII;
			char[] temp = encoding.GetChars(data);

			int sum = 0;
			int i;
			string tempNum;
			int digit;
			// Weights alternate from the right, last digit times 3, the one before times 1. For
			// "123": 1×3 + 2×1 + 3×3 = 14, 14 mod 10 = 4, digit 10 − 4 = 6; a remainder of 0, as
			// for empty data, gives "0". A non-digit raises CheckDigitCharOutOfRangeException.
			for (i = 0; i < temp.Length; i++) {
				try {
					tempNum = temp[i].ToString(CultureInfo.InvariantCulture);
					digit = Int32.Parse(tempNum, CultureInfo.InvariantCulture);
				} catch (Exception e) {
					throw new CheckDigitCharOutOfRangeException(DalleTro.Language.ErrorMessage.EditBarcodeCheckDigitCalcError, e);
				}

				if ((temp.Length - i) % 2 == 0) {
					sum += digit;
				} else {
					sum += digit * 3;
				}
			}

			sum = sum % 10;
			if (sum != 0) {
				sum = 10 - sum;
			}

			string result = sum.ToString(CultureInfo.InvariantCulture);

			return encoding.GetBytes(result);
		}

		/// <summary>指定したデータのMOD10-UPCEチェックディジットを生成します</summary>
		/// <param name="data">チェックディジット生成対象データを指定します。</param>
		/// <returns>UPC-Eの6桁のデータを標準形に展開し、MOD10-3チェックディジットを生成して返します。</returns>
		public static byte[] GetCD_Modulus10_UPCE(byte[] data)
		{
			string temp = System.Text.Encoding.ASCII.GetString(data);
			// The six digits are expanded to ten according to the last digit before the MOD10-3
			// digit is computed: 3 turns "123453" into "1230000045", 0 to 2 turn "123450" into
			// "1200000345", 4 keeps four digits plus "00000" and the fifth, and 5 to 9 keep five
			// digits, add "0000" and the last digit.
			if (temp.Length != 6) {
				throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditBarcodeCheckDigitCalcError);
			}
			string temp2 = temp.Substring(5, 1);
			if (temp2 == "4") {
				temp = temp.Substring(0, 4) + "00000" + temp.Substring(4, 1);
			} else if (temp2 == "3") {
				temp = temp.Substring(0, 3) + "00000" + temp.Substring(3, 2);
			} else if ((temp2.Equals("0")) || (temp2.Equals("1")) || (temp2.Equals("2"))) {
				temp = temp.Substring(0, 2) + temp2 + "0000" + temp.Substring(2, 3);
			} else {
				temp = temp.Substring(0, 5) + "0000" + temp2;
			}


			byte[] result = EditBarcode.GetCD_Modulus10_3(System.Text.Encoding.ASCII.GetBytes(temp));

			return result;
		}

		/// <summary>
		/// Pairs a MOD43 value with its character for both lookups in GetCD_Modulus43.
		/// </summary>
		private struct CdMod43Char
		{
			public int num;
			public char character;

			public CdMod43Char(int n, char c)
			{
				this.num = n;
				this.character = c;
			}

		}

		/// <summary>指定したデータのMOD43チェックディジットを生成します</summary>
		/// <param name="data">チェックディジット生成対象データを指定します。</param>
		/// <returns>各文字を0～42の値に変換して合計し、43で割った余りに対応する文字を返します。</returns>
		public static byte[] GetCD_Modulus43(byte[] data)
		{
			// The table lists the accepted characters in value order, digits first, then letters,
			// then the symbols.
			CdMod43Char[] chartable = new CdMod43Char[]{
				
				new CdMod43Char(0, '0'),
				new CdMod43Char(1, '1'),
				new CdMod43Char(2, '2'),
				new CdMod43Char(3, '3'),
				new CdMod43Char(4, '4'),
				new CdMod43Char(5, '5'),
				new CdMod43Char(6, '6'),
				new CdMod43Char(7, '7'),
				new CdMod43Char(8, '8'),
				new CdMod43Char(9, '9'),
				new CdMod43Char(10, 'A'),
				new CdMod43Char(11, 'B'),
				new CdMod43Char(12, 'C'),
				new CdMod43Char(13, 'D'),
				new CdMod43Char(14, 'E'),
				new CdMod43Char(15, 'F'),
				new CdMod43Char(16, 'G'),
				new CdMod43Char(17, 'H'),
				new CdMod43Char(18, 'I'),
				new CdMod43Char(19, 'J'),
				new CdMod43Char(20, 'K'),
				new CdMod43Char(21, 'L'),
				new CdMod43Char(22, 'M'),
				new CdMod43Char(23, 'N'),
				new CdMod43Char(24, 'O'),
				new CdMod43Char(25, 'P'),
				new CdMod43Char(26, 'Q'),
				new CdMod43Char(27, 'R'),
				new CdMod43Char(28, 'S'),
				new CdMod43Char(29, 'T'),
				new CdMod43Char(30, 'U'),
				new CdMod43Char(31, 'V'),
				new CdMod43Char(32, 'W'),
				new CdMod43Char(33, 'X'),
				new CdMod43Char(34, 'Y'),
				new CdMod43Char(35, 'Z'),
				new CdMod43Char(36, '-'),
				new CdMod43Char(37, '.'),
				new CdMod43Char(38, ' '),
				new CdMod43Char(39, '$'),
				new CdMod43Char(40, '/'),
				new CdMod43Char(41, '+'),
				new CdMod43Char(42, '%'),
				new CdMod43Char(43, '\0')};
			System.Text.Encoding encoding = System.Text.Encoding.ASCII;
			char[] temp = encoding.GetChars(data);
			if (temp.Length < 1) {
				throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditBarcodeCheckDigitCalcError);
			}

			int sum = 0;
			// Each character's value is found by a linear scan; a character missing from the table
			// raises CheckDigitCharOutOfRangeException. "AB" sums to 10 + 11 = 21, and 21 mod 43
			// maps back to "L".
			foreach (char c in temp) {
				int temp2 = -1;
				foreach (CdMod43Char cdMod43Char in chartable) {
					if (cdMod43Char.character == c) {
						temp2 = cdMod43Char.num;
						break;
					}
				}
				if (temp2 < 0) {
					throw new CheckDigitCharOutOfRangeException(DalleTro.Language.ErrorMessage.EditBarcodeCheckDigitCalcError);
				}

				sum += temp2;
			}

			sum = sum % 43;

			string result = null;
			foreach (CdMod43Char cdMod43Char in chartable) {
				if (cdMod43Char.num == sum) {
					result = cdMod43Char.character.ToString(CultureInfo.InvariantCulture);
					break;
				}
			}
			if (string.IsNullOrEmpty(result)) {
				throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditBarcodeCheckDigitCalcError);
			}
			return encoding.GetBytes(result);
		}

		/// <summary>指定したデータのCHECK7[DR]チェックディジットを生成します</summary>
		/// <param name="data">チェックディジット生成対象データを指定します。</param>
		/// <returns>数字の並びを数値とみなし、7で割った余りを返します。</returns>
		public static byte[] GetCD_Check7_DR(byte[] data)
		{
			System.Text.Encoding encoding = System.Text.Encoding.ASCII;
			char[] temp = encoding.GetChars(data);

			if (temp.Length < 1) {
				throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditBarcodeCheckDigitCalcError);
			}

			int sum = 0;
			int i;
			string tempNum;
			int temp2;
			// Treats the digits as one decimal number modulo 7, keeping only the running remainder
			// so long input cannot overflow: "123" gives 1, then 12 mod 7 = 5, then 53 mod 7 = 4,
			// so the digit is "4".
			for (i = 0; i < temp.Length; i++) {
				try {
					tempNum = temp[i].ToString(CultureInfo.InvariantCulture);
					temp2 = Int32.Parse(tempNum, CultureInfo.InvariantCulture);
				} catch (Exception e) {
					throw new CheckDigitCharOutOfRangeException(DalleTro.Language.ErrorMessage.EditBarcodeCheckDigitCalcError, e);
				}
				sum = (temp2 + sum * 10) % 7;
			}

			string result = sum.ToString(CultureInfo.InvariantCulture);

			return encoding.GetBytes(result);
		}

		/// <summary>指定したデータの価格チェックディジットを生成します</summary>
		/// <param name="data">チェックディジット生成対象の4桁の価格データを指定します。</param>
		/// <returns>各桁に2、2、3、5を掛けて合計した値を3倍し、その下1桁を返します。</returns>
		public static byte[] GetCD_Price(byte[] data)
		{
			System.Text.Encoding encoding = System.Text.Encoding.ASCII;
			char[] temp = encoding.GetChars(data);

			if (temp.Length != 4) {
				throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditBarcodeCheckDigitCalcError);
			}

			int sum = 0;
			// Digits are weighted 2, 2, 3, 5 by position; for positions 0, 1 and 3 the tens digit
			// of the product is subtracted from it. For "1234": 2, 4, 9 and 20 − 2 = 18 sum to 33,
			// 33 × 3 = 99, so the digit is "9".
			for (int i = 0; i < temp.Length; i++) {
				int temp2;
				try {
					string tempNum = temp[i].ToString(CultureInfo.InvariantCulture);
					temp2 = Int32.Parse(tempNum, CultureInfo.InvariantCulture);
				} catch (Exception e) {
					throw new CheckDigitCharOutOfRangeException(DalleTro.Language.ErrorMessage.EditBarcodeCheckDigitCalcError, e);
				}
				int modulo;
				switch (i) {
					case 0:
					case 1:
						modulo = 2;
						break;
					case 2:
						modulo = 3;
						break;
					case 3:
						modulo = 5;
						break;
					default:
						throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditBarcodeCheckDigitCalcError);
				}
				temp2 = temp2 * modulo;

				switch (i) {
					case 0:
					case 1:
					case 3:
						temp2 = temp2 - temp2 / 10;
						break;
					default:
						break;
				}

				sum += temp2;
			}

			sum = sum * 3;
			sum = sum % 10;
			string result = sum.ToString(CultureInfo.InvariantCulture);

			return encoding.GetBytes(result);
		}


		/// <summary>バーコードの細バー幅、QRコードのセルサイズ、高解像度CODE128の回転方向をチェックします。</summary>
		/// <param name="barcode">編集対象のバーコードを指定します。</param>
		/// <param name="mode">編集モードを指定します。</param>
		/// <param name="barcodeEditMode">編集処理における、個々の編集対象を指定します。</param>
		protected void CheckBarcode(LayoutItemBarcode barcode, LayoutItem.EditMode mode, BarcodeEditMode barcodeEditMode)
		{
			// Skipped for ExCommand and for Field edits; otherwise only printable fields are
			// checked, and only while Result is not already Error, so the first failure's message
			// is kept.
			bool isPrintableField;
			switch (mode) {
				case LayoutItem.EditMode.ExCommand:

					return;
			}

			switch (barcodeEditMode) {
				case BarcodeEditMode.Field:
					return;
			}

			isPrintableField = barcode.IsPrintableItem(mode);

			BarcodeTypes type = barcode.BarcodeType;

			if (this.Result != EditResultType.Error) {
				if (isPrintableField) {
					// Every type without its own case, including the listed ones, checks BarWidth
					// against the barcode's minimum and maximum.
					switch (type) {
						case BarcodeTypes.RSS14:
						case BarcodeTypes.RSS14_Truncated:
						case BarcodeTypes.RSS14_Stacked:
						case BarcodeTypes.RSS14_Stacked_Omnidirectional:
						case BarcodeTypes.RSS_Limited:
						case BarcodeTypes.NW7_Short:
						case BarcodeTypes.NW7_SATOC:
						case BarcodeTypes.MSI:
						case BarcodeTypes.BookLand:
						case BarcodeTypes.UPCAddOn:
						case BarcodeTypes.CODE11:
						case BarcodeTypes.RSS_UPCA:
						case BarcodeTypes.RSS_UPCE:
						case BarcodeTypes.RSS_EAN13:
						case BarcodeTypes.RSS_EAN8:
						case BarcodeTypes.RSS_128_CCAB:
						case BarcodeTypes.RSS_128_CCC:
						default:
							int barWidth = barcode.BarWidth;
							int barWidthMin = barcode.BarWidthMin;
							int barWidthMax = barcode.BarWidthMax;
							if (barWidth < barWidthMin || barWidth > barWidthMax) {

								this.Result = EditResultType.Error;
								this.ErrorMessage = string.Format(
									CultureInfo.InvariantCulture,
									DalleTro.Language.ErrorMessage.EditBarcodeNarrowBarError,
									barWidthMin, barWidthMax);
							}
							break;
						// QR types check the cell size against their own minimum and maximum
						// instead of the bar width.
						case BarcodeTypes.QR1:
						case BarcodeTypes.QR2:
						case BarcodeTypes.MicroQR:
							// QRコードのセルサイズチェック
							int cellSize = barcode.QR_CellSize;
							int cellSizeMin = barcode.QR_CellSizeMin;
							int cellSizeMax = barcode.QR_CellSizeMax;
							if (cellSize < cellSizeMin || cellSize > cellSizeMax) {
								this.Result = EditResultType.Error;
								this.ErrorMessage = string.Format(
									CultureInfo.InvariantCulture,
									DalleTro.Language.ErrorMessage.EditBarcodeQRCellSizeError,
									cellSizeMin, cellSizeMax);
							}
							break;
						// PDF417, DataMatrix and MAXI have no size check here.
						case BarcodeTypes.PDF417:
						case BarcodeTypes.DataMatrix:
						case BarcodeTypes.MAXI:
							break;
					}
				}
			}

			// High-resolution CODE128 is rejected at rotations 0 and 180; other rotations pass.
			if (this.Result != EditResultType.Error) {
				if (isPrintableField) {
					switch (type) {
						case BarcodeTypes.CODE128HighResolutionA:
						case BarcodeTypes.CODE128HighResolutionB:
						case BarcodeTypes.CODE128HighResolutionC:
							switch (barcode.Rotation) {
								case RotationTypes.Rotation0:
								case RotationTypes.Rotation180:
									this.Result = EditResultType.Error;
									this.ErrorMessage = DalleTro.Language.ErrorMessage.EditBarcodeHighResolutionRotationError;
									break;
								default:
									break;
							}
							break;
					}
				}
			}
		}
		/// <summary>チェックディジットの計算対象に日付時刻、連番のデータが含まれていないか確認します。</summary>
		/// <param name="data">バーコードデータを指定します。</param>
		/// <param name="barcode">確認対象のバーコードを指定します。</param>
		/// <param name="dateTimeInfos">日付時刻データの情報を指定します。</param>
		/// <param name="sequenceInfo">連番データの情報を指定します。</param>
		protected static void CheckReferenceFieldTypeForCheckDigit(byte[] data, LayoutItemBarcode barcode, IList<EditDateTimeInfo> dateTimeInfos, EditSequenceInfo sequenceInfo)
		{
			// Without printer barcode information nothing is checked.
			PrinterBarcodeInfo barcodeInfo = barcode.BarcodeInfo;
			if (barcodeInfo == null) {
				return;
			}

			// For JAN and UPC types, no date/time or sequence span may cover the position equal to
			// data.Length. With 12 bytes of data, a span starting at 10 of length 3 covers it and
			// throws; one starting at 0 of length 12 does not.
			switch (barcode.BarcodeType) {
				case BarcodeTypes.JAN13:
				case BarcodeTypes.JAN13_Extension:
				case BarcodeTypes.JAN13_OCR:
				case BarcodeTypes.JAN8:
				case BarcodeTypes.JAN8_Extension:
				case BarcodeTypes.JAN8_OCR:
				case BarcodeTypes.UPCA_2:
				case BarcodeTypes.UPCA_2_Extension:
				case BarcodeTypes.UPCA_2_OCR:
				case BarcodeTypes.UPCA:
				case BarcodeTypes.UPCA_Extension:
				case BarcodeTypes.UPCA_OCR:
				case BarcodeTypes.JAN13_Price:
				case BarcodeTypes.JAN13_Price_Extension:
				case BarcodeTypes.JAN13_Price_OCR:
					foreach (EditDateTimeInfo info in dateTimeInfos) {
						if (info.StartPosition <= data.Length && info.StartPosition + info.Length > data.Length) {
							throw new InvalidCheckDigitReferenceException(DalleTro.Language.ErrorMessage.EditBarcodeDateTimeItemUsedForCheckDigit);
						}
					}
					if (sequenceInfo != null) {
						if (sequenceInfo.StartPosition <= data.Length && sequenceInfo.StartPosition + sequenceInfo.Length > data.Length) {
							throw new InvalidCheckDigitReferenceException(DalleTro.Language.ErrorMessage.EditBarcodeSequenceItemUsedForCheckDigit);
						}
					}
					break;
			}
		}

		#endregion

		#endregion
	}
}
