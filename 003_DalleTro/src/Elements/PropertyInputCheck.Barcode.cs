/*
 * Validates values typed into property fields of barcode, price, print-quantity and date-time
 * layout items, throwing an exception with a localized message when a value is out of range or
 * badly formed. Each check has two overloads: one takes a PropertyDescriptor, turns it into a
 * parameter name with GetParameterName and forwards to the other, which does the actual test.
 * Numeric checks take their bounds either from the layout item or from fixed constants, and choose
 * between a single-value, range or lower-bound message. Date-time format checks first fit the text
 * into a shared byte budget, then substitute the era name and pass the result to
 * CheckInputDateTimeFormatFontRange, which renders sample text for a printer font check.
 */
using System;
using System.Text;
using DalleTro.Files;
using System.ComponentModel;
using System.Globalization;
using DalleTro.Finder;
using DalleTro.PrinterInfos;

namespace DalleTro.Elements {
  /// <summary>
  /// 設定値チェッククラス
  /// </summary>
  public partial class PropertyInputCheck {

    /// <summary>
    /// バーコードのナロースペースの値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="barcode">バーコードオブジェクト（情報取得）</param>
    /// <param name="parameterName">パラメータ名</param>
    public static void CheckInputNarrowSpace(int inputValue, LayoutItemBarcode barcode,
      string parameterName) {
      //バーコードのナロースペースの入力可能最低値と最大値を取得する
      int min = barcode.NarrowSpaceMin;
      // Both bounds are read from the barcode object on each call, so the accepted range follows
      // whatever the barcode reports at that moment rather than a constant kept here.
      int max = barcode.NarrowSpaceMax;
      // The test is inclusive at both ends: with min 2 and max 5, the values 2 through 5 pass and
      // 1 or 6 throws.
      if (inputValue < min || inputValue > max) {
        string message;
        // TrimStart(' ') strips only leading space characters, so a name padded for display is
        // shown without its indent while trailing spaces and other whitespace are kept.
        string fieldName = parameterName.TrimStart(' ');
        //エラー文字列の作成（最低値と最大値が等しければ，不等号なしの条件式文を表示する）
        if (min == max) {
          // When the range has collapsed to one value only that value is passed, as format
          // argument {1}, so the message names one allowed number instead of a range.
          message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputOtherThanSpecifiedValueError, fieldName, min);
        }
        else {
          // The range template receives the field name as {0}, the lower bound as {1} and the
          // upper bound as {2}; invariant culture keeps number formatting independent of the
          // user's locale.
          message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputRangeError, fieldName, min, max);
        }
        //ArgumentExceptionをスローする
        throw new ArgumentException(message);
      }
    }

    /// <summary>
    /// バーコードのワイドバーの値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="barcode">バーコードオブジェクト（情報取得）</param>
    /// <param name="propertyDescriptor">プロパティデスクリプタ（情報取得）</param>
    public static void CheckInputWideBar(int inputValue, LayoutItemBarcode barcode,
      PropertyDescriptor propertyDescriptor) {
      //プロパティデスクリプタのパラメータ名を取得する（"[プロパティデスクリプタの表示名]"）
      string parameterName = GetParameterName(propertyDescriptor);
      //パラメータ名で，ワイドバーの値をチェックする
      CheckInputWideBar(inputValue, barcode, parameterName);
    }

    /// <summary>
    /// バーコードのワイドバーの値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="barcode">バーコードオブジェクト（情報取得）</param>
    /// <param name="parameterName">パラメータ名</param>
    public static void CheckInputWideBar(int inputValue, LayoutItemBarcode barcode,
      string parameterName) {
      //バーコードのワイドバーの入力可能最低値と最大値を取得する
      int min = barcode.WideBarMin;
      // Same pattern as the narrow-space check, but the bounds come from the barcode's wide-bar
      // minimum and maximum.
      int max = barcode.WideBarMax;
      // Example: with WideBarMin 3 and WideBarMax 3, an input of 3 passes and an input of 4 fails,
      // choosing the single-value message below.
      if (inputValue < min || inputValue > max) {
        string message;
        // Only leading spaces are removed from the name passed in; a name that is all spaces
        // becomes empty.
        string fieldName = parameterName.TrimStart(' ');
        //エラー文字列の作成（最低値と最大値が等しければ，不等号なしの条件式文を表示する）
        if (min == max) {
          // Min and max are equal here, so the message states the one acceptable value.
          message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputOtherThanSpecifiedValueError, fieldName, min);
        }
        else {
          // Min and max differ here, so both are passed as {1} and {2} of the range template.
          message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputRangeError, fieldName, min, max);
        }
        //ArgumentExceptionをスローする
        throw new ArgumentException(message);
      }
    }

    /// <summary>
    /// バーコードのワイドスペースの値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="barcode">バーコードオブジェクト（情報取得）</param>
    /// <param name="propertyDescriptor">プロパティデスクリプタ（情報取得）</param>
    public static void CheckInputWideSpace(int inputValue, LayoutItemBarcode barcode,
      PropertyDescriptor propertyDescriptor) {
      //プロパティデスクリプタのパラメータ名を取得する（"[プロパティデスクリプタの表示名]"）
      string parameterName = GetParameterName(propertyDescriptor);
      //パラメータ名で，ワイドスペースの値をチェックする
      CheckInputWideSpace(inputValue, barcode, parameterName);
    }

    /// <summary>
    /// バーコードのワイドスペースの値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="barcode">バーコードオブジェクト（情報取得）</param>
    /// <param name="parameterName">パラメータ名</param>
    public static void CheckInputWideSpace(int inputValue, LayoutItemBarcode barcode,
      string parameterName) {
      //バーコードのワイドスペースの入力可能最低値と最大値を取得する
      int min = barcode.WideSpaceMin;
      // Bounds come from the barcode's wide-space minimum and maximum and are read fresh on each
      // call.
      int max = barcode.WideSpaceMax;
      // Inclusive test; with min 2 and max 6, the value 7 throws and 6 passes.
      if (inputValue < min || inputValue > max) {
        string message;
        string fieldName = parameterName.TrimStart(' ');
        //エラー文字列の作成（最低値と最大値が等しければ，不等号なしの条件式文を表示する）
        if (min == max) {
          // Single-value wording is used when min and max are equal.
          message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputOtherThanSpecifiedValueError, fieldName, min);
        }
        else {
          // Range wording with both bounds is used otherwise.
          message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputRangeError, fieldName, min, max);
        }
        //ArgumentExceptionをスローする
        throw new ArgumentException(message);
      }
    }

    /// <summary>
    /// バーコードのMAXI Service Classの値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="barcode">バーコードオブジェクト（情報取得）</param>
    /// <param name="propertyDescriptor">プロパティデスクリプタ（情報取得）</param>
    public static void CheckInputMAXIServiceClass(int inputValue, LayoutItemBarcode barcode,
      PropertyDescriptor propertyDescriptor) {
      //プロパティデスクリプタのパラメータ名を取得する（"[プロパティデスクリプタの表示名]"）
      string parameterName = GetParameterName(propertyDescriptor);
      //パラメータ名で，MAXI Service Classの値をチェックする
      CheckInputMAXIServiceClass(inputValue, barcode, parameterName);
    }

    /// <summary>
    /// バーコードのMAXI Service Classの値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="barcode">バーコードオブジェクト（情報取得）</param>
    /// <param name="parameterName">パラメータ名</param>
    public static void CheckInputMAXIServiceClass(int inputValue, LayoutItemBarcode barcode,
      string parameterName) {
      //バーコードのMAXI Service Classの入力可能最低値と最大値を取得する
      int min = 1;
      // Unlike the narrow, wide-bar and wide-space checks, the bounds are fixed at 1 and 999 and
      // the barcode argument is not read in this overload.
      int max = 999;
      // Example: 0 and 1000 are rejected, 1 and 999 are accepted.
      if (inputValue < min || inputValue > max) {
        string message;
        // The trimmed field name becomes format argument {0} of the chosen message.
        string fieldName = parameterName.TrimStart(' ');
        //エラー文字列の作成（最低値と最大値が等しければ，不等号なしの条件式文を表示する）
        if (min == max) {
          message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputOtherThanSpecifiedValueError, fieldName, min);
        }
        else {
          message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputRangeError, fieldName, min, max);
        }
        //ArgumentExceptionをスローする
        throw new ArgumentException(message);
      }
    }

    /// <summary>
    /// バーコードのMAXI Country Codeの値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="barcode">バーコードオブジェクト（情報取得）</param>
    /// <param name="propertyDescriptor">プロパティデスクリプタ（情報取得）</param>
    public static void CheckInputMAXICountryCode(int inputValue, LayoutItemBarcode barcode,
      PropertyDescriptor propertyDescriptor) {
      //プロパティデスクリプタのパラメータ名を取得する（"[プロパティデスクリプタの表示名]"）
      string parameterName = GetParameterName(propertyDescriptor);
      //パラメータ名で，MAXI Country Codeの値をチェックする
      CheckInputMAXICountryCode(inputValue, barcode, parameterName);
    }

    /// <summary>
    /// バーコードのMAXI Country Codeの値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="barcode">バーコードオブジェクト（情報取得）</param>
    /// <param name="parameterName">パラメータ名</param>
    public static void CheckInputMAXICountryCode(int inputValue, LayoutItemBarcode barcode,
      string parameterName) {
      //バーコードのMAXI Country Codeの入力可能最低値と最大値を取得する
      int min = 1;
      // Country code uses the same fixed 1 to 999 range as the service class, again without
      // reading the barcode argument.
      int max = 999;
      // Example: a country code of 1000 fails the upper bound and throws ArgumentException with
      // the range message.
      if (inputValue < min || inputValue > max) {
        string message;
        // Leading spaces are removed from the name before it is placed in the message.
        string fieldName = parameterName.TrimStart(' ');
        //エラー文字列の作成（最低値と最大値が等しければ，不等号なしの条件式文を表示する）
        if (min == max) {
          message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputOtherThanSpecifiedValueError, fieldName, min);
        }
        else {
          message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputRangeError, fieldName, min, max);
        }
        //ArgumentExceptionをスローする
        throw new ArgumentException(message);
      }
    }

    /// <summary>
    /// バーコードのPDF417 Data CodeWordの値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="barcode">バーコードオブジェクト（情報取得）</param>
    /// <param name="propertyDescriptor">プロパティデスクリプタ（情報取得）</param>
    public static void CheckInputPDF417DataCodeWord(int inputValue, LayoutItemBarcode barcode,
      PropertyDescriptor propertyDescriptor) {
      //プロパティデスクリプタのパラメータ名を取得する（"[プロパティデスクリプタの表示名]"）
      string parameterName = GetParameterName(propertyDescriptor);
      //パラメータ名で，PDF417 Data CodeWordの値をチェックする
      CheckInputPDF417DataCodeWord(inputValue, barcode, parameterName);
    }

    /// <summary>
    /// バーコードのPDF417 Data CodeWordの値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="barcode">バーコードオブジェクト（情報取得）</param>
    /// <param name="parameterName">パラメータ名</param>
    public static void CheckInputPDF417DataCodeWord(int inputValue, LayoutItemBarcode barcode,
      string parameterName) {
      //バーコードのPDF417 Data CodeWordの入力可能最低値と最大値を取得する
      int min = 1;
      // Fixed bounds 1 to 30; the barcode argument is not read here.
      int max = 30;
      //0は自動設定
      if (inputValue != 0) {
        // Zero skips the range test entirely, so accepted values are 0 and 1 through 30; for
        // example -1 and 31 throw while 0 passes.
        if (inputValue < min || inputValue > max) {
          string fieldName = parameterName.TrimStart(' ');
          // Two templates are joined into one format string and given four arguments, so the
          // message can refer to the field name, both bounds and the value 0 as argument {3}.
          string message = string.Format(CultureInfo.InvariantCulture,
            Language.ErrorMessage.InputRangeError + Language.ErrorMessage.InputScopeErrorAuto, fieldName, min, max, 0);
          //ArgumentExceptionをスローする
          throw new ArgumentException(message);
        }
      }
    }

    /// <summary>
    /// バーコードのPDF417MinModulePitchの値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="barcode">バーコードオブジェクト（情報取得）</param>
    /// <param name="propertyDescriptor">プロパティデスクリプタ（情報取得）</param>
    public static void CheckInputPDF417MinModulePitch(int inputValue, LayoutItemBarcode barcode,
      PropertyDescriptor propertyDescriptor) {
      //プロパティデスクリプタのパラメータ名を取得する（"[プロパティデスクリプタの表示名]"）
      string parameterName = GetParameterName(propertyDescriptor);
      //パラメータ名で，PDF417MinModulePitchの値をチェックする
      CheckInputPDF417MinModulePitch(inputValue, barcode, parameterName);
    }

    /// <summary>
    /// バーコードのPDF417MinModulePitchの値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="barcode">バーコードオブジェクト（情報取得）</param>
    /// <param name="parameterName">パラメータ名</param>
    public static void CheckInputPDF417MinModulePitch(int inputValue, LayoutItemBarcode barcode,
      string parameterName) {
      //バーコードのPDF417MinModulePitchの入力可能最低値と最大値を取得する
      int min = barcode.PDF417_MinModulePitchMin;
      // Both bounds come from the barcode; which branch runs below depends on whether min is at
      // most max.
      int max = barcode.PDF417_MinModulePitchMax;
      //最低値が最大値以下
      if (min <= max) {
        //最低値以上，最大値以下
        if (inputValue < min || inputValue > max) {
          // Reached only when min is at most max and the input lies outside that inclusive range.
          string message;
          string fieldName = parameterName.TrimStart(' ');
          //エラー文字列の作成（最低値と最大値が等しければ，不等号なしの条件式文を表示する）
          if (min == max) {
            // Equal bounds give the single-value message.
            message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputOtherThanSpecifiedValueError, fieldName, min);
          }
          else {
            // Distinct bounds give the range message with min and max as {1} and {2}.
            message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputRangeError, fieldName, min, max);
          }
          //ArgumentExceptionをスローする
          throw new ArgumentException(message);
        }
      }
      //最低値が最大値を超える：最低値以上であること
      else {
        //最低値未満
        if (inputValue < min) {
          // Reached only when the barcode reports min greater than max; then only the lower bound
          // is enforced, e.g. with min 4 and max 2 any value of 4 or more passes and 3 throws.
          string fieldName = parameterName.TrimStart(' ');
          // The lower-bound template gets just the field name and min.
          string message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputUnderX, fieldName, min);
          //ArgumentExceptionをスローする
          throw new ArgumentException(message);
        }
      }
    }

    /// <summary>
    /// バーコードのPDF417MinModuleWidthの値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="barcode">バーコードオブジェクト（情報取得）</param>
    /// <param name="propertyDescriptor">プロパティデスクリプタ（情報取得）</param>
    public static void CheckInputPDF417MinModuleWidth(int inputValue, LayoutItemBarcode barcode,
      PropertyDescriptor propertyDescriptor) {
      //プロパティデスクリプタのパラメータ名を取得する（"[プロパティデスクリプタの表示名]"）
      string parameterName = GetParameterName(propertyDescriptor);
      //パラメータ名で，PDF417MinModuleWidthの値をチェックする
      CheckInputPDF417MinModuleWidth(inputValue, barcode, parameterName);
    }

    /// <summary>
    /// バーコードのPDF417MinModuleWidthの値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="barcode">バーコードオブジェクト（情報取得）</param>
    /// <param name="parameterName">パラメータ名</param>
    public static void CheckInputPDF417MinModuleWidth(int inputValue, LayoutItemBarcode barcode,
      string parameterName) {
      //バーコードのPDF417MinModuleWidthの入力可能最低値と最大値を取得する
      int min = barcode.PDF417_MinModuleWidthMin;
      // Bounds come from the barcode's minimum module width limits, with the same min-above-max
      // fallback as the module pitch check.
      int max = barcode.PDF417_MinModuleWidthMax;
      //最低値が最大値以下
      if (min <= max) {
        //最低値以上，最大値以下
        if (inputValue < min || inputValue > max) {
          // Entered when the bounds are ordered and the input is below min or above max.
          string message;
          string fieldName = parameterName.TrimStart(' ');
          //エラー文字列の作成（最低値と最大値が等しければ，不等号なしの条件式文を表示する）
          if (min == max) {
            // Single-value message when min equals max.
            message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputOtherThanSpecifiedValueError, fieldName, min);
          }
          else {
            // Range message when min is below max.
            message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputRangeError, fieldName, min, max);
          }
          //ArgumentExceptionをスローする
          throw new ArgumentException(message);
        }
      }
      //最低値が最大値を超える：最低値以上であること
      else {
        //最低値未満
        if (inputValue < min) {
          // With min greater than max there is no upper limit; only values below min are rejected
          // here.
          string fieldName = parameterName.TrimStart(' ');
          // The message states only the minimum that the value must reach.
          string message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputUnderX, fieldName, min);
          //ArgumentExceptionをスローする
          throw new ArgumentException(message);
        }
      }
    }

    /// <summary>
    /// バーコードのPDF417SecurityLevelの値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="barcode">バーコードオブジェクト（情報取得）</param>
    /// <param name="propertyDescriptor">プロパティデスクリプタ（情報取得）</param>
    public static void CheckInputPDF417SecurityLevel(int inputValue, LayoutItemBarcode barcode,
      PropertyDescriptor propertyDescriptor) {
      //プロパティデスクリプタのパラメータ名を取得する（"[プロパティデスクリプタの表示名]"）
      string parameterName = GetParameterName(propertyDescriptor);
      //パラメータ名で，PDF417SecurityLevelの値をチェックする
      CheckInputPDF417SecurityLevel(inputValue, barcode, parameterName);
    }

    /// <summary>
    /// バーコードのPDF417SecurityLevelの値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="barcode">バーコードオブジェクト（情報取得）</param>
    /// <param name="parameterName">パラメータ名</param>
    public static void CheckInputPDF417SecurityLevel(int inputValue, LayoutItemBarcode barcode,
      string parameterName) {
      //バーコードのPDF417SecurityLevelの入力可能最低値と最大値を取得する
      int min = 0;
      // Fixed range 0 to 8; zero is an ordinary valid level here, unlike the codeword and
      // line-count checks where zero is a separate special case.
      int max = 8;
      // Example: 8 passes, 9 and -1 throw.
      if (inputValue < min || inputValue > max) {
        string message;
        // The trimmed field name is argument {0} of either message.
        string fieldName = parameterName.TrimStart(' ');
        //エラー文字列の作成（最低値と最大値が等しければ，不等号なしの条件式文を表示する）
        if (min == max) {
          message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputOtherThanSpecifiedValueError, fieldName, min);
        }
        else {
          message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputRangeError, fieldName, min, max);
        }
        //ArgumentExceptionをスローする
        throw new ArgumentException(message);
      }
    }

    /// <summary>
    /// バーコードのPDF417 Symbol Line Countの値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="barcode">バーコードオブジェクト（情報取得）</param>
    /// <param name="propertyDescriptor">プロパティデスクリプタ（情報取得）</param>
    public static void CheckInputPDF417SymbolLineCount(int inputValue, LayoutItemBarcode barcode,
      PropertyDescriptor propertyDescriptor) {
      //プロパティデスクリプタのパラメータ名を取得する（"[プロパティデスクリプタの表示名]"）
      string parameterName = GetParameterName(propertyDescriptor);
      //パラメータ名で，PDF417 Symbol Line Countの値をチェックする
      CheckInputPDF417SymbolLineCount(inputValue, barcode, parameterName);
    }

    /// <summary>
    /// バーコードのPDF417 Symbol Line Countの値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="barcode">バーコードオブジェクト（情報取得）</param>
    /// <param name="parameterName">パラメータ名</param>
    public static void CheckInputPDF417SymbolLineCount(int inputValue, LayoutItemBarcode barcode,
      string parameterName) {
      //バーコードのPDF417 Symbol Line Countの入力可能最低値と最大値を取得する
      int min = 3;
      // Fixed bounds 3 to 90; the barcode argument is not read.
      int max = 90;
      //0は自動設定
      if (inputValue != 0) {
        // Since 0 bypasses this test, the accepted set is 0 plus 3 through 90; 1, 2 and 91 throw.
        if (inputValue < min || inputValue > max) {
          string fieldName = parameterName.TrimStart(' ');
          // The joined template receives field name, min, max and 0, the same four arguments as
          // the data codeword check.
          string message = string.Format(CultureInfo.InvariantCulture,
            Language.ErrorMessage.InputRangeError + Language.ErrorMessage.InputScopeErrorAuto, fieldName, min, max, 0);
          //ArgumentExceptionをスローする
          throw new ArgumentException(message);
        }
      }
    }

    /// <summary>
    /// バーコードのQRコードのセルサイズの値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="barcode">バーコードオブジェクト（情報取得）</param>
    /// <param name="propertyDescriptor">プロパティデスクリプタ（情報取得）</param>
    public static void CheckInputQRCellSize(int inputValue, LayoutItemBarcode barcode,
      PropertyDescriptor propertyDescriptor) {
      //プロパティデスクリプタのパラメータ名を取得する（"[プロパティデスクリプタの表示名]"）
      string parameterName = GetParameterName(propertyDescriptor);
      //パラメータ名で，QRコードのセルサイズの値をチェックする
      CheckInputQRCellSize(inputValue, barcode, parameterName);
    }

    /// <summary>
    /// バーコードのQRコードのセルサイズの値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="barcode">バーコードオブジェクト（情報取得）</param>
    /// <param name="parameterName">パラメータ名</param>
    public static void CheckInputQRCellSize(int inputValue, LayoutItemBarcode barcode,
      string parameterName) {
      //バーコードのQRコードのセルサイズの入力可能最低値と最大値を取得する
      int min = barcode.QR_CellSizeMin;
      // Bounds come from the barcode; when the barcode reports min above max, only the lower bound
      // is applied below.
      int max = barcode.QR_CellSizeMax;
      //最低値が最大値以下
      if (min <= max) {
        //最低値以上，最大値以下
        if (inputValue < min || inputValue > max) {
          // Entered for an input outside the ordered inclusive range.
          string message;
          string fieldName = parameterName.TrimStart(' ');
          //エラー文字列の作成（最低値と最大値が等しければ，不等号なしの条件式文を表示する）
          if (min == max) {
            // Equal bounds yield the single-value message.
            message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputOtherThanSpecifiedValueError, fieldName, min);
          }
          else {
            // Distinct bounds yield the range message.
            message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputRangeError, fieldName, min, max);
          }
          //ArgumentExceptionをスローする
          throw new ArgumentException(message);
        }
      }
      //最低値が最大値を超える：最低値以上であること
      else {
        //最低値未満
        if (inputValue < min) {
          // Fallback branch for min above max: e.g. with min 5 and max 3, any value of 5 or more
          // passes and 4 throws.
          string fieldName = parameterName.TrimStart(' ');
          // Only the minimum is passed to the message.
          string message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputUnderX, fieldName, min);
          //ArgumentExceptionをスローする
          throw new ArgumentException(message);
        }
      }
    }

    /// <summary>
    /// バーコードのData MatrixのCellSizeVERTICALの値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="barcode">バーコードオブジェクト（情報取得）</param>
    /// <param name="propertyDescriptor">プロパティデスクリプタ（情報取得）</param>
    public static void CheckInputDataMatrixCellSizeV(int inputValue, LayoutItemBarcode barcode,
      PropertyDescriptor propertyDescriptor) {
      //プロパティデスクリプタのパラメータ名を取得する（"[プロパティデスクリプタの表示名]"）
      string parameterName = GetParameterName(propertyDescriptor);
      //パラメータ名で，Data MatrixのCellSizeVERTICALの値をチェックする
      CheckInputDataMatrixCellSizeV(inputValue, barcode, parameterName);
    }

    /// <summary>
    /// バーコードのData MatrixのCellSizeVERTICALの値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="barcode">バーコードオブジェクト（情報取得）</param>
    /// <param name="parameterName">パラメータ名</param>
    public static void CheckInputDataMatrixCellSizeV(int inputValue, LayoutItemBarcode barcode,
      string parameterName) {
      //バーコードのData MatrixのCellSizeVERTICALの入力可能最低値と最大値を取得する
      int min = barcode.DataMatrix_CellSizeVMin;
      // Bounds come from the barcode's Data Matrix vertical cell size limits, with the same
      // two-branch handling as the QR cell size check.
      int max = barcode.DataMatrix_CellSizeVMax;
      //最低値が最大値以下
      if (min <= max) {
        //最低値以上，最大値以下
        if (inputValue < min || inputValue > max) {
          // Entered for an input outside the ordered inclusive range.
          string message;
          string fieldName = parameterName.TrimStart(' ');
          //エラー文字列の作成（最低値と最大値が等しければ，不等号なしの条件式文を表示する）
          if (min == max) {
            // Single-value message for equal bounds.
            message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputOtherThanSpecifiedValueError, fieldName, min);
          }
          else {
            // Range message for distinct bounds.
            message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputRangeError, fieldName, min, max);
          }
          //ArgumentExceptionをスローする
          throw new ArgumentException(message);
        }
      }
      //最低値が最大値を超える：最低値以上であること
      else {
        //最低値未満
        if (inputValue < min) {
          // When min exceeds max only the lower bound is enforced, leaving the value without an
          // upper limit.
          string fieldName = parameterName.TrimStart(' ');
          // The lower-bound message receives the field name and min.
          string message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputUnderX, fieldName, min);
          //ArgumentExceptionをスローする
          throw new ArgumentException(message);
        }
      }
    }

    /// <summary>
    /// バーコードのMAXIコードの郵便番号の値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="barcode">バーコードオブジェクト（情報取得）</param>
    /// <param name="propertyDescriptor">プロパティデスクリプタ（情報取得）</param>
    public static void CheckInputMaxiPostCode(string inputValue, LayoutItemBarcode barcode,
      PropertyDescriptor propertyDescriptor) {
      //プロパティデスクリプタのパラメータ名を取得する（"[プロパティデスクリプタの表示名]"）
      string parameterName = GetParameterName(propertyDescriptor);
      //パラメータ名で，MAXIコードの郵便番号の値をチェックする
      CheckInputMaxiPostCode(inputValue, barcode, parameterName);
    }

    /// <summary>
    /// バーコードのMAXIコードの郵便番号の値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="barcode">バーコードオブジェクト（情報取得）</param>
    /// <param name="parameterName">パラメータ名</param>
    public static void CheckInputMaxiPostCode(string inputValue, LayoutItemBarcode barcode,
      string parameterName) {
      // The rule depends on the barcode's current MAXI mode, so the same text can pass in one mode
      // and fail in another; only the two delivery modes below are checked.
      switch (barcode.MAXI_Mode) {
        //モードごとにチェック
        case MAXI_ModeTypes.Delivery_Numeric:
          //inputValueを数値化する（数値のみの文字列以外がサポートされた時点で変更する）
          int value;
          try {
            // int.Parse with invariant culture uses the default integer style, which allows
            // surrounding whitespace and a leading sign, so " 42" and "-1" both parse and "-1" is
            // then rejected by the range test.
            value = int.Parse(inputValue, CultureInfo.InvariantCulture);
          }
          catch (Exception ex) {
            // Any parse failure lands here, including null input, non-digit characters and values
            // beyond the int range such as "9999999999".
            string fieldName = parameterName.TrimStart(' ');
            string message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputNotNumericError, fieldName);
            // The failure is rethrown as FormatException with the localized message and the
            // original exception kept as InnerException, so callers see one exception type for all
            // unparsable input.
            throw new FormatException(message, ex);
          }
          //チェック
          int min = 0;
          // Upper bound 999999999 is the largest nine-digit number; for example "1234567890"
          // parses as an int but throws the range error below.
          int max = 999999999;
          // Inclusive test on the parsed value; 0 and 999999999 pass.
          if (value < min || value > max) {
            string message;
            string fieldName = parameterName.TrimStart(' ');
            //エラー文字列の作成（最低値と最大値が等しければ，不等号なしの条件式文を表示する）
            if (min == max) {
              message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputOtherThanSpecifiedValueError, fieldName, min);
            }
            else {
              message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputRangeError, fieldName, min, max);
            }
            //ArgumentExceptionをスローする
            throw new ArgumentException(message);
          }
          // A valid numeric code leaves the switch without any further check.
          break;
        case MAXI_ModeTypes.Delivery_AlphaNumeric:
          // The alphanumeric code must be exactly six bytes in the barcode's encoding, not six
          // characters.
          int stringLength = 6;
          //inputValueのバイト数を取得する
          int byteLength = barcode.Encoding.GetByteCount(inputValue);
          //長さが正しくない場合
          if (byteLength != stringLength) {
            // Any byte length other than six, shorter or longer, gets the MAXI scope message.
            string fieldName = parameterName.TrimStart(' ');
            // The scope message takes only the field name.
            string message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputMaxiScopeError, fieldName);
            throw new ArgumentException(message);
          }
          //inputValueの全文字が大文字または数字であることを確認する
          for (int i = 0; i < stringLength; i++) {
            //大文字でも数値でもない場合
            if (!char.IsUpper(inputValue, i) && !char.IsNumber(inputValue, i)) {
              // Each of the first six characters must be an uppercase letter or a numeric
              // character by the .NET Unicode rules; for example "AB12CD" passes and "ab12cd"
              // throws at index 0.
              string fieldName = parameterName.TrimStart(' ');
              // Same message as the length failure, so the user is not told which rule was broken.
              string message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputMaxiScopeError, fieldName);
              throw new ArgumentException(message);
            }
          }
          // A code passing both the length and character checks is accepted.
          break;
        default:
          // Modes other than the two delivery modes accept the value without any check.
          break;
      }
    }

    /// <summary>
    /// 価格オブジェクトの小数点以下桁数をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="price">価格オブジェクト（情報取得）</param>
    /// <param name="propertyDescriptor">プロパティデスクリプタ（情報取得）</param>
    public static void CheckInputDecimalPoint(int inputValue, LayoutItemPrice price,
      PropertyDescriptor propertyDescriptor) {
      //プロパティデスクリプタのパラメータ名を取得する（"[プロパティデスクリプタの表示名]"）
      string parameterName = GetParameterName(propertyDescriptor);
      //パラメータ名で，価格オブジェクトの小数点以下桁数をチェックする
      CheckInputDecimalPoint(inputValue, price, parameterName);
    }

    /// <summary>
    /// 価格オブジェクトの小数点以下桁数をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="price">価格オブジェクト（情報取得）</param>
    /// <param name="parameterName">パラメータ名</param>
    public static void CheckInputDecimalPoint(int inputValue, LayoutItemPrice price,
      string parameterName) {
      //価格オブジェクトの小数点以下桁数の入力可能最低値と最大値を取得する
      int min = price.DecimalPointMin;
      // Bounds come from the price object, so the allowed number of decimal places follows that
      // item's current limits.
      int max = price.DecimalPointMax;
      // Inclusive test; with min 0 and max 2, the value 3 throws.
      if (inputValue < min || inputValue > max) {
        string message;
        // Leading spaces are removed from the name before it is placed in the message.
        string fieldName = parameterName.TrimStart(' ');
        //エラー文字列の作成（最低値と最大値が等しければ，不等号なしの条件式文を表示する）
        if (min == max) {
          // Equal bounds give the single-value message.
          message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputOtherThanSpecifiedValueError, fieldName, min);
        }
        else {
          // Distinct bounds give the range message.
          message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputRangeError, fieldName, min, max);
        }
        //ArgumentExceptionをスローする
        throw new ArgumentException(message);
      }
    }

    /// <summary>
    /// 価格オブジェクトの最小値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="price">価格オブジェクト（情報取得）</param>
    /// <param name="propertyDescriptor">プロパティデスクリプタ（情報取得）</param>
    public static void CheckInputMinValue(decimal inputValue, LayoutItemPrice price,
      PropertyDescriptor propertyDescriptor) {
      //プロパティデスクリプタのパラメータ名を取得する（"[プロパティデスクリプタの表示名]"）
      string parameterName = GetParameterName(propertyDescriptor);
      //パラメータ名で，価格オブジェクトの最小値をチェックする
      CheckInputMinValue(inputValue, price, parameterName);
    }

    /// <summary>
    /// 価格オブジェクトの最小値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="price">価格オブジェクト（情報取得）</param>
    /// <param name="parameterName">パラメータ名</param>
    public static void CheckInputMinValue(decimal inputValue, LayoutItemPrice price,
      string parameterName) {
      //価格オブジェクトの最小値の入力可能最低値と最大値を取得する
      decimal min = price.MinValueMin;
      // Bounds here are decimal, and formatting with the invariant culture writes them with a
      // period as decimal separator, e.g. 0.5 rather than a locale-specific form.
      decimal max = price.MinValueMax;
      // Inclusive test on decimals; with min 0 and max 9999.99, the value 10000 throws.
      if (inputValue < min || inputValue > max) {
        string message;
        string fieldName = parameterName.TrimStart(' ');
        //エラー文字列の作成（最低値と最大値が等しければ，不等号なしの条件式文を表示する）
        if (min == max) {
          // Single-value message when the minimum setting is pinned to one value.
          message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputOtherThanSpecifiedValueError, fieldName, min);
        }
        else {
          // Range message with both decimal bounds.
          message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputRangeError, fieldName, min, max);
        }
        //ArgumentExceptionをスローする
        throw new ArgumentException(message);
      }
    }

    /// <summary>
    /// 価格オブジェクトの最大値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="price">価格オブジェクト（情報取得）</param>
    /// <param name="propertyDescriptor">プロパティデスクリプタ（情報取得）</param>
    public static void CheckInputMaxValue(decimal inputValue, LayoutItemPrice price,
      PropertyDescriptor propertyDescriptor) {
      //プロパティデスクリプタのパラメータ名を取得する（"[プロパティデスクリプタの表示名]"）
      string parameterName = GetParameterName(propertyDescriptor);
      //パラメータ名で，価格オブジェクトの最大値をチェックする
      CheckInputMaxValue(inputValue, price, parameterName);
    }

    /// <summary>
    /// 価格オブジェクトの最大値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="price">価格オブジェクト（情報取得）</param>
    /// <param name="parameterName">パラメータ名</param>
    public static void CheckInputMaxValue(decimal inputValue, LayoutItemPrice price,
      string parameterName) {
      //価格オブジェクトの最大値の入力可能最低値と最大値を取得する
      decimal min = price.MaxValueMin;
      // Bounds for the maximum setting come from separate price properties, independent of the
      // bounds used for the minimum setting.
      decimal max = price.MaxValueMax;
      // Inclusive test on the decimal input.
      if (inputValue < min || inputValue > max) {
        string message;
        string fieldName = parameterName.TrimStart(' ');
        //エラー文字列の作成（最低値と最大値が等しければ，不等号なしの条件式文を表示する）
        if (min == max) {
          // Single-value message for equal bounds.
          message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputOtherThanSpecifiedValueError, fieldName, min);
        }
        else {
          // Range message otherwise.
          message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputRangeError, fieldName, min, max);
        }
        //ArgumentExceptionをスローする
        throw new ArgumentException(message);
      }
    }

    /// <summary>
    /// 印刷部数レイアウトアイテムの最小値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="Quantity">印刷部数オブジェクト（情報取得）</param>
    /// <param name="propertyDescriptor">プロパティデスクリプタ（情報取得）</param>
    public static void CheckInputMinValue_Quantity(decimal inputValue, LayoutItemPrintQuantity Quantity,
      PropertyDescriptor propertyDescriptor) {
      //プロパティデスクリプタのパラメータ名を取得する（"[プロパティデスクリプタの表示名]"）
      string parameterName = GetParameterName(propertyDescriptor);
      //パラメータ名で，印刷部数レイアウトアイテムの最小値をチェックする
      CheckInputMinValue_Quantity(inputValue, Quantity, parameterName);
    }

    /// <summary>
    /// 印刷部数レイアウトアイテムの最小値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="Quantity">印刷部数オブジェクト（情報取得）</param>
    /// <param name="parameterName">パラメータ名</param>
    public static void CheckInputMinValue_Quantity(decimal inputValue, LayoutItemPrintQuantity Quantity,
      string parameterName) {
      //印刷部数レイアウトアイテムの最小値の入力可能最低値と最大値を取得する
      decimal min = Quantity.CheckRangeMinValueMin;
      // Bounds come from the print-quantity item's range-minimum limits, compared as decimals.
      decimal max = Quantity.CheckRangeMinValueMax;
      // Inclusive test; values equal to either bound pass.
      if (inputValue < min || inputValue > max) {
        string message;
        string fieldName = parameterName.TrimStart(' ');
        //エラー文字列の作成（最低値と最大値が等しければ，不等号なしの条件式文を表示する）
        if (min == max) {
          // Single-value message for equal bounds.
          message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputOtherThanSpecifiedValueError, fieldName, min);
        }
        else {
          // Range message otherwise.
          message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputRangeError, fieldName, min, max);
        }
        //ArgumentExceptionをスローする
        throw new ArgumentException(message);
      }
    }

    /// <summary>
    /// 印刷部数レイアウトアイテムの最大値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="Quantity">印刷部数オブジェクト（情報取得）</param>
    /// <param name="propertyDescriptor">プロパティデスクリプタ（情報取得）</param>
    public static void CheckInputMaxValue_Quantity(decimal inputValue, LayoutItemPrintQuantity Quantity,
      PropertyDescriptor propertyDescriptor) {
      //プロパティデスクリプタのパラメータ名を取得する（"[プロパティデスクリプタの表示名]"）
      string parameterName = GetParameterName(propertyDescriptor);
      //パラメータ名で，印刷部数レイアウトアイテムの最大値をチェックする
      CheckInputMaxValue_Quantity(inputValue, Quantity, parameterName);
    }

    /// <summary>
    /// 印刷部数レイアウトアイテムの最大値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="Quantity">印刷部数オブジェクト（情報取得）</param>
    /// <param name="parameterName">パラメータ名</param>
    public static void CheckInputMaxValue_Quantity(decimal inputValue, LayoutItemPrintQuantity Quantity,
      string parameterName) {
      //印刷部数レイアウトアイテムの最大値の入力可能最低値と最大値を取得する
      decimal min = Quantity.CheckRangeMaxValueMin;
      // Bounds for the range maximum come from separate print-quantity properties.
      decimal max = Quantity.CheckRangeMaxValueMax;
      // Inclusive test on the decimal input.
      if (inputValue < min || inputValue > max) {
        string message;
        string fieldName = parameterName.TrimStart(' ');
        //エラー文字列の作成（最低値と最大値が等しければ，不等号なしの条件式文を表示する）
        if (min == max) {
          // Single-value message for equal bounds.
          message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputOtherThanSpecifiedValueError, fieldName, min);
        }
        else {
          // Range message otherwise.
          message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputRangeError, fieldName, min, max);
        }
        //ArgumentExceptionをスローする
        throw new ArgumentException(message);
      }
    }

    /// <summary>
    /// 日時オブジェクトの日付部フォーマット文字列をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="dateTime">日時オブジェクト（情報取得）</param>
    /// <param name="propertyDescriptor">プロパティデスクリプタ（情報取得）</param>
    public static void CheckInputDateFormat(string inputValue, LayoutItemDateTime dateTime,
      PropertyDescriptor propertyDescriptor) {
      //プロパティデスクリプタのパラメータ名を取得する（"[プロパティデスクリプタの表示名]"）
      string parameterName = GetParameterName(propertyDescriptor);
      //パラメータ名で，日付部フォーマット文字列をチェックする
      CheckInputDateFormat(inputValue, dateTime, parameterName);
    }

    /// <summary>
    /// 日時オブジェクトの日付部フォーマット文字列をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="dateTime">日時オブジェクト（情報取得）</param>
    /// <param name="parameterName">パラメータ名</param>
    public static void CheckInputDateFormat(string inputValue, LayoutItemDateTime dateTime,
      string parameterName) {
      //一時的な区切り文字（TimeFormat末尾に付加する文字列）
      string delimiter;
      //入力可能バイト数
      int maxByteLength;
      //年号文字列
      string eraName;
      // The existing time format is read so that date format, delimiter and time format can share
      // one byte budget.
      string timeFormat = dateTime.TimeFormat;
      //日付，時刻のフォーマット文字列が指定されていない
      if (string.IsNullOrEmpty(inputValue) && string.IsNullOrEmpty(timeFormat)) {
        // Rejected only when both the new date format and the stored time format are empty; this
        // message is not formatted and carries no field name.
        throw new ArgumentException(Language.ErrorMessage.InputDateTimeFormatEmptyError);
      }
      Encoding encoding = dateTime.Encoding;
      //時刻のフォーマット文字列がなければ区切り文字は不要
      if (string.IsNullOrEmpty(timeFormat)) {
        // Without a time format, no delimiter is printed between the parts, so none is counted
        // against the budget.
        delimiter = string.Empty;
      }
      else {
        delimiter = dateTime.DateTimeDelimiter;
      }
      //入力装置情報へ接続していない場合は，int.MaxValueを入力可能バイト数にする
      InputDeviceInfo inputDeviceInfo = dateTime.InputDeviceInfo;
      if (inputDeviceInfo == null) {
        // With no input device, int.MaxValue serves as an effectively unlimited budget;
        // subtracting a byte count from it cannot overflow.
        maxByteLength = int.MaxValue;
      }
      else {
        // With a device attached, the budget is the device's maximum date-time field length.
        maxByteLength = inputDeviceInfo.DateTimeItemInfo.FieldLengthMax;
      }
      //区切り文字と残りのフィールドのバイト数を調べる
      int timeByteLength = encoding.GetByteCount(delimiter + timeFormat);
      //入力可能なサイズの残り（もともと最大長を超えている場合は，負の数になる）
      int inputCanByteLength = maxByteLength - timeByteLength;
      //日時オブジェクトに設定するフォーマットのバイト数を調べる
      int byteLength = encoding.GetByteCount(inputValue);
      // Example: budget 20 with delimiter " " and time format "HH:mm" in a single-byte encoding
      // uses 6 bytes, leaving 14; a 15-byte date format throws and a 14-byte one passes.
      if (inputCanByteLength <= 0) {
        // When nothing is left, or the other parts already exceed the budget, only an empty date
        // format is accepted.
        if (byteLength > 0) {
          string fieldName = parameterName.TrimStart(' ');
          // This message takes only the field name, since no positive remainder exists to report.
          string message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputDateTimeFormatMaxLengthError, fieldName);
          throw new ArgumentException(message);
        }
      }
      else {
        //逆転して（バイト数が）残りのフィールドが超過していた
        if (byteLength > inputCanByteLength) {
          // Reached when room is left but the new format needs more bytes than remain.
          string fieldName = parameterName.TrimStart(' ');
          // The remaining byte count is passed as {1} so the message can state how many bytes are
          // still available.
          string message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputValueExceedMaximumDigitsError, fieldName, inputCanByteLength);
          throw new ArgumentException(message);
        }
      }
      //年号文字列を取得する
      ProjectItemFinder projectFinder = dateTime.ProjectFinder;
      // The byte check above measures the raw format text, before the era placeholder is replaced
      // below.
      if (projectFinder == null) {
        // Without a project finder the era placeholder is replaced by nothing, so the sample text
        // omits the era.
        eraName = string.Empty;
      }
      else {
        // Otherwise the era name comes from the user configuration reached through the project
        // finder.
        eraName = projectFinder.UserConfiguration.EraName;
      }
      //プリンター情報がなくても出力可能するためにトリミングする
      PrinterInfos.PrinterInfo printerInfo = dateTime.PrinterInfo;
      //指定がある場合は実際に印刷されるサイズに切る（ページタグでにも処理を行う：AutoCutを配慮してControlの指定値は切らない）
      if (printerInfo != null && dateTime.Filling != FillingTypes.NotFill) {
        //トリミングして
        eraName = printerInfo.TrimByte(eraName, 4, true);
        //パディングする
        eraName = printerInfo.PadLeftByte(eraName, 4);
      }
      //年号の書式文字を年号文字列に置き換える
      string eraNameStr = LayoutItemDateTimePart.GetFormatString(LayoutItemDateTimePart.DateTimePartTypes.EraName);
      // Every occurrence of the era format token is replaced with the era name (trimmed and padded
      // to 4 bytes when a printer is set and filling is on), so the font check sees the era text
      // that would be printed.
      string inputDateValue = inputValue.Replace(eraNameStr, eraName);
      //メソッドをコールする
      CheckInputDateTimeFormatFontRange(inputDateValue, dateTime, parameterName);
    }

    /// <summary>
    /// 日時オブジェクトの時刻部フォーマット文字列をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="dateTime">日時オブジェクト（情報取得）</param>
    /// <param name="propertyDescriptor">プロパティデスクリプタ（情報取得）</param>
    public static void CheckInputTimeFormat(string inputValue, LayoutItemDateTime dateTime,
      PropertyDescriptor propertyDescriptor) {
      //プロパティデスクリプタのパラメータ名を取得する（"[プロパティデスクリプタの表示名]"）
      string parameterName = GetParameterName(propertyDescriptor);
      //パラメータ名で，時刻部フォーマット文字列をチェックする
      CheckInputTimeFormat(inputValue, dateTime, parameterName);
    }

    /// <summary>
    /// 日時オブジェクトの時刻部フォーマット文字列をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="dateTime">日時オブジェクト（情報取得）</param>
    /// <param name="parameterName">パラメータ名</param>
    public static void CheckInputTimeFormat(string inputValue, LayoutItemDateTime dateTime,
      string parameterName) {
      //一時的な区切り文字（DateFormatの末尾に付加する文字列）
      string delimiter;
      //入力可能バイト数
      int maxByteLength;
      //年号文字列
      string eraName;
      // The existing date format is read so the new time format is measured together with it and
      // the delimiter.
      string dateFormat = dateTime.DateFormat;
      //日付，時刻のフォーマット文字列が指定されていない
      if (string.IsNullOrEmpty(dateFormat) && string.IsNullOrEmpty(inputValue)) {
        // Rejected only when both the stored date format and the new time format are empty.
        throw new ArgumentException(Language.ErrorMessage.InputDateTimeFormatEmptyError);
      }
      // The item's encoding is used for every byte count below.
      Encoding encoding = dateTime.Encoding;
      //日付のフォーマット文字列がなければ区切り文字は不要
      if (string.IsNullOrEmpty(dateFormat)) {
        // Without a date format no delimiter is printed before the time, so none is counted.
        delimiter = string.Empty;
      }
      else {
        // Otherwise the stored delimiter sits between the date and time parts and uses part of the
        // budget.
        delimiter = dateTime.DateTimeDelimiter;
      }
      //入力装置情報へ接続していない場合は，int.MaxValueを入力可能バイト数にする
      InputDeviceInfo inputDeviceInfo = dateTime.InputDeviceInfo;
      if (inputDeviceInfo == null) {
        // No input device means an effectively unlimited budget of int.MaxValue bytes.
        maxByteLength = int.MaxValue;
      }
      else {
        // With a device, the budget is its maximum date-time field length.
        maxByteLength = inputDeviceInfo.DateTimeItemInfo.FieldLengthMax;
      }
      //区切り文字と残りのフィールドのバイト数を調べる
      int timeByteLength = encoding.GetByteCount(dateFormat + delimiter);
      //入力可能なサイズの残り（もともと最大長を超えている場合は，負の数になる）
      int inputCanByteLength = maxByteLength - timeByteLength;
      //日時オブジェクトに設定するフォーマットのバイト数を調べる
      int byteLength = encoding.GetByteCount(inputValue);
      // Example: budget 12 with date format "yyyy/MM/dd" and delimiter " " in a single-byte
      // encoding uses 11 bytes, leaving 1; "HH" then throws with 1 in the message.
      if (inputCanByteLength <= 0) {
        // With no room left, only an empty time format passes.
        if (byteLength > 0) {
          string fieldName = parameterName.TrimStart(' ');
          // Message with the field name only, for the no-room case.
          string message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputDateTimeFormatMaxLengthError, fieldName);
          throw new ArgumentException(message);
        }
      }
      else {
        //逆転して（バイト数が）残りのフィールドが超過していた
        if (byteLength > inputCanByteLength) {
          // Reached when room remains but the time format is longer than that room.
          string fieldName = parameterName.TrimStart(' ');
          // Reports the remaining byte count as {1}.
          string message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputValueExceedMaximumDigitsError, fieldName, inputCanByteLength);
          throw new ArgumentException(message);
        }
      }
      //年号文字列を取得する
      ProjectItemFinder projectFinder = dateTime.ProjectFinder;
      // The era name is looked up after the length check, exactly as in the date format check.
      if (projectFinder == null) {
        // No project finder means the era placeholder is removed from the sample.
        eraName = string.Empty;
      }
      else {
        // Era name from the user configuration.
        eraName = projectFinder.UserConfiguration.EraName;
      }
      //プリンター情報がなくても出力可能するためにトリミングする
      PrinterInfos.PrinterInfo printerInfo = dateTime.PrinterInfo;
      //指定がある場合は実際に印刷されるサイズに切る（ページタグでにも処理を行う：AutoCutを配慮してControlの指定値は切らない）
      if (printerInfo != null && dateTime.Filling != FillingTypes.NotFill) {
        //トリミングして
        eraName = printerInfo.TrimByte(eraName, 4, true);
        //パディングする
        eraName = printerInfo.PadLeftByte(eraName, 4);
      }
      //年号の書式文字を年号文字列に置き換える
      string eraNameStr = LayoutItemDateTimePart.GetFormatString(LayoutItemDateTimePart.DateTimePartTypes.EraName);
      // Era placeholders in the time format are replaced before the font check, so the rendered
      // sample contains the era text itself.
      string inputDateValue = inputValue.Replace(eraNameStr, eraName);
      //メソッドをコールする
      CheckInputDateTimeFormatFontRange(inputDateValue, dateTime, parameterName);
    }

    /// <summary>
    /// 日時オブジェクトの日付と時刻の間の文字列をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="dateTime">日時オブジェクト（情報取得）</param>
    /// <param name="propertyDescriptor">プロパティデスクリプタ（情報取得）</param>
    public static void CheckInputDateTimeDelimiter(string inputValue, LayoutItemDateTime dateTime,
      PropertyDescriptor propertyDescriptor) {
      //プロパティデスクリプタのパラメータ名を取得する（"[プロパティデスクリプタの表示名]"）
      string parameterName = GetParameterName(propertyDescriptor);
      //パラメータ名で，日付と時刻の間の文字列をチェックする
      CheckInputDateTimeDelimiter(inputValue, dateTime, parameterName);
    }

    /// <summary>
    /// 日時オブジェクトの日付と時刻の間の文字列をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="dateTime">日時オブジェクト（情報取得）</param>
    /// <param name="parameterName">パラメータ名</param>
    public static void CheckInputDateTimeDelimiter(string inputValue, LayoutItemDateTime dateTime,
      string parameterName) {
      //入力可能バイト数
      int maxByteLength;
      //年号文字列
      string eraName;
      // Encoding of the date-time item, used for every byte count in this method.
      Encoding encoding = dateTime.Encoding;
      //入力装置情報へ接続していない場合は，int.MaxValueを入力可能バイト数にする
      InputDeviceInfo inputDeviceInfo = dateTime.InputDeviceInfo;
      if (inputDeviceInfo == null) {
        // Without an input device the budget is int.MaxValue bytes.
        maxByteLength = int.MaxValue;
      }
      else {
        // With a device, the budget is the device's maximum date-time field length.
        maxByteLength = inputDeviceInfo.DateTimeItemInfo.FieldLengthMax;
      }
      //日付と時刻のフィールドのバイト数を調べる
      int dateTimeByteLength = encoding.GetByteCount(dateTime.DateFormat + dateTime.TimeFormat);
      //入力可能なサイズの残り（もともと最大長を超えている場合は，負の数になる）
      int inputCanByteLength = maxByteLength - dateTimeByteLength;
      //日時オブジェクトに設定するフォーマットのバイト数を調べる
      int byteLength = encoding.GetByteCount(inputValue);
      // No room left: any non-empty delimiter is rejected and an empty delimiter passes.
      if (inputCanByteLength <= 0) {
        if (byteLength > 0) {
          string fieldName = parameterName.TrimStart(' ');
          // The field name is the only argument of this message.
          string message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputDateTimeFormatMaxLengthError, fieldName);
          throw new ArgumentException(message);
        }
      }
      else {
        //逆転して（バイト数が）残りのフィールドが超過していた
        if (byteLength > inputCanByteLength) {
          // Room remains but the delimiter is longer than that room.
          string fieldName = parameterName.TrimStart(' ');
          // The remaining byte count goes into the message as {1}.
          string message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputValueExceedMaximumDigitsError, fieldName, inputCanByteLength);
          throw new ArgumentException(message);
        }
      }
      //年号文字列を取得する
      ProjectItemFinder projectFinder = dateTime.ProjectFinder;
      // Without a project finder the era name is empty.
      if (projectFinder == null) {
        eraName = string.Empty;
      }
      else {
        // Era name from the user configuration.
        eraName = projectFinder.UserConfiguration.EraName;
      }
      //プリンター情報がなくても出力可能するためにトリミングする
      PrinterInfos.PrinterInfo printerInfo = dateTime.PrinterInfo;
      //指定がある場合は実際に印刷されるサイズに切る（ページタグでにも処理を行う：AutoCutを配慮してControlの指定値は切らない）
      if (printerInfo != null && dateTime.Filling != FillingTypes.NotFill) {
        //トリミングして
        eraName = printerInfo.TrimByte(eraName, 4, true);
        //パディングする
        eraName = printerInfo.PadLeftByte(eraName, 4);
      }
      //年号の書式文字を年号文字列に置き換える
      string eraNameStr = LayoutItemDateTimePart.GetFormatString(LayoutItemDateTimePart.DateTimePartTypes.EraName);
      // Era placeholders in the delimiter are replaced too, so the delimiter goes through the same
      // font check as the two formats.
      string inputDateValue = inputValue.Replace(eraNameStr, eraName);
      //メソッドをコールする
      CheckInputDateTimeFormatFontRange(inputDateValue, dateTime, parameterName);
    }

    /// <summary>
    /// 日時オブジェクトの日付部または時刻部書式設定文字のついた文字列のフォント範囲をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="dateTime">日時オブジェクト（情報取得）</param>
    /// <param name="propertyDescriptor">プロパティデスクリプタ（情報取得）</param>
    public static void CheckInputDateTimeFormatFontRange(string inputValue, LayoutItemDateTime dateTime,
      PropertyDescriptor propertyDescriptor) {
      //プロパティデスクリプタのパラメータ名を取得する（"[プロパティデスクリプタの表示名]"）
      string parameterName = GetParameterName(propertyDescriptor);
      //パラメータ名で，書式設定文字のついた文字列のフォント範囲をチェックする
      CheckInputDateTimeFormatFontRange(inputValue, dateTime, parameterName);
    }

    /// <summary>
    /// 日時オブジェクトの日付部または時刻部書式設定文字のついた文字列のフォント範囲をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="dateTime">日時オブジェクト（情報取得）</param>
    /// <param name="parameterName">パラメータ名</param>
    public static void CheckInputDateTimeFormatFontRange(string inputValue, LayoutItemDateTime dateTime,
      string parameterName) {
      //何も入力されていなければ
      if (string.IsNullOrEmpty(inputValue)) {
        // An empty or null format skips the comma and font checks, so it is always accepted here;
        // the callers' byte checks have already handled emptiness.
        return;
      }
      //日時書式に「,」が含まれていた
      if (inputValue.Contains(",")) {
        // Any comma in the format is rejected before rendering, with a message naming only the
        // field.
        string fieldName = parameterName.TrimStart(' ');
        string message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputCommaError, fieldName);
        throw new ArgumentException(message);
      }
      // Holds the device's numeric day-of-week setting, passed on to the sample rendering.
      bool availableDayOfWeek;
      //入力装置から取り込んだ情報を設定する
      InputDeviceInfo inputDeviceInfo = dateTime.InputDeviceInfo;
      if (inputDeviceInfo == null) {
        // Without an input device, this setting is off for the sample rendering.
        availableDayOfWeek = false;
      }
      else {
        // With a device, its date-time item info decides the setting.
        availableDayOfWeek = inputDeviceInfo.DateTimeItemInfo.IsAvailableDayOfWeekInNumber;
      }
      // The format is rendered for the current moment with the item's era offset, filling settings
      // and encoding, so the printer font check sees real output characters rather than format
      // letters.
      string sampleText = Edit.EditDateTime.EditDateTimeText(DateTime.Now, inputValue, availableDayOfWeek, dateTime.EraAdditionalValue,
        dateTime.Filling, dateTime.HourFilling, dateTime.MinuteFilling, dateTime.Encoding);
      //日時アイテムを作成して編集してフォントのレンジチェックをしてもらう
      CheckPrinterFontCharRange(sampleText, dateTime, parameterName);
    }

    /// <summary>
    /// 日時オブジェクトの時刻加算値の値をチェックします．
    /// </summary>
    /// <param name="inputValue">チェック値</param>
    /// <param name="dateTime">日時オブジェクト（情報取得）</param>
    /// <param name="propertyDescriptor">プロパティデスクリプタ（情報取得）</param>
    public static void CheckInputAddValue(int inputValue, LayoutItemDateTime dateTime,
      PropertyDescriptor propertyDescriptor) {
      //プロパティデスクリプタのパラメータ名を取得する（"[プロパティデスクリプタの表示名]"）
      string parameterName = GetParameterName(propertyDescriptor);
      //パラメータ名で，時刻加算値の値をチェックする
      CheckInputAddValue(inputValue, dateTime, parameterName);
    }
  }
}
