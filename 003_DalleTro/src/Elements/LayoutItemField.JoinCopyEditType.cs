/*
 * Compares a field's input-length, input-character and data-length settings against a
 * PresetTableDefinition and shows a warning MessageBox for each mismatch it finds, without
 * changing any value. It also decides whether a Windows font really offers a style once embedding
 * is on, and works out the drawing offset for printer-font pseudo bold from the bold mode,
 * rotation and vertical setting. The numbered Join properties give per-element access to the join
 * array. Getters read the array built by JoinFieldCopyEditType or JoinFieldCopyColumnNumber.
 * Setters go through SetJoinFieldCopyEditType or SetJoinFieldCopyColumnNumber, which for the edit
 * type records the change in an undo transaction.
 */
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DalleTro.Files;
using DalleTro.FontInfo;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.PropertyDisplay;
using DalleTro.Undo;

namespace DalleTro.Elements {
	/// <summary>
	/// フィールドコントロールを表すアイテムの機能を定義します。
	/// </summary>
	public abstract partial class LayoutItemField : LayoutItem {
		#region Properties

		#region Common Properties
		#region Join
		/// <summary>
		/// 入力データ長チェックの設定値と定義の設定値の整合性を確認し、異なる場合は警告を表示します。
		/// </summary>
		protected void ShowWarningForDifferenceOfInputLengthCheck(PresetTableDefinition definition) {
			// Without a definition there is nothing to compare against, so the method returns
			// silently and shows no warning.
			if (definition == null) {
				return;
			}
			// Works out the effective length check. A fixed-text input field with non-empty Text
			// counts as Completion whatever InputLengthCheck holds. For example, DataType Input,
			// TextUseage Fixed and Text "A" give Completion even when InputLengthCheck is
			// DontCare. ShowWarningForDifferenceOfLength repeats this expression, so both must
			// change together.
			var finalInputLengthCheck = DataType == DataTypes.Input && TextUseage == TextUseageTypes.Fixed && !string.IsNullOrEmpty(Text) ? InputLengthCheckTypes.Completion : InputLengthCheck;
			// Looks the item up again by its own Name. The result only feeds the
			// LayoutItemSequence test below. A null result, or an item that is not a
			// LayoutItemField, makes that test false.
			LayoutItemField foundItemField = LayoutFinder.GetLayoutItem(this.Name) as LayoutItemField;

			// 入力データ進捗方法が「指示しない」場合はチェックを行わない
			if (finalInputLengthCheck != InputLengthCheckTypes.DontCare) {
				var inputLengthCheck = definition.InputLengthCheck; // データ進捗テーブル入力フォーマット（タスク）の設定値
				// Any difference warns, including when the field requires a check and the
				// definition is DontCare. Only the field side being DontCare is skipped, by the
				// enclosing if.
				if (finalInputLengthCheck != inputLengthCheck) {
					string message;
					// The enum's type converter turns both values into display strings, so the
					// message shows readable setting names rather than raw enum numbers.
					var converter = TypeDescriptor.GetConverter(typeof(InputLengthCheckTypes));
					var settingValue = converter.ConvertToString(finalInputLengthCheck);
					var taskValue = converter.ConvertToString(inputLengthCheck);
					// Picks the message. When the length check is not forced by fixed text and is
					// editable on this field, the message names the field (the variant with
					// this.Name), except for a sequence item whose definition is DontCare. The
					// forced or non-editable case uses the "Invalid" variant, which carries only
					// the two values.
					if (!(DataType == DataTypes.Input && TextUseage == TextUseageTypes.Fixed && !string.IsNullOrEmpty(Text)) && IsEnabledInputLengthCheck) {
						if (foundItemField is LayoutItemSequence && inputLengthCheck == InputLengthCheckTypes.DontCare) {
							message = string.Format(CultureInfo.InvariantCulture, MessageString.PresetTableDefinitionInputLengthCheckDifferentInvalid, taskValue, settingValue);
						} else {
							message = string.Format(CultureInfo.InvariantCulture, MessageString.PresetTableDefinitionInputLengthCheckDifferent, taskValue, settingValue, this.Name);
						}
					} else {
						message = string.Format(CultureInfo.InvariantCulture, MessageString.PresetTableDefinitionInputLengthCheckDifferentInvalid, taskValue, settingValue);
					}
					// The warning only informs the user. Neither the field nor the definition is
					// adjusted, and the caller gets no result back.
					MessageBox.Show(message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}
		/// <summary>
		/// 入力文字種チェックの設定値と定義の設定値の整合性を確認し、異なる場合は警告を表示します。
		/// </summary>
		protected void ShowWarningForDifferenceOfInputCharCheck(PresetTableDefinition definition) {
			// A null definition means no comparison and no warning.
			if (definition == null) {
				return;
			}
			// Unlike the length check, the character-type setting is used as stored; fixed text
			// does not override it.
			var inputCharCheckType = InputCharCheckType;

			// 入力データ進捗方法が「指示しない」場合はチェックを行わない
			if (inputCharCheckType != InputCharCheckTypes.DontCare) {
				var defInputLenCheckType = definition.InputCharCheck;
				// The definition value is read again here; it is the same value held in
				// defInputLenCheckType, which supplies the display string below.
				if (inputCharCheckType != definition.InputCharCheck) {
					string message;
					var converter = TypeDescriptor.GetConverter(typeof(InputCharCheckTypes));
					var settingValue = converter.ConvertToString(inputCharCheckType);
					var taskValue = converter.ConvertToString(defInputLenCheckType);


					// A LayoutItemPrintQuantity always gets the "Invalid" message without the
					// field name, even when the character-type check is editable. Other items get
					// the named message only when IsEnabledInputCharCheckType is true.
					if (IsEnabledInputCharCheckType && !(this is LayoutItemPrintQuantity)) {
						message = string.Format(CultureInfo.InvariantCulture, MessageString.PresetTableDefinitionInputCharacterTypeCheckDifferent, taskValue, settingValue, Name);
					} else {
						message = string.Format(CultureInfo.InvariantCulture, MessageString.PresetTableDefinitionInputCharacterTypeCheckDifferentInvalid, taskValue, settingValue);
					}
					// As with the length check, this is a notice only and alters no setting.
					MessageBox.Show(message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}
		/// <summary>
		/// フィールドの長さと定義の長さの整合性を確認し、異なる場合は警告を表示します。
		/// </summary>
		protected void ShowWarningForDifferenceOfLength(PresetTableDefinition definition) {
			// A missing definition skips the length comparison entirely.
			if (definition == null) {
				return;
			}
			// Same effective-check derivation as in ShowWarningForDifferenceOfInputLengthCheck.
			// Fixed non-empty input text forces the strict Completion comparison below.
			var finalInputLengthCheck = DataType == DataTypes.Input && TextUseage == TextUseageTypes.Fixed && !string.IsNullOrEmpty(Text) ? InputLengthCheckTypes.Completion : InputLengthCheck;
			int length = DataSetLength; // データセットの長さ
			int definitionLength = definition.Length;

			// 設定長を常とする場合は同一性を確認
			if (finalInputLengthCheck == InputLengthCheckTypes.Completion) {
				// Under Completion the lengths must match exactly. For example, DataSetLength 10
				// against definition Length 8 warns, and so does 6 against 8.
				if (length != definitionLength) {
					string message;
					// The named message is used only when the length is editable on this field.
					// Otherwise the "Invalid" variant reports just the two lengths.
					if (IsEnabledLength) {
						message = string.Format(MessageString.PresetTableDefinitionLengthDifferent, definitionLength, length, this.Name);
					} else {
						message = string.Format(MessageString.PresetTableDefinitionLengthDifferentInvalid, definitionLength, length);
					}
					MessageBox.Show(message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					// After the exact-match warning the method ends, so the shorter-length check
					// below never runs for Completion.
					return;
				}
			// それ以外の場合は、フィールドの長さが定義の長さ以上かを確認
			} else if (length < definitionLength) {
				string message;
				// As in the character check, a LayoutItemPrintQuantity always gets the unnamed
				// "Invalid" message.
				if (IsEnabledLength && !(this is LayoutItemPrintQuantity)) {
					message = string.Format(MessageString.PresetTableDefinitionLengthLarger, definitionLength, length, Name);
				} else {
					message = string.Format(MessageString.PresetTableDefinitionLengthLargerInvalid, definitionLength, length);
				}
				MessageBox.Show(message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion

		#endregion Common Properties

		#region Util Method

		#region Font
		/// <summary>
		/// 指定したフォントスタイルが<see cref="FontFamily"/> メソッドで
		/// 判定を求めた結果が、<code>true</code> が返されたとしても、フォントが実在しない事態が存在する。
		/// </summary>
		/// <param name="fontFamily"><see cref="System.Drawing.FontFamily"/> オブジェクト。</param>
		/// <param name="style">確認する <see cref="FontStyle"/> を表す列挙体値。</param>
		/// <param name="useFontEmbedding">フォント埋め込みフラグ。</param>
		/// <returns>指定したスタイルを持つ場合 <code>true</code> を返し、それ以外の場合は<code>false</code> を返す。</returns>
		private static bool IsWindowsFontStyleAvailable(FontFamily fontFamily, FontStyle style, bool useFontEmbedding) {
			// The GDI+ answer is the starting point. A false result is returned as is, and the
			// embedding check below can only narrow a true one to false.
			bool available = fontFamily.IsStyleAvailable(style);
			if (available) {
				if (useFontEmbedding) {
					// Builds the wanted bold/italic pattern from the requested style. Underline
					// and strikeout do not take part. For example, Bold|Underline gives a pattern
					// of just Bold.
					FontNatureTypes sel = FontNatureTypes.NoSelection;
					if ((style & FontStyle.Bold) == FontStyle.Bold) {
						sel |= FontInfo.FontNatureTypes.Bold;
					}
					if ((style & FontStyle.Italic) == FontStyle.Italic) {
						sel |= FontInfo.FontNatureTypes.Italic;
					}
					// With embedding on, the style counts as available only if the system font
					// list for this family name has an entry with exactly the same bold and italic
					// bits. If the list is empty, the result stays false.
					available = false;
					var fonts = FontInfo.SystemFontInfo.GetFontInfo(fontFamily.Name);
					foreach (var font in fonts) {
						// The mask keeps only the bold and italic bits, so other selection flags
						// on the font entry do not affect the match. A Bold|Italic entry does not
						// satisfy a request for Bold alone.
						if ((font.Selection & (FontNatureTypes.Italic | FontNatureTypes.Bold)) == sel) {
							available = true; // 該当
							break;
						}
					}
				}
			}
			// Returns the GDI+ result when embedding is off; otherwise returns the result of the
			// system font list lookup.
			return available;
		}
		/// <summary>
		/// プリンタフォントの疑似太字を適用するときの描画位置のずれを取得します。
		/// </summary>
		/// <returns>ずれを表す <see cref="Point"/>。</returns>
		/// <remarks>
		/// 縦組印字の場合は時計回りに90度回転した結果となるようX Y座標を入れ替えます。
		/// </remarks>
		public Point GetPrinterFontDisplacement() {
			// The offset stays (0,0) unless the field uses a printer font with pseudo bold turned
			// on. Callers can therefore add it unconditionally.
			Point offset;
			offset = new Point(0, 0);
			if ((this.FontType == FontTypes.PrinterFont) && (this.PrinterFontBold)) {
				switch (this.PrinterFontBoldMode) {
				case FontBoldModes.Right:
					// Right shifts horizontally by the printer font width and Lower shifts
					// vertically by its height. LowerRight uses the width for both axes and takes
					// its signs from the rotation.
					offset.X = PrinterFontWidth; // 右へ置く。
					break;
				case FontBoldModes.Lower:
					offset.Y = PrinterFontHeight; // 下へ置く。
					break;
				case FontBoldModes.LowerRight:

					// The signs turn the diagonal with the rotation. For example, PrinterFontWidth
					// 2 gives (2,2) at 0°, (-2,2) at 90°, (-2,-2) at 180° and (2,-2) at 270°.
					switch (this.Rotation) {
					case RotationTypes.Rotation0: // ０度回転
						offset.X = PrinterFontWidth;
						offset.Y = PrinterFontWidth;
						break;
					case RotationTypes.Rotation90: // ９０度回転
						offset.X = -PrinterFontWidth;
						offset.Y = PrinterFontWidth;
						break;
					case RotationTypes.Rotation180: // １８０度回転
						offset.X = -PrinterFontWidth;
						offset.Y = -PrinterFontWidth;
						break;
					case RotationTypes.Rotation270: // ２７０度回転
						offset.X = PrinterFontWidth;
						offset.Y = -PrinterFontWidth;
						break;
					// Any other rotation value falls back to the 0° offset.
					default:
						offset.X = PrinterFontWidth;
						offset.Y = PrinterFontWidth;
						break;
					}
					break;
				}
				// 縦組は座標系を90度回転する。
				if (FontVertical) {
					// The point (x, y) becomes (y, -x). For example, a Right offset (2,0) with
					// width 2 becomes (0,-2), and a 90° LowerRight offset (-2,2) becomes (2,2).
					offset = new Point(offset.Y, -offset.X);
				}
			}
			return offset;
		}
		#endregion Font

        #endregion

        #region Multi Item Copy

		#region Join1
		/// <summary>
		/// 編集可能な修正モードフィールドの第1結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin1FieldCopyEditType")]
		public EditTypes Join1FieldCopyEditType {
			// Each read builds the whole edit-type array from Join and takes element 0. If Join
			// has no elements, the array index throws.
			get { return this.JoinFieldCopyEditType[0]; }
			// Writes go through SetJoinFieldCopyEditType, which does nothing when the value is
			// unchanged and otherwise records the change in an undo transaction.
			set { SetJoinFieldCopyEditType(0, value); }
		}
		/// <summary>
		/// 編集可能な修正モードフィールドの第1結合要素のフィールド複写名を取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin1FieldCopyColumnNumber")]
		public int Join1FieldCopyColumnNumber {
			// Reads the first element of the column-number array, the same way the edit-type
			// getter reads its own array.
			get { return this.JoinFieldCopyColumnNumber[0]; }
			// Writing delegates to SetJoinFieldCopyColumnNumber with index 0, keeping the index in
			// step with the getter.
			set { SetJoinFieldCopyColumnNumber(0, value); }
		}

		#endregion Join1

		#region Join2
		/// <summary>
		/// 編集可能な修正モードフィールドの第2結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin2FieldCopyEditType")]
		public EditTypes Join2FieldCopyEditType {
			// Index 1 is the second join element. Each numbered property below uses its number
			// minus one as the array index.
			get { return this.JoinFieldCopyEditType[1]; }
			set { SetJoinFieldCopyEditType(1, value); }
		}
		/// <summary>
		/// 編集可能な修正モードフィールドの第2結合要素のフィールド複写名を取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin2FieldCopyColumnNumber")]
		public int Join2FieldCopyColumnNumber {
			get { return this.JoinFieldCopyColumnNumber[1]; }
			set { SetJoinFieldCopyColumnNumber(1, value); }
		}

		#endregion Join2

		#region Join3
		/// <summary>
		/// 編集可能な修正モードフィールドの第3結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin3FieldCopyEditType")]
		public EditTypes Join3FieldCopyEditType {
			get { return this.JoinFieldCopyEditType[2]; }
			set { SetJoinFieldCopyEditType(2, value); }
		}
		/// <summary>
		/// 編集可能な修正モードフィールドの第3結合要素のフィールド複写名を取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin3FieldCopyColumnNumber")]
		public int Join3FieldCopyColumnNumber {
			get { return this.JoinFieldCopyColumnNumber[2]; }
			set { SetJoinFieldCopyColumnNumber(2, value); }
		}

		#endregion Join3

		#region Join4
		/// <summary>
		/// 編集可能な修正モードフィールドの第4結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin4FieldCopyEditType")]
		public EditTypes Join4FieldCopyEditType {
			get { return this.JoinFieldCopyEditType[3]; }
			set { SetJoinFieldCopyEditType(3, value); }
		}
		/// <summary>
		/// 編集可能な修正モードフィールドの第4結合要素のフィールド複写名を取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin4FieldCopyColumnNumber")]
		public int Join4FieldCopyColumnNumber {
			get { return this.JoinFieldCopyColumnNumber[3]; }
			set { SetJoinFieldCopyColumnNumber(3, value); }
		}

		#endregion Join4

		#region Join5
		/// <summary>
		/// 編集可能な修正モードフィールドの第5結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin5FieldCopyEditType")]
		public EditTypes Join5FieldCopyEditType {
			get { return this.JoinFieldCopyEditType[4]; }
			set { SetJoinFieldCopyEditType(4, value); }
		}
		/// <summary>
		/// 編集可能な修正モードフィールドの第5結合要素のフィールド複写名を取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin5FieldCopyColumnNumber")]
		public int Join5FieldCopyColumnNumber {
			get { return this.JoinFieldCopyColumnNumber[4]; }
			set { SetJoinFieldCopyColumnNumber(4, value); }
		}

		#endregion Join5

		#region Join6
		/// <summary>
		/// 編集可能な修正モードフィールドの第6結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin6FieldCopyEditType")]
		public EditTypes Join6FieldCopyEditType {
			get { return this.JoinFieldCopyEditType[5]; }
			set { SetJoinFieldCopyEditType(5, value); }
		}
		/// <summary>
		/// 編集可能な修正モードフィールドの第6結合要素のフィールド複写名を取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin6FieldCopyColumnNumber")]
		public int Join6FieldCopyColumnNumber {
			get { return this.JoinFieldCopyColumnNumber[5]; }
			set { SetJoinFieldCopyColumnNumber(5, value); }
		}

		#endregion Join6

		#region Join7
		/// <summary>
		/// 編集可能な修正モードフィールドの第7結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin7FieldCopyEditType")]
		public EditTypes Join7FieldCopyEditType {
			// Number minus one again, so Join7 reads index 6. Both accessors of a pair must use
			// the same index, or a value written to one element would be read back from another.
			get { return this.JoinFieldCopyEditType[6]; }
			set { SetJoinFieldCopyEditType(6, value); }
		}
		/// <summary>
		/// 編集可能な修正モードフィールドの第7結合要素のフィールド複写名を取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin7FieldCopyColumnNumber")]
		public int Join7FieldCopyColumnNumber {
			get { return this.JoinFieldCopyColumnNumber[6]; }
			set { SetJoinFieldCopyColumnNumber(6, value); }
		}

		#endregion Join7

		#region Join8
		/// <summary>
		/// 編集可能な修正モードフィールドの第8結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin8FieldCopyEditType")]
		public EditTypes Join8FieldCopyEditType {
			get { return this.JoinFieldCopyEditType[7]; }
			set { SetJoinFieldCopyEditType(7, value); }
		}
		/// <summary>
		/// 編集可能な修正モードフィールドの第8結合要素のフィールド複写名を取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin8FieldCopyColumnNumber")]
		public int Join8FieldCopyColumnNumber {
			get { return this.JoinFieldCopyColumnNumber[7]; }
			set { SetJoinFieldCopyColumnNumber(7, value); }
		}

		#endregion Join8

		#region Join9
		/// <summary>
		/// 編集可能な修正モードフィールドの第9結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin9FieldCopyEditType")]
		public EditTypes Join9FieldCopyEditType {
			get { return this.JoinFieldCopyEditType[8]; }
			set { SetJoinFieldCopyEditType(8, value); }
		}
		/// <summary>
		/// 編集可能な修正モードフィールドの第9結合要素のフィールド複写名を取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin9FieldCopyColumnNumber")]
		public int Join9FieldCopyColumnNumber {
			get { return this.JoinFieldCopyColumnNumber[8]; }
			set { SetJoinFieldCopyColumnNumber(8, value); }
		}

		#endregion Join9

		#region Join10
		/// <summary>
		/// 編集可能な修正モードフィールドの第10結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin10FieldCopyEditType")]
		public EditTypes Join10FieldCopyEditType {
			get { return this.JoinFieldCopyEditType[9]; }
			set { SetJoinFieldCopyEditType(9, value); }
		}
		/// <summary>
		/// 編集可能な修正モードフィールドの第10結合要素のフィールド複写名を取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin10FieldCopyColumnNumber")]
		public int Join10FieldCopyColumnNumber {
			get { return this.JoinFieldCopyColumnNumber[9]; }
			set { SetJoinFieldCopyColumnNumber(9, value); }
		}

		#endregion Join10

		#region Join11
		/// <summary>
		/// 編集可能な修正モードフィールドの第11結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin11FieldCopyEditType")]
		public EditTypes Join11FieldCopyEditType {
			get { return this.JoinFieldCopyEditType[10]; }
			set { SetJoinFieldCopyEditType(10, value); }
		}
		/// <summary>
		/// 編集可能な修正モードフィールドの第11結合要素のフィールド複写名を取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin11FieldCopyColumnNumber")]
		public int Join11FieldCopyColumnNumber {
			get { return this.JoinFieldCopyColumnNumber[10]; }
			set { SetJoinFieldCopyColumnNumber(10, value); }
		}

		#endregion Join11

		#region Join12
		/// <summary>
		/// 編集可能な修正モードフィールドの第12結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin12FieldCopyEditType")]
		public EditTypes Join12FieldCopyEditType {
			get { return this.JoinFieldCopyEditType[11]; }
			set { SetJoinFieldCopyEditType(11, value); }
		}
		/// <summary>
		/// 編集可能な修正モードフィールドの第12結合要素のフィールド複写名を取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin12FieldCopyColumnNumber")]
		public int Join12FieldCopyColumnNumber {
			get { return this.JoinFieldCopyColumnNumber[11]; }
			set { SetJoinFieldCopyColumnNumber(11, value); }
		}

		#endregion Join12

		#region Join13
		/// <summary>
		/// 編集可能な修正モードフィールドの第13結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin13FieldCopyEditType")]
		public EditTypes Join13FieldCopyEditType {
			get { return this.JoinFieldCopyEditType[12]; }
			set { SetJoinFieldCopyEditType(12, value); }
		}
		/// <summary>
		/// 編集可能な修正モードフィールドの第13結合要素のフィールド複写名を取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin13FieldCopyColumnNumber")]
		public int Join13FieldCopyColumnNumber {
			get { return this.JoinFieldCopyColumnNumber[12]; }
			set { SetJoinFieldCopyColumnNumber(12, value); }
		}

		#endregion Join13

		#region Join14
		/// <summary>
		/// 編集可能な修正モードフィールドの第14結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin14FieldCopyEditType")]
		public EditTypes Join14FieldCopyEditType {
			get { return this.JoinFieldCopyEditType[13]; }
			set { SetJoinFieldCopyEditType(13, value); }
		}
		/// <summary>
		/// 編集可能な修正モードフィールドの第14結合要素のフィールド複写名を取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin14FieldCopyColumnNumber")]
		public int Join14FieldCopyColumnNumber {
			get { return this.JoinFieldCopyColumnNumber[13]; }
			set { SetJoinFieldCopyColumnNumber(13, value); }
		}

		#endregion Join14

		#region Join15
		/// <summary>
		/// 編集可能な修正モードフィールドの第15結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin15FieldCopyEditType")]
		public EditTypes Join15FieldCopyEditType {
			get { return this.JoinFieldCopyEditType[14]; }
			set { SetJoinFieldCopyEditType(14, value); }
		}
		/// <summary>
		/// 編集可能な修正モードフィールドの第15結合要素のフィールド複写名を取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin15FieldCopyColumnNumber")]
		public int Join15FieldCopyColumnNumber {
			get { return this.JoinFieldCopyColumnNumber[14]; }
			set { SetJoinFieldCopyColumnNumber(14, value); }
		}

		#endregion Join15

		#region Join16
		/// <summary>
		/// 編集可能な修正モードフィールドの第16結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin16FieldCopyEditType")]
		public EditTypes Join16FieldCopyEditType {
			get { return this.JoinFieldCopyEditType[15]; }
			set { SetJoinFieldCopyEditType(15, value); }
		}
		/// <summary>
		/// 編集可能な修正モードフィールドの第16結合要素のフィールド複写名を取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin16FieldCopyColumnNumber")]
		public int Join16FieldCopyColumnNumber {
			get { return this.JoinFieldCopyColumnNumber[15]; }
			set { SetJoinFieldCopyColumnNumber(15, value); }
		}

		#endregion Join16

		#region Join17
		/// <summary>
		/// 編集可能な修正モードフィールドの第17結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin17FieldCopyEditType")]
		public EditTypes Join17FieldCopyEditType {
			get { return this.JoinFieldCopyEditType[16]; }
			set { SetJoinFieldCopyEditType(16, value); }
		}
		/// <summary>
		/// 編集可能な修正モードフィールドの第17結合要素のフィールド複写名を取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin17FieldCopyColumnNumber")]
		public int Join17FieldCopyColumnNumber {
			get { return this.JoinFieldCopyColumnNumber[16]; }
			set { SetJoinFieldCopyColumnNumber(16, value); }
		}

		#endregion Join17

		#region Join18
		/// <summary>
		/// 編集可能な修正モードフィールドの第18結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin18FieldCopyEditType")]
		public EditTypes Join18FieldCopyEditType {
			get { return this.JoinFieldCopyEditType[17]; }
			set { SetJoinFieldCopyEditType(17, value); }
		}
		/// <summary>
		/// 編集可能な修正モードフィールドの第18結合要素のフィールド複写名を取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin18FieldCopyColumnNumber")]
		public int Join18FieldCopyColumnNumber {
			get { return this.JoinFieldCopyColumnNumber[17]; }
			set { SetJoinFieldCopyColumnNumber(17, value); }
		}

		#endregion Join18

		#region Join19
		/// <summary>
		/// 編集可能な修正モードフィールドの第19結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin19FieldCopyEditType")]
		public EditTypes Join19FieldCopyEditType {
			get { return this.JoinFieldCopyEditType[18]; }
			set { SetJoinFieldCopyEditType(18, value); }
		}
		/// <summary>
		/// 編集可能な修正モードフィールドの第19結合要素のフィールド複写名を取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin19FieldCopyColumnNumber")]
		public int Join19FieldCopyColumnNumber {
			get { return this.JoinFieldCopyColumnNumber[18]; }
			set { SetJoinFieldCopyColumnNumber(18, value); }
		}

		#endregion Join19

		#region Join20
		/// <summary>
		/// 編集可能な修正モードフィールドの第20結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin20FieldCopyEditType")]
		public EditTypes Join20FieldCopyEditType {
			get { return this.JoinFieldCopyEditType[19]; }
			set { SetJoinFieldCopyEditType(19, value); }
		}
		/// <summary>
		/// 編集可能な修正モードフィールドの第20結合要素のフィールド複写名を取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin20FieldCopyColumnNumber")]
		public int Join20FieldCopyColumnNumber {
			get { return this.JoinFieldCopyColumnNumber[19]; }
			set { SetJoinFieldCopyColumnNumber(19, value); }
		}

		#endregion Join20

		#region Join21
		/// <summary>
		/// 編集可能な修正モードフィールドの第21結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin21FieldCopyEditType")]
		public EditTypes Join21FieldCopyEditType {
			get { return this.JoinFieldCopyEditType[20]; }
			set { SetJoinFieldCopyEditType(20, value); }
		}
		/// <summary>
		/// 編集可能な修正モードフィールドの第21結合要素のフィールド複写名を取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin21FieldCopyColumnNumber")]
		public int Join21FieldCopyColumnNumber {
			get { return this.JoinFieldCopyColumnNumber[20]; }
			set { SetJoinFieldCopyColumnNumber(20, value); }
		}

		#endregion Join21

		#region Join22
		/// <summary>
		/// 編集可能な修正モードフィールドの第22結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin22FieldCopyEditType")]
		public EditTypes Join22FieldCopyEditType {
			get { return this.JoinFieldCopyEditType[21]; }
			set { SetJoinFieldCopyEditType(21, value); }
		}
		/// <summary>
		/// 編集可能な修正モードフィールドの第22結合要素のフィールド複写名を取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin22FieldCopyColumnNumber")]
		public int Join22FieldCopyColumnNumber {
			get { return this.JoinFieldCopyColumnNumber[21]; }
			set { SetJoinFieldCopyColumnNumber(21, value); }
		}

		#endregion Join22

		#region Join23
		/// <summary>
		/// 編集可能な修正モードフィールドの第23結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin23FieldCopyEditType")]
		public EditTypes Join23FieldCopyEditType {
			get { return this.JoinFieldCopyEditType[22]; }
			set { SetJoinFieldCopyEditType(22, value); }
		}
		/// <summary>
		/// 編集可能な修正モードフィールドの第23結合要素のフィールド複写名を取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin23FieldCopyColumnNumber")]
		public int Join23FieldCopyColumnNumber {
			get { return this.JoinFieldCopyColumnNumber[22]; }
			set { SetJoinFieldCopyColumnNumber(22, value); }
		}

		#endregion Join23

		#region Join24
		/// <summary>
		/// 編集可能な修正モードフィールドの第24結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin24FieldCopyEditType")]
		public EditTypes Join24FieldCopyEditType {
			get { return this.JoinFieldCopyEditType[23]; }
			set { SetJoinFieldCopyEditType(23, value); }
		}
		/// <summary>
		/// 編集可能な修正モードフィールドの第24結合要素のフィールド複写名を取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin24FieldCopyColumnNumber")]
		public int Join24FieldCopyColumnNumber {
			get { return this.JoinFieldCopyColumnNumber[23]; }
			set { SetJoinFieldCopyColumnNumber(23, value); }
		}

		#endregion Join24

		#region Join25
		/// <summary>
		/// 編集可能な修正モードフィールドの第25結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin25FieldCopyEditType")]
		public EditTypes Join25FieldCopyEditType {
			get { return this.JoinFieldCopyEditType[24]; }
			set { SetJoinFieldCopyEditType(24, value); }
		}
		/// <summary>
		/// 編集可能な修正モードフィールドの第25結合要素のフィールド複写名を取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin25FieldCopyColumnNumber")]
		public int Join25FieldCopyColumnNumber {
			get { return this.JoinFieldCopyColumnNumber[24]; }
			set { SetJoinFieldCopyColumnNumber(24, value); }
		}

		#endregion Join25

		#region Join26
		/// <summary>
		/// 編集可能な修正モードフィールドの第26結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin26FieldCopyEditType")]
		public EditTypes Join26FieldCopyEditType {
			get { return this.JoinFieldCopyEditType[25]; }
			set { SetJoinFieldCopyEditType(25, value); }
		}
		/// <summary>
		/// 編集可能な修正モードフィールドの第26結合要素のフィールド複写名を取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin26FieldCopyColumnNumber")]
		public int Join26FieldCopyColumnNumber {
			get { return this.JoinFieldCopyColumnNumber[25]; }
			set { SetJoinFieldCopyColumnNumber(25, value); }
		}

		#endregion Join26

		#region Join27
		/// <summary>
		/// 編集可能な修正モードフィールドの第27結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin27FieldCopyEditType")]
		public EditTypes Join27FieldCopyEditType {
			// From element 27 on, only the edit type is exposed. Elements 27 to 30 have no
			// numbered column-number property here.
			get { return this.JoinFieldCopyEditType[26]; }
			set { SetJoinFieldCopyEditType(26, value); }
		}

		#endregion Join27

		#region Join28
		/// <summary>
		/// 編集可能な修正モードフィールドの第28結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin28FieldCopyEditType")]
		public EditTypes Join28FieldCopyEditType {
			get { return this.JoinFieldCopyEditType[27]; }
			set { SetJoinFieldCopyEditType(27, value); }
		}

		#endregion Join28

		#region Join29
		/// <summary>
		/// 編集可能な修正モードフィールドの第29結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin29FieldCopyEditType")]
		public EditTypes Join29FieldCopyEditType {
			get { return this.JoinFieldCopyEditType[28]; }
			set { SetJoinFieldCopyEditType(28, value); }
		}

		#endregion Join29

		#region Join30
		/// <summary>
		/// 編集可能な修正モードフィールドの第30結合要素のフィールド複写の編集タイプを取得、設定します。
		/// </summary>
		[Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin30FieldCopyEditType")]
		public EditTypes Join30FieldCopyEditType {
			// The last numbered accessor reaches index 29. A Join array shorter than 30 elements
			// makes the higher properties throw when they are read or written.
			get { return this.JoinFieldCopyEditType[29]; }
			set { SetJoinFieldCopyEditType(29, value); }
		}

        #endregion Join30

        #region Methods

		#region Join
		/// <summary>
		/// リストテナントの、複写コピー編集の値の配列を取得します。
		/// </summary>
		/// <remarks>
		/// 格納順は、<see cref="Join"/>を参照してください。
		/// </remarks>
		[Browsable(false)]
		public EditTypes[] JoinFieldCopyEditType {
			// Builds a fresh array on every read by copying each join's FieldCopyEditType in Join
			// order. Changing an element of the returned array therefore does not change any join.
			// An empty Join gives an empty array.
			get {
				LayoutFileItemJoin[] joins = this.Join;
				int length = joins.Length;
				EditTypes[] editKinds = new EditTypes[length];
				for (int cnt = 0; cnt < length; cnt++) {
					EditTypes field;
					LayoutFileItemJoin join = joins[cnt];
					field = join.FieldCopyEditType;
					editKinds[cnt] = field;
				}
				return editKinds;
			}
		}
		/// <summary>
		/// リストテナントの、複写コピー編集の値を取得します。
		/// </summary>
		/// <remarks>
		/// 格納順は、<see cref="Join"/>を参照してください。
		/// </remarks>
		/// <param name="index">結合要素の位置を指定。</param>
		/// <returns>フィールド複写の編集タイプを表す<see cref="EditTypes"/>列挙体値。</returns>
		public EditTypes GetJoinFieldCopyEditType(int index) {
			// Builds the full array just to return one element. An index outside 0 to
			// Join.Length-1 throws from the array access.
			return this.JoinFieldCopyEditType[index];
		}
		/// <summary>
		/// リストテナントの、複写コピー編集の値を設定します。
		/// </summary>
		/// <remarks>
		/// 格納順は、<see cref="Join"/>を参照してください。
		/// </remarks>
		/// <param name="index">結合要素の位置を指定。</param>
		/// <param name="value">名前付きフィールドのフィールド複写の編集タイプを表す<see cref="EditTypes"/>列挙体を指定。</param>
		public void SetJoinFieldCopyEditType(int index, EditTypes value) {
			// Reads the join element directly by index, so an out-of-range index throws before any
			// transaction starts.
			LayoutFileItemJoin join = this.Join[index];
			EditTypes field = join.FieldCopyEditType;
			// Writing an equal value opens no transaction and leaves no undo entry.
			if (field != value) {
				// The transaction groups the value change and the resize into one undoable step.
				// The finally block commits it even when a step throws.
				LayoutUndoTransaction transaction = StartTransaction();
				try {
					// Builds the property name for this join element by adding "FieldCopyEditType"
					// to the prefix that GetJoinPropertyName returns for the index.
					string propertyName = GetJoinPropertyName(index) + "FieldCopyEditType";
					TypeDescriptorUtility.GetProperty(this, propertyName, false);
					// The value is written through SetFieldValue with the transaction, so the old
					// value is kept for undo rather than assigned straight onto the join.
					SetFieldValue(transaction, join, "FieldCopyEditType", value);
					// SetSize runs inside the try, after the new value is in place and before the
					// commit, so it becomes part of the same transaction.
					this.SetSize();
				} finally {
					// Committing in finally keeps the transaction started above from being left
					// open when SetFieldValue or SetSize throws.
					CommitTransaction(transaction);
				}
			}
		}
		#endregion Join

		#endregion Methods
		#endregion Multi Item Copy

		#endregion Properties
	}
}
