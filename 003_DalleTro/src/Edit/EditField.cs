using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Globalization;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.PrinterInfos;

namespace DalleTro.Edit
{
	/// <summary>
	/// 編集フィールドの基底クラス。
	/// </summary>
	public abstract class EditField
	{
		//--------------------------------------------------
		//  定数定義
		//--------------------------------------------------

		#region 定数定義

		/// <summary>
		/// フィールド複写設定値構造体。
		/// </summary>
		protected struct FieldCopySetting
		{
			/// <summary>
			/// 複写フィールドを取得または設定します。
			/// </summary>
			public LayoutItemField CopyField;

			/// <summary>
			/// 複写開始位置を取得または設定します。<br />
			/// 1～から始まります。
			/// </summary>
			public int CopyStart;

			/// <summary>
			/// 複写長を取得または設定します。
			/// </summary>
			public int CopyLength;

			/// <summary>
			/// 位置合わせ種別を取得または設定します。
			/// </summary>
			public FillingTypes Filling;

			/// <summary>
			/// 結合種別を取得または設定します。
			/// </summary>
			public JoinTypes JoinType;

			/// <summary>
			/// 編集種別を取得または設定します。
			/// </summary>
			public EditTypes EditType;
		}

		/// <summary>
		/// 編集結果種別。
		/// </summary>
		public enum EditResultType
		{
			/// <summary>
			/// 正常。
			/// </summary>
			Normal,

			/// <summary>
			/// データなし。
			/// </summary>
			NoData,

			/// <summary>
			/// 記載内容からの入力が必要。
			/// </summary>
			Input,

			/// <summary>
			/// ダンプ印刷において記載内容からの入力が必要。
			/// </summary>
			DumpDefaultInputValue,

			/// <summary>
			/// エラー。
			/// </summary>
			Error,
		}
		#endregion
		#region メンバ変数及びプロパティ

		/// <summary>
		/// Set only by the constructor; subclasses can read it through Field but cannot replace it.
		/// </summary>
		private LayoutItemField mField;

		/// <summary>
		/// 対象編集フィールドを取得します。
		/// </summary>
		public LayoutItemField Field
		{
			get
			{
				return this.mField;
			}
		}

		/// <summary>
		/// Edit mode fixed at construction and exposed read-only, so one instance edits for one
		/// mode.
		/// </summary>
		private LayoutItem.EditMode mMode;

		/// <summary>
		/// 編集モードを取得します。
		/// </summary>
		public LayoutItem.EditMode Mode
		{
			get
			{
				return this.mMode;
			}
		}

		/// <summary>
		/// Edited text, empty until a subclass stores a result through the protected setter.
		/// </summary>
		private string mText;

		/// <summary>
		/// 文字列値を取得します。
		/// </summary>
		public string Text
		{
			get
			{
				return this.mText;
			}

			protected set
			{
				this.mText = value;
			}
		}

		/// <summary>
		/// Sequence-number placement for the edited text; the constructor leaves it null and only
		/// subclasses can set it.
		/// </summary>
		private EditSequenceInfo mSequenceInfo;

		/// <summary>
		/// 通番情報を取得します。
		/// </summary>
		public EditSequenceInfo SequenceInfo
		{
			get
			{
				return this.mSequenceInfo;
			}

			protected set
			{
				this.mSequenceInfo = value;
			}
		}

		/// <summary>
		/// Outcome of the edit. The instance Check methods below only write Error while the result
		/// is not Error yet, so a later check cannot replace the failure of an earlier one.
		/// </summary>
		private EditResultType mResult;

		/// <summary>
		/// 編集結果種別を取得します。
		/// </summary>
		public EditResultType Result
		{
			get
			{
				return this.mResult;
			}

			protected set
			{
				this.mResult = value;
			}
		}

		/// <summary>
		/// Reason for an Error result; empty until a check or a subclass records one.
		/// </summary>
		private string mErrorMessage;

		/// <summary>
		/// エラーメッセージを取得します。
		/// </summary>
		public string ErrorMessage
		{
			get
			{
				return this.mErrorMessage;
			}

			protected set
			{
				this.mErrorMessage = value;
			}
		}
		#endregion
		#region 初期化

		/// <summary>
		/// 対象編集フィールドと編集モードを指定して初期化します。
		/// </summary>
		/// <param name="field">対象編集フィールドを指定します。</param>
		/// <param name="mode">編集モードを指定します。</param>
		public EditField(LayoutItemField field, LayoutItem.EditMode mode)
		{
			this.mField = field;
			this.mMode = mode;
			this.mText = string.Empty;
			// Starting at NoData rather than Normal means an instance whose subclass never stores
			// a result reports that there is no data.
			this.mResult = EditResultType.NoData;
			this.mErrorMessage = string.Empty;
		}
		#endregion
		#region 編集メソッド

		#region 文字列編集関係

		/// <summary>
		/// 指定のフィールド設定に従って文字列値の編集を行います。
		/// </summary>
		/// <param name="text">編集元の文字列値を指定します。</param>
		/// <param name="type">位置合わせ種別を指定します。</param>
		/// <param name="length">位置合わせ編集を行う場合の論理文字数を指定します。</param>
		/// <param name="encoding">文字列をエンコードするための文字エンコードを指定します。</param>
		/// <returns>編集後の結果文字列値を返します。</returns>
		public static string EditFilling(string text, FillingTypes type, int length,
			Encoding encoding)
		{
			#region 事前チェック

			// NotFill returns the input as it is, even when it is shorter than length, and before
			// the encoding is consulted at all.
			if (type == FillingTypes.NotFill)
			{
				return text;
			}
			#endregion
			#region 位置合わせ処理

			string ret;
			// Length is measured in encoded bytes, while PadRight and PadLeft count characters, so
			// each missing byte adds one pad character. With an encoding where one character takes
			// two bytes, that character gives byteCount 2; with length 5 the text is padded to 1 +
			// 3 = 4 characters, which encode to 5 bytes only if each pad character takes one byte.
			int byteCount = encoding.GetByteCount(text);
			// Text already at or over the target byte count is returned untruncated; cutting a
			// value to size is done by the callers before they fill it.
			if (byteCount >= length)
			{
				return text;
			}

			switch (type)
			{
				case FillingTypes.AlignLeftWithSpace:
					// Left alignment puts the spaces after the text: a two-byte "AB" with length 5
					// becomes "AB" followed by three spaces.
					ret = text.PadRight(text.Length + (length - byteCount));
					break;

				case FillingTypes.AlignRightWithSpace:
					// Right alignment puts the same number of spaces in front of the text instead.
					ret = text.PadLeft(text.Length + (length - byteCount));
					break;

				case FillingTypes.AlignRightWithZero:
					// Zero fill pads on the left with '0' characters: "42" with length 5 becomes
					// "00042".
					ret = text.PadLeft(text.Length + (length - byteCount), '0');
					break;

				default:
					// Any other filling type leaves the text unchanged.
					ret = text;
					break;
			}
			#endregion

			return ret;
		}

		/// <summary>
		/// 指定のフィールド設定に従ってデータの編集を行います。
		/// </summary>
		/// <param name="data">編集元のデータを指定します。</param>
		/// <param name="type">位置合わせ種別を指定します。</param>
		/// <param name="length">位置合わせ編集を行う場合のバイト数を指定します。</param>
		/// <returns>編集後の結果データを返します。</returns>
		public static EncodedString EditFilling(EncodedString data, FillingTypes type, int length)
		{
			#region 事前チェック

			// Same rules as the string overload, but working on an EncodedString whose ByteCount
			// already gives the encoded size.
			if (type == FillingTypes.NotFill)
			{
				return data;
			}

			// When no padding is needed the same instance is returned, so the caller may end up
			// holding the very object it passed in.
			if (data.ByteCount >= length)
			{
				return data;
			}
			#endregion
			#region 位置合わせ処理

			EncodedString ret;
			switch (type)
			{
				case FillingTypes.AlignLeftWithSpace:
				{
					// The pad string has one character per missing byte; a new EncodedString with
					// the data's encoding receives the data and then the spaces.
					string space = new string(' ', length - data.ByteCount);
					ret = new EncodedString(data.Encoding);
					ret.Append(data);
					ret.Append(space);
					break;
				}

				case FillingTypes.AlignRightWithSpace:
				{
					// Right alignment appends the spaces first and the data after them.
					string space = new string(' ', length - data.ByteCount);
					ret = new EncodedString(data.Encoding);
					ret.Append(space);
					ret.Append(data);
					break;
				}

				case FillingTypes.AlignRightWithZero:
				{
					// Zero fill builds the run of '0' characters first: 3 bytes of data with
					// length 6 gives three zeros followed by the data.
					string zero = new string('0', length - data.ByteCount);
					ret = new EncodedString(data.Encoding);
					ret.Append(zero);
					ret.Append(data);
					break;
				}

				default:
					// Unrecognised filling types return the input object itself.
					ret = data;
					break;
			}
			#endregion

			return ret;
		}
		#endregion
		#region 結合関係

		/// <summary>
		/// 指定の対象編集フィールドと編集設定に従って結合編集を行います。
		/// </summary>
		/// <param name="field">対象編集フィールドを指定します。</param>
		/// <param name="finder">項目検索を指定します。</param>
		/// <param name="mode">編集モードを指定します。</param>
		/// <param name="page">ページ数（0～）を指定します。</param>
		/// <param name="exCharInfos">外字情報リストを指定します。</param>
		/// <param name="input">入力文字情報有無を指定します。「真」の場合、入力文字を含んでいます。</param>
		/// <returns>編集結果を返します。</returns>
		public static EncodedString EditJoin(LayoutItemField field, LayoutItemFinder finder,
			LayoutItem.EditMode mode, int page, IList<EditExCharInfo> exCharInfos, out bool input)
		{
			// The reference list is seeded with the target field itself, so a slot that copies
			// back into this field, directly or through other fields, is caught by the Contains
			// check in EditReferenceField as a circular reference.
			List<LayoutItemField> referenceFields = new List<LayoutItemField>();
			referenceFields.Add(field);
			bool localInput = false;
			EncodedString ret = null;
			// The private overload takes input by ref; a local that starts at false is passed and
			// then copied to the out parameter, so callers see only what this edit found.
			ret = EditJoin(field, finder, mode, page, referenceFields, exCharInfos, ref localInput);
			input = localInput;
			return ret;
		}

		/// <summary>
		/// 指定の対象編集フィールドと編集設定に従って結合編集を行います。
		/// </summary>
		/// <param name="field">対象編集フィールドを指定します。</param>
		/// <param name="finder">項目検索を指定します。</param>
		/// <param name="mode">編集モードを指定します。</param>
		/// <param name="page">ページ数（0～）を指定します。</param>
		/// <param name="referenceFields">参照元フィールドリストを指定します。</param>
		/// <param name="exCharInfos">外字情報リストを指定します。</param>
		/// <param name="input">入力文字情報有無を指定します。「真」の場合、入力文字を含んでいます。</param>
		/// <returns>編集結果を返します。</returns>
		private static EncodedString EditJoin(LayoutItemField field,  LayoutItemFinder finder,
			LayoutItem.EditMode mode, int page, IList<LayoutItemField> referenceFields,
			IList<EditExCharInfo> exCharInfos, ref bool input)
		{
			#region 初期化処理

			// Segments are appended in slot order into one buffer that uses the target field's
			// encoding.
			EncodedString ret = new EncodedString(field.Encoding);
			bool tableConversion = field.TableConversion;
			// The join fields are resolved once against all fields of the finder; here they only
			// decide whether a Command-mode segment with input data gets the range check.
			IList<LayoutItemField> allFields = finder.AllFields;
			int joinLength = field.Join.Length;
			bool[] joinEnabled = field.JoinEnabled;
			JoinTypes[] joinTypes = field.JoinType;
			LayoutItemField[] joinFields = field.GetJoinField(allFields);
			#endregion

			try
			{
				#region ループ処理

				// Each slot is edited by the per-slot overload; a disabled slot yields an empty
				// value and so skips the checks below.
				for (int i = 0; i < joinLength; i++)
				{
					bool localInput = false;
					// localInput is reset for each slot so the check decision can look at whether
					// this slot alone drew on input data.
					EncodedString data = EditJoin(field, i, allFields, mode, page,
						referenceFields, exCharInfos, ref localInput);

					// 表変換または結果が空の場合は、オーバーフローだけチェックしない。
					bool checkOverflow;
					// Range checks are skipped for table-converted fields, whose joined text is
					// used as a table registration number by EditReferenceFieldReference, and for
					// empty segments.
					if (tableConversion || data.ByteCount <= 0)
					{
						checkOverflow = false;
					}
					else if (mode == LayoutItem.EditMode.Command && localInput == true)
					{
						// In Command mode a segment that carries input data is checked only when
						// its slot copies a fixed-length Input field; copies from special fields,
						// unresolved slots and every other slot type are left unchecked.
						if (joinEnabled[i] && joinTypes[i] == JoinTypes.FieldCopy)
						{
							// 入力項目からの複写でオーバーフローチェックを行うのは
							// 入力内容を固定長として満たしている場合だけ。
							LayoutItemField field2 = joinFields[i];
							if (field2 == null || (field2 is LayoutItemSpecialField))
							{
								checkOverflow = false;
							}
							else
							{
								checkOverflow =
									(field2.DataType == DataTypes.Input &&
										field2.TextUseage == TextUseageTypes.Fixed);
							}
						}
						else
						{
							checkOverflow = false;
						}
					}
					else
					{
						// Every other non-empty segment, including Command-mode segments without
						// input data, is checked.
						checkOverflow = true;
					}

					// オーバーフローチェックをします。
					if (checkOverflow)
					{
						// 対象編集フィールドから印刷フィールドへ遡って調べます。
						LayoutItemField item;
						// A join field follows its BaseField chain down to the first item that is
						// not a join field, and that item's barcode or font settings decide which
						// characters may be printed.
						if (field is LayoutItemJoinField)
						{
							item = (field as LayoutItemJoinField).BaseField;

							while (item is LayoutItemJoinField)
							{
								item = (item as LayoutItemJoinField).BaseField;
							}
						}
						else
						{
							item = field;
						}

						// A chain that ends in null, or an item that is not printable, skips the
						// range check.
						if (item != null && item.Printable)
						{
							// 印刷可能アイテムなのでフォント文字範囲チェックを行います。
							if (item is LayoutItemBarcode)
							{
								// Barcodes get the barcode character check, and OCR barcodes
								// additionally have their text checked against the printer font.
								LayoutItemBarcode barcode = item as LayoutItemBarcode;
								EditBarcode.IsInBarcodeCharRange(data, barcode);
								if (barcode.OCR)
								{
									string textData = data.ToString();
									EditField.IsInPrinterFontCharRange(textData, barcode);
								}
							}
							else if (item is LayoutItemText)
							{
								// 改行記号を改行文字に置き換えます。
								string textData = data.ToString();
								// The text item's line-feed marker string is replaced by a newline
								// character first, so the marker is checked as a line break rather
								// than as its own characters.
								string lineFeedString = (item as LayoutItemText).LineFeedString;
								if (!string.IsNullOrEmpty(lineFeedString))
								{
									textData = textData.Replace(lineFeedString, "\n");
								}
								EditField.IsInPrinterFontCharRange(textData, item);
							}
							else if (!(item is LayoutItemCommandField ||
									item is LayoutItemSpecialField))
							{
								// プリンタ文字フォントの対象文字か調べます。
								string textData = data.ToString();
								// Command and special fields are never font-checked; other
								// printable items get the printer-font check, whose
								// CharNotInRangePrinterFontException aborts the whole join.
								EditField.IsInPrinterFontCharRange(textData, item);
							}
						}
					}

					// Input is OR-ed across slots, so once any slot reports input data the flag
					// stays true for the caller.
					input = (input || localInput);
					ret.Append(data);
				}
				#endregion
			}
			catch (DumpInputDefaultValueRequiredException)
			{
				#region 代入時エラーメッセージ作成

				// A dump default-value request is only rewritten for table-converted fields: when
				// the slot copy lengths add up to more digits than a registration number may have,
				// a length error naming the digit limit replaces the request.
				if (tableConversion)
				{
					#region 受付番号長による書式エラー

					int registrationNoDigit;
					InputDeviceInfo info = field.InputDeviceInfo;
					if (info == null)
					{
						// Without input device information there is no digit limit, so the
						// comparison below cannot fail.
						registrationNoDigit = Int32.MaxValue;
					}
					else
					{
						registrationNoDigit = info.TableInfo.RecordNoDigit;

						Table table = field.ProjectFinder.GetTable(field.TableNo);
						StringTable stringTable = table as StringTable;
						if ((stringTable != null) &&
							info.TableInfo.IsEnableUserTableDefinition(field.TableNo))
						{
							// A string table enabled for user table definition uses its own
							// record-number digit count instead of the device-wide one.
							registrationNoDigit = stringTable.RecordNoDigit;
						}
					}

					// For example, with 4 digits allowed and two slots copying 3 bytes each, the
					// total of 6 exceeds 4 and the InvalidOperationException reports 4.
					if (field.JoinFieldCopyLengthTotal > registrationNoDigit)
					{
						string exceptionMessage = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditTableRegistrationNoLengthError, registrationNoDigit);
						throw new InvalidOperationException(exceptionMessage);
					}
					#endregion
				}
				#endregion

				// In every other case the original exception is rethrown unchanged, keeping its
				// stack trace.
				throw;
			}

			return ret;
		}

		/// <summary>
		/// 指定の項目インデックスと編集設定に従って結合編集を行います。
		/// </summary>
		/// <param name="field">対象編集フィールドを指定します。</param>
		/// <param name="joinIndex">結合項目インデックスを指定します。</param>
		/// <param name="allFields">指定部の全編集フィールドリストを指定します。</param>
		/// <param name="mode">編集モードを指定します。</param>
		/// <param name="page">ページ数（0～）を指定します。</param>
		/// <param name="referenceFields">参照元フィールドリストを指定します。</param>
		/// <param name="exCharInfos">外字情報リストを指定します。</param>
		/// <param name="input">入力文字情報有無を指定します。「真」の場合、入力文字を含んでいます。</param>
		/// <returns>編集結果を返します。</returns>
		protected static EncodedString EditJoin(LayoutItemField field, int joinIndex,
			IList<LayoutItemField> allFields, LayoutItem.EditMode mode, int page,
			IList<LayoutItemField> referenceFields, IList<EditExCharInfo> exCharInfos,
			ref bool input)
		{
			// A disabled slot contributes an empty value in the target field's encoding.
			EncodedString ret = new EncodedString(field.Encoding);
			if (!field.JoinEnabled[joinIndex])
			{
				return ret;
			}
			JoinTypes joinType = field.JoinType[joinIndex];

			switch (joinType)
			{
				#region 固定文字列
				// Fixed text and price check digit slots both append the slot's fixed text; a null
				// or empty text is treated as missing data.
				case JoinTypes.Text:
				case JoinTypes.PriceCheckDigit:
				{
					string value = field.JoinText[joinIndex];
					if (String.IsNullOrEmpty(value))
					{
						throw new InvalidOperationException(Language.ErrorMessage.EditJoinFixedNoData);
					}
					ret.Append(value);
				}
					break;
				#endregion
				#region バイトデータ
				case JoinTypes.BinaryData:
				{
					// Binary slots append raw bytes; an empty array is rejected as missing data.
					byte[] data = field.JoinBinaryData[joinIndex];
					if (data.Length <= 0)
					{
						throw new InvalidOperationException(Language.ErrorMessage.EditJoinFixedNoData);
					}
					ret.Append(data);
				}
					break;
				#endregion
				#region 外字
				case JoinTypes.ExChar:
				{
					// External characters need a list to register into; EditExChar adds the
					// character unless an entry with the same character and size is already there,
					// and returns the zero character when the number has none.
					if (exCharInfos == null)
					{
						throw new InvalidOperationException(Language.ErrorMessage.EditJoinExCharError);
					}
					char exChar = EditExChar(field.JoinExCharNo[joinIndex], field, exCharInfos);
					if (exChar == '\0')
					{
						throw new InvalidOperationException(Language.ErrorMessage.EditNoExCharError);
					}
					ret.Append(exChar);
				}
					break;
				#endregion
				#region 入力項目複写、フィールド複写
				case JoinTypes.Input:
				case JoinTypes.FieldCopy:
				{
					// Copy start is 1-based; both values are compared against ByteCount when the
					// window is cut below.
					int copyStart = field.JoinFieldCopyStart[joinIndex];
					int copyLength = field.JoinFieldCopyLength[joinIndex];

					// 参照元フィールドリストを削減しないようにコピーを作ります。
					List<LayoutItemField> localReferenceFields =
						new List<LayoutItemField>(allFields);
					bool contains = localReferenceFields.Contains(field);
					// 参照元フィールドリストを削減するフィールドです。
					if (!contains)
					{
						localReferenceFields.Add(field);
					}

					// The slot's source field is resolved against all fields, and an unset source
					// is an error before any value is read.
					LayoutItemField[] joinFields = field.GetJoinField(allFields);
					LayoutItemField refField = joinFields[joinIndex];
					if (refField == null)
					{
						throw new InvalidOperationException(Language.ErrorMessage.EditReferenceFieldNotSetError);
					}
					// The value is read through EditReferenceField with the caller's reference
					// list, which detects cycles and may set input when the source is, or
					// contains, input data.
					EncodedString refValue = EditReferenceField(refField, mode, page,
						referenceFields, exCharInfos, ref input);

					// 値を取得できたけれど値が空文字の場合、印刷情報属性フィールドなら
					// ダミー印刷情報照合チェック可能な値を入れます。
					if (refValue.ByteCount <= 0 &&
						(field is LayoutItemBarcodeOcr) && 
						(refField is LayoutItemBarcode))
					{
						// An OCR barcode copying an empty barcode value takes that barcode's
						// default value from EditBarcode instead, so the later checks have
						// characters to test.
						string ocrValue = EditBarcode.GetDefaultValue(
							refField as LayoutItemBarcode, EditBarcode.BarcodeEditMode.Field);
						refValue.Append(ocrValue);
					}

					// The window is clamped to the value: with a 10-byte value, start 3 and length
					// 5 give index 2 and length 5; start 9 gives length min(5, 2) = 2; start 12
					// gives index 11, past the end, so the length is 0 and the result is empty.
					int index = copyStart - 1;
					int length = copyLength;
					if (index < refValue.ByteCount)
					{
						length = Math.Min(length, refValue.ByteCount - index);
					}
					else
					{
						length = 0;
					}
					refValue = refValue.Substring(index, length);

					// 印刷数からの複写は、最低でも参照される桁数分は
					// 表示されていなければならない。
					if (refField is LayoutItemPrinterNo)
					{
						// In Preview and TestPrint a copy of the printer number must keep at least
						// as many characters as the printer number's own text; a five-character
						// number copied with length 3 is rejected.
						if (mode == LayoutItem.EditMode.Preview ||
							mode == LayoutItem.EditMode.TestPrint)
						{
							if (refField.Text.Length > refValue.ToString().Length)
							{
								string refError = string.Format(
									CultureInfo.InvariantCulture,
									Language.ErrorMessage.EditReferenceFieldLengthOverPrinterNo);
								throw new InvalidOperationException(refError);
							}
						}
					}

					// The fill width is the configured copy length, not the clamped one, so a
					// short value is padded back to copyLength: "7" copied with length 3 becomes
					// "007" under zero fill, but "7" with two trailing spaces in Command and
					// ExCommand modes.
					string editString = refValue.ToString();

					// コマンド編集モードでは対象フィールドの位置合わせ設定を無視し、常に左合わせを行う。
					switch (mode)
					{
						case LayoutItem.EditMode.Command:
						case LayoutItem.EditMode.ExCommand:
							editString = EditField.EditFilling(editString, FillingTypes.AlignLeftWithSpace,
								copyLength, refValue.Encoding);
							break;

						default:
							editString = EditField.EditFilling(editString, field.JoinFilling[joinIndex],
								copyLength, refValue.Encoding);
							break;
					}
					ret.Append(editString);
				}
					break;
				#endregion
				#region ユーザー定義体系フィールド複写
				case JoinTypes.FieldCopyUserDefinition:
				{
					// User-defined copies read the slot's edit type and all its parameters up
					// front; which of them matter depends on the edit type handled below.
					int copyStart = field.JoinFieldCopyStart[joinIndex];
					int copyLength = field.JoinFieldCopyLength[joinIndex];
					EditTypes editType = field.GetJoinFieldCopyEditType(joinIndex);
					int csvColumn = field.GetJoinFieldCopyColumnNumber(joinIndex);
					char delimiter = field.Join[joinIndex].Delimiter;
					string encallosingCharacter = field.Join[joinIndex].EnclosingCharacter;
					string dateFormat = field.GetJoinFieldCopyDateFormat(joinIndex);
					DataCompareTypes compareType = field.GetJoinFieldCopyDataCompareType(joinIndex);
					List<string> compareList = field.GetJoinFieldCopyCompareDataList(joinIndex);
					LayoutFileItemCalculateSettings calculateSettings = field.GetJoinFieldCalculateSettings(joinIndex);
					LayoutItemFinder layoutFinder = field.LayoutFinder;

					// 参照元フィールドリストを削減しないようにコピーを作ります。
					List<LayoutItemField> localReferenceFields =
						new List<LayoutItemField>(allFields);
					bool contains = localReferenceFields.Contains(field);
					// 参照元フィールドリストを削減するフィールドです。
					if (!contains)
					{
						localReferenceFields.Add(field);
					}
					
					// The source is resolved like a plain copy, but only a calculation may leave
					// it unset, because its inputs come from the operators of its expression.
					LayoutItemField[] joinFields = field.GetJoinField(allFields);
					LayoutItemField refField = joinFields[joinIndex];
					// 計算の場合は参照フィールドが未設定でもかまいません。
					if (refField == null && editType != EditTypes.Calculation)
					{
						throw new InvalidOperationException(Language.ErrorMessage.EditReferenceFieldNotSetError);
					}

					InputDeviceInfo inputInfo = field.Settings.InputDeviceInfo;
					EncodedString refValue;
					// When calculations are supported the value starts empty and is produced by
					// RunExpression below; in every other case the source field is read first, as
					// for a plain field copy.
					if (editType == EditTypes.Calculation &&
						inputInfo != null && inputInfo.FormatInfo.JoinUserDefinitionCalculationSupport)
					{
						refValue = new EncodedString(field.Encoding);
					}
					else
					{
						refValue = EditReferenceField(refField, mode, page,
							referenceFields, exCharInfos, ref input);
					}


					// 値を取得できたけれど値が空文字の場合、印刷情報属性フィールドなら
					// ダミー印刷情報照合チェック可能な値を入れます。
					if (refValue.ByteCount <= 0 &&
						(field is LayoutItemBarcodeOcr) &&
						(refField is LayoutItemBarcode))
					{
						string ocrValue = EditBarcode.GetDefaultValue(
							refField as LayoutItemBarcode, EditBarcode.BarcodeEditMode.Field);
						refValue.Append(ocrValue);
					}

					#region データベース分割編集

					// All user-defined editing below happens only when the input device supports
					// user-defined joins; otherwise the source value goes unchanged through the
					// same window and fill.
					if (inputInfo != null && inputInfo.FormatInfo.JoinUserDefinitionSupport)
					{
						if (editType == EditTypes.CSVToFixedLength)
						{
							// The source value is parsed as one comma-separated line and the
							// 1-based column picks a piece: "a,b,c" with column 2 becomes "b". A
							// null parse result counts as no columns.
							List<string> csvDatas = CSVParser.LoadFromLineString(
								refValue.ToString(), CSVParser.Delimiter.Comma);
							if (csvDatas == null)
							{
								csvDatas = new List<string>();
							}

							if (csvDatas.Count > (csvColumn - 1))
							{
								// 参照先番号でCSVのデータ引用
								refValue.SetValue(csvDatas[csvColumn - 1]);
							}
							else
							{
								// A missing column from fixed text is an error whenever the text
								// is not data-set, and in Preview and DumpPreview even when it is.
								if (refField.DataType == DataTypes.Text && refField.DataSet == false ||
									refField.DataType == DataTypes.Text && mode == LayoutItem.EditMode.Preview ||
									refField.DataType == DataTypes.Text && mode == LayoutItem.EditMode.DumpPreview)
								{
									// 固定文字列からCSVデータを取得できない場合はエラー
									string textError = String.Format(CultureInfo.InvariantCulture,
										Language.ErrorMessage.EditJoinCsvDataReferenceError, csvColumn);

									throw new InvalidOperationException(textError);
								}
								else
								{
									//分割編集時にCSVデータの取得に失敗した時、InvalidOperationExceptionをスロー
									bool isError = true;
									// The data-source fields are only consulted when the source is
									// joined.
									IList<LayoutItemField> fields = refField.GetDataSourceFields();

									// A joined source gets an empty value only outside the
									// preview, dump and test-print modes, and only when one of its
									// data-source fields is an Input field or is data-set;
									// otherwise the error below is raised.
									if (refField.DataType == DataTypes.Joined)
									{
										//コマンド時
										if (mode != LayoutItem.EditMode.DumpPreview &&
											mode != LayoutItem.EditMode.Preview &&
											mode != LayoutItem.EditMode.TestPrint && 
											mode != LayoutItem.EditMode.DumpPrint)
										{
											// 結合対象の属性を調べていきます。（「入力」か「データ設定」属性がチェックあり）
											foreach (LayoutItemField field2 in fields)
											{
												if (field2.DataType == DataTypes.Input || field2.DataSet)
												{
													isError = false;
													break;
												}
											}
										}

										if (isError == false)
										{
											refValue.SetValue("");
										}
									}
									else if (refField.DataType == DataTypes.Input)
									{
										//プレビュー、ダンププレビュー以外の時
										if (mode != LayoutItem.EditMode.DumpPreview &&
											mode != LayoutItem.EditMode.Preview &&
											mode != LayoutItem.EditMode.TestPrint &&
											mode != LayoutItem.EditMode.DumpPrint)
										{
											// An Input source becomes empty outside the preview,
											// dump and test-print modes and stays an error within
											// them.
											isError = false;
											refValue.SetValue("");
										}
									}
									else
									{
										// Any other data type, including data-set fixed text
										// outside Preview and DumpPreview, becomes empty without
										// an error.
										isError = false;
										refValue.SetValue("");
									}

									if (isError)
									{
										string error;
										// The message names the column unless nothing was parsed
										// at all, in which case a general incorrect-reference
										// message is used.
										if (csvDatas.Count == 0)
										{
											error = String.Format(CultureInfo.InvariantCulture,
												Language.ErrorMessage.EditJoinCsvDataReferenceIncorrectError);
										}
										else
										{
											error = String.Format(CultureInfo.InvariantCulture,
												Language.ErrorMessage.EditJoinCsvDataReferenceError, csvColumn);
										}

										throw new InvalidOperationException(error);
									}
								}
							}
						}
						else if (editType == EditTypes.NormalizeNumbers)
						{
							// The trimmed value is parsed as a decimal under a culture made from
							// the invariant one with the price decimal separator; only a leading
							// sign and a decimal point are allowed, so thousands separators fail.
							// With '.' as separator, " -012.50 " parses to -12.50, and because
							// decimal keeps its scale, decimal.ToString gives "-12.50" under a
							// current culture that uses '.'.
							string normalString = refValue.ToString().Trim();
							CultureInfo defaultNumberCI = new CultureInfo(string.Empty, true);
							defaultNumberCI.NumberFormat.NumberDecimalSeparator = LayoutItemPrice.DecimalSeparator;
							NumberStyles styles = System.Globalization.NumberStyles.AllowLeadingSign
								| System.Globalization.NumberStyles.AllowDecimalPoint;
							bool isOverFlowConvertZero = false;

							decimal convertNumber;
							try
							{
								convertNumber = decimal.Parse(normalString, styles, defaultNumberCI);
							}
							catch (System.OverflowException)
							{
								// On overflow, layout and preset numbers and names, printer
								// numbers, print quantities and scan data set fields become an
								// empty value; any other source is reported as an overflow.
								if (refField is LayoutItemLayoutNo ||
									refField is LayoutItemPresetNo ||
									refField is LayoutItemLayoutName ||
									refField is LayoutItemPresetName ||
									refField is LayoutItemPrinterNo ||
									refField is LayoutItemPrintQuantity ||
									refField is LayoutItemScanDataSetField)
								{
									//特殊項目を数値変換指定したときは空にします
									convertNumber = new decimal(0);
									isOverFlowConvertZero = true;
								}
								else
								{
									string fieldName = field.FileFieldName.TrimStart(' ');
									string overFlowError = String.Format(CultureInfo.InvariantCulture,
										Language.ErrorMessage.EditNormalizeNumbersOverflowError);

									throw new System.ArgumentException(overFlowError);
								}
							}
							catch(Exception)
							{
								// Any other parse failure follows the same split, with the message
								// naming the target field as not numeric.
								if (refField is LayoutItemLayoutNo ||
									refField is LayoutItemPresetNo ||
									refField is LayoutItemLayoutName ||
									refField is LayoutItemPresetName ||
									refField is LayoutItemPrinterNo ||
									refField is LayoutItemPrintQuantity ||
									refField is LayoutItemScanDataSetField)
								{
									//特殊項目を数値変換指定したときは空にします
									convertNumber = new decimal(0);
									isOverFlowConvertZero = true;
								}
								else
								{
									string fieldName = field.FileFieldName.TrimStart(' ');
									string numericError = String.Format(CultureInfo.InvariantCulture,
										Language.ErrorMessage.InputNotNumericError, fieldName);

									throw new System.ArgumentException(numericError);
								}
							}

							if (normalString != normalString.Trim())
							{
								string fieldName = field.FileFieldName.TrimStart(' ');
								string numericError = String.Format(CultureInfo.InvariantCulture,
									Language.ErrorMessage.InputNotNumericError, fieldName);

								throw new System.ArgumentException(numericError);
							}

							// A tolerated failure yields an empty value rather than "0".
							if (isOverFlowConvertZero)
							{
								refValue.SetValue(string.Empty);
							}
							else
							{
								refValue.SetValue(convertNumber.ToString());
							}
						}
						else if (editType == EditTypes.GetLength)
						{
							// GetLength replaces the value with its own byte count as decimal
							// text, so a 7-byte value becomes "7" before the window and fill are
							// applied.
							refValue.SetValue(refValue.ByteCount.ToString());
						}
						else if (editType == EditTypes.Maximum || editType == EditTypes.Minimum)
						{
							//印刷項目属性編集で、日付、時刻の比較対象、数値の比較対象で「大きい値」と「小さい値を設定するとき」
							if (inputInfo != null && inputInfo.FormatInfo.JoinUserDefinitionMinMaxSupport)
							{
								// Maximum and minimum need their own device support flag; without
								// it the value stays as read. maximumDate holds the name of the
								// compare entry chosen so far, for dates and numbers alike.
								string refString = null;
								string maximumDate = null;

								if (compareType == DataCompareTypes.Date)
								{
									#region 日付の比較

									// Formats containing "WW" or "gggg" are rejected before any
									// parsing.
									if (dateFormat.Contains("WW") ||
										dateFormat.Contains("gggg"))
									{
										string compareError = String.Format(CultureInfo.InvariantCulture,
											Language.ErrorMessage.CompareDateFormatError);
										throw new System.ArgumentException(compareError);
									}

									// The format is turned into a position-to-token map, which
									// checkDateFormat validates, throwing ArgumentException when
									// the combination of tokens is not allowed.
									DateTime compareDate = DateTime.Today;

									//編集候補生成
									SortedDictionary<int, string> replaceDateFormatDictionary = getReplaceDateFormatDictionary(dateFormat);

									//書式チェック
									checkDateFormat(replaceDateFormatDictionary);
									List<string> separatorList = new List<string>();

									// The literal text between tokens is collected as separators:
									// tokens are taken in position order and the remaining format
									// is split at the first occurrence of each. "YYYY/MM/DD" gives
									// "/" and "/"; text after the last token, such as a trailing
									// ".", is kept as a final separator.
									string editDateFormat = dateFormat;
									foreach (KeyValuePair<int,string> separatorItem in replaceDateFormatDictionary)
									{
										string[] rexultString = editDateFormat.Split(new string[] { separatorItem.Value }, 2, StringSplitOptions.None);
										
										if (rexultString[0].Equals(""))
										{
											editDateFormat = rexultString[1];
										}
										else
										{
											separatorList.Add(rexultString[0]);
											editDateFormat = rexultString[1];
										}
									}

									if (!editDateFormat.Equals(""))
									{
										separatorList.Add(editDateFormat);
									}
									string[] editSeparatorList = separatorList.ToArray();

									// Each compare entry is a field name resolved through the
									// layout finder; names that resolve to nothing are skipped.
									foreach (string fieldText in compareList)
									{
										LayoutItemField compareField;
										if (layoutFinder == null)
										{
											compareField = null;
										}
										else
										{
											compareField = (LayoutItemField)layoutFinder.GetLayoutItem(fieldText);
										}

										if (compareField != null)
										{
											//比較対象項目が日時項目の場合、日時項目の書式を日時属性の書式でかならず指定しなければならないようにする。
											if (compareField is LayoutItemDateTime)
											{
												//日時項目を比較対象として割り当てられた対象フィールドの書式を取得する
												string layoutItemDateTimeFormat = "";
												// A date-time compare field must use exactly this
												// format, built from its date format, its delimiter
												// when enabled and its time format: a date format
												// "YYYY/MM/DD", delimiter " " and time format
												// "hh:mm" must match "YYYY/MM/DD hh:mm".
												string layoutItemDateTimeDelimiterFormat = "";
												string layoutItemDate_TimeFormat = "";

												if ((compareField as LayoutItemDateTime).IsEnabledUserDefinedDateFormat)
												{
													layoutItemDateTimeFormat = (compareField as LayoutItemDateTime).UserDefinedDateFormat;
												}
												else
												{
													layoutItemDateTimeFormat = (compareField as LayoutItemDateTime).DateFormat;
												}

												if ((compareField as LayoutItemDateTime).IsEnabledDateTimeDelimiter)
												{
													layoutItemDateTimeDelimiterFormat = (compareField as LayoutItemDateTime).DateTimeDelimiter;
												}

												if ((compareField as LayoutItemDateTime).IsEnabledUserDefinedTimeFormat)
												{
													layoutItemDate_TimeFormat = (compareField as LayoutItemDateTime).UserDefinedTimeFormat;
												}
												else
												{
													layoutItemDate_TimeFormat = (compareField as LayoutItemDateTime).TimeFormat;
												}

												//比較対象の項目の「日時の書式設定」が、一致しないならエラー終了する
												if (!dateFormat.Equals(layoutItemDateTimeFormat + layoutItemDateTimeDelimiterFormat +layoutItemDate_TimeFormat))
												{
													string compareError = String.Format(CultureInfo.InvariantCulture,
														Language.ErrorMessage.CompareDateError);
													throw new System.ArgumentException(compareError);
												}

											}

											// Prices supply their raw text, text items their
											// edit-reference text, and other fields their edit
											// field text for the current mode.
											if (compareField is LayoutItemPrice || compareField is LayoutItemPriceCalcResult)
											{
												refString = compareField.Text;
											}
											else if (compareField is LayoutItemText)
											{
												refString = ((compareField as LayoutItemText).GetEditFieldReference(mode)).Text;
											}
											else
											{
												refString = compareField.GetEditField(mode).Text;
											}

											// Sources whose reference length exceeds 32 are
											// rejected with their name and the limit.
											int referenceLength = compareField.ReferenceFieldLength;
											if (referenceLength > 32)
											{
												string compareError = String.Format(CultureInfo.InvariantCulture,
													Language.ErrorMessage.DateCompareMaxLengthError, fieldText, 32);
												throw new System.ArgumentException(compareError);
											}
											// Empty and all-space values are skipped and can never
											// become the result.
											if (!refString.Equals("") && !refString.Trim(' ').Equals(""))
											{
												DateTime fieldTextDateTime = DateTime.Today;
												// The value is parsed with the same token map and
												// separators as the format.
												try
												{
													//refStringにセットされているフィールド要素を日付項目としてとる
													Dictionary<string, List<string>> targetDictionary = getTargetDictionary(editSeparatorList, refString, replaceDateFormatDictionary);
													fieldTextDateTime = getCompareDateTime(targetDictionary);
												}
												catch (Exception)
												{
													//データ設定をしているか判断します。
													EditField editField = compareField.GetEditField(mode);

													// An unparsable value is an error in Preview, or
													// when the field is not waiting for input, is not
													// data-set and joins no data-set item. Otherwise it
													// is skipped, unless the field is joined, is waiting
													// for input and has an enabled join item that is a
													// date-time field, which is an error too.
													if (mode == LayoutItem.EditMode.Preview ||
														(editField.Result != EditResultType.Input &&
														compareField.DataSet != true &&
														!compareField.GetIsContainDataSetJoinItem(mode)))
													{
														string compareError = String.Format(CultureInfo.InvariantCulture,
															Language.ErrorMessage.CompareDateError);
														throw new System.ArgumentException(compareError);
													}

													//結合属性の中に日時項目を含むとき
													bool isContain2YearDateTimeAttribute = false;
													
													if (compareField.DataType == DataTypes.Joined && editField.Result == EditResultType.Input)
													{
														//指定項目が日時項目を含んでいるかチェックする
														foreach (LayoutFileItemJoin join in compareField.Join)
														{
															// 有効でなければ次へ
															if (!join.Enabled)
															{
																continue;
															}

															// 指定フィールドを見つけていきます。
															LayoutItemField joinField;
															if (layoutFinder == null)
															{
																joinField = null;
															}
															else
															{
																joinField = (LayoutItemField)layoutFinder.GetLayoutItem(join.FieldName);
															}
															if (joinField == null)
															{
																continue;
															}
															if (joinField is LayoutItemDateTime)
															{
																isContain2YearDateTimeAttribute = true;
																break;
															}
														}
														if (isContain2YearDateTimeAttribute == true)
														{
															//日付として正しくないのでエラーとする。
															string compareError = String.Format(CultureInfo.InvariantCulture,
																Language.ErrorMessage.CompareDateError);

															throw new System.ArgumentException(compareError);
														}
													}

													continue;
												}

												// The first parsed value seeds the result; Maximum
												// replaces it only with a strictly later value and
												// Minimum only with a strictly earlier one, so among
												// equal values the earliest entry wins. With entries
												// A, B and C, where C equals A and both are later
												// than B, Maximum picks A and Minimum picks B.
												if (maximumDate == null)
												{
													maximumDate = fieldText;
													compareDate = fieldTextDateTime;
												}
												else if (editType == EditTypes.Maximum)
												{
													if (fieldTextDateTime.CompareTo(compareDate) == 1)
													{
														maximumDate = fieldText;
														compareDate = fieldTextDateTime;
													}
												}
												else if (editType == EditTypes.Minimum)
												{
													if (fieldTextDateTime.CompareTo(compareDate) == -1)
													{
														maximumDate = fieldText;
														compareDate = fieldTextDateTime;
													}
												}
											}
										}

									}
									// The chosen name is resolved again and its text becomes the
									// value; without a finder, or when the name resolves to
									// nothing, the value becomes empty.
									if (layoutFinder == null)
									{
										refField = null;
									}
									else
									{
										refField = (LayoutItemField)layoutFinder.GetLayoutItem(maximumDate);
									}

									if (refField == null)
									{
										refString = "";
									}
									else if (refField is LayoutItemText)
									{
										refString = ((refField as LayoutItemText).GetEditFieldReference(mode)).Text;
									}
									else
									{
										refString = refField.GetEditField(mode).Text;
									}
									// A price winner is re-parsed as a decimal from its trimmed
									// text and written back through decimal.ToString; other
									// winners use their edit text.
									if (refField is LayoutItemPrice ||
										refField is LayoutItemPriceCalcResult)
									{
										string value = refField.Text.Trim();
										CultureInfo defaultNumberCI = new CultureInfo(string.Empty, true);
										defaultNumberCI.NumberFormat.NumberDecimalSeparator = LayoutItemPrice.DecimalSeparator;
										NumberStyles styles = System.Globalization.NumberStyles.AllowLeadingSign
											| System.Globalization.NumberStyles.AllowDecimalPoint;
										decimal convertValue = decimal.Parse(value, styles, defaultNumberCI);
										refValue.SetValue(convertValue.ToString());
									}
									else
									{
										refValue.SetValue(refString);
									}

									if ((maximumDate == null) && (compareList.Count > 0))
									{
										maximumDate = compareList[0];
									}
									#endregion
								}
								else if (compareType == DataCompareTypes.Numeric)
								{
									#region 数値の比較

									// Numbers follow the same pattern as dates: each entry is
									// resolved, read, trimmed of spaces and parsed with the price
									// decimal separator, sign and decimal point only.
									decimal maximumValue = new decimal(0);
									foreach (string fieldText in compareList)
									{
										decimal fieldTextValue = new decimal(0);
										string refString2 = null;

										CultureInfo defaultNumberCI = new CultureInfo(string.Empty, true);
										defaultNumberCI.NumberFormat.NumberDecimalSeparator = LayoutItemPrice.DecimalSeparator;
										NumberStyles styles = System.Globalization.NumberStyles.AllowLeadingSign
											| System.Globalization.NumberStyles.AllowDecimalPoint;
										if (layoutFinder == null)
										{
											refField = null;
										}
										else
										{
											refField = (LayoutItemField)layoutFinder.GetLayoutItem(fieldText);
										}
										if (refField != null)
										{
											if (refField is LayoutItemPrice ||
												refField is LayoutItemPriceCalcResult)
											{
												refString2 = refField.Text;
											}
											else if (refField is LayoutItemText)
											{
												refString2 = ((refField as LayoutItemText).GetEditFieldReference(mode)).Text;
											}
											else
											{
												refString2 = refField.GetEditField(mode).Text;
											}

											// Sources whose reference length exceeds 16 are
											// rejected with their name and the limit.
											int referenceLength = refField.ReferenceFieldLength;
											if (referenceLength > 16)
											{
												string compareError = String.Format(CultureInfo.InvariantCulture,
													Language.ErrorMessage.NumericCompareMaxLengthError, fieldText, 16);
												throw new System.ArgumentException(compareError);
											}

											refString2 = refString2.Trim(' ');
											// Empty values are skipped.
											if (!refString2.Equals(""))
											{
												try
												{
													fieldTextValue = decimal.Parse(refString2, styles, defaultNumberCI);
												}
												catch (Exception)
												{
													//データ設定をしているか判断します。
													EditField editField = refField.GetEditField(mode);

													// A parse failure is an error naming the target
													// field in Preview, or when the source is not
													// waiting for input, not data-set and joins no
													// data-set item; an error naming a date-time source;
													// and, for a joined source waiting for input, an
													// error when an enabled date-time join item's
													// trimmed text does not parse as a decimal.
													// Otherwise the entry is skipped.
													if (mode == LayoutItem.EditMode.Preview ||
														(editField.Result != EditResultType.Input &&
														refField.DataSet != true &&
														!refField.GetIsContainDataSetJoinItem(mode)))
													{
														string fieldName = field.FileFieldName.TrimStart(' ');
														string compareError = String.Format(CultureInfo.InvariantCulture,
															Language.ErrorMessage.InputNotNumericError, fieldName);
														throw new System.ArgumentException(compareError);
													}

													if (refField is LayoutItemDateTime)
													{
														string fieldName = refField.FileFieldName.TrimStart(' ');
														string compareError = String.Format(CultureInfo.InvariantCulture,
															Language.ErrorMessage.InputNotNumericError, fieldName);
														throw new System.ArgumentException(compareError);
													}

													//結合の中の日時項目が数値にならない場合はエラーとする。
													if (refField.DataType == DataTypes.Joined && editField.Result == EditResultType.Input)
													{
														//指定項目が日時項目を含んでいるかチェックする
														foreach (LayoutFileItemJoin join in refField.Join)
														{
															// 有効でなければ次へ
															if (!join.Enabled)
															{
																continue;
															}

															// 指定フィールドを見つけていきます。
															LayoutItemField joinField;
															if (layoutFinder == null)
															{
																joinField = null;
															}
															else
															{
																joinField = (LayoutItemField)layoutFinder.GetLayoutItem(join.FieldName);
															}
															if (joinField == null)
															{
																continue;
															}

															if (joinField is LayoutItemDateTime)
															{
																string item = joinField.GetEditField(mode).Text;

																item = item.Trim();

																decimal value = 0;
																if (decimal.TryParse(item, styles, defaultNumberCI ,out value) == false)
																{
																	string fieldName = refField.FileFieldName.TrimStart(' ');
																	string compareError = String.Format(CultureInfo.InvariantCulture,
																		Language.ErrorMessage.InputNotNumericError, fieldName);

																	throw new System.ArgumentException(compareError);
																}
															}
														}
													}

													continue;
												}

												// Maximum keeps the first largest and Minimum the
												// first smallest: values 5, 12 and 12 give the
												// second entry for Maximum and the first for
												// Minimum.
												if (maximumDate == null)
												{
													maximumDate = fieldText;
													maximumValue = fieldTextValue;
												}
												else if (editType == EditTypes.Maximum)
												{
													if (fieldTextValue > maximumValue)
													{
														maximumDate = fieldText;
														maximumValue = fieldTextValue;
													}
												}
												else if (editType == EditTypes.Minimum)
												{
													if (fieldTextValue < maximumValue)
													{
														maximumDate = fieldText;
														maximumValue = fieldTextValue;
													}
												}
											}
										}
									}

									if (layoutFinder == null)
									{
										refField = null;
									}
									else
									{
										refField = (LayoutItemField)layoutFinder.GetLayoutItem(maximumDate);
									}

									if (refField == null)
									{
										refString = "";
									}
									else if (refField is LayoutItemText)
									{
										refString = ((refField as LayoutItemText).GetEditFieldReference(mode)).Text;
									}
									else
									{
										refString = refField.GetEditField(mode).Text;
									}

									if (refField is LayoutItemPrice ||
										refField is LayoutItemPriceCalcResult)
									{
										string value = refField.Text.Trim();
										CultureInfo defaultNumberCI = new CultureInfo(string.Empty, true);
										defaultNumberCI.NumberFormat.NumberDecimalSeparator = LayoutItemPrice.DecimalSeparator;
										NumberStyles styles = System.Globalization.NumberStyles.AllowLeadingSign
											| System.Globalization.NumberStyles.AllowDecimalPoint;
										decimal convertValue = decimal.Parse(value, styles, defaultNumberCI);

										refValue.SetValue(convertValue.ToString());
									}
									else
									{
										refValue.SetValue(refString);
									}

									// When no entry parsed, the first compare entry is used as the
									// name.
									if ((maximumDate == null) && (compareList.Count > 0))
									{
										maximumDate = compareList[0];
									}

									// The chosen name is written into the slot's join setting, so
									// editing changes the field's configuration as a side effect.
									field.Join[joinIndex].FieldName = maximumDate;
									#endregion
								}
							}
						}
						else if (editType == EditTypes.Calculation && inputInfo != null && inputInfo.FormatInfo.JoinUserDefinitionCalculationSupport)
						{
							#region 計算式対応

							// RunExpression evaluates the slot's expression for this mode and page
							// into refString; a false return throws its error message, and input
							// is passed through by ref.
							string refString = string.Empty;
							string erroMessage = string.Empty;
							if (!field.RunExpression(
								calculateSettings.Expression,
								calculateSettings.ScandExpression,
								calculateSettings.CalculateOperators,
								calculateSettings.OutputCalculateOperators,
								mode, page, out refString, out erroMessage, ref input,
								out _,out _))
							{
								throw new System.ArgumentException(erroMessage);
							}

							refValue.SetValue(refString);
							#endregion
						}
					}
					#endregion

					// Whatever the edit type produced goes through the same 1-based window and
					// copy-length fill as a plain field copy.
					int index = copyStart - 1;
					int length = copyLength;
					if (index < refValue.ByteCount)
					{
						length = Math.Min(length, refValue.ByteCount - index);
					}
					else
					{
						length = 0;
					}
					refValue = refValue.Substring(index, length);

					string editString = refValue.ToString();

					// コマンド編集モードでは対象フィールドの位置合わせ設定を無視し、常に左合わせを行う。
					switch (mode)
					{
						case LayoutItem.EditMode.Command:
						case LayoutItem.EditMode.ExCommand:
							editString = EditField.EditFilling(editString, FillingTypes.AlignLeftWithSpace,
								copyLength, refValue.Encoding);
							break;

						default:
							editString = EditField.EditFilling(editString, field.JoinFilling[joinIndex],
								copyLength, refValue.Encoding);
							break;
					}
					ret.Append(editString);
				}
					break;
				#endregion
				#region その他
				default:
					// Unknown join types are rejected.
					throw new InvalidOperationException(Language.ErrorMessage.EditJoinTypeError);
					#endregion
			}

			return ret;
		}

		/// <summary>
		/// 日付書式から置き換え日付辞書作成
		/// </summary>
		/// <param name="dateFormat">比較対象項目の日時書式</param>
		/// <returns>書式置き換え辞書</returns>
		public static SortedDictionary<int,string> getReplaceDateFormatDictionary(String dateFormat)
		{
			// Maps each character position in the format to the token found there;
			// SortedDictionary keeps the entries in position order, which the callers rely on to
			// walk the format from left to right.
			SortedDictionary<int, string> replaceDateFormatDictionary = new SortedDictionary<int, string>();

			string checkFormat = "";
			int startPoint = 0;

			//日時部分の変数とdateFormat内の一致する語彙をすべてかきだす
			foreach (LayoutItemDateTimePart.DateTimePartTypes dateTimeType in Enum.GetValues(typeof(LayoutItemDateTimePart.DateTimePartTypes)))
			{
				// Six part types are not scanned directly; Year2, Month and AmPmUpperCase are
				// found instead in the shorter-format pass below, after the longer tokens have
				// been blanked out.
				if (dateTimeType == LayoutItemDateTimePart.DateTimePartTypes.Year2 ||
					dateTimeType == LayoutItemDateTimePart.DateTimePartTypes.YearEra ||
					dateTimeType == LayoutItemDateTimePart.DateTimePartTypes.EraName ||
					dateTimeType == LayoutItemDateTimePart.DateTimePartTypes.Month ||
					dateTimeType == LayoutItemDateTimePart.DateTimePartTypes.AmPmUpperCase ||
					dateTimeType == LayoutItemDateTimePart.DateTimePartTypes.DayOfWeekInNumber)
				{
					//使わない
					continue;
				}

				//指定文字列
				checkFormat = LayoutItemDateTimePart.GetFormatString(dateTimeType);

				//格納開始位置
				startPoint = 0;

				// 一致する語彙のすべてを取得して、置き換え検索日付書式に反映させる。
				int checkPoint = dateFormat.IndexOf(checkFormat, startPoint);

				// Every occurrence is recorded; a second token at a position that is already taken
				// makes SortedDictionary.Add throw ArgumentException.
				while (checkPoint > -1)
				{
					// 一致する語彙すべて格納
					replaceDateFormatDictionary.Add(checkPoint, checkFormat);

					//次候補の探索位置
					startPoint = checkPoint + checkFormat.Length;

					//次候補がない場合は-1となる。
					checkPoint = dateFormat.IndexOf(checkFormat, startPoint);
				}

				//短い書式での置き換えも検索する
				if (dateTimeType == LayoutItemDateTimePart.DateTimePartTypes.Year4 ||
					dateTimeType == LayoutItemDateTimePart.DateTimePartTypes.MonthEnglish ||
					dateTimeType == LayoutItemDateTimePart.DateTimePartTypes.AmPmJapanese)
				{
					// For Year4, MonthEnglish and AmPmJapanese the matches are replaced by runs of
					// four, three and four spaces, and the shorter form is searched in that copy
					// so it is not found again inside the longer token.
					string dateFormatTemp = dateFormat;

					if (dateTimeType == LayoutItemDateTimePart.DateTimePartTypes.Year4)
					{
						dateFormatTemp = dateFormatTemp.Replace(checkFormat, "    ");
						checkFormat = LayoutItemDateTimePart.GetFormatString(LayoutItemDateTimePart.DateTimePartTypes.Year2);
					}

					if (dateTimeType == LayoutItemDateTimePart.DateTimePartTypes.MonthEnglish)
					{
						dateFormatTemp = dateFormatTemp.Replace(checkFormat, "   ");
						checkFormat = LayoutItemDateTimePart.GetFormatString(LayoutItemDateTimePart.DateTimePartTypes.Month);
					}

					if (dateTimeType == LayoutItemDateTimePart.DateTimePartTypes.AmPmJapanese)
					{
						dateFormatTemp = dateFormatTemp.Replace(checkFormat, "    ");
						checkFormat = LayoutItemDateTimePart.GetFormatString(LayoutItemDateTimePart.DateTimePartTypes.AmPmUpperCase);
					}

					//格納開始位置
					startPoint = 0;

					// 一致する語彙のすべてを取得して、置き換え検索日付書式に反映させる。
					checkPoint = dateFormatTemp.IndexOf(checkFormat, startPoint);

					while (checkPoint > -1)
					{
						// 一致する語彙すべて格納
						replaceDateFormatDictionary.Add(checkPoint, checkFormat);

						//次候補の探索位置
						startPoint = checkPoint + checkFormat.Length;

						//次候補がない場合は-1となる。
						checkPoint = dateFormatTemp.IndexOf(checkFormat, startPoint);
					}
				}
			}

			//TTTTより後ろの書式は位置を2つ前にずらす
			bool checkOn = false;
			// Every entry after the first "TTTT" is moved two positions earlier, because
			// getTargetDictionary reads "TTTT" as the two-character "TT". For example, "TTTThh:mm"
			// maps TTTT to 0, hh to 4 and mm to 7, and the last two become 2 and 5.
			List<int> deleteKeyIndex = new List<int>();
			List<string> fieldNames = new List<string>();

			foreach (KeyValuePair<int, string> tempDictionary in replaceDateFormatDictionary)
			{
				deleteKeyIndex.Add(tempDictionary.Key);
				fieldNames.Add(tempDictionary.Value);
			}

			// Keys and tokens are copied into lists first because the dictionary is changed while
			// they are walked.
			for (int checkIndex = 0; checkIndex < deleteKeyIndex.Count; checkIndex++)
			{
				if (checkOn)
				{
					string deleteValue = replaceDateFormatDictionary[deleteKeyIndex[checkIndex]];
					replaceDateFormatDictionary.Remove(deleteKeyIndex[checkIndex]);
					replaceDateFormatDictionary.Add(Convert.ToInt32(deleteKeyIndex[checkIndex], CultureInfo.InvariantCulture) - 2, deleteValue);

				}
				else
				{
					if (fieldNames[checkIndex].Equals("TTTT"))
					{
						checkOn = true;
					}
				}
			}

			return replaceDateFormatDictionary;
		}

		/// <summary>
		///	日付書式の組み合わせが正しいかどうかをチェックします。
		/// </summary>
		/// <param name="replaceDateFormatDictionary">日付辞書</param>
		public static void checkDateFormat(SortedDictionary<int,string> replaceDateFormatDictionary)
		{
			// Each flag records one group of tokens: year (YY or YYYY), month (MM or MMM), day
			// (DD), hh, HH, minute (mm), and the AM/PM tokens TT, tt and TTTT.
			bool existYear = false;
			bool existMonth = false;
			bool existDay = false;
			bool existJADay = false;
			bool existTime = false;
			bool existHour = false;
			bool existMinute = false;
			bool exceptForEnglishDay = false;

			//チェック用書式候補
			SortedDictionary<int, string>.ValueCollection valueCollection = replaceDateFormatDictionary.Values;

			// チェック用書式候補を確認して、書式誤りを見つける
			foreach (string formatValue in valueCollection)
			{
				// A second token from the same group, such as YY together with YYYY, and any token
				// outside these groups both raise the same format error.
				switch (formatValue)
				{
					//年
					case "YY":
					case "YYYY":
						if (!existYear)
						{
							existYear = true;
							continue;
						}

						//1回以上同じ変数があれば規定エラーとする
						string yearDuplicate = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.CompareDateFormatError);
						throw new System.ArgumentException(yearDuplicate);

					//月
					case "MM":
					case "MMM":
						if (!existMonth)
						{
							existMonth = true;
							continue;
						}

						//1回以上同じ変数があれば規定エラーとする
						string monthDuplicate = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.CompareDateFormatError);
						throw new System.ArgumentException(monthDuplicate);

					//日
					case "DD":
						if (!existDay)
						{
							existDay = true;
							continue;
						}

						//1回以上同じ変数があれば規定エラーとする
						string dayDuplicate = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.CompareDateFormatError);
						throw new System.ArgumentException(dayDuplicate);

					//時
					case "hh":
						if (!existHour)
						{
							existHour = true;
							continue;
						}

						//1回以上同じ変数があれば規定エラーとする
						string hourDuplicate = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.CompareDateFormatError);
						throw new System.ArgumentException(hourDuplicate);

					//12時
					case "HH":
						if (!existTime)
						{
							existTime = true;
							continue;
						}

						//1回以上同じ変数があれば規定エラーとする
						string timeDuplicate = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.CompareDateFormatError);
						throw new System.ArgumentException(timeDuplicate);

					//分
					case "mm":
						if (!existMinute)
						{
							existMinute = true;
							continue;
						}

						//1回以上同じ変数があれば規定エラーとする
						string minutesDuplicate = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.CompareDateFormatError);
						throw new System.ArgumentException(minutesDuplicate);

					//AM-PM
					case "TT":	
					case "tt":
					case "TTTT":
						if (!existJADay)
						{
							existJADay = true;
							continue;
						}
						else
						{

							//1回以上同じ変数があれば規定エラーとする
							string amPmDuplicate = String.Format(CultureInfo.InvariantCulture,
								Language.ErrorMessage.CompareDateFormatError);
							throw new System.ArgumentException(amPmDuplicate);
						}

					default:

						//対象外の書式は規定エラーとする
						string defaultError =  String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.CompareDateFormatError);
						throw new System.ArgumentException(defaultError);
				}
			}

			//時分を指定できる書式の正当性
			if (existHour && existMinute == true && existJADay == false && existTime == false)
			{
				// Only five time layouts pass: hh with mm, an AM/PM token with HH and mm, hh
				// alone, an AM/PM token with HH, or no time at all; mm alone, or hh with an AM/PM
				// token, is rejected.
				exceptForEnglishDay = true;
			}
			else if (existJADay == true && existTime == true && existMinute == true && existHour == false)
			{
				exceptForEnglishDay = true;
			}
			else if (existHour && existJADay == false && existTime == false && existMinute == false)
			{
				exceptForEnglishDay = true;
			}
			else if (existJADay == true && existTime == true && existHour == false && existMinute == false)
			{
				exceptForEnglishDay = true;
			}
			else if (existJADay == false && existHour == false && existTime == false && existMinute == false)
			{
				exceptForEnglishDay = false;
			}
			else
			{
				//上記以外の時分の組み合わせはだめ
				string hourMinutesError =String.Format(CultureInfo.InvariantCulture,
					Language.ErrorMessage.CompareDateFormatError);
				throw new System.ArgumentException(hourMinutesError);
			}

			//組み合わせとして正しいかの判断
			if (exceptForEnglishDay == true)
			{
				// With a time, the date must be year-month-day, month-day or absent; without a
				// time it must be year, year-month or year-month-day. So "MM/DD" alone fails while
				// "MM/DD hh:mm" passes, and an empty map fails because it has no year.
				if (existYear == true && existMonth == true && existDay == true)
				{
					return;
				}
				if (existMonth == true && existDay == true && existYear == false)
				{
					return;
				}
				if (existDay == false && existMonth == false && existYear == false)
				{
					return;
				}
				//上記以外はだめ
				string japaneseFormatIncorrect = String.Format(CultureInfo.InvariantCulture,
					Language.ErrorMessage.CompareDateFormatError);
				throw new System.ArgumentException(japaneseFormatIncorrect);
			}
			else
			{
				if (existYear == true && existMonth == false && existDay == false)
				{
					return;
				}
				else if (existYear == true && existMonth == true && existDay == false)
				{
					return;
				}
				else if (existYear == true && existMonth == true && existDay == true)
				{
					return;
				}
				//上記以外はだめ
				string englishFormatIncorrect = String.Format(CultureInfo.InvariantCulture,
					Language.ErrorMessage.CompareDateFormatError);

				throw new System.ArgumentException(englishFormatIncorrect);
			}
		}

		/// <summary>
		/// 日付書式から年月日候補辞書を作成します。
		/// </summary>
		/// <param name="separatorList">書式区切り文字列リスト</param>
		/// <param name="inputValue">検査対象値</param>
		/// <param name="replaceDateFormatDictionary">日付辞書</param>
		/// <returns>年月日候補Dictionary</returns>
		public static Dictionary<string, List<string>> getTargetDictionary(string[] separatorList, string inputValue, SortedDictionary<int, string> replaceDateFormatDictionary)
		{
			// Normalises the input into a copy that lines up with the format, then splits that
			// copy back into pieces and gives each piece to a token. sb holds the input not yet
			// read and searchConvertKey the normalised text read so far.
			StringBuilder sb = new StringBuilder(inputValue);

			//置き換え検索拡張子作成用
			string searchConvertKey = "";
			string[] resultString;
			int tempIndex = 0;
			int startIndex = 0;
			List<string> keyList = new List<string>();

			// Positions and tokens are copied into parallel lists so they can be read by index;
			// tokens that touch each other in the format, with no separator between them, are
			// gathered into keyList, and the extra pass after the last token flushes the final
			// group.
			List<int> replaceIndexList = new List<int>();
			List<string> replaceValueList = new List<string>();

			foreach (KeyValuePair<int,string> replaceDateFormatItem in replaceDateFormatDictionary)
			{
				replaceIndexList.Add(replaceDateFormatItem.Key);
				replaceValueList.Add(replaceDateFormatItem.Value);
			}

			//置き換え検索候補を拡張していき、置き換え検索文字列を作成
			for (int index = 0; index < replaceIndexList.Count + 1; index++)
			{
				// A token joins the current group when its format position equals the normalised
				// length read so far plus the widths already in the group; "TTTT" counts as two
				// characters here.
				if ((index != replaceIndexList.Count) && (startIndex == (replaceIndexList[index] - searchConvertKey.Length)))
				{
					//TTTTはTTにする。
					if (replaceValueList[index].Equals("TTTT"))
					{
						keyList.Add("TT");
						startIndex = startIndex + 2;
					}
					else
					{
						keyList.Add(replaceValueList[index]);
						startIndex = startIndex + replaceValueList[index].Length;
					}
				}
				else
				{
					//区切り文字で分割する

					//区切りリストのインデックスを超えたら、分割しないようにする
					if (tempIndex < separatorList.Length)
					{
						// Flushing a group reads the input up to the next separator; once the
						// separators are used up, the whole remaining input is the piece.
						resultString = sb.ToString().Split(new string[] { separatorList[tempIndex] }, 2, StringSplitOptions.None);
					}
					else
					{
						resultString = new string[2];
						resultString[0] = sb.ToString();
						resultString[1] = "";
					}

					//置き換え書式がひとつの場合はそのまま置き換え検索。ふたつ以上の場合は一緒に置き換え検索をする。
					if (keyList.Count == 1)
					{
						//置き換え変更前の最後の文字がスペースの場合は規定エラーとする
						if (resultString[0].Length != resultString[0].TrimEnd(' ').Length)
						{
							string keyListError = String.Format(CultureInfo.InvariantCulture,
								Language.ErrorMessage.CompareDateError);

							throw new System.ArgumentException(keyListError);
						}

						//対象文字列フィールドの長さと置き換え候補キー項目の長さが一致するとき
						if (resultString[0].Length == keyList[0].Length)
						{
							// For a single token, a piece ending in a space has already been
							// rejected; a piece of exactly the token's width has its leading
							// spaces turned into zeros, so " 5" for MM becomes "05".
							for (int substringIndex = 0; substringIndex < keyList[0].Length; substringIndex++)
							{
								if (sb[substringIndex].Equals(' '))
								{
									//先頭から見つかるスペースを0にする。
									sb[substringIndex] = '0';
								}
								else
								{
									break;
								}
							}
						}
						else
						{
							//検索後の置き換え候補長さと、置き換える対象文字列の長さがちがうとき
							if (resultString[0].Length != 0)
							{
								//年の桁数が足りない場合はエラー
								if (keyList[0].Equals("YYYY") || keyList[0].Equals("YY"))
								{
									string wrong2yearDigitError = String.Format(CultureInfo.InvariantCulture,
										Language.ErrorMessage.CompareDateError);

									throw new System.ArgumentException(wrong2yearDigitError);
								}
							}

							// A shorter non-empty piece is rejected for years; for other tokens
							// leading spaces become zeros and one '0' is put in front of a
							// non-empty piece, so "5" for DD becomes "05".
							if (keyList[0].Equals("YYYY") || keyList[0].Equals("YY"))
							{
								for (int substringIndex = 0; substringIndex < keyList[0].Length; substringIndex++)
								{
									if (sb[substringIndex].Equals(' '))
									{
										if (substringIndex > (keyList[0].Length - 1))
										{
											string wrong2yearDigitError = String.Format(CultureInfo.InvariantCulture,
												Language.ErrorMessage.CompareDateError);

											throw new System.ArgumentException(wrong2yearDigitError);
										}
									}
									else
									{
										break;
									}
								}
							}

							//スペースを"0"に置き換える
							for (int substringIndex = 0; substringIndex < keyList[0].Length; substringIndex++)
							{
								if (sb[substringIndex].Equals(' '))
								{
									//先頭から見つかるスペースを0にする。
									sb[substringIndex] = '0';
								}
								else
								{
									break;
								}
							}

							//置き換え候補文字以下である、置き換える対象文字列数に0を追加して位置をあわせる
							if (!resultString[0].Equals(""))
							{
								sb.Insert(0, "0");
							}
						}

						//区切り文字も一緒に置き換え候補に追加して置き換え文字列にする。
						if (tempIndex < separatorList.Length)
						{
							// The normalised token text and its separator move from sb to
							// searchConvertKey; without a separator only the token's width moves.
							searchConvertKey += sb.ToString().Substring(0, (keyList[0].Length + separatorList[tempIndex].Length));

							sb = new StringBuilder(sb.ToString().Substring((keyList[0].Length
								+ separatorList[tempIndex].Length), (sb.Length - (keyList[0].Length +
								separatorList[tempIndex].Length))));
						}
						else
						{
							searchConvertKey += sb.ToString().Substring(0, (keyList[0].Length));

							sb = new StringBuilder(sb.ToString().Substring((keyList[0].Length), (sb.Length - (keyList[0].Length ))));
						}
					}
					else if (keyList.Count > 1)
					{

						//置き換え検索長さを足す
						int searchLength = 0;

						// For several touching tokens the piece must match their total width, each
						// token's slice must not end in a space, a four-digit year must contain no
						// inner space, and then the spaces in the span become zeros, so " 930" for
						// "hhmm" becomes "0930".
						foreach (string searchString in keyList)
						{
							searchLength = searchLength + searchString.Length;
						}

						if (resultString[0].Length == searchLength)
						{
							//置き換え書式の文字配置と一致するかどうか
							int tempLengthIndex = 0;

							for (int i = 0; i < keyList.Count; i++)
							{
								string checkKeyString =
									sb.ToString().Substring(tempLengthIndex, keyList[i].Length);

								//末尾にスペースがある場合はエラー
								if (checkKeyString.Length != checkKeyString.TrimEnd(' ').Length)
								{
									string tooLongError = String.Format(CultureInfo.InvariantCulture,
										Language.ErrorMessage.CompareDateError);

									throw new System.ArgumentException(tooLongError);
								}

								//4桁の年の途中にスペースがある場合はエラー
								if (keyList[i].Equals("YYYY"))
								{
									if(checkKeyString.Trim(' ').Contains(" "))
									{

										string wrong4yearDigitError = String.Format(CultureInfo.InvariantCulture,
											Language.ErrorMessage.CompareDateError);

										throw new System.ArgumentException(wrong4yearDigitError);
									}
								}

								tempLengthIndex = tempLengthIndex + keyList[i].Length;
							}

							//"0"置き換え
							for (int substringIndex = 0; substringIndex < searchLength; substringIndex++)
							{
								if (sb[substringIndex].Equals(' '))
								{
									sb[substringIndex] = '0';
								}
							}
						}
						else if(keyList.Count > 2)
						{
							//置き換え書式の文字配置と一致するかどうか
							int tempLengthIndex = 0;

							for (int i = 0; i < keyList.Count; i++)
							{
								string checkKeyString =
									sb.ToString().Substring(tempLengthIndex, keyList[i].Length);

								//末尾にスペースがある場合はエラー
								if (checkKeyString.Length != checkKeyString.TrimEnd(' ').Length)
								{
									string tooLongError2 = String.Format(CultureInfo.InvariantCulture,
										Language.ErrorMessage.CompareDateError);

									throw new System.ArgumentException(tooLongError2);
								}

								tempLengthIndex = tempLengthIndex + keyList[i].Length;
							}

							//"0"置き換え
							for (int substringIndex = 0; substringIndex < searchLength; substringIndex++)
							{
								if (sb[substringIndex].Equals(' '))
								{
									sb[substringIndex] = '0';
								}
							}

						}
						else if (keyList.Count == 2 && (keyList[0].Equals("TT") || keyList[0].Equals("tt")))
						{
							//（午前午後と時の間に文字を挿入する必要がある）
							if (keyList[1].Equals("HH"))
							{
								// An AM/PM token followed by HH accepts a three-character piece
								// and inserts '0' before the hour, so "AM9" becomes "AM09".
								if (resultString[0].Length != 3)
								{
									string hourMinutesIndexError = String.Format(CultureInfo.InvariantCulture,
										Language.ErrorMessage.CompareDateError);

									throw new System.ArgumentException(hourMinutesIndexError);
								}

								sb.Insert(2, "0");
							}
							else
							{
								//置き換え書式の文字配置と一致するかどうか
								int tempLengthIndex = 0;

								for (int i = 0; i < keyList.Count; i++)
								{
									string checkKeyString =
										sb.ToString().Substring(tempLengthIndex, keyList[i].Length);

									//末尾にスペースがある場合はエラー
									if (checkKeyString.Length != checkKeyString.TrimEnd(' ').Length)
									{
										string tooLongError3 = String.Format(CultureInfo.InvariantCulture,
											Language.ErrorMessage.CompareDateError);

										throw new System.ArgumentException(tooLongError3);
									}

									tempLengthIndex = tempLengthIndex + keyList[i].Length;
								}

								//"0"置き換え
								for (int substringIndex = 0; substringIndex < searchLength; substringIndex++)
								{
									if (sb[substringIndex].Equals(' '))
									{
										sb[substringIndex] = '0';
									}
								}
							}
						}
						else if (keyList.Count == 2 && keyList[0].Equals("HH"))
						{
							// HH followed by an AM/PM token accepts three characters and puts '0'
							// in front, so "9PM" becomes "09PM".
							if (keyList[1].Equals("TT") || keyList[1].Equals("tt"))
							{
								if (resultString[0].Length != 3)
								{
									string hourMinutesIndexError = String.Format(CultureInfo.InvariantCulture,
										Language.ErrorMessage.CompareDateError);

									throw new System.ArgumentException(hourMinutesIndexError);
								}

								sb.Insert(0, "0");
							}
							else
							{
								//置き換え書式の文字配置と一致するかどうか
								int tempLengthIndex = 0;

								for (int i = 0; i < keyList.Count; i++)
								{
									string checkKeyString =
										sb.ToString().Substring(tempLengthIndex, keyList[i].Length);

									//末尾にスペースがある場合はエラー
									if (checkKeyString.Length != checkKeyString.TrimEnd(' ').Length)
									{
										string tooLongError4 = String.Format(CultureInfo.InvariantCulture,
											Language.ErrorMessage.CompareDateError);

										throw new System.ArgumentException(tooLongError4);
									}

									tempLengthIndex = tempLengthIndex + keyList[i].Length;
								}

								//"0"置き換え
								for (int substringIndex = 0; substringIndex < searchLength; substringIndex++)
								{
									if (sb[substringIndex].Equals(' '))
									{
										sb[substringIndex] = '0';
									}
								}
							}

						}
						else
						{
							//置き換え書式の文字配置と一致するかどうか
							int tempLengthIndex = 0;

							for (int i = 0; i < keyList.Count; i++)
							{
								string checkKeyString =
									sb.ToString().Substring(tempLengthIndex, keyList[i].Length);

								//末尾にスペースがある場合はエラー
								if (checkKeyString.Length != checkKeyString.TrimEnd(' ').Length)
								{
									string tooLongError5 = String.Format(CultureInfo.InvariantCulture,
										Language.ErrorMessage.CompareDateError);

									throw new System.ArgumentException(tooLongError5);
								}

								tempLengthIndex = tempLengthIndex + keyList[i].Length;
							}

							//"0"置き換え
							for (int substringIndex = 0; substringIndex < searchLength; substringIndex++)
							{
								if (sb[substringIndex].Equals(' '))
								{
									sb[substringIndex] = '0';
								}
							}
						}

						//区切り文字も一緒に置き換え候補に追加して置き換え文字列にする。
						if (tempIndex < separatorList.Length)
						{
							searchConvertKey += sb.ToString().Substring(0, (searchLength + separatorList[tempIndex].Length));

							sb = new StringBuilder(sb.ToString().Substring((searchLength
								+ separatorList[tempIndex].Length), (sb.Length - (searchLength +
								separatorList[tempIndex].Length))));
						}
						else
						{
							searchConvertKey += sb.ToString().Substring(0, (searchLength));

							sb = new StringBuilder(sb.ToString().Substring(searchLength, (sb.Length - searchLength)));
						}
					}
					else if (resultString[0].Equals(""))
					{
						//置き換え項目がない場合は単に、区切り文字だけ飛ばす
						searchConvertKey += separatorList[tempIndex];

						// With no token before the separator the piece must be empty, and only the
						// separator is copied; text where the format has only a separator is a
						// format error.
						sb = new StringBuilder(sb.ToString().Substring(separatorList[tempIndex].Length, (sb.Length - separatorList[tempIndex].Length)));
					}
					else
					{
						//検索値がないのに文字があるので書式エラー
						string searchKeyError = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.CompareDateError);

						throw new System.ArgumentException(searchKeyError);
					}

					// After a flush the group is reset; if input remains, the same token is looked
					// at again with the next separator, which is how a token that started a new
					// group gets its own turn.
					keyList.Clear();

					startIndex = 0;

					if (!sb.ToString().Equals(""))
					{
						index--;
						tempIndex++;
					}
				}
			}

			// The normalised text is split at each separator in order; a separator that is missing
			// means the input does not follow the format.
			string convertInputValue = searchConvertKey;
			inputValue = searchConvertKey;
			string[] resultStrings = null;
			List<string> finalResult = new List<string>();

			//区切り文字で文字列を取得する
			foreach (string separator in separatorList)
			{
				resultStrings = convertInputValue.Split(new string[] { separator }, 2, StringSplitOptions.None);

				finalResult.Add(resultStrings[0]);

				if (resultStrings.Length < 2)
				{
					string inputAcceptError = String.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.CompareDateError);

					throw new System.ArgumentException(inputAcceptError);
				}

				convertInputValue = resultStrings[1];
			}

			//最後の区切り文字以降の文字列も加えておく
			if (resultStrings == null)
			{
				// Without any separators the text goes through string.Split with an empty
				// separator array, which splits on white space.
				resultStrings = searchConvertKey.Split(separatorList, StringSplitOptions.RemoveEmptyEntries);
			}
			else if(resultStrings.Length > 1)
			{

				finalResult.Add(resultStrings[1]);
				resultStrings = finalResult.ToArray();
			}
			else
			{
				resultStrings = finalResult.ToArray();
			}


			//配列値を項目ごと（年月日時分それぞれ）に分解する
			List<string> dateTimeInputList = new List<string>();

			// Every piece is split again on spaces, so each entry of dateTimeInputList is a run of
			// characters without spaces.
			foreach (string replaceValue in resultStrings)
			{
				string[] convertStringTempValue = replaceValue.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);

				foreach (string convertItem in convertStringTempValue)
				{
					dateTimeInputList.Add(convertItem);
				}
			}

			//年月日候補の日付項目用のディクショナリー
			Dictionary<string, List<string>> dateTimeDictionary = new Dictionary<string, List<string>>();

			//入力がなかった事をあらわす辞書候補
			SortedDictionary<int, string> searchUpDictionary = new SortedDictionary<int, string>(replaceDateFormatDictionary);

			//入力値ごとに日付書式候補を割り当てる
			for (int index = 0; index < dateTimeInputList.Count; ++index)
			{
				// searchUpDictionary holds the tokens that have no value yet; a piece left over
				// after every token has been used is an error.
				string convertValue = dateTimeInputList[index];
				string combinedFormat = "";
				bool isMinus = true;

				//比較する項目
				List<int> keys = new List<int>();

				if (searchUpDictionary.Count == 0)
				{
					string compareKeyError = String.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.CompareDateError);

					throw new System.ArgumentException(compareKeyError);
				}

				// Remaining tokens are taken in position order, adding their widths until the
				// total reaches the piece's length; the token that completes the width gets the
				// matching characters, and every token used for the piece is removed.
				foreach (int key in searchUpDictionary.Keys)
				{
					//TTTTのとき、合わせた文字列に"TT"を足し算する
					if (searchUpDictionary[key].Equals("TTTT"))
					{
						combinedFormat = combinedFormat + "TT";
					}
					else
					{
						combinedFormat = combinedFormat + searchUpDictionary[key];
					}

					string formatValue = searchUpDictionary[key];

					if (formatValue.Equals("TTTT"))
					{
						formatValue = "TT";
					}

					//候補を合わせた文字列の長さが
					//受け取った文字列の長さと同じになった時
					if (combinedFormat.Length == convertValue.Length)
					{
						//全部登録
						keys.Add(key);
						string carryFormatField = convertValue.Substring(combinedFormat.Length - formatValue.Length, formatValue.Length);
						List<string> carryOnFormatList = new List<string>();
						carryOnFormatList.Add(carryFormatField);
						dateTimeDictionary.Add(searchUpDictionary[key], carryOnFormatList);

						//不要な日付項目は削除する。まだ、入力の無い書式だけ残し、次のループへ。
						foreach (int removeKey in keys)
						{
							searchUpDictionary.Remove(removeKey);
						}

						if (index == dateTimeInputList.Count - 1 && index >= dateTimeInputList.Count)
						{
							string carryOnWrongError = String.Format(CultureInfo.InvariantCulture,
								Language.ErrorMessage.CompareDateError);
							throw new System.ArgumentException(carryOnWrongError);
						}

						break;
					}
					else
					{
						// If the first token is already wider than the piece, the piece is
						// left-padded with zeros to the token's width, except for years, which
						// must be complete: "7" for MM becomes "07".
						if (combinedFormat.Length > convertValue.Length)
						{
							if (isMinus == true)
							{
								keys.Add(key);

								List<string> carryNewOnFormatList = new List<string>();

								if (combinedFormat.Equals("YYYY") || combinedFormat.Equals("YY"))
								{
									string wrong2yearDigitError = String.Format(CultureInfo.InvariantCulture,
										Language.ErrorMessage.CompareDateError);

									throw new System.ArgumentException(wrong2yearDigitError);
								}


								carryNewOnFormatList.Add(convertValue.PadLeft(formatValue.Length, '0'));

								dateTimeDictionary.Add(searchUpDictionary[key], carryNewOnFormatList);
							}
							//午前午後と時を続けて指定するとき
							else if(combinedFormat.Equals("TTHH") || combinedFormat.Equals("ttHH"))
							{
								// A two-character AM/PM designator followed by a one-digit hour
								// gets a '0' in front of the digit.
								convertValue = convertValue.Substring(0, 2) + "0" + convertValue.Substring(2, 1);

								//入力された値があるとき
								if (combinedFormat.Length == convertValue.Length)
								{
									//全部登録
									keys.Add(key);
									List<string> carryTimeOnFormatList = new List<string>();
									carryTimeOnFormatList.Add(convertValue.Substring(2, 2).PadLeft(formatValue.Length, '0'));
									dateTimeDictionary.Add(searchUpDictionary[key], carryTimeOnFormatList);
								}
								else
								{
									string carryOnCorrectError = String.Format(CultureInfo.InvariantCulture,
										Language.ErrorMessage.CompareDateError);
									throw new System.ArgumentException(carryOnCorrectError);
								}
							}
							//時と午前午後を続けて指定するとき
							else if (combinedFormat.Equals("HHTT") || combinedFormat.Equals("HHtt"))
							{
								// A one-digit hour followed by a two-character designator gets a
								// '0' in front, and the hour replaces any HH value stored before.
								convertValue = "0" + convertValue.Substring(0,1) + convertValue.Substring(1, 2); 

								//入力された値があるとき
								if (combinedFormat.Length == convertValue.Length)
								{
									//全部登録
									keys.Add(key);
									List<string> carryTimeOnFormatList = new List<string>();
									carryTimeOnFormatList.Add(convertValue.Substring(0, 2));

									//"HH"が重複しないようにしておく
									dateTimeDictionary.Remove("HH"); 

									dateTimeDictionary.Add("HH", carryTimeOnFormatList);
	
									carryTimeOnFormatList = new List<string>();
									carryTimeOnFormatList.Add(convertValue.Substring(2, 2).PadLeft(formatValue.Length, '0'));
									
									dateTimeDictionary.Add(searchUpDictionary[key], carryTimeOnFormatList);
								}
								else
								{
									string carryOnCorrectError = String.Format(CultureInfo.InvariantCulture,
										Language.ErrorMessage.CompareDateError);

									throw new System.ArgumentException(carryOnCorrectError);
								}
							}
							else
							{
								string carryValidateError = String.Format(CultureInfo.InvariantCulture,
									Language.ErrorMessage.CompareDateError);

								throw new System.ArgumentException(carryValidateError);
							}

							//不要な日付項目は削除する。まだ、入力の無い書式だけ残し、次のループへ。
							foreach (int removeKey in keys)
							{
								searchUpDictionary.Remove(removeKey);
							}

							if (index == dateTimeInputList.Count - 1 && index >= dateTimeInputList.Count)
							{
								string carryOnWrongError = String.Format(CultureInfo.InvariantCulture,
									Language.ErrorMessage.CompareDateError);

								throw new System.ArgumentException(carryOnWrongError);
							}

							break;

						}
						else if (combinedFormat.Length < convertValue.Length)
						{
							//		カウント中変換項目長さ		<		入力項目長さ
							//		例）入力項目6文字  DD = 2文字カウント。
							keys.Add(key);
							isMinus = false;

							List<string> carryNewOnFormatList = new List<string>();

							carryNewOnFormatList.Add(convertValue.Substring(convertValue.Length - formatValue.Length, formatValue.Length));

							dateTimeDictionary.Add(searchUpDictionary[key], carryNewOnFormatList);

							if (index == dateTimeInputList.Count - 1 && index >= dateTimeInputList.Count)
							{
								string carryOnCorrectError = String.Format(CultureInfo.InvariantCulture,
									Language.ErrorMessage.CompareDateError);

								throw new System.ArgumentException(carryOnCorrectError);
							}
						}
					}
				}
			}

			//入力の無い書式が残っていればエラー
			if (searchUpDictionary.Count > 0)
			{
				// Tokens left without a value mean the input was incomplete, which is an error.
				string finalError = String.Format(CultureInfo.InvariantCulture,
					Language.ErrorMessage.CompareDateError);

				throw new System.ArgumentException(finalError);
			}

			return dateTimeDictionary;
		}

		/// <summary>
		/// 日付検査
		/// </summary>
		/// <param name="targetDictionary">クリーン済み年月日候補Dictionary</param>
		/// <returns>検索対象比較年月日</returns>
		public static DateTime getCompareDateTime(Dictionary<string, List<string>> targetDictionary)
		{
			// Starts from today's date at midnight, so any part the format lacks keeps today's
			// value, and hour and minute default to zero.
			DateTime dateTimeNow = DateTime.Today;

			//検索後の年月日
			int checkYear = dateTimeNow.Year;
			int checkMonth = dateTimeNow.Month;
			int checkDay = dateTimeNow.Day;
			int checkHour = dateTimeNow.Hour;
			int checkMinute = dateTimeNow.Minute;

			//日本語書式であるか(TTTTがあるとき)
			bool checkIncludeTTTT = targetDictionary.ContainsKey("TTTT");

			//英語書式であるか(TTがあるとき)
			bool checkIncludeTT = targetDictionary.ContainsKey("TT") || targetDictionary.ContainsKey("tt");

			//文字列1　年月日時分の解析用
			string parse1Format = "";
			string parse1Value = "";

			//文字列2　2桁年・24時間の解析用
			string parse2Format = "";
			string parse2Value = "";

			//日本語時間用
			string jaTimeFormat = "";
			string jaTimeValue = "";

			//年月日時分がそろったかの確認フラグ
			bool yearOn = false;
			bool monthOn = false;
			bool dayOn = false;
			bool hourOn = false;
			bool minuteOn = false;

			// Tokens are sorted into three ParseExact strings, each token and value followed by a
			// space: the first takes YYYY, MM, MMM, DD, mm, the AM/PM values and the HH hour, the
			// second takes YY and the hh hour, and the third pairs TTTT with the HH hour for ja-JP
			// parsing.
			foreach (string key in targetDictionary.Keys)
			{
				switch (key)
				{
					case "YYYY":
						yearOn = true;
						foreach (string value in targetDictionary[key])
						{
							parse1Format = parse1Format + "yyyy" + " ";
							parse1Value = parse1Value + value.PadLeft(key.Length, '0') + " ";
						}
						break;

					case "YY":
						yearOn = true;
						foreach (string value in targetDictionary[key])
						{
							parse2Format = parse2Format + "yy" + " ";
							parse2Value = parse2Value + value.PadLeft(key.Length, '0') + " ";
						}
						break;

					case "MM":
						monthOn = true;
						foreach (string value in targetDictionary[key])
						{
							parse1Format = parse1Format + "MM" + " ";
							parse1Value = parse1Value + value.PadLeft(key.Length, '0') + " ";
						}
						break;

					case "MMM":
						monthOn = true;
						foreach (string value in targetDictionary[key])
						{
							parse1Format = parse1Format + "MMM" + " ";
							parse1Value = parse1Value + value.PadLeft(key.Length, '0') + " ";
						}
						break;

					case "DD":
						dayOn = true;
						foreach (string value in targetDictionary[key])
						{
							parse1Format = parse1Format + "dd" + " ";
							parse1Value = parse1Value + value.PadLeft(key.Length, '0') + " ";
						}
						break;

					case "hh":
						hourOn = true;
						foreach (string value in targetDictionary[key])
						{
							// The format token hh is parsed with the .NET pattern HH, a 24-hour
							// hour.
							parse2Format = parse2Format + "HH" + " ";
							parse2Value = parse2Value + value.PadLeft(key.Length, '0') + " ";
						}
						break;

					case "HH":
						hourOn = true;
						foreach (string value in targetDictionary[key])
						{
							// The value "12" is rejected for the token HH, which is parsed with
							// the .NET 12-hour pattern hh.
							if (value == "12")
							{
								//12時は認められてないので規定エラーとする。
								string tommorowTimeError = String.Format(CultureInfo.InvariantCulture,
									Language.ErrorMessage.CompareDateError);
								throw new System.ArgumentException(tommorowTimeError);
							}

							if (checkIncludeTT)
							{
								parse1Format = parse1Format + "hh" + " ";
								parse1Value = parse1Value + value.PadLeft(key.Length, '0') + " ";
							}

							if (checkIncludeTTTT)
							{
								jaTimeFormat = jaTimeFormat + "hh" + " ";
								jaTimeValue = jaTimeValue + value.PadLeft(key.Length, '0') + " ";
							}

							if (!checkIncludeTT && !checkIncludeTTTT )
							{
								parse1Format = parse1Format + "hh" + " ";
								parse1Value = parse1Value + value.PadLeft(key.Length, '0') + " ";
							}
						}
						break;

					case "mm":
						minuteOn = true;
						foreach (string value in targetDictionary[key])
						{
							parse1Format = parse1Format + "mm" + " ";
							parse1Value = parse1Value + value.PadLeft(key.Length, '0') + " ";
						}
						break;

					case "TT":
						foreach (string value in targetDictionary[key])
						{
							// TT accepts exactly "AM" or "PM", and tt exactly "am" or "pm".
							if (!value.Equals("AM") && !value.Equals("PM"))
							{
								string tTtError = String.Format(CultureInfo.InvariantCulture,
									Language.ErrorMessage.CompareDateError);
								throw new System.ArgumentException(tTtError);
							}

							parse1Format = parse1Format + "tt" + " ";
							parse1Value = parse1Value + value.PadLeft(key.Length, '0') + " ";
						}
						break;

					case "tt":
						foreach (string value in targetDictionary[key])
						{
							if (!value.Equals("am") && !value.Equals("pm"))
							{
								string ttError = String.Format(CultureInfo.InvariantCulture,
									Language.ErrorMessage.CompareDateError);
								throw new System.ArgumentException(ttError);
							}

							parse1Format = parse1Format + "tt" + " ";
							parse1Value = parse1Value + value.PadLeft(key.Length, '0') + " ";
						}
						break;

					case "TTTT":

						foreach (string value in targetDictionary[key])
						{
							// TTTT values are parsed with the ja-JP AM/PM designators.
							jaTimeFormat = jaTimeFormat + "tt" + " ";
							jaTimeValue = jaTimeValue + value.PadLeft(2, '0') + " ";
						}
						break;

					default:
						continue;
				}
			}

			//英語書式用カルチャー初期化
			CultureInfo culturalPlaceJapan = new CultureInfo("en-US", true);
			// TwoDigitYearMax becomes the current century followed by 99: if the current year
			// begins with the digits CC, the maximum is CC99, so every two-digit year falls in the
			// current century.
			culturalPlaceJapan.Calendar.TwoDigitYearMax = int.Parse(dateTimeNow.Year.ToString().Substring(0, 2)+ "99");
			DateTime parseDateTime = dateTimeNow;

			//入力した年月日時分の値から日時を求める
			if (parse1Value != "")
			{
				// ParseExact throws on any value that does not fit its format; the callers in
				// EditJoin catch it.
				parseDateTime = DateTime.ParseExact(parse1Value, parse1Format, culturalPlaceJapan);
			}

			//入力した2桁年・24時間の値から日時を求める
			DateTime parse2DateTime = dateTimeNow;

			if (parse2Value != "")
			{
				parse2DateTime = DateTime.ParseExact(parse2Value, parse2Format, culturalPlaceJapan);
			}

			//日本語書式用カルチャー初期化
			CultureInfo culturalPlaceKanji = new CultureInfo("ja-JP", true);

			//日本語時間の値から時を求める
			DateTime jaTimeDateTime = dateTimeNow;
			if (jaTimeValue != "")
			{
				jaTimeDateTime = DateTime.ParseExact(jaTimeValue, jaTimeFormat, culturalPlaceKanji);
			}

			//年月日各項目が一致するか確認する
			if (yearOn)
			{
				// A four-digit year alone or a two-digit year alone sets the year; when both are
				// present they must agree.
				if (!parse2Format.Contains("yy"))
				{
					checkYear = parseDateTime.Year;
				}
				else if (!parse1Format.Contains("yyyy"))
				{
					checkYear = parse2DateTime.Year;
				}
				else
				{
					//両方の年が一致するかどうか？
					if (parseDateTime.Year != parse2DateTime.Year)
					{
						//この場合、規定エラー
						string timeError = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.CompareDateError);
						throw new System.ArgumentException(timeError);
					}
					else
					{
						checkYear = parseDateTime.Year;
					}
				}
			}

			//月が入っていれば
			if (monthOn)
			{
				checkMonth = parseDateTime.Month;
			}

			//日が入っていれば
			if (dayOn)
			{
				checkDay = parseDateTime.Day;
			}

			//時が入っていれば
			if (hourOn)
			{
				// The hour comes from the 12-hour value, else the 24-hour value, else the ja-JP
				// value, and a ja-JP value present beside one of the others must give the same
				// hour.
				if (parse1Format.Contains("hh"))
				{
					checkHour = parseDateTime.Hour;

					if (parse2Format.Contains("hh"))
					{
						//時が2つ該当する場合は規定エラー
						string timeError = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.CompareDateError);

						throw new System.ArgumentException(timeError);
					}

					if (!jaTimeFormat.Equals("") && checkHour != jaTimeDateTime.Hour)
					{
						//日本語時間の入力があるとき、時間が違う場合はエラー
						string timeError = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.CompareDateError);

						throw new System.ArgumentException(timeError);
					}
				}
				else if (parse2Format.Contains("HH"))
				{
					checkHour = parse2DateTime.Hour;

					if (!jaTimeFormat.Equals("") && checkHour != jaTimeDateTime.Hour)
					{
						//日本語時間の入力があるとき、時間が違う場合はエラー
						string timeError = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.CompareDateError);

						throw new System.ArgumentException(timeError);
					}
				}
				else
				{
					checkHour = jaTimeDateTime.Hour;
				}
			}

			//分が入っていれば
			if (minuteOn)
			{
				checkMinute = parseDateTime.Minute;
			}

			// Seconds are always zero; a day that does not exist in the resolved month makes the
			// DateTime constructor throw.
			return new DateTime(checkYear, checkMonth, checkDay, checkHour, checkMinute, 0);
		}

		/// <summary>
		/// 指定の項目インデックスと編集設定に従って結合編集を行います。
		/// </summary>
		/// <param name="field">対象編集フィールドを指定します。</param>
		/// <param name="allFields">指定部の全編集フィールドリストを指定します。</param>
		/// <returns>編集結果を返します。</returns>
		public static IList<EditDateTimeInfo> EditJoinDateTime(LayoutItemField field, IList<LayoutItemField> allFields)
		{
			// Starts with an empty reference list; the overload below adds the field itself before
			// going deeper.
			List<LayoutItemField> referenceFields = new List<LayoutItemField>();
			IList<EditDateTimeInfo> ret = EditJoinDateTime(field, allFields, referenceFields);
			return ret;
		}

		/// <summary>
		/// 指定の項目インデックスと編集設定に従って結合編集を行います。
		/// </summary>
		/// <param name="field">対象編集フィールドを指定します。</param>
		/// <param name="allFields">指定部の全編集フィールドリストを指定します。</param>
		/// <param name="referenceFields">参照元フィールドリストを指定します。</param>
		/// <returns>編集結果を返します。</returns>
		public static IList<EditDateTimeInfo> EditJoinDateTime(LayoutItemField field,
			IList<LayoutItemField> allFields, IList<LayoutItemField> referenceFields)
		{
            // 循環チェック
            if (referenceFields.Contains(field))
            {
                // A field already on the path means the copies loop back on themselves; the error
                // names that field.
                string fieldName = field.Name.TrimStart(' ');
                string circularError = String.Format(CultureInfo.InvariantCulture, 
					Language.ErrorMessage.EditReferenceCircularError, fieldName);
                throw new InvalidOperationException(circularError);
            }

            // 参照元フィールドリストを削減しないようにコピーを作ります。
            List<LayoutItemField> localReferenceFields =
                new List<LayoutItemField>(referenceFields);
            // 参照先フィールドリストを削減するフィールドです。
            localReferenceFields.Add(field);

			// Null and non-joined fields return an empty, writable list; every other field returns
			// a read-only view.
			List<EditDateTimeInfo> ret = new List<EditDateTimeInfo>();
			if (field == null)
			{
				return ret;
			}
			if (field.DataType != DataTypes.Joined)
			{
				return ret;
			}

			// joinOffset is the sum of the copy lengths of the enabled slots before the current
			// one; it advances by each enabled slot's copy length whatever the slot type, while
			// disabled slots do not advance it.
			int joinOffset = 0;
			int joinLength = field.Join.Length;
			bool[] joinEnabled = field.JoinEnabled;
			JoinTypes[] joinTypes = field.JoinType;
			EditTypes[] joinCopyEditTypes = field.JoinFieldCopyEditType;
			LayoutItemField[] joinFields = field.GetJoinField(allFields);
			int[] joinFieldCopyStarts = field.JoinFieldCopyStart;
			int[] joinFieldCopyLengths = field.JoinFieldCopyLength;

			for (int i = 0; i < joinLength; ++i)
			{
				if (!joinEnabled[i])
				{
					continue;
				}

				//日時項目を持つのは、結合項目複写時と、
				//ユーザーデータ設定項目時

				if (joinTypes[i] == JoinTypes.FieldCopy ||
					(joinTypes[i] == JoinTypes.FieldCopyUserDefinition && 
					joinCopyEditTypes[i] == EditTypes.CSVToFixedLength) || 
					(joinCopyEditTypes[i] == EditTypes.NormalizeNumbers) ||
					(joinCopyEditTypes[i] == EditTypes.GetLength))
				{
					// フィールド複写の場合
					LayoutItemField copyField = joinFields[i];
					// Plain copies, CSV splits, and any slot whose edit type is NormalizeNumbers
					// or GetLength are treated as copying a window of another field.
					int offset = joinFieldCopyStarts[i];
					int length = joinFieldCopyLengths[i];

					// A date-time item or part is recorded at copy start plus the offset: after a
					// first slot of length 4, a second slot copying from start 1 records its entry
					// at 5.
					if (copyField is LayoutItemDateTime)
					{
						// 日時項目への参照の場合はそれをそのまま保持
						EditDateTimeInfo timeInfo =
							new EditDateTimeInfo(copyField as LayoutItemDateTime, offset + joinOffset, length);
						ret.Add(timeInfo);
					}
					else if (copyField is LayoutItemDateTimePart)
					{
						// 日時属性への参照
						LayoutItemDateTime dateTimeAttribute = (copyField as LayoutItemDateTimePart).Parent;
						EditDateTimeInfo dateTimeInfo =
							new EditDateTimeInfo(dateTimeAttribute, offset + joinOffset, length);
						ret.Add(dateTimeInfo);
					}
					else
					{
						// それ以外の参照の場合は、その内部に日時項目があるかもしれないので再帰的に調べる
						IList<EditDateTimeInfo> timeInfos =
							EditJoinDateTime(copyField, allFields, localReferenceFields);
						// Other fields are searched recursively and each nested entry is rebuilt
						// against this slot's start and window; entries left with no length are
						// dropped.
						foreach (EditDateTimeInfo info in timeInfos)
						{
							EditDateTimeInfo newInfo =
                                new EditDateTimeInfo(info, joinOffset + 1, offset, length);
							if (newInfo.Length > 0)
							{
								ret.Add(newInfo);
							}
						}
					}
				}
				else if (joinTypes[i] == JoinTypes.FieldCopyUserDefinition)
				{
					// Maximum, minimum and calculation slots name their candidate fields in the
					// compare list or, for a calculation, in the distinct non-empty operator field
					// names.
					if ((joinCopyEditTypes[i] == EditTypes.Maximum ||
						joinCopyEditTypes[i] == EditTypes.Minimum) ||
						joinCopyEditTypes[i] == EditTypes.Calculation)
					{
						int offset = joinFieldCopyStarts[i];
						int length = joinFieldCopyLengths[i];
						LayoutItemFinder layoutFinder = field.LayoutFinder;
						LayoutItemField copyField = null;
						List<string> compareDatas = new List<string>();
						if (joinCopyEditTypes[i] == EditTypes.Maximum ||
						joinCopyEditTypes[i] == EditTypes.Minimum)
						{
							 compareDatas = field.JoinFieldCopyCompareDataList[i];
						}
						else if (joinCopyEditTypes[i] == EditTypes.Calculation)
						{
							LayoutFileItemCalculateOperator[] calculateOperators =
									field.JoinFieldCalculateSettings[i].CalculateOperators.ToArray();

							foreach (LayoutFileItemCalculateOperator calculateOperator in calculateOperators )
							{
								if (!string.IsNullOrEmpty(calculateOperator.FieldName))
								{
									if (!compareDatas.Contains(calculateOperator.FieldName))
									{
										compareDatas.Add(calculateOperator.FieldName);
									}
								}
							}
						}

						string displayName;
						foreach (string data in compareDatas)
						{
							// File names are converted to display names and matched against each
							// field's Name, taking the first match.
							displayName = data;

							if (!string.IsNullOrEmpty(displayName) && layoutFinder != null &&
								allFields != null)
							{
								displayName = LayoutItemField.ConvertReferenceFieldNameFromFileToDisplay(
									displayName, layoutFinder, allFields);
							}

							// 指定フィールドを見つけていきます。
							if (!string.IsNullOrEmpty(displayName) && allFields != null)
							{
								LayoutItemField item = null;
								foreach (LayoutItemField field2 in allFields)
								{
									if (displayName == field2.Name)
									{
										item = field2;
										break;
									}
								}

								// A date-time candidate ends the search when its data is
								// real-time; a non-real-time one moves on to the next candidate
								// but stays in copyField unless a later candidate replaces it.
								if (item is LayoutItemDateTime)
								{
									copyField = item;
									LayoutItemDateTime dt =
										item as LayoutItemDateTime;
									if (dt.RealTimeData == false)
									{
										continue;
									}
									break;
								}
								else if (item is LayoutItemDateTimePart)
								{
									copyField = item;
									LayoutItemDateTime parent =
										(item as LayoutItemDateTimePart).Parent;
									if (parent.RealTimeData == false)
									{
										continue;
									}
									break;
								}
								else
								{
									// それ以外の参照の場合は、その内部
									// に日時項目があるかもしれないので再帰的に調べる
									IList<EditDateTimeInfo> timeInfos =
										EditJoinDateTime(item, allFields, localReferenceFields);

									// For other candidates copyField is set once a nested
									// date-time entry is found.
									foreach (EditDateTimeInfo info in timeInfos)
									{
										copyField = item;
										if (info.DateTimeItem.RealTimeData == false)
										{
											continue;
										}
										break;
									}
								}
							}
						}

						// The chosen candidate is recorded the same way as a plain copy.
						if (copyField != null)
						{
							if (copyField is LayoutItemDateTime)
							{
								// 日時項目への参照の場合はそれをそのまま保持
								EditDateTimeInfo timeInfo =
									new EditDateTimeInfo(
										copyField as LayoutItemDateTime,
										offset + joinOffset, length);
								ret.Add(timeInfo);
							}
							else if (copyField is LayoutItemDateTimePart)
							{
								// 日時属性への参照
								LayoutItemDateTime dateTimeAttribute =
									(copyField as LayoutItemDateTimePart).Parent;
								EditDateTimeInfo dateTimeInfo =
									new EditDateTimeInfo(dateTimeAttribute,
									offset + joinOffset, length);
								ret.Add(dateTimeInfo);
							}
							else
							{
								// それ以外の参照の場合は、その内部に日時項目
								//があるかもしれないので再帰的に調べる
								IList<EditDateTimeInfo> timeInfos =
									EditJoinDateTime(copyField, allFields, localReferenceFields);
								foreach (EditDateTimeInfo info in timeInfos)
								{
									EditDateTimeInfo newInfo =
										new EditDateTimeInfo(info, joinOffset + 1, offset, length);
									if (newInfo.Length > 0)
									{
										ret.Add(newInfo);
									}
								}
							}
						}
					}
				}
				// The offset moves past this enabled slot before the next one is looked at.
				joinOffset += joinFieldCopyLengths[i];
			}

            return ret.AsReadOnly(); 
		}

		/// <summary>
		/// 指定の項目インデックスと編集設定に従って結合編集を行います。
		/// </summary>
		/// <param name="field">対象編集フィールドを指定します。</param>
		/// <param name="allFields">指定部の全編集フィールドリストを指定します。</param>
		/// <returns>編集結果を返します。</returns>
		public static EditSequenceInfo EditJoinSequence(LayoutItemField field,
			IList<LayoutItemField> allFields)
		{
			// Same traversal as EditJoinDateTime, but for sequence items and returning at most one
			// placement.
			List<LayoutItemField> referenceFields = new List<LayoutItemField>();
			EditSequenceInfo ret = EditJoinSequence(field, allFields, referenceFields);
			return ret;
		}

		/// <summary>
		/// 指定の項目インデックスと編集設定に従って結合編集を行います。
		/// </summary>
		/// <param name="field">対象編集フィールドを指定します。</param>
		/// <param name="allFields">指定部の全編集フィールドリストを指定します。</param>
		/// <param name="referenceFields">参照元フィールドリストを指定します。</param>
		/// <returns>編集結果を返します。</returns>
		private static EditSequenceInfo EditJoinSequence(LayoutItemField field,
			IList<LayoutItemField> allFields, IList<LayoutItemField> referenceFields)
		{
			// 循環チェック
			if (referenceFields.Contains(field))
			{
				string fieldName = field.Name.TrimStart(' ');
				string circularError = String.Format(CultureInfo.InvariantCulture,
					Language.ErrorMessage.EditReferenceCircularError, fieldName);
				throw new InvalidOperationException(circularError);
			}

			// 参照元フィールドリストを削減しないようにコピーを作ります。
			List<LayoutItemField> localReferenceFields =
				new List<LayoutItemField>(referenceFields);
			// 参照先フィールドリストを削減するフィールドです。
			localReferenceFields.Add(field);

			// Null and non-joined fields give null.
			EditSequenceInfo ret = null;
			if (field == null)
			{
				return ret;
			}
			if (field.DataType != DataTypes.Joined)
			{
				return ret;
			}

			int joinOffset = 0;
			int joinLength = field.Join.Length;
			bool[] joinEnabled = field.JoinEnabled;
			JoinTypes[] joinTypes = field.JoinType;
			EditTypes[] joinCopyEditTypes = field.JoinFieldCopyEditType;
			LayoutItemField[] joinFields = field.GetJoinField(allFields);
			int[] joinFieldCopyStarts = field.JoinFieldCopyStart;
			int[] joinFieldCopyLengths = field.JoinFieldCopyLength;

			for (int i = 0; i < joinLength; ++i)
			{
				if (!joinEnabled[i])
				{
					continue;
				}

				//通番情報を持つのは、結合項目複写時と、ユーザーデータ設定項目時

				if (joinTypes[i] == JoinTypes.FieldCopy ||
					(joinTypes[i] == JoinTypes.FieldCopyUserDefinition &&
					joinCopyEditTypes[i] == EditTypes.CSVToFixedLength) ||
					(joinCopyEditTypes[i] == EditTypes.NormalizeNumbers) ||
					(joinCopyEditTypes[i] == EditTypes.GetLength))
				{
					// フィールド複写の場合
					LayoutItemField copyField = joinFields[i];
					int offset = joinFieldCopyStarts[i];
					int length = joinFieldCopyLengths[i];

					EditSequenceInfo timeInfo;
					// A sequence item is recorded directly; other sources are searched recursively
					// and rebuilt against this slot's window, with zero-length results discarded.
					if (copyField is LayoutItemSequence)
					{
						// 通番項目への参照の場合はそれをそのまま保持
						timeInfo = new EditSequenceInfo(
							copyField as LayoutItemSequence, offset + joinOffset, length);
					}
					else
					{
						// それ以外の参照の場合は、その内部に通番項目があるかもしれないので再帰的に調べる
						EditSequenceInfo info = EditJoinSequence(copyField, allFields, localReferenceFields);
						if (info == null)
						{
							timeInfo = null;
						}
						else
						{
							timeInfo = new EditSequenceInfo(info, joinOffset + 1, offset, length);
							if (timeInfo.Length <= 0)
							{
								timeInfo = null;
							}
						}

					}

					// A second placement anywhere in the join raises the multiple-sequence error.
					if (timeInfo != null)
					{
						if (ret != null)
						{
							throw new InvalidOperationException(
								Language.ErrorMessage.EditReferenceMultipleSequenceError);
						}
						ret = timeInfo;
					}
				}
				else if (joinTypes[i] == JoinTypes.FieldCopyUserDefinition)
				{
					// Among user-defined slots only calculations are searched, through their
					// operator field names.
					if (joinCopyEditTypes[i] == EditTypes.Calculation)
					{
						int offset = joinFieldCopyStarts[i];
						int length = joinFieldCopyLengths[i];
						LayoutItemFinder layoutFinder = field.LayoutFinder;
						List<string> compareDatas = new List<string>();
						LayoutFileItemCalculateOperator[] calculateOperators =
								field.JoinFieldCalculateSettings[i].CalculateOperators.ToArray();

						foreach (LayoutFileItemCalculateOperator calculateOperator in calculateOperators)
						{
							if (!string.IsNullOrEmpty(calculateOperator.FieldName))
							{
								if (!compareDatas.Contains(calculateOperator.FieldName))
								{
									compareDatas.Add(calculateOperator.FieldName);
								}
							}
						}

						string displayName;
						foreach (string data in compareDatas)
						{
							displayName = data;

							if (!string.IsNullOrEmpty(displayName) && layoutFinder != null &&
								allFields != null)
							{
								displayName = LayoutItemField.ConvertReferenceFieldNameFromFileToDisplay(
									displayName, layoutFinder, allFields);
							}

							// 指定フィールドを見つけていきます。
							if (!string.IsNullOrEmpty(displayName) && allFields != null)
							{
								LayoutItemField item = null;
								// Every field whose Name matches is examined, so two matching
								// fields that each lead to a sequence also raise the
								// multiple-sequence error.
								foreach (LayoutItemField field2 in allFields)
								{
									if (displayName == field2.Name)
									{
										item = field2;

										EditSequenceInfo result;

										if (item is LayoutItemSequence)
										{
											// 通番項目への参照の場合はそれをそのまま保持
											result = new EditSequenceInfo(item as LayoutItemSequence, offset + joinOffset, length);

										}
										else
										{
											// それ以外の参照の場合は、その内部に通番項目
											//があるかもしれないので再帰的に調べる
											EditSequenceInfo info = EditJoinSequence(item, allFields, localReferenceFields);

											if (info == null)
											{
												result = null;
											}
											else
											{
												result = new EditSequenceInfo(info, joinOffset + 1, offset, length);
												if (result.Length <= 0)
												{
													result = null;
												}
											}
										}

										if (result != null)
										{
											if (ret != null)
											{
												throw new InvalidOperationException(
													Language.ErrorMessage.EditReferenceMultipleSequenceError);
											}
											ret = result;
										}
									}
								}
							}
						}
					}
				}
				// The offset moves past this enabled slot.
				joinOffset += joinFieldCopyLengths[i];
			}

			return ret;
		}

		/// <summary>
		/// 指定の表編集種別と編集設定に従って表編集を行います。
		/// </summary>
		/// <param name="tableNo">表No。</param>
		/// <param name="registrationNoString">受付番号文字列値を指定します。</param>
		/// <param name="projectFinder">全編集フィールドリストを指定します。</param>
		/// <param name="joinedData">結合編集かどうか</param>
		/// <param name="referedTableDataInConsole">参照先表に記載する表データを遠隔記載機能で指定するかどうか</param>
		/// <returns>編集結果を返します。</returns>
		public static string EditTable(int tableNo, string registrationNoString,
			ProjectItemFinder projectFinder, bool joinedData, out bool referedTableDataInConsole)
		{
			// Looks up a table row by its registration number string and returns the row's text; a
			// missing table is an error.
			Table table = projectFinder.GetTable(tableNo);
			if (table == null)
			{
				throw new InvalidOperationException(Language.ErrorMessage.EditNoTableError);
			}

			// With no device information there is no digit limit (0) and zero padding is not
			// allowed.
			int registrationNoDigit;
			bool allowZeroPaddingRegistrationNo;
			InputDeviceInfo inputDeviceInfo = projectFinder.InputDeviceInfo;
			if (inputDeviceInfo == null)
			{
				registrationNoDigit = 0;
				allowZeroPaddingRegistrationNo = false;
			}
			else
			{
				InputDeviceTableInfo info = inputDeviceInfo.TableInfo;
				registrationNoDigit = info.RecordNoDigit;

				StringTable stringTable = table as StringTable;
				// A string table enabled for user table definition uses its own record-number
				// digit count.
				if ((stringTable != null) && info.IsEnableUserTableDefinition(table.LoadedTableNo))
				{
					registrationNoDigit = stringTable.RecordNoDigit;
				}

				allowZeroPaddingRegistrationNo = info.AllowZeroPaddingRegistrationNo;
			}


			// Typed input has trailing spaces removed; joined data keeps them, so trailing spaces
			// from a join fail the whitespace check below.
			if (! joinedData)
			{
				registrationNoString = registrationNoString.TrimEnd(' ');
			}

			// 未入力かどうかチェックします。
			if (string.IsNullOrEmpty(registrationNoString))
			{
				// Empty input raises NoTableInputValueException, which EditReferenceFieldReference
				// tolerates in Command mode while input is pending.
				string error;
				if (joinedData)
				{
					error = Language.ErrorMessage.EditTableRegistrationNoError;
				}
				else
				{
					error = Language.ErrorMessage.EditTableRegistrationNoInputError;
				}

				throw new NoTableInputValueException(error);
			}

			string convertString;
			// The checks below throw ArgumentException without a message and the catch turns each
			// failure into a user-facing one; with a 3-digit limit, for example, "1234" fails the
			// length check.
			try
			{
				#region 受付番号の検査
				// 前後に空白が無いことを確認
				if (registrationNoString.Trim() != registrationNoString)
				{
					throw new ArgumentException();
				}

				// 受付番号上限チェック
				if ((registrationNoDigit > 0) && 
					(registrationNoString.Length > registrationNoDigit))
				{
					throw new ArgumentException();
				}

				// 数値に変換できるかどうか。
				int registrationNo = int.Parse(registrationNoString, CultureInfo.InvariantCulture);

				// Typed input without zero padding must be in canonical form: "007" parses to 7,
				// whose text "7" differs, so it fails, while joined data accepts "007".
				if (! joinedData && ! allowZeroPaddingRegistrationNo)
				{

					// 数値に直したあとの値と文字値が一致するかどうか。
					string convertNoString = registrationNo.ToString(CultureInfo.InvariantCulture);
					if (registrationNoString != convertNoString)
					{
						throw new ArgumentException();
					}
				}

				// When the device lets the console supply this table's data and the number is 0,
				// no row is read and the result is empty.
				referedTableDataInConsole =
					IsReferedTableDataInConsole(tableNo, registrationNo, inputDeviceInfo);

				if (referedTableDataInConsole)
				{
					convertString = String.Empty;
				}
				else
				{
					convertString = table.GetRegistrationData(tableNo, registrationNo);
				}

				#endregion
			}
			catch (Exception ex)
			{
				// Every failure, including one from the row lookup, becomes
				// InvalidOperationException with a message chosen by joined data, digit limit and
				// zero-padding permission; the original is kept as the inner exception.
				referedTableDataInConsole = false;

				string error;
				if (joinedData)
				{
					if (registrationNoDigit > 0)
					{
						error = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditTableRegistrationNoLengthError, registrationNoDigit);
					}
					else
					{
						error = Language.ErrorMessage.EditTableRegistrationNoError;
					}
				}
				else
				{
					if (allowZeroPaddingRegistrationNo)
					{
						error = Language.ErrorMessage.EditTableRegistrationNoInputError;
					}
					else
					{
						error = Language.ErrorMessage.EditTableRegistrationNoInputWithoutZeroPaddingError;
					}
				}
				throw new InvalidOperationException(error, ex);
			}

			// A null row is reported as TableDataNotFoundException, raised outside the try so it
			// is not rewrapped.
			if (convertString == null)
			{
				throw new TableDataNotFoundException();
			}

			return convertString;
		}

		/// <summary>
		/// 指定の表編集種別と編集設定に従って表編集を行います。
		/// </summary>
		/// <param name="tableNo">表No。</param>
		/// <param name="registrationNoString">受付番号文字列値を指定します。</param>
		/// <param name="projectFinder">全編集フィールドリストを指定します。</param>
		/// <param name="joinedData">結合編集かどうか</param>
		/// <param name="referedTableDataInConsole">参照先表に記載する表データを遠隔記載機能で指定するかどうか</param>
		/// <returns>編集結果を返します。</returns>
		public static Bitmap EditGraphicTable(int tableNo, string registrationNoString,
			ProjectItemFinder projectFinder, bool joinedData, out bool referedTableDataInConsole)
		{
			// Same validation as EditTable for a graphic table, returning the registered bitmap;
			// here the digit count comes only from the device-wide setting.
			Table table = projectFinder.GetTable(tableNo);
			GraphicTable graphicTable = table as GraphicTable;
			if (graphicTable == null)
			{
				throw new InvalidOperationException(Language.ErrorMessage.EditNoTableError);
			}

			int registrationNoDigit;
			bool allowZeroPaddingRegistrationNo;
			InputDeviceInfo inputDeviceInfo = projectFinder.InputDeviceInfo;
			if (inputDeviceInfo == null)
			{
				registrationNoDigit = 0;
				allowZeroPaddingRegistrationNo = false;
			}
			else
			{
				InputDeviceTableInfo info = inputDeviceInfo.TableInfo;
				registrationNoDigit = info.RecordNoDigit;
				allowZeroPaddingRegistrationNo = info.AllowZeroPaddingRegistrationNo;
			}


			if (! joinedData)
			{
				registrationNoString = registrationNoString.TrimEnd(' ');
			}

			// 未入力かどうかチェックします。
			if (string.IsNullOrEmpty(registrationNoString))
			{
				string error;
				if (joinedData)
				{
					error = Language.ErrorMessage.EditTableRegistrationNoError;
				}
				else
				{
					error = Language.ErrorMessage.EditTableRegistrationNoInputError;
				}

				throw new NoTableInputValueException(error);
			}

			Bitmap ret;
			try
			{
				#region 受付番号の検査
				// 前後に空白が無いことを確認
				if (registrationNoString.Trim() != registrationNoString)
				{
					throw new ArgumentException();
				}

				// 受付番号上限チェック
				if ((registrationNoDigit > 0) && 
					(registrationNoString.Length > registrationNoDigit))
				{
					throw new ArgumentException();
				}

				// 数値に変換できるかどうか。
				int registrationNo = int.Parse(registrationNoString, CultureInfo.InvariantCulture);

				if (! joinedData && ! allowZeroPaddingRegistrationNo)
				{

					// 数値に直したあとの値と文字値が一致するかどうか。
					string convertNoString = registrationNo.ToString(CultureInfo.InvariantCulture);
					if (registrationNoString != convertNoString)
					{
						throw new ArgumentException();
					}
				}

				referedTableDataInConsole =
					IsReferedTableDataInConsole(tableNo, registrationNo, inputDeviceInfo);

				if (referedTableDataInConsole)
				{
					ret = null;
				}
				else
				{
					ret = graphicTable.GetRegistrationGraphic(tableNo, registrationNo);
				}

				#endregion
			}
			catch (Exception ex)
			{
				referedTableDataInConsole = false;

				string error;
				if (joinedData)
				{
					if (registrationNoDigit > 0)
					{
						error = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditTableRegistrationNoLengthError, registrationNoDigit);
					}
					else
					{
						error = Language.ErrorMessage.EditTableRegistrationNoError;
					}
				}
				else
				{
					if (allowZeroPaddingRegistrationNo)
					{
						error = Language.ErrorMessage.EditTableRegistrationNoInputError;
					}
					else
					{
						error = Language.ErrorMessage.EditTableRegistrationNoInputWithoutZeroPaddingError;
					}
				}
				throw new InvalidOperationException(error, ex);
			}

			// A null bitmap raises TableDataNotFoundException outside the try.
			if (ret == null)
			{
				throw new TableDataNotFoundException();
			}

			return ret;
		}

		/// <summary>
		/// 指定の参照フィールドと編集設定に従って編集を行います。
		/// </summary>
		/// <param name="referenceField">参照フィールドを指定します。</param>
		/// <param name="mode">編集モードを指定します。</param>
		/// <param name="page">ページ数（0～）を指定します。</param>
		/// <param name="exCharInfos">外字情報リストを指定します。</param>
		/// <param name="input">入力文字情報有無を指定します。「真」の場合、入力文字を含んでいます。</param>
		/// <returns>編集結果を返します。</returns>
		public static EncodedString EditReferenceField(LayoutItemField referenceField,
			LayoutItem.EditMode mode, int page, IList<EditExCharInfo> exCharInfos, out bool input)
		{
			// Entry point with an empty path list; input reports whether the value depends on
			// input data.
			List<LayoutItemField> referenceFields = new List<LayoutItemField>();
			bool localInput = false;
			EncodedString ret = EditReferenceField(referenceField, mode, page, referenceFields,
				exCharInfos, ref localInput);
			input = localInput;
			return ret;
		}

		/// <summary>
		/// 指定の参照フィールドと編集設定に従って編集を行います。
		/// </summary>
		/// <param name="referenceField">参照フィールドを指定します。</param>
		/// <param name="mode">編集モードを指定します。</param>
		/// <param name="page">ページ数（0～）を指定します。</param>
		/// <param name="referenceFields">構築中の参照フィールドの循環参照回避用リスト。</param>
		/// <param name="exCharInfos">外字情報リストを指定します。</param>
		/// <param name="input">入力文字情報有無を指定します。「真」の場合、入力文字を含んでいます。</param>
		/// <returns>編集結果を返します。</returns>
		public static EncodedString EditReferenceField(LayoutItemField referenceField,
			LayoutItem.EditMode mode, int page, IList<LayoutItemField> referenceFields,
			IList<EditExCharInfo> exCharInfos, ref bool input)
		{
			// 循環チェック
			if (referenceFields.Contains(referenceField))
			{
				// A field already on the path is a circular reference.
				string fieldName = referenceField.Name;
				fieldName = fieldName.TrimStart(' ');
				string error = String.Format(CultureInfo.InvariantCulture,
					Language.ErrorMessage.EditReferenceCircularError, fieldName);

				throw new InvalidOperationException(error);
			}

			// 参照先フィールドがテキスト以外で長さが0？
			if (referenceField.DataType != DataTypes.Text && referenceField.Length <= 0)
			{
				// Non-text fields with no length cannot supply data.
				string fieldName = referenceField.Name;
				fieldName = fieldName.TrimStart(' ');
				string error = String.Format(CultureInfo.InvariantCulture,
					Language.ErrorMessage.EditReferenceFieldNoData, fieldName);

				throw new InvalidOperationException(error);
			}


			EncodedString ret = new EncodedString(referenceField.Encoding);

			string editText;
			byte[] editData;
			string editString;


			// Text and input kinds go to EditReferenceFieldTextInput, binary data and external
			// characters to their helpers, and joins and references to
			// EditReferenceFieldReference.
			switch (referenceField.DataType)
			{
				#region テキスト
				case DataTypes.Text:
				case DataTypes.Input:
				case DataTypes.ReferenceInput:
				{
					editText = EditReferenceFieldTextInput(referenceField, mode,
						page, ref input);
					ret.Append(editText);
				}

				break;
				#endregion
				#region バイナリ
				case DataTypes.BinaryData:
				{
					editData = EditReferenceFieldBinaryData(referenceField, mode,
						page, ref input);
					ret.Append(editData);
				}
				break;
				#endregion
				#region 外字
				case DataTypes.ExChar:
				{
					editString = EditReferenceFieldExChar(referenceField, mode,
						page, exCharInfos, ref input);
					ret.Append(editString);
				}
					break;
				#endregion
				#region 結合or参照
				case DataTypes.Joined:
				case DataTypes.Reference:
				{
					if (referenceField is LayoutItemPrintQuantity)
					{
						// For a print quantity the reference edit runs for its checks and its
						// effect on input, but the value comes from the EditPrintQuantity result,
						// mapped the same way as other edit results.
						EditReferenceFieldReference(referenceField, mode, page,
							referenceFields, exCharInfos, ref input);

						//印刷数の場合
						EditPrintQuantity printQuanitity = EditPrintQuantity.GetEditResult(
							referenceField as LayoutItemPrintQuantity, mode);
						switch (printQuanitity.Result)
						{
							case EditResultType.Error:

								string fieldName = referenceField.Name.TrimStart(' ');

								string printError = String.Format(CultureInfo.InvariantCulture,
									Language.ErrorMessage.EditReferenceFieldDataError, fieldName,
									printQuanitity.ErrorMessage);

								throw new InvalidOperationException(printError);

							case EditResultType.DumpDefaultInputValue:
								throw new DumpInputDefaultValueRequiredException();

							case EditResultType.NoData:
								editText = string.Empty;
								break;

							default:
								editText = printQuanitity.Text;
								break;
						}

						ret.Append(editText);
					}
					else
					{
						//それ以外の場合
						ret = EditReferenceFieldReference(referenceField, mode, page,
							referenceFields, exCharInfos, ref input);
					}
				}
				break;
				#endregion
				#region その他
				default:
				{
					string fieldName = referenceField.Name.TrimStart(' ');
					string error = String.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.EditReferenceFieldDataTypeError, fieldName);

					throw new InvalidOperationException(error);
				}
					#endregion
			}

			return ret;
		}

		/// <summary>
		/// 指定の参照フィールドと編集設定に従って編集を行います。
		/// </summary>
		/// <param name="referenceField">参照フィールドを指定します。</param>
		/// <param name="mode">編集モードを指定します。</param>
		/// <param name="page">ページ数（0～）を指定します。</param>
		/// <param name="input">入力文字情報有無を指定します。「真」の場合、入力文字を含んでいます。</param>
		/// <returns>編集結果を返します。</returns>
		private static string EditReferenceFieldTextInput(LayoutItemField referenceField,
			LayoutItem.EditMode mode, int page, ref bool input)
		{
			#region ダンプ編集の場合

			// ダンプ印刷は入力文字情報として扱われます。
			switch (mode)
			{
				// In dump modes a field without a valid dump default value throws
				// DumpInputDefaultValueRequiredException, which EditJoin may turn into a
				// registration-number length error.
				case LayoutItem.EditMode.DumpPreview:
				case LayoutItem.EditMode.DumpPrint:
					if (! referenceField.IsValidDumpInputDefaultValue)
					{
						throw new DumpInputDefaultValueRequiredException();
					}
					break;
			}

			#endregion

			string retStr;
			EditField editField;

			// 日時の付加値および日時の部分の場合は、編集フィールドの結果を使います。
			if (referenceField is LayoutItemDateTimeAdditionalValue ||
				referenceField is LayoutItemDateTimePart)
			{
				// Date-time additional values and parts use their own edit result.
				editField = referenceField.GetEditField(mode);

				// 編集結果種別に応じて編集を行います。
				switch (editField.Result)
				{
					// Error becomes InvalidOperationException naming the field and its message,
					// DumpDefaultInputValue is rethrown as the dump exception, NoData gives an
					// empty string, and anything else gives the edit text, with Input also setting
					// input.
					case EditResultType.Error:
						// エラーは例外にします。
						string fieldName = referenceField.Name.TrimStart(' ');
						string dataError = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditReferenceFieldDataError, fieldName,
							editField.ErrorMessage);

						throw new InvalidOperationException(dataError);

					case EditResultType.DumpDefaultInputValue:
						throw new DumpInputDefaultValueRequiredException();

					case EditResultType.NoData:
						retStr = string.Empty;
						break;

					default:

						retStr = editField.Text;
						if (editField.Result == EditResultType.Input)
						{
							input = true;
						}

						break;
				}

				return retStr;
			}

			if (referenceField is LayoutItemSpecialField ||
				(referenceField is LayoutItemJoinField))
			{
				#region 特殊フィールドおよび結合フィールドの場合

				// Special and join fields other than price calculation results return their stored
				// text directly; price calculation results go on to the price branch below.
				if ((referenceField is LayoutItemPriceCalcResult) == false)
				{
					// Empty fixed text is an error unless the mode is Command and the field is
					// data-set; preset names are exempt.
					if (referenceField.DataType == DataTypes.Text &&
						string.IsNullOrEmpty(referenceField.Text))
					{
						if (mode != LayoutItem.EditMode.Command || 
							referenceField.DataSet != true)
						{
							if (!(referenceField is LayoutItemPresetName))
							{
								// エラーは例外にします。
								string fieldName =
									referenceField.Name.TrimStart(' ');

								string errorString = String.Format(
									CultureInfo.InvariantCulture,
									Language.ErrorMessage.EditReferenceFieldNoData,
									fieldName);

								throw new InvalidOperationException(errorString);
							}
						}
					}
					else if (referenceField is LayoutItemPrintQuantity && 
						referenceField.DataType == DataTypes.Text &&
						string.Equals("0", referenceField.Text) && 
						referenceField.DataSet != true)
					{
						//印刷数が0の場合はエラー表示
						string fieldName =
							referenceField.Name.TrimStart(' ');
						// A fixed print quantity of "0" that is not data-set is also an error.
						string errorMessage = string.Format(
							CultureInfo.InvariantCulture,
							Language.ErrorMessage.PrintQuantityTextZeroError, 
							fieldName);
						throw new InvalidOperationException(
							errorMessage);
					}

					retStr = referenceField.Text;

					// Input kinds mark input, as do layout number and name in a template and
					// preset number and name in a preset layout.
					switch (referenceField.DataType)
					{
						case DataTypes.Input:
						case DataTypes.ReferenceInput:
							//入力フィールド認定
							input = true;
							break;
						default:
							//テンプレートやプリセットのレイアウト番号・名前は
							//入力フィールドとみなします
							if (referenceField is LayoutItemLayoutNo ||
								referenceField is LayoutItemLayoutName)
							{
								LayoutItemFinder finder =
									referenceField.LayoutFinder;

								if (finder?.IsTemplate == true)
								{
									input = true;
								}
							}
							else if (referenceField is LayoutItemPresetNo ||
								referenceField is LayoutItemPresetName)
							{
								LayoutItemFinder finder =
									referenceField.LayoutFinder;

								if (finder?.IsPresetLayout == true)
								{
									input = true;
								}
							}
							break;
					}

					return retStr;
				}
				#endregion
			}

			if (referenceField is LayoutItemText)
			{
				#region テキストの場合

				LayoutItemText textField = referenceField as LayoutItemText;

				// Empty fixed text on a text item is allowed when it is data-set and the mode is
				// Command, Preview or TestPrint; in every other case it is an error.
				if ((textField.DataType == DataTypes.Text) &&
					string.IsNullOrEmpty(textField.Text))
				{
					// 印刷種別が「データ設定」の場合
					if (mode != LayoutItem.EditMode.Command ||
						textField.DataSet != true)
					{
						// プレビューは特別扱い！！
						if (textField.DataSet)
						{
							switch (mode)
							{
								case LayoutItem.EditMode.Preview:
								case LayoutItem.EditMode.TestPrint:
									break;

								default:
									string fieldName =
										textField.Name.TrimStart(' ');

									string errorString = string.Format(
										CultureInfo.InvariantCulture,
										Language.ErrorMessage.EditReferenceFieldNoData,
										fieldName);

									throw new
										InvalidOperationException(errorString);
							}
						}
						else
						{
							// エラーは例外にします。
							string fieldName =
								textField.Name.TrimStart(' ');

							string errorString = string.Format(
								CultureInfo.InvariantCulture,
								Language.ErrorMessage.EditReferenceFieldNoData, fieldName);

							throw new InvalidOperationException(errorString);
						}
					}
				}

				// Text items use their reference edit for this page.
				editField =
					textField.GetEditFieldReference(mode, page);
				#endregion
					
			}
			else if (referenceField is LayoutItemBarcode)
			{
				#region バーコードの場合

				// Barcodes, prices and graphics allow empty fixed text only in Command mode with a
				// data setting.
				if ((referenceField.DataType == DataTypes.Text) &&
					string.IsNullOrEmpty(referenceField.Text))
				{
					if ((mode != LayoutItem.EditMode.Command) ||
						(referenceField.DataSet != true))
					{
						// エラーは例外にします。
						string fieldName = referenceField.Name.TrimStart(' ');
						string errorString = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditReferenceFieldNoData, fieldName);

						throw new InvalidOperationException(errorString);
					}
				}

				editField = referenceField.GetEditField(mode, page);
				#endregion
			}
			else if (referenceField is LayoutItemPrice ||
				referenceField is LayoutItemPriceCalcResult)
			{
				#region 価格・価格計算結果の場合

				if ((referenceField.DataType == DataTypes.Text) &&
					string.IsNullOrEmpty(referenceField.Text))
				{
					if ((mode != LayoutItem.EditMode.Command) ||
						(referenceField.DataSet != true))
					{
						// エラーは例外にします。
						string fieldName = referenceField.Name.TrimStart(' ');
						string errorString = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditReferenceFieldNoData, fieldName);

						throw new InvalidOperationException(errorString);
					}
				}

				// Prices use their pre-edit result rather than the final edit.
				editField = referenceField.GetPreEditField(mode);
				#endregion
			}
			else if (referenceField is LayoutItemDateTime)
			{
				#region 日時属性の場合

				editField = referenceField.GetEditField(mode, page);
				#endregion
			}
			else if (referenceField is LayoutItemSequence)
			{
				#region 通番の場合

				editField = referenceField.GetEditField(mode, page);
				#endregion
			}
			else if (referenceField is LayoutItemGraphicField)
			{
				#region 図形の場合

				if ((referenceField.DataType == DataTypes.Text) &&
					string.IsNullOrEmpty(referenceField.Text))
				{
					if ((mode != LayoutItem.EditMode.Command) ||
						(referenceField.DataSet != true))
					{
						// エラーは例外にします。
						string fieldName = referenceField.Name.TrimStart(' ');
						string errorString = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditReferenceFieldNoData, fieldName);

						throw new InvalidOperationException(errorString);
					}
				}

				editField = referenceField.GetEditField(mode);

				#endregion
			}
			else
			{
				#region その他の場合

				// Any other item type cannot be referenced.
				string fieldName = referenceField.Name.TrimStart(' ');
				string error = String.Format(CultureInfo.InvariantCulture,
					Language.ErrorMessage.EditReferenceFieldTypeError, fieldName);

				throw new InvalidOperationException(error);
				#endregion
			}

			// 編集結果種別に応じて、編集を行います。
			switch (editField.Result)
			{
				// Same result mapping as for date-time parts above.
				case EditResultType.Error:

					// エラーは例外にします。
					string fieldName = referenceField.Name.TrimStart(' ');
					string error = String.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.EditReferenceFieldDataError, fieldName,
						editField.ErrorMessage);

					throw new InvalidOperationException(error);

				case EditResultType.DumpDefaultInputValue:
					throw new DumpInputDefaultValueRequiredException();

				case EditResultType.NoData:
					retStr = string.Empty;
					break;

				default:
					retStr = editField.Text;
					if (editField.Result == EditResultType.Input)
					{
						input = true;
					}
					break;
			}

			return retStr;
		}

		/// <summary>
		/// 指定の参照フィールドと編集設定に従ってバイナリデータ編集を行います。
		/// </summary>
		/// <param name="referenceField">参照フィールドを指定します。</param>
		/// <param name="mode">編集モードを指定します。</param>
		/// <param name="page">ページ数（0～）を指定します。</param>
		/// <param name="input">入力文字情報有無を指定します。「真」の場合、入力文字を含んでいます。</param>
		/// <returns>編集結果を返します。</returns>
		private static byte[] EditReferenceFieldBinaryData(LayoutItemField referenceField,
			LayoutItem.EditMode mode, int page, ref bool input)
		{
			byte[] ret;
			// Only join fields and binary data items can be read as bytes; an empty fixed binary
			// value is an error and a null value becomes an empty array, and input is not changed
			// here.
			if ((referenceField is LayoutItemJoinField) ||
				(referenceField is LayoutItemBinaryData))
			{
				#region バイナリ
				if (referenceField.DataType == DataTypes.BinaryData &&
					referenceField.BinaryData.Length <= 0)
				{
					// エラーは例外にします。
					string fieldName = referenceField.Name.TrimStart(' ');
					string errorString = String.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.EditReferenceFieldNoData, fieldName);

					throw new InvalidOperationException(errorString);
				}

				ret = referenceField.BinaryData;
				if (ret == null)
				{
					ret = new byte[0];
				}
				#endregion
			}
			else
			{
				#region その他の場合

				string fieldName = referenceField.Name.TrimStart(' ');
				string error = String.Format(CultureInfo.InvariantCulture,
					Language.ErrorMessage.EditReferenceFieldBinaryError, fieldName);

				throw new InvalidOperationException(error);
				#endregion
			}
			return ret;
		}

		/// <summary>
		/// 指定の参照フィールドと編集設定に従って外字編集を行います。
		/// </summary>
		/// <param name="referenceField">参照フィールドを指定します。</param>
		/// <param name="mode">編集モードを指定します。</param>
		/// <param name="page">ページ数（0～）を指定します。</param>
		/// <param name="exCharInfos">外字情報リスト。</param>
		/// <param name="input">入力文字情報有無を指定します。「真」の場合、入力文字を含んでいます。</param>
		/// <returns>編集結果を返します。</returns>
		private static string EditReferenceFieldExChar(LayoutItemField referenceField,
			LayoutItem.EditMode mode, int page, IList<EditExCharInfo> exCharInfos, ref bool input)
		{
			string ret;

			#region 外字

			// A missing external-character list is an error naming the field; otherwise the
			// character is registered in the list and returned as a one-character string.
			if (exCharInfos == null)
			{
				string fieldName = referenceField.Name.TrimStart(' ');
				string error = String.Format(CultureInfo.InvariantCulture,
					Language.ErrorMessage.EditReferenceFieldExCharError, fieldName);

				throw new InvalidOperationException(error);
			}
			char exChar = EditField.EditExChar(
				referenceField.ExCharNo, referenceField, exCharInfos);
			if (exChar == '\0')
			{
				throw new InvalidOperationException(
					Language.ErrorMessage.EditNoExCharError);
			}

			ret = new string(exChar, 1);
			#endregion

			return ret;
		}

		/// <summary>
		/// 指定の参照フィールドと編集設定に従って結合編集を行います。
		/// </summary>
		/// <param name="referenceField">参照フィールドを指定します。</param>
		/// <param name="mode">編集モードを指定します。</param>
		/// <param name="page">ページ数（0～）を指定します。</param>
		/// <param name="referenceFields">参照フィールドリストを指定します。</param>
		/// <param name="exCharInfos">外字情報リスト。</param>
		/// <param name="input">入力文字情報有無を指定します。「真」の場合、入力文字を含んでいます。</param>
		/// <returns>編集結果を返します。</returns>
        private static EncodedString EditReferenceFieldReference(
			LayoutItemField referenceField, LayoutItem.EditMode mode, int page,
			IList<LayoutItemField> referenceFields, IList<EditExCharInfo> exCharInfos,
			ref bool input)
		{
			// Builds the value in the referenced field's encoding and passes down a copy of the
			// path with this field added, so nested joins and references see it as visited without
			// changing the caller's list.
			EncodedString ret = new EncodedString(referenceField.Encoding);

			// 参照元フィールドリストを削減しないようにコピーを作ります。
			List<LayoutItemField> localReferenceFields =
				new List<LayoutItemField>(referenceFields);
			// 参照先フィールドリストを削減するフィールドです。
			localReferenceFields.Add(referenceField);

			#region 結合or参照編集

			switch (referenceField.DataType)
			{
				// A joined field is edited through its own layout finder.
				case DataTypes.Joined:
					ret = EditJoin(referenceField, referenceField.LayoutFinder, mode, page,
						localReferenceFields, exCharInfos, ref input);
					break;

				case DataTypes.Reference:
					// A plain reference may only be read when it converts through a table; it then
					// reads its own reference target recursively.
					if (! referenceField.TableConversion)
					{
						string refError;

						string fieldName2 = referenceField.Name.TrimStart(' ');
						refError = string.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditReferenceFieldDataTypeError, fieldName2);

						throw new InvalidOperationException(refError);
					}

					if (referenceField.ReferenceField == null)
					{
						throw new InvalidOperationException(
							Language.ErrorMessage.EditReferenceFieldNotSetError);
					}
					ret = EditReferenceField(referenceField.ReferenceField, mode, page,
						localReferenceFields, exCharInfos, ref input);
					break;

				default:
				{
					string fieldName = referenceField.Name.TrimStart(' ');
					string error = String.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.EditReferenceFieldDataTypeError, fieldName);

					throw new InvalidOperationException(error);
				}
			}
			#endregion
			#region 追加編集の適用

			// Table conversion treats the value as a registration number and replaces it with the
			// row text; EditTable is called as joined data, so zero-padded numbers are accepted.
			if (referenceField.TableConversion)
			{
				try
				{
					string value = ret.ToString();
					bool localInput;
					value = EditTable(referenceField.TableNo, value, referenceField.ProjectFinder, true, out localInput);
					ret.SetValue(value);
					if (localInput)
					{
						input = true;
					}
				}
				catch (NoTableInputValueException)
				{
					// In Command mode with input pending, missing input and missing rows give an
					// empty value instead of an error.
					if ((mode == LayoutItem.EditMode.Command) && (input == true))
					{
						// 入力中は無視する。
						ret.Clear();
					}
					else
					{
						throw;
					}
				}
				catch (TableDataNotFoundException)
				{
					if ((mode == LayoutItem.EditMode.Command) && (input == true))
					{
						// 入力中は無視する。
						ret.Clear();
					}
					else
					{
						throw;
					}
				}
			}

			// Barcodes get their post-edit when the value is not empty; if that fails in Command
			// mode with input pending, the barcode's default value is used instead.
			if (referenceField is LayoutItemBarcode)
			{
				LayoutItemBarcode barcode = referenceField as LayoutItemBarcode;
				try
				{
					if (ret.ByteCount > 0)
					{
						ret = EditBarcode.PostEditBarcodeField(ret, barcode,
							EditBarcode.BarcodeEditMode.Field, false);
					}
				}
				catch
				{
					if ((mode == LayoutItem.EditMode.Command) && (input == true))
					{
						// 入力中はでたらめでもバーコードの最短文字数のデータを入れる。
						string retValue = EditBarcode.GetDefaultValue(barcode,
							EditBarcode.BarcodeEditMode.Field);
						ret.SetValue(retValue);
					}
					else
					{
						throw;
					}
				}
			}
			else if (referenceField is LayoutItemSequence)
			{
				// Sequences are post-edited for the page, either by the additional-function
				// numbering or by the plain numbering; on failure in Command mode with input
				// pending, "0" is edited instead so the result still has the sequence's shape.
				LayoutItemSequence sequence = referenceField as LayoutItemSequence;
				try
				{
					string retValue = ret.ToString();
					// 通番番号の後編集を行います。
					if (sequence.IsAditionalFunctionSequenceNumber)
					{
						// 付加機能番号
						retValue = EditSequence.EditAditionalFunctionSequenceNumber(
							retValue, sequence.Length,
							sequence.MinimumSequenceValue, sequence.MaximumSequenceValue,
							sequence.NumberOfPrints, sequence.AddAndSubSequenceValue,
							page, sequence.TailLabelItem);
					}
					else
					{
						retValue = EditSequence.EditSequenceNumber(retValue,
							sequence.Length, sequence.Direction, page);
					}
					ret.SetValue(retValue);
				}
				catch
				{
					if ((mode == LayoutItem.EditMode.Command) && (input == true))
					{
						// 入力中は編集できないので
						// でたらめでも通番の文字数分だけ入れる。
						string retValue;
						// 通番番号の後編集を行います。
						if (sequence.IsAditionalFunctionSequenceNumber)
						{
							// 付加機能番号
							retValue =
								EditSequence.EditAditionalFunctionSequenceNumber("0",
								sequence.Length, sequence.MinimumSequenceValue,
								sequence.MaximumSequenceValue,
								sequence.NumberOfPrints, sequence.AddAndSubSequenceValue,
								page, sequence.TailLabelItem);
						}
						else
						{
							retValue =
								EditSequence.EditSequenceNumber("0",
								sequence.Length, sequence.Direction, page);
						}
						ret.SetValue(retValue);
					}
					else
					{
						throw;
					}
				}
			}
			#endregion

			return ret;
		}

		/// <summary>
		/// 指定の外字番号と編集設定に従って外字編集を行います。
		/// </summary>
		/// <param name="exCharNo">外字番号を指定します。</param>
		/// <param name="field">対象編集フィールドを指定します。</param>
		/// <param name="exCharInfos">外字情報リストを指定します。</param>
		/// <returns>編集結果を返します。</returns>
		public static char EditExChar(int exCharNo, LayoutItemField field,
			IList<EditExCharInfo> exCharInfos)
		{
			// A null list returns the zero character without recording anything.
			if (exCharInfos == null)
			{
				return '\0';
			}

			EditExCharInfo info = new EditExCharInfo(exCharNo, field);
			// A character is added only when no entry with the same character and size exists, so
			// repeated uses share one entry; the zero character is never added.
			if (info.ExChar != '\0')
			{
				bool contains = false;
				foreach (EditExCharInfo checkInfo in exCharInfos)
				{
					if (checkInfo.ExChar == info.ExChar &&
						checkInfo.Size == info.Size)
					{
						contains = true;
						break;
					}
				}

				if (! contains)
				{
					exCharInfos.Add(info);
				}
			}

			return info.ExChar;
		}
		#endregion
		#endregion
		#region 判定

		/// <summary>
		/// 表データが遠隔記載機能で指定するデータかどうかを取得します。
		/// </summary>
		/// <param name="tableNo">表No。</param>
		/// <param name="registrationNo">受付番号。</param>
		/// <param name="inputDeviceInfo">印刷情報。</param>
		/// <returns>記載機能で指定するデータなら「真」、指定のデータなら「偽」</returns>
		public static bool IsReferedTableDataInConsole(int tableNo, int registrationNo,
			InputDeviceInfo inputDeviceInfo)
		{
			// User table settings take precedence over system table settings for the same number;
			// a table found in neither is not supplied by the console, and the result is true only
			// for registration number 0.
			InputDeviceTableInfo tableInfo;
			if (inputDeviceInfo == null)
			{
				tableInfo = null;
			}
			else
			{
				tableInfo = inputDeviceInfo.TableInfo;
			}

			InputDeviceUserTableInfo userTableInfo;
			InputDeviceSystemTableInfo systemTableInfo;
			if (tableInfo == null)
			{
				userTableInfo = null;
				systemTableInfo = null;
			}
			else
			{
				userTableInfo = tableInfo.GetUserTable(tableNo);
				systemTableInfo = tableInfo.GetSystemTable(tableNo);
			}

			bool referedTableDataInConsole;
			if (userTableInfo != null)
			{
				referedTableDataInConsole = userTableInfo.IsAvailableConsoleData;
			}
			else if (systemTableInfo != null)
			{
				referedTableDataInConsole = systemTableInfo.IsAvailableConsoleData;
			}
			else
			{
				referedTableDataInConsole = false;
			}

			// 表データを遠隔入力で指定される場合は受付番号=0
			bool ret = (registrationNo == 0) && referedTableDataInConsole;
			return ret;
		}

		/// <summary>
		/// 指定の結合フィールドの結合編集方法が正しい設定かどうかをチェックします。
		/// </summary>
		/// <param name="field">編集チェック対象フィールドを指定します。</param>
		public static void CheckJoinItem(LayoutItemField field)
		{
			// Only joined fields are checked; the enabled slots are turned into copy settings and
			// handed to CheckCopyFields.
			if (field.DataType != DataTypes.Joined)
			{
				return;
			}

			int joinLength = field.Join.Length;
			List<FieldCopySetting> copySettings = new List<FieldCopySetting>();

			LayoutItemFinder finder = field.LayoutFinder;
			// Without a layout finder no settings are collected, and CheckCopyFields runs with an
			// empty list, leaving only its whole-field sequence check.
			if (finder != null)
			{
				bool[] joinEnabled = field.JoinEnabled;
				JoinTypes[] joinTypes = field.JoinType;
				LayoutItemField[] joinFields = field.JoinField;
				int[] joinFieldCopyStarts = field.JoinFieldCopyStart;
				int[] joinFieldCopyLengths = field.JoinFieldCopyLength;
				FillingTypes[] joinFillings = field.JoinFilling;
				JoinTypes[] joinCopyTypes = field.JoinType;
				EditTypes[] joinCopyEditTypes = field.JoinFieldCopyEditType;
				LayoutFileItemCalculateSettings[] joinCalculateSettings = field.JoinFieldCalculateSettings;

				for (int i = 0; i < joinLength; ++i)
				{
					if (!joinEnabled[i])
					{
						continue;
					}

					// Binary slots need the field to allow joined binary data; slot types other
					// than binary, copy and user-defined copy are not collected.
					switch (joinTypes[i])
					{
						case JoinTypes.BinaryData:

							// バイナリデータを結合できない設定
							if (!field.IsAvailableJoinedBinaryData)
							{
								string error = Language.ErrorMessage.EditJoinTypeBinaryDataCanNotBeUsed;
								throw new InvalidOperationException(error);
							}
							break;

						// Plain copies must name a source field.
						case JoinTypes.FieldCopy:
							LayoutItemField copyField = joinFields[i];
							if (copyField == null)
							{
								string error = Language.ErrorMessage.EditReferenceFieldNotSetError;
								throw new InvalidOperationException(error);
							}
							FieldCopySetting copySetting;
							copySetting.CopyField = copyField;
							copySetting.CopyStart = joinFieldCopyStarts[i];
							copySetting.CopyLength = joinFieldCopyLengths[i];
							copySetting.Filling = joinFillings[i];
							copySetting.JoinType = joinCopyTypes[i];
							copySetting.EditType = joinCopyEditTypes[i];
							copySettings.Add(copySetting);
							break;

						case JoinTypes.FieldCopyUserDefinition:
							{
								// A calculation needs an expression, and each named operator field
								// must resolve; each becomes a copy setting with zero fill and the
								// operator's own start and length.
								if (joinCopyEditTypes[i] == EditTypes.Calculation)
								{
									if (string.IsNullOrEmpty(joinCalculateSettings[i].Expression))
									{
										string error = Language.ErrorMessage.CalculateError_ValidateEmpty;
										throw new InvalidOperationException(error);
									}

									foreach (LayoutFileItemCalculateOperator calculateOperator in joinCalculateSettings[i].CalculateOperators)
									{
										if (!string.IsNullOrEmpty(calculateOperator.FieldName))
										{
											copyField = field.LayoutFinder.GetLayoutItem(calculateOperator.FieldName) as LayoutItemField;
											if (copyField == null)
											{
												string error = Language.ErrorMessage.EditReferenceFieldNotSetError;
												throw new InvalidOperationException(error);
											}
											copySetting = new FieldCopySetting();
											copySetting.CopyField = copyField;
											copySetting.CopyStart = calculateOperator.FieldCopyStart;
											copySetting.CopyLength = calculateOperator.FieldCopyLength;
											copySetting.Filling = FillingTypes.AlignRightWithZero;
											copySetting.JoinType = joinCopyTypes[i];
											copySetting.EditType = joinCopyEditTypes[i];
											copySettings.Add(copySetting);
										}
									}
								}
								else
								{
									// Other user-defined slots are checked like plain copies.
									copyField = joinFields[i];
									if (copyField == null)
									{
										string error = Language.ErrorMessage.EditReferenceFieldNotSetError;
										throw new InvalidOperationException(error);
									}
									copySetting = new FieldCopySetting();
									copySetting.CopyField = copyField;
									copySetting.CopyStart = joinFieldCopyStarts[i];
									copySetting.CopyLength = joinFieldCopyLengths[i];
									copySetting.Filling = joinFillings[i];
									copySetting.JoinType = joinCopyTypes[i];
									copySetting.EditType = joinCopyEditTypes[i];
									copySettings.Add(copySetting);
								}
							}
							break;
					}
				}
			}

			CheckCopyFields(field, copySettings);
		}

		/// <summary>
		/// 指定のフィールド複写設定が正しい設定かどうかをチェックします。
		/// </summary>
		/// <param name="field">編集チェック対象フィールドを指定します。</param>
		/// <param name="copySettings">フィールド複写設定一覧。</param>
		protected static void CheckCopyFields(LayoutItemField field,
			IList<FieldCopySetting> copySettings)
		{
			// Checks each collected copy in turn, throwing on the first violation, then checks
			// sequence use across the whole field.
			IList<LayoutItemField> allFields;
			IList<LayoutItemField> duplicateFields;
			bool isTTPrinter;
			bool isAdditionalPrinterPcPrint;

			// Without a finder the field and duplicate lists are empty; without device information
			// neither printer extension is assumed.
			LayoutItemFinder finder = field.LayoutFinder;
			if (finder == null)
			{
				allFields = new List<LayoutItemField>();
				duplicateFields = new List<LayoutItemField>();
			}
			else
			{
				allFields = finder.AllFields;
				duplicateFields = finder.GetDuplicateNameFields();
			}
			InputDeviceInfo deviceInfo = field.InputDeviceInfo;
			if (deviceInfo == null)
			{
				isTTPrinter = false;
				isAdditionalPrinterPcPrint = false;
			}
			else
			{
				// 拡張プリンタ番号情報
				isTTPrinter = deviceInfo.ExtendedCommandInfo.IsAdvancedSequenceNumber;
				isAdditionalPrinterPcPrint = deviceInfo.ExtendedCommandInfo.IsAditionalPrinterNo;
			}

			foreach (FieldCopySetting setting in copySettings)
			{
				// A source whose name is shared with another field is rejected first.
				LayoutItemField copyField = setting.CopyField;

				// 名前による重複チェック
				if (duplicateFields.Contains(copyField))
				{
					string fieldName = copyField.Name.TrimStart(' ');
					string error = String.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.EditReferenceFieldNameDuplicateError, fieldName);

					throw new InvalidOperationException(error);
				}

				// 表変換していない参照は複写できない
				if (copyField.DataType == DataTypes.Reference &&
					copyField.TableConversion != true)
				{
					string fieldName = copyField.Name.TrimStart(' ');
					string error = string.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.EditReferenceFieldReferenceError,
						fieldName);

					throw new InvalidOperationException(error);
				}

				// 入力結合項目以外は循環チェック
				if (! (copyField is LayoutItemJoinInput))
				{
					// 参照可否チェック
					LayoutItemField.ReferenceFieldAllowedTypes allow;

					// 日時フィールドの付加値参照
					if (field is LayoutItemDateTime)
					{
						// Date-time fields apply the rule for additional-value references, other
						// fields the general join rule; circular and disallowed results get
						// different messages.
						LayoutItemDateTime dateTimeItem = (LayoutItemDateTime)field;
						allow = dateTimeItem.IsAllowedAdditionalValueReferenceField(
							copyField, allFields);
					}
					else
					{
						allow = field.IsAllowedReferenceField(copyField,
							LayoutItemField.FieldReferenceTypes.Join, allFields);
					}

					if (allow != LayoutItemField.ReferenceFieldAllowedTypes.Allowed)
					{
						string fieldName = copyField.Name.TrimStart(' ');
						string error;

						if (allow ==
							LayoutItemField.ReferenceFieldAllowedTypes.CircularReference)
						{
							error = String.Format(
								CultureInfo.InvariantCulture,
								Language.ErrorMessage.EditReferenceCircularError, fieldName);
						}
						else
						{
							error = String.Format(
								CultureInfo.InvariantCulture,
								Language.ErrorMessage.EditReferenceFieldTypeError, fieldName);
						}

						throw new InvalidOperationException(error);
					}
				}

				// NotFill is allowed only when the field permits it.
				if ((setting.Filling == FillingTypes.NotFill) &&
					(! field.IsAvailableJoinNotFill))
				{
					// 位置合わせ「合わせない」は使えない設定
					string error = Language.ErrorMessage.EditJoinFillingTypeNotFillCanNotBeUsed;
					throw new InvalidOperationException(error);
				}

				// 特殊フィールドは仕様で決められている範囲での利用のみ可能とする。
				if (copyField is LayoutItemLayoutNo)
				{
					// 1桁目からしかコピーできない
					if (setting.CopyStart != 1)
					{
						// From here each special source type has fixed rules: every type listed
						// must be copied from position 1; preset numbers, date-time additional
						// values and binary data must also be copied at full length; zero fill is
						// required for preset numbers (unless the target is a print quantity),
						// printer numbers and additional values, and binary data must use no fill.
						string fieldName = copyField.Name.TrimStart(' ');
						string error = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditJoinReferenceStartPositionMustBe1Error,
							fieldName);

						throw new InvalidOperationException(error);
					}
				}
				else if (copyField is LayoutItemPresetNo)
				{
					// 1桁目からしかコピーできない
					if (setting.CopyStart != 1)
					{
						string fieldName = copyField.Name.TrimStart(' ');
						string error = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditJoinReferenceStartPositionMustBe1Error,
							fieldName);

						throw new InvalidOperationException(error);
					}

					// 項目長は常に最大値から指定しなければならない。
					if (setting.CopyLength != copyField.Length)
					{
						string fieldName = copyField.Name.TrimStart(' ');
						string error = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditJoinReferenceLengthMustBeFieldLengthError,
							fieldName);

						throw new InvalidOperationException(error);
					}

					if (!(field is LayoutItemPrintQuantity))
					{
						// 0埋めしか認めない。
						if (setting.Filling != FillingTypes.AlignRightWithZero)
						{
							string fieldName = copyField.Name.TrimStart(' ');
							string error = String.Format(CultureInfo.InvariantCulture,
								Language.ErrorMessage.EditJoinReferenceFillingMustBe0FillingError,
								fieldName);

							throw new InvalidOperationException(error);
						}
					}
				}
				else if (copyField is LayoutItemPrinterNo)
				{
					// 1桁目からしかコピーできない
					if (setting.CopyStart != 1)
					{
						string fieldName = copyField.Name.TrimStart(' ');
						string error = String.Format(
							CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditJoinReferenceStartPositionMustBe1Error,
							fieldName);

						throw new InvalidOperationException(error);
					}

					// 追加プリンタ番号を持っていないタイプのプリンタの場合は
					// 項目長は常に最大値から指定しなければならない。
					if (! isAdditionalPrinterPcPrint)
					{
						if (setting.CopyLength != copyField.Length)
						{
							string fieldName = copyField.Name.TrimStart(' ');
							string error = String.Format(CultureInfo.InvariantCulture,
								Language.ErrorMessage.EditJoinReferenceLengthMustBeFieldLengthError,
								fieldName);

							throw new InvalidOperationException(error);
						}
					}

					// 0埋めしか認めない。
					if (setting.Filling != FillingTypes.AlignRightWithZero)
					{
						string fieldName = copyField.Name.TrimStart(' ');
						string error = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditJoinReferenceFillingMustBe0FillingError,
							fieldName);

						throw new InvalidOperationException(error);
					}
				}
				else if (copyField is LayoutItemScanDataSetField)
				{
					// 1桁目からしかコピーできない
					if (setting.CopyStart != 1)
					{
						string fieldName = copyField.Name.TrimStart(' ');
						string error = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditJoinReferenceStartPositionMustBe1Error,
							fieldName);

						throw new InvalidOperationException(error);
					}
				}
				else if (copyField is LayoutItemPrintQuantity)
				{
					// 1桁目からしかコピーできない
					if (setting.CopyStart != 1)
					{
						string fieldName = copyField.Name.TrimStart(' ');
						string error = String.Format(
							CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditJoinReferenceStartPositionMustBe1Error,
							fieldName);

						throw new InvalidOperationException(error);
					}
				}
				else if (copyField is LayoutItemTableInput)
				{
					// 1桁目からしかコピーできない
					if (setting.CopyStart != 1)
					{
						string fieldName = copyField.Name.TrimStart(' ');
						string error = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditJoinReferenceStartPositionMustBe1Error,
							fieldName);

						throw new InvalidOperationException(error);
					}
				}
				else if ((copyField is LayoutItemPrice) ||
					(copyField is LayoutItemPriceCalcResult))
				{
					// 1桁目からしかコピーできない
					if (setting.CopyStart != 1)
					{
						string fieldName = copyField.Name.TrimStart(' ');
						string error = String.Format(
							CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditJoinReferenceStartPositionMustBe1Error,
							fieldName);

						throw new InvalidOperationException(error);
					}
				}
				else if (copyField is LayoutItemPriceCalcResult)
				{
					// 1桁目からしかコピーできない
					if (setting.CopyStart != 1)
					{
						string fieldName = copyField.Name.TrimStart(' ');
						string error = String.Format(
							CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditJoinReferenceStartPositionMustBe1Error,
							fieldName);

						throw new InvalidOperationException(error);
					}
				}
				else if (copyField is LayoutItemDateTimeAdditionalValue)
				{
					// 1桁目からしかコピーできない
					if (setting.CopyStart != 1)
					{
						string fieldName = copyField.Name.TrimStart(' ');
						string error = String.Format(
							CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditJoinReferenceStartPositionMustBe1Error,
							fieldName);

						throw new InvalidOperationException(error);
					}

					// 項目長は常に最大値から指定しなければならない。
					if (setting.CopyLength != copyField.Length)
					{
						string fieldName = copyField.Name.TrimStart(' ');
						string error = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditJoinReferenceLengthMustBeFieldLengthError,
							fieldName);

						throw new InvalidOperationException(error);
					}

					// 0埋めしか認めない。
					if (setting.Filling != FillingTypes.AlignRightWithZero)
					{
						string fieldName = copyField.Name.TrimStart(' ');
						string error = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditJoinReferenceFillingMustBe0FillingError,
							fieldName);

						throw new InvalidOperationException(error);
					}
				}
				else if (copyField is LayoutItemDateTimePart)
				{
					// 1桁目からしかコピーできない
					if (setting.CopyStart != 1)
					{
						string fieldName = copyField.Name.TrimStart(' ');
						string error = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditJoinReferenceStartPositionMustBe1Error,
							fieldName);

						throw new InvalidOperationException(error);
					}
				}
				else if (copyField is LayoutItemSequence)
				{
					// 表変換する項目には通番を複写できない
					if (field.TableConversion)
					{
						string fieldName = copyField.Name.TrimStart(' ');
						string error = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditJoinReferenceFieldReferredByTableError,
							fieldName);

						throw new InvalidOperationException(error);
					}

					// Unless a user-defined copy only takes the sequence's length, a sequence must
					// be copied whole from position 1; copying a sequence into a table-converted
					// field was rejected above, and extended sequence printers also demand zero
					// fill below.
					if ((setting.JoinType == JoinTypes.FieldCopy) ||
						setting.EditType != EditTypes.GetLength)
					{
						// 1桁目からしかコピーできない
						if (setting.CopyStart != 1)
						{
							string fieldName = copyField.Name.TrimStart(' ');
							string error = String.Format(CultureInfo.InvariantCulture,
								Language.ErrorMessage.EditJoinReferenceStartPositionMustBe1Error,
								fieldName);

							throw new InvalidOperationException(error);
						}

						// 項目長は常に最大値から指定しなければならない。
						if (setting.CopyLength != copyField.Length)
						{
							string fieldName = copyField.Name.TrimStart(' ');
							string error = String.Format(CultureInfo.InvariantCulture,
								Language.ErrorMessage.EditJoinReferenceLengthMustBeFieldLengthError,
								fieldName);

							throw new InvalidOperationException(error);
						}
					}

					// 拡張通番のプリンタならば0埋めしか認めない。
					if (isTTPrinter && (setting.Filling != FillingTypes.AlignRightWithZero))
					{
						string fieldName = copyField.Name.TrimStart(' ');
						string error = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditJoinReferenceFillingMustBe0FillingError,
							fieldName);

						throw new InvalidOperationException(error);
					}
				}
				else if (copyField is LayoutItemBinaryData)
				{
					// 1桁目からしかコピーできない
					if (setting.CopyStart != 1)
					{
						string fieldName = copyField.Name.TrimStart(' ');
						string error = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditJoinReferenceStartPositionMustBe1Error,
							fieldName);

						throw new InvalidOperationException(error);
					}

					// 項目長は常に最大値から指定しなければならない。
					if (setting.CopyLength != copyField.Length)
					{
						string fieldName = copyField.Name.TrimStart(' ');
						string error = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditJoinReferenceLengthMustBeFieldLengthError,
							fieldName);

						throw new InvalidOperationException(error);
					}

					// 位置合わせ情報なし。
					if (setting.Filling != FillingTypes.NotFill)
					{
						string fieldName = copyField.Name.TrimStart(' ');
						string error = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditJoinReferenceFillingMustBeNotFillingError,
							fieldName);

						throw new InvalidOperationException(error);
					}
				}

				// The device maximum depends on the source type; a price adds its decimal places
				// plus one for the point, so a maximum of 8 with 2 decimals becomes 11, and
				// without device information there is no limit.
				int fieldLengthMax;
				if (deviceInfo == null)
				{
					fieldLengthMax = Int32.MaxValue;
				}
				else if (copyField is LayoutItemText)
				{
					fieldLengthMax = deviceInfo.TextItemInfo.FieldLengthMax;
				}
				else if (copyField is LayoutItemBarcode)
				{
					fieldLengthMax = deviceInfo.BarcodeItemInfo.FieldLengthMax;
				}
				else if (copyField is LayoutItemPrice)
				{
					fieldLengthMax = deviceInfo.PriceItemInfo.FieldLengthMax;
					int decimalPoint = (copyField as LayoutItemPrice).DecimalPoint;
					if (decimalPoint > 0)
					{
						fieldLengthMax += decimalPoint + 1;
					}
				}
				else if (copyField is LayoutItemDateTime)
				{
					fieldLengthMax = deviceInfo.DateTimeItemInfo.FieldLengthMax;
				}
				else if (copyField is LayoutItemSequence)
				{
					if ((setting.JoinType == JoinTypes.FieldCopy) ||
						setting.EditType != EditTypes.GetLength)
					{
						fieldLengthMax = deviceInfo.SequenceItemInfo.FieldLengthMax;
					}
					else
					{
						fieldLengthMax = deviceInfo.TextItemInfo.FieldLengthMax;
					}
				}
				else
				{
					fieldLengthMax = deviceInfo.FormatInfo.FieldLengthMax;
				}

				// Start must lie within 1 to the maximum, and the last copied position within the
				// maximum: with maximum 10, start 8 and length 4 end at 11 and fail.
				if ((setting.CopyStart < 1) || (setting.CopyStart > fieldLengthMax))
				{
					string fieldName = copyField.Name.TrimStart(' ');
					string error = String.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.EditJoinFieldCopyStartError, fieldName);

					throw new InvalidOperationException(error);
				}

				if ((setting.CopyLength < 1) ||
					(setting.CopyStart + setting.CopyLength - 1) > fieldLengthMax)
				{
					// A print quantity whose reference field is data-set, or passes the standard
					// data-set check, is exempt from the length check.
					LayoutItemPrintQuantity printQuantity
						= field as LayoutItemPrintQuantity;
					bool printQuantityTableCheck = false;
					if (printQuantity != null)
					{
						printQuantityTableCheck =
							printQuantity.PrintQuantityReferenceField.DataSet ||
							EditPrintQuantity.StandardDataSetCheck(
								printQuantity.PrintQuantityReferenceField);
					}

					if (!printQuantityTableCheck)
					{
						string fieldName = copyField.Name.TrimStart(' ');
						string error = String.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditJoinFieldCopyLengthError, fieldName);

						throw new InvalidOperationException(error);
					}
				}

				// A sequence reached through the source's data fields is allowed only on an
				// extended sequence printer, and only via an OCR barcode's barcode or via a join
				// field; any other path throws.
				IList<LayoutItemField> dataSourceFields =
					copyField.GetDataSourceFields(allFields);
				foreach (LayoutItemField dataSourceField in dataSourceFields)
				{
					if (dataSourceField is LayoutItemSequence)
					{
						if ((field is LayoutItemBarcodeOcr) &&
							(copyField is LayoutItemBarcode))
						{
							// バーコードOCR属性へのバーコード経由の通番の埋め込み
							if (!isTTPrinter)
							{
								string error = Language.ErrorMessage.
									EditJoinReferenceSequenceInBarcodeOcrError;

								throw new InvalidOperationException(error);
							}
						}
						else if (copyField is LayoutItemJoinField)
						{
							// 結合を経由した通番の間接参照
							if (! isTTPrinter)
							{
								string error = Language.ErrorMessage.
									EditJoinReferenceSequenceIndirectlyError;

								throw new InvalidOperationException(error);
							}
						}
						else
						{
							throw new InvalidOperationException(
								Language.ErrorMessage.EditJoinReferenceSequenceIndirectlyError);
						}
					}
				}


				// A sequence field may only copy from a text item that is not table-converted and
				// is either fixed text or numeric-checked input.
				if (field is LayoutItemSequence)
				{
					if (!(copyField is LayoutItemText textField))
					{
						string fieldName =
							copyField.Name.TrimStart(' ');
						string error = string.Format(
							CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditReferenceFieldTypeError,
							fieldName);

						throw new InvalidOperationException(error);
					}
					if (textField.TableConversion)
					{
						throw new InvalidOperationException(
							Language.ErrorMessage.EditSequenceJoinTableError);
					}

					// テキストか数値入力以外はだめです。

					switch (textField.DataType)
					{
						case DataTypes.Text:
							break;

						case DataTypes.Input:
							if (textField.InputCharCheckType !=
								InputCharCheckTypes.Numeric)
							{
								throw new InvalidOperationException(
									Language.ErrorMessage.EditSequenceJoinInputCheckError);
							}

							break;

						default:
							throw new InvalidOperationException(
								Language.ErrorMessage.EditSequenceJoinItemDataTypeError);
					}
				}
			}

			// 同一編集部分に通番を複数設定できないように制御します。
				#region 重複フィールドチェック
				{
					// At most one copy in the field may take a sequence directly.
					int counter = 0;
					foreach (FieldCopySetting setting in copySettings)
					{
						if (setting.CopyField is LayoutItemSequence)
						{
							++counter;
						}
					}
					if (counter > 1)
					{
						string error = Language.ErrorMessage.EditReferenceMultipleSequenceError;
						throw new InvalidOperationException(error);
					}
				}

			{
				// Without extended sequence support, a non-join field drawing on a sequence is
				// split by RemakeJoinFields, and any resulting field other than the original that
				// still draws on a sequence is rejected.
				if (!isTTPrinter)
				{
					// 通番を含む結合の再構成チェック
					if (!(field is LayoutItemJoinField))
					{
						bool calcFlag = false;
						IList<LayoutItemField> dataSourceFields =
							field.GetDataSourceFields(allFields);
						foreach (LayoutItemField dataSourceField in dataSourceFields)
						{
							if (dataSourceField is LayoutItemSequence)
							{
								calcFlag = true;
								break;
							}
						}
						if (calcFlag)
						{
							IList<LayoutItemField> compoundFields =
								LayoutItemJoinField.RemakeJoinFields(field);
							if (compoundFields == null)
							{
								compoundFields = new List<LayoutItemField>();
							}
							// フィールド複合
							foreach (LayoutItemField compoundField in compoundFields)
							{
								if (compoundField.Name != field.Name)
								{
									IList<LayoutItemField> subDataSourceFields =
										compoundField.GetDataSourceFields(allFields);
									foreach (LayoutItemField subDataSourceField in
										subDataSourceFields)
									{
										if (subDataSourceField is LayoutItemSequence)
										{
											string error = Language.ErrorMessage.EditJoinReferenceSequenceError;
											throw new InvalidOperationException(error);
										}
									}
								}
							}
						}
					}
				}
			}
			#endregion
		}

		/// <summary>
		/// 指定の参照フィールドが正しく指定されているかどうかをチェックします。
		/// </summary>
		/// <param name="field">編集チェック対象フィールドを指定します。</param>
		protected static void CheckReferenceField(LayoutItemField field)
		{
			// Only reference fields are checked: the target must be set, its name unique,
			// table-converted if it is itself a reference, and allowed by the reference rule.
			if (field.DataType != DataTypes.Reference)
			{
				return;
			}

			LayoutItemField refField = field.ReferenceField;
			if (refField == null)
			{
				string error = Language.ErrorMessage.EditReferenceFieldNotSetError;
				throw new InvalidOperationException(error);
			}

			IList<LayoutItemField> duplicateFields;
			LayoutItemFinder finder = field.LayoutFinder;
			if (finder == null)
			{
				duplicateFields = new List<LayoutItemField>();
			}
			else
			{
				duplicateFields = finder.GetDuplicateNameFields();
			}

			// 名前による重複チェック
			if (duplicateFields.Contains(refField))
			{
				string fieldName = refField.Name.TrimStart(' ');
				string error = String.Format(CultureInfo.InvariantCulture,
					Language.ErrorMessage.EditReferenceFieldNameDuplicateError,
					fieldName);

				throw new InvalidOperationException(error);
			}

			// 表変換していない参照は参照できない
			if (refField.DataType == DataTypes.Reference &&
				refField.TableConversion != true)
			{
				string fieldName = refField.Name.TrimStart(' ');
				string error = string.Format(
					CultureInfo.InvariantCulture,
					Language.ErrorMessage.EditReferenceFieldReferenceError,
					fieldName);

				throw new InvalidOperationException(error);
			}

			// 参照可否チェック
			LayoutItemField.ReferenceFieldAllowedTypes allow =
				field.IsAllowedReferenceField(refField,
				LayoutItemField.FieldReferenceTypes.Reference);
			if (allow != LayoutItemField.ReferenceFieldAllowedTypes.Allowed)
			{
				string fieldName = refField.Name.TrimStart(' ');
				string error = String.Format(
					CultureInfo.InvariantCulture,
					Language.ErrorMessage.EditReferenceFieldTypeError, fieldName);

				throw new InvalidOperationException(error);
			}
		}

		/// <summary>
		/// 指定のアイテム名が正しいかどうかをチェックし、
		/// エラー時は編集できない理由と結果を設定します。
		/// </summary>
		/// <param name="item">編集チェック対象アイテムを指定します。</param>
		protected void CheckFieldName(LayoutItem item)
		{
			// Stores the name error only while no error is recorded yet.
			if (this.mResult != EditResultType.Error)
			{
				string error = CheckItemName(item);
				if (!string.IsNullOrEmpty(error))
				{
					this.mResult = EditResultType.Error;
					this.mErrorMessage = error;
				}
			}
		}

		/// <summary>
		/// 指定のアイテム名が正しいかどうかをチェックし、
		/// エラー時は編集できない理由を返します。
		/// </summary>
		/// <param name="item">編集チェック対象アイテムを指定します。</param>
		/// <returns>アイテム名が正しくない場合に編集できない理由を返します。</returns>
		public static string CheckItemName(LayoutItem item)
		{
			// Reports a duplicate when the device allows a print-quantity name and an input item's
			// display name equals the print quantity's; the message names the Name property by its
			// display parameter name, and an empty string means no error.
			bool availablePrintQuantityName;
			LayoutItemPrintQuantity printQuantity;

			InputDeviceInfo inputDeviceInfo = item.InputDeviceInfo;
			if (inputDeviceInfo == null)
			{
				availablePrintQuantityName = false;
			}
			else
			{
				availablePrintQuantityName = inputDeviceInfo.ExtendedCommandInfo.IsAvailablePrintQuantityName;
			}

			LayoutItemFinder finder = item.LayoutFinder;
			if (finder == null)
			{
				printQuantity = null;
			}
			else
			{
				printQuantity = finder.ItemPrintQuantity;
			}
			string error = string.Empty;
			if (availablePrintQuantityName && (printQuantity != null) &&
					item.IsInputItem && printQuantity.DisplayName == item.DisplayName)
			{
				PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(
					item, "Name", false);
				string parameterName = PropertyInputCheck.GetParameterName(descriptor);
				error = String.Format(CultureInfo.InvariantCulture,
					Language.ErrorMessage.DuplicateError, parameterName);
			}

			return error;
		}

		/// <summary>
		/// 指定の編集フィールドの文字数が正しいかどうかをチェックし、
		///エラー時は編集できない理由を設定します。
		/// </summary>
		/// <param name="field">編集チェック対象編集フィールドを指定します。</param>
		protected void CheckLength(LayoutItemField field)
		{
			// First the field length itself must not exceed LengthMax when lengths are enabled.
			if (this.mResult != EditResultType.Error)
			{
				if (field.IsEnabledLength)
				{
					int maxLength = field.LengthMax;
					// サイズオーバー
					if (maxLength < field.Length)
					{
						this.mResult = EditResultType.Error;
						this.mErrorMessage = String.Format(
							CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditFieldLengthOverError, maxLength);
					}
				}
			}

			if (this.mResult != EditResultType.Error)
			{
				// Then, for fields without table conversion, joined fields get the same comparison
				// with a join message, and text, input and binary values must fit within the
				// smaller of Length and LengthMax.
				if (! field.TableConversion)
				{
					switch (field.DataType)
					{
						case DataTypes.Joined:
						{
							// 結合はアイテムの文字数上限をチェックします。
							int itemMaxLength = field.LengthMax;
							if (itemMaxLength < field.Length)
							{
								this.mResult = EditResultType.Error;
								this.mErrorMessage = String.Format(
									CultureInfo.InvariantCulture,
									Language.ErrorMessage.EditFieldJoinLengthTooLargeError,
									itemMaxLength);

								break;
							}
						}
							break;

						case DataTypes.Text:
						case DataTypes.Input:
							if (field.IsEnabledText)
							{
								// 入力文字数にあわせます。
								int fieldLength = Math.Min(
									field.Length, field.LengthMax);

								// ※エンコードを変えると文字数が変わります
								int dataLength =
									field.Encoding.GetByteCount(field.Text);

								// For example, Length 10, LengthMax 8 and text of 9 bytes in the
								// field encoding give an error reporting 8.
								if (fieldLength < dataLength)
								{
									this.mResult = EditResultType.Error;
									this.mErrorMessage = String.Format(
										CultureInfo.InvariantCulture,
										Language.ErrorMessage.EditFieldDataLengthOverError,
										fieldLength);
								}
							}
							break;

						case DataTypes.BinaryData:
							if (field.IsEnabledBinaryData)
							{
								int fieldLength = Math.Min(field.Length,
									field.LengthMax);
								int dataLength = field.BinaryData.Length;

								if (fieldLength < dataLength)
								{
									this.mResult = EditResultType.Error;
									this.mErrorMessage = String.Format(
										CultureInfo.InvariantCulture,
										Language.ErrorMessage.EditFieldDataLengthOverError,
										fieldLength);
								}
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// 「,」編集分割終了判定
		/// </summary>
		/// <param name="value">「,」編集した結果</param>
		/// <returns>値が「,」編集で分割できる場合True。区切りの間が空のとき、桁数が足りないときなど
		/// 「,」編集で編集できないときはFalse
		/// </returns>
		public static bool CommaCheckEditSplitResult(string value)
		{
			// Null values and values without commas pass.
			if (value != null)
			{
				if (value.Contains(","))
				{
					//小数点チェック
					int decimalPoint = value.IndexOf('.');
					string tempValue;

					// Only the part before the first '.' is checked, split as a comma-separated
					// line.
					if (decimalPoint != -1)
					{
						tempValue = value.Substring(0, decimalPoint);
					}
					else
					{
						tempValue = value;
					}

					List<string> separateValue = CSVParser.LoadFromLineString(tempValue, CSVParser.Delimiter.Comma);

					if (separateValue != null)
					{
						// Every group must be non-empty, the first must parse as a non-zero number
						// with double.TryParse, and later groups must have a length divisible by
						// 3: "1,234.5" passes, while "0,123", "12,34" and "1,,234" fail.
						for (int index = 0; index < separateValue.Count; index++)
						{
							if (string.IsNullOrEmpty(separateValue[index]))
							{
								//区切りと区切りの間の文字がないのでエラー
								return false;
							}
							else
							{
								if (index == 0)
								{
									double number;
									bool result = double.TryParse(separateValue[index], out number);

									if (result == false || number == 0)
									{
										//先頭が数値でないか0のとき、エラー
										return false;
									}
								}
								else
								{
									if ((separateValue[index].Length % 3) != 0)
									{
										//3桁区切りになっていない
										return false;
									}
								}
							}
						}
					}
				}
			}

			// A null parse result also passes.
			return true;
		}

		/// <summary>
		/// 指定の編集フィールドのフォント情報が正しいかどうかをチェックし、
		/// エラー時は編集できない理由を設定します。
		/// </summary>
		/// <param name="field">編集チェック対象編集フィールドを指定します。</param>
		/// <param name="mode">編集モードを指定します。</param>
		protected void CheckFont(LayoutItemField field, LayoutItem.EditMode mode)
		{
			// 編集モードが外字のみの場合はチェックしません。
			switch (mode)
			{
				// ExCommand mode skips the font checks.
				case LayoutItem.EditMode.ExCommand:
					return;

				default:
					break;
			}

			// Only printable items without an earlier error are checked, according to their font
			// type.
			bool isPrintable = field.IsPrintableItem(mode);

			if (this.mResult != EditResultType.Error)
			{
				// 印刷可能な場合だけチェックします。
				if (isPrintable)
				{
					switch (field.FontType)
					{
						case FontTypes.PrinterFont:
							this.CheckPrinterFont(field, mode);
							break;

						case FontTypes.WindowsFont:
							this.CheckWindowsFont(field, mode);
							break;
					}
				}
			}
		}

		/// <summary>
		/// 指定の編集フィールドのプリンタフォント情報が正しいかどうかをチェックし、
		/// エラー時は編集できない理由を設定します。
		/// </summary>
		/// <param name="field">編集チェック対象編集フィールドを指定します。</param>
		/// <param name="mode">編集モードを指定します。</param>
		protected void CheckPrinterFont(LayoutItemField field, LayoutItem.EditMode mode)
		{
			// A missing printer or font number becomes a font-not-found error.
			PrinterFontInfo fontInfo;
			PrinterInfo info = field.PrinterInfo;
			if (info == null)
			{
				fontInfo = null;
			}
			else
			{
				fontInfo = info.GetFont(field.PrinterFontNo);
			}

			// フォントが見つからないか？
			if (this.mResult != EditResultType.Error && fontInfo == null)
			{
				this.mResult = EditResultType.Error;
				this.mErrorMessage =
					Language.ErrorMessage.EditFieldPrinterFontNotFoundError;
			}

			// 拡大率等適切か？
			if (mResult != EditResultType.Error && info != null && fontInfo != null)
			{
				// ラスターフォントの場合は拡大率がチェックの基準になります。
				if (fontInfo.FontFamily.IsRasterFont)
				{
					// Raster fonts compare both height and width factors with the horizontal zoom
					// maximum, stopping at the first error.
					int fontMax = info.ModificationInfo.HorizontalZoomMax;

					// 縦横共通の最大拡大率で縦を調べます。
					if (fontMax < field.PrinterFontHeight)
					{
						this.mResult = EditResultType.Error;
						this.mErrorMessage = String.Format(
							CultureInfo.InvariantCulture,
							Language.ErrorMessage.
							EditFieldPrinterRasterFontHeightError,
							fontMax);

						return;
					}

					// 最大横文字拡大率で調べます。
					if (fontMax < field.PrinterFontWidth)
					{
						this.mResult = EditResultType.Error;
						this.mErrorMessage = String.Format(
							CultureInfo.InvariantCulture,
							Language.ErrorMessage.
							EditFieldPrinterRasterFontWidthError,
							fontMax);

						return;
					}
				}
				else
				{
					// 輪郭フォントはドット数からPTに変換してチェックします。
					// 表示用に小数第１位で四捨五入します。
					PrinterFontFamilyInfo fontFamily = fontInfo.FontFamily;
					// Outline fonts compare dot sizes with the family's limits; the message shows
					// points, converted through float to decimal and rounded to one place away
					// from zero, so 2.45 shows as 2.5.
					PrinterBasicInfo basicInfo = info.BasicInfo;
					int dotMin = fontFamily.OutlineSizeMin;
					int dotMax = fontFamily.OutlineSizeMax;
					decimal fontMin = (decimal)(float)basicInfo.DotToPt(fontFamily.OutlineSizeMin);
					decimal fontMax = (decimal)(float)basicInfo.DotToPt(fontFamily.OutlineSizeMax);
					fontMin = Math.Round(fontMin, 1, MidpointRounding.AwayFromZero);
					fontMax = Math.Round(fontMax, 1, MidpointRounding.AwayFromZero);

					// 文字高サイズ最小値以下？ 文字高サイズ最大値以上？
					int outlineHeightDot = field.PrinterFontOutlineHeightDot;
					int outlineWidthDot = field.PrinterFontOutlineWidthDot;
					// Height is checked first and returns on failure; a width failure is recorded
					// last.
					if (outlineHeightDot < dotMin || outlineHeightDot > dotMax)
					{
						this.mResult = EditResultType.Error;
						this.mErrorMessage = String.Format(
							CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditFieldPrinterOutlineFontHeightError,
							fontMin, fontMax);

						return;
					}

					// 幅サイズ最小値以下？幅サイズ最大値以上？
					if (outlineWidthDot < dotMin || outlineWidthDot > dotMax)
					{
						this.mResult = EditResultType.Error;
						this.mErrorMessage = String.Format(
							CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditFieldPrinterOutlineFontWidthError,
							fontMin, fontMax);
					}
				}
			}
		}

		/// <summary>
		/// 指定の編集フィールドのWindowsフォント情報が正しいかどうかをチェックし、
		/// エラー時は編集できない理由を設定します。
		/// </summary>
		/// <param name="field">編集チェック対象編集フィールドを指定します。</param>
		/// <param name="mode">編集モードを指定します。</param>
		protected void CheckWindowsFont(LayoutItemField field, LayoutItem.EditMode mode)
		{
			// フォントを取得して、適切な処理を行えるか確認します。
			Font font = null;

			// A failure reading the Windows font becomes the font-not-found error; otherwise the
			// font is checked by PropertyInputCheck, whose exception message becomes the error
			// message.
			if (this.mResult != EditResultType.Error)
			{
				try
				{
					font = field.WindowsFont;
				}
				catch
				{
					// Windowsフォントの取得に失敗したのはフォントが存在しないという
					// メッセージに変換
					this.mResult = EditResultType.Error;
					this.mErrorMessage =
						Language.ErrorMessage.EditFieldWindowsFontNotFoundError;
				}
			}

			// Windowsフォントのチェックを行います。
			if (this.mResult != EditResultType.Error)
			{
				try
				{
					PropertyInputCheck.CheckInputWindowsFont(font, field);
				}
				catch (Exception ex)
				{
					this.mResult = EditResultType.Error;
					this.mErrorMessage = ex.Message;
				}
			}
		}

		/// <summary>
		/// 指定の編集フィールドのデータ設定情報が正しいかどうかをチェックし、
		/// エラー時は編集できない理由を設定します。
		/// </summary>
		/// <param name="field">編集チェック対象編集フィールドを指定します。</param>
		protected void CheckDataSet(LayoutItemField field)
		{
			// データ設定しているか調べます。
			if (this.mResult != EditResultType.Error)
			{
				// プリセットレイアウトで、かつ、テーブル定義名なしでデータ設定
				// している時にエラーとします。
				bool isPresetLayout;
				// A data-set field in a preset layout must name a preset table definition.
				LayoutItemFinder finder = field.LayoutFinder;
				if (finder == null)
				{
					isPresetLayout = false;
				}
				else
				{
					isPresetLayout = finder.IsPresetLayout;
				}

				if (isPresetLayout && field.DataSet &&
					String.IsNullOrEmpty(field.PresetTableDefinitionName))
				{
					this.mResult = EditResultType.Error;
					this.mErrorMessage =
						Language.ErrorMessage.EditFieldPresetTableDefinitionNotSpecified;
				}
			}
		}

		/// <summary>
		/// 指定の編集フィールドの条件検索情報が正しいかどうかをチェックし、
		/// エラー時は編集できない理由を設定します。
		/// </summary>
		/// <param name="field">編集チェック対象編集フィールドを指定します。</param>
		/// <param name="mode">編集モードを指定します。</param>
		protected void CheckSearchBarcode(LayoutItemField field, LayoutItem.EditMode mode)
		{
			// 検索対象でないときは抜ける
			if (field.IsSearchBarcode == false)
			{
				return;
			}

			// Only search barcodes are checked; checedField collects the join sources later
			// inspected for data settings and table conversion.
			List<LayoutItemField> checedField = new List<LayoutItemField>();
			bool isPresetLayout;
			bool isTemplete;

			LayoutItemFinder finder = field.LayoutFinder;
			if (finder == null)
			{
				isPresetLayout = false;
				isTemplete = false;
			}
			else
			{
				isPresetLayout = finder.IsPresetLayout;
				isTemplete = finder.IsTemplate;
			}


			// データ属性チェック
			if (this.mResult != EditResultType.Error)
			{
				// Fixed text passes; joins may only combine fixed text and copies, and a copy must
				// come from a join field or from fixed text of a text, barcode, price or price
				// calculation item. Errors found inside the slot loop overwrite one another, so
				// the last one is kept.
				switch (field.DataType)
				{
					case DataTypes.Text:
						break;

					case DataTypes.Joined:
					{
						// 結合である場合は、固定文字か対象項目の複写で構成
						// されてなければならない
						bool[] joinEnabled = field.JoinEnabled;
						JoinTypes[] joinTypes = field.JoinType;
						LayoutItemField[] joinFields = field.JoinField;
						int joinLength = field.Join.Length;
						for (int i = 0; i < joinLength; ++i)
						{
							if (!joinEnabled[i])
							{
								continue;
							}

							switch (joinTypes[i])
							{
								case JoinTypes.Text:
									break;

								case JoinTypes.FieldCopy:

									// Slots with no source are skipped.
									if (joinFields[i] == null)
									{
										continue;
									}

									if (joinFields[i] is LayoutItemJoinField)
									{
										checedField.Add(joinFields[i]);
									}
									else if (joinFields[i].DataType == DataTypes.Text)
									{
										if (joinFields[i] is LayoutItemText)
										{
											checedField.Add(joinFields[i]);
										}
										else if (joinFields[i] is LayoutItemBarcode)
										{
											checedField.Add(joinFields[i]);
										}
										else if (joinFields[i] is LayoutItemPrice)
										{
											checedField.Add(joinFields[i]);
										}
										else if (joinFields[i] is LayoutItemPriceCalcResult)
										{
											checedField.Add(joinFields[i]);
										}
										else
										{
											this.mResult = EditResultType.Error;
											this.mErrorMessage =
												Language.ErrorMessage.
												EditFieldInvalidReferenceFieldTypeForSearch;
										}
									}
									else
									{
										this.mResult = EditResultType.Error;
										this.mErrorMessage =
											Language.ErrorMessage.
											EditFieldInvalidReferenceFieldDataTypeForSearch;
									}

									break;

								default:
									this.mResult = EditResultType.Error;
									this.mErrorMessage =
										Language.ErrorMessage.EditFieldInvalidJoinTypeForSearch;
									break;
							}
						}
					}
						break;

					default:
						this.mResult = EditResultType.Error;
						this.mErrorMessage =
							Language.ErrorMessage.EditFieldInvalidDataTypeForSearch;
						break;
				}
			}


			// データ設定項目を持つチェック。
			if (this.mResult != EditResultType.Error)
			{
				// プリセットデータかテンプレートレイアウトチェック
				if (isPresetLayout || isTemplete)
				{
					// In presets and templates a joined field needs a join field or a data-set
					// source among the collected ones, and any other field must itself be
					// data-set.
					if (field.DataType == DataTypes.Joined)
					{
						bool joinError = false;
						bool joinFieldCopyError = false;

						// データ設定や結合項目を持っていれば通す
						for (int i = 0; i < checedField.Count; i++)
						{
							if (checedField[i] is LayoutItemJoinField)
							{
								joinError = true;
								continue;
							}

							if (checedField[i].DataSet == true)
							{
								joinFieldCopyError = true;
								continue;
							}
						}

						if (joinFieldCopyError == false  &&
							joinError == false)
						{
							this.mResult = EditResultType.Error;
							this.mErrorMessage =
								Language.ErrorMessage.EditFieldNotDataSetIncludedForSearch;
						}
					}
					else
					{
						if (field.DataSet != true)
						{
							this.mResult = EditResultType.Error;
							this.mErrorMessage =
								Language.ErrorMessage.EditFieldNotDataSetForSearch;
						}
					}
				}
			}

			// 表使用属性チェック
			if (this.mResult != EditResultType.Error)
			{
				// 表変換しているときはエラーとする。
				if (field.TableConversion == true)
				{
					this.mResult = EditResultType.Error;
					this.mErrorMessage =
						Language.ErrorMessage.EditFieldTableConversionForSearch;
				}


				// 複写元が表変換している場合もエラーとする。
				bool checkTable = false;
				// Table conversion on the field is an error, and so is a table-converted source
				// unless a join field is also among the sources.
				bool checkTableFlag = false;
				for (int i = 0; i < checedField.Count; i++)
				{
					if (checedField[i] is LayoutItemJoinField)
					{
						checkTableFlag = true;
						continue;
					}

					if (checedField[i].TableConversion == true)
					{
						checkTable = true;
						continue;
					}
				}


				if (checkTable == true &&
					checkTableFlag != true)
				{
					this.mResult = EditResultType.Error;
					this.mErrorMessage =
						Language.ErrorMessage.EditFieldTableConversionForSearch;
				}
			}
		}
		#endregion

		#region メソッド（抽象クラス拡張メソッド）

		/// <summary>
		/// 指定の印刷項目名を取得します。
		/// </summary>
		/// <param name="field">取得対象編集フィールドを指定します。</param>
		/// <returns>項目名文字列値を返します。</returns>
		public static string GetFieldName(LayoutItemField field)
		{
			string fieldName;
			// Text items use EditText's name; other fields use their Name with leading spaces
			// trimmed, formatted into the display template.
			LayoutItemText textField = field as LayoutItemText;

			// テキスト項目なら詳細取得
			if (textField == null)
			{
				fieldName = field.Name.TrimStart(' ');
				fieldName = String.Format(CultureInfo.InvariantCulture,
					DisplayString.EditFieldName, fieldName);
			}
			else
			{
				fieldName = EditText.GetTextName(textField);
			}

			return fieldName;
		}

		/// <summary>
		/// 戻り値用の文字列値を取得します。
		/// </summary>
		/// <returns>戻り値用の文字列値を返します。</returns>
		public static string GetErrorText()
		{
			string ret = DisplayString.EditErrorText;

			return ret;
		}
		#endregion

		/// <summary>
		/// プリンタフォント文字範囲条件に一致するかどうかをチェックします。
		/// </summary>
		/// <param name="checkString">チェック文字列を指定します。</param>
		/// <param name="field">対象フィールドを指定します。</param>
		/// <remarks>範囲外の文字がある場合は例外となる。</remarks>
		public static void IsInPrinterFontCharRange(string checkString, LayoutItemField field)
		{
            // Delegates with no property name, so a failure uses the general message.
            IsInPrinterFontCharRange(checkString, field, null);
		}

		/// <summary>
		/// プリンタフォント文字範囲条件に一致するかどうかをチェックします。
		/// </summary>
		/// <param name="checkString">チェック文字列を指定します。</param>
		/// <param name="field">対象フィールドを指定します。</param>
		/// <param name="paramName">プロパティ名を指定します。</param>
        /// <remarks>範囲外の文字がある場合は例外となる。</remarks>
        public static void IsInPrinterFontCharRange(string checkString, LayoutItemField field,
			string paramName)
		{
			// Empty text, non-printer fonts, font number 0 and missing printer information skip
			// the check.
			if (string.IsNullOrEmpty(checkString))
			{
				return;
			}

			// プリンタフォントでなければチェックしない。
			if (field.FontType != FontTypes.PrinterFont)
			{
				return;
			}

			// ユーザーフォントはチェックしない。
			if (field.PrinterFontNo == 0)
			{
				return;
			}

			PrinterFontFamilyInfo fontFamily;
			bool correct;
			PrinterInfo info = field.PrinterInfo;
			if (info == null)
			{
				return;
			}

			// Characters the field encoding cannot represent change in a round trip through
			// GetBytes and GetString, which marks the text out of range.
			Encoding encoding = field.Encoding;
			byte[] datas = encoding.GetBytes(checkString);
			string decodeString = encoding.GetString(datas);
			if (checkString != decodeString)
			{
				// 文字範囲外
				correct = false;
			}
			else
			{
				// プリンタフォント文字入力範囲チェック
				PrinterFontInfo font = info.GetFont(field.PrinterFontNo);
				// A font or family that cannot be found is treated as in range; otherwise the
				// family decides.
				if (font == null)
				{
					fontFamily = null;
				}
				else
				{
					fontFamily = font.FontFamily;
				}

				if (fontFamily == null)
				{
					correct = true;
				}
				else
				{
					correct = fontFamily.IsInCharRange(checkString, field.Encoding);
				}
			}

			if (! correct)
			{
				string error;

				// The message names the property when one is given.
				if (string.IsNullOrEmpty(paramName))
				{
					error = Language.ErrorMessage.EditFieldCharOutOfRangePrinterFontError;
				}
				else
				{
					error = String.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.EditFieldCharOutOfRangePrinterFontInPropertyError,
						paramName);
				}

				throw new CharNotInRangePrinterFontException(error);
			}
		}

		/// <summary>
		/// Windowsフォントで描画した画像を作成します。
		/// </summary>
		/// <param name="field">対象編集フィールドを指定します。</param>
		/// <returns>描画した画像を返します。Windowsフォントでない場合はnullを返します。</returns>
		public virtual EditGraphic CreateWindowsFontGraphic(LayoutItemField field)
		{
			EditGraphic ret;

			// Only Windows fonts are drawn; other font types give null.
			if (field.FontType != FontTypes.WindowsFont)
			{
				return null;
			}
				
			// Reading the font before drawing makes a FontNotFoundException surface before any
			// bitmap is created; it is rethrown with the localized message and the original as
			// inner exception.
			try
			{
				// フォントを取得できるか先に確認します。
				_ = field.WindowsFont;

				Rectangle rectangle = field.Rectangle;

				// The field is drawn on a white 24-bit bitmap the size of its rectangle.
				using (Bitmap temporaryBitmap = new Bitmap(rectangle.Width, 
					rectangle.Height, 
					PixelFormat.Format24bppRgb))
				{
					using (Graphics graphics = Graphics.FromImage(temporaryBitmap))
					{
						graphics.FillRectangle(Brushes.White,
							new Rectangle(0, 0, temporaryBitmap.Width, temporaryBitmap.Height));
						// DrawWindowsFont returns the area actually drawn, which is clipped to the
						// bitmap: X of -3 with width 20 becomes X 0 with width 17, and on a bitmap
						// 100 wide, X 90 with width 20 gives width 10.
						Rectangle normalizedRectangle = field.DrawWindowsFont(graphics, this);

						// X座標がマイナスの場合の補正をします
						if (normalizedRectangle.X < 0)
						{
							normalizedRectangle.Width = normalizedRectangle.Width + normalizedRectangle.X;
							normalizedRectangle.X = 0;
						}

						// Y座標がマイナスの場合の補正をします
						if (normalizedRectangle.Y < 0)
						{
							normalizedRectangle.Height = normalizedRectangle.Height + normalizedRectangle.Y;
							normalizedRectangle.Y = 0;
						}

						// 右端を超えていたら、右端まで
						if (normalizedRectangle.Right > temporaryBitmap.Width)
						{
							normalizedRectangle.Width = temporaryBitmap.Width - normalizedRectangle.X;
						}
						// 下端を超えていたら、下端まで
						if (normalizedRectangle.Bottom > temporaryBitmap.Height)
						{
							normalizedRectangle.Height = temporaryBitmap.Height - normalizedRectangle.Y;
						}

						ret = new EditGraphic(temporaryBitmap, normalizedRectangle);
					}
				}
			}
			catch (FontNotFoundException ex)
			{
				// フォントが見つからない場合は、適切なメッセージに置き換えます。
				throw new FontNotFoundException(
					Language.ErrorMessage.EditFieldWindowsFontNotFoundError, ex);
			}

			return ret;
		}
	}
}
