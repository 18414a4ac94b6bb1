/*
 * Validates property inputs for layout items (names, placement and size in dots, field length,
 * data-set text, and Windows or printer font choices) and throws ArgumentException with a
 * formatted message when a value is rejected. Most public checks come in pairs: the
 * PropertyDescriptor overload gets a display name from GetParameterName and delegates to the
 * string overload. The string overload strips leading spaces from that name before putting it in
 * the message. Coordinate and size checks all go through ThrowIfOutOfRangeDot, which compares in
 * dots but reports the limits converted into the caller's measurement unit. Name checks use the
 * layout's finder and its input device and printer settings to reject reserved, duplicate or
 * over-long names.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.Projects;

namespace DalleTro.Elements
{
	/// <summary>
	/// 配置・名称・フォント・データ設定値の入力チェックです。
	/// 各チェックはプロパティ記述子版とパラメータ名版を持ち、範囲外の値は ArgumentException を投げます。
	/// </summary>
	public partial class PropertyInputCheck
	{
		#region 範囲エラー

		/// <summary>
		/// ドット値が範囲外の場合に、指定した単位に換算した範囲のエラーを投げます。
		/// </summary>
		private static void ThrowIfOutOfRangeDot(int inputValue, int min, int max, LayoutItem item, MeasureTypes measureType, string parameterName)
		{
			// A maximum below the minimum (0 for items with no upper limit) leaves only the lower bound.
			if (max < min)
			{
				// The lower bound is inclusive. In this one-sided case the message reports only
				// the minimum, converted from dots into the requested unit.
				if (inputValue < min)
				{
					// Leading spaces are removed so the message shows the bare parameter name.
					// Every check in this class does the same before formatting.
					string name = parameterName.TrimStart(' ');
					decimal minValue = item.ConvertMeasureTypeFromDot(min, measureType);
					throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputUnderX, name, minValue));
				}
				return;
			}
			// Both bounds are inclusive. For example, with min 0 and max 100 dots, 0 and 100 pass,
			// while -1 and 101 throw.
			if (inputValue < min || inputValue > max)
			{
				string errorMesg;
				string name = parameterName.TrimStart(' ');
				decimal minValue = item.ConvertMeasureTypeFromDot(min, measureType);
				decimal maxValue = item.ConvertMeasureTypeFromDot(max, measureType);

				// The comparison uses the converted values. When the limits are equal, only one
				// value is allowed, so the message names that single value instead of a range.
				if (minValue == maxValue)
				{
					errorMesg = string.Format(CultureInfo.InvariantCulture,
						ErrorMessage.InputOtherThanSpecifiedValueError, name, minValue);
				}
				else
				{
					errorMesg = string.Format(CultureInfo.InvariantCulture,
						ErrorMessage.InputRangeError, name, minValue, maxValue);
				}
				throw new ArgumentException(errorMesg);
			}
		}

		#endregion

		#region 名称

		/// <summary>
		/// アイテム・グループの名称を入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="item">名称を変えるアイテムまたはグループ</param>
		/// <param name="propertyDescriptor">プロパティ記述子</param>
		public static void CheckInputName(string inputValue, ILayoutLocatedItem item, PropertyDescriptor propertyDescriptor)
		{
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputName(inputValue, item, parameterName);
		}

		/// <summary>
		/// アイテム・グループの名称を入力チェック
		/// 空文字、特殊フィールドの識別子を含む名称、同じレイアウト内の他のアイテム・グループと重複する名称、
		/// 入力機のフィールド名長(出力時に切り詰めない入力機の場合)を超える名称はエラーです。
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="item">名称を変えるアイテムまたはグループ</param>
		/// <param name="parameterName">パラメータ名</param>
		public static void CheckInputName(string inputValue, ILayoutLocatedItem item, string parameterName)
		{
			// The trimmed name is computed up front because every error path below formats it into
			// its message.
			string name = parameterName.TrimStart(' ');
			// Null and "" are rejected, but a whitespace-only name is not caught here.
			if (string.IsNullOrEmpty(inputValue))
			{
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputDataEmptyError, name));
			}
			// Names containing a special-field identifier are refused before the duplicate lookup,
			// so a reserved name reports the reserved-name error rather than a duplicate.
			if (LayoutItemSpecialField.ContainsSpecialName(inputValue))
			{
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputReservedNameError, name, inputValue));
			}

			// An item with no finder skips both the duplicate check and the length check; only the
			// empty and reserved-name rules apply to it.
			LayoutItemFinder finder = item.LayoutFinder;
			if (finder != null)
			{
				// Items and groups are looked up by the same name, so one name cannot be shared
				// between an item and a group.
				LayoutItem sameNameItem = finder.GetLayoutItem(inputValue);
				LayoutGroup sameNameGroup = finder.GetLayoutGroup(inputValue);
				// A match that is the item itself is ignored. This lets the current name be
				// re-entered unchanged without raising a duplicate error.
				if ((sameNameItem != null && !object.ReferenceEquals(sameNameItem, item))
					|| (sameNameGroup != null && !object.ReferenceEquals(sameNameGroup, item)))
				{
					throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, ErrorMessage.DuplicateError, name));
				}

				// Each link in the settings chain may be null, and any missing link turns off the
				// length check below.
				InputDeviceInfo inputDeviceInfo = finder.Settings == null ? null : finder.Settings.InputDeviceInfo;
				PrinterInfo printerInfo = finder.Settings == null ? null : finder.Settings.PrinterInfo;
				InputDeviceFormatInfo formatInfo = inputDeviceInfo == null ? null : inputDeviceInfo.FormatInfo;
				// The length limit applies only when the input device does not truncate field
				// names on output and declares a positive maximum.
				if (formatInfo != null && printerInfo != null
					&& !formatInfo.FieldNameLengthOutputLimitation && formatInfo.FieldNameLengthMax > 0)
				{
					// Length is counted in bytes of the printer's encoding, with Encoding.Default
					// as the fallback. For example, with a maximum of 8, a name that encodes to 10
					// bytes fails even if it has fewer than 8 characters.
					Encoding encoding = printerInfo.Encoding ?? Encoding.Default;
					int maxValue = formatInfo.FieldNameLengthMax;
					if (encoding.GetByteCount(inputValue) > maxValue)
					{
						// The message reports the allowed range as 1 through the byte maximum.
						throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthScopeError, name, 1, maxValue));
					}
				}
			}
		}

		/// <summary>
		/// 印字枚数の名称を入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="project">プロジェクト</param>
		/// <param name="propertyDescriptor">プロパティ記述子</param>
		public static void CheckInputPrintQuantityName(string inputValue, Project project, PropertyDescriptor propertyDescriptor)
		{
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputPrintQuantityName(inputValue, project, parameterName);
		}

		/// <summary>
		/// 印字枚数の名称を入力チェック
		/// 入力機のフィールド名長(プリンタのエンコーディングのバイト数)を超える名称はエラーです。空は既定の名称を表します。
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="project">プロジェクト</param>
		/// <param name="parameterName">パラメータ名</param>
		public static void CheckInputPrintQuantityName(string inputValue, Project project, string parameterName)
		{
			InputDeviceInfo inputDeviceInfo = project.InputDeviceInfo;
			PrinterInfo printerInfo = project.PrinterInfo;
			// An empty value means the default name, so it is accepted. A missing input device or
			// printer also skips the check.
			if (string.IsNullOrEmpty(inputValue) || inputDeviceInfo == null || printerInfo == null)
			{
				return;
			}
			// Unlike CheckInputName, this limit ignores the output-truncation flag. It is enforced
			// whenever the maximum is positive, and a maximum of 0 or less disables it.
			int maxValue = inputDeviceInfo.FormatInfo.FieldNameLengthMax;
			Encoding encoding = printerInfo.Encoding ?? Encoding.Default;
			if (maxValue > 0 && encoding.GetByteCount(inputValue) > maxValue)
			{
				string name = parameterName.TrimStart(' ');
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthScopeError, name, 1, maxValue));
			}
		}

		#endregion

		#region 配置

		/// <summary>
		/// X座標を入力チェック
		/// </summary>
		public static void CheckInputX(int inputValue, LayoutItem item, MeasureTypes measureType, PropertyDescriptor propertyDescriptor)
		{
			CheckInputX(inputValue, item, measureType, GetParameterName(propertyDescriptor));
		}

		/// <summary>
		/// X座標を入力チェック
		/// </summary>
		public static void CheckInputX(int inputValue, LayoutItem item, MeasureTypes measureType, string parameterName)
		{
			// The item supplies its own dot limits. A maximum below the minimum leaves X bounded
			// from below only; the same holds for Y, width and height below.
			ThrowIfOutOfRangeDot(inputValue, item.XDotMin, item.XDotMax, item, measureType, parameterName);
		}

		/// <summary>
		/// Y座標を入力チェック
		/// </summary>
		public static void CheckInputY(int inputValue, LayoutItem item, MeasureTypes measureType, PropertyDescriptor propertyDescriptor)
		{
			CheckInputY(inputValue, item, measureType, GetParameterName(propertyDescriptor));
		}

		/// <summary>
		/// Y座標を入力チェック
		/// </summary>
		public static void CheckInputY(int inputValue, LayoutItem item, MeasureTypes measureType, string parameterName)
		{
			ThrowIfOutOfRangeDot(inputValue, item.YDotMin, item.YDotMax, item, measureType, parameterName);
		}

		/// <summary>
		/// 幅を入力チェック
		/// </summary>
		public static void CheckInputWidth(int inputValue, LayoutItem item, MeasureTypes measureType, PropertyDescriptor propertyDescriptor)
		{
			CheckInputWidth(inputValue, item, measureType, GetParameterName(propertyDescriptor));
		}

		/// <summary>
		/// 幅を入力チェック
		/// </summary>
		public static void CheckInputWidth(int inputValue, LayoutItem item, MeasureTypes measureType, string parameterName)
		{
			ThrowIfOutOfRangeDot(inputValue, item.WidthDotMin, item.WidthDotMax, item, measureType, parameterName);
		}

		/// <summary>
		/// 高さを入力チェック
		/// </summary>
		public static void CheckInputHeight(int inputValue, LayoutItem item, MeasureTypes measureType, PropertyDescriptor propertyDescriptor)
		{
			CheckInputHeight(inputValue, item, measureType, GetParameterName(propertyDescriptor));
		}

		/// <summary>
		/// 高さを入力チェック
		/// </summary>
		public static void CheckInputHeight(int inputValue, LayoutItem item, MeasureTypes measureType, string parameterName)
		{
			ThrowIfOutOfRangeDot(inputValue, item.HeightDotMin, item.HeightDotMax, item, measureType, parameterName);
		}

		/// <summary>
		/// 相対指定した枠の高さを入力チェック
		/// 基準オブジェクトと相対値から求めた高さが、枠の最小の高さを下回るとエラーです。
		/// </summary>
		/// <param name="inputValue">相対指定から求めた高さ(ドット)</param>
		/// <param name="frame">枠</param>
		/// <param name="parameterName">パラメータ名</param>
		public static void CheckInputRelativeHeight(int inputValue, LayoutItemFrame frame, string parameterName)
		{
			// Only a lower bound exists because the height is derived from a reference object
			// rather than typed in.
			int min = frame.HeightDotMin;
			if (inputValue < min)
			{
				string name = parameterName.TrimStart(' ');
				// The minimum is always reported in millimetres, whatever unit the user has
				// chosen.
				decimal minValue = frame.ConvertMeasureTypeFromDot(min, MeasureTypes.Mm);
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, ErrorMessage.ErrorRelativeValueUnderMinDot, name, minValue));
			}
		}

		#endregion

		#region 項目長・データ

		/// <summary>
		/// 項目長を入力チェック
		/// </summary>
		public static void CheckInputLength(int inputValue, LayoutItemField field, PropertyDescriptor propertyDescriptor)
		{
			CheckInputLength(inputValue, field, GetParameterName(propertyDescriptor));
		}

		/// <summary>
		/// 項目長を入力チェック
		/// </summary>
		public static void CheckInputLength(int inputValue, LayoutItemField field, string parameterName)
		{
			int min = field.LengthMin;
			int max = field.LengthMax;
			// As with the dot checks, a maximum below the minimum means no upper bound. For
			// example, with min 1 and max 0, any length of 1 or more passes. Limits are reported
			// as raw counts, not converted.
			if (inputValue < min || (min <= max && inputValue > max))
			{
				string name = parameterName.TrimStart(' ');
				string errorMesg = (min == max)
					? string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputOtherThanSpecifiedValueError, name, min)
					: string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRangeError, name, min, max);
				throw new ArgumentException(errorMesg);
			}
		}

		/// <summary>
		/// 文字列を入力チェック(編集属性の入力値チェックなし)
		/// </summary>
		public static void CheckInputText(string inputValue, LayoutItemField field, bool emulator, PropertyDescriptor propertyDescriptor)
		{
			CheckInputText(inputValue, field, emulator, GetParameterName(propertyDescriptor), false);
		}

		/// <summary>
		/// データ設定値を入力チェック
		/// 項目長(フィールドのエンコーディングのバイト数)、入力文字種、印字フォントの文字範囲の順にチェックします。
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="field">フィールド</param>
		/// <param name="parameterName">パラメータ名</param>
		/// <exception cref="CharNotInRangePrinterFontException">印字フォントの範囲外の文字を含む</exception>
		public static void CheckInputDataSetText(string inputValue, LayoutItemField field, string parameterName)
		{
			// Empty data is accepted without running any of the three checks.
			if (string.IsNullOrEmpty(inputValue))
			{
				return;
			}
			string name = parameterName.TrimStart(' ');
			int max = field.FieldLength;
			// FieldLength is compared with the byte count in the field's own encoding, so
			// multi-byte characters consume more of the limit than single-byte ones.
			if (field.Encoding.GetByteCount(inputValue) > max)
			{
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputValueExceedMaximumDigitsError, name, max));
			}
			// The order matters for which error the user sees: the length error comes first, then
			// the character-type error. The printer font range error can appear only for values
			// that pass both.
			CheckInputCharacterCheckType(inputValue, field.InputCharCheckType, null, parameterName);
			CheckPrinterFontCharRange(inputValue, field, parameterName);
		}

		#endregion

		#region フォント

		/// <summary>
		/// Windowsフォントの高さ(ポイント)を入力チェック
		/// </summary>
		public static void CheckInputFontHeight(float inputValue, PropertyDescriptor propertyDescriptor)
		{
			CheckInputFontHeight(inputValue, GetParameterName(propertyDescriptor));
		}

		/// <summary>
		/// Windowsフォントの高さ(ポイント)を入力チェック。0以下はエラーです。
		/// </summary>
		public static void CheckInputFontHeight(float inputValue, string parameterName)
		{
			// Zero is rejected along with negatives, because a Windows font needs a positive point
			// height.
			if (inputValue <= 0)
			{
				string name = parameterName.TrimStart(' ');
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputUnder0, name, 0));
			}
		}

		/// <summary>
		/// Windowsフォントの幅(ポイント)を入力チェック
		/// </summary>
		public static void CheckInputFontWidth(float inputValue, PropertyDescriptor propertyDescriptor)
		{
			CheckInputFontWidth(inputValue, GetParameterName(propertyDescriptor));
		}

		/// <summary>
		/// Windowsフォントの幅(ポイント)を入力チェック。0は高さに合わせた自動の幅を表し、負の値はエラーです。
		/// </summary>
		public static void CheckInputFontWidth(float inputValue, string parameterName)
		{
			// Zero passes; only negative widths are rejected.
			if (inputValue < 0)
			{
				string name = parameterName.TrimStart(' ');
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputNoNegativeValueError, name));
			}
		}

		/// <summary>
		/// プリンタのアウトラインフォントの大きさ(ポイント)を入力チェック
		/// </summary>
		public static void CheckInputPrinterFontOutlineSize(float inputValue, PrinterInfo printerInfo, int fontNo, PropertyDescriptor propertyDescriptor)
		{
			CheckInputPrinterFontOutlineSize(inputValue, printerInfo, fontNo, GetParameterName(propertyDescriptor));
		}

		/// <summary>
		/// プリンタのアウトラインフォントの大きさ(ポイント)を入力チェック
		/// フォントファミリの大きさの範囲(0.1ポイント単位に丸めた値)の外はエラーです。ラスタフォントはチェックしません。
		/// </summary>
		public static void CheckInputPrinterFontOutlineSize(float inputValue, PrinterInfo printerInfo, int fontNo, string parameterName)
		{
			// A null printer, an unknown font number or a font without a family ends the check
			// without error.
			PrinterFontInfo fontInfo = printerInfo == null ? null : printerInfo.GetFont(fontNo);
			PrinterFontFamilyInfo family = fontInfo == null ? null : fontInfo.FontFamily;
			if (family == null || family.IsRasterFont)
			{
				return;
			}
			PrinterBasicInfo basicInfo = printerInfo.BasicInfo;
			// The family limits are stored in dots. They are converted to points and rounded to
			// one decimal, midpoint away from zero, so the message shows exactly the bounds used
			// in the comparison. For example, a limit of 5.25 pt becomes 5.3, and an input of 5.25
			// is then rejected as below it.
			decimal min = Math.Round((decimal)basicInfo.DotToPt(family.OutlineSizeMin), 1, MidpointRounding.AwayFromZero);
			decimal max = Math.Round((decimal)basicInfo.DotToPt(family.OutlineSizeMax), 1, MidpointRounding.AwayFromZero);
			// Converting a float to decimal keeps about seven significant digits, so 5.3f becomes
			// 5.3m and compares cleanly with the rounded limits.
			decimal value = (decimal)inputValue;
			if (value < min || value > max)
			{
				string name = parameterName.TrimStart(' ');
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRangeError, name, min, max));
			}
		}

		/// <summary>
		/// フィールドにWindowsフォントを使えるかをチェック
		/// Windowsフォントは印字時に変わらない文字列にしか使えません。フォント埋め込みが有効なときは、
		/// 外字以外の可変データにも使えます。
		/// </summary>
		/// <param name="font">設定するWindowsフォント</param>
		/// <param name="field">フィールド</param>
		public static void CheckInputWindowsFont(Font font, LayoutItemField field)
		{
			if (font == null)
			{
				throw new ArgumentException(ErrorMessage.InvalidFontName);
			}
			// External characters never accept a Windows font, even when font embedding is on.
			if (field.DataType == DataTypes.ExChar)
			{
				throw new ArgumentException(ErrorMessage.InvalidFontTypeWindowsFontToExChar);
			}

			LayoutSettings settings = field.Settings;
			bool embeddingAvailable = settings != null && settings.IsEnabledFontEmbedding;
			// When embedding is both available and switched on, every remaining field type is
			// accepted.
			if (embeddingAvailable && settings.FontEmbedding)
			{
				return;
			}

			// The first matching category sets the message, in this order: data-set, sequence,
			// table conversion, then data type. A data-set sequence field therefore gets the
			// data-set message. Each category has one message for when embedding is available but
			// off and another for when it is unavailable.
			string message = null;
			if (field.DataSet)
			{
				message = embeddingAvailable ? ErrorMessage.InvalidFontTypeNoEmbeddedWindowsFontToDataSetItem : ErrorMessage.InvalidFontTypeWindowsFontToDataSetItem;
			}
			else if (field is LayoutItemSequence)
			{
				message = embeddingAvailable ? ErrorMessage.InvalidFontTypeNoEmbeddedWindowsFontToSequence : ErrorMessage.InvalidFontTypeWindowsFontToSequence;
			}
			else if (field.TableConversion)
			{
				message = embeddingAvailable ? ErrorMessage.InvalidFontTypeNoEmbeddedWindowsFontToTable : ErrorMessage.InvalidFontTypeWindowsFontToTable;
			}
			else
			{
				switch (field.DataType)
				{
					case DataTypes.Input:
						message = embeddingAvailable ? ErrorMessage.InvalidFontTypeNoEmbeddedWindowsFontToInput : ErrorMessage.InvalidFontTypeWindowsFontToInput;
						break;
					case DataTypes.Joined:
						message = embeddingAvailable ? ErrorMessage.InvalidFontTypeNoEmbeddedWindowsFontToJoin : ErrorMessage.InvalidFontTypeWindowsFontToJoin;
						break;
					case DataTypes.Reference:
					case DataTypes.ReferenceInput:
						message = embeddingAvailable ? ErrorMessage.InvalidFontTypeNoEmbeddedWindowsFontToReference : ErrorMessage.InvalidFontTypeWindowsFontToReference;
						break;
				}
			}
			// Fields matching none of the categories leave the message null and are accepted.
			if (message != null)
			{
				throw new ArgumentException(message);
			}
		}

		/// <summary>
		/// フィールドにプリンタフォントを使えるかをチェック
		/// プリンタに無いフォント、縦書きできないフォントでの縦書きはエラーです。
		/// </summary>
		/// <param name="font">設定するプリンタフォント</param>
		/// <param name="field">フィールド</param>
		public static void CheckInputPrinterFont(PrinterFont font, LayoutItemField field)
		{
			PrinterInfo printerInfo = field.PrinterInfo;
			// Without printer information, any printer font passes.
			if (printerInfo == null)
			{
				return;
			}
			// A null font and a font number the printer does not list are both reported as an
			// invalid printer font.
			PrinterFontInfo fontInfo = (font == null) ? null : printerInfo.GetFont(font.No);
			if (fontInfo == null)
			{
				throw new ArgumentException(ErrorMessage.InvalidPrinterFont);
			}
			// Vertical text is refused only when the font family is known and does not support it;
			// a font with no family passes.
			if (field.FontVertical && fontInfo.FontFamily != null && !fontInfo.FontFamily.IsAvailableVertical)
			{
				throw new ArgumentException(ErrorMessage.InvalidPrinterFontToFontVertical);
			}
		}

		#endregion
	}
}
