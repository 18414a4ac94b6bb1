/*
 * Evaluates the calculated-field functions on arguments that arrive as already-evaluated strings
 * and returns the result as text formatted by LayoutItemField.ToString. Run checks the argument
 * count and reads numbers through GetNumber. It separates errors caused by input-waiting
 * arguments, which become CalculateExceptionForInputField, from other errors, which propagate as
 * they are. The private Round does the arithmetic for the three rounding functions.
 */
using System;
using System.Collections.Generic;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Language;

namespace DalleTro
{
	/// <summary>
	/// 計算フィールドの関数(ROUNDUP, ROUNDDOWN, ROUND, LEN, MOD)を実行します。
	/// 引数は計算式で評価済みの文字列です。数値の引数は LayoutItemField.Parse と同じ規則で読みます。
	/// </summary>
	public static class CalculateFunction
	{
		/// <summary>
		/// 関数を実行します。
		/// </summary>
		/// <param name="function">関数</param>
		/// <param name="arguments">引数(評価済みの値)</param>
		/// <param name="isInputFieldItemForArguments">引数ごとに、入力待ちの項目の値かどうか</param>
		/// <param name="isInputFieldItem">結果が入力待ちの項目の値に依存する場合true</param>
		/// <returns>計算結果</returns>
		/// <remarks>
		/// ROUND/ROUNDUP/ROUNDDOWN(値, 桁数[, 単位]): 桁数は小数点以下の桁(負なら整数部の桁)、単位はその桁での丸めの単位(省略時1、
		/// 例 ROUND(1234, -1, 5) → 1250)。ROUND は四捨五入(0から遠い方)、ROUNDUP は0から遠い方へ、ROUNDDOWN は0の方へ丸めます。
		/// LEN(文字列): 文字数。MOD(値, 除数): 0の方へ切り捨てた商の剰余(符号は値と同じ。演算子 \ と対になる)。
		/// 入力待ちの引数が原因で計算できないときは CalculateExceptionForInputField、その他の誤りはそのまま例外になります。
		/// </remarks>
		public static string Run(CalculateFunctions function, List<string> arguments, List<bool> isInputFieldItemForArguments, out bool isInputFieldItem)
		{
			if (arguments == null)
			{
				arguments = new List<string>();
			}
			isInputFieldItem = false;
			// The result depends on input when any argument does.
			for (int i = 0; i < arguments.Count; i++)
			{
				isInputFieldItem |= IsInputField(isInputFieldItemForArguments, i);
			}

			// LEN takes exactly 1 argument, MOD exactly 2, and the rounding functions 2 or 3. This
			// check sits outside the try, so a count error is never turned into an input-field
			// exception.
			int countMin = (function == CalculateFunctions.LEN) ? 1 : 2;
			int countMax = (function == CalculateFunctions.LEN) ? 1 : (function == CalculateFunctions.MOD) ? 2 : 3;
			if (arguments.Count < countMin || arguments.Count > countMax)
			{
				throw new ArgumentException(string.Format(System.Globalization.CultureInfo.InvariantCulture,
					ErrorMessage.CalculateError_ArgumentMisMatch, function.ToString()));
			}

			try
			{
				switch (function)
				{
					case CalculateFunctions.LEN:
						return LayoutItemField.ToString((decimal)(arguments[0] ?? string.Empty).Length);
					case CalculateFunctions.MOD:
						{
							decimal value = GetNumber(arguments, isInputFieldItemForArguments, 0);
							decimal divisor = GetNumber(arguments, isInputFieldItemForArguments, 1);
							if (divisor == 0)
							{
								DivideByZeroException divideByZero = new DivideByZeroException();
								// Only a zero divisor that came from an input field is reported as
								// an input-field error; a zero from the layout itself is a plain
								// DivideByZeroException.
								if (IsInputField(isInputFieldItemForArguments, 1))
								{
									throw new CalculateExceptionForInputField(divideByZero.Message);
								}
								throw divideByZero;
							}
							// decimal % keeps the sign of the value: MOD(-7, 3) gives -1 and
							// MOD(7, -3) gives 1.
							return LayoutItemField.ToString(value % divisor);
						}
					case CalculateFunctions.ROUND:
					case CalculateFunctions.ROUNDUP:
					case CalculateFunctions.ROUNDDOWN:
						{
							decimal value = GetNumber(arguments, isInputFieldItemForArguments, 0);
							decimal digitsValue = GetNumber(arguments, isInputFieldItemForArguments, 1);
							decimal unit = (arguments.Count > 2) ? GetNumber(arguments, isInputFieldItemForArguments, 2) : 1m;
							// Digits are clamped to -28..28 and any fraction is dropped, so 2.9
							// digits means 2 and 100 means 28.
							int digits = (int)decimal.Truncate(Math.Max(Math.Min(digitsValue, 28m), -28m));
							if (unit <= 0)
							{
								Exception invalid = new ArgumentOutOfRangeException("unit", unit, ErrorMessage.CalculateError_FunctionRun);
								if (IsInputField(isInputFieldItemForArguments, 2))
								{
									throw new CalculateExceptionForInputField(invalid.Message);
								}
								throw invalid;
							}
							return LayoutItemField.ToString(Round(function, value, digits, unit));
						}
					default:
						throw new NotSupportedException(ErrorMessage.CalculateError_UnknownFunction);
				}
			}
			catch (OverflowException ex)
			{
				// Overflow, such as a step too large for decimal, counts as an input-field error
				// whenever any argument came from input.
				if (isInputFieldItem)
				{
					throw new CalculateExceptionForInputField(ex.Message);
				}
				throw;
			}
		}

		/// <summary>
		/// 値を、桁数の位置での単位の倍数に丸めます。
		/// </summary>
		private static decimal Round(CalculateFunctions function, decimal value, int digits, decimal unit)
		{
			// 丸めの刻み = 単位 × 10^-桁数
			decimal step = unit;
			// Builds the step by repeated division or multiplication by 10. ROUND(1234, -1, 5)
			// gives step 5*10 = 50, quotient 24.68, rounded 25 and result 1250; with digits 2 and
			// unit 1 the step is 0.01.
			for (int i = 0; i < Math.Abs(digits); i++)
			{
				step = (digits > 0) ? step / 10m : step * 10m;
			}
			decimal quotient = value / step;
			decimal rounded;
			switch (function)
			{
				case CalculateFunctions.ROUNDUP:
					// Rounding away from zero takes the ceiling of a positive quotient and the
					// floor of a negative one, so -2.3 becomes -3.
					rounded = (quotient >= 0) ? decimal.Ceiling(quotient) : decimal.Floor(quotient);
					break;
				case CalculateFunctions.ROUNDDOWN:
					rounded = decimal.Truncate(quotient);
					break;
				default:
					// Midpoints round away from zero, so 2.5 becomes 3 and -2.5 becomes -3.
					rounded = decimal.Round(quotient, 0, MidpointRounding.AwayFromZero);
					break;
			}
			return rounded * step;
		}

		/// <summary>
		/// 数値の引数を読みます。空の値は0です。読めない入力待ちの値は CalculateExceptionForInputField になります。
		/// </summary>
		private static decimal GetNumber(List<string> arguments, List<bool> isInputFieldItemForArguments, int index)
		{
			string text = arguments[index];
			// Null, empty or blank text reads as 0 without calling the parser.
			if (string.IsNullOrEmpty(text) || text.Trim().Length == 0)
			{
				return 0m;
			}
			Exception exception;
			// Parsing is done in design mode. The parser reports failure through the out exception
			// rather than by throwing, and this method rethrows that exception.
			decimal value = LayoutItemField.Parse(text, LayoutItem.EditMode.Design, IsInputField(isInputFieldItemForArguments, index), out exception);
			if (exception != null)
			{
				throw exception;
			}
			return value;
		}

		private static bool IsInputField(List<bool> isInputFieldItemForArguments, int index)
		{
			// A missing list, or an index past its end, means the argument is not from an input
			// field.
			return isInputFieldItemForArguments != null && index < isInputFieldItemForArguments.Count && isInputFieldItemForArguments[index];
		}
	}
}
