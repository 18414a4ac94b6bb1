namespace DalleTro.Language {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して、自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ErrorMessage {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ErrorMessage() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DalleTro.Language.ErrorMessage", typeof(ErrorMessage).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   BackupFailed への文字列を検索します。
        /// </summary>
        internal static string BackupFailed {
            get {
                return ResourceManager.GetString("BackupFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CalculateError_ArgumentMisMatch への文字列を検索します。
        /// </summary>
        internal static string CalculateError_ArgumentMisMatch {
            get {
                return ResourceManager.GetString("CalculateError_ArgumentMisMatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CalculateError_BracketError への文字列を検索します。
        /// </summary>
        internal static string CalculateError_BracketError {
            get {
                return ResourceManager.GetString("CalculateError_BracketError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CalculateError_BracketMisMatch への文字列を検索します。
        /// </summary>
        internal static string CalculateError_BracketMisMatch {
            get {
                return ResourceManager.GetString("CalculateError_BracketMisMatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CalculateError_FunctionRun への文字列を検索します。
        /// </summary>
        internal static string CalculateError_FunctionRun {
            get {
                return ResourceManager.GetString("CalculateError_FunctionRun", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CalculateError_InvalidExpression への文字列を検索します。
        /// </summary>
        internal static string CalculateError_InvalidExpression {
            get {
                return ResourceManager.GetString("CalculateError_InvalidExpression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CalculateError_InvalidObject への文字列を検索します。
        /// </summary>
        internal static string CalculateError_InvalidObject {
            get {
                return ResourceManager.GetString("CalculateError_InvalidObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CalculateError_InvalidString への文字列を検索します。
        /// </summary>
        internal static string CalculateError_InvalidString {
            get {
                return ResourceManager.GetString("CalculateError_InvalidString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CalculateError_NonArgument への文字列を検索します。
        /// </summary>
        internal static string CalculateError_NonArgument {
            get {
                return ResourceManager.GetString("CalculateError_NonArgument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CalculateError_NonOperatorFunction への文字列を検索します。
        /// </summary>
        internal static string CalculateError_NonOperatorFunction {
            get {
                return ResourceManager.GetString("CalculateError_NonOperatorFunction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CalculateError_NonOperatorNumeric への文字列を検索します。
        /// </summary>
        internal static string CalculateError_NonOperatorNumeric {
            get {
                return ResourceManager.GetString("CalculateError_NonOperatorNumeric", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CalculateError_NonOperatorObject への文字列を検索します。
        /// </summary>
        internal static string CalculateError_NonOperatorObject {
            get {
                return ResourceManager.GetString("CalculateError_NonOperatorObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CalculateError_NonOperatorString への文字列を検索します。
        /// </summary>
        internal static string CalculateError_NonOperatorString {
            get {
                return ResourceManager.GetString("CalculateError_NonOperatorString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CalculateError_NotSupportExpression への文字列を検索します。
        /// </summary>
        internal static string CalculateError_NotSupportExpression {
            get {
                return ResourceManager.GetString("CalculateError_NotSupportExpression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CalculateError_ObjectLength への文字列を検索します。
        /// </summary>
        internal static string CalculateError_ObjectLength {
            get {
                return ResourceManager.GetString("CalculateError_ObjectLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CalculateError_ObjectPosMisMatch への文字列を検索します。
        /// </summary>
        internal static string CalculateError_ObjectPosMisMatch {
            get {
                return ResourceManager.GetString("CalculateError_ObjectPosMisMatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CalculateError_ObjectStartPos への文字列を検索します。
        /// </summary>
        internal static string CalculateError_ObjectStartPos {
            get {
                return ResourceManager.GetString("CalculateError_ObjectStartPos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CalculateError_OperatorError への文字列を検索します。
        /// </summary>
        internal static string CalculateError_OperatorError {
            get {
                return ResourceManager.GetString("CalculateError_OperatorError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CalculateError_UnknownChar への文字列を検索します。
        /// </summary>
        internal static string CalculateError_UnknownChar {
            get {
                return ResourceManager.GetString("CalculateError_UnknownChar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CalculateError_UnknownFunction への文字列を検索します。
        /// </summary>
        internal static string CalculateError_UnknownFunction {
            get {
                return ResourceManager.GetString("CalculateError_UnknownFunction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CalculateError_UnknownOperator への文字列を検索します。
        /// </summary>
        internal static string CalculateError_UnknownOperator {
            get {
                return ResourceManager.GetString("CalculateError_UnknownOperator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CalculateError_ValidateEmpty への文字列を検索します。
        /// </summary>
        internal static string CalculateError_ValidateEmpty {
            get {
                return ResourceManager.GetString("CalculateError_ValidateEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CalculateFunctionArgumentsError への文字列を検索します。
        /// </summary>
        internal static string CalculateFunctionArgumentsError {
            get {
                return ResourceManager.GetString("CalculateFunctionArgumentsError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CalculateFunctionWrongNumberOfArguments への文字列を検索します。
        /// </summary>
        internal static string CalculateFunctionWrongNumberOfArguments {
            get {
                return ResourceManager.GetString("CalculateFunctionWrongNumberOfArguments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CalculateOverflowException への文字列を検索します。
        /// </summary>
        internal static string CalculateOverflowException {
            get {
                return ResourceManager.GetString("CalculateOverflowException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CalculateUnknownFunction への文字列を検索します。
        /// </summary>
        internal static string CalculateUnknownFunction {
            get {
                return ResourceManager.GetString("CalculateUnknownFunction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CategoryExceedsMaxError への文字列を検索します。
        /// </summary>
        internal static string CategoryExceedsMaxError {
            get {
                return ResourceManager.GetString("CategoryExceedsMaxError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CategoryInsufficient への文字列を検索します。
        /// </summary>
        internal static string CategoryInsufficient {
            get {
                return ResourceManager.GetString("CategoryInsufficient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CategoryInvalid への文字列を検索します。
        /// </summary>
        internal static string CategoryInvalid {
            get {
                return ResourceManager.GetString("CategoryInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CategoryNotSet への文字列を検索します。
        /// </summary>
        internal static string CategoryNotSet {
            get {
                return ResourceManager.GetString("CategoryNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangePrinterNotSupportedTable への文字列を検索します。
        /// </summary>
        internal static string ChangePrinterNotSupportedTable {
            get {
                return ResourceManager.GetString("ChangePrinterNotSupportedTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CommandBuildError への文字列を検索します。
        /// </summary>
        internal static string CommandBuildError {
            get {
                return ResourceManager.GetString("CommandBuildError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CommandBuildErrorBody への文字列を検索します。
        /// </summary>
        internal static string CommandBuildErrorBody {
            get {
                return ResourceManager.GetString("CommandBuildErrorBody", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CommandBuildErrorExCommand への文字列を検索します。
        /// </summary>
        internal static string CommandBuildErrorExCommand {
            get {
                return ResourceManager.GetString("CommandBuildErrorExCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CommandBuildErrorExCommandAddValueConsistency への文字列を検索します。
        /// </summary>
        internal static string CommandBuildErrorExCommandAddValueConsistency {
            get {
                return ResourceManager.GetString("CommandBuildErrorExCommandAddValueConsistency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CommandBuildErrorExCommandAddValueLowerLimitNoData への文字列を検索します。
        /// </summary>
        internal static string CommandBuildErrorExCommandAddValueLowerLimitNoData {
            get {
                return ResourceManager.GetString("CommandBuildErrorExCommandAddValueLowerLimitNoData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CommandBuildErrorExCommandAddValueUpperLimitNoData への文字列を検索します。
        /// </summary>
        internal static string CommandBuildErrorExCommandAddValueUpperLimitNoData {
            get {
                return ResourceManager.GetString("CommandBuildErrorExCommandAddValueUpperLimitNoData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CommandBuildErrorExCommandBaseDateConsistency への文字列を検索します。
        /// </summary>
        internal static string CommandBuildErrorExCommandBaseDateConsistency {
            get {
                return ResourceManager.GetString("CommandBuildErrorExCommandBaseDateConsistency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CommandBuildErrorExCommandBaseDateLowerLimitNoData への文字列を検索します。
        /// </summary>
        internal static string CommandBuildErrorExCommandBaseDateLowerLimitNoData {
            get {
                return ResourceManager.GetString("CommandBuildErrorExCommandBaseDateLowerLimitNoData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CommandBuildErrorExCommandBaseDateUpperLimitNoData への文字列を検索します。
        /// </summary>
        internal static string CommandBuildErrorExCommandBaseDateUpperLimitNoData {
            get {
                return ResourceManager.GetString("CommandBuildErrorExCommandBaseDateUpperLimitNoData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CommandBuildErrorExCommandLowerLimit への文字列を検索します。
        /// </summary>
        internal static string CommandBuildErrorExCommandLowerLimit {
            get {
                return ResourceManager.GetString("CommandBuildErrorExCommandLowerLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CommandBuildErrorExCommandUpperLimit への文字列を検索します。
        /// </summary>
        internal static string CommandBuildErrorExCommandUpperLimit {
            get {
                return ResourceManager.GetString("CommandBuildErrorExCommandUpperLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CommandBuildErrorExFont への文字列を検索します。
        /// </summary>
        internal static string CommandBuildErrorExFont {
            get {
                return ResourceManager.GetString("CommandBuildErrorExFont", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CommandBuildErrorFooter への文字列を検索します。
        /// </summary>
        internal static string CommandBuildErrorFooter {
            get {
                return ResourceManager.GetString("CommandBuildErrorFooter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CommandBuildErrorHeader への文字列を検索します。
        /// </summary>
        internal static string CommandBuildErrorHeader {
            get {
                return ResourceManager.GetString("CommandBuildErrorHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CommandCurrencySymbolSave への文字列を検索します。
        /// </summary>
        internal static string CommandCurrencySymbolSave {
            get {
                return ResourceManager.GetString("CommandCurrencySymbolSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CommandEmbeddedFontSaveError への文字列を検索します。
        /// </summary>
        internal static string CommandEmbeddedFontSaveError {
            get {
                return ResourceManager.GetString("CommandEmbeddedFontSaveError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CommandFirmwareSaveError への文字列を検索します。
        /// </summary>
        internal static string CommandFirmwareSaveError {
            get {
                return ResourceManager.GetString("CommandFirmwareSaveError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CommandLayoutSave への文字列を検索します。
        /// </summary>
        internal static string CommandLayoutSave {
            get {
                return ResourceManager.GetString("CommandLayoutSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CommandPresetTableDataSave への文字列を検索します。
        /// </summary>
        internal static string CommandPresetTableDataSave {
            get {
                return ResourceManager.GetString("CommandPresetTableDataSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CommandPresetTableDefinitionSave への文字列を検索します。
        /// </summary>
        internal static string CommandPresetTableDefinitionSave {
            get {
                return ResourceManager.GetString("CommandPresetTableDefinitionSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CommandSearchBarcodeIndexSave への文字列を検索します。
        /// </summary>
        internal static string CommandSearchBarcodeIndexSave {
            get {
                return ResourceManager.GetString("CommandSearchBarcodeIndexSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CommandSearchNameIndexSave への文字列を検索します。
        /// </summary>
        internal static string CommandSearchNameIndexSave {
            get {
                return ResourceManager.GetString("CommandSearchNameIndexSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CommandTableSave への文字列を検索します。
        /// </summary>
        internal static string CommandTableSave {
            get {
                return ResourceManager.GetString("CommandTableSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CompareDateError への文字列を検索します。
        /// </summary>
        internal static string CompareDateError {
            get {
                return ResourceManager.GetString("CompareDateError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CompareDateFormatError への文字列を検索します。
        /// </summary>
        internal static string CompareDateFormatError {
            get {
                return ResourceManager.GetString("CompareDateFormatError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ConditionTableActionDeleted への文字列を検索します。
        /// </summary>
        internal static string ConditionTableActionDeleted {
            get {
                return ResourceManager.GetString("ConditionTableActionDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ConditionTableActionDuplicatesError への文字列を検索します。
        /// </summary>
        internal static string ConditionTableActionDuplicatesError {
            get {
                return ResourceManager.GetString("ConditionTableActionDuplicatesError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ConditionTableEnableFormatTypeAndCondition への文字列を検索します。
        /// </summary>
        internal static string ConditionTableEnableFormatTypeAndCondition {
            get {
                return ResourceManager.GetString("ConditionTableEnableFormatTypeAndCondition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ConditionTableJudgmenObjectDeleted への文字列を検索します。
        /// </summary>
        internal static string ConditionTableJudgmenObjectDeleted {
            get {
                return ResourceManager.GetString("ConditionTableJudgmenObjectDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ConditionTableJudgmentValue1OverJudgmentValue2Error への文字列を検索します。
        /// </summary>
        internal static string ConditionTableJudgmentValue1OverJudgmentValue2Error {
            get {
                return ResourceManager.GetString("ConditionTableJudgmentValue1OverJudgmentValue2Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ConditionTableJudgmentValue2LowerJudgmentValue1Error への文字列を検索します。
        /// </summary>
        internal static string ConditionTableJudgmentValue2LowerJudgmentValue1Error {
            get {
                return ResourceManager.GetString("ConditionTableJudgmentValue2LowerJudgmentValue1Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ConditionTableJudgmentValueOverLength への文字列を検索します。
        /// </summary>
        internal static string ConditionTableJudgmentValueOverLength {
            get {
                return ResourceManager.GetString("ConditionTableJudgmentValueOverLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ConditionTableReferenceError への文字列を検索します。
        /// </summary>
        internal static string ConditionTableReferenceError {
            get {
                return ResourceManager.GetString("ConditionTableReferenceError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ConditionTableTableConversionError への文字列を検索します。
        /// </summary>
        internal static string ConditionTableTableConversionError {
            get {
                return ResourceManager.GetString("ConditionTableTableConversionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ContainMasterRegistrationNoNotExist への文字列を検索します。
        /// </summary>
        internal static string ContainMasterRegistrationNoNotExist {
            get {
                return ResourceManager.GetString("ContainMasterRegistrationNoNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ContainMasterRegistrationNoNotSpecified への文字列を検索します。
        /// </summary>
        internal static string ContainMasterRegistrationNoNotSpecified {
            get {
                return ResourceManager.GetString("ContainMasterRegistrationNoNotSpecified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   DateCompareMaxLengthError への文字列を検索します。
        /// </summary>
        internal static string DateCompareMaxLengthError {
            get {
                return ResourceManager.GetString("DateCompareMaxLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   DateTimeIsDisabled への文字列を検索します。
        /// </summary>
        internal static string DateTimeIsDisabled {
            get {
                return ResourceManager.GetString("DateTimeIsDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   DCTextInternalErrorToDrawExChar への文字列を検索します。
        /// </summary>
        internal static string DCTextInternalErrorToDrawExChar {
            get {
                return ResourceManager.GetString("DCTextInternalErrorToDrawExChar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   DCTextInvalidExChar への文字列を検索します。
        /// </summary>
        internal static string DCTextInvalidExChar {
            get {
                return ResourceManager.GetString("DCTextInvalidExChar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   DCTextInvalidFont への文字列を検索します。
        /// </summary>
        internal static string DCTextInvalidFont {
            get {
                return ResourceManager.GetString("DCTextInvalidFont", resourceCulture);
            }
        }
        
        /// <summary>
        ///   DecimalParseError_InvalidCommaPosition への文字列を検索します。
        /// </summary>
        internal static string DecimalParseError_InvalidCommaPosition {
            get {
                return ResourceManager.GetString("DecimalParseError_InvalidCommaPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   DisplayFieldNotSelected への文字列を検索します。
        /// </summary>
        internal static string DisplayFieldNotSelected {
            get {
                return ResourceManager.GetString("DisplayFieldNotSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   DisplayModeInvalid への文字列を検索します。
        /// </summary>
        internal static string DisplayModeInvalid {
            get {
                return ResourceManager.GetString("DisplayModeInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   DisplayModeNotSelected への文字列を検索します。
        /// </summary>
        internal static string DisplayModeNotSelected {
            get {
                return ResourceManager.GetString("DisplayModeNotSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   DriveIsNotReady への文字列を検索します。
        /// </summary>
        internal static string DriveIsNotReady {
            get {
                return ResourceManager.GetString("DriveIsNotReady", resourceCulture);
            }
        }
        
        /// <summary>
        ///   DuplicateError への文字列を検索します。
        /// </summary>
        internal static string DuplicateError {
            get {
                return ResourceManager.GetString("DuplicateError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditBarcodeCharOutOfRangeCheckDigitError への文字列を検索します。
        /// </summary>
        internal static string EditBarcodeCharOutOfRangeCheckDigitError {
            get {
                return ResourceManager.GetString("EditBarcodeCharOutOfRangeCheckDigitError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditBarcodeCharOutOfRangeError への文字列を検索します。
        /// </summary>
        internal static string EditBarcodeCharOutOfRangeError {
            get {
                return ResourceManager.GetString("EditBarcodeCharOutOfRangeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditBarcodeCheckDigitCalcError への文字列を検索します。
        /// </summary>
        internal static string EditBarcodeCheckDigitCalcError {
            get {
                return ResourceManager.GetString("EditBarcodeCheckDigitCalcError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditBarcodeCheckDigitCheckError への文字列を検索します。
        /// </summary>
        internal static string EditBarcodeCheckDigitCheckError {
            get {
                return ResourceManager.GetString("EditBarcodeCheckDigitCheckError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditBarcodeCheckDigitTypeError への文字列を検索します。
        /// </summary>
        internal static string EditBarcodeCheckDigitTypeError {
            get {
                return ResourceManager.GetString("EditBarcodeCheckDigitTypeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditBarcodeCODE128CLengthError への文字列を検索します。
        /// </summary>
        internal static string EditBarcodeCODE128CLengthError {
            get {
                return ResourceManager.GetString("EditBarcodeCODE128CLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditBarcodeCODE128CLengthIncludingCheckDigitError への文字列を検索します。
        /// </summary>
        internal static string EditBarcodeCODE128CLengthIncludingCheckDigitError {
            get {
                return ResourceManager.GetString("EditBarcodeCODE128CLengthIncludingCheckDigitError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditBarcodeCODE39LengthError への文字列を検索します。
        /// </summary>
        internal static string EditBarcodeCODE39LengthError {
            get {
                return ResourceManager.GetString("EditBarcodeCODE39LengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditBarcodeDateTimeItemUsedForCheckDigit への文字列を検索します。
        /// </summary>
        internal static string EditBarcodeDateTimeItemUsedForCheckDigit {
            get {
                return ResourceManager.GetString("EditBarcodeDateTimeItemUsedForCheckDigit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditBarcodeDrawingError への文字列を検索します。
        /// </summary>
        internal static string EditBarcodeDrawingError {
            get {
                return ResourceManager.GetString("EditBarcodeDrawingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditBarcodeHighResolutionRotationError への文字列を検索します。
        /// </summary>
        internal static string EditBarcodeHighResolutionRotationError {
            get {
                return ResourceManager.GetString("EditBarcodeHighResolutionRotationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditBarcodeInputLengthScopeError への文字列を検索します。
        /// </summary>
        internal static string EditBarcodeInputLengthScopeError {
            get {
                return ResourceManager.GetString("EditBarcodeInputLengthScopeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditBarcodeInputLengthUnderXError への文字列を検索します。
        /// </summary>
        internal static string EditBarcodeInputLengthUnderXError {
            get {
                return ResourceManager.GetString("EditBarcodeInputLengthUnderXError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditBarcodeInputStartScopeError への文字列を検索します。
        /// </summary>
        internal static string EditBarcodeInputStartScopeError {
            get {
                return ResourceManager.GetString("EditBarcodeInputStartScopeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditBarcodeInputStartUnderXError への文字列を検索します。
        /// </summary>
        internal static string EditBarcodeInputStartUnderXError {
            get {
                return ResourceManager.GetString("EditBarcodeInputStartUnderXError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditBarcodeITFLengthError への文字列を検索します。
        /// </summary>
        internal static string EditBarcodeITFLengthError {
            get {
                return ResourceManager.GetString("EditBarcodeITFLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditBarcodeITFLengthIncludingCheckDigitError への文字列を検索します。
        /// </summary>
        internal static string EditBarcodeITFLengthIncludingCheckDigitError {
            get {
                return ResourceManager.GetString("EditBarcodeITFLengthIncludingCheckDigitError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditBarcodeJoinLengthError への文字列を検索します。
        /// </summary>
        internal static string EditBarcodeJoinLengthError {
            get {
                return ResourceManager.GetString("EditBarcodeJoinLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditBarcodeNarrowBarError への文字列を検索します。
        /// </summary>
        internal static string EditBarcodeNarrowBarError {
            get {
                return ResourceManager.GetString("EditBarcodeNarrowBarError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditBarcodeNoDataError への文字列を検索します。
        /// </summary>
        internal static string EditBarcodeNoDataError {
            get {
                return ResourceManager.GetString("EditBarcodeNoDataError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditBarcodeNotSupported への文字列を検索します。
        /// </summary>
        internal static string EditBarcodeNotSupported {
            get {
                return ResourceManager.GetString("EditBarcodeNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditBarcodeNW7LengthError への文字列を検索します。
        /// </summary>
        internal static string EditBarcodeNW7LengthError {
            get {
                return ResourceManager.GetString("EditBarcodeNW7LengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditBarcodeQRCellSizeError への文字列を検索します。
        /// </summary>
        internal static string EditBarcodeQRCellSizeError {
            get {
                return ResourceManager.GetString("EditBarcodeQRCellSizeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditBarcodeRSSLength1Error への文字列を検索します。
        /// </summary>
        internal static string EditBarcodeRSSLength1Error {
            get {
                return ResourceManager.GetString("EditBarcodeRSSLength1Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditBarcodeSequenceItemUsedForCheckDigit への文字列を検索します。
        /// </summary>
        internal static string EditBarcodeSequenceItemUsedForCheckDigit {
            get {
                return ResourceManager.GetString("EditBarcodeSequenceItemUsedForCheckDigit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditBarcodeTextFixedLengthError への文字列を検索します。
        /// </summary>
        internal static string EditBarcodeTextFixedLengthError {
            get {
                return ResourceManager.GetString("EditBarcodeTextFixedLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditBarcodeTextUnderLengthError への文字列を検索します。
        /// </summary>
        internal static string EditBarcodeTextUnderLengthError {
            get {
                return ResourceManager.GetString("EditBarcodeTextUnderLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditBarcodeUPCAddOnLengthError への文字列を検索します。
        /// </summary>
        internal static string EditBarcodeUPCAddOnLengthError {
            get {
                return ResourceManager.GetString("EditBarcodeUPCAddOnLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditCommandMaxFieldError への文字列を検索します。
        /// </summary>
        internal static string EditCommandMaxFieldError {
            get {
                return ResourceManager.GetString("EditCommandMaxFieldError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditDataTimeFormatLengthError への文字列を検索します。
        /// </summary>
        internal static string EditDataTimeFormatLengthError {
            get {
                return ResourceManager.GetString("EditDataTimeFormatLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditDataTypeError への文字列を検索します。
        /// </summary>
        internal static string EditDataTypeError {
            get {
                return ResourceManager.GetString("EditDataTypeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditDateTimeAddValueError への文字列を検索します。
        /// </summary>
        internal static string EditDateTimeAddValueError {
            get {
                return ResourceManager.GetString("EditDateTimeAddValueError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditDateTimeAddValueLowerLimitError への文字列を検索します。
        /// </summary>
        internal static string EditDateTimeAddValueLowerLimitError {
            get {
                return ResourceManager.GetString("EditDateTimeAddValueLowerLimitError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditDateTimeAddValueReferenceFieldContainsError への文字列を検索します。
        /// </summary>
        internal static string EditDateTimeAddValueReferenceFieldContainsError {
            get {
                return ResourceManager.GetString("EditDateTimeAddValueReferenceFieldContainsError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditDateTimeAddValueReferenceFieldLengthError への文字列を検索します。
        /// </summary>
        internal static string EditDateTimeAddValueReferenceFieldLengthError {
            get {
                return ResourceManager.GetString("EditDateTimeAddValueReferenceFieldLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditDateTimeAddValueReferenceFieldUnavailableError への文字列を検索します。
        /// </summary>
        internal static string EditDateTimeAddValueReferenceFieldUnavailableError {
            get {
                return ResourceManager.GetString("EditDateTimeAddValueReferenceFieldUnavailableError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditDateTimeAddValueReferenceInputCheckError への文字列を検索します。
        /// </summary>
        internal static string EditDateTimeAddValueReferenceInputCheckError {
            get {
                return ResourceManager.GetString("EditDateTimeAddValueReferenceInputCheckError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditDateTimeAddValueUpperLimitError への文字列を検索します。
        /// </summary>
        internal static string EditDateTimeAddValueUpperLimitError {
            get {
                return ResourceManager.GetString("EditDateTimeAddValueUpperLimitError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditDateTimeCommaError への文字列を検索します。
        /// </summary>
        internal static string EditDateTimeCommaError {
            get {
                return ResourceManager.GetString("EditDateTimeCommaError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditDateTimeRealTimeFieldMaxError への文字列を検索します。
        /// </summary>
        internal static string EditDateTimeRealTimeFieldMaxError {
            get {
                return ResourceManager.GetString("EditDateTimeRealTimeFieldMaxError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditFieldCharOutOfRangePrinterFontError への文字列を検索します。
        /// </summary>
        internal static string EditFieldCharOutOfRangePrinterFontError {
            get {
                return ResourceManager.GetString("EditFieldCharOutOfRangePrinterFontError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditFieldCharOutOfRangePrinterFontInPropertyError への文字列を検索します。
        /// </summary>
        internal static string EditFieldCharOutOfRangePrinterFontInPropertyError {
            get {
                return ResourceManager.GetString("EditFieldCharOutOfRangePrinterFontInPropertyError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditFieldDataLengthOverError への文字列を検索します。
        /// </summary>
        internal static string EditFieldDataLengthOverError {
            get {
                return ResourceManager.GetString("EditFieldDataLengthOverError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditFieldInvalidDataTypeForSearch への文字列を検索します。
        /// </summary>
        internal static string EditFieldInvalidDataTypeForSearch {
            get {
                return ResourceManager.GetString("EditFieldInvalidDataTypeForSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditFieldInvalidJoinTypeForSearch への文字列を検索します。
        /// </summary>
        internal static string EditFieldInvalidJoinTypeForSearch {
            get {
                return ResourceManager.GetString("EditFieldInvalidJoinTypeForSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditFieldInvalidReferenceFieldDataTypeForSearch への文字列を検索します。
        /// </summary>
        internal static string EditFieldInvalidReferenceFieldDataTypeForSearch {
            get {
                return ResourceManager.GetString("EditFieldInvalidReferenceFieldDataTypeForSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditFieldInvalidReferenceFieldTypeForSearch への文字列を検索します。
        /// </summary>
        internal static string EditFieldInvalidReferenceFieldTypeForSearch {
            get {
                return ResourceManager.GetString("EditFieldInvalidReferenceFieldTypeForSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditFieldJoinLengthTooLargeError への文字列を検索します。
        /// </summary>
        internal static string EditFieldJoinLengthTooLargeError {
            get {
                return ResourceManager.GetString("EditFieldJoinLengthTooLargeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditFieldKanjiFontUsedBySequenceItemError への文字列を検索します。
        /// </summary>
        internal static string EditFieldKanjiFontUsedBySequenceItemError {
            get {
                return ResourceManager.GetString("EditFieldKanjiFontUsedBySequenceItemError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditFieldLengthOverError への文字列を検索します。
        /// </summary>
        internal static string EditFieldLengthOverError {
            get {
                return ResourceManager.GetString("EditFieldLengthOverError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditFieldNotDataSetForSearch への文字列を検索します。
        /// </summary>
        internal static string EditFieldNotDataSetForSearch {
            get {
                return ResourceManager.GetString("EditFieldNotDataSetForSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditFieldNotDataSetIncludedForSearch への文字列を検索します。
        /// </summary>
        internal static string EditFieldNotDataSetIncludedForSearch {
            get {
                return ResourceManager.GetString("EditFieldNotDataSetIncludedForSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditFieldPresetTableDefinitionNotSpecified への文字列を検索します。
        /// </summary>
        internal static string EditFieldPresetTableDefinitionNotSpecified {
            get {
                return ResourceManager.GetString("EditFieldPresetTableDefinitionNotSpecified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditFieldPrinterFontNotFoundError への文字列を検索します。
        /// </summary>
        internal static string EditFieldPrinterFontNotFoundError {
            get {
                return ResourceManager.GetString("EditFieldPrinterFontNotFoundError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditFieldPrinterOutlineFontHeightError への文字列を検索します。
        /// </summary>
        internal static string EditFieldPrinterOutlineFontHeightError {
            get {
                return ResourceManager.GetString("EditFieldPrinterOutlineFontHeightError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditFieldPrinterOutlineFontWidthError への文字列を検索します。
        /// </summary>
        internal static string EditFieldPrinterOutlineFontWidthError {
            get {
                return ResourceManager.GetString("EditFieldPrinterOutlineFontWidthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditFieldPrinterRasterFontHeightError への文字列を検索します。
        /// </summary>
        internal static string EditFieldPrinterRasterFontHeightError {
            get {
                return ResourceManager.GetString("EditFieldPrinterRasterFontHeightError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditFieldPrinterRasterFontWidthError への文字列を検索します。
        /// </summary>
        internal static string EditFieldPrinterRasterFontWidthError {
            get {
                return ResourceManager.GetString("EditFieldPrinterRasterFontWidthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditFieldTableConversionForSearch への文字列を検索します。
        /// </summary>
        internal static string EditFieldTableConversionForSearch {
            get {
                return ResourceManager.GetString("EditFieldTableConversionForSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditFieldWindowsFontNotFoundError への文字列を検索します。
        /// </summary>
        internal static string EditFieldWindowsFontNotFoundError {
            get {
                return ResourceManager.GetString("EditFieldWindowsFontNotFoundError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditJoinCsvDataReferenceError への文字列を検索します。
        /// </summary>
        internal static string EditJoinCsvDataReferenceError {
            get {
                return ResourceManager.GetString("EditJoinCsvDataReferenceError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditJoinCsvDataReferenceIncorrectError への文字列を検索します。
        /// </summary>
        internal static string EditJoinCsvDataReferenceIncorrectError {
            get {
                return ResourceManager.GetString("EditJoinCsvDataReferenceIncorrectError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditJoinExCharError への文字列を検索します。
        /// </summary>
        internal static string EditJoinExCharError {
            get {
                return ResourceManager.GetString("EditJoinExCharError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditJoinFieldCopyLengthError への文字列を検索します。
        /// </summary>
        internal static string EditJoinFieldCopyLengthError {
            get {
                return ResourceManager.GetString("EditJoinFieldCopyLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditJoinFieldCopyStartError への文字列を検索します。
        /// </summary>
        internal static string EditJoinFieldCopyStartError {
            get {
                return ResourceManager.GetString("EditJoinFieldCopyStartError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditJoinFillingTypeNotFillCanNotBeUsed への文字列を検索します。
        /// </summary>
        internal static string EditJoinFillingTypeNotFillCanNotBeUsed {
            get {
                return ResourceManager.GetString("EditJoinFillingTypeNotFillCanNotBeUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditJoinFixedNoData への文字列を検索します。
        /// </summary>
        internal static string EditJoinFixedNoData {
            get {
                return ResourceManager.GetString("EditJoinFixedNoData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditJoinReferenceFieldReferredByTableError への文字列を検索します。
        /// </summary>
        internal static string EditJoinReferenceFieldReferredByTableError {
            get {
                return ResourceManager.GetString("EditJoinReferenceFieldReferredByTableError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditJoinReferenceFillingMustBe0FillingError への文字列を検索します。
        /// </summary>
        internal static string EditJoinReferenceFillingMustBe0FillingError {
            get {
                return ResourceManager.GetString("EditJoinReferenceFillingMustBe0FillingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditJoinReferenceFillingMustBeNotFillingError への文字列を検索します。
        /// </summary>
        internal static string EditJoinReferenceFillingMustBeNotFillingError {
            get {
                return ResourceManager.GetString("EditJoinReferenceFillingMustBeNotFillingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditJoinReferenceLengthMustBeFieldLengthError への文字列を検索します。
        /// </summary>
        internal static string EditJoinReferenceLengthMustBeFieldLengthError {
            get {
                return ResourceManager.GetString("EditJoinReferenceLengthMustBeFieldLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditJoinReferenceSequenceError への文字列を検索します。
        /// </summary>
        internal static string EditJoinReferenceSequenceError {
            get {
                return ResourceManager.GetString("EditJoinReferenceSequenceError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditJoinReferenceSequenceInBarcodeOcrError への文字列を検索します。
        /// </summary>
        internal static string EditJoinReferenceSequenceInBarcodeOcrError {
            get {
                return ResourceManager.GetString("EditJoinReferenceSequenceInBarcodeOcrError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditJoinReferenceSequenceIndirectlyError への文字列を検索します。
        /// </summary>
        internal static string EditJoinReferenceSequenceIndirectlyError {
            get {
                return ResourceManager.GetString("EditJoinReferenceSequenceIndirectlyError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditJoinReferenceSequenceNotFillingError への文字列を検索します。
        /// </summary>
        internal static string EditJoinReferenceSequenceNotFillingError {
            get {
                return ResourceManager.GetString("EditJoinReferenceSequenceNotFillingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditJoinReferenceStartPositionMustBe1Error への文字列を検索します。
        /// </summary>
        internal static string EditJoinReferenceStartPositionMustBe1Error {
            get {
                return ResourceManager.GetString("EditJoinReferenceStartPositionMustBe1Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditJoinTypeBinaryDataCanNotBeUsed への文字列を検索します。
        /// </summary>
        internal static string EditJoinTypeBinaryDataCanNotBeUsed {
            get {
                return ResourceManager.GetString("EditJoinTypeBinaryDataCanNotBeUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditJoinTypeError への文字列を検索します。
        /// </summary>
        internal static string EditJoinTypeError {
            get {
                return ResourceManager.GetString("EditJoinTypeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditNoCurrencySymbolError への文字列を検索します。
        /// </summary>
        internal static string EditNoCurrencySymbolError {
            get {
                return ResourceManager.GetString("EditNoCurrencySymbolError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditNoExCharError への文字列を検索します。
        /// </summary>
        internal static string EditNoExCharError {
            get {
                return ResourceManager.GetString("EditNoExCharError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditNormalizeNumbersOverflowError への文字列を検索します。
        /// </summary>
        internal static string EditNormalizeNumbersOverflowError {
            get {
                return ResourceManager.GetString("EditNormalizeNumbersOverflowError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditNoTableError への文字列を検索します。
        /// </summary>
        internal static string EditNoTableError {
            get {
                return ResourceManager.GetString("EditNoTableError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditPriceCalculationResultTypeError への文字列を検索します。
        /// </summary>
        internal static string EditPriceCalculationResultTypeError {
            get {
                return ResourceManager.GetString("EditPriceCalculationResultTypeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditPriceCalculationSourceDataTypeError への文字列を検索します。
        /// </summary>
        internal static string EditPriceCalculationSourceDataTypeError {
            get {
                return ResourceManager.GetString("EditPriceCalculationSourceDataTypeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditPriceCalculationTypeError への文字列を検索します。
        /// </summary>
        internal static string EditPriceCalculationTypeError {
            get {
                return ResourceManager.GetString("EditPriceCalculationTypeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditPriceCurrencySymbolNotFoundError への文字列を検索します。
        /// </summary>
        internal static string EditPriceCurrencySymbolNotFoundError {
            get {
                return ResourceManager.GetString("EditPriceCurrencySymbolNotFoundError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditPriceDecimalPointError への文字列を検索します。
        /// </summary>
        internal static string EditPriceDecimalPointError {
            get {
                return ResourceManager.GetString("EditPriceDecimalPointError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditPriceDiscountRateWithDecimalPointError への文字列を検索します。
        /// </summary>
        internal static string EditPriceDiscountRateWithDecimalPointError {
            get {
                return ResourceManager.GetString("EditPriceDiscountRateWithDecimalPointError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditPriceLengthLessThanMinimumValueError への文字列を検索します。
        /// </summary>
        internal static string EditPriceLengthLessThanMinimumValueError {
            get {
                return ResourceManager.GetString("EditPriceLengthLessThanMinimumValueError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditPriceNoCalcSourceError への文字列を検索します。
        /// </summary>
        internal static string EditPriceNoCalcSourceError {
            get {
                return ResourceManager.GetString("EditPriceNoCalcSourceError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditPriceNotNumericError への文字列を検索します。
        /// </summary>
        internal static string EditPriceNotNumericError {
            get {
                return ResourceManager.GetString("EditPriceNotNumericError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditPriceNotPositiveNumericError への文字列を検索します。
        /// </summary>
        internal static string EditPriceNotPositiveNumericError {
            get {
                return ResourceManager.GetString("EditPriceNotPositiveNumericError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditPriceRoundPointError への文字列を検索します。
        /// </summary>
        internal static string EditPriceRoundPointError {
            get {
                return ResourceManager.GetString("EditPriceRoundPointError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditPriceRoundPointOnlyValueError への文字列を検索します。
        /// </summary>
        internal static string EditPriceRoundPointOnlyValueError {
            get {
                return ResourceManager.GetString("EditPriceRoundPointOnlyValueError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditPriceRoundTypeError への文字列を検索します。
        /// </summary>
        internal static string EditPriceRoundTypeError {
            get {
                return ResourceManager.GetString("EditPriceRoundTypeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditPriceSourceInputError への文字列を検索します。
        /// </summary>
        internal static string EditPriceSourceInputError {
            get {
                return ResourceManager.GetString("EditPriceSourceInputError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditPriceTaxRateError への文字列を検索します。
        /// </summary>
        internal static string EditPriceTaxRateError {
            get {
                return ResourceManager.GetString("EditPriceTaxRateError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditPriceTaxRateWithDecimalPointError への文字列を検索します。
        /// </summary>
        internal static string EditPriceTaxRateWithDecimalPointError {
            get {
                return ResourceManager.GetString("EditPriceTaxRateWithDecimalPointError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditPrintQuantityAddValueReferenceFieldLengthError への文字列を検索します。
        /// </summary>
        internal static string EditPrintQuantityAddValueReferenceFieldLengthError {
            get {
                return ResourceManager.GetString("EditPrintQuantityAddValueReferenceFieldLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditPrintQuantityInputCheckError への文字列を検索します。
        /// </summary>
        internal static string EditPrintQuantityInputCheckError {
            get {
                return ResourceManager.GetString("EditPrintQuantityInputCheckError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditPrintQuantityReferenceItemDataTypeError への文字列を検索します。
        /// </summary>
        internal static string EditPrintQuantityReferenceItemDataTypeError {
            get {
                return ResourceManager.GetString("EditPrintQuantityReferenceItemDataTypeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditPrintQuantityValueError への文字列を検索します。
        /// </summary>
        internal static string EditPrintQuantityValueError {
            get {
                return ResourceManager.GetString("EditPrintQuantityValueError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditReferenceAddLimitLowerFieldNotSetError への文字列を検索します。
        /// </summary>
        internal static string EditReferenceAddLimitLowerFieldNotSetError {
            get {
                return ResourceManager.GetString("EditReferenceAddLimitLowerFieldNotSetError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditReferenceAddLimitUpperFieldNotSetError への文字列を検索します。
        /// </summary>
        internal static string EditReferenceAddLimitUpperFieldNotSetError {
            get {
                return ResourceManager.GetString("EditReferenceAddLimitUpperFieldNotSetError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditReferenceCircularError への文字列を検索します。
        /// </summary>
        internal static string EditReferenceCircularError {
            get {
                return ResourceManager.GetString("EditReferenceCircularError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditReferenceDateTimeFieldParseError への文字列を検索します。
        /// </summary>
        internal static string EditReferenceDateTimeFieldParseError {
            get {
                return ResourceManager.GetString("EditReferenceDateTimeFieldParseError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditReferenceDisableCalculateFieldError への文字列を検索します。
        /// </summary>
        internal static string EditReferenceDisableCalculateFieldError {
            get {
                return ResourceManager.GetString("EditReferenceDisableCalculateFieldError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditReferenceFieldBinaryError への文字列を検索します。
        /// </summary>
        internal static string EditReferenceFieldBinaryError {
            get {
                return ResourceManager.GetString("EditReferenceFieldBinaryError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditReferenceFieldDataError への文字列を検索します。
        /// </summary>
        internal static string EditReferenceFieldDataError {
            get {
                return ResourceManager.GetString("EditReferenceFieldDataError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditReferenceFieldDataTypeError への文字列を検索します。
        /// </summary>
        internal static string EditReferenceFieldDataTypeError {
            get {
                return ResourceManager.GetString("EditReferenceFieldDataTypeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditReferenceFieldDoubleParseError への文字列を検索します。
        /// </summary>
        internal static string EditReferenceFieldDoubleParseError {
            get {
                return ResourceManager.GetString("EditReferenceFieldDoubleParseError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditReferenceFieldExCharError への文字列を検索します。
        /// </summary>
        internal static string EditReferenceFieldExCharError {
            get {
                return ResourceManager.GetString("EditReferenceFieldExCharError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditReferenceFieldLengthOverPrinterNo への文字列を検索します。
        /// </summary>
        internal static string EditReferenceFieldLengthOverPrinterNo {
            get {
                return ResourceManager.GetString("EditReferenceFieldLengthOverPrinterNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditReferenceFieldNameDuplicateError への文字列を検索します。
        /// </summary>
        internal static string EditReferenceFieldNameDuplicateError {
            get {
                return ResourceManager.GetString("EditReferenceFieldNameDuplicateError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditReferenceFieldNoData への文字列を検索します。
        /// </summary>
        internal static string EditReferenceFieldNoData {
            get {
                return ResourceManager.GetString("EditReferenceFieldNoData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditReferenceFieldNotSetError への文字列を検索します。
        /// </summary>
        internal static string EditReferenceFieldNotSetError {
            get {
                return ResourceManager.GetString("EditReferenceFieldNotSetError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditReferenceFieldReferenceError への文字列を検索します。
        /// </summary>
        internal static string EditReferenceFieldReferenceError {
            get {
                return ResourceManager.GetString("EditReferenceFieldReferenceError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditReferenceFieldTypeError への文字列を検索します。
        /// </summary>
        internal static string EditReferenceFieldTypeError {
            get {
                return ResourceManager.GetString("EditReferenceFieldTypeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditReferenceMultipleSequenceError への文字列を検索します。
        /// </summary>
        internal static string EditReferenceMultipleSequenceError {
            get {
                return ResourceManager.GetString("EditReferenceMultipleSequenceError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditReferenceSequencePartError への文字列を検索します。
        /// </summary>
        internal static string EditReferenceSequencePartError {
            get {
                return ResourceManager.GetString("EditReferenceSequencePartError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditSequenceFieldMaxError への文字列を検索します。
        /// </summary>
        internal static string EditSequenceFieldMaxError {
            get {
                return ResourceManager.GetString("EditSequenceFieldMaxError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditSequenceJoinInputCheckError への文字列を検索します。
        /// </summary>
        internal static string EditSequenceJoinInputCheckError {
            get {
                return ResourceManager.GetString("EditSequenceJoinInputCheckError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditSequenceJoinItemDataTypeError への文字列を検索します。
        /// </summary>
        internal static string EditSequenceJoinItemDataTypeError {
            get {
                return ResourceManager.GetString("EditSequenceJoinItemDataTypeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditSequenceJoinTableError への文字列を検索します。
        /// </summary>
        internal static string EditSequenceJoinTableError {
            get {
                return ResourceManager.GetString("EditSequenceJoinTableError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditSequenceStartValueError への文字列を検索します。
        /// </summary>
        internal static string EditSequenceStartValueError {
            get {
                return ResourceManager.GetString("EditSequenceStartValueError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditTableDataLengthError への文字列を検索します。
        /// </summary>
        internal static string EditTableDataLengthError {
            get {
                return ResourceManager.GetString("EditTableDataLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditTableDataNotFoundError への文字列を検索します。
        /// </summary>
        internal static string EditTableDataNotFoundError {
            get {
                return ResourceManager.GetString("EditTableDataNotFoundError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditTableDataTypeError への文字列を検索します。
        /// </summary>
        internal static string EditTableDataTypeError {
            get {
                return ResourceManager.GetString("EditTableDataTypeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditTableLengthError への文字列を検索します。
        /// </summary>
        internal static string EditTableLengthError {
            get {
                return ResourceManager.GetString("EditTableLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditTableRegistrationNoError への文字列を検索します。
        /// </summary>
        internal static string EditTableRegistrationNoError {
            get {
                return ResourceManager.GetString("EditTableRegistrationNoError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditTableRegistrationNoInputError への文字列を検索します。
        /// </summary>
        internal static string EditTableRegistrationNoInputError {
            get {
                return ResourceManager.GetString("EditTableRegistrationNoInputError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditTableRegistrationNoInputWithoutZeroPaddingError への文字列を検索します。
        /// </summary>
        internal static string EditTableRegistrationNoInputWithoutZeroPaddingError {
            get {
                return ResourceManager.GetString("EditTableRegistrationNoInputWithoutZeroPaddingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditTableRegistrationNoLengthError への文字列を検索します。
        /// </summary>
        internal static string EditTableRegistrationNoLengthError {
            get {
                return ResourceManager.GetString("EditTableRegistrationNoLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditTableTypeError への文字列を検索します。
        /// </summary>
        internal static string EditTableTypeError {
            get {
                return ResourceManager.GetString("EditTableTypeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EditTableUnavailable への文字列を検索します。
        /// </summary>
        internal static string EditTableUnavailable {
            get {
                return ResourceManager.GetString("EditTableUnavailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EntryCountExceedsMax への文字列を検索します。
        /// </summary>
        internal static string EntryCountExceedsMax {
            get {
                return ResourceManager.GetString("EntryCountExceedsMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ErrorRelativeValueUnderMinDot への文字列を検索します。
        /// </summary>
        internal static string ErrorRelativeValueUnderMinDot {
            get {
                return ResourceManager.GetString("ErrorRelativeValueUnderMinDot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ErrorRelativeValueUnderMinDotMinimumNumberOfLines への文字列を検索します。
        /// </summary>
        internal static string ErrorRelativeValueUnderMinDotMinimumNumberOfLines {
            get {
                return ResourceManager.GetString("ErrorRelativeValueUnderMinDotMinimumNumberOfLines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ExceedItemLimit への文字列を検索します。
        /// </summary>
        internal static string ExceedItemLimit {
            get {
                return ResourceManager.GetString("ExceedItemLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ExternalDataExceedsMaxError への文字列を検索します。
        /// </summary>
        internal static string ExternalDataExceedsMaxError {
            get {
                return ResourceManager.GetString("ExternalDataExceedsMaxError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   FailedToLoadFile への文字列を検索します。
        /// </summary>
        internal static string FailedToLoadFile {
            get {
                return ResourceManager.GetString("FailedToLoadFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   FailedToLoadFileWithFileName への文字列を検索します。
        /// </summary>
        internal static string FailedToLoadFileWithFileName {
            get {
                return ResourceManager.GetString("FailedToLoadFileWithFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   FieldLengthExceedsMax への文字列を検索します。
        /// </summary>
        internal static string FieldLengthExceedsMax {
            get {
                return ResourceManager.GetString("FieldLengthExceedsMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   FileBelongingToOtherApp への文字列を検索します。
        /// </summary>
        internal static string FileBelongingToOtherApp {
            get {
                return ResourceManager.GetString("FileBelongingToOtherApp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   FileNotFound への文字列を検索します。
        /// </summary>
        internal static string FileNotFound {
            get {
                return ResourceManager.GetString("FileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   FileNotFoundWithFileName への文字列を検索します。
        /// </summary>
        internal static string FileNotFoundWithFileName {
            get {
                return ResourceManager.GetString("FileNotFoundWithFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   FileNotOpened への文字列を検索します。
        /// </summary>
        internal static string FileNotOpened {
            get {
                return ResourceManager.GetString("FileNotOpened", resourceCulture);
            }
        }
        
        /// <summary>
        ///   FileReadOnlyError への文字列を検索します。
        /// </summary>
        internal static string FileReadOnlyError {
            get {
                return ResourceManager.GetString("FileReadOnlyError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   FileSaveError への文字列を検索します。
        /// </summary>
        internal static string FileSaveError {
            get {
                return ResourceManager.GetString("FileSaveError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   FirmwareVersionInvalidError への文字列を検索します。
        /// </summary>
        internal static string FirmwareVersionInvalidError {
            get {
                return ResourceManager.GetString("FirmwareVersionInvalidError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   FirmwareVersionRetrievingError への文字列を検索します。
        /// </summary>
        internal static string FirmwareVersionRetrievingError {
            get {
                return ResourceManager.GetString("FirmwareVersionRetrievingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   FormatSizeTooLargeError への文字列を検索します。
        /// </summary>
        internal static string FormatSizeTooLargeError {
            get {
                return ResourceManager.GetString("FormatSizeTooLargeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GrantAttributeDuplicationError への文字列を検索します。
        /// </summary>
        internal static string GrantAttributeDuplicationError {
            get {
                return ResourceManager.GetString("GrantAttributeDuplicationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GraphicTableAlreadyExists への文字列を検索します。
        /// </summary>
        internal static string GraphicTableAlreadyExists {
            get {
                return ResourceManager.GetString("GraphicTableAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GraphicTableIsDisabled への文字列を検索します。
        /// </summary>
        internal static string GraphicTableIsDisabled {
            get {
                return ResourceManager.GetString("GraphicTableIsDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ImportedPresetDataExceedsMaxError への文字列を検索します。
        /// </summary>
        internal static string ImportedPresetDataExceedsMaxError {
            get {
                return ResourceManager.GetString("ImportedPresetDataExceedsMaxError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ImportedPresetTableDataExceedsMaxError への文字列を検索します。
        /// </summary>
        internal static string ImportedPresetTableDataExceedsMaxError {
            get {
                return ResourceManager.GetString("ImportedPresetTableDataExceedsMaxError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputAboveMax への文字列を検索します。
        /// </summary>
        internal static string InputAboveMax {
            get {
                return ResourceManager.GetString("InputAboveMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputAddValueLowerLimitConsistencyError への文字列を検索します。
        /// </summary>
        internal static string InputAddValueLowerLimitConsistencyError {
            get {
                return ResourceManager.GetString("InputAddValueLowerLimitConsistencyError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputAddValueUpperLimitConsistencyError への文字列を検索します。
        /// </summary>
        internal static string InputAddValueUpperLimitConsistencyError {
            get {
                return ResourceManager.GetString("InputAddValueUpperLimitConsistencyError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputAlphaNumericSymbolicError への文字列を検索します。
        /// </summary>
        internal static string InputAlphaNumericSymbolicError {
            get {
                return ResourceManager.GetString("InputAlphaNumericSymbolicError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputAlphaSymbolicError への文字列を検索します。
        /// </summary>
        internal static string InputAlphaSymbolicError {
            get {
                return ResourceManager.GetString("InputAlphaSymbolicError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputBinaryDataHexCharError への文字列を検索します。
        /// </summary>
        internal static string InputBinaryDataHexCharError {
            get {
                return ResourceManager.GetString("InputBinaryDataHexCharError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputBinaryDataLengthError への文字列を検索します。
        /// </summary>
        internal static string InputBinaryDataLengthError {
            get {
                return ResourceManager.GetString("InputBinaryDataLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputBinaryDataLengthIncludingCheckDigitError への文字列を検索します。
        /// </summary>
        internal static string InputBinaryDataLengthIncludingCheckDigitError {
            get {
                return ResourceManager.GetString("InputBinaryDataLengthIncludingCheckDigitError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputBitLengthError への文字列を検索します。
        /// </summary>
        internal static string InputBitLengthError {
            get {
                return ResourceManager.GetString("InputBitLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputCharOutOfRangeCheckDigitError への文字列を検索します。
        /// </summary>
        internal static string InputCharOutOfRangeCheckDigitError {
            get {
                return ResourceManager.GetString("InputCharOutOfRangeCheckDigitError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputCharOutOfRangeError への文字列を検索します。
        /// </summary>
        internal static string InputCharOutOfRangeError {
            get {
                return ResourceManager.GetString("InputCharOutOfRangeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputCharOutOfRangePrinterFontError への文字列を検索します。
        /// </summary>
        internal static string InputCharOutOfRangePrinterFontError {
            get {
                return ResourceManager.GetString("InputCharOutOfRangePrinterFontError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputCheckDigitError への文字列を検索します。
        /// </summary>
        internal static string InputCheckDigitError {
            get {
                return ResourceManager.GetString("InputCheckDigitError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputCommaAndNumberFormatErrorOrNumberRangeError への文字列を検索します。
        /// </summary>
        internal static string InputCommaAndNumberFormatErrorOrNumberRangeError {
            get {
                return ResourceManager.GetString("InputCommaAndNumberFormatErrorOrNumberRangeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputCommaError への文字列を検索します。
        /// </summary>
        internal static string InputCommaError {
            get {
                return ResourceManager.GetString("InputCommaError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputDataEmptyError への文字列を検索します。
        /// </summary>
        internal static string InputDataEmptyError {
            get {
                return ResourceManager.GetString("InputDataEmptyError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputDataSetValueEmptyError への文字列を検索します。
        /// </summary>
        internal static string InputDataSetValueEmptyError {
            get {
                return ResourceManager.GetString("InputDataSetValueEmptyError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputDateTimeFormatEmptyError への文字列を検索します。
        /// </summary>
        internal static string InputDateTimeFormatEmptyError {
            get {
                return ResourceManager.GetString("InputDateTimeFormatEmptyError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputDateTimeFormatMaxLengthError への文字列を検索します。
        /// </summary>
        internal static string InputDateTimeFormatMaxLengthError {
            get {
                return ResourceManager.GetString("InputDateTimeFormatMaxLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputDeliveryEndDateError への文字列を検索します。
        /// </summary>
        internal static string InputDeliveryEndDateError {
            get {
                return ResourceManager.GetString("InputDeliveryEndDateError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputDeliveryStartDateError への文字列を検索します。
        /// </summary>
        internal static string InputDeliveryStartDateError {
            get {
                return ResourceManager.GetString("InputDeliveryStartDateError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputExternalDataOverflowError への文字列を検索します。
        /// </summary>
        internal static string InputExternalDataOverflowError {
            get {
                return ResourceManager.GetString("InputExternalDataOverflowError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputExternalDataScopeError への文字列を検索します。
        /// </summary>
        internal static string InputExternalDataScopeError {
            get {
                return ResourceManager.GetString("InputExternalDataScopeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputFieldLengthError への文字列を検索します。
        /// </summary>
        internal static string InputFieldLengthError {
            get {
                return ResourceManager.GetString("InputFieldLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputFixedDataLengthError への文字列を検索します。
        /// </summary>
        internal static string InputFixedDataLengthError {
            get {
                return ResourceManager.GetString("InputFixedDataLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputGraphicMaximumFileSizeError への文字列を検索します。
        /// </summary>
        internal static string InputGraphicMaximumFileSizeError {
            get {
                return ResourceManager.GetString("InputGraphicMaximumFileSizeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputGraphicMinimumSizeError への文字列を検索します。
        /// </summary>
        internal static string InputGraphicMinimumSizeError {
            get {
                return ResourceManager.GetString("InputGraphicMinimumSizeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputGraphicNoError への文字列を検索します。
        /// </summary>
        internal static string InputGraphicNoError {
            get {
                return ResourceManager.GetString("InputGraphicNoError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputGraphicNotExistError への文字列を検索します。
        /// </summary>
        internal static string InputGraphicNotExistError {
            get {
                return ResourceManager.GetString("InputGraphicNotExistError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputInvalidCharError への文字列を検索します。
        /// </summary>
        internal static string InputInvalidCharError {
            get {
                return ResourceManager.GetString("InputInvalidCharError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputJoinEnabledError への文字列を検索します。
        /// </summary>
        internal static string InputJoinEnabledError {
            get {
                return ResourceManager.GetString("InputJoinEnabledError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputJoinExCharError への文字列を検索します。
        /// </summary>
        internal static string InputJoinExCharError {
            get {
                return ResourceManager.GetString("InputJoinExCharError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputKanaAlphaSymbolicError への文字列を検索します。
        /// </summary>
        internal static string InputKanaAlphaSymbolicError {
            get {
                return ResourceManager.GetString("InputKanaAlphaSymbolicError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputKanaError への文字列を検索します。
        /// </summary>
        internal static string InputKanaError {
            get {
                return ResourceManager.GetString("InputKanaError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputKanaNumericError への文字列を検索します。
        /// </summary>
        internal static string InputKanaNumericError {
            get {
                return ResourceManager.GetString("InputKanaNumericError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputLengthError への文字列を検索します。
        /// </summary>
        internal static string InputLengthError {
            get {
                return ResourceManager.GetString("InputLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputLengthErrorBeforePipe への文字列を検索します。
        /// </summary>
        internal static string InputLengthErrorBeforePipe {
            get {
                return ResourceManager.GetString("InputLengthErrorBeforePipe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputLengthOrError への文字列を検索します。
        /// </summary>
        internal static string InputLengthOrError {
            get {
                return ResourceManager.GetString("InputLengthOrError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputLengthScopeError への文字列を検索します。
        /// </summary>
        internal static string InputLengthScopeError {
            get {
                return ResourceManager.GetString("InputLengthScopeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputLengthScopeErrorBeforePipe への文字列を検索します。
        /// </summary>
        internal static string InputLengthScopeErrorBeforePipe {
            get {
                return ResourceManager.GetString("InputLengthScopeErrorBeforePipe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputLengthUnderTableMaxError への文字列を検索します。
        /// </summary>
        internal static string InputLengthUnderTableMaxError {
            get {
                return ResourceManager.GetString("InputLengthUnderTableMaxError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputMaxiScopeError への文字列を検索します。
        /// </summary>
        internal static string InputMaxiScopeError {
            get {
                return ResourceManager.GetString("InputMaxiScopeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputMultiByteCharacterError への文字列を検索します。
        /// </summary>
        internal static string InputMultiByteCharacterError {
            get {
                return ResourceManager.GetString("InputMultiByteCharacterError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputNameStartWithSpaceError への文字列を検索します。
        /// </summary>
        internal static string InputNameStartWithSpaceError {
            get {
                return ResourceManager.GetString("InputNameStartWithSpaceError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputNoDecimalPointError への文字列を検索します。
        /// </summary>
        internal static string InputNoDecimalPointError {
            get {
                return ResourceManager.GetString("InputNoDecimalPointError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputNoNegativeValueError への文字列を検索します。
        /// </summary>
        internal static string InputNoNegativeValueError {
            get {
                return ResourceManager.GetString("InputNoNegativeValueError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputNoReturnCodeError への文字列を検索します。
        /// </summary>
        internal static string InputNoReturnCodeError {
            get {
                return ResourceManager.GetString("InputNoReturnCodeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputNotBooleanError への文字列を検索します。
        /// </summary>
        internal static string InputNotBooleanError {
            get {
                return ResourceManager.GetString("InputNotBooleanError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputNotDateOrSpaceError への文字列を検索します。
        /// </summary>
        internal static string InputNotDateOrSpaceError {
            get {
                return ResourceManager.GetString("InputNotDateOrSpaceError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputNotNumericError への文字列を検索します。
        /// </summary>
        internal static string InputNotNumericError {
            get {
                return ResourceManager.GetString("InputNotNumericError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputNumberOverflowError への文字列を検索します。
        /// </summary>
        internal static string InputNumberOverflowError {
            get {
                return ResourceManager.GetString("InputNumberOverflowError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputNumericError への文字列を検索します。
        /// </summary>
        internal static string InputNumericError {
            get {
                return ResourceManager.GetString("InputNumericError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputOtherThanSpecifiedValueError への文字列を検索します。
        /// </summary>
        internal static string InputOtherThanSpecifiedValueError {
            get {
                return ResourceManager.GetString("InputOtherThanSpecifiedValueError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputOverDigitErrorAfterPipe への文字列を検索します。
        /// </summary>
        internal static string InputOverDigitErrorAfterPipe {
            get {
                return ResourceManager.GetString("InputOverDigitErrorAfterPipe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputPriceLengthError への文字列を検索します。
        /// </summary>
        internal static string InputPriceLengthError {
            get {
                return ResourceManager.GetString("InputPriceLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputPrintHistoryFieldNameError への文字列を検索します。
        /// </summary>
        internal static string InputPrintHistoryFieldNameError {
            get {
                return ResourceManager.GetString("InputPrintHistoryFieldNameError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputPrintHistoryOtherThanSpecifiedValueError への文字列を検索します。
        /// </summary>
        internal static string InputPrintHistoryOtherThanSpecifiedValueError {
            get {
                return ResourceManager.GetString("InputPrintHistoryOtherThanSpecifiedValueError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputPrintHistoryOverTotalLengthError への文字列を検索します。
        /// </summary>
        internal static string InputPrintHistoryOverTotalLengthError {
            get {
                return ResourceManager.GetString("InputPrintHistoryOverTotalLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputPrintHistoryRangeError への文字列を検索します。
        /// </summary>
        internal static string InputPrintHistoryRangeError {
            get {
                return ResourceManager.GetString("InputPrintHistoryRangeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputRangeError への文字列を検索します。
        /// </summary>
        internal static string InputRangeError {
            get {
                return ResourceManager.GetString("InputRangeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputRecordNoDigitMinimumError への文字列を検索します。
        /// </summary>
        internal static string InputRecordNoDigitMinimumError {
            get {
                return ResourceManager.GetString("InputRecordNoDigitMinimumError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputReservedNameError への文字列を検索します。
        /// </summary>
        internal static string InputReservedNameError {
            get {
                return ResourceManager.GetString("InputReservedNameError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputScopeErrorAuto への文字列を検索します。
        /// </summary>
        internal static string InputScopeErrorAuto {
            get {
                return ResourceManager.GetString("InputScopeErrorAuto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputScopeErrorOrZero への文字列を検索します。
        /// </summary>
        internal static string InputScopeErrorOrZero {
            get {
                return ResourceManager.GetString("InputScopeErrorOrZero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputSearchBarcodeDuplicateError への文字列を検索します。
        /// </summary>
        internal static string InputSearchBarcodeDuplicateError {
            get {
                return ResourceManager.GetString("InputSearchBarcodeDuplicateError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputSearchBarcodePresetDuplicateError への文字列を検索します。
        /// </summary>
        internal static string InputSearchBarcodePresetDuplicateError {
            get {
                return ResourceManager.GetString("InputSearchBarcodePresetDuplicateError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputTableError への文字列を検索します。
        /// </summary>
        internal static string InputTableError {
            get {
                return ResourceManager.GetString("InputTableError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputTableLengthError への文字列を検索します。
        /// </summary>
        internal static string InputTableLengthError {
            get {
                return ResourceManager.GetString("InputTableLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputTableReferenceRegistrationDataNotExist への文字列を検索します。
        /// </summary>
        internal static string InputTableReferenceRegistrationDataNotExist {
            get {
                return ResourceManager.GetString("InputTableReferenceRegistrationDataNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputTableReferenceRegistrationNoError への文字列を検索します。
        /// </summary>
        internal static string InputTableReferenceRegistrationNoError {
            get {
                return ResourceManager.GetString("InputTableReferenceRegistrationNoError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputTableReferenceTableError への文字列を検索します。
        /// </summary>
        internal static string InputTableReferenceTableError {
            get {
                return ResourceManager.GetString("InputTableReferenceTableError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputTableRegistrationDataNotExist への文字列を検索します。
        /// </summary>
        internal static string InputTableRegistrationDataNotExist {
            get {
                return ResourceManager.GetString("InputTableRegistrationDataNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputTableRegistrationNoInputError への文字列を検索します。
        /// </summary>
        internal static string InputTableRegistrationNoInputError {
            get {
                return ResourceManager.GetString("InputTableRegistrationNoInputError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputTableRegistrationNoInputWithoutZeroPaddingError への文字列を検索します。
        /// </summary>
        internal static string InputTableRegistrationNoInputWithoutZeroPaddingError {
            get {
                return ResourceManager.GetString("InputTableRegistrationNoInputWithoutZeroPaddingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputUnder0 への文字列を検索します。
        /// </summary>
        internal static string InputUnder0 {
            get {
                return ResourceManager.GetString("InputUnder0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputUnderDigit への文字列を検索します。
        /// </summary>
        internal static string InputUnderDigit {
            get {
                return ResourceManager.GetString("InputUnderDigit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputUnderX への文字列を検索します。
        /// </summary>
        internal static string InputUnderX {
            get {
                return ResourceManager.GetString("InputUnderX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputValueExceedInternalNameMaximumDigitsError への文字列を検索します。
        /// </summary>
        internal static string InputValueExceedInternalNameMaximumDigitsError {
            get {
                return ResourceManager.GetString("InputValueExceedInternalNameMaximumDigitsError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputValueExceedMaximumDigitsError への文字列を検索します。
        /// </summary>
        internal static string InputValueExceedMaximumDigitsError {
            get {
                return ResourceManager.GetString("InputValueExceedMaximumDigitsError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InputValueOutOfSequenseRangeError への文字列を検索します。
        /// </summary>
        internal static string InputValueOutOfSequenseRangeError {
            get {
                return ResourceManager.GetString("InputValueOutOfSequenseRangeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidDataError への文字列を検索します。
        /// </summary>
        internal static string InvalidDataError {
            get {
                return ResourceManager.GetString("InvalidDataError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidDataTypeError への文字列を検索します。
        /// </summary>
        internal static string InvalidDataTypeError {
            get {
                return ResourceManager.GetString("InvalidDataTypeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidDataTypeJoinedForSearchBarcode への文字列を検索します。
        /// </summary>
        internal static string InvalidDataTypeJoinedForSearchBarcode {
            get {
                return ResourceManager.GetString("InvalidDataTypeJoinedForSearchBarcode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidDecimalPlace への文字列を検索します。
        /// </summary>
        internal static string InvalidDecimalPlace {
            get {
                return ResourceManager.GetString("InvalidDecimalPlace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidFileNameChar への文字列を検索します。
        /// </summary>
        internal static string InvalidFileNameChar {
            get {
                return ResourceManager.GetString("InvalidFileNameChar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidFolderSpecified への文字列を検索します。
        /// </summary>
        internal static string InvalidFolderSpecified {
            get {
                return ResourceManager.GetString("InvalidFolderSpecified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidFontHeight への文字列を検索します。
        /// </summary>
        internal static string InvalidFontHeight {
            get {
                return ResourceManager.GetString("InvalidFontHeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidFontName への文字列を検索します。
        /// </summary>
        internal static string InvalidFontName {
            get {
                return ResourceManager.GetString("InvalidFontName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidFontNoEmbeddingLicense への文字列を検索します。
        /// </summary>
        internal static string InvalidFontNoEmbeddingLicense {
            get {
                return ResourceManager.GetString("InvalidFontNoEmbeddingLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidFontToEmbed への文字列を検索します。
        /// </summary>
        internal static string InvalidFontToEmbed {
            get {
                return ResourceManager.GetString("InvalidFontToEmbed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidFontTypeNoEmbeddedWindowsFontToDataSetItem への文字列を検索します。
        /// </summary>
        internal static string InvalidFontTypeNoEmbeddedWindowsFontToDataSetItem {
            get {
                return ResourceManager.GetString("InvalidFontTypeNoEmbeddedWindowsFontToDataSetItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidFontTypeNoEmbeddedWindowsFontToInput への文字列を検索します。
        /// </summary>
        internal static string InvalidFontTypeNoEmbeddedWindowsFontToInput {
            get {
                return ResourceManager.GetString("InvalidFontTypeNoEmbeddedWindowsFontToInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidFontTypeNoEmbeddedWindowsFontToJoin への文字列を検索します。
        /// </summary>
        internal static string InvalidFontTypeNoEmbeddedWindowsFontToJoin {
            get {
                return ResourceManager.GetString("InvalidFontTypeNoEmbeddedWindowsFontToJoin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidFontTypeNoEmbeddedWindowsFontToReference への文字列を検索します。
        /// </summary>
        internal static string InvalidFontTypeNoEmbeddedWindowsFontToReference {
            get {
                return ResourceManager.GetString("InvalidFontTypeNoEmbeddedWindowsFontToReference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidFontTypeNoEmbeddedWindowsFontToSequence への文字列を検索します。
        /// </summary>
        internal static string InvalidFontTypeNoEmbeddedWindowsFontToSequence {
            get {
                return ResourceManager.GetString("InvalidFontTypeNoEmbeddedWindowsFontToSequence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidFontTypeNoEmbeddedWindowsFontToTable への文字列を検索します。
        /// </summary>
        internal static string InvalidFontTypeNoEmbeddedWindowsFontToTable {
            get {
                return ResourceManager.GetString("InvalidFontTypeNoEmbeddedWindowsFontToTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidFontTypeWindowsFontToDataSetItem への文字列を検索します。
        /// </summary>
        internal static string InvalidFontTypeWindowsFontToDataSetItem {
            get {
                return ResourceManager.GetString("InvalidFontTypeWindowsFontToDataSetItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidFontTypeWindowsFontToExChar への文字列を検索します。
        /// </summary>
        internal static string InvalidFontTypeWindowsFontToExChar {
            get {
                return ResourceManager.GetString("InvalidFontTypeWindowsFontToExChar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidFontTypeWindowsFontToInput への文字列を検索します。
        /// </summary>
        internal static string InvalidFontTypeWindowsFontToInput {
            get {
                return ResourceManager.GetString("InvalidFontTypeWindowsFontToInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidFontTypeWindowsFontToJoin への文字列を検索します。
        /// </summary>
        internal static string InvalidFontTypeWindowsFontToJoin {
            get {
                return ResourceManager.GetString("InvalidFontTypeWindowsFontToJoin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidFontTypeWindowsFontToReference への文字列を検索します。
        /// </summary>
        internal static string InvalidFontTypeWindowsFontToReference {
            get {
                return ResourceManager.GetString("InvalidFontTypeWindowsFontToReference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidFontTypeWindowsFontToSequence への文字列を検索します。
        /// </summary>
        internal static string InvalidFontTypeWindowsFontToSequence {
            get {
                return ResourceManager.GetString("InvalidFontTypeWindowsFontToSequence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidFontTypeWindowsFontToTable への文字列を検索します。
        /// </summary>
        internal static string InvalidFontTypeWindowsFontToTable {
            get {
                return ResourceManager.GetString("InvalidFontTypeWindowsFontToTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidFontWidth への文字列を検索します。
        /// </summary>
        internal static string InvalidFontWidth {
            get {
                return ResourceManager.GetString("InvalidFontWidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidInputValue への文字列を検索します。
        /// </summary>
        internal static string InvalidInputValue {
            get {
                return ResourceManager.GetString("InvalidInputValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidLayoutItemType への文字列を検索します。
        /// </summary>
        internal static string InvalidLayoutItemType {
            get {
                return ResourceManager.GetString("InvalidLayoutItemType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidPresetTableNumber への文字列を検索します。
        /// </summary>
        internal static string InvalidPresetTableNumber {
            get {
                return ResourceManager.GetString("InvalidPresetTableNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidPrinterFont への文字列を検索します。
        /// </summary>
        internal static string InvalidPrinterFont {
            get {
                return ResourceManager.GetString("InvalidPrinterFont", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidPrinterFontToBarcode への文字列を検索します。
        /// </summary>
        internal static string InvalidPrinterFontToBarcode {
            get {
                return ResourceManager.GetString("InvalidPrinterFontToBarcode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidPrinterFontToExChar への文字列を検索します。
        /// </summary>
        internal static string InvalidPrinterFontToExChar {
            get {
                return ResourceManager.GetString("InvalidPrinterFontToExChar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidPrinterFontToFontVertical への文字列を検索します。
        /// </summary>
        internal static string InvalidPrinterFontToFontVertical {
            get {
                return ResourceManager.GetString("InvalidPrinterFontToFontVertical", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidPrinterFontToJoinSourceExChar への文字列を検索します。
        /// </summary>
        internal static string InvalidPrinterFontToJoinSourceExChar {
            get {
                return ResourceManager.GetString("InvalidPrinterFontToJoinSourceExChar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidPrinterFontToReferenceSourceExChar への文字列を検索します。
        /// </summary>
        internal static string InvalidPrinterFontToReferenceSourceExChar {
            get {
                return ResourceManager.GetString("InvalidPrinterFontToReferenceSourceExChar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidPrinterFontToSequence への文字列を検索します。
        /// </summary>
        internal static string InvalidPrinterFontToSequence {
            get {
                return ResourceManager.GetString("InvalidPrinterFontToSequence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidTableNoImport への文字列を検索します。
        /// </summary>
        internal static string InvalidTableNoImport {
            get {
                return ResourceManager.GetString("InvalidTableNoImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   InvalidTableValue への文字列を検索します。
        /// </summary>
        internal static string InvalidTableValue {
            get {
                return ResourceManager.GetString("InvalidTableValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ItemNotExist への文字列を検索します。
        /// </summary>
        internal static string ItemNotExist {
            get {
                return ResourceManager.GetString("ItemNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ItemOutOfSection への文字列を検索します。
        /// </summary>
        internal static string ItemOutOfSection {
            get {
                return ResourceManager.GetString("ItemOutOfSection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ItemOutOfSectionWithOffset への文字列を検索します。
        /// </summary>
        internal static string ItemOutOfSectionWithOffset {
            get {
                return ResourceManager.GetString("ItemOutOfSectionWithOffset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ItemOutOfSheet への文字列を検索します。
        /// </summary>
        internal static string ItemOutOfSheet {
            get {
                return ResourceManager.GetString("ItemOutOfSheet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ItemOutOfSheetWithOffset への文字列を検索します。
        /// </summary>
        internal static string ItemOutOfSheetWithOffset {
            get {
                return ResourceManager.GetString("ItemOutOfSheetWithOffset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   JudgmentObjectCanNotFind への文字列を検索します。
        /// </summary>
        internal static string JudgmentObjectCanNotFind {
            get {
                return ResourceManager.GetString("JudgmentObjectCanNotFind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   JudgmentObjectUnkownCast への文字列を検索します。
        /// </summary>
        internal static string JudgmentObjectUnkownCast {
            get {
                return ResourceManager.GetString("JudgmentObjectUnkownCast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   NameChangeError への文字列を検索します。
        /// </summary>
        internal static string NameChangeError {
            get {
                return ResourceManager.GetString("NameChangeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   NoPrintData への文字列を検索します。
        /// </summary>
        internal static string NoPrintData {
            get {
                return ResourceManager.GetString("NoPrintData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   NoSelectFontHeight への文字列を検索します。
        /// </summary>
        internal static string NoSelectFontHeight {
            get {
                return ResourceManager.GetString("NoSelectFontHeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   NoSelectFontName への文字列を検索します。
        /// </summary>
        internal static string NoSelectFontName {
            get {
                return ResourceManager.GetString("NoSelectFontName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   NoSelectFontStyle への文字列を検索します。
        /// </summary>
        internal static string NoSelectFontStyle {
            get {
                return ResourceManager.GetString("NoSelectFontStyle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   NoSelectFontWidth への文字列を検索します。
        /// </summary>
        internal static string NoSelectFontWidth {
            get {
                return ResourceManager.GetString("NoSelectFontWidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   NotInputItemDispNameError への文字列を検索します。
        /// </summary>
        internal static string NotInputItemDispNameError {
            get {
                return ResourceManager.GetString("NotInputItemDispNameError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   NotSelectedError への文字列を検索します。
        /// </summary>
        internal static string NotSelectedError {
            get {
                return ResourceManager.GetString("NotSelectedError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   NotSupportedFile への文字列を検索します。
        /// </summary>
        internal static string NotSupportedFile {
            get {
                return ResourceManager.GetString("NotSupportedFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   NotSupportedPrinterFile への文字列を検索します。
        /// </summary>
        internal static string NotSupportedPrinterFile {
            get {
                return ResourceManager.GetString("NotSupportedPrinterFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   NotSupportedSheetTypeError への文字列を検索します。
        /// </summary>
        internal static string NotSupportedSheetTypeError {
            get {
                return ResourceManager.GetString("NotSupportedSheetTypeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   NotSupportedTable への文字列を検索します。
        /// </summary>
        internal static string NotSupportedTable {
            get {
                return ResourceManager.GetString("NotSupportedTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   NumericCompareMaxLengthError への文字列を検索します。
        /// </summary>
        internal static string NumericCompareMaxLengthError {
            get {
                return ResourceManager.GetString("NumericCompareMaxLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   PasteBarcodeWizardError への文字列を検索します。
        /// </summary>
        internal static string PasteBarcodeWizardError {
            get {
                return ResourceManager.GetString("PasteBarcodeWizardError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   PasteCommandFieldError への文字列を検索します。
        /// </summary>
        internal static string PasteCommandFieldError {
            get {
                return ResourceManager.GetString("PasteCommandFieldError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   PasteDateTimeError への文字列を検索します。
        /// </summary>
        internal static string PasteDateTimeError {
            get {
                return ResourceManager.GetString("PasteDateTimeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   PasteGraphicFieldError への文字列を検索します。
        /// </summary>
        internal static string PasteGraphicFieldError {
            get {
                return ResourceManager.GetString("PasteGraphicFieldError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   PasteSequenceError への文字列を検索します。
        /// </summary>
        internal static string PasteSequenceError {
            get {
                return ResourceManager.GetString("PasteSequenceError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   PathTooLongError への文字列を検索します。
        /// </summary>
        internal static string PathTooLongError {
            get {
                return ResourceManager.GetString("PathTooLongError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   PresetEditJoinCsvDataReferenceError への文字列を検索します。
        /// </summary>
        internal static string PresetEditJoinCsvDataReferenceError {
            get {
                return ResourceManager.GetString("PresetEditJoinCsvDataReferenceError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   PresetLayoutNotExist への文字列を検索します。
        /// </summary>
        internal static string PresetLayoutNotExist {
            get {
                return ResourceManager.GetString("PresetLayoutNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   PresetLayoutNotSpecified への文字列を検索します。
        /// </summary>
        internal static string PresetLayoutNotSpecified {
            get {
                return ResourceManager.GetString("PresetLayoutNotSpecified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   PresetNameIsDisabled への文字列を検索します。
        /// </summary>
        internal static string PresetNameIsDisabled {
            get {
                return ResourceManager.GetString("PresetNameIsDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   PresetNoIsDisabled への文字列を検索します。
        /// </summary>
        internal static string PresetNoIsDisabled {
            get {
                return ResourceManager.GetString("PresetNoIsDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   PresetTableDataCountExceedsMax への文字列を検索します。
        /// </summary>
        internal static string PresetTableDataCountExceedsMax {
            get {
                return ResourceManager.GetString("PresetTableDataCountExceedsMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   PresetTableDataSetError への文字列を検索します。
        /// </summary>
        internal static string PresetTableDataSetError {
            get {
                return ResourceManager.GetString("PresetTableDataSetError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   PresetTableDefinitionInputCharCheckForTableConversionError への文字列を検索します。
        /// </summary>
        internal static string PresetTableDefinitionInputCharCheckForTableConversionError {
            get {
                return ResourceManager.GetString("PresetTableDefinitionInputCharCheckForTableConversionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   PresetTableImportFileHeaderError への文字列を検索します。
        /// </summary>
        internal static string PresetTableImportFileHeaderError {
            get {
                return ResourceManager.GetString("PresetTableImportFileHeaderError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   PriceCalculationChanged への文字列を検索します。
        /// </summary>
        internal static string PriceCalculationChanged {
            get {
                return ResourceManager.GetString("PriceCalculationChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   PrinterInfoDoesntExist への文字列を検索します。
        /// </summary>
        internal static string PrinterInfoDoesntExist {
            get {
                return ResourceManager.GetString("PrinterInfoDoesntExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   PrinterIsNotSelected への文字列を検索します。
        /// </summary>
        internal static string PrinterIsNotSelected {
            get {
                return ResourceManager.GetString("PrinterIsNotSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   PrintHistorySequenceLengthError への文字列を検索します。
        /// </summary>
        internal static string PrintHistorySequenceLengthError {
            get {
                return ResourceManager.GetString("PrintHistorySequenceLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   PrintHistorySequenceStartPositionError への文字列を検索します。
        /// </summary>
        internal static string PrintHistorySequenceStartPositionError {
            get {
                return ResourceManager.GetString("PrintHistorySequenceStartPositionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   PrintQuantityTextZeroError への文字列を検索します。
        /// </summary>
        internal static string PrintQuantityTextZeroError {
            get {
                return ResourceManager.GetString("PrintQuantityTextZeroError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ProjectArchiveNoEntryName への文字列を検索します。
        /// </summary>
        internal static string ProjectArchiveNoEntryName {
            get {
                return ResourceManager.GetString("ProjectArchiveNoEntryName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ProjectNoSaved への文字列を検索します。
        /// </summary>
        internal static string ProjectNoSaved {
            get {
                return ResourceManager.GetString("ProjectNoSaved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ProjectSaveError への文字列を検索します。
        /// </summary>
        internal static string ProjectSaveError {
            get {
                return ResourceManager.GetString("ProjectSaveError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   RemoteCertificateChainError への文字列を検索します。
        /// </summary>
        internal static string RemoteCertificateChainError {
            get {
                return ResourceManager.GetString("RemoteCertificateChainError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   SasContractError への文字列を検索します。
        /// </summary>
        internal static string SasContractError {
            get {
                return ResourceManager.GetString("SasContractError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   SequenceIsDisabled への文字列を検索します。
        /// </summary>
        internal static string SequenceIsDisabled {
            get {
                return ResourceManager.GetString("SequenceIsDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ShowHelpError への文字列を検索します。
        /// </summary>
        internal static string ShowHelpError {
            get {
                return ResourceManager.GetString("ShowHelpError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   SmartDisplayFieldNotSelected への文字列を検索します。
        /// </summary>
        internal static string SmartDisplayFieldNotSelected {
            get {
                return ResourceManager.GetString("SmartDisplayFieldNotSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   SpecifiedFieldNotFoundError への文字列を検索します。
        /// </summary>
        internal static string SpecifiedFieldNotFoundError {
            get {
                return ResourceManager.GetString("SpecifiedFieldNotFoundError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   TableRecordsTooMuch への文字列を検索します。
        /// </summary>
        internal static string TableRecordsTooMuch {
            get {
                return ResourceManager.GetString("TableRecordsTooMuch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   TableSizeTooLargeError への文字列を検索します。
        /// </summary>
        internal static string TableSizeTooLargeError {
            get {
                return ResourceManager.GetString("TableSizeTooLargeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   UnauthorizedAccessError への文字列を検索します。
        /// </summary>
        internal static string UnauthorizedAccessError {
            get {
                return ResourceManager.GetString("UnauthorizedAccessError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   UnauthorizedOverwriteError への文字列を検索します。
        /// </summary>
        internal static string UnauthorizedOverwriteError {
            get {
                return ResourceManager.GetString("UnauthorizedOverwriteError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   UnderlyingHeightOrLengthObjectReferenceCircular への文字列を検索します。
        /// </summary>
        internal static string UnderlyingHeightOrLengthObjectReferenceCircular {
            get {
                return ResourceManager.GetString("UnderlyingHeightOrLengthObjectReferenceCircular", resourceCulture);
            }
        }
        
        /// <summary>
        ///   UnderlyingObjectReferenceCircular への文字列を検索します。
        /// </summary>
        internal static string UnderlyingObjectReferenceCircular {
            get {
                return ResourceManager.GetString("UnderlyingObjectReferenceCircular", resourceCulture);
            }
        }
        
        /// <summary>
        ///   UsbInvalidResponseError への文字列を検索します。
        /// </summary>
        internal static string UsbInvalidResponseError {
            get {
                return ResourceManager.GetString("UsbInvalidResponseError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   UsbNoResponseError への文字列を検索します。
        /// </summary>
        internal static string UsbNoResponseError {
            get {
                return ResourceManager.GetString("UsbNoResponseError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   UsbPortOpenError への文字列を検索します。
        /// </summary>
        internal static string UsbPortOpenError {
            get {
                return ResourceManager.GetString("UsbPortOpenError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   UsbPortReadError への文字列を検索します。
        /// </summary>
        internal static string UsbPortReadError {
            get {
                return ResourceManager.GetString("UsbPortReadError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   UsbPortReadErrorWithCode への文字列を検索します。
        /// </summary>
        internal static string UsbPortReadErrorWithCode {
            get {
                return ResourceManager.GetString("UsbPortReadErrorWithCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   UsbPortUsedOtherProcessError への文字列を検索します。
        /// </summary>
        internal static string UsbPortUsedOtherProcessError {
            get {
                return ResourceManager.GetString("UsbPortUsedOtherProcessError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   UsbPortWriteError への文字列を検索します。
        /// </summary>
        internal static string UsbPortWriteError {
            get {
                return ResourceManager.GetString("UsbPortWriteError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   UsbPortWriteErrorWithCode への文字列を検索します。
        /// </summary>
        internal static string UsbPortWriteErrorWithCode {
            get {
                return ResourceManager.GetString("UsbPortWriteErrorWithCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   UserTableAlreadyExists への文字列を検索します。
        /// </summary>
        internal static string UserTableAlreadyExists {
            get {
                return ResourceManager.GetString("UserTableAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ValueCountExceedsMax への文字列を検索します。
        /// </summary>
        internal static string ValueCountExceedsMax {
            get {
                return ResourceManager.GetString("ValueCountExceedsMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   WidthReductionForAreaUnderMinByChangeProperty への文字列を検索します。
        /// </summary>
        internal static string WidthReductionForAreaUnderMinByChangeProperty {
            get {
                return ResourceManager.GetString("WidthReductionForAreaUnderMinByChangeProperty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   WidthReductionForAreaUnderMinByDragging への文字列を検索します。
        /// </summary>
        internal static string WidthReductionForAreaUnderMinByDragging {
            get {
                return ResourceManager.GetString("WidthReductionForAreaUnderMinByDragging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ZeroInputError への文字列を検索します。
        /// </summary>
        internal static string ZeroInputError {
            get {
                return ResourceManager.GetString("ZeroInputError", resourceCulture);
            }
        }
    }
}
