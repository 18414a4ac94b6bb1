/*
 * Validates values typed into properties (entry numbers, names of stored items, internal file
 * paths, and numeric fields read from external data) against limits taken from the printer and
 * input-device information objects. Each check returns normally when the value is acceptable and
 * otherwise throws ArgumentException with a message formatted from an ErrorMessage template with
 * the invariant culture. Most checks come in pairs: the PropertyDescriptor overload resolves a
 * display name through GetParameterName and hands it to the string overload, which does the work.
 * Name lengths are counted in bytes of the printer's encoding, or Encoding.Default when the
 * printer has none, not in characters.
 */
using System;
using System.Text;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using System.ComponentModel;
using System.Globalization;
using System.IO;

namespace DalleTro.Elements
{
	public partial class PropertyInputCheck
	{
		/// <summary>注入登録データNoのチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="inputDeviceInfo">入力装置情報</param>
		/// <param name="parameterName">パラメータ名</param>
		public static void CheckInputTableNo(int inputValue, InputDeviceInfo inputDeviceInfo, string parameterName)
		{
			// The accepted range is inclusive, from a fixed 1 to the device's table entry limit;
			// with EntryMax 99, inputs 0 and 100 throw while 1 through 99 pass.
			int minValue = 1;
			int maxValue = inputDeviceInfo.TableInfo.EntryMax;
			if ((inputValue < minValue) || (inputValue > maxValue))
			{
				string errorMessage;
				// Only leading spaces are stripped from the display name before it goes into the
				// message; spaces elsewhere in the name stay.
				string parameterName2 = parameterName.TrimStart(' ');
				// When the limit is also 1, only one value is possible, so the message names that
				// single value instead of giving a range; for example, EntryMax 1 and input 2
				// produce the single-value message with 1.
				if (minValue == maxValue)
				{
					errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputOtherThanSpecifiedValueError, parameterName2, minValue);
				}else{
					errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRangeError, parameterName2, minValue, maxValue);
				}
				// Nothing is returned on success; callers treat the absence of this exception as
				// acceptance.
				throw new ArgumentException(errorMessage);
			}
		}

		/// <summary>登録イメージNoのチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="inputDeviceInfo">入力装置情報</param>
		/// <param name="propertyDescriptor">プロパティディスクリプタ</param>
		public static void CheckInputGraphicNo(int inputValue, InputDeviceInfo inputDeviceInfo, PropertyDescriptor propertyDescriptor)
		{
			// The descriptor overload only turns the property into its display name, so both
			// overloads share the same rules.
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputGraphicNo(inputValue, inputDeviceInfo, parameterName);
		}

		/// <summary>登録イメージNoのチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="inputDeviceInfo">入力装置情報</param>
		/// <param name="parameterName">パラメータ名</param>
		public static void CheckInputGraphicNo(int inputValue, InputDeviceInfo inputDeviceInfo, string parameterName)
		{
			// Same inclusive 1-to-limit rule as the table number check, with the upper bound taken
			// from the device's FunctionInfo.GraphicEntryMax.
			int minValue = 1;
			int maxValue = inputDeviceInfo.FunctionInfo.GraphicEntryMax;
			if ((inputValue < minValue) || (inputValue > maxValue))
			{
				string errorMessage;
				string parameterName2 = parameterName.TrimStart(' ');
				if (minValue == maxValue)
				{
					errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputOtherThanSpecifiedValueError, parameterName2, minValue);
				}else{
					errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRangeError, parameterName2, minValue, maxValue);
				}
				throw new ArgumentException(errorMessage);
			}
		}

		/// <summary>外字Noのチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="printerInfo">プリンタ情報</param>
		/// <param name="propertyDescriptor">プロパティディスクリプタ</param>
		public static void CheckInputExCharNo(int inputValue, PrinterInfo printerInfo, PropertyDescriptor propertyDescriptor)
		{
			// The descriptor is resolved to a display name first, and then the number is checked
			// against the printer-side limit.
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputExCharNo(inputValue, printerInfo, parameterName);
		}

		/// <summary>外字Noのチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="printerInfo">プリンタ情報</param>
		/// <param name="parameterName">パラメータ名</param>
		public static void CheckInputExCharNo(int inputValue, PrinterInfo printerInfo, string parameterName)
		{
			// Unlike the table and graphic numbers, this limit comes from the printer information
			// (ExCharInfo.EntryMax), not from the input device.
			int minValue = 1;
			int maxValue = printerInfo.ExCharInfo.EntryMax;
			if ((inputValue < minValue) || (inputValue > maxValue))
			{
				string errorMessage;
				string parameterName2 = parameterName.TrimStart(' ');
				if (minValue == maxValue)
				{
					errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputOtherThanSpecifiedValueError, parameterName2, minValue);
				}else{
					errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRangeError, parameterName2, minValue, maxValue);
				}
				throw new ArgumentException(errorMessage);
			}
		}

		/// <summary>注入登録データのファイル名のチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="printerInfo">プリンタ情報</param>
		/// <param name="inputDeviceInfo">入力装置情報</param>
		/// <param name="propertyDescriptor">プロパティディスクリプタ</param>
		public static void CheckInputCategoryName(string inputValue, PrinterInfo printerInfo, InputDeviceInfo inputDeviceInfo, PropertyDescriptor propertyDescriptor)
		{
			// Resolves the display name, then applies the file-name rules of the string overload
			// below.
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputCategoryName(inputValue, printerInfo, inputDeviceInfo, parameterName);
		}
		
		/// <summary>ファイル名のチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="printerInfo">プリンタ情報</param>
		/// <param name="inputDeviceInfo">入力装置情報</param>
		/// <param name="parameterName">パラメータ名</param>
		public static void CheckInputCategoryName(string inputValue, PrinterInfo printerInfo, InputDeviceInfo inputDeviceInfo, string parameterName)
		{
			// The character check runs before the length check, so a name that has both problems
			// is reported for its characters.
			CheckInvalidFileNameCharacter(inputValue, parameterName);
			int minValue = 1;
			int maxValue = inputDeviceInfo.FormatInfo.FormatNameLengthMax;
			// A printer without its own encoding falls back to Encoding.Default, so byte counts
			// then depend on the system's default encoding.
			Encoding encoding = printerInfo.Encoding;
			if (encoding == null){
				encoding = Encoding.Default;
			}
			// The limit is measured in encoded bytes; a three-character name whose two non-ASCII
			// characters take two bytes each in this encoding counts as five, not three.
			int nameLength = encoding.GetByteCount(inputValue);
			// The lower bound of 1 byte rejects an empty name, and the message gives both the
			// minimum and the maximum.
			if ((nameLength < minValue) || (nameLength > maxValue))
			{
				string parameterName2 = parameterName.TrimStart(' ');
				string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthScopeError, parameterName2, minValue, maxValue);
				throw new ArgumentException(errorMessage);
			}
		}

		/// <summary>注入登録データのファイル名のチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="printerInfo">プリンタ情報</param>
		/// <param name="inputDeviceInfo">入力装置情報</param>
		/// <param name="parameterName">パラメータ名</param>
		public static void CheckInputPresetTableDataName(string inputValue, PrinterInfo printerInfo, InputDeviceInfo inputDeviceInfo, string parameterName)
		{
			// Has no character check and no lower bound, so an empty name passes; only the byte
			// count is tested against the preset table's item-name limit.
			int maxValue = inputDeviceInfo.PresetTableInfo.ItemNameLengthMax;
			Encoding encoding = printerInfo.Encoding;
			if (encoding == null){
				encoding = Encoding.Default;
			}
			int nameLength = encoding.GetByteCount(inputValue);
			// The message for this case reports only the maximum, which matches the check having
			// no minimum.
			if (nameLength > maxValue)
			{
				string parameterName2 = parameterName.TrimStart(' ');
				string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputValueExceedMaximumDigitsError, parameterName2, maxValue);
				throw new ArgumentException(errorMessage);
			}
		}
		
		/// <summary>グループ名のチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="printerInfo">プリンタ情報</param>
		/// <param name="inputDeviceInfo">入力装置情報</param>
		/// <param name="propertyDescriptor">プロパティディスクリプタ</param>
		public static void CheckInputGroupName(string inputValue, PrinterInfo printerInfo, InputDeviceInfo inputDeviceInfo, PropertyDescriptor propertyDescriptor)
		{
			// Resolves the display name and delegates to the group-name rules below.
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputGroupName(inputValue, printerInfo, inputDeviceInfo, parameterName);
		}

		/// <summary>グループ名のチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="printerInfo">プリンタ情報</param>
		/// <param name="inputDeviceInfo">入力装置情報</param>
		/// <param name="parameterName">パラメータ名</param>
		public static void CheckInputGroupName(string inputValue, PrinterInfo printerInfo, InputDeviceInfo inputDeviceInfo, string parameterName)
		{
			// The first part matches the category-name check: valid characters and a byte length
			// between 1 and FormatNameLengthMax.
			CheckInvalidFileNameCharacter(inputValue, parameterName);
			int minValue = 1;
			int maxValue = inputDeviceInfo.FormatInfo.FormatNameLengthMax;
			Encoding encoding = printerInfo.Encoding;
			if (encoding == null){
				encoding = Encoding.Default;
			}
			int nameLength = encoding.GetByteCount(inputValue);
			if ((nameLength < minValue) || (nameLength > maxValue))
			{
				string parameterName2 = parameterName.TrimStart(' ');
				string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthScopeError, parameterName2, minValue, maxValue);
				throw new ArgumentException(errorMessage);
			}
			// After the length passes, the name must not equal any of the five folder names held
			// by PathUtils; the comparison is ordinal and ignores case, so a name that differs
			// from one of them only in letter case is still rejected.
			if (String.Compare(inputValue, PathUtils.TableFolder, StringComparison.OrdinalIgnoreCase) == 0){
				string parameterName2 = parameterName.TrimStart(' ');
				// The reserved-name message also includes the rejected input value, so the user
				// sees which name collided.
				string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputReservedNameError, parameterName2, inputValue);
				throw new ArgumentException(errorMessage);
			}
			if (String.Compare(inputValue, PathUtils.GraphicFolder, StringComparison.OrdinalIgnoreCase) == 0){
				string parameterName2 = parameterName.TrimStart(' ');
				string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputReservedNameError, parameterName2, inputValue);
				throw new ArgumentException(errorMessage);
			}
			if (String.Compare(inputValue, PathUtils.ExCharFolder, StringComparison.OrdinalIgnoreCase) == 0){
				string parameterName2 = parameterName.TrimStart(' ');
				string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputReservedNameError, parameterName2, inputValue);
				throw new ArgumentException(errorMessage);
			}
			if (String.Compare(inputValue, PathUtils.FirmwareFolder, StringComparison.OrdinalIgnoreCase) == 0){
				string parameterName2 = parameterName.TrimStart(' ');
				string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputReservedNameError, parameterName2, inputValue);
				throw new ArgumentException(errorMessage);
			}
			if (String.Compare(inputValue, PathUtils.CommandFolder, StringComparison.OrdinalIgnoreCase) == 0){
				string parameterName2 = parameterName.TrimStart(' ');
				string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputReservedNameError, parameterName2, inputValue);
				throw new ArgumentException(errorMessage);
			}
		}
		
		/// <summary>ラベル様式名のチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="printerInfo">プリンタ情報</param>
		/// <param name="inputDeviceInfo">入力装置情報</param>
		/// <param name="propertyDescriptor">プロパティディスクリプタ</param>
		public static void CheckInputTemplateName(string inputValue, PrinterInfo printerInfo, InputDeviceInfo inputDeviceInfo, PropertyDescriptor propertyDescriptor)
		{
			// Resolves the display name and delegates to the template-name rules below.
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputTemplateName(inputValue, printerInfo, inputDeviceInfo, parameterName);
		}

		/// <summary>ラベル様式名のチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="printerInfo">プリンタ情報</param>
		/// <param name="inputDeviceInfo">入力装置情報</param>
		/// <param name="parameterName">パラメータ名</param>
		public static void CheckInputTemplateName(string inputValue, PrinterInfo printerInfo, InputDeviceInfo inputDeviceInfo, string parameterName)
		{
			// Same rules as the category name (valid characters, 1 to FormatNameLengthMax bytes),
			// but without the reserved folder names that group names exclude.
			CheckInvalidFileNameCharacter(inputValue, parameterName);
			int minValue = 1;
			int maxValue = inputDeviceInfo.FormatInfo.FormatNameLengthMax;
			Encoding encoding = printerInfo.Encoding;
			if (encoding == null){
				encoding = Encoding.Default;
			}
			int nameLength = encoding.GetByteCount(inputValue);
			if ((nameLength < minValue) || (nameLength > maxValue))
			{
				string parameterName2 = parameterName.TrimStart(' ');
				string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthScopeError, parameterName2, minValue, maxValue);
				throw new ArgumentException(errorMessage);
			}
		}
		
		/// <summary>ラベル様式ファイル名のチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="printerInfo">プリンタ情報</param>
		/// <param name="inputDeviceInfo">入力装置情報</param>
		/// <param name="propertyDescriptor">プロパティディスクリプタ</param>
		public static void CheckInputLayoutName(string inputValue, PrinterInfo printerInfo, InputDeviceInfo inputDeviceInfo, PropertyDescriptor propertyDescriptor)
		{
			// Resolves the display name and delegates to the layout-name rules below.
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputLayoutName(inputValue, printerInfo, inputDeviceInfo, parameterName);
		}

		/// <summary>ラベル様式ファイル名のチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="printerInfo">プリンタ情報</param>
		/// <param name="inputDeviceInfo">入力装置情報</param>
		/// <param name="parameterName">パラメータ名</param>
		public static void CheckInputLayoutName(string inputValue, PrinterInfo printerInfo, InputDeviceInfo inputDeviceInfo, string parameterName)
		{
			// Only the characters and the upper byte limit are checked here; there is no lower
			// bound, so an empty string is not rejected by the length test.
			CheckInvalidFileNameCharacter(inputValue, parameterName);
			int maxValue = inputDeviceInfo.FormatInfo.FormatNameLengthMax;
			Encoding encoding = printerInfo.Encoding;
			if (encoding == null){
				encoding = Encoding.Default;
			}
			int nameLength = encoding.GetByteCount(inputValue);
			if (nameLength > maxValue)
			{
				string parameterName2 = parameterName.TrimStart(' ');
				string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputValueExceedMaximumDigitsError, parameterName2, maxValue);
				throw new ArgumentException(errorMessage);
			}
		}
		
		/// <summary>おまかせプリント制御ファイル名のチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="printerInfo">プリンタ情報</param>
		/// <param name="inputDeviceInfo">入力装置情報</param>
		/// <param name="propertyDescriptor">プロパティディスクリプタ</param>
		public static void CheckInputPresetName(string inputValue, PrinterInfo printerInfo, InputDeviceInfo inputDeviceInfo, PropertyDescriptor propertyDescriptor)
		{
			// Resolves the display name and delegates to the preset-name rules below.
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputPresetName(inputValue, printerInfo, inputDeviceInfo, parameterName);
		}

		/// <summary>おまかせプリント制御ファイル名のチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="printerInfo">プリンタ情報</param>
		/// <param name="inputDeviceInfo">入力装置情報</param>
		/// <param name="parameterName">パラメータ名</param>
		public static void CheckInputPresetName(string inputValue, PrinterInfo printerInfo, InputDeviceInfo inputDeviceInfo, string parameterName)
		{
			CheckInvalidFileNameCharacter(inputValue, parameterName);
			int maxValue = inputDeviceInfo.FormatInfo.FormatNameLengthMax;
			Encoding encoding = printerInfo.Encoding;
			if (encoding == null){
				encoding = Encoding.Default;
			}
			int nameLength = encoding.GetByteCount(inputValue);
			// Same upper-bound test as the other names, with the operands reversed; a name of
			// exactly maxValue bytes still passes.
			if (maxValue < nameLength)
			{
				string parameterName2 = parameterName.TrimStart(' ');
				string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputValueExceedMaximumDigitsError, parameterName2, maxValue);
				throw new ArgumentException(errorMessage);
			}
		}
		
		/// <summary>ユーザーマクロテーブル名のチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="tableNo">テーブルNo</param>
		/// <param name="printerInfo">プリンタ情報</param>
		/// <param name="inputDeviceInfo">入力装置情報</param>
		/// <param name="propertyDescriptor">プロパティディスクリプタ</param>
		public static void CheckInputTableName(string inputValue, int tableNo, PrinterInfo printerInfo, InputDeviceInfo inputDeviceInfo, PropertyDescriptor propertyDescriptor)
		{
			// The table number is passed through because the permitted name length differs per
			// table.
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputTableName(inputValue, tableNo, printerInfo, inputDeviceInfo, parameterName);
		}

		/// <summary>ユーザーマクロテーブル名のチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="tableNo">テーブルNo</param>
		/// <param name="printerInfo">プリンタ情報</param>
		/// <param name="inputDeviceInfo">入力装置情報</param>
		/// <param name="parameterName">パラメータ名</param>
		public static void CheckInputTableName(string inputValue, int tableNo, PrinterInfo printerInfo, InputDeviceInfo inputDeviceInfo, string parameterName)
		{
			CheckInvalidFileNameCharacter(inputValue, parameterName);
			// The limit is looked up per table through GetTableNameLengthMax, so the same name can
			// pass for one table number and fail for another.
			int maxValue = inputDeviceInfo.TableInfo.GetTableNameLengthMax(tableNo);
			Encoding encoding = printerInfo.Encoding;
			if (encoding == null){
				encoding = Encoding.Default;
			}
			int nameLength = encoding.GetByteCount(inputValue);
			if (nameLength > maxValue)
			{
				string parameterName2 = parameterName.TrimStart(' ');
				string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputValueExceedMaximumDigitsError, parameterName2, maxValue);
				throw new ArgumentException(errorMessage);
			}
		}
		
		/// <summary>登録イメージ名のチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="printerInfo">プリンタ情報</param>
		/// <param name="inputDeviceInfo">入力装置情報</param>
		/// <param name="propertyDescriptor">プロパティディスクリプタ</param>
		public static void CheckInputGraphicName(string inputValue, PrinterInfo printerInfo, InputDeviceInfo inputDeviceInfo, PropertyDescriptor propertyDescriptor)
		{
			// Resolves the display name and delegates to the graphic-name rules below.
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputGraphicName(inputValue, printerInfo, inputDeviceInfo, parameterName);
		}

		/// <summary>登録イメージ名のチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="printerInfo">プリンタ情報</param>
		/// <param name="inputDeviceInfo">入力装置情報</param>
		/// <param name="parameterName">パラメータ名</param>
		public static void CheckInputGraphicName(string inputValue, PrinterInfo printerInfo, InputDeviceInfo inputDeviceInfo, string parameterName)
		{
			// Valid characters and at most FormatNameLengthMax bytes; an empty name is not
			// rejected by the length test.
			CheckInvalidFileNameCharacter(inputValue, parameterName);
			int maxValue = inputDeviceInfo.FormatInfo.FormatNameLengthMax;
			Encoding encoding = printerInfo.Encoding;
			if (encoding == null){
				encoding = Encoding.Default;
			}
			int nameLength = encoding.GetByteCount(inputValue);
			if (nameLength > maxValue)
			{
				string parameterName2 = parameterName.TrimStart(' ');
				string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputValueExceedMaximumDigitsError, parameterName2, maxValue);
				throw new ArgumentException(errorMessage);
			}
		}
		
		/// <summary>外字データ名のチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="printerInfo">プリンタ情報</param>
		/// <param name="inputDeviceInfo">入力装置情報</param>
		/// <param name="propertyDescriptor">プロパティディスクリプタ</param>
		public static void CheckInputExCharName(string inputValue, PrinterInfo printerInfo, InputDeviceInfo inputDeviceInfo, PropertyDescriptor propertyDescriptor)
		{
			// Resolves the display name and delegates to the external-character-name rules below.
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputExCharName(inputValue, printerInfo, inputDeviceInfo, parameterName);
		}

		/// <summary>外字データ名のチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="printerInfo">プリンタ情報</param>
		/// <param name="inputDeviceInfo">入力装置情報</param>
		/// <param name="parameterName">パラメータ名</param>
		public static void CheckInputExCharName(string inputValue, PrinterInfo printerInfo, InputDeviceInfo inputDeviceInfo, string parameterName)
		{
			// Same character and upper-byte-limit rules as the graphic name, using the device's
			// FormatNameLengthMax.
			CheckInvalidFileNameCharacter(inputValue, parameterName);
			int maxValue = inputDeviceInfo.FormatInfo.FormatNameLengthMax;
			Encoding encoding = printerInfo.Encoding;
			if (encoding == null){
				encoding = Encoding.Default;
			}
			int nameLength = encoding.GetByteCount(inputValue);
			if (nameLength > maxValue)
			{
				string parameterName2 = parameterName.TrimStart(' ');
				string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputValueExceedMaximumDigitsError, parameterName2, maxValue);
				throw new ArgumentException(errorMessage);
			}
		}
		
		/// <summary>内部ファイル名のチェック</summary>
		/// <param name="fileName">入力値</param>
		/// <param name="printerInfo">プリンタ情報</param>
		public static void CheckInputInternalName(bool isFile, string temporarypath, string baseDirectoryPath, string directoryPath, string fileName, PrinterInfo printerInfo)
		{
			// The label used in messages depends only on whether a file or a folder is being
			// named, since these checks take no property descriptor.
			string parameterName;
			if(isFile){
				parameterName = String.Format(CultureInfo.InvariantCulture, DisplayString.DisplayNameFileName);
			}else{
				parameterName = String.Format(CultureInfo.InvariantCulture, DisplayString.DisplayNameFolderName);
			}
			Encoding encoding = printerInfo.Encoding;
			if (encoding == null){
				encoding = Encoding.Default;
			}
			// An empty name encodes to zero bytes, so it is reported as missing data before any
			// character or length check runs.
			int checkLength = encoding.GetByteCount(fileName);
			if (checkLength <= 0)
			{
				string parameterName2 = parameterName.TrimStart(' ');
				string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputDataEmptyError, parameterName2);
				throw new ArgumentException(errorMessage);
			}
			
			// The character check follows the empty check, so an empty name always gets the
			// empty-data message.
			CheckInvalidFileNameCharacter(fileName, parameterName);
			int maxValue = PropertyInputCheck.MAXLENGTH_INTERNALNAME;
			{
				string path = String.Empty;

				// The length limit applies to the directory plus the name, not to the name alone,
				// so a short name in a deep folder can still fail.
				path = Path.Combine(directoryPath, fileName);

				// When a base directory is given, that prefix is removed so that only the part
				// below it is measured. The separator is appended first so that only a whole
				// directory matches: with base C:\data, the path C:\data\sub\a.txt is measured as
				// sub\a.txt, while C:\database\a.txt keeps its full length.
				if (!String.IsNullOrEmpty(baseDirectoryPath)){
					// This reassigns only the local parameter; the caller's string is unchanged.
					baseDirectoryPath = baseDirectoryPath + Path.DirectorySeparatorChar;
					if (path.StartsWith(baseDirectoryPath)){
						path = path.Substring(baseDirectoryPath.Length);
					}
				}
				// Bytes are counted in the same encoding as the name check; a relative path of
				// sub\a.txt in a single-byte encoding counts 9.
				int nameLength = encoding.GetByteCount(path);
				if (nameLength > maxValue)
				{
					// This message takes only the maximum and no display name, unlike the other
					// length errors in this file.
					string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputValueExceedInternalNameMaximumDigitsError, maxValue);
					throw new ArgumentException(errorMessage);
				}
			}
		}
		/// <summary>内部ファイル名のチェック</summary>
		/// <param name="fileName">入力値</param>
		/// <param name="printerInfo">プリンタ情報</param>
		public static void CheckInputInternalName(bool isFile, string temporarypath, string baseTemporaryPath, string fileName, PrinterInfo printerInfo)
		{
			// Same checks as the overload above, except that the directory is derived from
			// temporarypath and errors from the path APIs are turned into the length error.
			string parameterName;
			if(isFile){
				parameterName = String.Format(CultureInfo.InvariantCulture, DisplayString.DisplayNameFileName);
			}else{
				parameterName = String.Format(CultureInfo.InvariantCulture, DisplayString.DisplayNameFolderName);
			}
			Encoding encoding = printerInfo.Encoding;
			if (encoding == null){
				encoding = Encoding.Default;
			}
			// An empty name is rejected first with the file or folder label, as in the other
			// overload.
			int checkLength = encoding.GetByteCount(fileName);
			if (checkLength <= 0)
			{
				string parameterName2 = parameterName.TrimStart(' ');
				string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputDataEmptyError, parameterName2);
				throw new ArgumentException(errorMessage);
			}
			
			// Goes through the shared helper, which picks the same file or folder label and runs
			// the character check.
			CheckInputInternalNameCharacter(isFile, fileName);
			int maxValue = MAXLENGTH_INTERNALNAME;
			try{
				// The name is placed in the folder that holds temporarypath, so a temporary file
				// and the new name are measured in the same directory.
				string directoryPath = Path.GetDirectoryName(temporarypath);
				string path =  Path.Combine(directoryPath, fileName);
				// Strips the base temporary directory plus a separator so that only the relative
				// remainder counts toward the limit, as in the other overload.
				if (!String.IsNullOrEmpty(baseTemporaryPath)){
					baseTemporaryPath = baseTemporaryPath + Path.DirectorySeparatorChar;
					if (path.StartsWith(baseTemporaryPath)){
						path = path.Substring(baseTemporaryPath.Length);
					}
				}
				int nameLength = encoding.GetByteCount(path);
				// The ArgumentException raised here is not caught by the handler below, which
				// catches only PathTooLongException, so it reaches the caller unchanged.
				if (nameLength > maxValue)
				{
					string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputValueExceedInternalNameMaximumDigitsError, maxValue);
					throw new ArgumentException(errorMessage);
				}
			}catch(PathTooLongException){
				string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputValueExceedInternalNameMaximumDigitsError, maxValue);
				throw new ArgumentException(errorMessage);
			}
		}

		/// <summary>
		/// Shared by the internal-name check and available to callers that only need the character
		/// rules for a file or folder name, without the length limit.
		/// </summary>
		public static void CheckInputInternalNameCharacter(bool isFile, string fileName)
		{
			string parameterName;
			if(isFile){
				parameterName = String.Format(CultureInfo.InvariantCulture, DisplayString.DisplayNameFileName);
			}else{
				parameterName = String.Format(CultureInfo.InvariantCulture, DisplayString.DisplayNameFolderName);
			}
			CheckInvalidFileNameCharacter(fileName, parameterName);
		}

		/// <summary>アイテム条件検索のチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="printerInfo">プリンタ情報</param>
		/// <param name="inputDeviceInfo">入力装置情報</param>
		/// <param name="propertyDescriptor">プロパティディスクリプタ</param>
		public static void CheckInputSearchName(string inputValue, PrinterInfo printerInfo, InputDeviceInfo inputDeviceInfo, PropertyDescriptor propertyDescriptor)
		{
			// Resolves the display name and delegates to the search-string rules below.
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputSearchName(inputValue, printerInfo, inputDeviceInfo, parameterName);
		}

		/// <summary>アイテム条件検索のチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="printerInfo">プリンタ情報</param>
		/// <param name="inputDeviceInfo">入力装置情報</param>
		/// <param name="parameterName">パラメータ名</param>
		public static void CheckInputSearchName(string inputValue, PrinterInfo printerInfo, InputDeviceInfo inputDeviceInfo, string parameterName)
		{
			// Only an upper limit applies: an empty search string passes, and no character check
			// is made.
			Encoding encoding = printerInfo.Encoding;
			if (encoding == null){
				encoding = Encoding.Default;
			}
			// The limit comes from the device's FunctionInfo.SearchNameLengthMax and is compared
			// with the encoded byte count.
			int maxValue = inputDeviceInfo.FunctionInfo.SearchNameLengthMax;
			int nameLength = encoding.GetByteCount(inputValue);
			if (nameLength > maxValue)
			{
				string parameterName2 = parameterName.TrimStart(' ');
				string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputValueExceedMaximumDigitsError, parameterName2, maxValue);
				throw new ArgumentException(errorMessage);
			}
		}
		
		/// <summary>ラベル様式バーコード文字列のチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="printerInfo">プリンタ情報</param>
		/// <param name="inputDeviceInfo">入力装置情報</param>
		/// <param name="propertyDescriptor">プロパティディスクリプタ</param>
		public static void CheckInputLayoutSearchBarcode(string inputValue, PrinterInfo printerInfo, InputDeviceInfo inputDeviceInfo, PropertyDescriptor propertyDescriptor)
		{
			string parameterName = GetParameterName(propertyDescriptor);
			CheckInputLayoutSearchBarcode(inputValue, printerInfo, inputDeviceInfo, parameterName);
		}
		
		/// <summary>ラベル様式バーコード文字列のチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="printerInfo">プリンタ情報</param>
		/// <param name="inputDeviceInfo">入力装置情報</param>
		/// <param name="parameterName">パラメータ名</param>
		public static void CheckInputLayoutSearchBarcode(string inputValue, PrinterInfo printerInfo, InputDeviceInfo inputDeviceInfo, string parameterName)
		{
			// The encoding matters here because the check below relies on how many bytes each
			// character takes in it.
			Encoding encoding = printerInfo.Encoding;
			if (encoding == null){
				encoding = Encoding.Default;
			}
			// If the byte count differs from the character count, at least one character encodes
			// to more than one byte. For example, "AB12" gives 4 bytes for 4 characters and
			// passes, while a string with one double-byte character gives 5 bytes for 4 characters
			// and is rejected.
			int nameLength = encoding.GetByteCount(inputValue);
			if (nameLength != inputValue.Length)
			{
				string parameterName2 = parameterName.TrimStart(' ');
				string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputMultiByteCharacterError, parameterName2);
				throw new ArgumentException(errorMessage);
			}
			// Once the first test passes, bytes and characters are equal, so this limit restricts
			// both.
			int maxValue = inputDeviceInfo.FunctionInfo.SearchBarcodeLengthMax;
			if (nameLength > maxValue)
			{
				string parameterName2 = parameterName.TrimStart(' ');
				string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputValueExceedMaximumDigitsError, parameterName2, maxValue);
				throw new ArgumentException(errorMessage);
			}
		}
		
		/// <summary>外部データファイル項目番号のチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="itemName">項目名</param>
		/// <param name="parameterName">パラメータ名</param>
		public static void CheckInputExternalDataFileItemNumber(string inputValue, string itemName, string parameterName)
		{
			// The value is text from external data: an empty or null string skips every check and
			// is accepted; otherwise it must parse as an Int32 of at least 1, with no upper bound.
			int minValue = 1;
			try{
				if (!String.IsNullOrEmpty(inputValue)){
					// Parsing uses the invariant culture and integer style, so a sign and
					// surrounding white space are allowed; " 5 " parses as 5.
					int inputData = Int32.Parse(inputValue, CultureInfo.InvariantCulture);
					if (inputData < minValue)
					{
						string parameterName2 = parameterName.TrimStart(' ');
						string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputExternalDataOverflowError, itemName, parameterName2, minValue);
						// This exception is not caught by the handlers below, which catch only the
						// parse failures, so it reaches the caller as is.
						throw new ArgumentException(errorMessage);
					}
				}
			}catch(FormatException){
				string parameterName2 = parameterName.TrimStart(' ');
				string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputExternalDataOverflowError, itemName, parameterName2, minValue);
				throw new ArgumentException(errorMessage);
			}catch(OverflowException){
				string parameterName2 = parameterName.TrimStart(' ');
				string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputExternalDataOverflowError, itemName, parameterName2, minValue);
				throw new ArgumentException(errorMessage);
			}
		}
		
		/// <summary>外部データ置換文字列開始位置のチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="itemName">項目名</param>
		/// <param name="parameterName">パラメータ名</param>
		/// <param name="maxValue">最大値</param>
		public static void CheckInputExternalDataStartPosition(string inputValue, string itemName, string parameterName, int maxValue)
		{
			// The upper bound is supplied by the caller instead of being read from device
			// information; the range 1 to maxValue is inclusive, and an empty value is accepted.
			int minValue = 1;
			try{
				if (!String.IsNullOrEmpty(inputValue)){
					int inputData = Int32.Parse(inputValue, CultureInfo.InvariantCulture);
					if ((inputData < minValue) || (inputData > maxValue))
					{
						string parameterName2 = parameterName.TrimStart(' ');
						string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputExternalDataScopeError, itemName, parameterName2, minValue, maxValue);
						throw new ArgumentException(errorMessage);
					}
				}
			}catch(FormatException){
				string parameterName2 = parameterName.TrimStart(' ');
				string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputExternalDataScopeError, itemName, parameterName2, minValue, maxValue);
				throw new ArgumentException(errorMessage);
			}catch(OverflowException){
				string parameterName2 = parameterName.TrimStart(' ');
				string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputExternalDataScopeError, itemName, parameterName2, minValue, maxValue);
				throw new ArgumentException(errorMessage);
			}
		}
		/// <summary>外部データラベル様式No.のチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="inputDeviceInfo">入力装置情報</param>
		/// <param name="itemName">項目名</param>
		/// <param name="parameterName">パラメータ名</param>
		public static void CheckInputExternalDataLayoutNoLength(string inputValue, InputDeviceInfo inputDeviceInfo, string itemName, string parameterName)
		{
			// The input is a digit count, not a layout number: the maximum is the number of
			// decimal digits in PrintFormatNoMax. With PrintFormatNoMax 999, the string "999"
			// gives maxLength 3, so "1" to "3" pass and "4" is rejected.
			int minValue = 1;
			int maxValue = inputDeviceInfo.FormatInfo.PrintFormatNoMax;
			string workString = maxValue.ToString(CultureInfo.InvariantCulture);
			int maxLength = workString.Length;
			try{
				// An empty value skips the check and is accepted, as in the other external-data
				// checks.
				if (!String.IsNullOrEmpty(inputValue)){
					int inputLength = Int32.Parse(inputValue, CultureInfo.InvariantCulture);
					if ((inputLength < minValue) || (inputLength > maxLength))
					{
						string parameterName2 = parameterName.TrimStart(' ');
						string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputExternalDataScopeError, itemName, parameterName2, minValue, maxLength);
						throw new ArgumentException(errorMessage);
					}
				}
			}catch(FormatException){
				string parameterName2 = parameterName.TrimStart(' ');
				string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputExternalDataScopeError, itemName, parameterName2, minValue, maxLength);
				throw new ArgumentException(errorMessage);
			}catch(OverflowException){
				string parameterName2 = parameterName.TrimStart(' ');
				string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputExternalDataScopeError, itemName, parameterName2, minValue, maxLength);
				throw new ArgumentException(errorMessage);
			}
		}
		
		/// <summary>外部データラベル様式名のチェック</summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="inputDeviceInfo">入力装置情報</param>
		/// <param name="itemName">項目名</param>
		/// <param name="parameterName">パラメータ名</param>
		public static void CheckInputExternalDataLayoutNameLength(string inputValue, InputDeviceInfo inputDeviceInfo, string itemName, string parameterName)
		{
			// The parsed value is a name length and is compared directly with FormatNameLengthMax,
			// the same limit the name checks above apply in bytes.
			int minValue = 1;
			int maxValue = inputDeviceInfo.FormatInfo.FormatNameLengthMax;
			try{
				// An empty value is accepted; otherwise an integer between 1 and
				// FormatNameLengthMax inclusive is required.
				if (!String.IsNullOrEmpty(inputValue)){
					int inputLength = Int32.Parse(inputValue, CultureInfo.InvariantCulture);
					if ((inputLength < minValue) || (inputLength > maxValue))
					{
						string parameterName2 = parameterName.TrimStart(' ');
						string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputExternalDataScopeError, itemName, parameterName2, minValue, maxValue);
						throw new ArgumentException(errorMessage);
					}
				}
			}catch(FormatException){
				string parameterName2 = parameterName.TrimStart(' ');
				string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputExternalDataScopeError, itemName, parameterName2, minValue, maxValue);
				throw new ArgumentException(errorMessage);
			}catch(OverflowException){
				string parameterName2 = parameterName.TrimStart(' ');
				string errorMessage = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputExternalDataScopeError, itemName, parameterName2, minValue, maxValue);
				throw new ArgumentException(errorMessage);
			}
		}
	}
}
