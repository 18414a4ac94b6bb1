/*
 * Validates values typed into layout properties for date/time add values, graphics, lines, frames,
 * tables and display lines, and rejects a bad value by throwing ArgumentException with a
 * formatted, localized message. Most checks come as two overloads: the PropertyDescriptor one gets
 * a display name through GetParameterName and passes it to the string overload, which holds the
 * actual rule. Bounds are read from the layout item or from device and printer info on each call,
 * so a check always uses the item's current limits. For lines, frames and tables the bounds are in
 * dots and the input is compared with them in the same dots. The measure type only converts the
 * bounds shown in the message. Nothing is stored between calls; the only output is the exception.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Text;
using DalleTro.Finder;
using DalleTro.PrinterInfos;

namespace DalleTro.Elements
{
	/// <summary>
	/// レイアウトプロパティ入力チェック クラス
	/// </summary>
	public partial class PropertyInputCheck
	{
		#region 日付／時刻
		/// <summary>
		/// 日付の加算日数を入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="dateTime">日付／時刻</param>
		/// <param name="parameterName">パラメータ名</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputAddValue(int inputValue, LayoutItemDateTime dateTime, string parameterName)
		{
			// Both bounds are inclusive and come from the date/time item, so they follow its
			// current settings. For example, with min -3 and max 5, an input of 5 passes and 6
			// throws.
			int min = dateTime.AddValueMin;
			int max = dateTime.AddValueMax;

			// Only out-of-range input builds a message, so a valid value costs nothing beyond the
			// two comparisons.
			if (inputValue < min || inputValue > max)
			{
				string errorMesg;	// エラーメッセージ
				// TrimStart(' ') removes only leading ASCII spaces from the name shown in the
				// message. Other whitespace and trailing spaces stay.
				string name = parameterName.TrimStart(' ');

				// When min equals max, that one value is the only valid input, so the message
				// names it instead of showing a range. For example, min = max = 0 makes every
				// nonzero input fail with 0 in the message.
				if (min == max)
				{
					errorMesg = string.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputOtherThanSpecifiedValueError,
						name, min);
				}
				else
				{
					errorMesg = string.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputRangeError,
						name, min, max);
				}
				throw new ArgumentException(errorMesg);
			}
		}
		/// <summary>
		/// 日付の加算日数上限値を入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="dateTime">日付／時刻</param>
		/// <param name="propertyDescriptor">プロパティ記述子</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputAddValueUpperLimit(int inputValue, LayoutItemDateTime dateTime, PropertyDescriptor propertyDescriptor)
		{
			// Resolves the display name from the descriptor, then delegates, so both overloads
			// enforce the same rule.
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputAddValueUpperLimit(inputValue, dateTime, parameterName);
		}
		/// <summary>
		/// 日付の加算日数上限値を入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="dateTime">日付／時刻</param>
		/// <param name="parameterName">パラメータ名</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputAddValueUpperLimit(int inputValue, LayoutItemDateTime dateTime, string parameterName)
		{
			// Only the upper bound is checked here, and only when AddValueInputRangeUpperLimit is
			// set and InputAddValue is false. In every other case any value passes.
			int max = dateTime.AddValueMax;

			if (dateTime.AddValueInputRangeUpperLimit)
			{
				if (!(dateTime.InputAddValue))
				{
					// An input equal to max passes. For example, with max 10, an input of 11
					// throws. The message contains only the limit, not the parameter name.
					if (max < inputValue)
					{
						string errorMesg = string.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditDateTimeAddValueUpperLimitError, max);
						throw new ArgumentException(errorMesg);
					}
				}
			}
		}
		/// <summary>
		/// 日付の加算日数下限値を入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="dateTime">日付／時刻</param>
		/// <param name="propertyDescriptor">プロパティ記述子</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputAddValueLowerLimit(int inputValue, LayoutItemDateTime dateTime, PropertyDescriptor propertyDescriptor)
		{
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputAddValueLowerLimit(inputValue, dateTime, parameterName);
		}
		/// <summary>
		/// 日付の加算日数下限値を入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="dateTime">日付／時刻</param>
		/// <param name="parameterName">パラメータ名</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputAddValueLowerLimit(int inputValue, LayoutItemDateTime dateTime, string parameterName)
		{
			// Mirror of the upper-limit check. It is gated by AddValueInputRangeLowerLimit and a
			// false InputAddValue, and fails only when the input is below AddValueMin.
			int min = dateTime.AddValueMin;
			if (dateTime.AddValueInputRangeLowerLimit)
			{
				if (!(dateTime.InputAddValue))
				{
					if (inputValue < min)
					{
						string errorMesg = string.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.EditDateTimeAddValueLowerLimitError, min);
						throw new ArgumentException(errorMesg);
					}
				}
			}
		}
		/// <summary>
		/// 日付の加算関連付け開始位置を入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="dateTime">日付／時刻</param>
		/// <param name="propertyDescriptor">プロパティ記述子</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputAddValueReferenceStart(int inputValue, LayoutItemDateTime dateTime, PropertyDescriptor propertyDescriptor)
		{
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputAddValueReferenceStart(inputValue, dateTime, parameterName);
		}
		/// <summary>
		/// 日付の加算関連付け開始位置を入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="dateTime">日付／時刻</param>
		/// <param name="parameterName">パラメータ名</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputAddValueReferenceStart(int inputValue, LayoutItemDateTime dateTime, string parameterName)
		{
			// Uses the same inclusive range rule and message choice as CheckInputAddValue, but
			// with the reference-start bounds.
			int min = dateTime.AddValueReferenceStartMin;
			int max = dateTime.AddValueReferenceStartMax;

			if (inputValue < min || inputValue > max)
			{
				string errorMesg;	// エラーメッセージ
				string name = parameterName.TrimStart(' ');

				if (min == max)
				{
					errorMesg = string.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputOtherThanSpecifiedValueError,
						name, min);
				}
				else
				{
					errorMesg = string.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputRangeError,
						name, min, max);
				}
				throw new ArgumentException(errorMesg);
			}
		}
		/// <summary>
		/// 日付の加算関連付け長さを入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="dateTime">日付／時刻</param>
		/// <param name="propertyDescriptor">プロパティ記述子</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputAddValueReferenceLength(int inputValue, LayoutItemDateTime dateTime, PropertyDescriptor propertyDescriptor)
		{
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputAddValueReferenceLength(inputValue, dateTime, parameterName);
		}
		/// <summary>
		/// 日付の加算関連付け長さを入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="dateTime">日付／時刻</param>
		/// <param name="parameterName">パラメータ名</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputAddValueReferenceLength(int inputValue, LayoutItemDateTime dateTime, string parameterName)
		{
			// Uses the same inclusive range rule, with the reference-length bounds of the item.
			int min = dateTime.AddValueReferenceLengthMin;
			int max = dateTime.AddValueReferenceLengthMax;

			if (inputValue < min || inputValue > max)
			{
				string errorMesg;	// エラーメッセージ
				string name = parameterName.TrimStart(' ');

				if (min == max)
				{
					errorMesg = string.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputOtherThanSpecifiedValueError,
						name, min);
				}
				else
				{
					errorMesg = string.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputRangeError,
						name, min, max);
				}
				throw new ArgumentException(errorMesg);
			}
		}
		/// <summary>
		/// 日付の先頭文言を入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="dateTime">日付／時刻</param>
		/// <param name="propertyDescriptor">プロパティ記述子</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputSeparatelyPrintingStatement(string inputValue, LayoutItemDateTime dateTime, PropertyDescriptor propertyDescriptor)
		{
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputSeparatelyPrintingStatement(inputValue, dateTime, parameterName);
		}
		/// <summary>
		/// 日付の先頭文言を入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="dateTime">日付／時刻</param>
		/// <param name="parameterName">パラメータ名</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputSeparatelyPrintingStatement(string inputValue, LayoutItemDateTime dateTime, string parameterName)
		{
			// The limit is 16 bytes in the item's Encoding, not 16 characters. With an encoding
			// that needs two bytes per character, nine such characters (18 bytes) already fail.
			int max = 16;
			int byteCount = dateTime.Encoding.GetByteCount(inputValue);

			if (byteCount > max)
			{
				string name = parameterName.TrimStart(' ');
				string errorMesg = string.Format(CultureInfo.InvariantCulture,
					Language.ErrorMessage.InputValueExceedMaximumDigitsError,
					name, max);
				throw new ArgumentException(errorMesg);
			}
			// The comma test runs after the length test, so an overlong string that also has a
			// comma reports the length error.
			if (inputValue.Contains(","))
			{
				string name = parameterName.TrimStart(' ');
				string errorMesg = string.Format(CultureInfo.InvariantCulture,
					Language.ErrorMessage.InputCommaError,
					name);
				throw new ArgumentException(errorMesg);
			}
			// The printer-font character check is reached only after the length and comma checks
			// pass, and it gets the untrimmed parameter name.
			CheckPrinterFontCharRange(inputValue, dateTime, parameterName);
		}
		#endregion

		#region 画像
		/// <summary>
		/// 画像Noを入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="graphic">画像</param>
		/// <param name="propertyDescriptor">プロパティ記述子</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputItemGraphicNo(int inputValue, LayoutItemGraphic graphic, PropertyDescriptor propertyDescriptor)
		{
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputItemGraphicNo(inputValue, graphic, parameterName);
		}
		/// <summary>
		/// 画像Noを入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="graphic">画像</param>
		/// <param name="parameterName">パラメータ名</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputItemGraphicNo(int inputValue, LayoutItemGraphic graphic, string parameterName)
		{
			// ゼロの場合は、制限しない
			if (inputValue == 0)
			{
				return;
			}
			// Without input device info the numeric range check is skipped. Only the project
			// lookup below can then reject the value.
			InputDeviceInfo inputDevice = graphic.InputDeviceInfo;

			if (inputDevice != null)
			{
				// 画像登録番号
				int min = 1;
				// Valid numbers run from 1 to the device's GraphicEntryMax. If GraphicEntryMax is
				// 1, the single-value message is used.
				int max = inputDevice.FunctionInfo.GraphicEntryMax;

				if (inputValue < min || inputValue > max)
				{
					string errorMesg;	// エラーメッセージ
					string name = parameterName.TrimStart(' ');

					if (min == max)
					{
						errorMesg = string.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.InputOtherThanSpecifiedValueError,
							name, min);
					}
					else
					{
						errorMesg = string.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.InputRangeError,
							name, min, max);
					}
					throw new ArgumentException(errorMesg);
				}
			}
			// With a finder, the number must also match an existing project graphic. Without a
			// finder, no existence check is made.
			ProjectItemFinder finder = graphic.ProjectFinder;

			if (finder != null)
			{
				DalleTro.Projects.ProjectGraphic projectGraphic = finder.GetProjectGraphic(inputValue);

				if (projectGraphic == null)
				{
					string name = parameterName.TrimStart(' ');
					string errorMesg = string.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputGraphicNotExistError, name);
					throw new ArgumentException(errorMesg);
				}
			}
		}
		/// <summary>
		/// 横倍率を入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="graphic">画像</param>
		/// <param name="propertyDescriptor">プロパティ記述子</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputHorizontalZoom(double inputValue, LayoutItemGraphic graphic, PropertyDescriptor propertyDescriptor)
		{
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputHorizontalZoom(inputValue, graphic, parameterName);
		}
		/// <summary>
		/// 横倍率を入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="graphic">画像</param>
		/// <param name="parameterName">パラメータ名</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputHorizontalZoom(double inputValue, LayoutItemGraphic graphic, string parameterName)
		{
			// Both bounds are turned into double so they can be compared with the double input.
			double min = (double)graphic.HorizontalZoomMin;
			double max = (double)graphic.HorizontalZoomMax;

			// The lower bound is exclusive, so an input equal to min fails. The message value is
			// (min*1000+0.5)/10. For example, min 0.01 gives (10+0.5)/10 = 1.05.
			if (inputValue <= min)
			{
				string name = parameterName.TrimStart(' ');
				string errorMesg = string.Format(CultureInfo.InvariantCulture,
					Language.ErrorMessage.InputUnder0, name,
					((min * 1000) + 0.5)/10
					);
				throw new ArgumentException(errorMesg);
			}
			// 画像データが登録済の場合のみチェック
			if (graphic.CurrentGraphic != null)
			{
				if (inputValue > max)
				{
					string name = parameterName.TrimStart(' ');
					// Same scaling as the lower message. For example, max 2.5 gives (2500+0.5)/10
					// = 250.05.
					string errorMesg = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputAboveMax, name,
						((max * 1000) + 0.5)/10
						);
					throw new ArgumentException(errorMesg);
				}
			}
		}
		/// <summary>
		/// 縦倍率を入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="graphic">画像</param>
		/// <param name="propertyDescriptor">プロパティ記述子</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputVerticalZoom(double inputValue, LayoutItemGraphic graphic, PropertyDescriptor propertyDescriptor)
		{
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputVerticalZoom(inputValue, graphic, parameterName);
		}
		/// <summary>
		/// 縦倍率を入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="graphic">画像</param>
		/// <param name="parameterName">パラメータ名</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputVerticalZoom(double inputValue, LayoutItemGraphic graphic, string parameterName)
		{
			// Same rules as the horizontal zoom check: exclusive lower bound, and an upper bound
			// applied only when a graphic is set.
			double min = (double)graphic.VerticalZoomMin;
			double max = (double)graphic.VerticalZoomMax;

			if (inputValue <= min)
			{
				string name = parameterName.TrimStart(' ');
				string errorMesg = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputUnder0, name, 
					(min * 1000 + 0.5)/10
					);
				throw new ArgumentException(errorMesg);
			}
			// 画像データが登録済の場合のみチェック
			if (graphic.CurrentGraphic != null)
			{
				if (inputValue > max)
				{
					string name = parameterName.TrimStart(' ');
					string errorMesg = string.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputAboveMax, name,
						((max * 1000) + 0.5)/10
						);
					throw new ArgumentException(errorMesg);
				}
			}
		}
		#endregion

		#region 横線／枠
		/// <summary>
		/// 線太さを入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="line">横線</param>
		/// <param name="measureType">単位区分</param>
		/// <param name="propertyDescriptor">プロパティ記述子</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputLineWidth(int inputValue, LayoutItemLine line, MeasureTypes measureType, PropertyDescriptor propertyDescriptor)
		{
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputLineWidth(inputValue, line, measureType, parameterName);
		}
		/// <summary>
		/// 線太さを入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="line">横線</param>
		/// <param name="measureType">単位区分</param>
		/// <param name="parameterName">パラメータ名</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputLineWidth(int inputValue, LayoutItemLine line, MeasureTypes measureType, string parameterName)
		{
			// The input is compared directly with these dot bounds. measureType is used only to
			// convert the bounds for the message.
			int min = line.LineWidthDotMin;
			int max = line.LineWidthDotMax;

			// A normal range (min <= max) gets the two-sided inclusive check. When min is greater
			// than max, no upper limit is applied.
			if (min <= max)
			{
				if (inputValue < min || inputValue > max)
				{
					string errorMesg;	// エラーメッセージ
					string name = parameterName.TrimStart(' ');
					// The bounds are converted only after a failure, so a valid input never
					// triggers unit conversion.
					decimal minValue = line.ConvertMeasureTypeFromDot(min, measureType);
					decimal maxValue = line.ConvertMeasureTypeFromDot(max, measureType);

					// The single-value test compares the converted values, so the choice of
					// message follows the numbers the user will see.
					if (minValue == maxValue)
					{
						errorMesg = string.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.InputOtherThanSpecifiedValueError,
							name, minValue);
					}
					else
					{
						errorMesg = string.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.InputRangeError,
							name, minValue, maxValue);
					}
					throw new ArgumentException(errorMesg);
				}
			}
			else
			{
				// 入力下限チェック
				if (inputValue < min)
				{
					string name = parameterName.TrimStart(' ');
					decimal minValue = line.ConvertMeasureTypeFromDot(min, measureType);
					string errorMesg = string.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputUnderX,
						name, minValue);
					throw new ArgumentException(errorMesg);
				}
			}
		}
		/// <summary>
		/// 線長さを入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="line">横線</param>
		/// <param name="measureType">単位区分</param>
		/// <param name="propertyDescriptor">プロパティ記述子</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputLineLength(int inputValue, LayoutItemLine line, MeasureTypes measureType, PropertyDescriptor propertyDescriptor)
		{
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputLineLength(inputValue, line, measureType, parameterName);
		}
		/// <summary>
		/// 線長さを入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="line">横線</param>
		/// <param name="measureType">単位区分</param>
		/// <param name="parameterName">パラメータ名</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputLineLength(int inputValue, LayoutItemLine line, MeasureTypes measureType, string parameterName)
		{
			// Uses the same structure as the line width check, with the line length bounds in
			// dots.
			int min = line.LineLengthDotMin;
			int max = line.LineLengthDotMax;

			if (min <= max)
			{
				if (inputValue < min || inputValue > max)
				{
					string errorMesg;	// エラーメッセージ
					string name = parameterName.TrimStart(' ');
					decimal minValue = line.ConvertMeasureTypeFromDot(min, measureType);
					decimal maxValue = line.ConvertMeasureTypeFromDot(max, measureType);

					if (minValue == maxValue)
					{
						errorMesg = string.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.InputOtherThanSpecifiedValueError,
							name, minValue);
					}
					else
					{
						errorMesg = string.Format(CultureInfo.InvariantCulture,
							Language.ErrorMessage.InputRangeError,
							name, minValue, maxValue);
					}
					throw new ArgumentException(errorMesg);
				}
			}
			else
			{
				// 入力下限チェック
				if (inputValue < min)
				{
					string name = parameterName.TrimStart(' ');
					decimal minValue = line.ConvertMeasureTypeFromDot(min, measureType);
					string errorMesg = string.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputUnderX,
						name, minValue);
					throw new ArgumentException(errorMesg);
				}
			}
		}
		/// <summary>
		/// 線パターンを入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="printerInfo">プリンタ情報クラス</param>
		/// <param name="propertyDescriptor">プロパティ記述子</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputLinePattern(byte[] inputValue, PrinterInfo printerInfo, PropertyDescriptor propertyDescriptor)
		{
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputLinePattern(inputValue, printerInfo, parameterName);
		}
		/// <summary>
		/// 線パターンを入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="printerInfo">プリンタ情報クラス</param>
		/// <param name="parameterName">パラメータ名</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputLinePattern(byte[] inputValue, PrinterInfo printerInfo, string parameterName)
		{
			// Without printer info the expected length is 0, so only an empty array passes.
			int pattern;
	
			if (printerInfo == null)
			{
				pattern = 0;
			}
			else
			{
				pattern = printerInfo.LineInfo.PatternByteCount;
			}
			// The array must have exactly the printer's pattern byte count. Both shorter and
			// longer arrays fail.
			if (inputValue.Length != pattern)
			{
				string name = parameterName.TrimStart(' ');
				string errorMesg = string.Format(CultureInfo.InvariantCulture,
					Language.ErrorMessage.InputBitLengthError,
					name, pattern * 8);
				throw new ArgumentException(errorMesg);
			}
		}
		/// <summary>
		/// 枠 角のRを入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="frame">枠</param>
		/// <param name="measureType">単位区分</param>
		/// <param name="propertyDescriptor">プロパティ記述子</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputCornerRadius(int inputValue, LayoutItemFrame frame, MeasureTypes measureType, PropertyDescriptor propertyDescriptor)
		{
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputCornerRadius(inputValue, frame, measureType, parameterName);
		}
		/// <summary>
		/// 枠 角のRを入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="frame">枠</param>
		/// <param name="measureType">単位区分</param>
		/// <param name="parameterName">パラメータ名</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputCornerRadius(int inputValue, LayoutItemFrame frame, MeasureTypes measureType, string parameterName)
		{
			// Zero always passes. Any other value must lie inclusively between min and max, and
			// the message always shows both converted bounds along with the zero option.
			int min = frame.CornerRadiusDotMin;
			int max = frame.CornerRadiusDotMax;

			// ゼロ指定の場合は、入力チェックを行わない
			if (inputValue != 0)
			{
				if (inputValue < min || inputValue > max)
				{
					string name = parameterName.TrimStart(' ');
					decimal minValue = frame.ConvertMeasureTypeFromDot(min, measureType);
					decimal maxValue = frame.ConvertMeasureTypeFromDot(max, measureType);
					string errorMesg = string.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputScopeErrorOrZero,
						name, minValue, maxValue);
					throw new ArgumentException(errorMesg);
				}
			}
		}
		/// <summary>
		/// 枠 線太さを入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="frame">枠</param>
		/// <param name="measureType">単位区分</param>
		/// <param name="propertyDescriptor">プロパティ記述子</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputFrameLineWidth(int inputValue, LayoutItemFrame frame, MeasureTypes measureType, PropertyDescriptor propertyDescriptor)
		{
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputFrameLineWidth(inputValue, frame, measureType, parameterName);
		}
		/// <summary>
		/// 枠 線太さを入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="frame">枠</param>
		/// <param name="measureType">単位区分</param>
		/// <param name="parameterName">パラメータ名</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputFrameLineWidth(int inputValue, LayoutItemFrame frame, MeasureTypes measureType, string parameterName)
		{
			// Inclusive two-sided check with no zero exemption, unlike the corner radius. The
			// bounds are converted to the user's unit only for the message.
			int min = frame.LineWidthDotMin;
			int max = frame.LineWidthDotMax;

			if (inputValue < min || inputValue > max)
			{
				string errorMesg;	// エラーメッセージ
				string name = parameterName.TrimStart(' ');
				decimal minValue = frame.ConvertMeasureTypeFromDot(min, measureType);
				decimal maxValue = frame.ConvertMeasureTypeFromDot(max, measureType);

				if (minValue == maxValue)
				{
					errorMesg = string.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputOtherThanSpecifiedValueError,
						name, minValue);
				}
				else
				{
					errorMesg = string.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputRangeError,
						name, minValue, maxValue);
				}
				throw new ArgumentException(errorMesg);
			}
		}
		#endregion

		#region 表
		/// <summary>
		/// 表 行の数を入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="table">表</param>
		/// <param name="propertyDescriptor">プロパティ記述子</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputTableRowCount(int inputValue, LayoutItemTable table, PropertyDescriptor propertyDescriptor)
		{
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputTableRowCount(inputValue, table, parameterName);
		}
		/// <summary>
		/// 表 行の数を入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="table">表</param>
		/// <param name="parameterName">パラメータ名</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputTableRowCount(int inputValue, LayoutItemTable table, string parameterName)
		{
			// Row count bounds come from the table and are inclusive. Equal bounds switch to the
			// single-value message.
			int min = table.RowCountMin;
			int max = table.RowCountMax;

			if (inputValue < min || inputValue > max)
			{
				string errorMesg;	// エラーメッセージ
				string name = parameterName.TrimStart(' ');

				if (min == max)
				{
					errorMesg = string.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputOtherThanSpecifiedValueError,
						name, min);
				}
				else
				{
					errorMesg = string.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputRangeError,
						name, min, max);
				}
				throw new ArgumentException(errorMesg);
			}

		}
		/// <summary>
		/// 表 列の数を入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="table">表</param>
		/// <param name="propertyDescriptor">プロパティ記述子</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputTableColCount(int inputValue, LayoutItemTable table, PropertyDescriptor propertyDescriptor)
		{
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputTableColCount(inputValue, table, parameterName);
		}
		/// <summary>
		/// 表 列の数を入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="table">表</param>
		/// <param name="parameterName">パラメータ名</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputTableColCount(int inputValue, LayoutItemTable table, string parameterName)
		{
			// Uses the same rule as the row count, with the table's column bounds.
			int min = table.ColCountMin;
			int max = table.ColCountMax;

			if (inputValue < min || inputValue > max)
			{
				string errorMesg;	// エラーメッセージ
				string name = parameterName.TrimStart(' ');

				if (min == max)
				{
					errorMesg = string.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputOtherThanSpecifiedValueError,
						name, min);
				}
				else
				{
					errorMesg = string.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputRangeError,
						name, min, max);
				}
				throw new ArgumentException(errorMesg);
			}

		}
		/// <summary>
		/// 表 横の長さを入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="table">表</param>
		/// <param name="measureType">単位区分</param>
		/// <param name="propertyDescriptor">プロパティ記述子</param>
		public static void CheckInputTableWidth(int inputValue, LayoutItemTable table, MeasureTypes measureType, PropertyDescriptor propertyDescriptor)
		{
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputTableWidth(inputValue, table, measureType, parameterName);
		}
		/// <summary>
		/// 表 横の長さを入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="table">表</param>
		/// <param name="measureType">単位区分</param>
		/// <param name="parameterName">パラメータ名</param>
		public static void CheckInputTableWidth(int inputValue, LayoutItemTable table, MeasureTypes measureType, string parameterName)
		{
			// 印刷データ設定フォームは枠線幅を含めて幅/高さを表示する仕様のため枠線幅を減算して計算する
			int frameLineWidth = table.FrameLineWidthDot;
			// For example, with WidthDotMin 100, WidthDotMax 800 and a frame line of 2 dots, the
			// accepted range becomes 98..798.
			int min = table.WidthDotMin - frameLineWidth;
			int max = table.WidthDotMax - frameLineWidth;

			if (inputValue < min || inputValue > max)
			{
				string errorMesg;	// エラーメッセージ
				string name = parameterName.TrimStart(' ');
				// The converted message values come from the reduced bounds, so they match the
				// width as entered.
				decimal minValue = table.ConvertMeasureTypeFromDot(min, measureType);
				decimal maxValue = table.ConvertMeasureTypeFromDot(max, measureType);

				if (minValue == maxValue)
				{
					errorMesg = string.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputOtherThanSpecifiedValueError,
						name, minValue);
				}
				else
				{
					errorMesg = string.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputRangeError,
						name, minValue, maxValue);
				}
				throw new ArgumentException(errorMesg);
			}
		}
		/// <summary>
		/// 表 縦の高さを入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="table">表</param>
		/// <param name="measureType">単位区分</param>
		/// <param name="propertyDescriptor">プロパティ記述子</param>
		public static void CheckInputTableHeight(int inputValue, LayoutItemTable table, MeasureTypes measureType, PropertyDescriptor propertyDescriptor)
		{
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputTableHeight(inputValue, table, measureType, parameterName);
		}
		/// <summary>
		/// 表 縦の高さを入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="table">表</param>
		/// <param name="measureType">単位区分</param>
		/// <param name="parameterName">パラメータ名</param>
		public static void CheckInputTableHeight(int inputValue, LayoutItemTable table, MeasureTypes measureType, string parameterName)
		{
			// 印刷データ設定フォームは枠線幅を含めて幅/高さを表示する仕様のため枠線幅を減算して計算する
			int frameLineWidth = table.FrameLineWidthDot;
			// The height range is reduced by the frame line width the same way as the width. For
			// example, 50..400 with a 3-dot frame becomes 47..397.
			int min = table.HeightDotMin - frameLineWidth;
			int max = table.HeightDotMax - frameLineWidth;

			if (inputValue < min || inputValue > max)
			{
				string errorMesg;	// エラーメッセージ
				string name = parameterName.TrimStart(' ');
				decimal minValue = table.ConvertMeasureTypeFromDot(min, measureType);
				decimal maxValue = table.ConvertMeasureTypeFromDot(max, measureType);

				if (minValue == maxValue)
				{
					errorMesg = string.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputOtherThanSpecifiedValueError,
						name, minValue);
				}
				else
				{
					errorMesg = string.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputRangeError,
						name, minValue, maxValue);
				}
				throw new ArgumentException(errorMesg);
			}
		}
		/// <summary>
		/// 表 角のRを入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="table">表</param>
		/// <param name="measureType">単位区分</param>
		/// <param name="propertyDescriptor">プロパティ記述子</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputTableCornerRadius(int inputValue, LayoutItemTable table, MeasureTypes measureType, PropertyDescriptor propertyDescriptor)
		{
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputTableCornerRadius(inputValue, table, measureType, parameterName);
		}
		/// <summary>
		/// 表 角のRを入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="table">表</param>
		/// <param name="measureType">単位区分</param>
		/// <param name="parameterName">パラメータ名</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputTableCornerRadius(int inputValue, LayoutItemTable table, MeasureTypes measureType, string parameterName)
		{
			// Same zero-allowed rule as the frame corner radius, with the table's own bounds.
			int min = table.CornerRadiusDotMin;
			int max = table.CornerRadiusDotMax;

			// ゼロ指定の場合は、入力チェックを行わない
			if (inputValue != 0)
			{
				if (inputValue < min || inputValue > max)
				{
					string name = parameterName.TrimStart(' ');
					decimal minValue = table.ConvertMeasureTypeFromDot(min, measureType);
					decimal maxValue = table.ConvertMeasureTypeFromDot(max, measureType);
					string errorMesg = string.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputScopeErrorOrZero,
						name, minValue, maxValue);
					throw new ArgumentException(errorMesg);
				}
			}
		}
		/// <summary>
		/// 表 線太さを入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="table">表</param>
		/// <param name="measureType">単位区分</param>
		/// <param name="propertyDescriptor">プロパティ記述子</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputTableFrameLineWidth(int inputValue, LayoutItemTable table, MeasureTypes measureType, PropertyDescriptor propertyDescriptor)
		{
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputTableFrameLineWidth(inputValue, table, measureType, parameterName);
		}
		/// <summary>
		/// 表 線太さを入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="table">表</param>
		/// <param name="measureType">単位区分</param>
		/// <param name="parameterName">パラメータ名</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputTableFrameLineWidth(int inputValue, LayoutItemTable table, MeasureTypes measureType, string parameterName)
		{
			// Uses the table line width bounds, which are separate from FrameLineWidthDot, the
			// value subtracted in the width and height checks.
			int min = table.TableLineWidthDotMin;
			int max = table.TableLineWidthDotMax;

			if (inputValue < min || inputValue > max)
			{
				string errorMesg;	// エラーメッセージ
				string name = parameterName.TrimStart(' ');
				decimal minValue = table.ConvertMeasureTypeFromDot(min, measureType);
				decimal maxValue = table.ConvertMeasureTypeFromDot(max, measureType);

				if (minValue == maxValue)
				{
					errorMesg = string.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputOtherThanSpecifiedValueError,
						name, minValue);
				}
				else
				{
					errorMesg = string.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputRangeError,
						name, minValue, maxValue);
				}
				throw new ArgumentException(errorMesg);
			}
		}
		/// <summary>
		/// 表 登録Noを入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="allowEmpty">空を許可するか</param>
		/// <param name="headTableNo">先頭テーブルNo</param>
		/// <param name="tableFieldNoLength">テーブル用データフィールドの長さ</param>
		/// <param name="inputDeviceInfo">入力デバイス機種情報</param>
		/// <param name="propertyDescriptor">プロパティ記述子</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputTableRegistrationNo(string inputValue, bool allowEmpty, int headTableNo,
			int tableFieldNoLength, InputDeviceInfo inputDeviceInfo, PropertyDescriptor propertyDescriptor)
		{
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputTableRegistrationNo(inputValue, allowEmpty, headTableNo, tableFieldNoLength,
				inputDeviceInfo, parameterName);
		}
		/// <summary>
		/// 表 登録Noを入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="allowEmpty">空を許可するか</param>
		/// <param name="headTableNo">先頭テーブルNo</param>
		/// <param name="tableFieldNoLength">テーブル用データフィールドの長さ</param>
		/// <param name="inputDeviceInfo">入力デバイス機種情報</param>
		/// <param name="parameterName">パラメータ名</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputTableRegistrationNo(string inputValue, bool allowEmpty, int headTableNo,
			int tableFieldNoLength, InputDeviceInfo inputDeviceInfo, string parameterName)
		{
			// A null or empty value passes only when allowEmpty is true. Otherwise it fails with
			// the empty-data message before any range is worked out.
			if (allowEmpty && string.IsNullOrEmpty(inputValue))
			{
				return;
			}
			if (string.IsNullOrEmpty(inputValue))
			{
				string name = parameterName.TrimStart(' ');
				string errorMesg = string.Format(CultureInfo.InvariantCulture,
					Language.ErrorMessage.InputDataEmptyError, name);
				throw new ArgumentException(errorMesg);
			}
			// inputDeviceInfo is used without a null check, so this path needs device info. The
			// lower bound depends on headTableNo.
			InputDeviceTableInfo tableInfo = inputDeviceInfo.TableInfo;
			int min = tableInfo.GetRecordNoMin(headTableNo);
			// max becomes 10^tableFieldNoLength - 1, the largest number that fits the field. For
			// example, a length of 3 gives 1000 - 1 = 999, and a length of 0 gives 0.
			int max = 1;

			for (int i = 0; i < tableFieldNoLength; i++)
			{
				max *= 10;
			}
			max--;
			// The length is checked on the raw text before parsing. With a length of 3, "0012"
			// fails even though 12 fits, and it reports the range message.
			if (inputValue.Length > tableFieldNoLength)
			{
				string name = parameterName.TrimStart(' ');
				string errorMesg = string.Format(CultureInfo.InvariantCulture,
					Language.ErrorMessage.InputRangeError,
					name, min, max);
				throw new ArgumentException(errorMesg);
			}
			int value;
			try
			{
				// int.Parse uses the default integer style, so surrounding whitespace and a
				// leading sign are accepted. Letters or other characters fail.
				value = int.Parse(inputValue, CultureInfo.InvariantCulture);
			}
			catch (Exception exp)
			{
				string name = parameterName.TrimStart(' ');
				string errorMesg = string.Format(CultureInfo.InvariantCulture,
					Language.ErrorMessage.InputRangeError,
					name, min, max);

				// A parse failure is reported with the same range message, and the original
				// exception is kept as the inner exception.
				throw new ArgumentException(errorMesg, exp);
			}
			// Final inclusive test on the parsed number. For example, with min 1 and max 999, the
			// text "000" parses to 0 and fails.
			if (value < min || value > max)
			{
				string name = parameterName.TrimStart(' ');
				string errorMesg = string.Format(CultureInfo.InvariantCulture,
					Language.ErrorMessage.InputRangeError,
					name, min, max);
				throw new ArgumentException(errorMesg);
			}
		}
		/// <summary>
		/// 表 画像名を入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="tableNo">テーブルNo</param>
		/// <param name="printerInfo">プリンタ情報クラス</param>
		/// <param name="inputDeviceInfo">入力デバイス機種情報</param>
		/// <param name="propertyDescriptor">プロパティ記述子</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputTableGraphicName(string inputValue, int tableNo, PrinterInfo printerInfo,
			InputDeviceInfo inputDeviceInfo, PropertyDescriptor propertyDescriptor)
		{
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputTableGraphicName(inputValue, tableNo, printerInfo, inputDeviceInfo, parameterName);
		}
		/// <summary>
		/// 表 画像名を入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="tableNo">テーブルNo</param>
		/// <param name="printerInfo">プリンタ情報クラス</param>
		/// <param name="inputDeviceInfo">入力デバイス機種情報</param>
		/// <param name="parameterName">パラメータ名</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputTableGraphicName(string inputValue, int tableNo, PrinterInfo printerInfo,
			InputDeviceInfo inputDeviceInfo, string parameterName)
		{
			// The file-name character check runs first, so an invalid character is reported before
			// any length problem.
			CheckInvalidFileNameCharacter(inputValue, parameterName);

			// With no device info, or no graphic table for tableNo, the limit is int.MaxValue and
			// the length check is in effect off.
			InputDeviceGraphicTableInfo graphicInfo = inputDeviceInfo == null
				? null : inputDeviceInfo.TableInfo.GetGraphicTable(tableNo);
			int max = graphicInfo == null
				? int.MaxValue : graphicInfo.GraphicNameLengthMax;
			// printerInfo itself must be non-null. Only a missing Encoding falls back to
			// Encoding.Default, and the limit is counted in bytes of that encoding.
			Encoding encoding = printerInfo.Encoding ?? Encoding.Default;
			int byteCount = encoding.GetByteCount(inputValue);

			if (byteCount > max)
			{
				string name = parameterName.TrimStart(' ');
				string errorMesg = string.Format(CultureInfo.InvariantCulture,
					Language.ErrorMessage.InputValueExceedMaximumDigitsError,
					name, max);
				throw new ArgumentException(errorMesg);
			}
		}
		/// <summary>
		/// 表 画像を入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="tableNo">テーブルNo</param>
		/// <param name="inputDeviceInfo">入力デバイス機種情報</param>
		/// <param name="minimumSizeCheck">最小サイズチェック</param>
		/// <param name="propertyDescriptor">プロパティ記述子</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputTableGraphic(Bitmap inputValue, int tableNo, InputDeviceInfo inputDeviceInfo,
			bool minimumSizeCheck, PropertyDescriptor propertyDescriptor)
		{
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputTableGraphic(inputValue, tableNo, inputDeviceInfo, minimumSizeCheck, parameterName);
		}
		/// <summary>
		/// 表 画像を入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="tableNo">テーブルNo</param>
		/// <param name="inputDeviceInfo">入力デバイス機種情報</param>
		/// <param name="minimumSizeCheck">最小サイズチェック</param>
		/// <param name="parameterName">パラメータ名</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputTableGraphic(Bitmap inputValue, int tableNo, InputDeviceInfo inputDeviceInfo,
			bool minimumSizeCheck, string parameterName)
		{
			// Only an image whose width and height are both at most 1 is rejected, such as 1x1. A
			// 1x5 image passes.
			if (minimumSizeCheck)
			{
				Size size = inputValue.Size;

				if (size.Height <= 1 && size.Width <= 1)
				{
					string name = parameterName.TrimStart(' ');
					string errorMesg = string.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputGraphicMinimumSizeError, name);
					throw new ArgumentException(errorMesg);
				}
			}
			InputDeviceGraphicTableInfo graphicInfo = inputDeviceInfo == null
				? null : inputDeviceInfo.TableInfo.GetGraphicTable(tableNo);
			// With no matching graphic table, the limit becomes 0, which the next test treats as
			// no limit.
			int max = graphicInfo == null
				? 0 : graphicInfo.GraphicFileSizeMax;

			// ファイルサイズ上限がゼロの場合は、制限しない
			if (max > 0)
			{
				// The size comes from BitmapUtility.GetFileSize and is compared with the table's
				// maximum. Both numbers appear in the message so the user sees how far over the
				// image is.
				long size = BitmapUtility.GetFileSize(inputValue);

				if (max < size)
				{
					string name = parameterName.TrimStart(' ');
					string errorMesg = string.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputGraphicMaximumFileSizeError, name, max, size);
					throw new ArgumentException(errorMesg);
				}
			}
		}
		#endregion

		#region 表示行
		/// <summary>
		/// 表示行テキストを入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="field">データフィールド</param>
		/// <param name="propertyDescriptor">プロパティ記述子</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputDisplayLineText(string inputValue, LayoutItemField field, PropertyDescriptor propertyDescriptor)
		{
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputDisplayLineText(inputValue, field, parameterName);
		}
		/// <summary>
		/// 表示行テキストを入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="field">データフィールド</param>
		/// <param name="parameterName">パラメータ名</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputDisplayLineText(string inputValue, LayoutItemField field, string parameterName)
		{
			// Without input device info, any text passes. Otherwise its byte count in the field's
			// Encoding is compared with the device's FormatNameLengthMax.
			InputDeviceInfo inputDevice = field.InputDeviceInfo;

			if (inputDevice != null)
			{
				InputDeviceFormatInfo formatInfo = inputDevice.FormatInfo;
				int max = formatInfo.FormatNameLengthMax;
				// The limit is in bytes of the field's encoding, so double-byte characters use up
				// the limit twice as fast as single-byte ones.
				int byteCount = field.Encoding.GetByteCount(inputValue);

				if (byteCount > max)
				{
					string name = parameterName.TrimStart(' ');
					string errorMesg = string.Format(CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputValueExceedMaximumDigitsError,
						name, max);
					throw new ArgumentException(errorMesg);
				}
			}
		}
		/// <summary>
		/// 表示行表示開始位置を入力チェック
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="displayLine">表示行</param>
		/// <param name="propertyDescriptor">プロパティ記述子</param>
		/// <exception cref="System.ArgumentException">入力値が範囲外</exception>
		public static void CheckInputDisplayLineStartPos(int inputValue, LayoutInputDisplayLine displayLine,
			PropertyDescriptor propertyDescriptor)
		{
			// Resolves the display name from the descriptor and passes it to the string overload
			// of the start-position check.
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputDisplayLineStartPos(inputValue, displayLine, parameterName);
		}
		#endregion
	}
}
