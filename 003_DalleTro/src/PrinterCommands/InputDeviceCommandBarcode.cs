/*
 * Builds the command string that sets up a barcode item on an input device. FormatCommand first
 * edits and trims the item's leading and fixed texts, then uses GetCommandFormat to pick the
 * format row for the input mode. It walks that format's parameters in order and fills each one by
 * name from the barcode, the field list, the printer and device info, and the binary command
 * table, which takes strings and returns indexes. Up to three join settings are handled alike,
 * numbered 1 to 3 in parameter names and 0 to 2 in indexed barcode calls. An edit error, a missing
 * format, an unfound field or an unknown parameter name stops the build with an exception.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Globalization;
using DalleTro.CommandBuilder;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.PrinterInfos;

namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// 作成コマンドを作成するクラスです。
    /// </summary>
    public class InputDeviceCommandBarcode : PrinterCommand
    {
        /// <summary>
        /// 項目振り分け列挙型
        /// </summary>
        public enum InputMode
        {
            /// <summary>
            /// 固定
            /// </summary>
            Fix = 0,
            /// <summary>
            /// 入力
            /// </summary>
            Input = 1,
            /// <summary>
            /// 入力(キーボードのみ)
            /// </summary>
            InputKeybordOnly = 2,
            /// <summary>
            /// 複写1
            /// </summary>
            Copy1 = 3,
            /// <summary>
            /// 複写2
            /// </summary>
            Copy2 = 4,
            /// <summary>
            /// 複写3
            /// </summary>
            Copy3 = 5,
            /// <summary>
            /// 複写12
            /// </summary>
            Copy12 = 6,
            /// <summary>
            /// 複写13
            /// </summary>
            Copy13 = 7,
            /// <summary>
            /// 複写23
            /// </summary>
            Copy23 = 8,
            /// <summary>
            /// 複写123
            /// </summary>
            Copy123 = 9,
            /// <summary>
            /// 作成テーブル入力(固定)
            /// </summary>
            TableFix = 10,
            /// <summary>
            /// 作成テーブル入力(入力)
            /// </summary>
            TableInput = 11,
            /// <summary>
            /// 作成テーブル入力(デフォルト値)
            /// </summary>
            TableInputDefault = 12,
            /// <summary>
            /// 作成テーブル入力(参照)
            /// </summary>
            TableCopy = 13,
            /// <summary>
            /// プリセット登録(固定)
            /// </summary>
            FixPreset = 14,
            /// <summary>
            /// プリセット登録(入力)
            /// </summary>
            InputPreset = 15,
            /// <summary>
            /// プリセット登録(入力(キーボードのみ))
            /// </summary>
            InputPresetKeybordOnly = 16,
            /// <summary>
            /// プリセット登録(作成テーブル入力(固定))
            /// </summary>
            TableFixPreset = 17,
            /// <summary>
            /// プリセット登録(作成テーブル入力(入力))
            /// </summary>
            TableInputPreset = 18,
        }

        /// <summary>
        /// Parameter names a command format may list. FormatCommand's switch matches each
        /// parameter's Name against these exact strings, and C# string switches compare ordinally,
        /// so a format must spell them the same way, case included. Any other name reaches the
        /// default case and throws an unknown-parameter error. The three FIELDNO names get
        /// consecutive field numbers starting at fieldList.FieldNo.
        /// </summary>
        protected const string FIELD_NO_BARCODE = "FIELDNO";
        protected const string FIELD_NO_2_BARCODE = "FIELDNO2";
        protected const string FIELD_NO_3_BARCODE = "FIELDNO3";

        /// <summary>
        /// Names for the leading text, which goes out as a byte length and a string-table index.
        /// </summary>
        protected const string PRE_FIELD_LENGTH = "PREFIELDLENGTH";
        protected const string PRE_FIELD = "PREFIELD";

        /// <summary>
        /// FIELDLENGTH gets the byte count of the trimmed leading text, and BARCODETYPE gets the
        /// barcode's ExtendedCommandNo.
        /// </summary>
        protected const string FIELD_LENGTH_BARCODE = "FIELDLENGTH";
        protected const string BARCODE_TYPE = "BARCODETYPE";

        /// <summary>
        /// Names filled straight from barcode settings. Most are enum values cast to int. The fixed
        /// data and the item name each go out as a byte length plus a string-table index.
        /// </summary>
        protected const string DATA_CHECK_BARCODE = "CHECKFIELD";
        protected const string LENGTH_CHECK_BARCODE = "CHECKLENGTH";
        protected const string SUPPY_BARCODE = "SUPPLY";
        protected const string CD_BARCODE = "CD";
        protected const string FIX_START_BARCODE = "FIXSTART";
        protected const string FIX_LENGTH_BARCODE = "FIXLENGTH";
        protected const string FIX_DATA_BARCODE = "FIXFIELD";
        protected const string INPUT_START_BARCODE = "INPUTSTART";
        protected const string INPUT_LENGTH_BARCODE = "INPUTLENGTH";
        protected const string NAME_LENGTH_BARCODE = "FIELDNAMELENGTH";
        protected const string NAME_BARCODE = "FIELDNAME";

        /// <summary>
        /// Names for join 1. Every name in this block maps to a barcode member starting with Join1
        /// or to an indexed getter called with 0. The join 2 and join 3 blocks map the same way to
        /// Join2 or index 1 and to Join3 or index 2. A change to how one block is handled usually
        /// needs the same change in the other two.
        /// </summary>
        protected const string COPY_FIELD_NO1_BARCODE = "COPYFIELDNO1";
        protected const string COPY_LENGTH1_BARCODE = "COPYLENGTH1";
        protected const string COPY_SOURCE1_BARCODE = "COPYSSTART1";
        protected const string COPY_DESTINATION1_BARCODE = "COPYDSTART1";
        protected const string SUPPY1_BARCODE = "SUPPLY1";
        protected const string EDITTYPE1_BARCODE = "EDITTYPE1";
        protected const string COLUMNNUMBER1_BARCODE = "COLUMNNUMBER1";
        protected const string JOINTYPE1_BARCODE = "JOINTYPE1";
        protected const string DATACOMPARETYPE1_BARCODE = "DATACOMPARETYPE1";
        protected const string DATEFORMAT1_BARCODE = "DATEFORMAT1";
        protected const string COMPAREDATA1_BARCODE = "COMPAREDATA1";
        protected const string CALCULATE1 = "CALCULATE1";

        /// <summary>
        /// Join 2 names. FormatCommand handles them with a copy of the join 1 cases that uses Join2
        /// members, index 1 and the Join2 node.
        /// </summary>
        protected const string COPY_FIELD_NO2_BARCODE = "COPYFIELDNO2";
        protected const string COPY_LENGTH2_BARCODE = "COPYLENGTH2";
        protected const string COPY_SOURCE2_BARCODE = "COPYSSTART2";
        protected const string COPY_DESTINATION2_BARCODE = "COPYDSTART2";
        protected const string SUPPY2_BARCODE = "SUPPLY2";
        protected const string EDITTYPE2_BARCODE = "EDITTYPE2";
        protected const string COLUMNNUMBER2_BARCODE = "COLUMNNUMBER2";
        protected const string JOINTYPE2_BARCODE = "JOINTYPE2";
        protected const string DATACOMPARETYPE2_BARCODE = "DATACOMPARETYPE2";
        protected const string DATEFORMAT2_BARCODE = "DATEFORMAT2";
        protected const string COMPAREDATA2_BARCODE = "COMPAREDATA2";
        protected const string CALCULATE2 = "CALCULATE2";

        /// <summary>
        /// Join 3 names, handled like join 1 with Join3 members, index 2 and the Join3 node.
        /// </summary>
        protected const string COPY_FIELD_NO3_BARCODE = "COPYFIELDNO3";
        protected const string COPY_LENGTH3_BARCODE = "COPYLENGTH3";
        protected const string COPY_SOURCE3_BARCODE = "COPYSSTART3";
        protected const string COPY_DESTINATION3_BARCODE = "COPYDSTART3";
        protected const string SUPPY3_BARCODE = "SUPPLY3";
        protected const string EDITTYPE3_BARCODE = "EDITTYPE3";
        protected const string COLUMNNUMBER3_BARCODE = "COLUMNNUMBER3";
        protected const string JOINTYPE3_BARCODE = "JOINTYPE3";
        protected const string DATACOMPARETYPE3_BARCODE = "DATACOMPARETYPE3";
        protected const string DATEFORMAT3_BARCODE = "DATEFORMAT3";
        protected const string COMPAREDATA3_BARCODE = "COMPAREDATA3";
        protected const string CALCULATE3 = "CALCULATE3";

        /// <summary>
        /// Names used by the table-input and preset modes: table number, digit count, result field,
        /// default data length and index, referenced field number and preset table number.
        /// </summary>
        protected const string TABLE_NO_BARCODE = "TABLENO";
        protected const string LENGTH = "LENGTH";
        protected const string RESULT_FIELD_BARCODE = "RESULTFIELD";
        protected const string DEFAULT_DATA_LENGTH_TABLE_BARCODE = "DEFINPUTLENGTH";
        protected const string DEFAULT_DATA_TABLE_BARCODE = "DEFINPUT";
        protected const string COPY_FIELD_NO_TABLE_BARCODE = "COPYFIELDNO";
        protected const string PRESET_TABLE_NO_BARCODE = "PRESETTABLENO";

        /// <summary>
        /// Name for the string-table index of the sub table-input item's display name. Unlike the
        /// other names, its text is written in mixed case.
        /// </summary>
        protected const string TableInputFieldName = "TableInputFieldName";

        /// <summary>
        /// DEFAULTEMPTY is a bool computed from the trimmed leading text. STARTCODE and STOPCODE
        /// carry the barcode's StartChar and StopChar as they are.
        /// </summary>
        protected const string DEFAULTEMPTY = "DEFAULTEMPTY";
        protected const string STARTCODE = "STARTCODE";
        protected const string STOPCODE = "STOPCODE";

        /// <summary>
        /// The save flag goes out as a bool, and the clear timing goes out as its int value.
        /// </summary>
        protected const string IS_SAVE_INPUT_VALUE = "ISSAVEINPUTVALUE";
        protected const string CLEAR_TIMING_INPUT = "CLEARTIMINGINPUT";

        /// <summary>
        /// Name for the barcode's SetPassCheckValue, which is passed on without conversion.
        /// </summary>
        protected const string CheckPassValue = "PASS_VALUE";

        /// <summary>
        /// Hands the command definition table to PrinterCommand unchanged. Nothing else is set up
        /// here.
        /// </summary>
        public InputDeviceCommandBarcode(DataTable dataCommand)
            : base(dataCommand)
        {
        }

        /// <summary>
        /// Returns the finished command string for one barcode item in the given mode. The order of
        /// steps matters. The leading and fixed texts are edited and trimmed first, so an edit
        /// error throws before any format lookup. Next the format for the mode is found, and every
        /// parameter is assigned in the order the format lists them. Only after the whole loop does
        /// cmdFormat.FormatCommand produce the text. Strings go into binaryCommandTable as their
        /// parameters are reached, so the order of the indexes follows the order of the parameters.
        /// </summary>
        public string FormatCommand(LayoutItemBarcode barcode, InputMode mode, ExtendedFieldList fieldList, BinaryCommandTable binaryCommandTable)
        {
            // printerInfo supplies the encoding behind every byte length and the TrimByte applied
            // to both texts.
            PrinterInfo printerInfo = barcode.PrinterInfo;
            // inputDeviceInfo supplies the field length limit, the join capability flags, and the
            // compare-data and calculation formatters.
            InputDeviceInfo inputDeviceInfo = barcode.InputDeviceInfo;
            // May be null. FIXLENGTH, DEFINPUTLENGTH and PRESETTABLENO each branch on whether it
            // is set.
            PresetTableDefinition presetTableDefinition = barcode.PresetTableDefinition;

            // Used untrimmed for the name length and the name index.
            string displayName = barcode.DisplayName;

            // The leading text comes from the pre-edit field in ExCommand mode. An Error result
            // throws InvalidOperationException with the edit's own message, before any format is
            // looked up or any string is added to the table.
            DalleTro.Edit.EditField preText = barcode.GetPreEditField(LayoutItem.EditMode.ExCommand);
            if (preText.Result == Edit.EditField.EditResultType.Error)
            {
                throw new InvalidOperationException(preText.ErrorMessage);
            }
            // Trimmed against the device's barcode FieldLengthMax. PRE_FIELD_LENGTH, PRE_FIELD,
            // FIELDLENGTH and DEFAULTEMPTY all read this trimmed value, so a length and its stored
            // string always describe the same text.
            string preTextStr = printerInfo.TrimByte(preText.Text, inputDeviceInfo.BarcodeItemInfo.FieldLengthMax, true);

            // The fixed text is edited the same way, and an Error result also aborts with its
            // message.
            DalleTro.Edit.EditField fixedText = barcode.GetEditField(LayoutItem.EditMode.ExCommand);
            if (fixedText.Result == Edit.EditField.EditResultType.Error)
            {
                throw new InvalidOperationException(fixedText.ErrorMessage);
            }
            // Trimmed with the same limit. FIXLENGTH, FIXFIELD, DEFINPUTLENGTH and DEFINPUT read
            // this value.
            string fixedTextStr = printerInfo.TrimByte(fixedText.Text, inputDeviceInfo.BarcodeItemInfo.FieldLengthMax, true);

            // Each CALCULATE case reassigns this to the operators returned by
            // OutputCalculateOperators. The empty list here is only a starting value.
            List<LayoutFileItemCalculateOperator> operatorList = new List<LayoutFileItemCalculateOperator>();

            // A single builder is shared by CALCULATE1, CALCULATE2 and CALCULATE3 and is
            // cleared at the start of each of them, so each parameter holds only its own
            // operator blocks.
            System.Text.StringBuilder outStr = new System.Text.StringBuilder();    // 演算式

            // A mode with no matching format row yields null. The build then stops with
            // COMMAND_ERROR_EX_COMMAND and reports this barcode.
            PrinterCommandFormat cmdFormat = GetCommandFormat(mode);
            if (cmdFormat == null)
            {
                var PGErrorID = (int)AppDefinition.PGErrorIDList.COMMAND_ERROR_EX_COMMAND;
                var buildStatus = new BuildStatus(
                    PGErrorID,
                    barcode,
                    DalleTro.Language.ErrorMessage.CommandBuildErrorExCommand
                );
                throw (new CommandFormatException(buildStatus));
            }
            // Parameters are filled in the format's order, and a name listed twice is simply
            // assigned twice. Values are ints, bools or strings depending on the name. A case
            // whose condition fails leaves that parameter's Value as it was.
            foreach (PrinterCommandParameter cmdParam in cmdFormat.Parameters)
            {
                switch (cmdParam.Name)
                {
                    case FIELD_NO_BARCODE:
                        cmdParam.Value = fieldList.FieldNo;
                        break;
                    // The three field numbers are consecutive: with FieldNo 10 the parameters get
                    // 10, 11 and 12. RESULTFIELD also uses FieldNo + 2.
                    case FIELD_NO_2_BARCODE:
                        cmdParam.Value = fieldList.FieldNo + 1;  // フィールドNO(2)
                        break;
                    case FIELD_NO_3_BARCODE:
                        cmdParam.Value = fieldList.FieldNo + 2;  // フィールドNO(3)
                        break;
                    // The length is counted in bytes of the printer encoding, not in characters. A
                    // character that encodes to two bytes adds 2, so the value matches what
                    // PRE_FIELD stores.
                    case PRE_FIELD_LENGTH:
                        cmdParam.Value = printerInfo.Encoding.GetByteCount(preTextStr);   // 先頭文の長さ
                        break;
                    // AddString stores the text in the binary command table. The index it returns,
                    // not the text, becomes the parameter value.
                    case PRE_FIELD:
                        cmdParam.Value = binaryCommandTable.AddString(preTextStr);        // 先頭文(バイナリコマンドテーブルのインデックス)
                        break;
                    // Gives the same byte count of the trimmed leading text as PRE_FIELD_LENGTH.
                    case FIELD_LENGTH_BARCODE:
                        {
                            int length = printerInfo.Encoding.GetByteCount(preTextStr);
                            cmdParam.Value = length;  // 記載内容
                        }
                        break;
                    // Tests the trimmed leading text, not the fixed text. An empty pre-edit result
                    // gives true.
                    case DEFAULTEMPTY:
                        cmdParam.Value = string.IsNullOrEmpty(preTextStr);
                        break;
                    case STARTCODE:
                        cmdParam.Value = barcode.StartChar;             // スタートコード
                        break;
                    case STOPCODE:
                        cmdParam.Value = barcode.StopChar;             // ストップコード
                        break;
                    case BARCODE_TYPE:
                        cmdParam.Value = barcode.ExtendedCommandNo;              // 拡張接続情報番号
                        break;
                    // These settings go out as int values, so renumbering or reordering their
                    // enums changes the command that is sent.
                    case DATA_CHECK_BARCODE:
                        cmdParam.Value = (int)barcode.InputCharCheckType;   // データチェック
                        break;
                    case LENGTH_CHECK_BARCODE:
                        cmdParam.Value = (int)barcode.InputLengthCheck;   // 桁数チェック
                        break;
                    case SUPPY_BARCODE:
                        cmdParam.Value = (int)barcode.Filling;        // 桁合せ
                        break;
                    case CD_BARCODE:
                        cmdParam.Value = (int)barcode.CheckDigitBehavior;           // CD
                        break;
                    // Gives the one-based position just after the start code, counted in
                    // characters of StartChar rather than bytes. A one-character start code gives
                    // 2, and an empty one gives 1.
                    case FIX_START_BARCODE:
                        cmdParam.Value = barcode.StartChar.Length + 1;     // 固定データ開始位置
                        break;
                    // Without a preset table, this is the byte count of the trimmed fixed text.
                    // With one, barcode.DataSetLength is used, whatever the fixed text's length.
                    // DEFINPUTLENGTH follows the same rule.
                    case FIX_LENGTH_BARCODE:
                        if (presetTableDefinition == null)
                        {
                            int length = printerInfo.Encoding.GetByteCount(fixedTextStr);
                            cmdParam.Value = length;                // 固定データ長
                        }
                        else
                        {
                            cmdParam.Value = barcode.DataSetLength;                // 固定データ長(デフォルト値)
                        }
                        break;
                    // Stores the trimmed fixed text, and its index pairs with FIXLENGTH. If a
                    // format lists both FIXFIELD and DEFINPUT, AddString is called twice with the
                    // same text.
                    case FIX_DATA_BARCODE:
                        cmdParam.Value = binaryCommandTable.AddString(fixedTextStr); // 固定データ(バイナリコマンドテーブルのインデックス)
                        break;
                    // The input start and length come straight from the barcode, without the +1
                    // adjustment that FIXSTART makes.
                    case INPUT_START_BARCODE:
                        cmdParam.Value = barcode.CommandInputStart; // 入力時スタート位置
                        break;
                    case INPUT_LENGTH_BARCODE:
                        cmdParam.Value = barcode.InputLength;                // 入力時長
                        break;
                    // The byte count of the untrimmed display name in the printer encoding. It
                    // pairs with the index that NAME stores.
                    case NAME_LENGTH_BARCODE:
                        cmdParam.Value = printerInfo.Encoding.GetByteCount(displayName);     // 項目名称長
                        break;
                    case NAME_BARCODE:
                        cmdParam.Value = binaryCommandTable.AddString(displayName);   // 項目名称(バイナリコマンドテーブルのインデックス)
                        break;
                    case COPY_FIELD_NO1_BARCODE:
                        { // 相手フィールドNo.(1)
                            int fieldNo;
                            // For Input, FieldCopy and FieldCopyUserDefinition joins, the partner
                            // field is found as an owner field by join 1's field name. For any
                            // other join type, this barcode's own Name is searched under the Join1
                            // node instead.
                            switch (barcode.Join1JoinType)
                            {
                                case JoinTypes.Input:
                                case JoinTypes.FieldCopy:
                                case JoinTypes.FieldCopyUserDefinition:
                                    fieldNo = fieldList.SearchFieldNo(barcode.Join1FieldName, FieldNode.Owner);     // 関連付け項目で検索
                                    break;
                                default:
                                    fieldNo = fieldList.SearchFieldNo(barcode.Name, FieldNode.Join1);
                                    break;
                            }
                            // A SearchFieldNo result of 0 or below counts as not found. That is a
                            // COMMAND_ERROR_COPY_FIELD_NO error unless join 1 is a user-defined
                            // Calculation, in which case the returned value is written as it is.
                            if (fieldNo <= 0)
                            {
                                if (barcode.Join1JoinType == JoinTypes.FieldCopyUserDefinition && barcode.Join1FieldCopyEditType == EditTypes.Calculation)
                                {
                                    // 演算情報の場合はフィールドNoを0にしておく
                                }
                                else
                                {
                                    var PGErrorID = (int)AppDefinition.PGErrorIDList.COMMAND_ERROR_COPY_FIELD_NO;
                                    var buildStatus = new BuildStatus(
                                        PGErrorID,
                                        barcode,
                                        DalleTro.Language.ErrorMessage.CommandBuildErrorExCommand
                                    );
                                    throw (new CommandFormatException(buildStatus));
                                }
                            }
                            cmdParam.Value = fieldNo;        // 相手フィールドNo.(1)
                        }
                        break;
                    case COPY_LENGTH1_BARCODE:
                        // Index 0 selects join 1 in the barcode's indexed getters, and 1 and 2
                        // select joins 2 and 3.
                        cmdParam.Value = barcode.GetJoinFieldCopyLengthForCommand(0);       // 複写長(1)
                        break;
                    case COPY_SOURCE1_BARCODE:
                        cmdParam.Value = barcode.GetJoinFieldCopyStartForCommand(0);   // 複写元スタート位置(1)
                        break;
                    case COPY_DESTINATION1_BARCODE: // 複写先スタート位置(1)
                        cmdParam.Value = barcode.Join1FieldPasteStart;
                        break;
                    case SUPPY1_BARCODE:
                        cmdParam.Value = (int)barcode.Join1Filling;      // 桁合せ(1)
                        break;
                    // The edit type is written as set on the barcode, even when JOINTYPE1 below
                    // reports FieldCopy instead of the user-defined join.
                    case EDITTYPE1_BARCODE: // 編集方法(1)
                        cmdParam.Value = (int)barcode.Join1FieldCopyEditType;
                        break;
                    case COLUMNNUMBER1_BARCODE:     // 列番号(1)
                        cmdParam.Value = barcode.Join1FieldCopyColumnNumber;
                        break;
                    // Reports join 1's type, downgraded to FieldCopy when the device lacks the
                    // needed user-defined support. For example, FieldCopyUserDefinition with edit
                    // type Calculation and JoinUserDefinitionCalculationSupport false writes the
                    // int of FieldCopy. With support true, it writes the int of
                    // FieldCopyUserDefinition. Other edit types and other join types pass through
                    // unchanged.
                    case JOINTYPE1_BARCODE:
                        {
                            JoinTypes joinType = barcode.JoinType[0];
                            if (joinType == JoinTypes.FieldCopyUserDefinition) // 文字コード出力中止または項目情報
                            {
                                switch (barcode.Join1FieldCopyEditType)
                                {
                                    case EditTypes.Maximum:       // 最大値
                                    case EditTypes.Minimum:       // 最小値
                                        if (!inputDeviceInfo.FormatInfo.JoinUserDefinitionMinMaxSupport)
                                        {
                                            joinType = JoinTypes.FieldCopy;
                                        }
                                        break;
                                    case EditTypes.Calculation:       // 演算
                                        if (!inputDeviceInfo.FormatInfo.JoinUserDefinitionCalculationSupport)
                                        {
                                            joinType = JoinTypes.FieldCopy;
                                        }
                                        break;
                                }
                            }
                            // The downgrade changes only this value. COMPAREDATA1 and CALCULATE1
                            // still test barcode.JoinType[0] itself.
                            cmdParam.Value = (int)joinType;        // 関連付け区分(1)
                        }
                        break;
                    // The compare type is cast to int, and the date format is passed on as the
                    // getter returns it. Both use index 0.
                    case DATACOMPARETYPE1_BARCODE: // 比較区分
                        cmdParam.Value = (int)barcode.GetJoinFieldCopyDataCompareType(0);
                        break;
                    case DATEFORMAT1_BARCODE: // 日付書式
                        cmdParam.Value = barcode.GetJoinFieldCopyDateFormat(0);
                        break;
                    // Compare data is built only for a user-defined Maximum or Minimum join. For
                    // any other setting, this parameter keeps its previous Value.
                    case COMPAREDATA1_BARCODE: // 比較用データ
                        if (barcode.JoinType[0] == JoinTypes.FieldCopyUserDefinition &&
                            (barcode.Join1FieldCopyEditType == EditTypes.Maximum ||
                            barcode.Join1FieldCopyEditType == EditTypes.Minimum))     // 文字コード出力中止または最大値または最小値
                        {
                            {
                                var fieldCopyCompareData = inputDeviceInfo.CommandCopyFieldCompareData;
                                System.Text.StringBuilder compareDataStr = new StringBuilder();
                                // Each operand is formatted by the device's compare-data
                                // formatter. Null results are dropped and the rest are joined with
                                // no separator, so an empty operand list gives an empty string.
                                foreach (string operandStr in barcode.GetJoinFieldCopyCompareDataList(0))
                                {
                                    string cmd = fieldCopyCompareData.FormatCommand(operandStr);
                                    if (cmd != null)
                                    {
                                        compareDataStr.Append(cmd);
                                    }
                                }
                                cmdParam.Value = compareDataStr.ToString();
                            }
                        }
                        break;
                    // Only a user-defined Calculation join builds an expression. For any other
                    // setting, the parameter is left untouched.
                    case CALCULATE1: // 演算式(1)
                        if (barcode.JoinType[0] == JoinTypes.FieldCopyUserDefinition &&
                            barcode.Join1FieldCopyEditType == EditTypes.Calculation)     // 文字コード出力中止または演算
                        {
                            {
                                var fileItemCalculateSettings = barcode.GetJoinFieldCalculateSettings(0);
                                outStr.Length = 0;
                                // Each returned operator carries a ReferencedSectionNo, and the
                                // loop below groups the operators by that number.
                                operatorList = PrinterCommand.OutputCalculateOperators(barcode, fileItemCalculateSettings);    // 演算の求め方を出力(参照番号付き)
                                int referenceNo = 1;    // 参照番号
                                int cnt = 0;
                                // Walks section numbers 1, 2, 3 and so on, writing one Operators
                                // block for each number that has operators, in list order. cnt
                                // counts the operators consumed. For example, sections 1, 1, 3
                                // give a block for 1 with two operators, nothing for 2 because cnt
                                // 2 < 3, a block for 3, and a stop at 4. An empty operator list
                                // stops at once, leaving an empty string.
                                while (true)
                                {
                                    List<LayoutFileItemCalculateOperator> calculateOperatorList = new List<LayoutFileItemCalculateOperator>();
                                    foreach (var item in operatorList)
                                    {
                                        if (item.ReferencedSectionNo == referenceNo)
                                        {
                                            calculateOperatorList.Add((LayoutFileItemCalculateOperator)item.Clone());
                                            cnt++;
                                        }
                                    }
                                    // A section that has operators always gets a block, even if
                                    // every FormatCommand call returns null and the element ends
                                    // up empty.
                                    if (calculateOperatorList.Count > 0)
                                    {
                                        var calculate = inputDeviceInfo.CommandCalculate;
                                        outStr.Append("<Operators referenceNo=\"" + referenceNo + "\">");
                                        foreach (var item in calculateOperatorList)
                                        {
                                            // An operator whose formatted text is null is left out
                                            // of the block, but it has already been counted in
                                            // cnt.
                                            string cmd = calculate.FormatCommand(item);
                                            if (cmd != null)
                                            {
                                                outStr.Append(cmd);
                                            }
                                        }
                                        outStr.Append("</Operators>");
                                    }
                                    else
                                    {
                                        // Reached only when this section number has no operators.
                                        // Until every operator has been counted, gaps in the
                                        // numbering are stepped over.
                                        if (cnt >= operatorList.Count)
                                        {
                                            break;
                                        }
                                    }
                                    referenceNo++;
                                }
                                // The whole builder content, covering all of this join's sections,
                                // becomes the value.
                                cmdParam.Value = outStr.ToString();
                            }
                        }
                        break;
                    // Finds join 2's partner field by the same rules as join 1, using Join2
                    // members, the Join2 node and COMMAND_ERROR_COPY_FIELD_NO_2.
                    case COPY_FIELD_NO2_BARCODE: // 相手フィールドNo.(2)
                        {
                            int fieldNo;
                            switch (barcode.Join2JoinType)
                            {
                                case JoinTypes.Input:
                                case JoinTypes.FieldCopy:
                                case JoinTypes.FieldCopyUserDefinition:
                                    fieldNo = fieldList.SearchFieldNo(barcode.Join2FieldName, FieldNode.Owner);     // 関連付け項目で検索
                                    break;
                                default:
                                    fieldNo = fieldList.SearchFieldNo(barcode.Name, FieldNode.Join2);
                                    break;
                            }
                            if (fieldNo <= 0)
                            {
                                // As for join 1, a not-found value is written as it is only for a
                                // user-defined Calculation join.
                                if (barcode.Join2JoinType == JoinTypes.FieldCopyUserDefinition && barcode.Join2FieldCopyEditType == EditTypes.Calculation)
                                {
                                    // 演算情報の場合はフィールドNoを0にしておく
                                }
                                else
                                {
                                    var PGErrorID = (int)AppDefinition.PGErrorIDList.COMMAND_ERROR_COPY_FIELD_NO_2;
                                    var buildStatus = new BuildStatus(
                                        PGErrorID,
                                        barcode,
                                        DalleTro.Language.ErrorMessage.CommandBuildErrorExCommand
                                    );
                                    throw (new CommandFormatException(buildStatus));
                                }
                            }
                            cmdParam.Value = fieldNo;        // 相手フィールドNo.(2)
                        }
                        break;
                    case COPY_LENGTH2_BARCODE:
                        // Index 1 selects join 2 in the indexed getters.
                        cmdParam.Value = barcode.GetJoinFieldCopyLengthForCommand(1);       // 複写長(2)
                        break;
                    case COPY_SOURCE2_BARCODE:
                        cmdParam.Value = barcode.GetJoinFieldCopyStartForCommand(1);   // 複写元スタート位置(2)
                        break;
                    case COPY_DESTINATION2_BARCODE: // 複写先スタート位置(2)
                        cmdParam.Value = barcode.Join2FieldPasteStart;
                        break;
                    case SUPPY2_BARCODE:
                        cmdParam.Value = (int)barcode.Join2Filling;      // 桁合せ(2)
                        break;
                    case EDITTYPE2_BARCODE: // 編集方法(2)
                        cmdParam.Value = (int)barcode.Join2FieldCopyEditType;
                        break;
                    case COLUMNNUMBER2_BARCODE:     // 列番号(2)
                        cmdParam.Value = barcode.Join2FieldCopyColumnNumber;
                        break;
                    // Applies the same downgrade to FieldCopy as JOINTYPE1, reading JoinType[1],
                    // join 2's edit type and the same device flags.
                    case JOINTYPE2_BARCODE:
                        {
                            JoinTypes joinType = barcode.JoinType[1];
                            if (joinType == JoinTypes.FieldCopyUserDefinition) // 文字コード出力中止または項目情報
                            {
                                switch (barcode.Join2FieldCopyEditType)
                                {
                                    case EditTypes.Maximum:       // 最大値
                                    case EditTypes.Minimum:       // 最小値
                                        if (!inputDeviceInfo.FormatInfo.JoinUserDefinitionMinMaxSupport)
                                        {
                                            joinType = JoinTypes.FieldCopy;
                                        }
                                        break;
                                    case EditTypes.Calculation:       // 演算
                                        if (!inputDeviceInfo.FormatInfo.JoinUserDefinitionCalculationSupport)
                                        {
                                            joinType = JoinTypes.FieldCopy;
                                        }
                                        break;
                                }
                            }
                            cmdParam.Value = (int)joinType;        // 関連付け区分(2)
                        }
                        break;
                    case DATACOMPARETYPE2_BARCODE: // 比較区分
                        cmdParam.Value = (int)barcode.GetJoinFieldCopyDataCompareType(1);
                        break;
                    case DATEFORMAT2_BARCODE: // 日付書式
                        cmdParam.Value = barcode.GetJoinFieldCopyDateFormat(1);
                        break;
                    // Built only for a user-defined Maximum or Minimum join 2, in the same way as
                    // for join 1. Otherwise the Value is left untouched.
                    case COMPAREDATA2_BARCODE: // 比較用データ
                        if (barcode.JoinType[1] == JoinTypes.FieldCopyUserDefinition &&
                            (barcode.Join2FieldCopyEditType == EditTypes.Maximum ||
                            barcode.Join2FieldCopyEditType == EditTypes.Minimum))     // 文字コード出力中止または最大値または最小値
                        {
                            {
                                var fieldCopyCompareData = inputDeviceInfo.CommandCopyFieldCompareData;
                                System.Text.StringBuilder compareDataStr = new StringBuilder();
                                foreach (string operandStr in barcode.GetJoinFieldCopyCompareDataList(1))
                                {
                                    string cmd = fieldCopyCompareData.FormatCommand(operandStr);
                                    if (cmd != null)
                                    {
                                        compareDataStr.Append(cmd);
                                    }
                                }
                                cmdParam.Value = compareDataStr.ToString();
                            }
                        }
                        break;
                    case CALCULATE2: // 演算式(2)
                        // This is the same section-grouping loop as CALCULATE1, on the shared
                        // outStr, which it clears first.
                        if (barcode.JoinType[1] == JoinTypes.FieldCopyUserDefinition &&
                            barcode.Join2FieldCopyEditType == EditTypes.Calculation)     // 文字コード出力中止または演算
                        {
                            {
                                // Index 1 takes join 2's calculation settings.
                                var fileItemCalculateSettings = barcode.GetJoinFieldCalculateSettings(1);
                                outStr.Length = 0;
                                operatorList = PrinterCommand.OutputCalculateOperators(barcode, fileItemCalculateSettings);    // 演算の求め方を出力(参照番号付き)
                                int referenceNo = 1;    // 参照番号
                                int cnt = 0;
                                while (true)
                                {
                                    List<LayoutFileItemCalculateOperator> calculateOperatorList = new List<LayoutFileItemCalculateOperator>();
                                    foreach (var item in operatorList)
                                    {
                                        if (item.ReferencedSectionNo == referenceNo)
                                        {
                                            calculateOperatorList.Add((LayoutFileItemCalculateOperator)item.Clone());
                                            cnt++;
                                        }
                                    }
                                    if (calculateOperatorList.Count > 0)
                                    {
                                        var calculate = inputDeviceInfo.CommandCalculate;
                                        outStr.Append("<Operators referenceNo=\"" + referenceNo + "\">");
                                        foreach (var item in calculateOperatorList)
                                        {
                                            string cmd = calculate.FormatCommand(item);
                                            if (cmd != null)
                                            {
                                                outStr.Append(cmd);
                                            }
                                        }
                                        outStr.Append("</Operators>");
                                    }
                                    else
                                    {
                                        // As for join 1, the loop ends at the first empty section
                                        // number reached after every operator has been counted.
                                        if (cnt >= operatorList.Count)
                                        {
                                            break;
                                        }
                                    }
                                    referenceNo++;
                                }
                                cmdParam.Value = outStr.ToString();
                            }
                        }
                        break;
                    // Finds join 3's partner field by the same rules as join 1, using Join3
                    // members, the Join3 node and COMMAND_ERROR_COPY_FIELD_NO_3.
                    case COPY_FIELD_NO3_BARCODE: // 相手フィールドNo.(3)
                        {
                            int fieldNo;
                            switch (barcode.Join3JoinType)
                            {
                                case JoinTypes.Input:
                                case JoinTypes.FieldCopy:
                                case JoinTypes.FieldCopyUserDefinition:
                                    fieldNo = fieldList.SearchFieldNo(barcode.Join3FieldName, FieldNode.Owner);     // 関連付け項目で検索
                                    break;
                                default:
                                    fieldNo = fieldList.SearchFieldNo(barcode.Name, FieldNode.Join3);
                                    break;
                            }
                            if (fieldNo <= 0)
                            {
                                if (barcode.Join3JoinType == JoinTypes.FieldCopyUserDefinition && barcode.Join3FieldCopyEditType == EditTypes.Calculation)
                                {
                                    // 演算情報の場合はフィールドNoを0にしておく
                                }
                                else
                                {
                                    var PGErrorID = (int)AppDefinition.PGErrorIDList.COMMAND_ERROR_COPY_FIELD_NO_3;
                                    var buildStatus = new BuildStatus(
                                        PGErrorID,
                                        barcode,
                                        DalleTro.Language.ErrorMessage.CommandBuildErrorExCommand
                                    );
                                    throw (new CommandFormatException(buildStatus));
                                }
                            }
                            cmdParam.Value = fieldNo;        // 相手フィールドNo.(3)
                        }
                        break;
                    case COPY_LENGTH3_BARCODE:
                        // Index 2 selects join 3 in the indexed getters.
                        cmdParam.Value = barcode.GetJoinFieldCopyLengthForCommand(2);       // 複写長(3)
                        break;
                    case COPY_SOURCE3_BARCODE:
                        cmdParam.Value = barcode.GetJoinFieldCopyStartForCommand(2);   // 複写元スタート位置(3)
                        break;
                    case COPY_DESTINATION3_BARCODE: // 複写先スタート位置(3)
                        cmdParam.Value = barcode.Join3FieldPasteStart;
                        break;
                    case SUPPY3_BARCODE:
                        cmdParam.Value = (int)barcode.Join3Filling;      // 桁合せ(3)
                        break;
                    case EDITTYPE3_BARCODE: // 編集方法(3)
                        cmdParam.Value = (int)barcode.Join3FieldCopyEditType;
                        break;
                    case COLUMNNUMBER3_BARCODE:     // 列番号(3)
                        cmdParam.Value = barcode.Join3FieldCopyColumnNumber;
                        break;
                    // Applies the same downgrade as JOINTYPE1, reading JoinType[2] and join 3's
                    // edit type.
                    case JOINTYPE3_BARCODE:
                        {
                            JoinTypes joinType = barcode.JoinType[2];
                            if (joinType == JoinTypes.FieldCopyUserDefinition) // 文字コード出力中止または項目情報
                            {
                                switch (barcode.Join3FieldCopyEditType)
                                {
                                    case EditTypes.Maximum:       // 最大値
                                    case EditTypes.Minimum:       // 最小値
                                        if (!inputDeviceInfo.FormatInfo.JoinUserDefinitionMinMaxSupport)
                                        {
                                            joinType = JoinTypes.FieldCopy;
                                        }
                                        break;
                                    case EditTypes.Calculation:       // 演算
                                        if (!inputDeviceInfo.FormatInfo.JoinUserDefinitionCalculationSupport)
                                        {
                                            joinType = JoinTypes.FieldCopy;
                                        }
                                        break;
                                }
                            }
                            cmdParam.Value = (int)joinType;        // 関連付け区分(3)
                        }
                        break;
                    case DATACOMPARETYPE3_BARCODE: // 比較区分
                        cmdParam.Value = (int)barcode.GetJoinFieldCopyDataCompareType(2);
                        break;
                    case DATEFORMAT3_BARCODE: // 日付書式
                        cmdParam.Value = barcode.GetJoinFieldCopyDateFormat(2);
                        break;
                    // Built only for a user-defined Maximum or Minimum join 3.
                    case COMPAREDATA3_BARCODE: // 比較用データ
                        if (barcode.JoinType[2] == JoinTypes.FieldCopyUserDefinition &&
                            (barcode.Join3FieldCopyEditType == EditTypes.Maximum ||
                            barcode.Join3FieldCopyEditType == EditTypes.Minimum))     // 文字コード出力中止または最大値または最小値
                        {
                            {
                                var fieldCopyCompareData = inputDeviceInfo.CommandCopyFieldCompareData;
                                System.Text.StringBuilder compareDataStr = new StringBuilder();
                                foreach (string operandStr in barcode.GetJoinFieldCopyCompareDataList(2))
                                {
                                    string cmd = fieldCopyCompareData.FormatCommand(operandStr);
                                    if (cmd != null)
                                    {
                                        compareDataStr.Append(cmd);
                                    }
                                }
                                cmdParam.Value = compareDataStr.ToString();
                            }
                        }
                        break;
                    case CALCULATE3: // 演算式(3)
                        // This is the same section-grouping loop as CALCULATE1, on the shared
                        // outStr, which it clears first.
                        if (barcode.JoinType[2] == JoinTypes.FieldCopyUserDefinition &&
                            barcode.Join3FieldCopyEditType == EditTypes.Calculation)     // 文字コード出力中止または演算
                        {
                            {
                                // Index 2 takes join 3's calculation settings, which are grouped
                                // by section as for join 1.
                                var fileItemCalculateSettings = barcode.GetJoinFieldCalculateSettings(2);
                                outStr.Length = 0;
                                operatorList = PrinterCommand.OutputCalculateOperators(barcode, fileItemCalculateSettings);    // 演算の求め方を出力(参照番号付き)
                                int referenceNo = 1;    // 参照番号
                                int cnt = 0;
                                while (true)
                                {
                                    List<LayoutFileItemCalculateOperator> calculateOperatorList = new List<LayoutFileItemCalculateOperator>();
                                    foreach (var item in operatorList)
                                    {
                                        if (item.ReferencedSectionNo == referenceNo)
                                        {
                                            calculateOperatorList.Add((LayoutFileItemCalculateOperator)item.Clone());
                                            cnt++;
                                        }
                                    }
                                    if (calculateOperatorList.Count > 0)
                                    {
                                        var calculate = inputDeviceInfo.CommandCalculate;
                                        outStr.Append("<Operators referenceNo=\"" + referenceNo + "\">");
                                        foreach (var item in calculateOperatorList)
                                        {
                                            string cmd = calculate.FormatCommand(item);
                                            if (cmd != null)
                                            {
                                                outStr.Append(cmd);
                                            }
                                        }
                                        outStr.Append("</Operators>");
                                    }
                                    else
                                    {
                                        if (cnt >= operatorList.Count)
                                        {
                                            break;
                                        }
                                    }
                                    referenceNo++;
                                }
                                cmdParam.Value = outStr.ToString();
                            }
                        }
                        break;
                    // The table number and the digit count come straight from the barcode.
                    case TABLE_NO_BARCODE:  // テーブル番号
                        cmdParam.Value = barcode.TableNo;
                        break;
                    case LENGTH: // 桁数
                        cmdParam.Value = barcode.RecordNoDigit;
                        break;
                    // This is the same number FIELDNO3 receives, FieldNo + 2.
                    case RESULT_FIELD_BARCODE: // 出力データ
                        cmdParam.Value = fieldList.FieldNo + 2;   // フィールドNo(3)
                        break;
                    // Follows the same preset rule as FIXLENGTH: the byte count of the trimmed
                    // fixed text, or DataSetLength when a preset table is set.
                    case DEFAULT_DATA_LENGTH_TABLE_BARCODE: // デフォルトデータ長
                        if (presetTableDefinition == null)
                        {
                            int length = printerInfo.Encoding.GetByteCount(fixedTextStr);
                            cmdParam.Value = length;                // 固定データ長
                        }
                        else
                        {
                            cmdParam.Value = barcode.DataSetLength;                // 固定データ長
                        }
                        break;
                    // Stores the same trimmed fixed text that FIXFIELD uses.
                    case DEFAULT_DATA_TABLE_BARCODE: // デフォルトデータ
                        cmdParam.Value = binaryCommandTable.AddString(fixedTextStr); // 固定データ(バイナリコマンドテーブルのインデックス)
                        break;
                    case COPY_FIELD_NO_TABLE_BARCODE: // 参照項目フィールドNo
                        {
                            // Always searched as an owner field by ReferenceFieldName, with no
                            // branch on join type. A result of 0 or below is always an error,
                            // COMMAND_ERROR_ALL_IS_NOT_READ, with no Calculation exception.
                            int fieldNo = fieldList.SearchFieldNo(barcode.ReferenceFieldName, FieldNode.Owner);     // 参照項目で検索
                            if (fieldNo <= 0)
                            {
                                var PGErrorID = (int)AppDefinition.PGErrorIDList.COMMAND_ERROR_ALL_IS_NOT_READ;
                                var buildStatus = new BuildStatus(
                                    PGErrorID,
                                    barcode,
                                    DalleTro.Language.ErrorMessage.CommandBuildErrorExCommand
                                );
                                throw (new CommandFormatException(buildStatus));
                            }
                            cmdParam.Value = fieldNo;        // 相手フィールドNo.(1)
                        }
                        break;
                    // Gives 0 when the barcode has no preset table definition, and otherwise that
                    // definition's No.
                    case PRESET_TABLE_NO_BARCODE:  // プリセットテーブル番号
                        if (presetTableDefinition == null)
                        {
                            cmdParam.Value = 0;
                        }
                        else
                        {
                            cmdParam.Value = presetTableDefinition.No;
                        }
                        break;
                    // A missing sub table-input item and a missing display name both become an
                    // empty string. So AddString always receives non-null text, and this parameter
                    // always gets an index.
                    case TableInputFieldName:
                        {
                            LayoutItemTableInput subTableInput = barcode.SubItemTableInput;
                            string text = subTableInput?.DisplayName;
                            if (text == null)
                            {
                                text = string.Empty; // テーブル項目の表示名が設定されていなかったら作成テーブル入力の空文字列しとする
                            }
                            cmdParam.Value = binaryCommandTable.AddString(text); // 表示名(入力中文字列(未定集)、ユーザー採番時の表示の為)
                        }
                        break;
                    case IS_SAVE_INPUT_VALUE:
                        cmdParam.Value = barcode.SaveInputValue; // 入力値を保存するか
                        break;
                    case CLEAR_TIMING_INPUT:
                        cmdParam.Value = (int)barcode.ClearTimingInput; // 自動入力のクリアタイミング
                        break;
                    case CheckPassValue:
                        cmdParam.Value = barcode.SetPassCheckValue; // チェスルーパス値
                        break;
                    // Any name not handled above stops the build with
                    // COMMAND_ERROR_UNKNOWN_PARAMETER, so adding a parameter to a command format
                    // needs a matching case here.
                    default:
                        {
                            var PGErrorID = (int)AppDefinition.PGErrorIDList.COMMAND_ERROR_UNKNOWN_PARAMETER;
                            var buildStatus = new BuildStatus(
                                PGErrorID,
                                barcode,
                                DalleTro.Language.ErrorMessage.CommandBuildErrorExCommand
                            );
                            throw (new CommandFormatException(buildStatus));
                        }
                }
            } // End of foreach
            {
                // Runs only after every parameter has been assigned. An exception from any case
                // leaves the method without returning a command.
                string outCommand = cmdFormat.FormatCommand();  // 出力するコマンドを作成
                return outCommand;
            }
        }

        /// <summary>
        /// Finds the command definition row whose InputMode column equals the mode, and turns it
        /// into a format through the row overload. The filter uses the enum's name: Copy12 gives
        /// InputMode = 'Copy12', so the column must hold names. An undefined mode value formats as
        /// its number. With several matching rows only the first from Select is used, and with none
        /// null is returned.
        /// </summary>
        protected PrinterCommandFormat GetCommandFormat(InputMode mode)
        {
            PrinterCommandFormat result;
            string selectstr = "InputMode = '{0}'";
            string filter = string.Format(CultureInfo.InvariantCulture, selectstr, mode);
            // DataTable.Select applies the filter expression to mCommand's rows, and the quotes
            // make it a string comparison.
            DataRow[] rows = mCommand.Select(filter);
            if (rows.Length > 0)
            {
                result = GetCommandFormat(rows[0]);
            }
            else
            {
                result = null;
            }
            return result;
        }

    }
}
