/*
 * Builds the printer command string for a date-time input item. FormatCommand first rejects an
 * item whose design-mode edit definition reports an error, then looks up the command format row
 * whose InputMode column matches the requested mode. It then walks every parameter of that format
 * and fills it from the LayoutItemDateTime, the field list's current field number, the binary
 * command table or the displayMode argument. A missing format row, an unknown parameter name, an
 * unresolved reference field or a failed add-value range check ends the build with a
 * CommandFormatException carrying a BuildStatus. The out flag resultField reports whether the
 * format contained a result-field parameter.
 */
using System;
using System.Text;
using System.Data;
using System.Globalization;

using DalleTro;
using DalleTro.Elements;
using DalleTro.CommandBuilder;
using DalleTro.PrinterInfos;
using DalleTro.Files;
using DalleTro.Edit;
using DalleTro.Language;

namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// クラス説明:入力デバイス日付時刻のコマンドを作成する。
    /// プリンタコマンド情報から日付のコマンドを生成する。
    /// </summary>
    /// <remarks>
    /// ※ InputDeviceCommandDateTime
    /// </remarks>
    public class InputDeviceCommandDateTime : PrinterCommand
    {
        #region 各フィールド属性値

        /// <summary>
        /// フィールド属性フィールドNo
        /// </summary>
        protected const string FIELD_NO_DATETIME = "FIELDNO";

        /// <summary>
        /// フィールド属性フィールドNo２
        /// </summary>
        protected const string FIELD_NO_2_DATETIME = "FIELDNO2";

        /// <summary>
        /// フィールド属性桁数
        /// </summary>
        protected const string FIELD_LENGTH_DATETIME = "FIELDLENGTH";

        /// <summary>
        /// フィールド属性表示書式
        /// </summary>
        protected const string DISP_MODE_DATETIME = "DISPMODE";

        /// <summary>
        /// フィールド属性日本暦計算メソッド（加算・減算のスイッチ）
        /// </summary>
        protected const string JP_CALENDAR_UP_DOWN = "JPCALENDARUPDOWN";

        /// <summary>
        /// フィールド属性日本暦計算オフセット値（編集定義のオフセット値の絶対値を設定）
        /// </summary>
        protected const string JP_CALENDAR_OFFSET = "JPCALENDAROFFSET";

        /// <summary>
        /// フィールド属性加算単位
        /// </summary>
        protected const string ADD_MODE_DATETIME = "ADDMODE";

        /// <summary>
        /// フィールド属性加算値
        /// </summary>
        protected const string ADD_VALUE_DATETIME = "ADDVALUE";

        /// <summary>
        /// フィールド属性項目名称文字列長さ
        /// </summary>
        protected const string NAME_LENGTH_DATETIME = "FIELDNAMELENGTH";

        /// <summary>
        /// フィールド属性項目名称
        /// </summary>
        protected const string NAME_DATETIME = "FIELDNAME";

        /// <summary>
        /// フィールド属性桁補充
        /// </summary>
        protected const string SUPPLY_DATETIME = "SUPPLY";

        /// <summary>
        /// フィールド属性　時間桁補充
        /// </summary>
        protected const string SUPPLY_HOUR_DATETIME = "HOURSUPPLY";

        /// <summary>
        /// フィールド属性　分桁補充
        /// </summary>
        protected const string SUPPLY_MINUTE_DATETIME = "MINUTESUPPLY";

        /// <summary>
        /// フィールド属性入力加算値
        /// </summary>
        protected const string INPUT_ADD_VALUE_DATETINE = "INPUTADDVALUE";

        /// <summary>
        /// フィールド属性空白表
        /// </summary>
        protected const string ALLOW_SEPARATELY_DATETIME = "ALLOWSEPARATELY";

        /// <summary>
        /// フィールド属性別印字表記
        /// </summary>
        protected const string SEPARATELY_TEXT_DATETIME = "SEPARATELY_TEXT";

        /// <summary>
        /// フィールド属性　その時刻ならフィールドNo
        /// </summary>
        protected const string OTHERWISE_FIELD_NO_DATETIME = "OTHERWISEFIELDNO";

        /// <summary>
        /// フィールド属性　その時刻ならフィールドNo２
        /// </summary>
        protected const string OTHERWISE_FIELD_NO_2_DATETIME = "OTHERWISEFIELDNO2";
        
        /// <summary>
        /// フィールド属性　その時刻ならの文字数
        /// </summary>
        protected const string OTHERWISE_LENGTH_DATETIME = "OTHERWISELENGTH";

        /// <summary>
        /// フィールド属性　その時刻ならの表示書式
        /// </summary>
        protected const string OTHERWISE_DISP_MODE_DATETIME = "OTHERWISEDISPMODE";

        /// <summary>
        /// フィールド属性　都度印刷
        /// </summary>
        protected const string REALTIME_PRINT_DATETIME = "REALTIMEPRINT";

        /// <summary>
        /// フィールド属性　モードセット
        /// </summary>
        protected const string DISP_LCD_DATETIME = "DISPLCD";

        /// <summary>
        /// フィールド属性　モードセットブール型
        /// </summary>
        protected const string DISP_LCD_BOOL_DATETIME = "DISPLCDBOOL";
        
        /// <summary>
        /// フィールド属性　日時入力
        /// </summary>
        protected const string RESULT_FIELD_DATETIME = "RESULTFIELD";

        /// <summary>
        /// フィールド属性　日時入力２
        /// </summary>
        protected const string RESULT_FIELD_2_DATETIME = "RESULTFIELD2";

        /// <summary>
        /// フィールド属性　加算コピー元フィールドNo
        /// </summary>
        protected const string COPY_FIELD_NO_DATETIME = "COPYFIELDNO";

        /// <summary>
        /// フィールド属性　加算コピー元開始位置
        /// </summary>
        protected const string COPY_START_DATETIME = "COPYSTART";

        /// <summary>
        /// フィールド属性　加算コピー元桁数
        /// </summary>
        protected const string COPY_LENGTH_DATETIME = "COPYLENGTH";

        /// <summary>
        /// フィールド属性　プリセットテーブルNo
        /// </summary>
        protected const string PRESET_TABLE_NO_DATETIME = "PRESETTABLENO";

        /// <summary>
        /// フィールド属性　加算入力可能範囲指定
        /// </summary>
        protected const string UPPER_LIMIT_DATETIME = "UPPERLIMIT";

        /// <summary>
        /// フィールド属性　加算入力可能範囲指定タイプ
        /// </summary>
        protected const string UPPER_LIMIT_TYPE_DATETIME = "UPPERLIMITTYPE";

        /// <summary>
        /// フィールド属性　加算入力可能範囲指定値
        /// </summary>
        protected const string UPPER_LIMIT_VALUE_DATETIME = "UPPERLIMITVALUE";

        /// <summary>
        /// フィールド属性　加算入力可能範囲指定属性指定フィールド
        /// </summary>
        protected const string UPPER_LIMIT_FIELD_NO_DATETIME = "UPPERLIMITFIELDNO";
        
        /// <summary>
        /// フィールド属性　加算入力可能範囲指定 最小値指定
        /// </summary>
        protected const string LOWER_LIMIT_DATETIME = "LOWERLIMIT";

        /// <summary>
        /// フィールド属性　加算入力可能範囲指定 最小値指定タイプ
        /// </summary>
        protected const string LOWER_LIMIT_TYPE_DATETIME = "LOWERLIMITTYPE";

        /// <summary>
        /// フィールド属性　加算入力可能範囲指定 最小値指定値
        /// </summary>
        protected const string LOWER_LIMIT_VALUE_DATETIME = "LOWERLIMITVALUE";

        /// <summary>
        /// フィールド属性　加算入力可能範囲指定 最小値指定属性指定フィールド
        /// </summary>
        protected const string LOWER_LIMIT_FIELD_NO_DATETIME = "LOWERLIMITFIELDNO";

        /// <summary>
        /// フィールド属性　加算入力可能範囲指定 最小値指定 重複印刷時処理
        /// </summary>
        protected const string LOWER_LIMIT_UNIQUE_DATETIME = "LOWERLIMITUNIQUE";

        /// <summary>
        /// フィールド属性　表示モードの値
        /// </summary>
        protected const string DISPLAY_MODE_VALUE = "DISPLAYMODEVALUE";

        /// <summary>
        /// フィールド属性　入力値を保存する
        /// </summary>
        protected const string IS_SAVE_INPUT_VALUE = "ISSAVEINPUTVALUE";

        /// <summary>
        /// Name of the format parameter that receives the item's ClearTimingInput setting converted
        /// to int.
        /// </summary>
        protected const string CLEAR_TIMING_INPUT = "CLEARTIMINGINPUT";

        /// <summary>
        /// Name of the format parameter that receives SetPassCheckValue unchanged; the switch in
        /// FormatCommand matches param.Name against this exact text.
        /// </summary>
        protected const string CheckPassValue = "PASS_VALUE";

        #endregion
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCommand">PrinterCommandの帳票から取得したDataTableを参照する</param>
        public InputDeviceCommandDateTime(DataTable dataCommand)
            : base(dataCommand)
        {
        }
        #endregion

        #region メソッド
    
        #region コマンドのフォーマット
        /// <summary>
        /// 入力デバイス日付時刻のコマンドをフォーマットするメソッド
        /// </summary>
        /// <param name="dateTime">LayoutItemDateTime</param>
        /// <param name="mode">入力デバイス時刻日付コマンドモードENUM</param>
        /// <param name="fieldList">帳票項目のDropDown用リストObject</param>
        /// <param name="binaryCommandTable">バイナリーコマンドデータテーブル</param>
        /// <param name="displayMode">表示モード</param>
        /// <param name="resultField">日時コマンド結果フィールド</param>
        /// <returns>入力デバイス時刻日付コマンド文字列</returns>
        public string FormatCommand(
            LayoutItemDateTime dateTime,
            InputDeviceCommandDateTime.InputMode mode,
            ExtendedFieldList fieldList,
            BinaryCommandTable binaryCommandTable,
            DisplayModeTypes displayMode,
            out bool resultField)
        {
            // An out parameter must be assigned on every return path, so it starts false; only the
            // RESULTFIELD and RESULTFIELD2 cases set it to true, and a format with neither returns
            // false.
            resultField = false;
            #region 日時モードのデータを取得する処理
            // 作成する日時モードのプロパティデータを取得
            PrinterInfo printerInfo = dateTime.PrinterInfo;
            // May be null; the PRESETTABLENO case then writes 0 instead of a table number.
            PresetTableDefinition presetTableDefinition = dateTime.PresetTableDefinition;
            // Read once and used both for its byte length (FIELDNAMELENGTH) and for its stored
            // text (FIELDNAME), so the two parameters always describe the same string.
            string displayName = dateTime.DisplayName;
            // Only Result and ErrorMessage of the design-mode edit definition are consulted.
            // Because this check runs before the format lookup, an edit error is reported ahead of
            // a missing format.
            EditField editDefaultProperty = dateTime.GetEditField(LayoutItem.EditMode.Design);
            if (editDefaultProperty.Result == EditField.EditResultType.Error)
            {
                throw new InvalidOperationException(editDefaultProperty.ErrorMessage);
            }
            #endregion
            #region 入力デバイス日付時刻コマンドフォーマットを取得する処理
            //日時のコマンドモードの属性データを取得する
            PrinterCommandFormat commandFormat = GetCommandFormat(mode);
            //日時のコマンドモードの属性データを取得できなかった場合
            if (commandFormat == null)
            {
                // データがみつからない場合はエラーを通知する
                int errorCode = 40302;
                // Code 40302 with the item attached is used when no format row matches the mode,
                // as distinct from 40398 for an unknown parameter further down.
                BuildStatus status = new BuildStatus(errorCode, dateTime, ErrorMessage.CommandBuildErrorExCommand);
                throw new CommandFormatException(status);
            }
            #endregion
            #region コマンドに置き換えるパラメータ設定
            // 日時のコマンドモードの属性データを取得できる場合

            //コマンドフォーマットに必要な置き換える引数を設定する

            //日時のフィールドNo
            foreach (PrinterCommandParameter param in commandFormat.Parameters)
            {
                // Each parameter is filled in place on commandFormat.Parameters, and
                // commandFormat.FormatCommand at the end reads these values. Every case therefore
                // assigns param.Value or throws. A parameter name with no case reaches default and
                // aborts the whole build.
                switch (param.Name)
                {
                    // Field numbers are laid out relative to fieldList.FieldNo. With FieldNo 10
                    // and AllowToRefer true the values are FIELDNO 10, FIELDNO2 11,
                    // OTHERWISEFIELDNO 11, OTHERWISEFIELDNO2 12, RESULTFIELD 12 and RESULTFIELD2
                    // 13. With AllowToRefer false, both OTHERWISE values become 0 and the result
                    // fields move down to 11 and 12.
                    case
                    FIELD_NO_DATETIME:
                        param.Value = fieldList.FieldNo;
                        break;

                    case
                    FIELD_NO_2_DATETIME:
                        param.Value = fieldList.FieldNo + 1;
                        break;

                    #region 項目の桁数
                    // The digit count comes straight from dateTime.Length, without any check
                    // against the format string's length.
                    case
                    FIELD_LENGTH_DATETIME:
                        //項目の桁数　フィールド幅（編集定義）の値
                        param.Value = dateTime.Length;
                        break;
                        #endregion
                        #region 表示書式
                    // The format string is not written into the command itself. It is passed to
                    // binaryCommandTable.AddString, and the value returned by that call becomes
                    // the parameter.
                    case
                    DISP_MODE_DATETIME:
                        //項目の表示書式　表示書式（編集定義）の値
                        param.Value = binaryCommandTable.AddString(dateTime.Format);
                        break;
                        #endregion
                        #region 日本暦計算　加算・減算スイッチ
                    // The sign and the magnitude of EraAdditionalValue are sent as two separate
                    // parameters. For example, -3 gives "-" here and 3 for JPCALENDAROFFSET, while
                    // 0 counts as addition and gives "+" with offset 0.
                    case
                    JP_CALENDAR_UP_DOWN:
                        if (dateTime.EraAdditionalValue >= 0)
                        {
                            // 加減数が0以上であれば、足し算なので "+"を設定する。
                            param.Value = "+";
                        }
                        else
                        {
                            // 加減数が0より小さければ、引き算なので "-"を設定する。
                            param.Value = "-";
                        }
                        break;
                        #endregion
                        #region 日本暦計算　オフセット値
                    // Math.Abs removes the sign that JPCALENDARUPDOWN already carries, so the two
                    // parameters together restore the edited value: "-" with 3 stands for -3.
                    case
                    JP_CALENDAR_OFFSET:
                        // 編集定義の加減数から符号を除き、絶対値を設定する。
                        param.Value = Math.Abs(dateTime.EraAdditionalValue);
                        break;
                        #endregion
                        #region 加算単位
                    // AddInterval is sent as its underlying enum integer, so renumbering that enum
                    // changes the command produced.
                    case
                    ADD_MODE_DATETIME:
                        //項目の加算単位　加算単位（編集定義）の値
                        param.Value = (int)dateTime.AddInterval;
                        break;
                        #endregion
                        #region 加算値
                    case
                    ADD_VALUE_DATETIME:
                        //項目の加算値　加算値（編集定義）の値
                        param.Value = dateTime.AddValue;
                        break;
                        #endregion
                        #region 項目名称の文字列長さ
                    // This is the byte count of the name in the printer's encoding, not its
                    // character count. In a double-byte encoding, a name of four two-byte
                    // characters reports 8.
                    case
                    NAME_LENGTH_DATETIME:
                        //項目名称のbyte単位の文字列長　項目名称の文字列長さバイトバッファがコマンド
                        param.Value = printerInfo.Encoding.GetByteCount(displayName);
                        break;
                        #endregion
                        #region 項目名称
                    case
                    NAME_DATETIME:
                        //項目名称　項目名称（編集定義）の値
                        param.Value = binaryCommandTable.AddString(displayName);
                        break;
                        #endregion
                        #region 桁補充
                    // Filling, HourFilling and MinuteFilling are each sent as their enum integer
                    // values.
                    case
                    SUPPLY_DATETIME:
                        //項目の桁補充　桁補充（編集定義）の値
                        param.Value = (int)dateTime.Filling;
                        break;
                        #endregion
                        #region 時間桁補充
                    case
                    SUPPLY_HOUR_DATETIME:
                        //項目の時桁補充　時間桁補充（編集定義）の値
                        param.Value = (int)dateTime.HourFilling;
                        break;
                        #endregion
                        #region 分桁補充
                    case
                    SUPPLY_MINUTE_DATETIME:
                        //項目の分桁補充　分桁補充（編集定義）の値
                        param.Value = (int)dateTime.MinuteFilling;
                        break;
                        #endregion
                        #region 入力加算値
                    // Boolean edit settings are sent as 1 for true and 0 for false. The
                    // separate-printing, real-time, upper-limit and lower-limit flags below follow
                    // the same pattern.
                    case
                    INPUT_ADD_VALUE_DATETINE:
                        //可変印字モードで印字項目の場合　入力加算値　入力加算値（編集定義）の値
                        if (dateTime.InputAddValue == true)
                        {
                            param.Value = 1;
                        }
                        else
                        {
                            param.Value = 0;
                        }
                        break;
                        #endregion
                        #region 空白表
                    case
                    ALLOW_SEPARATELY_DATETIME:
                        //可変印字モードで印字項目の場合　空白表　別印字を許可する（編集定義）の値
                        if (dateTime.AllowSeparatelyPrinting == true)
                        {
                            param.Value = 1;
                        }
                        else
                        {
                            param.Value = 0;
                        }
                        break;
                        #endregion
                        #region 別印字表記
                    // The separate-printing text goes through AddString whether or not
                    // AllowSeparatelyPrinting is set.
                    case
                    SEPARATELY_TEXT_DATETIME:
                        //可変印字モードで印字項目の場合　別印字表記文字列配列のデータのバッファアドレス　別印字表記（編集定義）の値
                        param.Value = binaryCommandTable.AddString(dateTime.SeparatelyPrintingStatement);
                        break;
                        #endregion
                        #region その時刻ならフィールドNo
                    // When AllowToRefer is false this parameter is 0 rather than an offset from
                    // FieldNo; OTHERWISEFIELDNO2 below behaves the same way with offset 2.
                    case
                    OTHERWISE_FIELD_NO_DATETIME:
                        //その他日付　その他日付（編集定義）の値
                        if (dateTime.AllowToRefer == true)
                        {
                            param.Value = fieldList.FieldNo + 1;
                        }
                        else
                        {
                            param.Value = 0;
                        }
                        break;
                        #endregion    
                        #region その時刻ならフィールドNo２
                    case
                    OTHERWISE_FIELD_NO_2_DATETIME:
                        //その他日付　その他日時（編集定義）の値
                        if (dateTime.AllowToRefer == true)
                        {
                            param.Value = fieldList.FieldNo + 2;
                        }
                        else
                        {
                            param.Value = 0;
                        }
                        break;
                        #endregion    
                        #region その時刻ならの文字数
					// The otherwise display uses Format2Length and Format2 rather than Length and
					// Format.
					case OTHERWISE_LENGTH_DATETIME:
						//  その他数値表示桁数(編集定義)
						param.Value = dateTime.Format2Length;
						break;
					#endregion
						#region その時刻ならの表示書式
                    case
                    OTHERWISE_DISP_MODE_DATETIME:
                        //項目の表示書式　表示書式（編集定義）の値
                        param.Value = binaryCommandTable.AddString(dateTime.Format2);
                        break;
                        #endregion
                        #region 都度印刷
                    case
                    REALTIME_PRINT_DATETIME:
                        //リアルタイム取得の場合　リアルタイム印刷　ﾘｱﾙﾀｲﾑﾃﾞｰﾀﾌﾗｸﾞ（編集定義）
                        if (dateTime.RealTimeData == true)
                        {
                            param.Value = 1;
                        }
                        else
                        {
                            param.Value = 0;
                        }
                        break;
                        #endregion
                        #region モードセット
                    // The two mode-set parameters encode DisplayBeforePrinting in opposite senses.
                    // DISPLCD sends 0 when input before printing is requested and 1 otherwise,
                    // while DISPLCDBOOL sends 1 and 0. A format receives whichever name it
                    // declares.
                    case
                    DISP_LCD_DATETIME:
                        //印刷前の入力をする　Yes（フィールド属性：0）、No（フィールド属性：1）
                        if (dateTime.DisplayBeforePrinting == true)
                        {
                            param.Value = 0;
                        }
                        else
                        {
                            param.Value = 1;
                        }
                        break;
                        #endregion
                        #region モードセットブール型
                    case
                    DISP_LCD_BOOL_DATETIME:
                        //印刷前の入力をする　Yes（フィールド属性：1）、No（フィールド属性：0）
                        if (dateTime.DisplayBeforePrinting == true)
                        {
                            param.Value = 1;
                        }
                        else
                        {
                            param.Value = 0;
                        }
                        break;
                        #endregion
                        #region 日時入力
                    // The result field moves one number further out when AllowToRefer is set,
                    // because FieldNo+1 and FieldNo+2 are then taken by the OTHERWISE fields.
                    // resultField is raised so the caller can see that a result field number was
                    // written.
                    case
                    RESULT_FIELD_DATETIME:
                        if (dateTime.AllowToRefer == true)
                        {
                            param.Value = fieldList.FieldNo + 2;
                        }
                        else
                        {
                            param.Value = fieldList.FieldNo + 1;
                        }

                        resultField = true;

                        break;
                        #endregion
                        #region 日時入力２
                    // The second result field follows the first: FieldNo+3 with AllowToRefer and
                    // FieldNo+2 without it. This case also raises resultField.
                    case
                    RESULT_FIELD_2_DATETIME:
                        if (dateTime.AllowToRefer == true)
                        {
                            param.Value = fieldList.FieldNo + 3;
                        }
                        else
                        {
                            param.Value = fieldList.FieldNo + 2;
                        }

                        resultField = true;

                        break;
                        #endregion
                        #region 加算コピー元フィールドNo
                    // SearchFieldNo looks the name up among owner fields. A result of 0 or less is
                    // treated as not found and stops the build with code 40331, so a missing copy
                    // source is never written as a field number.
                    case
                    COPY_FIELD_NO_DATETIME:
                        //加算コピー元フィールド（編集定義）に該当するフィールド番号　下記、小関数で設定する
                        //加算のコピー元フィールド参照
                        int result1 = fieldList.SearchFieldNo(dateTime.AddValueReferenceFieldName, FieldNode.Owner);

                        if (result1 <= 0)
                        {
                            // データがみつからない場合はエラーを通知する
                            int errorCode = 40331;
                            BuildStatus status = new BuildStatus(errorCode, dateTime, ErrorMessage.CommandBuildErrorExCommand);
                            throw new CommandFormatException(status);
                        }

                        param.Value = result1;

                        break;
                        #endregion
                        #region 加算コピー元開始位置
                    // The copy start position and the copy length are written from the item
                    // without any range check.
                    case
                    COPY_START_DATETIME:
                        //加算コピー元開始位置（編集定義）の値
                        param.Value = dateTime.AddValueReferenceStart;

                        break;
                        #endregion
                        #region 加算コピー元桁数
                    case
                    COPY_LENGTH_DATETIME:
                        //加算コピー元桁数（編集定義）の値
                        param.Value = dateTime.AddValueReferenceLength;

                        break;
                        #endregion
                        #region プリセットテーブルNo
                    // Without a preset table definition, the number 0 is sent.
                    case
                    PRESET_TABLE_NO_DATETIME:
                        //プリセット番号
                        if (presetTableDefinition != null)
                        {
                            param.Value = presetTableDefinition.No;
                        }
                        else
                        {
                            param.Value = 0;
                        }
                        break;
                        #endregion
                        #region 加算入力可能範囲指定
                    // UPPERLIMIT only says whether an upper limit is in use; its type, value and
                    // reference field are sent as separate parameters.
                    case
                    UPPER_LIMIT_DATETIME:
                        if (dateTime.AddValueInputRangeUpperLimit == true)
                        {
                            param.Value = 1;
                        }
                        else
                        {
                            param.Value = 0;
                        }
                        break;
                        #endregion
                        #region 加算入力可能範囲指定タイプ
                    // The type is assigned as the enum value itself, without the int cast that the
                    // other enum settings get.
                    case
                    UPPER_LIMIT_TYPE_DATETIME:
                        param.Value = dateTime.AddValueInputRangeUpperLimitType;
                        break;
                        #endregion
                        #region 加算入力可能範囲指定属性指定フィールド
                    // The field number is looked up before any check and is written even when no
                    // upper limit is in use. In that case a failed lookup value is sent as it is.
                    case
                    UPPER_LIMIT_FIELD_NO_DATETIME:
                        int result2 = fieldList.SearchFieldNo(dateTime.AddValueUpperLimitReferenceFieldName, FieldNode.Owner);
                        #region  例外チェック
                        // Checks run only for an enabled upper limit of type Reference; any other
                        // setting goes straight to assigning result2.
                        if (dateTime.AddValueInputRangeUpperLimit == true
                            && dateTime.AddValueInputRangeUpperLimitType == DateTimeAddValueInputRangeTypes.Reference)
                        {
                            // The two-part condition reduces to this: the reference name is empty,
                            // or the lookup returned 0 or less. In either case the build stops
                            // with the upper-limit message.
                            if ((result2 <= 0 && !string.IsNullOrEmpty(dateTime.AddValueUpperLimitReferenceFieldName))
                            || string.IsNullOrEmpty(dateTime.AddValueUpperLimitReferenceFieldName))
                            {
                                // データがみつからない場合はエラーを通知する
                                int errorCode = 40331;
                                BuildStatus status = new BuildStatus(errorCode, dateTime,
                                    ErrorMessage.CommandBuildErrorExCommandUpperLimit);
                                throw new CommandFormatException(status);
                            }
                            // When the reference field object is null, the data checks are skipped
                            // even though the name resolved.
                            if (dateTime.AddValueUpperLimitReferenceField != null)
                            {
                                // isNotCheck becomes true when the referenced text is empty or
                                // when the over-range check returns true. isConsistencyCheck holds
                                // the result of the upper/lower consistency check. Both stay false
                                // for a reference field that has DataSet set or is not a text
                                // field, so such fields pass without these checks.
                                bool isNotCheck = false;
                                bool isConsistencyCheck = false;
                                // fieldName is used only to label a FormatException raised by the
                                // check methods.
                                string fieldName = "";
                                if (dateTime.AddValueUpperLimitReferenceField.DataSet == false
                                    && dateTime.AddValueUpperLimitReferenceField.DataType == DataTypes.Text)
                                {
                                    if (string.IsNullOrEmpty(dateTime.AddValueUpperLimitReferenceField.Text) == true)
                                    {
                                        isNotCheck = true;
                                    }
                                    else
                                    {
                                        try
                                        {
                                            fieldName = dateTime.AddValueUpperLimitReferenceField.Name;

                                            //  下限値も集計範囲（当日以外）で、参照先がテキストの場合、"上下限整合チェック"の表示項目はテキストフィールドになる為
                                            //  そのテキストフィールドの名前にFieldNameを変更する
                                            if (dateTime.AddValueInputRangeLowerLimit == true
                                              && dateTime.AddValueInputRangeLowerLimitType == DateTimeAddValueInputRangeTypes.Reference
                                              && dateTime.AddValueLowerLimitReferenceField != null)
                                            {
                                                bool checkFlg = dateTime.AddValueLowerLimitReferenceField.DataSet == false && dateTime.AddValueLowerLimitReferenceField.DataType == DataTypes.Text ? true : false;
                                                if (string.IsNullOrEmpty(dateTime.AddValueLowerLimitReferenceField.Text) == false)
                                                {
                                                    if (checkFlg == true)
                                                    {
                                                        fieldName = dateTime.AddValueLowerLimitReferenceField.Name;
                                                    }
                                                }
                                            }
                                            // Both checks are methods of the item itself. A
                                            // FormatException from either is rethrown below as a
                                            // CommandFormatException with code 40331.
                                            isConsistencyCheck = dateTime.checkAddValueUpperLowerLimitConsistencyCheck();
                                            isNotCheck = dateTime.checkAddValueUpperLimitOverRangeCheck();
                                        }
                                        catch (FormatException e)
                                        {
                                            int errorCode = 40331;
                                            // This uses the BuildStatus overload that takes the
                                            // field name string instead of the item, together with
                                            // the exception's message.
                                            BuildStatus status = new BuildStatus(errorCode, fieldName,
                                               e.Message);
                                            throw new CommandFormatException(status);
                                        }
                                    }
                                }
                                // Consistency is tested before the no-data case, so when both
                                // flags are set the consistency message is the one reported.
                                if (isConsistencyCheck == true)
                                {
                                    // 上下限値の整合性が取れない場合はエラー
                                    int errorCode = 40331;
                                    string errorMsgTemp = string.Format(CultureInfo.InvariantCulture, ErrorMessage.CommandBuildErrorExCommandAddValueConsistency);
                                    BuildStatus status = new BuildStatus(errorCode, dateTime, errorMsgTemp);
                                    throw new CommandFormatException(status);
                                }
                                // This is reached either because the referenced text was empty or
                                // because checkAddValueUpperLimitOverRangeCheck returned true. The
                                // message gets the reference field name and AddValueMax as its two
                                // format arguments.
                                if (isNotCheck == true)
                                {
                                    // データが範囲指定の上限値無しならエラー
                                    int errorCode = 40331;
                                    // %1には参照フィールド名、%2には加算値の最大値を設定する。
                                    string errorMsgTemp = string.Format(CultureInfo.InvariantCulture, ErrorMessage.CommandBuildErrorExCommandAddValueUpperLimitNoData, dateTime.AddValueUpperLimitReferenceField.Name, dateTime.AddValueMax);
                                    BuildStatus status = new BuildStatus(errorCode, dateTime, errorMsgTemp);
                                    throw new CommandFormatException(status);
                                }

                            }
                        }
                        #endregion
                        // This is only reached when no check threw. result2 may still be 0 or less
                        // if the limit is off or is not of type Reference.
                        param.Value = result2;
                        break;
                        #endregion
                        #region 加算入力可能範囲指定値
                    // The fixed limit value is sent whatever the limit type is.
                    case UPPER_LIMIT_VALUE_DATETIME:
                        param.Value = dateTime.AddValueInputRangeUpperLimitValue;
                        break;
                        #endregion
                        #region 加算入力可能最小値
                    case LOWER_LIMIT_DATETIME:
                        if (dateTime.AddValueInputRangeLowerLimit == true)
                        {
                            param.Value = 1;
                        }
                        else
                        {
                            param.Value = 0;
                        }
                        break;
                        #endregion
                        #region 加算入力可能範囲指定 最小値指定タイプ
                    case
                    LOWER_LIMIT_TYPE_DATETIME:
                        param.Value = dateTime.AddValueInputRangeLowerLimitType;
                        break;
                        #endregion
                        #region 加算入力可能範囲指定 最小値指定属性指定フィールド
                    // Mirrors the upper-limit field case with upper and lower swapped: the lookup
                    // comes first, checks run only for an enabled Reference lower limit, and then
                    // result3 is written.
                    case LOWER_LIMIT_FIELD_NO_DATETIME:
                        int result3 = fieldList.SearchFieldNo(dateTime.AddValueLowerLimitReferenceFieldName, FieldNode.Owner);

                        #region  例外チェック
                        if (dateTime.AddValueInputRangeLowerLimit == true
                            && dateTime.AddValueInputRangeLowerLimitType == DateTimeAddValueInputRangeTypes.Reference)
                        {
                            // As in the upper case, an empty name or a lookup result of 0 or less
                            // stops the build, here with the lower-limit message.
                            if ((result3 <= 0 && !string.IsNullOrEmpty(dateTime.AddValueLowerLimitReferenceFieldName))
                                || string.IsNullOrEmpty(dateTime.AddValueLowerLimitReferenceFieldName))
                            {
                                // データがみつからない場合はエラーを通知する
                                int errorCode = 40331;
                                BuildStatus status = new BuildStatus(errorCode, dateTime,
                                    ErrorMessage.CommandBuildErrorExCommandLowerLimit);
                                throw new CommandFormatException(status);
                            }
                            if (dateTime.AddValueLowerLimitReferenceField != null)
                            {
                                bool isNotCheck = false;
                                bool isConsistencyCheck = false;
                                string fieldName = "";

                                if (dateTime.AddValueLowerLimitReferenceField.DataSet == false
                                    && dateTime.AddValueLowerLimitReferenceField.DataType == DataTypes.Text)
                                {
                                    if (string.IsNullOrEmpty(dateTime.AddValueLowerLimitReferenceField.Text) == true)
                                    {
                                        isNotCheck = true;
                                    }
                                    else
                                    {
                                        try
                                        {
                                            fieldName = dateTime.AddValueLowerLimitReferenceField.Name;
                                            //  上限値も集計範囲（当日以外）で、参照先がテキストの場合、"上下限整合チェック"の表示項目はテキストフィールドになる為
                                            //  そのテキストフィールドの名前にFieldNameを変更する
                                            if (dateTime.AddValueInputRangeUpperLimit == true
                                              && dateTime.AddValueInputRangeUpperLimitType == DateTimeAddValueInputRangeTypes.Reference
                                              && dateTime.AddValueUpperLimitReferenceField != null)
                                            {
                                                bool checkFlg = dateTime.AddValueUpperLimitReferenceField.DataSet == false && dateTime.AddValueUpperLimitReferenceField.DataType == DataTypes.Text ? true : false;
                                                if (string.IsNullOrEmpty(dateTime.AddValueUpperLimitReferenceField.Text) == false)
                                                {
                                                    if (checkFlg == true)
                                                    {
                                                        fieldName = dateTime.AddValueUpperLimitReferenceField.Name;
                                                    }
                                                }
                                            }
                                            isConsistencyCheck = dateTime.checkAddValueUpperLowerLimitConsistencyCheck();
                                            // The same consistency check as in the upper case runs
                                            // first, followed by the lower-limit over-range check.
                                            isNotCheck = dateTime.checkAddValueLowerLimitOverRangeCheck();
                                        }
                                        catch (FormatException e)
                                        {
                                            int errorCode = 40331;
                                            BuildStatus status = new BuildStatus(errorCode, fieldName,
                                               e.Message);
                                            throw new CommandFormatException(status);
                                        }
                                    }
                                }
                                // Again the consistency failure takes precedence over the no-data
                                // failure.
                                if (isConsistencyCheck == true)
                                {
                                    // 上下限値の整合性が取れない場合はエラー
                                    int errorCode = 40331;
                                    string errorMsgTemp = string.Format(CultureInfo.InvariantCulture, ErrorMessage.CommandBuildErrorExCommandAddValueConsistency);
                                    BuildStatus status = new BuildStatus(errorCode, dateTime, errorMsgTemp);
                                    throw new CommandFormatException(status);
                                }
                                // The lower-limit no-data message also receives AddValueMax as its
                                // second argument, the same value the upper-limit case passes.
                                if (isNotCheck == true)
                                {
                                    // データが範囲指定の下限値無しならエラー
                                    int errorCode = 40331;
                                    // %1には参照フィールド名、%2には加算値の最大値を設定する。
                                    string errorMsgTemp = string.Format(CultureInfo.InvariantCulture, ErrorMessage.CommandBuildErrorExCommandAddValueLowerLimitNoData, dateTime.AddValueLowerLimitReferenceField.Name, dateTime.AddValueMax);
                                    BuildStatus status = new BuildStatus(errorCode, dateTime, errorMsgTemp);
                                    throw new CommandFormatException(status);
                                }
                            }
                        }
                        #endregion
                        // As with result2, this value is written unchecked when the lower limit is
                        // off or is not of type Reference.
                        param.Value = result3;
                        break;
                        #endregion
                        #region 加算入力可能範囲指定値
                    case LOWER_LIMIT_VALUE_DATETIME:
                        param.Value = dateTime.AddValueInputRangeLowerLimitValue;
                        break;
                    #endregion
                        #region 加算入力可能範囲指定 最小値指定 重複印刷時処理
                    // The enum value is assigned directly, without an int cast.
                    case LOWER_LIMIT_UNIQUE_DATETIME:
                        param.Value = dateTime.AddValueInputRangeUniqueProcessTypes;
                        break;
                    #endregion
                        #region 表示モードの値
                    // This is the only parameter taken from the displayMode argument rather than
                    // from the item or the field list, and it is sent as the enum's integer value.
                    case DISPLAY_MODE_VALUE:
                        param.Value = (int)displayMode;
                        break;
                    #endregion
                        #region コピー元フィールドを加算入力の値として保存するかどうか
                    // SaveInputValue is assigned as it is, without the 1/0 conversion applied to
                    // the other flags.
                    case IS_SAVE_INPUT_VALUE:
                        param.Value = dateTime.SaveInputValue;
                        break;
                    #endregion

                    case CLEAR_TIMING_INPUT:
                        param.Value = (int)dateTime.ClearTimingInput;
                        break;

                    case CheckPassValue:

                        param.Value = dateTime.SetPassCheckValue;

                        break;

                    #region デフォルト
                    // Code 40398 marks an unrecognised parameter name. A format row that carries a
                    // new parameter needs a matching case here, or every build for that mode
                    // fails.
                    default:
                        //該当する置き換える引数がない場合　エラーを通知する
                        int errorCodeTemp = 40398;
                        BuildStatus statusTemp = new BuildStatus(errorCodeTemp, dateTime, ErrorMessage.CommandBuildErrorExCommand);
                        throw new CommandFormatException(statusTemp);
                        #endregion

                }
            }

            // Formats the command from the parameter values set in the loop; resultField has
            // already been settled by then.
            return commandFormat.FormatCommand();
            #endregion
        }
        #endregion
        #region 入力デバイス日付時刻コマンドアトリビュートデータ

        /// <summary>
        /// 日付時刻モードの属性データを取得し、
        /// 置き換える引数に設定することでコマンドアトリビュートのデータを取得する
        /// </summary>
        /// <param name="mode">入力デバイス日付時刻コマンドモードENUM</param>
        /// <returns>入力デバイス時刻日付コマンド属性</returns>
        protected PrinterCommandFormat GetCommandFormat(InputDeviceCommandDateTime.InputMode mode)
        {
            PrinterCommandFormat retVal;

            // 条件式の文字列を作成
            string selector = "InputMode = '{0}'";
            // The enum is formatted by name, so mode CopyPart gives the filter InputMode =
            // 'CopyPart'. The InputMode column must therefore hold mode names, not numbers.
            string filter = string.Format(
                CultureInfo.InvariantCulture,
                selector,
                mode);
            // If several rows match, only the first is used. If none match, the method returns
            // null, which FormatCommand turns into error 40302.
            DataRow[] rows = mCommand.Select(filter);
            if (rows.Length > 0)
            {
                // データ作成
                retVal = GetCommandFormat(rows[0]);
            }
            else
            {
                retVal = null;
            }
            return retVal;
        }
        #endregion
        #endregion
        #region 各ENUM

        /// <summary>
        /// ENUM名称：入力デバイス日付時刻モードコマンド情報
        /// </summary>
        public enum InputMode
        {
            /// <summary>
            /// 固定項目モード
            /// </summary>
            Fix = 0,

            /// <summary>
            /// 全体コピーモード
            /// </summary>
            CopyAll = 1,

            /// <summary>
            /// 部分コピーモード
            /// </summary>
            CopyPart = 2,

            /// <summary>
            /// 固定項目＋プリセットテーブルモード
            /// </summary>
            FixPreset = 3,
        }
        #endregion
    }
}
