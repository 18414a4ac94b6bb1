/*
 * Builds the printer command for a print-quantity input item. FormatCommand first rejects an item
 * whose ExCommand edit definition reports an error. It then picks the format row matching the
 * given InputMode when the quantity edit menu is enabled, and otherwise uses the parameterless
 * GetCommandFormat. Each format parameter is filled from the LayoutItemPrintQuantity, the field
 * list's current number, the preset table or the binary command table. A missing format (40802) or
 * an unknown parameter name (40898) throws a CommandFormatException.
 */
using System;
using System.Data;
using System.Globalization;

using DalleTro.Elements;
using DalleTro.CommandBuilder;
using DalleTro.PrinterInfos;
using DalleTro.Edit;
using DalleTro.Language;

namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// クラス説明:入力デバイス数量のコマンドを作成する。
    /// プリンタコマンド情報からコマンドを生成する。
    /// </summary>
    /// <remarks>
    /// ※ InputDeviceCommandQuantity
    /// </remarks>
    public class InputDeviceCommandQuantity : PrinterCommand
    {
        #region 各フィールド属性値

        /// <summary>
        /// フィールド属性　フィールドNo
        /// </summary>
        protected const string FIELD_NO_QTY = "FIELDNO";

        /// <summary>
        /// フィールド属性　モードセット
        /// </summary>
        protected const string DISP_LCD_QTY = "DISPLCD";

        /// <summary>
        /// フィールド属性　固定表示値
        /// </summary>
        protected const string DEFAULT_QTY = "QTY";

        /// <summary>
        /// フィールド属性　多重取り
        /// </summary>
        protected const string TYPE_QTY = "TYPE";

        /// <summary>
        /// フィールド属性　桁数
        /// </summary>
        protected const string FIELD_LENGTH_QTY = "FIELDLENGTH";

        /// <summary>
        /// フィールド属性　項目名称
        /// </summary>
        protected const string FIELD_NAME_QTY = "FIELDNAME";

        /// <summary>
        /// フィールド属性　最小値
        /// </summary>
        protected const string MIN_VALUE = "MINVALUE";

        /// <summary>
        /// フィールド属性　最大値
        /// </summary>
        protected const string MAX_VALUE = "MAXVALUE";

        /// <summary>
        /// フィールド属性　フィールドNo（コピー元１）
        /// </summary>
        protected const string COPY_FIELD_NO1_STANDARD = "COPYFIELDNO1";

        /// <summary>
        /// フィールド属性　桁数（コピー元１）
        /// </summary>
        protected const string COPY_LENGTH1_STANDARD = "COPYLENGTH1";

        /// <summary>
        /// フィールド属性　桁位置（コピー元１）
        /// </summary>
        protected const string COPY_SOURCE1_STANDARD = "COPYSSTART1";

        /// <summary>
        /// フィールド属性　桁補充
        /// </summary>
        protected const string SUPPY1_STANDARD = "SUPPLY1";

        /// <summary>
        /// フィールド属性　プリセットテーブルNo
        /// </summary>
        protected const string PRESET_TABLE_NO_STANDARD = "PRESETTABLENO";
        #endregion
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCommand">PrinterCommandの帳票から取得したDataTableを参照する</param>
        public InputDeviceCommandQuantity(DataTable dataCommand) : base(dataCommand)
        {
        }
        #endregion
        #region メソッド
        #region コマンドのフォーマット
        /// <summary>
        /// 入力デバイスの数量のコマンドをフォーマットするメソッド
        /// </summary>
        /// <param name="printQuantity">LayoutItemPrintQuantity</param>
        /// <param name="fieldList">帳票項目のDropDown用リストObject</param>
        /// <param name="binaryCommandTable">バイナリーコマンドデータテーブル</param>
        /// <param name="mode">入力デバイス数量コマンドモードENUM</param>
        /// <param name="enablePrintQuantityEditMenu">印字数量編集ができるor不可のフラグ</param>
        /// <returns>入力デバイスの数量のコマンド文字列</returns>
        public string FormatCommand(LayoutItemPrintQuantity printQuantity, ExtendedFieldList fieldList,
            BinaryCommandTable binaryCommandTable, InputDeviceCommandQuantity.InputMode mode, bool enablePrintQuantityEditMenu)
        {
            #region 項目のプロパティを変数に代入する処理
            PrinterInfo printerInfo = printQuantity.PrinterInfo;
            InputDeviceInfo inputDeviceInfo = printQuantity.InputDeviceInfo;
            PresetTableDefinition presetTableDefinition = printQuantity.PresetTableDefinition;
            string displayName = printQuantity.DisplayName;
            // This uses the ExCommand edit mode, unlike the Design mode of the date-time command;
            // only the error result is consulted.
            EditField editDefaultProperty = printQuantity.GetEditField(LayoutItem.EditMode.ExCommand);
            if (editDefaultProperty.Result == EditField.EditResultType.Error)
            {
                throw new InvalidOperationException(editDefaultProperty.ErrorMessage);
            }
            #endregion
            #region 入力デバイス数量コマンド属性を取得
            PrinterCommandFormat commandFormat;
            // When the edit menu is disabled, the mode argument is ignored entirely.
            if (enablePrintQuantityEditMenu == true)
            {
                commandFormat = GetCommandFormat(mode);
            }
            else
            {
                commandFormat = GetCommandFormat();
            }
            #endregion
            #region 入力デバイス数量コマンド属性を取得できなかった場合の処理
            // Either lookup can return null, and both end here with code 40802.
            if (commandFormat == null)
            {
                // データがみつからない場合はエラーを通知する
                int errorCode = 40802;
                BuildStatus status = new BuildStatus(errorCode, printQuantity, ErrorMessage.CommandBuildErrorExCommand);
                throw new CommandFormatException(status);
            }
            #endregion
            #region パラメータにセットする入力デバイス数量条件、又は作成内容
            // 入力デバイス数量コマンド属性取得できる場合

            //コマンドフォーマットに必要な置き換える引数を設定する

            foreach (PrinterCommandParameter param in commandFormat.Parameters)
            {
                // Every parameter named by the format must have a case here; values are written in
                // place and read by FormatCommand at the end.
                switch (param.Name)
                {
                    case FIELD_NO_QTY:
                        //数量のフィールド番号を入力コマンドアセンブラーのフィールド番号
                        param.Value = fieldList.FieldNo;
                        break;
                        #region モードセット
                    // This flag is inverted: InputPrintQuantity true sends 0 and false sends 1.
                    case DISP_LCD_QTY:
                        //数量の印刷前の入力をする　Yes（フィールド属性：0）、No（フィールド属性：1）
                        if (printQuantity.InputPrintQuantity == true)
                        {
                            param.Value = 0;
                        }
                        else
                        {
                            param.Value = 1;
                        }
                        break;
                        #endregion
                        #region 固定表示値
                    // The quantity is sent as the item's Text value directly, not through the
                    // binary command table as the name is.
                    case DEFAULT_QTY:
                        //数量の値　編集定義の値
                        param.Value = printQuantity.Text;
                        break;
                        #endregion
                        #region 多重取り
                    // Only PrintModes.Combination gives 1; every other print mode gives 0.
                    case TYPE_QTY:
                        //数量の印字モード　　多重取りスイッチ（編集定義）の値
                        if (printQuantity.PrintMode == PrintModes.Combination)
                        {
                            //有効の場合
                            param.Value = 1;
                        }
                        else
                        {
                            //無効の場合
                            param.Value = 0;
                        }
                        break;
                        #endregion
                        #region 項目桁数
                    case FIELD_LENGTH_QTY:
                        //数量の桁数　フィールド幅（編集定義）の値
                        param.Value = printQuantity.Length;
                        break;
                        #endregion
                        #region 項目名称
                    // The name goes through AddString, and the value returned by that call goes
                    // into the command.
                    case FIELD_NAME_QTY:
                        //数量の項目名称　フィールド名称（編集定義）の値
                        param.Value = binaryCommandTable.AddString(printQuantity.DisplayName);
                        break;
                        #endregion
                        #region 数量最小値
                    case MIN_VALUE:
                        //数量の最小値　最小値（編集定義）の値
                        param.Value = printQuantity.MinValue;
                        break;
                        #endregion
                        #region 数量最大値
                    case MAX_VALUE:
                        //数量の最大値　最大値（編集定義）の値
                        param.Value = printQuantity.MaxValue;
                        break;
                        #endregion
                        #region フィールドNo（コピー元１）
                    // Unlike the date-time copy source, the lookup result is not checked, so a
                    // name that is not found is written as whatever SearchFieldNo returned.
                    case COPY_FIELD_NO1_STANDARD:
                        //コピー元フィールド番号　コピー元フィールド（編集定義）に該当するフィールド番号　※オーナーフィールドから検索
                        //コピー元フィールド参照
                        param.Value = fieldList.SearchFieldNo(printQuantity.ReferenceFieldName, FieldNode.Owner);
                        break;
                        #endregion
                        #region 桁数（コピー元１）
                    // The copy length and copy start are taken from the item without any range
                    // check.
                    case COPY_LENGTH1_STANDARD:
                        //コピー元桁数　コピー桁数（編集定義）の値
                        param.Value = printQuantity.PrintQuantityReferenceLength;
                        break;
                        #endregion
                        #region 桁位置（コピー元１）
                    case COPY_SOURCE1_STANDARD:
                        //コピー元開始位置　コピー開始位置（編集定義）の値
                        param.Value = printQuantity.PrintQuantityReferenceStart;
                        break;
                        #endregion
                        #region 桁補充
                    // Filling is sent as its enum integer value.
                    case SUPPY1_STANDARD:
                        //数量の補充フラグ　数量の値・コピー元の値を桁補充　（編集定義）の値
                        param.Value = (int)printQuantity.Filling;
                        break;
                        #endregion
                        #region プリセットテーブルNo
                    // 0 is sent when no preset table is defined.
                    case PRESET_TABLE_NO_STANDARD:
                        //プリセット番号　プリセットテーブル（編集定義）の値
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
                        #region デフォルト
                    // Code 40898 marks a parameter name that this class does not handle.
                    default:
                        //該当する置き換える引数がない場合　エラーを通知する
                        int errorCode = 40898;
                        BuildStatus status = new BuildStatus(errorCode, printQuantity, ErrorMessage.CommandBuildErrorExCommand);
                        throw new CommandFormatException(status);
                        #endregion
                }
            }
            #endregion
            #region 作成したコマンドを返す
            // Formats the command from the parameter values assigned in the loop.
            return commandFormat.FormatCommand();
            #endregion
        }
        #endregion
        #region モードで属性データを取得し、置き換える引数に設定する

        /// <summary>
        /// モードで属性データを取得し、置き換える引数に設定する
        /// </summary>
        /// <param name="mode">入力デバイス数量コマンドモードENUM</param>
        /// <returns>入力デバイス数量コマンド属性</returns>
        protected PrinterCommandFormat GetCommandFormat(InputDeviceCommandQuantity.InputMode mode)
        {
            PrinterCommandFormat retVal;

            // 条件式の文字列を作成
            string selector = "InputMode = '{0}'";
            // Mode names, not numbers, are matched, so InputPreset gives the filter InputMode =
            // 'InputPreset'.
            string filter = string.Format(
                CultureInfo.InvariantCulture,
                selector,
                mode);

            DataRow[] rows = mCommand.Select(filter);
            // The first matching row is used; no match returns null, which leads to error 40802 in
            // FormatCommand.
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
        /// ENUM名称：入力デバイス数量モードコマンド情報
        /// </summary>
        public enum InputMode
        {
            /// <summary>
            /// 固定項目モード
            /// </summary>
            Fix = 0,

            /// <summary>
            /// 入力項目モード
            /// </summary>
            Input = 1,

            /// <summary>
            /// 連動項目　コピー１
            /// </summary>
            Copy1 = 2,

            /// <summary>
            /// 固定項目＋プリセットテーブルモード
            /// </summary>
            FixPreset = 3,

            /// <summary>
            /// 入力項目＋プリセットテーブルモード
            /// </summary>
            InputPreset = 4,
        }
        #endregion
    }
}
