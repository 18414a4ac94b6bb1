/*
 * Builds the input-device command string for one layout field by picking a command format row for
 * the requested input mode and filling each of its named parameters. FormatCommand gets the
 * field's edited text, trims it to a byte limit, and asks GetCommandFormat for the row whose
 * InputMode column matches the mode's name. It then walks the format's parameters in order and
 * sets each value from the field, the extended field list, the preset table or the binary string
 * table. For user-defined calculation joins it groups operators by referenced section number into
 * Operators blocks. A missing format, an unresolved copy source or an unknown parameter name ends
 * in a CommandFormatException carrying a numeric error ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

using DalleTro.Elements;
using DalleTro.Edit;
using DalleTro.Files;
using DalleTro.CommandBuilder;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using System.Text;

namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// Command builder for one input-device field. The command format table given to the
    /// constructor decides which of the parameter names below appear and in what order.
    /// FormatCommand only assigns their values.
    /// </summary>
    public class InputDeviceCommandStandard : PrinterCommand
    {
        #region 定数定義
        /// <summary>
        /// Selects the command format row. GetCommandFormat formats the member into a filter
        /// string, which yields its name, and matches it against the InputMode column as text.
        /// Renaming a member therefore breaks the lookup for rows that use the old name.
        /// </summary>
        public enum InputMode
        {
            /// <summary>固定値</summary>
            Fix,
            /// <summary>入力(複写含む)</summary>
            Input,
            /// <summary>入力(デフォルト値)</summary>
            InputDefault,
            /// <summary>入力(デフォルト値＋固定値)</summary>
            InputFix,
            /// <summary>複写1</summary>
            Copy1,
            /// <summary>複写2</summary>
            Copy2,
            /// <summary>複写3</summary>
            Copy3,
            /// <summary>複写1,2</summary>
            Copy12,
            /// <summary>複写1,3</summary>
            Copy13,
            /// <summary>複写2,3</summary>
            Copy23,
            /// <summary>複写1,2,3</summary>
            Copy123,
            /// <summary>固定プリセット</summary>
            FixPreset,
            /// <summary>入力プリセット</summary>
            InputPreset,
            /// <summary>入力プリセット(デフォルト値＋固定値)</summary>
            InputFixPreset,
        };

        /// <summary>
        /// Parameter names matched against PrinterCommandParameter.Name in FormatCommand's switch.
        /// The string values, not the constant names, must equal the names stored in the format
        /// table. A value that no case handles falls to error 40198.
        /// </summary>
        protected const string FIELD_NO_STANDARD = "FIELDNO";
        protected const string FIELD_NO_2_STANDARD = "FIELDNO2";
        protected const string FIELD_NO_3_STANDARD = "FIELDNO3";
        protected const string FIELD_LENGTH_STANDARD = "FIELDLENGTH";
        protected const string DATA_CHECK_STANDARD = "CHECKFIELD";
        protected const string LENGTH_CHECK_STANDARD = "CHECKLENGTH";
        protected const string FIX_LENGTH_STANDARD = "FIXLENGTH";
        protected const string FIX_DATA_STANDARD = "FIXFIELD";
        protected const string NAME_LENGTH_STANDARD = "FIELDNAMELENGTH";
        protected const string NAME_STANDARD = "FIELDNAME";
        protected const string DEFAULT_DATA_LENGTH_STANDARD = "DEFINPUTLENGTH";
        /// <summary>
        /// Used for a parameter that carries the default text's byte count plus one, or the preset
        /// data length plus one when a preset table exists.
        /// </summary>
        protected const string DEFAULT_DATA_LENGTH_PLUS_1_STANDARD = "DEFINPUTLENGTHPLUS1";
        protected const string DEFAULT_DATA_STANDARD = "DEFINPUT";
        protected const string INPUT_LENGTH_STANDARD = "INPUTLENGTH";
        protected const string COPY_FIELD_NO1_STANDARD = "COPYFIELDNO1";
        protected const string COPY_LENGTH1_STANDARD = "COPYLENGTH1";
        protected const string COPY_SOURCE1_STANDARD = "COPYSSTART1";
        protected const string COPY_DESTINATION1_STANDARD = "COPYDSTART1";
        protected const string SUPPY1_STANDARD = "SUPPLY1";
        protected const string EDITTYPE1_STANDARD = "EDITTYPE1";
        protected const string COLUMNNUMBER1_STANDARD = "COLUMNNUMBER1";
        protected const string JOINTYPE1_STANDARD = "JOINTYPE1";
        protected const string DATACOMPARETYPE1_STANDARD = "DATACOMPARETYPE1";
        protected const string DATEFORMAT1_STANDARD = "DATEFORMAT1";
        protected const string COMPAREDATA1_STANDARD = "COMPAREDATA1";
        protected const string CALCULATE1 = "CALCULATE1";
        protected const string COPY_FIELD_NO2_STANDARD = "COPYFIELDNO2";
        protected const string COPY_LENGTH2_STANDARD = "COPYLENGTH2";
        protected const string COPY_SOURCE2_STANDARD = "COPYSSTART2";
        protected const string COPY_DESTINATION2_STANDARD = "COPYDSTART2";
        protected const string SUPPY2_STANDARD = "SUPPLY2";
        protected const string EDITTYPE2_STANDARD = "EDITTYPE2";
        protected const string COLUMNNUMBER2_STANDARD = "COLUMNNUMBER2";
        protected const string JOINTYPE2_STANDARD = "JOINTYPE2";
        protected const string DATACOMPARETYPE2_STANDARD = "DATACOMPARETYPE2";
        protected const string DATEFORMAT2_STANDARD = "DATEFORMAT2";
        protected const string COMPAREDATA2_STANDARD = "COMPAREDATA2";
        protected const string CALCULATE2 = "CALCULATE2";
        protected const string COPY_FIELD3_STANDARD = "COPYFIELDNO3";
        protected const string COPY_LENGTH3_STANDARD = "COPYLENGTH3";
        protected const string COPY_SOURCE3_STANDARD = "COPYSSTART3";
        protected const string COPY_DESTINATION3_STANDARD = "COPYDSTART3";
        protected const string SUPPY3_STANDARD = "SUPPLY3";
        protected const string EDITTYPE3_STANDARD = "EDITTYPE3";
        protected const string COLUMNNUMBER3_STANDARD = "COLUMNNUMBER3";
        protected const string JOINTYPE3_STANDARD = "JOINTYPE3";
        protected const string DATACOMPARETYPE3_STANDARD = "DATACOMPARETYPE3";
        protected const string DATEFORMAT3_STANDARD = "DATEFORMAT3";
        protected const string COMPAREDATA3_STANDARD = "COMPAREDATA3";
        protected const string CALCULATE3 = "CALCULATE3";
        protected const string PRESET_TABLE_NO_STANDARD = "PRESETTABLENO";
        protected const string IS_SAVE_INPUT_VALUE = "ISSAVEINPUTVALUE";
        protected const string CLEAR_TIMING_INPUT = "CLEARTIMINGINPUT";
        protected const string CheckPassValue = "PASS_VALUE";
        protected const string FILLING = "FILLING";
        #endregion

        #region コンストラクタ
        /// <summary>
        /// Stores the command format table through the base class. GetCommandFormat later selects
        /// rows from mCommand by InputMode.
        /// </summary>
        public InputDeviceCommandStandard(DataTable dataCommand)
            : base(dataCommand)
        {
        }
        #endregion

        #region 公開メソッド

        /// <summary>
        /// 各種項目追加処理用
        /// </summary>
        /// <param name="field">対象フィールド</param>
        /// <param name="mode">Mode</param>
        /// <param name="unlimitedLength">文字数制限が無いか</param>
        /// <param name="fieldList">フィールドリスト</param>
        /// <param name="binaryCommandTable">バイナリテーブル</param>
        /// <returns>Command</returns>
        public string FormatCommand(LayoutItemField field, InputMode mode, bool unlimitedLength, ExtendedFieldList fieldList, BinaryCommandTable binaryCommandTable)
        {
            // Set once before the parameter loop. It caps both the trimmed texts and the
            // FIELDLENGTH value.
            int maxLength;

            // The printer supplies the byte encoding and trimming, and the input device supplies
            // the length limit, format support flags and sub-formatters. The preset table may be
            // null, and that choice switches the length rules for the fixed and default data.
            PrinterInfo printer = field.PrinterInfo;
            InputDeviceInfo inputDevice = field.InputDeviceInfo;
            PresetTableDefinition presetTable = field.PresetTableDefinition;

            // The display name, not Name, is what FIELDNAME and FIELDNAMELENGTH send. Name is used
            // only for the Join node lookups below.
            string fieldName = field.DisplayName;

            //編集後の値を取得する
            EditField ef = field.GetEditField(LayoutItem.EditMode.ExCommand);
            // An edit error stops the build before any parameter is touched, so no partly filled
            // format is ever rendered.
            if (ef.Result == EditField.EditResultType.Error)
            {
                throw new InvalidOperationException(ef.ErrorMessage);
            }

            //中継モジュールの文字数制限の設定
            if (unlimitedLength == true)
            {
                // With no limit, TrimByte gets Int32.MaxValue, and Math.Min in FIELDLENGTH returns
                // field.Length unchanged.
                maxLength = Int32.MaxValue;
            }
            else
            {
                // Otherwise the device's maximum field length bounds the text bytes. For example,
                // a limit of 32 gives FIELDLENGTH 32 for a field of length 40.
                maxLength = inputDevice.TextItemInfo.FieldLengthMax;
            }

            //文字列内容の取得(バイトサイズ制限する)
            string dataSetString = printer.TrimByte(ef.Text, maxLength, true);
            //初期文字列の取得(バイトサイズ制限する)
            string defInputString = printer.TrimByte(ef.Text, maxLength, true);

            // This starting list is replaced by OutputCalculateOperators inside each CALCULATE
            // case before it is read.
            List<LayoutFileItemCalculateOperator> calculateOperators = new List<LayoutFileItemCalculateOperator>();

            // 返却用文字列を生成
            StringBuilder calculate = new StringBuilder();

            // A null format means no row in the table matches this mode. It is reported as error
            // 40102 before any parameter is filled.
            PrinterCommandFormat format = GetCommandFormat(mode);
            if (format == null)
            {
                // エラーIDを付与
                int errorID = 40102;

                BuildStatus status = new BuildStatus(errorID, field, ErrorMessage.CommandBuildErrorExCommand);
                throw new CommandFormatException(status);
            }

            // Every parameter in the format must match one case below. Each case writes
            // param.Value, and format.FormatCommand after the loop turns those values into the
            // command text.
            foreach (PrinterCommandParameter param in format.Parameters)
            {
                // パラメータ名を取得
                string name = param.Name;

                switch (name)
                {
                    #region 基本フィールド情報
                    // The field numbers are consecutive: with FieldNo 5, FIELDNO is 5, FIELDNO2 is
                    // 6 and FIELDNO3 is 7.
                    case (FIELD_NO_STANDARD): // CmFieldNo
                        // フィールド番号を設定
                        param.Value = fieldList.FieldNo;
                        break;
                    case (FIELD_NO_2_STANDARD):	// CmFieldNo2
                        // フィールド番号2を設定
                        param.Value = fieldList.FieldNo + 1;
                        break;
                    case (FIELD_NO_3_STANDARD): // CmFieldNo3
                        // フィールド番号3を設定
                        param.Value = fieldList.FieldNo + 2;
                        break;
                    // Reports the smaller of the layout length and the active limit, so it never
                    // exceeds the byte limit used to trim the text.
                    case (FIELD_LENGTH_STANDARD):	// CmFieldLength
                        // フィールド長を設定
                        param.Value = Math.Min(field.Length, maxLength);
                        break;
                    case (DATA_CHECK_STANDARD):	// CmCheckField
                        // データチェック情報を設定
                        param.Value = (int)field.InputCharCheckType;
                        break;
                    // Both check settings are sent as their enum's integer value.
                    case (LENGTH_CHECK_STANDARD):	// CmCheckLength
                        param.Value = (int)field.InputLengthCheck;
                        break;
                    #endregion

                    #region 固定文字列情報
                    // Without a preset table, the length is the encoded byte count of the trimmed
                    // text, so multi-byte characters count by bytes. With a preset table, the
                    // field's DataSetLength is sent instead.
                    case (FIX_LENGTH_STANDARD):	// CmFixLength
                        if (presetTable == null)
                        {
                            // 固定文字長を設定
                            param.Value = printer.Encoding.GetByteCount(dataSetString);
                        }
                        else
                        {
                            param.Value = field.DataSetLength;
                        }
                        break;
                    // The parameter receives what AddString returns, not the text itself. Each
                    // string case here adds a new entry to the shared binary table.
                    case (FIX_DATA_STANDARD):	// CmFixField
                        // 固定文字列を設定
                        param.Value = binaryCommandTable.AddString(dataSetString);
                        break;
                    // Measured in the printer's encoding, so it agrees with the bytes stored by
                    // the matching FIELDNAME entry.
                    case (NAME_LENGTH_STANDARD):	// CmFieldNameLength
                        param.Value = printer.Encoding.GetByteCount(fieldName);
                        break;
                    case (NAME_STANDARD):	// CmFieldName
                        param.Value = binaryCommandTable.AddString(fieldName);
                        break;
                    #endregion

                    #region デフォルトデータ情報
                    // Same rule as FIXLENGTH but measured on defInputString. Both strings are
                    // trimmed from the same edited text with the same limit, so the two lengths
                    // come out equal.
                    case (DEFAULT_DATA_LENGTH_STANDARD):	// CmDefInputLength
                        if (presetTable == null)
                        {
                            // デフォルト文字長を設定
                            param.Value = printer.Encoding.GetByteCount(defInputString);
                        }
                        else
                        {
                            param.Value = field.DataSetLength;
                        }
                        break;
                    // Adds one to whichever length applies. For example, a 6-byte default gives 7,
                    // and a preset DataSetLength of 10 gives 11.
                    case (DEFAULT_DATA_LENGTH_PLUS_1_STANDARD):	// CmDefInputLengthPlus1
                        if (presetTable == null)
                        {
                            // デフォルト文字長＋１を設定
                            param.Value = printer.Encoding.GetByteCount(defInputString) + 1;
                        }
                        else
                        {
                            param.Value = field.DataSetLength + 1;
                        }
                        break;
                    // Stores the default text in the binary table as a separate AddString call
                    // from FIXFIELD.
                    case (DEFAULT_DATA_STANDARD):	// CmDefInput
                        param.Value = binaryCommandTable.AddString(defInputString);
                        break;
                    #endregion

                    #region 入力可能文字数
                    // Room left after the default text, in bytes. For example, a field length of
                    // 20 with a 6-byte default gives 14. The preset table plays no part in this
                    // value.
                    case (INPUT_LENGTH_STANDARD): // CmInputMax
                        param.Value = field.Length - printer.Encoding.GetByteCount(defInputString);
                        break;
                    #endregion

                    #region 複写情報
                    // For Input, FieldCopy and FieldCopyUserDefinition joins, the source field
                    // named by Join1FieldName is looked up among owner nodes. Any other join type
                    // looks up this field's own Name in the Join1 node.
                    case (COPY_FIELD_NO1_STANDARD):	// CmCopyFieldNo1
                        switch (field.Join1JoinType)
                        {
                            case (JoinTypes.Input):
                            case (JoinTypes.FieldCopy):
                            case (JoinTypes.FieldCopyUserDefinition):
                                param.Value = fieldList.SearchFieldNo(field.Join1FieldName, FieldNode.Owner);
                                break;
                            default:
                                param.Value = fieldList.SearchFieldNo(field.Name, FieldNode.Join1);
                                break;
                        }
                        // A lookup result of zero or less counts as not found.
                        if ((int)param.Value <= 0)
                        {
                            // Not found is an error (40131) except for a user-defined join whose
                            // edit type is Calculation, which may go on with the non-positive
                            // number.
                            if (field.Join1JoinType != JoinTypes.FieldCopyUserDefinition || field.Join1FieldCopyEditType != EditTypes.Calculation)
                            {
                                // エラーIDを付与
                                int errorID = 40131;

                                BuildStatus status = new BuildStatus(errorID, field, ErrorMessage.CommandBuildErrorExCommand);
                                throw new CommandFormatException(status);
                            }
                        }
                        break;
                    // Index 0 selects join 1 in the field's Get…ForCommand helpers, and indexes 1
                    // and 2 select joins 2 and 3.
                    case (COPY_LENGTH1_STANDARD):	// CmCopyLength1
                        // 複写文字長を設定
                        param.Value = field.GetJoinFieldCopyLengthForCommand(0);
                        break;
                    case (COPY_SOURCE1_STANDARD):	// CmCopySStart1
                        // 複写元文字位置を設定
                        param.Value = field.GetJoinFieldCopyStartForCommand(0);

                        break;
                    case (COPY_DESTINATION1_STANDARD):	// CmCopyDStart1
                        // 複写先文字位置を設定
                        param.Value = field.Join1FieldPasteStart;
                        break;
                    // Filling and edit type are sent as their integer enum values.
                    case (SUPPY1_STANDARD):	// CmSupply1
                        // 補充文字タイプを設定
                        param.Value = (int)field.Join1Filling;
                        break;
                    case (EDITTYPE1_STANDARD):	// CmEditType1
                        // 編集タイプ
                        param.Value = (int)field.Join1FieldCopyEditType;
                        break;
                    case (COLUMNNUMBER1_STANDARD):	// CmJoinColumnNumber1
                        // 列番号
                        param.Value = field.Join1FieldCopyColumnNumber;
                        break;
                    // Sends the join type as an integer, but lowers a user-defined join to plain
                    // FieldCopy when the device format lacks support for its edit type.
                    case (JOINTYPE1_STANDARD):	// CmJoinType1
                        // Only FieldCopyUserDefinition with a Maximum, Minimum or Calculation edit
                        // type can be changed. Every other join type and edit type passes through
                        // unchanged.
                        JoinTypes jt = field.JoinType[0];
                        switch (field.JoinType[0])
                        {
                            case (JoinTypes.FieldCopyUserDefinition):
                                switch (field.Join1FieldCopyEditType)
                                {
                                    case (EditTypes.Maximum):
                                    case (EditTypes.Minimum):
                                        if (inputDevice.FormatInfo.JoinUserDefinitionMinMaxSupport == false)
                                        {
                                            jt = JoinTypes.FieldCopy;
                                        }
                                        break;

                                    case (EditTypes.Calculation):
                                        if (inputDevice.FormatInfo.JoinUserDefinitionCalculationSupport == false)
                                        {
                                            jt = JoinTypes.FieldCopy;
                                        }
                                        break;
                                }
                                break;
                        }
                        param.Value = ((int)jt);
                        break;

                    // Compare type and date format come from the field's helpers for join index 0.
                    case (DATACOMPARETYPE1_STANDARD):	// CmDataCompareType1
                        param.Value = (int)field.GetJoinFieldCopyDataCompareType(0);
                        break;
                    case (DATEFORMAT1_STANDARD):	// CmDateFormat1
                        param.Value = field.GetJoinFieldCopyDateFormat(0);
                        break;
                    // When the condition holds, each compare entry for join 1 goes through the
                    // device's compare-data formatter and the results are joined with no
                    // separator. Null results are left out. When it does not hold, param.Value is
                    // not assigned here.
                    case (COMPAREDATA1_STANDARD):	// CmCompareData1
                        if (((field.JoinType[0] == JoinTypes.FieldCopyUserDefinition)
                            && (field.Join1FieldCopyEditType == EditTypes.Maximum))
                            || (field.Join1FieldCopyEditType == EditTypes.Minimum))
                        {

                            InputDeviceCommandCopyFieldCompareData commandCopyFieldCompareData = inputDevice.CommandCopyFieldCompareData;

                            StringBuilder sb = new StringBuilder();

                            List<string> datas = field.GetJoinFieldCopyCompareDataList(0);

                            foreach (string ss in datas)
                            {
                                string comp = commandCopyFieldCompareData.FormatCommand(ss);

                                if (comp != null)
                                {
                                    sb.Append(comp);
                                }
                            }
                            param.Value = sb.ToString();
                        }
                        break;
                    // Only a user-defined join with edit type Calculation writes this parameter.
                    // Its value is the concatenated Operators blocks built below.
                    case (CALCULATE1):	// Calculate1
                        if ((field.JoinType[0] == JoinTypes.FieldCopyUserDefinition)
                             && (field.Join1FieldCopyEditType == EditTypes.Calculation))
                        {

                            LayoutFileItemCalculateSettings calculateSettings = field.GetJoinFieldCalculateSettings(0);
                            // The builder is shared by all three CALCULATE cases, so it is emptied
                            // first to keep join 1 output free of text from an earlier case.
                            calculate.Length = 0;
                            // The operator list is rebuilt from this join's calculate settings.
                            // Each operator carries the ReferencedSectionNo used for grouping.
                            calculateOperators = OutputCalculateOperators(field, calculateSettings);
                            int sectionNo = 1;
                            int opesCount = 0;

                            // Walks section numbers upward from 1 and emits one block for each
                            // number that has operators. It stops at the first empty section after
                            // all operators are counted. For example, sections 1, 1 and 3 give
                            // block 1 with two operators, then section 2 is empty with count 2 of
                            // 3, so the walk goes on. Block 3 has one operator, and section 4 is
                            // empty with 3 of 3, so it ends.
                            while (true)
                            {
                                List<LayoutFileItemCalculateOperator> list = new List<LayoutFileItemCalculateOperator>();
                                foreach (LayoutFileItemCalculateOperator ope in calculateOperators)
                                {
                                    if (ope.ReferencedSectionNo == sectionNo)
                                    {
                                        // Clones are formatted, so the formatter receives copies
                                        // rather than the operators in calculateOperators.
                                        list.Add((LayoutFileItemCalculateOperator)ope.Clone());
                                        opesCount++;
                                    }
                                }

                                // An empty section before the last operator is counted emits
                                // nothing. Gaps in numbering therefore do not produce empty
                                // blocks.
                                if (list.Count > 0)
                                {
                                    InputDeviceCommandCalculate icd = inputDevice.CommandCalculate;

                                    // The section number becomes the referenceNo attribute.
                                    // Formatted operator text is appended inside, and operators
                                    // whose formatter returns null are left out.
                                    calculate.Append("<Operators referenceNo=\"" + sectionNo + "\">");

                                    foreach (LayoutFileItemCalculateOperator ope in list)
                                    {
                                        string calc = icd.FormatCommand(ope);

                                        if (calc != null)
                                        {
                                            calculate.Append(calc);
                                        }
                                    }
                                    calculate.Append("</Operators>");
                                }
                                else
                                {
                                    // The loop ends only here, once every operator has been
                                    // assigned to a section.
                                    if (opesCount >= calculateOperators.Count)
                                    {
                                        break;
                                    }
                                }
                                sectionNo++;
                            }
                            // With no operators at all, section 1 is empty, the count 0 meets the
                            // total 0 and the loop ends, so the value is an empty string.
                            param.Value = calculate.ToString();
                        }
                        break;
                    // Same lookup as join 1, but it uses Join2FieldName or the Join2 node.
                    case (COPY_FIELD_NO2_STANDARD):	// CmCopyFieldNo2
                        switch (field.Join2JoinType)
                        {
                            case (JoinTypes.Input):
                            case (JoinTypes.FieldCopy):
                            case (JoinTypes.FieldCopyUserDefinition):
                                param.Value = fieldList.SearchFieldNo(field.Join2FieldName, FieldNode.Owner);
                                break;
                            default:
                                param.Value = fieldList.SearchFieldNo(field.Name, FieldNode.Join2);
                                break;
                        }
                        // Same not-found rule as join 1, reported as error 40132.
                        if ((int)param.Value <= 0)
                        {
                            if (field.Join2JoinType != JoinTypes.FieldCopyUserDefinition || field.Join2FieldCopyEditType != EditTypes.Calculation)
                            {
                                // エラーIDを付与
                                int errorID = 40132;

                                BuildStatus status = new BuildStatus(errorID, field, ErrorMessage.CommandBuildErrorExCommand);
                                throw new CommandFormatException(status);
                            }
                        }
                        break;
                    // Join 2 copy settings use index 1 and the Join2 properties.
                    case (COPY_LENGTH2_STANDARD):	// CmCopyLength2
                        // 複写文字長を設定
                        param.Value = field.GetJoinFieldCopyLengthForCommand(1);
                        break;
                    case (COPY_SOURCE2_STANDARD):	// CmCopySStart2
                        // 複写元文字位置を設定
                        param.Value = field.GetJoinFieldCopyStartForCommand(1);
                        break;
                    case (COPY_DESTINATION2_STANDARD):	// CmCopyDStart2
                        // 複写先文字位置を設定
                        param.Value = field.Join2FieldPasteStart;
                        break;
                    case (SUPPY2_STANDARD):	// CmSupply2
                        // 補充文字タイプを設定
                        param.Value = (int)field.Join2Filling;
                        break;
                    case (EDITTYPE2_STANDARD):	// CmEditType2
                        // 編集タイプ
                        param.Value = (int)field.Join2FieldCopyEditType;
                        break;
                    case (COLUMNNUMBER2_STANDARD):	// CmJoinColumnNumber2
                        // 列番号
                        param.Value = field.Join2FieldCopyColumnNumber;
                        break;
                    // Same support-based lowering as join 1, applied to JoinType[1] and
                    // Join2FieldCopyEditType.
                    case (JOINTYPE2_STANDARD):	// CmJoinType2
                        JoinTypes jt2 = field.JoinType[1];
                        switch (field.JoinType[1])
                        {
                            case (JoinTypes.FieldCopyUserDefinition):
                                switch (field.Join2FieldCopyEditType)
                                {
                                    case (EditTypes.Maximum):
                                    case (EditTypes.Minimum):
                                        if (inputDevice.FormatInfo.JoinUserDefinitionMinMaxSupport == false)
                                        {
                                            jt2 = JoinTypes.FieldCopy;
                                        }
                                        break;

                                    case (EditTypes.Calculation):

                                        if (inputDevice.FormatInfo.JoinUserDefinitionCalculationSupport == false)
                                        {
                                            jt2 = JoinTypes.FieldCopy;
                                        }
                                        break;
                                }
                                break;
                        }
                        param.Value = ((int)jt2);
                        break;

                    // Compare type and date format for join index 1.
                    case (DATACOMPARETYPE2_STANDARD):	// CmDataCompareType2
                        param.Value = (int)field.GetJoinFieldCopyDataCompareType(1);
                        break;
                    case (DATEFORMAT2_STANDARD):	// CmDateFormat2
                        param.Value = field.GetJoinFieldCopyDateFormat(1);
                        break;
                    // Builds compare data for join 2 the same way as join 1, reading JoinType[1],
                    // Join2FieldCopyEditType and compare list index 1.
                    case (COMPAREDATA2_STANDARD):	// CmCompareData2
                        if (((field.JoinType[1] == JoinTypes.FieldCopyUserDefinition)
                            && (field.Join2FieldCopyEditType == EditTypes.Maximum))
                            || (field.Join2FieldCopyEditType == EditTypes.Minimum))
                        {

                            InputDeviceCommandCopyFieldCompareData commandCopyFieldCompareData = inputDevice.CommandCopyFieldCompareData;

                            StringBuilder sb = new StringBuilder();

                            List<string> datas = field.GetJoinFieldCopyCompareDataList(1);

                            foreach (string ss in datas)
                            {
                                string comp = commandCopyFieldCompareData.FormatCommand(ss);

                                if (comp != null)
                                {
                                    sb.Append(comp);
                                }
                            }
                            param.Value = sb.ToString();
                        }
                        break;
                    // Same section-by-section Operators build as CALCULATE1, from join 2's
                    // calculate settings. The shared builder is cleared first.
                    case (CALCULATE2):	// Calculate2
                        if ((field.JoinType[1] == JoinTypes.FieldCopyUserDefinition)
                             && (field.Join2FieldCopyEditType == EditTypes.Calculation))
                        {
                            LayoutFileItemCalculateSettings calculateSettings = field.GetJoinFieldCalculateSettings(1);
                            calculate.Length = 0;
                            calculateOperators = OutputCalculateOperators(field, calculateSettings);
                            int sectionNo = 1;
                            int opesCount = 0;

                            while (true)
                            {
                                List<LayoutFileItemCalculateOperator> list = new List<LayoutFileItemCalculateOperator>();
                                foreach (LayoutFileItemCalculateOperator ope in calculateOperators)
                                {
                                    if(ope.ReferencedSectionNo==sectionNo)
                                    {
                                        list.Add((LayoutFileItemCalculateOperator)ope.Clone());
                                        opesCount++;
                                    }
                                }
                                // Same emit-or-stop rule as join 1: a block when the section has
                                // operators, otherwise the loop ends once all have been counted.
                                if (list.Count>0)
                                {
                                    InputDeviceCommandCalculate icd = inputDevice.CommandCalculate;

                                    calculate.Append("<Operators referenceNo=\"" + sectionNo + "\">");

                                    foreach (LayoutFileItemCalculateOperator ope in list)
                                    {
                                        string calc = icd.FormatCommand(ope);
                                        if (calc != null)
                                        {
                                            calculate.Append(calc);
                                        }
                                    }
                                    calculate.Append("</Operators>");
                                } 
                                else
                                {
                                    if (opesCount >= calculateOperators.Count)
                                    {
                                        break;
                                    }
                                }
                                sectionNo++;
                            }
                            param.Value = calculate.ToString();
                        }
                        break;
                    // Join 3 lookup uses Join3FieldName or the Join3 node. Not found is error
                    // 40133, with the same exception for calculation joins.
                    case (COPY_FIELD3_STANDARD):	// CmCopyFieldNo3
                        switch (field.Join3JoinType)
                        {
                            case (JoinTypes.Input):
                            case (JoinTypes.FieldCopy):
                            case (JoinTypes.FieldCopyUserDefinition):
                                param.Value = fieldList.SearchFieldNo(field.Join3FieldName, FieldNode.Owner);
                                break;
                            default:
                                param.Value = fieldList.SearchFieldNo(field.Name, FieldNode.Join3);
                                break;
                        }
                        if ((int)param.Value <= 0)
                        {
                            if (field.Join3JoinType != JoinTypes.FieldCopyUserDefinition || field.Join3FieldCopyEditType != EditTypes.Calculation)
                            {
                                // エラーIDを付与
                                int errorID = 40133;

                                BuildStatus status = new BuildStatus(errorID, field, ErrorMessage.CommandBuildErrorExCommand);
                                throw new CommandFormatException(status);
                            }
                        }
                        break;
                    // Join 3 copy settings use index 2 and the Join3 properties.
                    case (COPY_LENGTH3_STANDARD):	// CmCopyLength3
                        // 複写文字長を設定
                        param.Value = field.GetJoinFieldCopyLengthForCommand(2);
                        break;
                    case (COPY_SOURCE3_STANDARD):	// CmCopySStart3
                        // 複写元文字位置を設定
                        param.Value = field.GetJoinFieldCopyStartForCommand(2);
                        break;
                    case (COPY_DESTINATION3_STANDARD):	// CmCopyDStart3
                        // 複写先文字位置を設定
                        param.Value = field.Join3FieldPasteStart;
                        break;
                    case (SUPPY3_STANDARD):	// CmSupply3
                        // 補充文字タイプを設定
                        param.Value = (int)field.Join3Filling;
                        break;
                    case (EDITTYPE3_STANDARD):	// CmEditType3
                        // 編集タイプ
                        param.Value = (int)field.Join3FieldCopyEditType;
                        break;
                    case (COLUMNNUMBER3_STANDARD):	// CmJoinColumnNumber3
                        // 列番号
                        param.Value = field.Join3FieldCopyColumnNumber;
                        break;
                    // Same support-based lowering, applied to JoinType[2] and
                    // Join3FieldCopyEditType.
                    case (JOINTYPE3_STANDARD):	// CmJoinType3
                        JoinTypes jt3 = field.JoinType[2];
                        switch (field.JoinType[2])
                        {
                            case (JoinTypes.FieldCopyUserDefinition):
                                switch (field.Join3FieldCopyEditType)
                                {
                                    case (EditTypes.Maximum):
                                    case (EditTypes.Minimum):
                                        if (inputDevice.FormatInfo.JoinUserDefinitionMinMaxSupport == false)
                                        {
                                            jt3 = JoinTypes.FieldCopy;
                                        }
                                        break;

                                    case (EditTypes.Calculation):
                                        if (inputDevice.FormatInfo.JoinUserDefinitionCalculationSupport == false)
                                        {
                                            jt3 = JoinTypes.FieldCopy;
                                        }
                                        break;
                                }
                                break;
                        }
                        param.Value = ((int)jt3);
                        break;
                    // Compare type and date format for join index 2.
                    case (DATACOMPARETYPE3_STANDARD):	// CmDataCompareType3
                        param.Value = (int)field.GetJoinFieldCopyDataCompareType(2);
                        break;
                    case (DATEFORMAT3_STANDARD):	// CmDateFormat3
                        param.Value = field.GetJoinFieldCopyDateFormat(2);
                        break;
                    // Compare data for join 3 is formatted and joined as for joins 1 and 2, using
                    // list index 2.
                    case (COMPAREDATA3_STANDARD):	// CmCompareData3
                        if (((field.JoinType[2] == JoinTypes.FieldCopyUserDefinition)
                            && (field.Join3FieldCopyEditType == EditTypes.Maximum))
                            || (field.Join3FieldCopyEditType == EditTypes.Minimum))
                        {
                            InputDeviceCommandCopyFieldCompareData commandCopyFieldCompareData = inputDevice.CommandCopyFieldCompareData;
                            StringBuilder sb = new StringBuilder();
                            List<string> datas = field.GetJoinFieldCopyCompareDataList(2);

                            foreach (string ss in datas)
                            {
                                string comp = commandCopyFieldCompareData.FormatCommand(ss);

                                if (comp != null)
                                {
                                    sb.Append(comp);
                                }
                            }
                            param.Value = sb.ToString();
                        }
                        break;
                    // Operators blocks for join 3 use index 2 settings and the same section walk
                    // and stop rule.
                    case (CALCULATE3):	// Calculate3
                        if ((field.JoinType[2] == JoinTypes.FieldCopyUserDefinition)
                             && (field.Join3FieldCopyEditType == EditTypes.Calculation))
                        {
                            LayoutFileItemCalculateSettings calculateSettings = field.GetJoinFieldCalculateSettings(2);
                            calculate.Length = 0;
                            calculateOperators = OutputCalculateOperators(field, calculateSettings);
                            int sectionNo = 1;
                            int opesCount = 0;

                            while (true)
                            {
                                List<LayoutFileItemCalculateOperator> list = new List<LayoutFileItemCalculateOperator>();
                                foreach (LayoutFileItemCalculateOperator ope in calculateOperators)
                                {
                                    if(ope.ReferencedSectionNo==sectionNo)
                                    {
                                        list.Add((LayoutFileItemCalculateOperator)ope.Clone());
                                        opesCount++;
                                    }
                                }
                                // A non-empty section adds a referenceNo block. An empty one ends
                                // the loop once every operator is counted.
                                if (list.Count > 0)
                                {
                                    InputDeviceCommandCalculate icd = inputDevice.CommandCalculate;
                                    calculate.Append("<Operators referenceNo=\"" + sectionNo + "\">");
                                    foreach (LayoutFileItemCalculateOperator ope in list)
                                    {
                                        string calc = icd.FormatCommand(ope);
                                        if (calc != null)
                                        {
                                            calculate.Append(calc);
                                        }
                                    }
                                    calculate.Append("</Operators>");
                                }
                                else
                                {
                                    if (opesCount >= calculateOperators.Count)
                                    {
                                        break;
                                    }
                                }
                                sectionNo++;
                            }
                            param.Value = calculate.ToString();
                        }
                        break;
                    #endregion

                    #region プリセットテーブル
                    // Zero stands for no preset table. Otherwise the table's No is sent.
                    case (PRESET_TABLE_NO_STANDARD):	// DataTableNo
                        if (presetTable == null)
                        {
                            param.Value = 0;
                        }
                        else
                        {
                            param.Value = presetTable.No;
                        }
                        break;
                    #endregion

                    #region 入力値保存
                    // These values are copied straight from the field. The clear timing is sent as
                    // its integer enum value.
                    case (IS_SAVE_INPUT_VALUE):	// IF_SAVE_INPUT_VALUE
                        param.Value = field.SaveInputValue;
                        break;

                    case (CLEAR_TIMING_INPUT):	// ClearTimingInput
                        param.Value = (int)field.ClearTimingInput;
                        break;
                    #endregion

                    // The constant's value is PASS_VALUE, so the format table must use that name.
                    case (CheckPassValue):	// IF_CHECK_PASS_VALUE
                        param.Value = field.SetPassCheckValue;
                        break;

                    // Sends the field's filling type, but a fill that only repeats the field's own
                    // alignment becomes NotFill when ff holds.
                    case (FILLING):
                        FillingTypes fillingType = field.Filling;
                        bool ff;
                        // ff depends on the font type. Windows fonts always allow the change, and
                        // font types other than printer or Windows fonts never do.
                        switch (field.FontType)
                        {
                            case (FontTypes.PrinterFont):

                                // Starts from whether the field has an area defined for the
                                // command. The checks below then narrow it or, for text items, can
                                // turn it back on.
                                ff = field.IsAreaDefinedForCommand;
                                // For a text item with a printer font, the area must also use
                                // line-feed type Pz. If it does not, the field still counts when
                                // LorveVel-compatible editing is available but not in use and the
                                // alignment is not left.
                                if (field is LayoutItemText)
                                {
                                    ff &= (((LayoutItemText)field).LineFeedType == LineFeedTypes.Pz);
                                    if (ff == false)
                                    {
                                        //(KeyBo互換編集が可能である && KeyBo互換編集ではない && 左寄せ)ではない
                                        ff = (field.IsEnabledTextEditingForLorveVelCompatibility && field.TextEditingForLorveVelCompatibility == false &&
                                               (field.HorizontalAlignment == HorizontalAlignmentTypes.Left) == false);
                                    }
                                }
                                else
                                {
                                    // For a non-text item, once LorveVel-compatible editing is
                                    // available, the area rule holds only if that editing is off
                                    // and the alignment is not left.
                                    if(field.IsEnabledTextEditingForLorveVelCompatibility)
                                    {
                                        ff &= (field.TextEditingForLorveVelCompatibility == false
                                               && (field.HorizontalAlignment == HorizontalAlignmentTypes.Left) == false);
                                    }
                                }
                                break;
                            case (FontTypes.WindowsFont):
                                ff = true;
                                break;
                            default:
                                ff = false;
                                break;
                        }

                        // For example, a left-aligned field set to AlignLeftWithSpace sends
                        // NotFill when ff is true. A right-aligned field set to AlignLeftWithSpace
                        // keeps its setting.
                        if (ff)
                        {
                            if (field.HorizontalAlignment == HorizontalAlignmentTypes.Left && fillingType == FillingTypes.AlignLeftWithSpace)
                            {
                                fillingType = FillingTypes.NotFill;
                            }
                            if (field.HorizontalAlignment == HorizontalAlignmentTypes.Right && fillingType == FillingTypes.AlignRightWithSpace)
                            {
                                fillingType = FillingTypes.NotFill;
                            }
                        }

                        // Sent as the integer value of the possibly changed filling type.
                        // field.Filling itself is not modified.
                        param.Value = (int)fillingType;
                        break;

                    // Any parameter name outside the cases above aborts the build with error
                    // 40198. A format may only use the names defined in this class.
                    default:
                        {
                        // エラーIDを付与
                        int errorID = 40198;

                        BuildStatus status = new BuildStatus(errorID, field, ErrorMessage.CommandBuildErrorExCommand);
                        throw new CommandFormatException(status);
                        }
                }
            }

            // 指定されたフォーマットからコマンドを生成
            string commandString = format.FormatCommand();
            // The returned text is what format.FormatCommand produces from the parameter values
            // just assigned.
            return commandString;
        }

        /// <summary>
        /// 指定パターンのコマンド書式情報を返す
        /// </summary>
        /// <param name="mode">Mode</param>
        /// <returns>Command format</returns>
        protected PrinterCommandFormat GetCommandFormat(InputMode mode)
        {
            // Returns null rather than throwing when no row matches. FormatCommand turns that into
            // error 40102.
            PrinterCommandFormat format;

            // データテーブルから該当行検索用クエリを生成
            string filter = "InputMode = '{0}'";
            // InvariantCulture formatting of the enum gives its member name, for example InputMode
            // = 'Copy12', compared as a string with the InputMode column.
            string query = string.Format(CultureInfo.InvariantCulture,
                filter, mode);

            // 検索実行
            DataRow[] rows = mCommand.Select(query);
            // If several rows match, only the first one returned by Select is used. The DataRow
            // overload of GetCommandFormat builds the format object from it.
            if (rows.Length > 0)
            {
                format = GetCommandFormat(rows[0]);
            }
            else
            {
                format = null;
            }

            return format;
        }
        #endregion
    }
}
