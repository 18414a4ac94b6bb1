/*
 * Builds the printer command text for a table-conversion field. FormatCommand checks the field's
 * edit result and picks the command-table row whose InputMode column equals the requested mode. It
 * then walks that row's parameters, filling each from the field, the field list, the printer
 * encoding or the binary string table, and stops on any parameter name it does not know. Build
 * errors carry the extended-command plus table error base and a specific code, so callers can tell
 * which step failed.
 */
using System;
using System.Data;
using System.Globalization;

using DalleTro.CommandBuilder;
using DalleTro.Edit;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Language;
using DalleTro.PrinterInfos;

namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// テーブル変換する項目の入力装置コマンドを作成するクラスです。
    /// コマンドの行は InputMode 列の値で選びます。
    /// </summary>
    public class InputDeviceCommandTable : PrinterCommand
    {
        #region 定数定義
        /// <summary>
        /// テーブル変換項目のモード(コマンドテーブルの InputMode 列の値)
        /// </summary>
        public enum InputMode
        {
            /// <summary>固定値</summary>
            Fix,
            /// <summary>固定値(グラフィックテーブル)</summary>
            FixGraphicTable,
            /// <summary>固定プリセット</summary>
            FixPreset,
            /// <summary>入力</summary>
            Input,
            /// <summary>入力(グラフィックテーブル)</summary>
            InputGraphicTable,
            /// <summary>入力(デフォルト値)</summary>
            InputDefault,
            /// <summary>入力(デフォルト値、グラフィックテーブル)</summary>
            InputDefaultGraphicTable,
            /// <summary>入力プリセット</summary>
            InputPreset,
            /// <summary>複写1</summary>
            Copy1,
            /// <summary>複写1(グラフィックテーブル)</summary>
            Copy1GraphicTable,
        }

        /// <summary>
        /// These names are matched against each parameter's Name in FormatCommand; a row parameter
        /// not listed here aborts the build as an invalid parameter.
        /// </summary>
        protected const string FIELD_NO_TABLE = "FIELDNO";
        protected const string FIELD_LENGTH_TABLE = "FIELDLENGTH";
        protected const string NAME_LENGTH_TABLE = "FIELDNAMELENGTH";
        protected const string NAME_TABLE = "FIELDNAME";
        protected const string TABLE_NO_TABLE = "TABLENO";
        protected const string FIX_DATA_TABLE = "FIXFIELD";
        protected const string DEFAULT_DATA_LENGTH_TABLE = "DEFINPUTLENGTH";
        protected const string DEFAULT_DATA_TABLE = "DEFINPUT";
        protected const string COPY_FIELD_NO1_TABLE = "COPYFIELDNO1";
        protected const string PRESET_TABLE_NO_TABLE = "PRESETTABLENO";
        protected const string DISPLAY_MODE_VALUE = "DISPLAYMODEVALUE";
        protected const string IS_SAVE_INPUT_VALUE = "ISSAVEINPUTVALUE";
        protected const string CLEAR_TIMING_INPUT = "CLEARTIMINGINPUT";
        protected const string CheckPassValue = "PASS_VALUE";

        /// <summary>エラー番号(拡張コマンド + テーブル)</summary>
        private const int ErrorBase = BuildStatus.EXTEND_COMMAND + BuildStatus.TABLE_EXTEND;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// テーブル変換項目のコマンドテーブルを指定して初期化します。
        /// </summary>
        /// <param name="dataCommand">コマンドテーブル</param>
        public InputDeviceCommandTable(DataTable dataCommand)
            : base(dataCommand)
        {
        }
        #endregion

        #region 公開メソッド
        /// <summary>
        /// テーブル変換項目のコマンドを生成します。
        /// </summary>
        /// <param name="field">対象フィールド</param>
        /// <param name="mode">モード</param>
        /// <param name="displayMode">表示モード</param>
        /// <param name="fieldList">フィールドリスト</param>
        /// <param name="binaryCommandTable">バイナリテーブル</param>
        /// <returns>コマンド</returns>
        /// <exception cref="CommandFormatException">コマンド定義がない、複写元がない、不明なパラメータ</exception>
        public string FormatCommand(LayoutItemField field, InputMode mode, DisplayModeTypes displayMode,
            ExtendedFieldList fieldList, BinaryCommandTable binaryCommandTable)
        {
            // 編集エラーはコマンドを作る前に止める
            EditField editField = field.GetEditField(LayoutItem.EditMode.ExCommand);
            // An edit error throws InvalidOperationException with the edit message rather than a
            // CommandFormatException, so it carries no build status number.
            if (editField.Result == EditField.EditResultType.Error)
            {
                throw new InvalidOperationException(editField.ErrorMessage);
            }

            PrinterCommandFormat format = GetCommandFormat(mode);
            // A mode with no row in the command table yields the missing-command error.
            if (format == null)
            {
                BuildStatus status = new BuildStatus(ErrorBase + BuildStatus.NOTHING_COMMAND_ERROR, field, ErrorMessage.CommandBuildErrorExCommand);
                throw new CommandFormatException(status);
            }

            PrinterInfo printer = field.PrinterInfo;
            string fieldName = field.DisplayName;
            // テーブル変換項目の値はテーブルのコード(固定値または入力のデフォルト値)
            string code = field.Text ?? string.Empty;
            PresetTableDefinition presetTable = field.PresetTableDefinition;

            // Parameters are filled in the order the format lists them; the first unknown name
            // throws, leaving the earlier ones already set.
            foreach (PrinterCommandParameter param in format.Parameters)
            {
                switch (param.Name)
                {
                    case FIELD_NO_TABLE:
                        param.Value = fieldList.FieldNo;
                        break;
                    case FIELD_LENGTH_TABLE:
                        param.Value = field.Length;
                        break;
                    case NAME_LENGTH_TABLE:
                        // Lengths are byte counts in the printer's encoding, not character counts,
                        // so a character the encoding stores in two bytes counts twice.
                        param.Value = printer.Encoding.GetByteCount(fieldName);
                        break;
                    case NAME_TABLE:
                        // The parameter receives whatever AddString returns for the name, not the
                        // name itself.
                        param.Value = binaryCommandTable.AddString(fieldName);
                        break;
                    case TABLE_NO_TABLE:
                        param.Value = field.TableNo;
                        break;
                    case FIX_DATA_TABLE:
                    // Fixed-value and default-input rows both take the same code string, so one
                    // case serves whichever name the row uses.
                    case DEFAULT_DATA_TABLE:
                        param.Value = binaryCommandTable.AddString(code);
                        break;
                    case DEFAULT_DATA_LENGTH_TABLE:
                        // Measures the same code string as the data parameters, so the sent length
                        // matches the stored string.
                        param.Value = printer.Encoding.GetByteCount(code);
                        break;
                    case COPY_FIELD_NO1_TABLE:
                        {
                            // The referenced field is looked up among the owner's fields; a result
                            // of 0 or less counts as not found and raises the field-1 error.
                            int fieldNo = fieldList.SearchFieldNo(field.ReferenceFieldName, FieldNode.Owner);
                            if (fieldNo <= 0)
                            {
                                BuildStatus status = new BuildStatus(ErrorBase + BuildStatus.NOTHING_FIELD1_ERROR, field, ErrorMessage.CommandBuildErrorExCommand);
                                throw new CommandFormatException(status);
                            }
                            param.Value = fieldNo;
                        }
                        break;
                    case PRESET_TABLE_NO_TABLE:
                        // A field without a preset table sends table number 0.
                        param.Value = (presetTable == null) ? 0 : presetTable.No;
                        break;
                    case DISPLAY_MODE_VALUE:
                        param.Value = (int)displayMode;
                        break;
                    case IS_SAVE_INPUT_VALUE:
                        param.Value = field.SaveInputValue;
                        break;
                    case CLEAR_TIMING_INPUT:
                        param.Value = (int)field.ClearTimingInput;
                        break;
                    case CheckPassValue:
                        param.Value = field.SetPassCheckValue;
                        break;
                    default:
                        {
                            BuildStatus status = new BuildStatus(ErrorBase + BuildStatus.INVALID_PARAM_ERROR, field, ErrorMessage.CommandBuildErrorExCommand);
                            throw new CommandFormatException(status);
                        }
                }
            }

            return format.FormatCommand();
        }
        #endregion

        #region 内部メソッド
        /// <summary>
        /// モードからコマンドテーブルの行を取得します。該当する行がなければnull。
        /// </summary>
        /// <param name="mode">モード</param>
        protected PrinterCommandFormat GetCommandFormat(InputMode mode)
        {
            // Enum formatting yields the member name, so InputDefault builds the filter InputMode
            // = 'InputDefault' against the base class's mCommand table.
            string filter = string.Format(CultureInfo.InvariantCulture, @"InputMode = '{0}'", mode);
            DataRow[] rows = mCommand.Select(filter);
            // If several rows share the mode, only the first one returned is used.
            return (rows.Length > 0) ? PrinterCommand.GetCommandFormat(rows[0]) : null;
        }
        #endregion
    }
}
