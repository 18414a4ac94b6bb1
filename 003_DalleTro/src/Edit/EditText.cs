/*
 * Builds the edited string for a text field of a layout, based on the field's data source and the
 * edit mode, and records the outcome in the inherited Text, Result, ErrorMessage and SequenceInfo
 * state. GetPreEditResult runs PerformPreEdit, which yields the raw value. GetEditResult runs
 * PerformEdit, which hands off by DataType to one of the EditText* handlers. It then optionally
 * applies table conversion and a printer-character check, then filling, line-feed conversion and
 * wrapping, and finally CR/LF swapping for device output. Each handler writes the shared state
 * directly and returns whether the later filling and wrapping should run. Wrapping splits text
 * after feedable characters and newlines, rejoins pieces that still fit the field width or
 * per-line count, and cuts pieces that do not.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Drawing;
using DalleTro.Elements;
using DalleTro.Projects;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.Files;

namespace DalleTro.Edit
{
	/// <summary>
	/// テキストフィールド編集
	/// </summary>
	public class EditText : EditField, IEditExChar
	{
		/// <summary>
		/// External-character entries for the edited text. The join and reference paths clear and
		/// refill this list, the ExChar path lets EditExChar write into it, and EditAutoReturn
		/// passes it to width measurement.
		/// </summary>
		private IList<EditExCharInfo> mExCharInfos;

		/// <summary>
		/// EditText クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="text">テキストフィールド</param>
		/// <param name="mode">編集モード</param>
		protected EditText(LayoutItemText text, LayoutItem.EditMode mode)
			: base(text, mode)
		{
			// Created once and never reassigned, so the reference returned by ExCharInfos stays
			// valid for the life of the instance.
			mExCharInfos = new List<EditExCharInfo>();
		}

		/// <summary>
		/// 外字情報
		/// </summary>
		public IList<EditExCharInfo> ExCharInfos
		{
			get
			{
				// Returns the live list, not a copy, so a caller that modifies it changes this
				// instance's state.
				return mExCharInfos;
			}
		}

		/// <summary>
		/// テキストフィールドの編集結果取得
		/// </summary>
		/// <returns>テキストフィールド</returns>
		/// <param name="text">テキストフィールド</param>
		/// <param name="mode">編集モード</param>
		public static EditText GetPreEditResult(LayoutItemText text, LayoutItem.EditMode mode)
		{
			// The constructor is protected, so instances come only from these factories, and each
			// runs exactly one edit pass before it is returned. Failures inside the edit are
			// reported through Result and ErrorMessage.
			EditText o = new EditText(text, mode);
			o.PerformPreEdit();
			return o;
		}

		/// <summary>
		/// テキストフィールドの編集結果取得 
		/// </summary>
		/// <returns>テキストフィールド</returns>
		/// <param name="text">テキストフィールド</param>
		/// <param name="mode">編集モード</param>
		/// <param name="page">ページ番号</param>
		/// <param name="textEditMode">テキスト編集モード</param>
		public static EditText GetEditResult(LayoutItemText text, LayoutItem.EditMode mode, int page, TextEditMode textEditMode)
		{
			EditText o = new EditText(text, mode);
			o.PerformEdit(page, textEditMode);
			return o;
		}

		/// <summary>
		/// 編集の事前処理
		/// </summary>
		protected void PerformPreEdit()
		{
			try
			{
				// Field holds the LayoutItemText passed to the constructor, so this cast matches
				// what the factories accept.
				LayoutItemText text = (LayoutItemText)Field;
				Encoding encoding = text.Encoding;

				switch (text.DataType)
				{
					case DataTypes.Text:
						// Literal text is used unchanged and always counts as complete.
						Text = text.Text;
						Result = EditResultType.Normal;
						break;

					case DataTypes.Input:
						switch (Mode)
						{
							case LayoutItem.EditMode.Preview:
							case LayoutItem.EditMode.TestPrint:
								// In preview and test print, Fixed usage treats the field text as
								// a prefix to the entered value. For example, Text "AB" with
								// InputValue "12" gives "AB12". Otherwise only the entered value
								// is used.
								if(text.TextUseage == TextUseageTypes.Fixed)
								{
									Text = text.Text + text.InputValue;
								}
								else
								{
									Text = text.InputValue;
								}
								break;
							default:
								// In every other mode the input value is ignored and only the
								// field's own text is shown.
								Text = text.Text;
								break;
						}

						// Length is compared in encoded bytes, not characters, so a multibyte
						// character counts more than once. For example, with Length 4 in a
						// single-byte encoding, Fixed text "ABCD" gives 4 >= 4 and Normal, while
						// "ABC" gives Input.
						int tlength = encoding.GetByteCount(Text);
						if ((text.TextUseage == TextUseageTypes.Fixed) && (tlength >= text.Length))
						{
							Result = EditResultType.Normal;
						}
						else
						{
							Result = EditResultType.Input;
						}
						break;

					case DataTypes.BinaryData:
						byte[] bData = text.BinaryData;
						string bText;

						// Null and empty binary data both become an empty string, so decoding only
						// runs on actual bytes.
						if (bData == null)
						{
							bText = string.Empty;
						}
						else if (bData.Length <= 0)
						{
							bText = string.Empty;
						}
						else
						{
							bText = encoding.GetString(bData);
						}

						// Line breaks decoded from the bytes have CR and LF exchanged by SwapCrLf
						// before they are stored.
						Text = SwapCrLf(bText);
						Result = EditResultType.Normal;
						break;

					// Joined, reference, ExChar and any other source produce empty text in the
					// pre-edit pass.
					default:
						Text = string.Empty;
						Result = EditResultType.Normal;
						break;
				}
			}
			catch (Exception ex)
			{
				// Any exception, including one from decoding, becomes an Error result carrying its
				// message. EditTextText, EditTextInput and EditTextReference turn that back into
				// an exception.
				Result = EditResultType.Error;
				ErrorMessage = ex.Message;
			}
		}

		/// <summary>
		/// 編集
		/// </summary>
		/// <param name="page">ページ番号</param>
		/// <param name="textEditMode">テキスト編集モード</param>
		protected void PerformEdit(int page, TextEditMode textEditMode)
		{
			// Kept outside the try because both catch handlers below need the field to build their
			// fallback text.
			LayoutItemText text = (LayoutItemText)Field;

			try
			{
				// Set by the handler. False means the handler already produced final text, such as
				// a command-mode blank or a single external character, and filling and wrapping
				// must not alter it.
				bool doFilling;

				switch (text.DataType)
				{
					case DataTypes.Text:
					case DataTypes.BinaryData:
						doFilling = EditTextText(text, Mode, textEditMode);
						break;

					case DataTypes.Input:
						doFilling = EditTextInput(text, Mode, textEditMode);
						break;

					case DataTypes.Joined:
						doFilling = EditTextJoin(text, text.LayoutFinder, Mode, page);
						break;

					case DataTypes.Reference:
						doFilling = EditTextReference(text, text.LayoutFinder, Mode, page);
						break;

					case DataTypes.ExChar:
						doFilling = EditTextExChar(text, Mode);
						break;

					default:
						// An unknown data type ends in the generic catch below, which stores a
						// blank of FieldLength and an Error result.
						throw new InvalidOperationException(Language.ErrorMessage.EditDataTypeError);
				}

				// TableInput edits, as issued by GetConsoleTableTextName, skip table conversion
				// and the printable check so that Text stays the raw table code.
				if (textEditMode != TextEditMode.TableInput)
				{
					if (text.TableConversion)
					{
						try
						{
							EditTextTable(text, Mode);
						}
						catch (NoTableInputValueException ex)
						{
							// In dump modes, a missing table input on a field still awaiting input
							// is converted into DumpInputDefaultValueRequiredException, which the
							// outer catch turns into placeholder text. Every other case is
							// rethrown and recorded as Error.
							switch (Mode)
							{
								case LayoutItem.EditMode.DumpPreview:
								case LayoutItem.EditMode.DumpPrint:
									if (Result == EditResultType.Input)
									{
										throw new DumpInputDefaultValueRequiredException(ex.Message, ex);
									}
									throw;
								default:
									throw;
							}
						}
						catch (TableDataNotFoundException ex)
						{
							// The same conversion applies when the table lookup found no matching
							// row.
							switch (Mode)
							{
								case LayoutItem.EditMode.DumpPreview:
								case LayoutItem.EditMode.DumpPrint:
									if (Result == EditResultType.Input)
									{
										throw new DumpInputDefaultValueRequiredException(ex.Message, ex);
									}
									throw;
								default:
									throw;
							}
						}
					}

					// 入出力装置の印刷可能文字チェック
					if (text.Printable)
					{
						// The device line-feed string is replaced by "\n" first, so the character
						// check sees line breaks in one form rather than as the device string.
						string chkText = Text;
						string lfString = text.LineFeedString;
						if (!string.IsNullOrEmpty(lfString))
						{
							chkText = chkText.Replace(lfString, "\n");
						}
						// The return value is discarded. An exception thrown here reaches the
						// generic catch below and makes the result Error.
						IsInPrinterFontCharRange(chkText, text);
					}
				}

				// Post-processing runs only for an own edit outside extended-command mode, and
				// only when the handler allowed it. Reference and TableInput edits return the text
				// without filling or wrapping.
				if (doFilling && (Mode != LayoutItem.EditMode.ExCommand) && (textEditMode == TextEditMode.Own))
				{
					// Filling is skipped only when the filling type is AlignRightWithSpace and
					// either a command area is defined or automatic width reduction is both
					// available and switched on. Every other combination pads to Length bytes.
					if ((!text.IsAreaDefinedForCommand &&
						(!text.IsEnabledAutoWidthReduction || !text.AutoWidthReduction)) ||
						(text.Filling != FillingTypes.AlignRightWithSpace))
					{
						Text = EditFilling(Text, text.Filling, text.Length, text.Encoding);
					}
					// The order matters. Device line-feed strings must already be "\n" before
					// EditAutoReturn, because it splits and rejoins lines on "\n".
					Text = EditFeedString(Text, text.LineFeedString);
					Text = EditAutoReturn(Text, text, mExCharInfos, Mode);
				}

				// Extended-command output always has CR and LF swapped. Command, test print and
				// dump print swap only for printer fonts. All other modes keep "\n".
				switch (Mode)
				{
					case LayoutItem.EditMode.ExCommand:
						Text = SwapCrLf(Text);
						break;

					case LayoutItem.EditMode.Command:
					case LayoutItem.EditMode.TestPrint:
					case LayoutItem.EditMode.DumpPrint:
						if (text.FontType == FontTypes.PrinterFont)
						{
							Text = SwapCrLf(Text);
						}
						break;
				}
			}
			catch (DumpInputDefaultValueRequiredException)
			{
				// Dump modes without a usable value get the placeholder from
				// GetDumpDefaultInputValue, which is already padded to Length bytes, so only
				// wrapping is applied here.
				Text = GetDumpDefaultInputValue(text);
				Text = EditAutoReturn(Text, text, mExCharInfos, Mode);

				if ((Mode == LayoutItem.EditMode.DumpPrint) &&
					(text.FontType == FontTypes.PrinterFont))
				{
					Text = SwapCrLf(Text);
				}
				// This result kind is not Normal, so the NoData rule below leaves it alone.
				Result = EditResultType.DumpDefaultInputValue;
			}
			catch (Exception ex)
			{
				// Any other failure leaves a blank of FieldLength made with left-aligned space
				// filling, so the field keeps its size in the output.
				Text = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, text.FieldLength, text.Encoding);
				Result = EditResultType.Error;
				ErrorMessage = ex.Message;
			}

			// 空データならば、データなしとして扱う
			if (string.IsNullOrEmpty(Text) && (Result == EditResultType.Normal))
			{
				// Only a Normal empty result becomes NoData. Input, Error and dump results keep
				// their kind even when the text is empty.
				Result = EditResultType.NoData;
			}

			// These checks are outside the try, so they run after every outcome, including Error
			// and dump placeholders.
			CheckFieldName(text);
			CheckLength(text);
			CheckFont(text, Mode);
			CheckDataSet(text);
			CheckSearchBarcode(text, Mode);
		}

		/// <summary>
		/// テキストの編集処理
		/// </summary>
		/// <returns>前後の補正処理(充てん、改行文字列)の継続可否</returns>
		/// <param name="text">テキストフィールド</param>
		/// <param name="mode">編集モード</param>
		/// <param name="textEditMode">テキスト編集モード</param>
		private bool EditTextText(LayoutItemText text, LayoutItem.EditMode mode, TextEditMode textEditMode)
		{
			// The enabled-type check for Text or BinaryData runs before any value is read.
			switch (text.DataType)
			{
				case DataTypes.Text:
					text.CheckEnabledDataTypeText();
					break;

				case DataTypes.BinaryData:
					text.CheckEnabledDataTypeBinaryData();
					break;
			}

			bool ret;

			if (mode == LayoutItem.EditMode.Command)
			{
				// フィールド内容の設定をするを有効にした場合は、当該ラベルの内容を使わないため、編集結果も空になる。
				if (text.DataSet || text.IsLineFeedEditingOnDevice)
				{
					Text = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, text.Length, text.Encoding);
					ret = false;
				}
				else
				{
					// Otherwise the raw pre-edit value and result are adopted, and a pre-edit
					// Error is rethrown so that PerformEdit's catch records it.
					EditField editField = GetPreEditResult(text, mode);
					Text = editField.Text;
					Result = editField.Result;
					if (Result == EditResultType.Error)
					{
						throw new InvalidOperationException(editField.ErrorMessage);
					}
					ret = true;
				}
			}
			else
			{
				// Non-command modes take the pre-edit value the same way and always continue to
				// filling and wrapping.
				EditField editField = GetPreEditResult(text, mode);
				Text = editField.Text;
				Result = editField.Result;
				if (Result == EditResultType.Error)
				{
					throw new InvalidOperationException(editField.ErrorMessage);
				}
				ret = true;
			}

			return ret;
		}

		/// <summary>
		/// 入力の編集処理
		/// </summary>
		/// <returns>前後の補正処理(充てん、改行文字列、ページ数着色)の継続可否</returns>
		/// <param name="text">テキストフィールド</param>
		/// <param name="mode">編集モード</param>
		/// <param name="textEditMode">テキスト編集モード</param>
		private bool EditTextInput(LayoutItemText text, LayoutItem.EditMode mode, TextEditMode textEditMode)
		{
			text.CheckEnabledDataTypeInput();

			bool ret;
			Encoding encoding = text.Encoding;

			if (mode == LayoutItem.EditMode.Command)
			{
				// テキスト固定
				string chText = text.Text;
				// In command mode only a Fixed text that already fills Length bytes is output
				// as-is, with a Normal result. Anything else becomes a blank of FieldLength marked
				// Input. Both cases return false, so neither is padded or wrapped.
				int tlength = encoding.GetByteCount(chText);
				if ((text.TextUseage == TextUseageTypes.Fixed) && (tlength >= text.Length))
				{
					Text = chText;
					Result = EditResultType.Normal;
				}
				else
				{
					Text = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, text.FieldLength, encoding);
					Result = EditResultType.Input;
				}
				ret = false;
			}
			else
			{
				switch (mode)
				{
					case LayoutItem.EditMode.DumpPreview:
					case LayoutItem.EditMode.DumpPrint:
						// In dump modes, a field without a valid dump default throws at once.
						// PerformEdit's catch then substitutes the GetDumpDefaultInputValue
						// placeholder.
						if (!text.IsValidDumpInputDefaultValue)
						{
							throw new DumpInputDefaultValueRequiredException();
						}
						break;
				}

				// プレビュー<・テスト印刷>の場合、記入内容
				EditField editField = GetPreEditResult(text, mode);
				Text = editField.Text;
				Result = editField.Result;
				if (Result == EditResultType.Error)
				{
					throw new InvalidOperationException(editField.ErrorMessage);
				}

				// Without table conversion, the field's own Text property is validated. Fixed text
				// must pass InputCharCheckType. Otherwise a "\n" is rejected unless the input
				// device supports line-feed input. Messages use the property's parameter name with
				// leading spaces removed.
				if (!text.TableConversion)
				{
					PropertyDescriptor prop = TypeDescriptorUtility.GetProperty(text, "Text", false);
					string paramName = PropertyInputCheck.GetParameterName(prop);

					if (text.TextUseage == TextUseageTypes.Fixed)
					{
						PropertyInputCheck.CheckInputCharacterCheckType(text.Text, text.InputCharCheckType, null, paramName);
					}
					else
					{
						InputDeviceInfo inputDeviceInfo = text.InputDeviceInfo;
						bool lineFeedInfoAvailable = ((inputDeviceInfo != null) && inputDeviceInfo.FunctionInfo.IsAvailableLineFeedInput);
						if (!lineFeedInfoAvailable)
						{
							// This tests the field's stored text, not the edited Text set above.
							if (text.Text.Contains ("\n")) {
								string fieldName = paramName.TrimStart(' ');
								string message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputNoReturnCodeError, fieldName);
								throw new InvalidOperationException(message);
							}
						}
					}
				}

				ret = true;
			}
			
			return ret;
		}

		/// <summary>
		/// 差込の編集処理
		/// </summary>
		/// <returns>前後の補正処理(充てん、改行文字列、ページ数着色)の継続可否</returns>
		/// <param name="text">テキストフィールド</param>
		/// <param name="finder">レイアウトアイテム検索情報</param>
		/// <param name="mode">編集モード</param>
		/// <param name="page">ページ番号</param>
		private bool EditTextJoin(LayoutItemText text, LayoutItemFinder finder, LayoutItem.EditMode mode, int page)
		{
			// The join configuration is validated before either branch runs.
			text.CheckEnabledDataTypeJoined();
			CheckJoinItem(text);

			bool ret;
			Encoding encoding = text.Encoding;

			switch (mode)
			{
				case LayoutItem.EditMode.Command:
				case LayoutItem.EditMode.ExCommand:
					// In command modes, the Design-mode edit is run only to raise configuration
					// errors, and its text is discarded. This field then emits a blank of
					// FieldLength with a Normal result and returns false.
					EditField editField = text.GetEditField(LayoutItem.EditMode.Design, page);	// 編集不要な情報を取得
					if (editField.Result == EditResultType.Error)
					{
						throw new InvalidOperationException(editField.ErrorMessage);
					}

					InputDeviceInfo inputDeviceInfo = text.InputDeviceInfo;
					// Sequence info is built from all fields only when the device reports advanced
					// sequence numbering. Otherwise it is set to null.
					bool isAvailableAdvancedSequenceNumber = ((inputDeviceInfo != null) && inputDeviceInfo.ExtendedCommandInfo.IsAdvancedSequenceNumber);
					if (isAvailableAdvancedSequenceNumber)
					{
						SequenceInfo = EditJoinSequence(text, finder.AllFields);
					}
					else
					{
						SequenceInfo = null;
					}

					Text = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, text.FieldLength, encoding);
					Result = EditResultType.Normal;
					ret = false;
					break;

				default:
					IList<EditExCharInfo> exCharInfos;

					// A collection list is created only when the field allows external characters.
					// Otherwise EditJoin receives null.
					if (text.IsEnabledDataTypeExChar)
					{
						exCharInfos = new List<EditExCharInfo>();
					}
					else
					{
						exCharInfos = null;
					}

					bool inputError;

					EncodedString text2 = EditJoin(text, finder, mode, page, exCharInfos, out inputError);

					Text = text2.ToString();

					mExCharInfos.Clear();

					if (exCharInfos != null)
					{
						foreach (EditExCharInfo info in exCharInfos)
						{
							// Each collected entry is recreated against this field from its
							// ExCharNo. If any entry resolves to '\0', the whole edit fails with
							// EditNoExCharError.
							EditExCharInfo tinfo = new EditExCharInfo(info.ExCharNo, text);
							if (tinfo.ExChar == '\0')
							{
								throw new InvalidOperationException(Language.ErrorMessage.EditNoExCharError);
							}
							mExCharInfos.Add(tinfo);
						}
					}

					// The result kind is chosen in priority order: an input error gives Input,
					// then empty text gives NoData, and anything else gives Normal.
					if (inputError)
					{
						Result = EditResultType.Input;
					}
					else if (Text.Length <= 0)
					{
						Result = EditResultType.NoData;
					}
					else
					{
						Result = EditResultType.Normal;
					}

					if (!text.TableConversion)
					{
						// In Preview, a joined value still awaiting input is checked against the
						// printer font. Any failure blanks it to Length bytes instead of failing
						// the edit, because the catch swallows every exception.
						if ((Result == EditResultType.Input) && (mode == LayoutItem.EditMode.Preview))
						{
							try
							{
								string chkText = Text;
								string lfString = text.LineFeedString;
								if (!string.IsNullOrEmpty(lfString))
								{
									chkText = chkText.Replace(lfString, "\n");
								}
								IsInPrinterFontCharRange(chkText, text);
							}
							catch
							{
								Text = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, text.Length, encoding);
							}
						}
					}

					ret = true;
					break;
			}

			return ret;
		}

		/// <summary>
		/// 参照の編集処理
		/// </summary>
		/// <returns>前後の補正処理(充てん、改行文字列、ページ数着色)の継続可否</returns>
		/// <param name="text">テキストフィールド</param>
		/// <param name="finder">レイアウトアイテム検索情報</param>
		/// <param name="mode">編集モード</param>
		/// <param name="page">ページ番号</param>
		private bool EditTextReference(LayoutItemText text, LayoutItemFinder finder, LayoutItem.EditMode mode, int page)
		{
			text.CheckEnabledDataTypeReference();
			CheckReferenceField(text);

			bool ret;
			EditField editField;

			switch (mode)
			{
				case LayoutItem.EditMode.Command:
				case LayoutItem.EditMode.ExCommand:
					// In command modes the Design-mode edit only surfaces configuration errors.
					// Unlike the join path, editing then continues with the referenced field.
					EditField editFieldChk = text.GetEditField(LayoutItem.EditMode.Design, page);	// 編集不要な情報を取得
					if (editFieldChk.Result == EditResultType.Error)
					{
						throw new InvalidOperationException(editFieldChk.ErrorMessage);
					}
					break;
			}

			LayoutItemField field = text.ReferenceField;
			if (field == null)
			{
				throw new InvalidOperationException(Language.ErrorMessage.EditReferenceFieldNotSetError);
			}

			// The handler runs on this instance and writes its Text and Result, but Text, Result
			// and SequenceInfo are overwritten from editField below. What mainly survives is its
			// return value and any exception it throws.
			if (field is LayoutItemText)
			{
				LayoutItemText field2 = (LayoutItemText)field;
				editField = field2.GetEditFieldReference(mode, page);
				switch (field2.DataType)
				{
					case DataTypes.Text:
					case DataTypes.BinaryData:
						ret = EditTextText(field2, mode, TextEditMode.Own);
						break;

					case DataTypes.Input:
						ret = EditTextInput(field2, mode, TextEditMode.Own);
						break;

					case DataTypes.Joined:
						ret = EditTextJoin(field2, finder, mode, page);
						break;

					case DataTypes.Reference:
						// A reference to another reference is followed by recursion.
						ret = EditTextReference(field2, finder, mode, page);
						break;

					case DataTypes.ExChar:
						ret = EditTextExChar(field2, mode);
						break;

					default:
						throw new InvalidOperationException(Language.ErrorMessage.EditDataTypeError);
				}
			}
			else
			{
				editField = field.GetEditField(mode, page);
				// Non-text referenced fields supply their edit result directly, and filling
				// continues in every mode except Command.
				ret = (mode != LayoutItem.EditMode.Command);
			}

			// A dump placeholder from the referenced field is raised again, so this field builds
			// its own placeholder from its own settings in PerformEdit's catch.
			if (editField.Result == EditResultType.DumpDefaultInputValue)
			{
				throw new DumpInputDefaultValueRequiredException();
			}

			Text = editField.Text;
			SequenceInfo = editField.SequenceInfo;
			Result = editField.Result;
			if (Result == EditResultType.Error)
			{
				// Errors are wrapped with the reference field name, with leading spaces trimmed,
				// and the referenced field's message.
				string fieldName = text.ReferenceFieldName.TrimStart(' ');
				string message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.EditReferenceFieldDataError, fieldName, editField.ErrorMessage);
				throw new InvalidOperationException(message);
			}

			if (!text.TableConversion)
			{
				Encoding encoding = text.Encoding;
				// The list is cleared before copying, so nothing written during the handler call
				// above remains. Entries are copied only from an IEditExChar result and recreated
				// against this field, and a '\0' fails the edit.
				IEditExChar editExChar = editField as IEditExChar;
				mExCharInfos.Clear();

				if (editExChar != null)
				{
					foreach (EditExCharInfo info in editExChar.ExCharInfos)
					{
						EditExCharInfo tinfo = new EditExCharInfo(info.ExCharNo, text);
						if (tinfo.ExChar == '\0')
						{
							throw new InvalidOperationException(Language.ErrorMessage.EditNoExCharError);
						}
						mExCharInfos.Add(tinfo);
					}
				}

				// This is the same Preview check as in the join path: an unprintable value
				// awaiting input is blanked instead of failing.
				if ((Result == EditResultType.Input) && (mode == LayoutItem.EditMode.Preview))
				{
					try
					{
						string chkText = Text;
						string lfString = text.LineFeedString;
						if (!string.IsNullOrEmpty(lfString))
						{
							chkText = chkText.Replace(lfString, "\n");
						}
						IsInPrinterFontCharRange(chkText, text);
					}
					catch
					{
						Text = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, text.Length, encoding);
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// 外字の編集処理
		/// </summary>
		/// <returns>前後の補正処理(充てん、改行文字列)の継続可否</returns>
		/// <param name="text">テキストフィールド</param>
		/// <param name="mode">編集モード</param>
		private bool EditTextExChar(LayoutItemText text, LayoutItem.EditMode mode)
		{
			text.CheckEnabledDataTypeExChar();

			IList<EditExCharInfo> exCharInfos;

			// When external characters are enabled, EditExChar receives this instance's own list
			// so the entry is recorded directly. Otherwise it receives null.
			if (text.IsEnabledDataTypeExChar)
			{
				exCharInfos = mExCharInfos;
			}
			else
			{
				exCharInfos = null;
			}

			char ch = EditExChar(text.ExCharNo, text, exCharInfos);

			if (ch == '\0')
			{
				throw new InvalidOperationException(Language.ErrorMessage.EditNoExCharError);
			}
			// The result is exactly one character. Returning false means it is never padded or
			// wrapped.
			Text = new string(ch, 1);
			Result = EditResultType.Normal;

			return false;
		}

		/// <summary>
		/// テーブル変換の処理
		/// </summary>
		/// <param name="text">テキストフィールド</param>
		/// <param name="mode">編集モード</param>
		private void EditTextTable(LayoutItemText text, LayoutItem.EditMode mode)
		{
			Encoding encoding = text.Encoding;
			
			// In command mode no lookup happens. The Design-mode edit only surfaces errors. Unless
			// variable labels are enabled, the source is Text, the text is empty and DataSet is
			// off, the field becomes a blank of FieldLength marked Input. In that special case the
			// handler's Text and Result stay.
			if (mode == LayoutItem.EditMode.Command)
			{
				EditField editField = text.GetEditField(LayoutItem.EditMode.Design);	// 編集不要な情報を取得
				if (editField.Result == EditResultType.Error)
				{
					throw new InvalidOperationException(editField.ErrorMessage);
				}

				// 可変ラベル有効 AND データ元がテキスト AND テキストが空 AND データ未設定の場合以外は入力扱い
				if ((!text.Settings.IsEnabledVariableLabel) ||
					(text.DataType != DataTypes.Text) ||
					(text.Text != string.Empty) ||
					(text.DataSet))
				{
					Text = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, text.FieldLength, encoding);
					Result = EditResultType.Input;
				}
				return;
			}

			int no = text.TableNo;
			ProjectItemFinder projectFinder = text.ProjectFinder;
			// A null finder, an unknown table number or a table that cannot be loaded all end in
			// EditNoTableError.
			ProjectTable projectTable = (projectFinder == null) ? null : projectFinder.GetProjectTable(no);
			Table table = (projectTable == null) ? null : projectTable.GetTable();
			if (table == null)
			{
				throw new InvalidOperationException(Language.ErrorMessage.EditNoTableError);
			}

			InputDeviceInfo inputDeviceInfo = text.InputDeviceInfo;

			if (inputDeviceInfo != null)
			{
				// When device info exists, the table must be enabled for that device, and the
				// message names the table through projectTable.ToString().
				bool isAvailable = inputDeviceInfo.TableInfo.IsEnabled(no);

				if (!isAvailable)
				{
					string table2 = projectTable.ToString();
					string message = string.Format(Language.ErrorMessage.EditTableUnavailable, table2);
					throw new InvalidOperationException(message);
				}
			}

			// テキストフィールドが変換文字列以上の長さであることを印刷時にチェック
			if (text.Length < table.GetMaxLength(projectTable.ColumnIndex))
			{
				throw new InvalidOperationException(Language.ErrorMessage.EditTableLengthError);
			}

			// Extended-command mode skips the lookup and keeps the handler's text.
			if (mode != LayoutItem.EditMode.ExCommand)
			{
				bool isDataJoinOrReference;

				// Joined and Reference sources are flagged to EditTable. Every other source passes
				// false.
				switch (text.DataType)
				{
					case DataTypes.Joined:
					case DataTypes.Reference:
						isDataJoinOrReference = true;
						break;

					default:
						isDataJoinOrReference = false;
						break;
				}

				try
				{
					bool inputError;

					Text = EditTable(no, Text, projectFinder, isDataJoinOrReference, out inputError);

					// An unmatched lookup marks the result Input. In dump modes it also throws
					// TableDataNotFoundException, which the catch below rethrows because the mode
					// is not Preview.
					if (inputError)
					{
						switch (mode)
						{
							case LayoutItem.EditMode.DumpPreview:
							case LayoutItem.EditMode.DumpPrint:
								Result = EditResultType.Input;
								throw new TableDataNotFoundException();
							default:
								Result = EditResultType.Input;
								break;
						}
					}

					// The converted value is padded to Length bytes with the field's own filling
					// type.
					Text = EditFilling(Text, text.Filling, text.Length, encoding);
				}
				catch (NoTableInputValueException)
				{
					// A missing table input clears the text. The exception only propagates in dump
					// modes when the result is already Input, so that PerformEdit can substitute
					// the dump placeholder.
					switch (mode)
					{
						case LayoutItem.EditMode.DumpPreview:
						case LayoutItem.EditMode.DumpPrint:
							if (Result == EditResultType.Input)
							{
								throw;
							}
							Text = string.Empty;
							break;
						default:
							Text = string.Empty;
							break;
					}
				}
				catch (TableDataNotFoundException)
				{
					// A lookup without a matching row is swallowed only in Preview while awaiting
					// input, where the text is cleared. Otherwise it propagates.
					if ((mode == LayoutItem.EditMode.Preview) && (Result == EditResultType.Input))
					{
						Text = string.Empty;
					}
					else
					{
						throw;
					}
				}
			}

			// As in the join and reference paths, in Preview an unprintable value awaiting input
			// is blanked to Length bytes instead of failing.
			if ((Result == EditResultType.Input) && (mode == LayoutItem.EditMode.Preview))
			{
				try
				{
					string chkText = Text;
					string lfString = text.LineFeedString;
					if (!string.IsNullOrEmpty(lfString))
					{
						chkText = chkText.Replace(lfString, "\n");
					}
					IsInPrinterFontCharRange(chkText, text);
				}
				catch
				{
					Text = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, text.Length, encoding);
				}
			}
		}

		/// <summary>
		/// ダンプ印刷用既定値取得
		/// </summary>
		/// <returns>文字列データ</returns>
		/// <param name="text">テキストフィールド</param>
		public static string GetDumpDefaultInputValue(LayoutItemText text)
		{
			// The placeholder is the Fixed text, or empty otherwise, padded up to Length encoded
			// bytes. AlignRightWithZero pads via EditFilling. Other fillings pad with "?" if the
			// printer font family accepts it and with "9" if not. Non-printer fonts always use
			// "?". For example, Length 6 with Fixed "AB", assuming one byte per character, gives
			// tdiff 4 and "AB????" or "AB9999". Text already at or over Length is returned
			// unchanged.
			string t = (text.TextUseage == TextUseageTypes.Fixed) ? text.Text : string.Empty;
			Encoding encoding = text.Encoding;

			int bytes = encoding.GetByteCount(t);
			string ret = t;
			int tdiff = text.Length - bytes;

			if (tdiff > 0)
			{
				string filler;

				FillingTypes filling = text.Filling;

				switch (filling)
				{
					case FillingTypes.AlignRightWithZero:
						filler = EditFilling(string.Empty, filling, tdiff, encoding);
						break;

					default:
						PrinterInfo printerInfo = text.PrinterInfo;
						FontTypes fontType = text.FontType;

						PrinterFontInfo printerFontInfo = ((fontType != FontTypes.PrinterFont) || (printerInfo == null)) ? null : printerInfo.GetFont(text.PrinterFontNo);
						PrinterFontFamilyInfo currentFontFamily = (printerFontInfo == null) ? null : printerFontInfo.FontFamily;

						string charInRange = "?";

						bool valid;

						if (fontType == FontTypes.PrinterFont)
						{
							// A printer font with no resolvable family falls back to "9".
							if (currentFontFamily == null)
							{
								valid = false;
							}
							else
							{
								valid = currentFontFamily.IsInCharRange(charInRange, encoding);
							}
						}
						else
						{
							valid = true;
						}

						string padChar = valid ? charInRange : "9";

						filler = new string(padChar[0], tdiff);
						break;
				}

				ret += filler;
			}

			return ret;
		}

		/// <summary>
		/// 改行文字の補正
		/// </summary>
		/// <returns>補正後の編集済みテキストフィールド用文字列データ</returns>
		/// <param name="text">テキストフィールドの文字列データ</param>
		/// <param name="feedString">入出力装置の改行文字列</param>
		public static string EditFeedString(string text, string feedString)
		{
			// A null or empty feed string leaves the text unchanged. Otherwise every occurrence of
			// it becomes "\n".
			string ret;
			bool feedStringAvailable = false;
			if ((feedString != null) && (feedString.Length > 0))
			{
				feedStringAvailable = true;
			}

			// ＬＦに変換
			if (feedStringAvailable)
			{
				ret = text.Replace(feedString, "\n");
			}
			else
			{
				ret = text;
			}

			return ret;
		}

		/// <summary>
		/// 文字数の補正
		/// </summary>
		/// <returns>補正後の編集済みテキストフィールド用文字列データ</returns>
		/// <param name="text">テキストフィールドの文字列データ</param>
		/// <param name="field">入出力装置の文字数</param>
		/// <param name="exCharInfos">外字情報</param>
		/// <param name="mode">編集モード</param>
		public static string EditAutoReturn(string text, LayoutItemText field, IList<EditExCharInfo> exCharInfos, LayoutItem.EditMode mode)
		{
			// Wrapping is measured with a DCText on a scratch graphics surface when there is no
			// printer font info. Otherwise the printer raster font is used, and in command mode
			// wrapping may be skipped entirely when the device handles area definition or
			// character wrap.
			PrinterInfo printerInfo = field.PrinterInfo;
			InputDeviceInfo inputDeviceInfo = field.InputDeviceInfo;
			bool isPrinterFont = (field.FontType == FontTypes.PrinterFont);
			PrinterFontInfo printerFontInfo = ((printerInfo == null) || !isPrinterFont) ? null : printerInfo.GetFont(field.PrinterFontNo);
			Encoding encoding = field.Encoding;

			string ret;

			if (printerFontInfo == null)
			{
				// The 1×1 bitmap exists only to supply a Graphics for text measurement. Nothing is
				// drawn, and the using blocks dispose all three objects.
				using (Bitmap image = new Bitmap(1, 1))
				{
					using (Graphics graphics = Graphics.FromImage(image))
					{
						using (DCText dc = new DCText(graphics))
						{
							dc.Font = field.GetLogFont();
							dc.TextCharacterExtra = field.CharPitchDotPrinterFontExpansion;
							dc.UseLogicalHeight = isPrinterFont;
							dc.UseNormalWidth = isPrinterFont;

							ret = EditAutoReturn(text, field, exCharInfos, dc, null, encoding);
						}
					}
				}
			}
			else
			{
				bool isAvailableAreaDefinition = false;
				if (printerInfo != null)
				{
					// Area definition counts as available when the printer supports it and
					// LineFeedType is Pz. Failing that, it also counts when
					// IsEnabledTextEditingForLorveVelCompatibility is true,
					// TextEditingForLorveVelCompatibility is false and the alignment is not Left.
					isAvailableAreaDefinition = (printerInfo.ModificationInfo.IsAvailableAreaDefinition && (field.LineFeedType == LineFeedTypes.Pz));
					if (!isAvailableAreaDefinition)
					{
						isAvailableAreaDefinition = (field.IsEnabledTextEditingForLorveVelCompatibility && !field.TextEditingForLorveVelCompatibility && (field.HorizontalAlignment != HorizontalAlignmentTypes.Left));
					}
				}

				bool isAvailableCharacterWrap = false;
				if (inputDeviceInfo != null)
				{
					isAvailableCharacterWrap = inputDeviceInfo.ExtendedCommandInfo.IsAvailableCharacterWrap;
				}

				// The text is returned unwrapped only when no per-line character count, line-feed
				// string or feedable characters are configured for the field.
				if ((mode == LayoutItem.EditMode.Command) && isAvailableAreaDefinition && !field.IsEnabledCharsPerLine && !field.IsEnabledLineFeedString && !field.IsEnabledLineFeedableChars)
				{
					// コマンド出力かつ領域定義「有り」かつ編集以外の場合は、編集不要
					ret = text;
				}
				else if ((mode == LayoutItem.EditMode.Command) && isAvailableCharacterWrap && !field.IsEnabledCharsPerLine && !field.IsEnabledLineFeedableChars)
				{
					// コマンド出力かつ拡張コマンドの文字折返しの項目がtrue、かつ1行の文字数指定/AutoCRではない場合は編集せず
					ret = text;
				}
				else
				{
					ret = EditAutoReturn(text, field, exCharInfos, null, printerFontInfo, encoding);
				}
			}

			return ret;
		}

		/// <summary>
		/// 文字数の補正
		/// </summary>
		/// <returns>補正後の編集済みテキストフィールド用文字列データ</returns>
		/// <param name="text">テキストフィールドの文字列データ</param>
		/// <param name="field">入出力装置の文字数</param>
		/// <param name="exCharInfos">外字情報</param>
		/// <param name="dcText">テキストを処理するデバイスコンテキスト</param>
		/// <param name="rasterFontInfo">プリンタフォント情報(指定しない場合はnull)</param>
		/// <param name="encoding">EncodingInfo のコード ページを表す Encoding オブジェクト</param>
		private static string EditAutoReturn(string text, LayoutItemText field, IList<EditExCharInfo> exCharInfos, DCText dcText, PrinterFontInfo rasterFontInfo, Encoding encoding)
		{
			// Every piece from SplitFeedableLines ends in a feedable character or "\n", except
			// possibly the last one.
			List<string> tlines = SplitFeedableLines(text, field.LineFeedableChars);
			Rectangle tfield = field.Rectangle;
			// For vertical text, X/Y and Width/Height are swapped, so the Width tests below
			// measure along the direction the text runs.
			if (field.FontVertical)
			{
				int tint = tfield.X;
				tfield.X = tfield.Y;
				tfield.Y = tint;

				tint = tfield.Width;
				tfield.Width = tfield.Height;
				tfield.Height = tint;
			}
			int tcharsPerLine = field.CharsPerLine;
			bool tautoLineFeed = field.AutoLineFeed;
			int tcharPitch = field.CharPitchDotPrinterFontExpansion;
			int tlineFeedPitch = field.LineFeedPitchDot;
			int taddLineFeedPitch = field.AdditionalLineFeedPitchDot;
			bool tfontVertical = field.FontVertical;
			bool tboldModeWithPrinterFont = field.IsAvailableBoldModeWithSelectedPrinterFont;

			Point boldModeDisplacement;

			if (tboldModeWithPrinterFont)
			{
				boldModeDisplacement = field.GetPrinterFontDisplacement();
			}
			else
			{
				boldModeDisplacement = new Point(0, 0);
			}

			for (int i = 0; i < tlines.Count; i++)
			{
				// Greedy rejoin: piece i absorbs the following pieces while it does not end in
				// "\n", their separately measured widths sum within the field width (with auto
				// line feed), and their lengths sum within CharsPerLine (when positive). For
				// example, with CharsPerLine 10, the pieces "ABCD-", "EFG-", "HIJK" join to
				// "ABCD-EFG-" (9), then stop because 9 + 4 > 10.
				while (i < (tlines.Count - 1))
				{
					bool joinAvailable = !tlines[i].EndsWith("\n", StringComparison.Ordinal);
					if (joinAvailable)
					{
						if (tautoLineFeed)
						{
							Size ts;
							Size ts2;
							if (dcText == null)
							{
								ts = field.GetTextExtentPrinterRasterFont(tlines[i], rasterFontInfo, field.PrinterFontOutlineWidthDot, field.PrinterFontOutlineHeightDot, tcharPitch, true, tlineFeedPitch, taddLineFeedPitch, tfontVertical, encoding);
								ts2 = field.GetTextExtentPrinterRasterFont(tlines[i + 1], rasterFontInfo, field.PrinterFontOutlineWidthDot, field.PrinterFontOutlineHeightDot, tcharPitch, true, tlineFeedPitch, taddLineFeedPitch, tfontVertical, encoding);
							}
							else
							{
								ts = dcText.GetTextExtent(tlines[i], exCharInfos);
								ts2 = dcText.GetTextExtent(tlines[i + 1], exCharInfos);
							}
							// The bold displacement is added to each piece, so the combined width
							// includes it twice.
							ts.Width += Math.Abs(boldModeDisplacement.X);
							ts.Height += Math.Abs(boldModeDisplacement.Y);
							ts2.Width += Math.Abs(boldModeDisplacement.X);
							ts2.Height += Math.Abs(boldModeDisplacement.Y);

							int tsWidthSum = ts.Width + ts2.Width;
							if (tsWidthSum > tfield.Width)
							{
								joinAvailable = false;
							}
						}
						if (tcharsPerLine > 0)
						{
							int tlengthCnt1 = tlines[i].Length;
							int tlengthCnt2 = tlines[i + 1].Length;
							if (tlengthCnt1 + tlengthCnt2 > tcharsPerLine)
							{
								joinAvailable = false;
							}
						}
					}

					if (!joinAvailable)
					{
						break;
					}

					tlines[i] += tlines[i + 1];
					tlines.RemoveAt(i + 1);
				}

				string tmpText = tlines[i];
				// A piece that is still too long after joining is cut, first by TrimByte to
				// CharsPerLine and then by FitStringWidth to the field width.
				if (tcharsPerLine > 0)
				{
					// 1行の最大文字数を超える場合は切捨て
					tmpText = field.PrinterInfo.TrimByte(tmpText, tcharsPerLine, false);
				}

				if (tautoLineFeed)
				{
					// 出力項目幅で文字列を収めるように文字を切り詰めます
					tmpText = FitStringWidth(tmpText, tfield, field, exCharInfos, dcText, rasterFontInfo, encoding);
				}

				// 処理済みの文字数が元の文字数より少ない場合は、改行させる
				if (tmpText.Length < tlines[i].Length)
				{
					// The cut-off remainder becomes the next piece and is handled in the next
					// iteration, so one long run can be split over several lines.
					tlines.Insert(i + 1, tlines[i].Substring(tmpText.Length));
					tlines[i] = tmpText;
				}
			}

			// Every line except the last gets a trailing "\n". The last keeps whatever ending it
			// already had.
			int tlinesCount = tlines.Count;

			// 改行があるラベルは文末に改行を保持し、文へ戻す
			for (int i = 0; i < tlinesCount; i++)
			{
				bool hasReturn = tlines[i].EndsWith("\n", StringComparison.Ordinal);
				if (!hasReturn && (i < (tlinesCount - 1)))
				{
					tlines[i] = tlines[i] + "\n";
				}
			}

			// AutoAdjust pads to MinimumNumberOfLines visible lines by making N - 1 pieces that
			// each end in "\n". For example, N = 3 and a single piece "AB" gives tnum 2, then
			// "AB\n", then "AB\n" + "\n", which is three lines. N of 0 or 1 adds nothing.
			if (field.AutoAdjust)
			{
				int tnum = field.MinimumNumberOfLines;
				if (0 < tnum)
				{
					tnum--;
				}

				// 行数が指定に足りない時は改行を付加して、行数を増やす
				if (tlines.Count <= tnum)
				{
					if (1 <= tlines.Count)
					{
						bool hasReturn = tlines[tlines.Count - 1].EndsWith("\n", StringComparison.Ordinal);
						if (!hasReturn)
						{
							tlines[tlines.Count - 1] = tlines[tlines.Count - 1] + "\n";
						}
					}

					while (tlines.Count < tnum)
					{
						tlines.Add("\n");
					}
				}
			}

			// The pieces already carry their own line breaks, so they are concatenated with no
			// separator.
			string ret2 = string.Empty;
			int tcnt = tlines.Count;

			for (int i = 0; i < tcnt; i++)
			{
				ret2 += tlines[i];
			}

			return ret2;
		}

		/// <summary>
		/// テキストフィールドの名称取得
		/// </summary>
		/// <returns>文字列データ</returns>
		/// <param name="text">テキストフィールド</param>
		public static string GetTextName(LayoutItemText text)
		{
			string name;

			try
			{
				// The table console name of the field, or of its referenced text field, is used
				// when available. Any exception or a null result falls back to the EditFieldName
				// format with the field name.
				if (text.TableConversion)
				{
					name = GetConsoleTableTextName(text);
				}
				else
				{
					LayoutItemText textRef = text.ReferenceField as LayoutItemText;
					if (textRef == null)
					{
						name = null;
					}
					else if (textRef.TableConversion)
					{
						name = GetConsoleTableTextName(textRef);
					}
					else
					{
						name = null;
					}
				}
			}
			catch
			{
				name = null;
			}

			// 名称が取得できない場合はフィールド名を使用
			if (string.IsNullOrEmpty(name))
			{
				string fieldName = text.Name.TrimStart(' ');
				name = string.Format(CultureInfo.InvariantCulture, DisplayString.EditFieldName, fieldName);
			}

			return name;
		}

		/// <summary>
		/// テーブル変換の入出力装置用データ取得
		/// </summary>
		/// <returns>テキストフィールドの名称</returns>
		/// <param name="text">テキストフィールド</param>
		private static string GetConsoleTableTextName(LayoutItemText text)
		{
			string name;
			InputDeviceInfo inputDeviceInfo = text.InputDeviceInfo;

			// The edit runs in Design mode with TableInput, so Text is the raw table code.
			// int.Parse throws on non-numeric text, and GetTextName's catch turns that into the
			// fallback name.
			EditText edited = GetEditResult(text, LayoutItem.EditMode.Design, 1, TextEditMode.TableInput);

			if ((edited.Result != EditResultType.Error) && (inputDeviceInfo != null))
			{
				int tableNo = text.TableNo;
				int tableCode;

				tableCode = int.Parse(edited.Text, CultureInfo.InvariantCulture);

				// A console name is produced only when the device refers to that table code.
				// Otherwise the caller falls back to the field name.
				if (IsReferedTableDataInConsole(tableNo, tableCode, inputDeviceInfo))
				{
					string columnName = inputDeviceInfo.TableInfo.GetColumnName(tableNo);
					name = string.Format(CultureInfo.InvariantCulture, DisplayString.TableConsoleDataFormat, columnName);
				}
				else
				{
					name = null;
				}
			}
			else
			{
				name = null;
			}

			return name;
		}

		/// <summary>
		/// 改行コードを入れ替え
		/// </summary>
		/// <returns>文字列データ</returns>
		/// <param name="text">編集前の文字列データ</param>
		public static string SwapCrLf(string text)
		{
			// Each character is swapped on its own in a single pass, so "\r\n" becomes "\n\r".
			// Applying the method twice restores the original text.
			char[] tc = text.ToCharArray();

			for (int i = 0; i < tc.Length; i++)
			{
				switch (tc[i])
				{
					case '\r':
						tc[i] = '\n';
						break;
					case '\n':
						tc[i] = '\r';
						break;
				}
			}

			return new string(tc);
		}

		/// <summary>
		/// 文字列を折り返し可能文字および\nを含む部分文字列のリストに変換する
		/// </summary>
		/// <return>部分文字列のリスト</return>
		/// <param name="text">対象となる文字列</param>
		/// <param name="feedableChars">折返し可能文字</param>
		protected static List<string> SplitFeedableLines(string text, string feedableChars)
		{
			List<string> parts = new List<string>();

			// Concatenating a null feedableChars gives just "\n". Each delimiter stays at the end
			// of its piece. For example, "AB CD\nE" with " " gives "AB ", "CD\n", "E". Empty text
			// gives an empty list, and a trailing delimiter leaves no empty final piece.
			string splitChars = feedableChars + "\n";
			char[] split = splitChars.ToCharArray();
			int previousIndex = 0;
			int nextIndex = text.IndexOfAny(split, previousIndex);
			while (nextIndex >= 0)
			{
				parts.Add(text.Substring(previousIndex, nextIndex - previousIndex + 1));
				previousIndex = nextIndex + 1;
				if (previousIndex >= text.Length)
				{
					nextIndex = -1;
				}
				else
				{
					nextIndex = text.IndexOfAny(split, previousIndex);
				}
			}

			if (previousIndex < text.Length)
			{
				parts.Add(text.Substring(previousIndex));
			}

			return parts;
		}

		/// <summary>
		/// 文字列データから表示項目枠に収まるように文字を切り詰める
		/// </summary>
		/// <returns>切り詰められた文字列データ</returns>
		/// <param name="text">文字列</param>
		/// <param name="rectField">表示項目枠の情報</param>
		/// <param name="field">テキストフィールドの情報</param>
		/// <param name="exCharInfos">外字情報</param>
		/// <param name="dcText">テキストを処理するデバイスコンテキスト</param>
		/// <param name="rasterFontInfo">プリンタフォント情報(指定しない場合はnull)</param>
		/// <param name="encoding">EncodingInfo のコード ページを表す Encoding オブジェクト</param>
		protected static string FitStringWidth(string text, Rectangle rectField, LayoutItemText field, IList<EditExCharInfo> exCharInfos, DCText dcText, PrinterFontInfo rasterFontInfo, Encoding encoding)
		{
			int tCharPitch = field.CharPitchDotPrinterFontExpansion;
			int tLineFeedPitch = field.LineFeedPitchDot;
			int tAddLineFeedPitch = field.AdditionalLineFeedPitchDot;
			bool tFontVertical = field.FontVertical;
			bool tboldModeWithPrinterFont = field.IsAvailableBoldModeWithSelectedPrinterFont;

			Point boldModeDisplacement;

			if (tboldModeWithPrinterFont)
			{
				boldModeDisplacement = field.GetPrinterFontDisplacement();
			}
			else
			{
				boldModeDisplacement = new Point(0, 0);
			}

			// Growing prefixes are measured one character at a time, treating a surrogate pair as
			// one unit, until the first prefix wider than the field. breakPoint is the start index
			// of the character that overflowed. For example, with 10-dot characters and a 25-dot
			// field, the overflow happens at i = 2, which keeps "AB".
			int tlength = text.Length;
			int breakPoint = -1;

			for (int i = 0; i < tlength && breakPoint < 0; i++)
			{
				bool surrogatePaired;

				if (i + 1 < tlength)
				{
					surrogatePaired = char.IsSurrogatePair(text[i], text[i + 1]);
				}
				else
				{
					surrogatePaired = false;
				}

				string t;
				if (surrogatePaired)
				{
					t = text.Substring(0, i + 2);
				}
				else
				{
					t = text.Substring(0, i + 1);
				}
				Size ts;
				if (dcText == null)
				{
					ts = field.GetTextExtentPrinterRasterFont(t, rasterFontInfo, field.PrinterFontOutlineWidthDot, field.PrinterFontOutlineHeightDot, tCharPitch, true, tLineFeedPitch, tAddLineFeedPitch, tFontVertical, encoding);
				}
				else
				{
					ts = dcText.GetTextExtent(t, exCharInfos);
				}
				ts.Width += Math.Abs(boldModeDisplacement.X);
				ts.Height += Math.Abs(boldModeDisplacement.Y);

				if (ts.Width > rectField.Width)
				{
					breakPoint = i;
				}

				// Skips the low surrogate, so the next prefix never splits a pair.
				if (surrogatePaired)
				{
					i++;
				}
			}

			string t2;

			if (breakPoint >= 0)
			{
				bool surrogatePaired;

				if (text.Length > 1)
				{
					surrogatePaired = char.IsSurrogatePair(text[0], text[1]);
				}
				else
				{
					surrogatePaired = false;
				}

				// At least the first character or surrogate pair is kept even when it alone
				// overflows, so the wrapping loop always makes progress.
				if (surrogatePaired)
				{
					breakPoint = Math.Max(breakPoint, 2);
				}
				else
				{
					breakPoint = Math.Max(breakPoint, 1);
				}
				t2 = text.Substring(0, breakPoint);
			}
			else
			{
				t2 = text;
			}

			return t2;
		}

		/// <summary>
		/// テキスト編集モード
		/// </summary>
		public enum TextEditMode : int
		{
			/// <summary>
			/// 自身のデータを編集
			/// </summary>
			Own,

			/// <summary>
			/// 参照先のデータを編集
			/// </summary>
			Reference,

			/// <summary>
			/// テーブル入力用データの編集
			/// </summary>
			TableInput,
		}
	}
}
