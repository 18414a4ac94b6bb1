#pragma warning disable 1591

namespace SylaRio.Language {
    
    
    /// <summary>
    ///  エラーメッセージ 用の文字列テーブル。
    /// </summary>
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
        ///  このクラスで使用されているキャッシュされた ResourceManager のインスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SylaRio.Language.ErrorMessage", typeof(ErrorMessage).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///  厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの現在のスレッドの CurrentUICulture
        ///  プロパティをオーバーライドします。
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
        
        internal static string AddValueChangeRangeConsistencyError {
            get {
                return ResourceManager.GetString("AddValueChangeRangeConsistencyError", resourceCulture);
            }
        }
        
        internal static string AddValueChangeRangeLowerLimitOutside {
            get {
                return ResourceManager.GetString("AddValueChangeRangeLowerLimitOutside", resourceCulture);
            }
        }
        
        internal static string AddValueChangeRangeUpperLimitOutside {
            get {
                return ResourceManager.GetString("AddValueChangeRangeUpperLimitOutside", resourceCulture);
            }
        }
        
        internal static string BarcodeWizardFormatNotSelected {
            get {
                return ResourceManager.GetString("BarcodeWizardFormatNotSelected", resourceCulture);
            }
        }
        
        internal static string BarcodeWizardFormatTotalLengthError {
            get {
                return ResourceManager.GetString("BarcodeWizardFormatTotalLengthError", resourceCulture);
            }
        }
        
        internal static string BarcodeWizardNoItemName {
            get {
                return ResourceManager.GetString("BarcodeWizardNoItemName", resourceCulture);
            }
        }
        
        internal static string BarcodeWizardNoLength {
            get {
                return ResourceManager.GetString("BarcodeWizardNoLength", resourceCulture);
            }
        }
        
        internal static string BarcodeWizardReferenceFieldNotSelected {
            get {
                return ResourceManager.GetString("BarcodeWizardReferenceFieldNotSelected", resourceCulture);
            }
        }
        
        internal static string BaseDateChangeRangeConsistencyError {
            get {
                return ResourceManager.GetString("BaseDateChangeRangeConsistencyError", resourceCulture);
            }
        }
        
        internal static string BaseDateChangeRangeLowerLimitOutside {
            get {
                return ResourceManager.GetString("BaseDateChangeRangeLowerLimitOutside", resourceCulture);
            }
        }
        
        internal static string BaseDateChangeRangeUpperLimitOutside {
            get {
                return ResourceManager.GetString("BaseDateChangeRangeUpperLimitOutside", resourceCulture);
            }
        }
        
        internal static string ChangeSearchBarcodeObjectType {
            get {
                return ResourceManager.GetString("ChangeSearchBarcodeObjectType", resourceCulture);
            }
        }
        
        internal static string CommandExpandedParameterFileCheckError {
            get {
                return ResourceManager.GetString("CommandExpandedParameterFileCheckError", resourceCulture);
            }
        }
        
        internal static string CommandExpandedParameterFileCheckWarning {
            get {
                return ResourceManager.GetString("CommandExpandedParameterFileCheckWarning", resourceCulture);
            }
        }
        
        internal static string CommandNoTarget {
            get {
                return ResourceManager.GetString("CommandNoTarget", resourceCulture);
            }
        }
        
        internal static string CommandPresetTableDataCheckError {
            get {
                return ResourceManager.GetString("CommandPresetTableDataCheckError", resourceCulture);
            }
        }
        
        internal static string CompareDateFormatError {
            get {
                return ResourceManager.GetString("CompareDateFormatError", resourceCulture);
            }
        }
        
        internal static string ConnectionTestFailed {
            get {
                return ResourceManager.GetString("ConnectionTestFailed", resourceCulture);
            }
        }
        
        internal static string ConnectionTestFailedWithDetail {
            get {
                return ResourceManager.GetString("ConnectionTestFailedWithDetail", resourceCulture);
            }
        }
        
        internal static string ConveyorSpeedError {
            get {
                return ResourceManager.GetString("ConveyorSpeedError", resourceCulture);
            }
        }
        
        internal static string CrimpingTimerError {
            get {
                return ResourceManager.GetString("CrimpingTimerError", resourceCulture);
            }
        }
        
        internal static string DateCompareFormatEraError {
            get {
                return ResourceManager.GetString("DateCompareFormatEraError", resourceCulture);
            }
        }
        
        internal static string DateCompareFormatHHRequiredError {
            get {
                return ResourceManager.GetString("DateCompareFormatHHRequiredError", resourceCulture);
            }
        }
        
        internal static string DateCompareFormatTTNotAvailableError {
            get {
                return ResourceManager.GetString("DateCompareFormatTTNotAvailableError", resourceCulture);
            }
        }
        
        internal static string DateCompareFormatTTRequiredError {
            get {
                return ResourceManager.GetString("DateCompareFormatTTRequiredError", resourceCulture);
            }
        }
        
        internal static string DateCompareMaxLengthError {
            get {
                return ResourceManager.GetString("DateCompareMaxLengthError", resourceCulture);
            }
        }
        
        internal static string DateFormatUnusedError {
            get {
                return ResourceManager.GetString("DateFormatUnusedError", resourceCulture);
            }
        }
        
        internal static string DeviceAndDriveDirectoryPathEmpty {
            get {
                return ResourceManager.GetString("DeviceAndDriveDirectoryPathEmpty", resourceCulture);
            }
        }
        
        internal static string DeviceAndDriveDirectoryPathNotDirectory {
            get {
                return ResourceManager.GetString("DeviceAndDriveDirectoryPathNotDirectory", resourceCulture);
            }
        }
        
        internal static string DriveIsNotReady {
            get {
                return ResourceManager.GetString("DriveIsNotReady", resourceCulture);
            }
        }
        
        internal static string DuplicateColumnNameError {
            get {
                return ResourceManager.GetString("DuplicateColumnNameError", resourceCulture);
            }
        }
        
        internal static string DuplicateColumnNameForDefinition {
            get {
                return ResourceManager.GetString("DuplicateColumnNameForDefinition", resourceCulture);
            }
        }
        
        internal static string DuplicateColumnNameForImport {
            get {
                return ResourceManager.GetString("DuplicateColumnNameForImport", resourceCulture);
            }
        }
        
        internal static string DuplicateError {
            get {
                return ResourceManager.GetString("DuplicateError", resourceCulture);
            }
        }
        
        internal static string DuplicateProFileNameError {
            get {
                return ResourceManager.GetString("DuplicateProFileNameError", resourceCulture);
            }
        }
        
        internal static string DuplicateTableRegistrationNo {
            get {
                return ResourceManager.GetString("DuplicateTableRegistrationNo", resourceCulture);
            }
        }
        
        internal static string ErrorMessageWithShowingDetailLog {
            get {
                return ResourceManager.GetString("ErrorMessageWithShowingDetailLog", resourceCulture);
            }
        }
        
        internal static string ErrorOutputMtpDevice {
            get {
                return ResourceManager.GetString("ErrorOutputMtpDevice", resourceCulture);
            }
        }
        
        internal static string ErrorOutputMtpDeviceRecognized {
            get {
                return ResourceManager.GetString("ErrorOutputMtpDeviceRecognized", resourceCulture);
            }
        }
        
        internal static string FileImportError {
            get {
                return ResourceManager.GetString("FileImportError", resourceCulture);
            }
        }
        
        internal static string FileImportNameDuplicate {
            get {
                return ResourceManager.GetString("FileImportNameDuplicate", resourceCulture);
            }
        }
        
        internal static string FontNotFound {
            get {
                return ResourceManager.GetString("FontNotFound", resourceCulture);
            }
        }
        
        internal static string FontNotFoundItem {
            get {
                return ResourceManager.GetString("FontNotFoundItem", resourceCulture);
            }
        }
        
        internal static string FormClosingErrorToExpandedParmeterEditing {
            get {
                return ResourceManager.GetString("FormClosingErrorToExpandedParmeterEditing", resourceCulture);
            }
        }
        
        internal static string GetSasGroupFailed {
            get {
                return ResourceManager.GetString("GetSasGroupFailed", resourceCulture);
            }
        }
        
        internal static string GetSasGroupFailedWithDetail {
            get {
                return ResourceManager.GetString("GetSasGroupFailedWithDetail", resourceCulture);
            }
        }
        
        internal static string HiddenPresetPasteData {
            get {
                return ResourceManager.GetString("HiddenPresetPasteData", resourceCulture);
            }
        }
        
        internal static string ImportFileDoesNotExists {
            get {
                return ResourceManager.GetString("ImportFileDoesNotExists", resourceCulture);
            }
        }
        
        internal static string ImportFromSDCardNotSupported {
            get {
                return ResourceManager.GetString("ImportFromSDCardNotSupported", resourceCulture);
            }
        }
        
        internal static string ImportSampleLayoutDifferentPrinter {
            get {
                return ResourceManager.GetString("ImportSampleLayoutDifferentPrinter", resourceCulture);
            }
        }
        
        internal static string InputDisplayItemCannotMove {
            get {
                return ResourceManager.GetString("InputDisplayItemCannotMove", resourceCulture);
            }
        }
        
        internal static string InputDisplayItemCannotMoveDown {
            get {
                return ResourceManager.GetString("InputDisplayItemCannotMoveDown", resourceCulture);
            }
        }
        
        internal static string InputDisplayItemCannotMoveUp {
            get {
                return ResourceManager.GetString("InputDisplayItemCannotMoveUp", resourceCulture);
            }
        }
        
        internal static string InputNameStartWithSpaceError {
            get {
                return ResourceManager.GetString("InputNameStartWithSpaceError", resourceCulture);
            }
        }
        
        internal static string InputValueExceedMaximumDigitsError {
            get {
                return ResourceManager.GetString("InputValueExceedMaximumDigitsError", resourceCulture);
            }
        }
        
        internal static string InvalidCutPosition {
            get {
                return ResourceManager.GetString("InvalidCutPosition", resourceCulture);
            }
        }
        
        internal static string InvalidCutSheets {
            get {
                return ResourceManager.GetString("InvalidCutSheets", resourceCulture);
            }
        }
        
        internal static string InvalidEraNameLength {
            get {
                return ResourceManager.GetString("InvalidEraNameLength", resourceCulture);
            }
        }
        
        internal static string InvalidFileExtension {
            get {
                return ResourceManager.GetString("InvalidFileExtension", resourceCulture);
            }
        }
        
        internal static string InvalidFileToAddToProject {
            get {
                return ResourceManager.GetString("InvalidFileToAddToProject", resourceCulture);
            }
        }
        
        internal static string InvalidFileType {
            get {
                return ResourceManager.GetString("InvalidFileType", resourceCulture);
            }
        }
        
        internal static string InvalidFileTypeFormatArchiveForELabe {
            get {
                return ResourceManager.GetString("InvalidFileTypeFormatArchiveForELabe", resourceCulture);
            }
        }
        
        internal static string InvalidFileTypeFormatArchiveForELabeWithDetail2 {
            get {
                return ResourceManager.GetString("InvalidFileTypeFormatArchiveForELabeWithDetail2", resourceCulture);
            }
        }
        
        internal static string InvalidFileTypeFormatArchiveForELabeWithDetail3 {
            get {
                return ResourceManager.GetString("InvalidFileTypeFormatArchiveForELabeWithDetail3", resourceCulture);
            }
        }
        
        internal static string InvalidFileTypeFormatArchiveForSmaPri {
            get {
                return ResourceManager.GetString("InvalidFileTypeFormatArchiveForSmaPri", resourceCulture);
            }
        }
        
        internal static string InvalidFileTypeFormatArchiveForSmaPriWithDetail2 {
            get {
                return ResourceManager.GetString("InvalidFileTypeFormatArchiveForSmaPriWithDetail2", resourceCulture);
            }
        }
        
        internal static string InvalidFileTypeFormatArchiveForSmaPriWithDetail3 {
            get {
                return ResourceManager.GetString("InvalidFileTypeFormatArchiveForSmaPriWithDetail3", resourceCulture);
            }
        }
        
        internal static string InvalidFirmwareFile {
            get {
                return ResourceManager.GetString("InvalidFirmwareFile", resourceCulture);
            }
        }
        
        internal static string InvalidGraphicFile {
            get {
                return ResourceManager.GetString("InvalidGraphicFile", resourceCulture);
            }
        }
        
        internal static string InvalidGridIntervalXInput {
            get {
                return ResourceManager.GetString("InvalidGridIntervalXInput", resourceCulture);
            }
        }
        
        internal static string InvalidGridIntervalXMin {
            get {
                return ResourceManager.GetString("InvalidGridIntervalXMin", resourceCulture);
            }
        }
        
        internal static string InvalidGridIntervalYInput {
            get {
                return ResourceManager.GetString("InvalidGridIntervalYInput", resourceCulture);
            }
        }
        
        internal static string InvalidGridIntervalYMin {
            get {
                return ResourceManager.GetString("InvalidGridIntervalYMin", resourceCulture);
            }
        }
        
        internal static string InvalidLabelGapL {
            get {
                return ResourceManager.GetString("InvalidLabelGapL", resourceCulture);
            }
        }
        
        internal static string InvalidLabelGapR {
            get {
                return ResourceManager.GetString("InvalidLabelGapR", resourceCulture);
            }
        }
        
        internal static string InvalidLabelGapV {
            get {
                return ResourceManager.GetString("InvalidLabelGapV", resourceCulture);
            }
        }
        
        internal static string InvalidLabelMarginV {
            get {
                return ResourceManager.GetString("InvalidLabelMarginV", resourceCulture);
            }
        }
        
        internal static string InvalidNumberField {
            get {
                return ResourceManager.GetString("InvalidNumberField", resourceCulture);
            }
        }
        
        internal static string InvalidOffsetX {
            get {
                return ResourceManager.GetString("InvalidOffsetX", resourceCulture);
            }
        }
        
        internal static string InvalidOffsetY {
            get {
                return ResourceManager.GetString("InvalidOffsetY", resourceCulture);
            }
        }
        
        internal static string InvalidPresetPasteData {
            get {
                return ResourceManager.GetString("InvalidPresetPasteData", resourceCulture);
            }
        }
        
        internal static string InvalidRate {
            get {
                return ResourceManager.GetString("InvalidRate", resourceCulture);
            }
        }
        
        internal static string InvalidSheetHeight {
            get {
                return ResourceManager.GetString("InvalidSheetHeight", resourceCulture);
            }
        }
        
        internal static string InvalidSheetWidth {
            get {
                return ResourceManager.GetString("InvalidSheetWidth", resourceCulture);
            }
        }
        
        internal static string InvalidValue {
            get {
                return ResourceManager.GetString("InvalidValue", resourceCulture);
            }
        }
        
        internal static string JoinCopyFillingNotSelected {
            get {
                return ResourceManager.GetString("JoinCopyFillingNotSelected", resourceCulture);
            }
        }
        
        internal static string JoinCopyItemLengthOver {
            get {
                return ResourceManager.GetString("JoinCopyItemLengthOver", resourceCulture);
            }
        }
        
        internal static string MessageChangeEnablePrinter {
            get {
                return ResourceManager.GetString("MessageChangeEnablePrinter", resourceCulture);
            }
        }
        
        internal static string MessageImportPreset {
            get {
                return ResourceManager.GetString("MessageImportPreset", resourceCulture);
            }
        }
        
        internal static string MessageInvalidNumber {
            get {
                return ResourceManager.GetString("MessageInvalidNumber", resourceCulture);
            }
        }
        
        internal static string MessageNoLayoutForCommand {
            get {
                return ResourceManager.GetString("MessageNoLayoutForCommand", resourceCulture);
            }
        }
        
        internal static string MessageOverEntryMax {
            get {
                return ResourceManager.GetString("MessageOverEntryMax", resourceCulture);
            }
        }
        
        internal static string MessageSaveBasicSelectSheet {
            get {
                return ResourceManager.GetString("MessageSaveBasicSelectSheet", resourceCulture);
            }
        }
        
        internal static string MessageSaveBasicSensorType {
            get {
                return ResourceManager.GetString("MessageSaveBasicSensorType", resourceCulture);
            }
        }
        
        internal static string MultipleUsbPrintersToDownload {
            get {
                return ResourceManager.GetString("MultipleUsbPrintersToDownload", resourceCulture);
            }
        }
        
        internal static string NoAdditionalTables {
            get {
                return ResourceManager.GetString("NoAdditionalTables", resourceCulture);
            }
        }
        
        internal static string NoAvailableLanguage {
            get {
                return ResourceManager.GetString("NoAvailableLanguage", resourceCulture);
            }
        }
        
        internal static string NoCurrencySymbol {
            get {
                return ResourceManager.GetString("NoCurrencySymbol", resourceCulture);
            }
        }
        
        internal static string NoData {
            get {
                return ResourceManager.GetString("NoData", resourceCulture);
            }
        }
        
        internal static string NoDatasetItem {
            get {
                return ResourceManager.GetString("NoDatasetItem", resourceCulture);
            }
        }
        
        internal static string NoDecimalSeparator {
            get {
                return ResourceManager.GetString("NoDecimalSeparator", resourceCulture);
            }
        }
        
        internal static string NoGroupSeparator {
            get {
                return ResourceManager.GetString("NoGroupSeparator", resourceCulture);
            }
        }
        
        internal static string NoReplacementTarget {
            get {
                return ResourceManager.GetString("NoReplacementTarget", resourceCulture);
            }
        }
        
        internal static string NotSelectLanguage {
            get {
                return ResourceManager.GetString("NotSelectLanguage", resourceCulture);
            }
        }
        
        internal static string NotSelectTemplate {
            get {
                return ResourceManager.GetString("NotSelectTemplate", resourceCulture);
            }
        }
        
        internal static string NotSupportedFile {
            get {
                return ResourceManager.GetString("NotSupportedFile", resourceCulture);
            }
        }
        
        internal static string NotSupportedPrinterByFirmwareVersion {
            get {
                return ResourceManager.GetString("NotSupportedPrinterByFirmwareVersion", resourceCulture);
            }
        }
        
        internal static string NotSupportedPrinterData {
            get {
                return ResourceManager.GetString("NotSupportedPrinterData", resourceCulture);
            }
        }
        
        internal static string NotSupportedPrinterFile {
            get {
                return ResourceManager.GetString("NotSupportedPrinterFile", resourceCulture);
            }
        }
        
        internal static string NumericCompareMaxLengthError {
            get {
                return ResourceManager.GetString("NumericCompareMaxLengthError", resourceCulture);
            }
        }
        
        internal static string OutOfCutPosition {
            get {
                return ResourceManager.GetString("OutOfCutPosition", resourceCulture);
            }
        }
        
        internal static string OutOfCutSheets {
            get {
                return ResourceManager.GetString("OutOfCutSheets", resourceCulture);
            }
        }
        
        internal static string OutOfLabelGapL {
            get {
                return ResourceManager.GetString("OutOfLabelGapL", resourceCulture);
            }
        }
        
        internal static string OutOfLabelGapR {
            get {
                return ResourceManager.GetString("OutOfLabelGapR", resourceCulture);
            }
        }
        
        internal static string OutOfLabelGapV {
            get {
                return ResourceManager.GetString("OutOfLabelGapV", resourceCulture);
            }
        }
        
        internal static string OutOfLabelMarginV {
            get {
                return ResourceManager.GetString("OutOfLabelMarginV", resourceCulture);
            }
        }
        
        internal static string OutOfMinimumRangeError {
            get {
                return ResourceManager.GetString("OutOfMinimumRangeError", resourceCulture);
            }
        }
        
        internal static string OutOfOffsetX {
            get {
                return ResourceManager.GetString("OutOfOffsetX", resourceCulture);
            }
        }
        
        internal static string OutOfOffsetY {
            get {
                return ResourceManager.GetString("OutOfOffsetY", resourceCulture);
            }
        }
        
        internal static string OutOfRate {
            get {
                return ResourceManager.GetString("OutOfRate", resourceCulture);
            }
        }
        
        internal static string OutOfSheetHeight {
            get {
                return ResourceManager.GetString("OutOfSheetHeight", resourceCulture);
            }
        }
        
        internal static string OutOfSheetWidth {
            get {
                return ResourceManager.GetString("OutOfSheetWidth", resourceCulture);
            }
        }
        
        internal static string OutOfStartIndex {
            get {
                return ResourceManager.GetString("OutOfStartIndex", resourceCulture);
            }
        }
        
        internal static string OutOfStartUpPassword {
            get {
                return ResourceManager.GetString("OutOfStartUpPassword", resourceCulture);
            }
        }
        
        internal static string OutOfX {
            get {
                return ResourceManager.GetString("OutOfX", resourceCulture);
            }
        }
        
        internal static string OutOfY {
            get {
                return ResourceManager.GetString("OutOfY", resourceCulture);
            }
        }
        
        internal static string OverLayoutEntryMaxCreatingLayout {
            get {
                return ResourceManager.GetString("OverLayoutEntryMaxCreatingLayout", resourceCulture);
            }
        }
        
        internal static string OverMdiChildWindowMax {
            get {
                return ResourceManager.GetString("OverMdiChildWindowMax", resourceCulture);
            }
        }
        
        internal static string PastedPresetDataCountExceedsMax {
            get {
                return ResourceManager.GetString("PastedPresetDataCountExceedsMax", resourceCulture);
            }
        }
        
        internal static string PastedPresetTableDataCountExceedsMax {
            get {
                return ResourceManager.GetString("PastedPresetTableDataCountExceedsMax", resourceCulture);
            }
        }
        
        internal static string PresetDataCountExceedsMax {
            get {
                return ResourceManager.GetString("PresetDataCountExceedsMax", resourceCulture);
            }
        }
        
        internal static string PresetLayoutError {
            get {
                return ResourceManager.GetString("PresetLayoutError", resourceCulture);
            }
        }
        
        internal static string PresetTableDataCountExceedsMax {
            get {
                return ResourceManager.GetString("PresetTableDataCountExceedsMax", resourceCulture);
            }
        }
        
        internal static string PresetTableDataSetError {
            get {
                return ResourceManager.GetString("PresetTableDataSetError", resourceCulture);
            }
        }
        
        internal static string PrinterIsNotSelected {
            get {
                return ResourceManager.GetString("PrinterIsNotSelected", resourceCulture);
            }
        }
        
        internal static string ProFileDataCountExceedsMax {
            get {
                return ResourceManager.GetString("ProFileDataCountExceedsMax", resourceCulture);
            }
        }
        
        internal static string ProFileNameEmpty {
            get {
                return ResourceManager.GetString("ProFileNameEmpty", resourceCulture);
            }
        }
        
        internal static string RegisteredLayoutCountExceedsMax {
            get {
                return ResourceManager.GetString("RegisteredLayoutCountExceedsMax", resourceCulture);
            }
        }
        
        internal static string RowFilterIsNotSupported {
            get {
                return ResourceManager.GetString("RowFilterIsNotSupported", resourceCulture);
            }
        }
        
        internal static string SasAddressEmpty {
            get {
                return ResourceManager.GetString("SasAddressEmpty", resourceCulture);
            }
        }
        
        internal static string SasAddressInvalidFormat {
            get {
                return ResourceManager.GetString("SasAddressInvalidFormat", resourceCulture);
            }
        }
        
        internal static string SasCompanyIdInvalidFormat {
            get {
                return ResourceManager.GetString("SasCompanyIdInvalidFormat", resourceCulture);
            }
        }
        
        internal static string SasCompanyIdOutOfLength {
            get {
                return ResourceManager.GetString("SasCompanyIdOutOfLength", resourceCulture);
            }
        }
        
        internal static string SasFileNameEmpty {
            get {
                return ResourceManager.GetString("SasFileNameEmpty", resourceCulture);
            }
        }
        
        internal static string SasFileNameInvalidFormat {
            get {
                return ResourceManager.GetString("SasFileNameInvalidFormat", resourceCulture);
            }
        }
        
        internal static string SasFolderInvalidFormat {
            get {
                return ResourceManager.GetString("SasFolderInvalidFormat", resourceCulture);
            }
        }
        
        internal static string SasLoginIdInvalidFormat {
            get {
                return ResourceManager.GetString("SasLoginIdInvalidFormat", resourceCulture);
            }
        }
        
        internal static string SasLoginIdOutOfLength {
            get {
                return ResourceManager.GetString("SasLoginIdOutOfLength", resourceCulture);
            }
        }
        
        internal static string SasPasswordInvalidFormat {
            get {
                return ResourceManager.GetString("SasPasswordInvalidFormat", resourceCulture);
            }
        }
        
        internal static string SasPasswordOutOfLength {
            get {
                return ResourceManager.GetString("SasPasswordOutOfLength", resourceCulture);
            }
        }
        
        internal static string SasPushTimingDateError {
            get {
                return ResourceManager.GetString("SasPushTimingDateError", resourceCulture);
            }
        }
        
        internal static string SasUploadFailedWithDetail {
            get {
                return ResourceManager.GetString("SasUploadFailedWithDetail", resourceCulture);
            }
        }
        
        internal static string SelectedFileAlreadyExist {
            get {
                return ResourceManager.GetString("SelectedFileAlreadyExist", resourceCulture);
            }
        }
        
        internal static string SelectedFileIsCurrentProject {
            get {
                return ResourceManager.GetString("SelectedFileIsCurrentProject", resourceCulture);
            }
        }
        
        internal static string SelectedLayoutCountExceedsMax {
            get {
                return ResourceManager.GetString("SelectedLayoutCountExceedsMax", resourceCulture);
            }
        }
        
        internal static string ServerAddressFormatIsInvalid {
            get {
                return ResourceManager.GetString("ServerAddressFormatIsInvalid", resourceCulture);
            }
        }
        
        internal static string ServerAddressNotSpecified {
            get {
                return ResourceManager.GetString("ServerAddressNotSpecified", resourceCulture);
            }
        }
        
        internal static string ServerAddressSchemaIsInvalid {
            get {
                return ResourceManager.GetString("ServerAddressSchemaIsInvalid", resourceCulture);
            }
        }
        
        internal static string SetBlankItemError {
            get {
                return ResourceManager.GetString("SetBlankItemError", resourceCulture);
            }
        }
        
        internal static string SettingDirectionEnableError {
            get {
                return ResourceManager.GetString("SettingDirectionEnableError", resourceCulture);
            }
        }
        
        internal static string SprayTimerError {
            get {
                return ResourceManager.GetString("SprayTimerError", resourceCulture);
            }
        }
        
        internal static string StartUpPasswordInvalidFormat {
            get {
                return ResourceManager.GetString("StartUpPasswordInvalidFormat", resourceCulture);
            }
        }
        
        internal static string StartUpPasswordMissMatched {
            get {
                return ResourceManager.GetString("StartUpPasswordMissMatched", resourceCulture);
            }
        }
        
        internal static string StartUpPasswordValidateMissMatch {
            get {
                return ResourceManager.GetString("StartUpPasswordValidateMissMatch", resourceCulture);
            }
        }
        
        internal static string TemplateLayoutError {
            get {
                return ResourceManager.GetString("TemplateLayoutError", resourceCulture);
            }
        }
        
        internal static string TitleWarningImportPreset {
            get {
                return ResourceManager.GetString("TitleWarningImportPreset", resourceCulture);
            }
        }
        
        internal static string TitleWarningImportTable {
            get {
                return ResourceManager.GetString("TitleWarningImportTable", resourceCulture);
            }
        }
        
        internal static string UnKnownPasteMethod {
            get {
                return ResourceManager.GetString("UnKnownPasteMethod", resourceCulture);
            }
        }
        
        internal static string UserInfoIsSpecifiedInServerAddress {
            get {
                return ResourceManager.GetString("UserInfoIsSpecifiedInServerAddress", resourceCulture);
            }
        }
        
        internal static string WarningNotUseAddValueInputRange {
            get {
                return ResourceManager.GetString("WarningNotUseAddValueInputRange", resourceCulture);
            }
        }
        
        internal static string WarningOverFieldMax {
            get {
                return ResourceManager.GetString("WarningOverFieldMax", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
