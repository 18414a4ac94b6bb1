namespace SylaRio.Language {
    /// <summary>
    ///   ローカライズされた文字列などを検索する、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが Resgen や Visual Studio のようなツールを使用して
    // 自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または Visual Studio プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class MessageString {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MessageString() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SylaRio.Language.MessageString", typeof(MessageString).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        ///   すべてのリソース参照に対するこの厳密に型指定されたリソース クラス関連の検索を
        ///   オーバーライドします。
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

        internal static string AddNewPresetTableDefinitionConfirmation {
            get {
                return ResourceManager.GetString("AddNewPresetTableDefinitionConfirmation", resourceCulture);
            }
        }
        
        internal static string AutoAdjustLayoutItemRefferedToUnderlyingObject {
            get {
                return ResourceManager.GetString("AutoAdjustLayoutItemRefferedToUnderlyingObject", resourceCulture);
            }
        }
        
        internal static string BarcodeWizardTheSampFormatExist {
            get {
                return ResourceManager.GetString("BarcodeWizardTheSampFormatExist", resourceCulture);
            }
        }
        
        internal static string ChangeLineFeedCharacterWrapWarningDisableAutoAdjust {
            get {
                return ResourceManager.GetString("ChangeLineFeedCharacterWrapWarningDisableAutoAdjust", resourceCulture);
            }
        }
        
        internal static string ChangeObjectType {
            get {
                return ResourceManager.GetString("ChangeObjectType", resourceCulture);
            }
        }
        
        internal static string ChangeObjectTypeDataSet {
            get {
                return ResourceManager.GetString("ChangeObjectTypeDataSet", resourceCulture);
            }
        }
        
        internal static string ChangeObjectTypeReferenced {
            get {
                return ResourceManager.GetString("ChangeObjectTypeReferenced", resourceCulture);
            }
        }
        
        internal static string ChangeScarableLineFeedCharacterWrapWarningDisableAutoAdjust {
            get {
                return ResourceManager.GetString("ChangeScarableLineFeedCharacterWrapWarningDisableAutoAdjust", resourceCulture);
            }
        }
        
        internal static string ChangingAllTaxRateCompleted {
            get {
                return ResourceManager.GetString("ChangingAllTaxRateCompleted", resourceCulture);
            }
        }
        
        internal static string ChangingAllTaxRateCompletedRemoveUsingValiableTaxRate {
            get {
                return ResourceManager.GetString("ChangingAllTaxRateCompletedRemoveUsingValiableTaxRate", resourceCulture);
            }
        }
        
        internal static string ChangingRealTimePrintingCompletedDisabled {
            get {
                return ResourceManager.GetString("ChangingRealTimePrintingCompletedDisabled", resourceCulture);
            }
        }
        
        internal static string ChangingRealTimePrintingCompletedEnabled {
            get {
                return ResourceManager.GetString("ChangingRealTimePrintingCompletedEnabled", resourceCulture);
            }
        }
        
        internal static string ClearGraphicConfirmation {
            get {
                return ResourceManager.GetString("ClearGraphicConfirmation", resourceCulture);
            }
        }
        
        internal static string ClearSuppressedMessagesConfirmation {
            get {
                return ResourceManager.GetString("ClearSuppressedMessagesConfirmation", resourceCulture);
            }
        }
        
        internal static string CommandOutputConfirmation {
            get {
                return ResourceManager.GetString("CommandOutputConfirmation", resourceCulture);
            }
        }
        
        internal static string CommandOutputConfirmationDifferenceOnly {
            get {
                return ResourceManager.GetString("CommandOutputConfirmationDifferenceOnly", resourceCulture);
            }
        }
        
        internal static string ConditionTableReferenceDateWarning {
            get {
                return ResourceManager.GetString("ConditionTableReferenceDateWarning", resourceCulture);
            }
        }
        
        internal static string ConditionTableReferenceSequenceWarning {
            get {
                return ResourceManager.GetString("ConditionTableReferenceSequenceWarning", resourceCulture);
            }
        }
        
        internal static string ConfirmationClosingForBeforeEditCalculatoin {
            get {
                return ResourceManager.GetString("ConfirmationClosingForBeforeEditCalculatoin", resourceCulture);
            }
        }
        
        internal static string ConfirmProFileDelete {
            get {
                return ResourceManager.GetString("ConfirmProFileDelete", resourceCulture);
            }
        }
        
        internal static string ConformedChangeInputDeviceVersion {
            get {
                return ResourceManager.GetString("ConformedChangeInputDeviceVersion", resourceCulture);
            }
        }
        
        internal static string ConformedChangePrinterFX3 {
            get {
                return ResourceManager.GetString("ConformedChangePrinterFX3", resourceCulture);
            }
        }
        
        internal static string ConnectionTestSucceeded {
            get {
                return ResourceManager.GetString("ConnectionTestSucceeded", resourceCulture);
            }
        }
        
        internal static string ConvertToTemplate {
            get {
                return ResourceManager.GetString("ConvertToTemplate", resourceCulture);
            }
        }
        
        internal static string CreatingLayoutsAndDataOutputCompleted {
            get {
                return ResourceManager.GetString("CreatingLayoutsAndDataOutputCompleted", resourceCulture);
            }
        }
        
        internal static string CreatingLayoutsAndSDCardOutputCompleted {
            get {
                return ResourceManager.GetString("CreatingLayoutsAndSDCardOutputCompleted", resourceCulture);
            }
        }
        
        internal static string DataMaintenanceDisabled {
            get {
                return ResourceManager.GetString("DataMaintenanceDisabled", resourceCulture);
            }
        }
        
        internal static string DataOutputFinished {
            get {
                return ResourceManager.GetString("DataOutputFinished", resourceCulture);
            }
        }
        
        internal static string DataOutputFinishedForArchive {
            get {
                return ResourceManager.GetString("DataOutputFinishedForArchive", resourceCulture);
            }
        }
        
        internal static string DataOutputLayoutCountExceedsMax {
            get {
                return ResourceManager.GetString("DataOutputLayoutCountExceedsMax", resourceCulture);
            }
        }
        
        internal static string DataOutputPresetLayoutCountExceedsMax {
            get {
                return ResourceManager.GetString("DataOutputPresetLayoutCountExceedsMax", resourceCulture);
            }
        }
        
        internal static string DataOutputToLorveVelConfirmation {
            get {
                return ResourceManager.GetString("DataOutputToLorveVelConfirmation", resourceCulture);
            }
        }
        
        internal static string DataOutputToSasWithUseFileFileNotificationsConfirmation {
            get {
                return ResourceManager.GetString("DataOutputToSasWithUseFileFileNotificationsConfirmation", resourceCulture);
            }
        }
        
        internal static string DeleteCategories {
            get {
                return ResourceManager.GetString("DeleteCategories", resourceCulture);
            }
        }
        
        internal static string DeleteCategory {
            get {
                return ResourceManager.GetString("DeleteCategory", resourceCulture);
            }
        }
        
        internal static string DeleteExChar {
            get {
                return ResourceManager.GetString("DeleteExChar", resourceCulture);
            }
        }
        
        internal static string DeleteExChars {
            get {
                return ResourceManager.GetString("DeleteExChars", resourceCulture);
            }
        }
        
        internal static string DeleteFirmware {
            get {
                return ResourceManager.GetString("DeleteFirmware", resourceCulture);
            }
        }
        
        internal static string DeleteFolder {
            get {
                return ResourceManager.GetString("DeleteFolder", resourceCulture);
            }
        }
        
        internal static string DeleteFolders {
            get {
                return ResourceManager.GetString("DeleteFolders", resourceCulture);
            }
        }
        
        internal static string DeleteGraphic {
            get {
                return ResourceManager.GetString("DeleteGraphic", resourceCulture);
            }
        }
        
        internal static string DeleteGraphics {
            get {
                return ResourceManager.GetString("DeleteGraphics", resourceCulture);
            }
        }
        
        internal static string DeleteGroup {
            get {
                return ResourceManager.GetString("DeleteGroup", resourceCulture);
            }
        }
        
        internal static string DeleteGroups {
            get {
                return ResourceManager.GetString("DeleteGroups", resourceCulture);
            }
        }
        
        internal static string DeleteInternal {
            get {
                return ResourceManager.GetString("DeleteInternal", resourceCulture);
            }
        }
        
        internal static string DeleteInternalFolder {
            get {
                return ResourceManager.GetString("DeleteInternalFolder", resourceCulture);
            }
        }
        
        internal static string DeleteInternals {
            get {
                return ResourceManager.GetString("DeleteInternals", resourceCulture);
            }
        }
        
        internal static string DeleteLayout {
            get {
                return ResourceManager.GetString("DeleteLayout", resourceCulture);
            }
        }
        
        internal static string DeleteLayoutItemReferredToConditionTableConfirmation {
            get {
                return ResourceManager.GetString("DeleteLayoutItemReferredToConditionTableConfirmation", resourceCulture);
            }
        }
        
        internal static string DeleteLayoutItemReferredToDisplayItemConfirmation {
            get {
                return ResourceManager.GetString("DeleteLayoutItemReferredToDisplayItemConfirmation", resourceCulture);
            }
        }
        
        internal static string DeleteLayoutItemReferredToPrintHistoryConfirmation {
            get {
                return ResourceManager.GetString("DeleteLayoutItemReferredToPrintHistoryConfirmation", resourceCulture);
            }
        }
        
        internal static string DeleteLayoutItemReferredToSearchBarcodeConfirmation {
            get {
                return ResourceManager.GetString("DeleteLayoutItemReferredToSearchBarcodeConfirmation", resourceCulture);
            }
        }
        
        internal static string DeleteLayoutItemRefferedToAddValueLowerLimit {
            get {
                return ResourceManager.GetString("DeleteLayoutItemRefferedToAddValueLowerLimit", resourceCulture);
            }
        }
        
        internal static string DeleteLayoutItemRefferedToAddValueUpperLimit {
            get {
                return ResourceManager.GetString("DeleteLayoutItemRefferedToAddValueUpperLimit", resourceCulture);
            }
        }
        
        internal static string DeleteLayoutItemRefferedToBaseDateLowerLimit {
            get {
                return ResourceManager.GetString("DeleteLayoutItemRefferedToBaseDateLowerLimit", resourceCulture);
            }
        }
        
        internal static string DeleteLayoutItemRefferedToBaseDateUpperLimit {
            get {
                return ResourceManager.GetString("DeleteLayoutItemRefferedToBaseDateUpperLimit", resourceCulture);
            }
        }
        
        internal static string DeleteLayoutItemRefferedToOtherItemConfirmation {
            get {
                return ResourceManager.GetString("DeleteLayoutItemRefferedToOtherItemConfirmation", resourceCulture);
            }
        }
        
        internal static string DeleteLayoutItemRefferedToUnderlyingObject {
            get {
                return ResourceManager.GetString("DeleteLayoutItemRefferedToUnderlyingObject", resourceCulture);
            }
        }
        
        internal static string DeleteLayouts {
            get {
                return ResourceManager.GetString("DeleteLayouts", resourceCulture);
            }
        }
        
        internal static string DeleteLeadingZeroOutput {
            get {
                return ResourceManager.GetString("DeleteLeadingZeroOutput", resourceCulture);
            }
        }
        
        internal static string DeleteLeadingZeroSave {
            get {
                return ResourceManager.GetString("DeleteLeadingZeroSave", resourceCulture);
            }
        }
        
        internal static string DeletePreset {
            get {
                return ResourceManager.GetString("DeletePreset", resourceCulture);
            }
        }
        
        internal static string DeletePresetLayout {
            get {
                return ResourceManager.GetString("DeletePresetLayout", resourceCulture);
            }
        }
        
        internal static string DeletePresetLayouts {
            get {
                return ResourceManager.GetString("DeletePresetLayouts", resourceCulture);
            }
        }
        
        internal static string DeletePresets {
            get {
                return ResourceManager.GetString("DeletePresets", resourceCulture);
            }
        }
        
        internal static string DeleteTable {
            get {
                return ResourceManager.GetString("DeleteTable", resourceCulture);
            }
        }
        
        internal static string DeleteTables {
            get {
                return ResourceManager.GetString("DeleteTables", resourceCulture);
            }
        }
        
        internal static string DeleteTemplate {
            get {
                return ResourceManager.GetString("DeleteTemplate", resourceCulture);
            }
        }
        
        internal static string DeleteTemplates {
            get {
                return ResourceManager.GetString("DeleteTemplates", resourceCulture);
            }
        }
        
        internal static string DeviceAndDriveOutputDestinationSelectionDescription {
            get {
                return ResourceManager.GetString("DeviceAndDriveOutputDestinationSelectionDescription", resourceCulture);
            }
        }
        
        internal static string DirectionLayoutItemRefferedToUnderlyingObjectLength {
            get {
                return ResourceManager.GetString("DirectionLayoutItemRefferedToUnderlyingObjectLength", resourceCulture);
            }
        }
        
        internal static string DisableSavingSequenceValue {
            get {
                return ResourceManager.GetString("DisableSavingSequenceValue", resourceCulture);
            }
        }
        
        internal static string DiscountRateTruncatedWarning {
            get {
                return ResourceManager.GetString("DiscountRateTruncatedWarning", resourceCulture);
            }
        }
        
        internal static string DumpPrintingCanceled {
            get {
                return ResourceManager.GetString("DumpPrintingCanceled", resourceCulture);
            }
        }
        
        internal static string DuplicateTableRegistrationNo {
            get {
                return ResourceManager.GetString("DuplicateTableRegistrationNo", resourceCulture);
            }
        }
        
        internal static string EditingFontEmbedding {
            get {
                return ResourceManager.GetString("EditingFontEmbedding", resourceCulture);
            }
        }
        
        internal static string EditingPrinterNo {
            get {
                return ResourceManager.GetString("EditingPrinterNo", resourceCulture);
            }
        }
        
        internal static string EditingUseMediaDisplay {
            get {
                return ResourceManager.GetString("EditingUseMediaDisplay", resourceCulture);
            }
        }
        
        internal static string EditingWindowsFont {
            get {
                return ResourceManager.GetString("EditingWindowsFont", resourceCulture);
            }
        }
        
        internal static string FileErrorCorrectedWarning {
            get {
                return ResourceManager.GetString("FileErrorCorrectedWarning", resourceCulture);
            }
        }
        
        internal static string FileErrorCorrectedWarningToAdd {
            get {
                return ResourceManager.GetString("FileErrorCorrectedWarningToAdd", resourceCulture);
            }
        }
        
        internal static string FileNewVersionWarning {
            get {
                return ResourceManager.GetString("FileNewVersionWarning", resourceCulture);
            }
        }
        
        internal static string FileNewVersionWarningToAdd {
            get {
                return ResourceManager.GetString("FileNewVersionWarningToAdd", resourceCulture);
            }
        }
        
        internal static string FileNewVersionWarningToCreateLayout {
            get {
                return ResourceManager.GetString("FileNewVersionWarningToCreateLayout", resourceCulture);
            }
        }
        
        internal static string FileOldVersionWarning {
            get {
                return ResourceManager.GetString("FileOldVersionWarning", resourceCulture);
            }
        }
        
        internal static string FileReadOnlyResult {
            get {
                return ResourceManager.GetString("FileReadOnlyResult", resourceCulture);
            }
        }
        
        internal static string FileReadOnlyWarning {
            get {
                return ResourceManager.GetString("FileReadOnlyWarning", resourceCulture);
            }
        }
        
        internal static string FileReadOnlyWarningForGraphicField {
            get {
                return ResourceManager.GetString("FileReadOnlyWarningForGraphicField", resourceCulture);
            }
        }
        
        internal static string FillingRightAndProportional {
            get {
                return ResourceManager.GetString("FillingRightAndProportional", resourceCulture);
            }
        }
        
        internal static string FirmwareAlreadyExists {
            get {
                return ResourceManager.GetString("FirmwareAlreadyExists", resourceCulture);
            }
        }
        
        internal static string FirmwareVersionNotSelected {
            get {
                return ResourceManager.GetString("FirmwareVersionNotSelected", resourceCulture);
            }
        }
        
        internal static string FontVerticalLayoutItemRefferedToUnderlyingObject {
            get {
                return ResourceManager.GetString("FontVerticalLayoutItemRefferedToUnderlyingObject", resourceCulture);
            }
        }
        
        internal static string FtpUploadDestinationSelectionDescription {
            get {
                return ResourceManager.GetString("FtpUploadDestinationSelectionDescription", resourceCulture);
            }
        }
        
        internal static string GraphicTableExportBitmapDirectoryExists {
            get {
                return ResourceManager.GetString("GraphicTableExportBitmapDirectoryExists", resourceCulture);
            }
        }
        
        internal static string GroupLayoutItemRefferedToUnderlyingObject {
            get {
                return ResourceManager.GetString("GroupLayoutItemRefferedToUnderlyingObject", resourceCulture);
            }
        }
        
        internal static string ImportSampleTable {
            get {
                return ResourceManager.GetString("ImportSampleTable", resourceCulture);
            }
        }
        
        internal static string InvalidLicense {
            get {
                return ResourceManager.GetString("InvalidLicense", resourceCulture);
            }
        }
        
        internal static string JoinCopyItemNotSelectedConfirmation {
            get {
                return ResourceManager.GetString("JoinCopyItemNotSelectedConfirmation", resourceCulture);
            }
        }
        
        internal static string JoinDataNotInputConfirmation {
            get {
                return ResourceManager.GetString("JoinDataNotInputConfirmation", resourceCulture);
            }
        }
        
        internal static string JoinExCharItemNotSelectedConfirmation {
            get {
                return ResourceManager.GetString("JoinExCharItemNotSelectedConfirmation", resourceCulture);
            }
        }
        
        internal static string LayoutDefaultSettingsConfirmation {
            get {
                return ResourceManager.GetString("LayoutDefaultSettingsConfirmation", resourceCulture);
            }
        }
        
        internal static string LayoutWithEmbeddedWindowsFontComfirmation {
            get {
                return ResourceManager.GetString("LayoutWithEmbeddedWindowsFontComfirmation", resourceCulture);
            }
        }
        
        internal static string LayoutWithFixedWindowsFontComfirmation {
            get {
                return ResourceManager.GetString("LayoutWithFixedWindowsFontComfirmation", resourceCulture);
            }
        }
        
        internal static string LayoutWithUseMediaDisplay {
            get {
                return ResourceManager.GetString("LayoutWithUseMediaDisplay", resourceCulture);
            }
        }
        
        internal static string MessageWindowsShutDown {
            get {
                return ResourceManager.GetString("MessageWindowsShutDown", resourceCulture);
            }
        }
        
        internal static string MultipleItemsWereReplaced {
            get {
                return ResourceManager.GetString("MultipleItemsWereReplaced", resourceCulture);
            }
        }
        
        internal static string NewProjectMessageForLorveVel {
            get {
                return ResourceManager.GetString("NewProjectMessageForLorveVel", resourceCulture);
            }
        }
        
        internal static string NoOutputData {
            get {
                return ResourceManager.GetString("NoOutputData", resourceCulture);
            }
        }
        
        internal static string NoPresetTableData {
            get {
                return ResourceManager.GetString("NoPresetTableData", resourceCulture);
            }
        }
        
        internal static string NoSdCardOutputData {
            get {
                return ResourceManager.GetString("NoSdCardOutputData", resourceCulture);
            }
        }
        
        internal static string NoUsbDownloadData {
            get {
                return ResourceManager.GetString("NoUsbDownloadData", resourceCulture);
            }
        }
        
        internal static string OpenProjecExpandedParameterUse {
            get {
                return ResourceManager.GetString("OpenProjecExpandedParameterUse", resourceCulture);
            }
        }
        
        internal static string OpenProjectConnectToPeripheralUse {
            get {
                return ResourceManager.GetString("OpenProjectConnectToPeripheralUse", resourceCulture);
            }
        }
        
        internal static string OpenProjectUseAllPrinter {
            get {
                return ResourceManager.GetString("OpenProjectUseAllPrinter", resourceCulture);
            }
        }
        
        internal static string OpenProjectUseMediaDisplay {
            get {
                return ResourceManager.GetString("OpenProjectUseMediaDisplay", resourceCulture);
            }
        }
        
        internal static string PasteObjectDifferentPrinter {
            get {
                return ResourceManager.GetString("PasteObjectDifferentPrinter", resourceCulture);
            }
        }
        
        internal static string PeelNotPrintWarning {
            get {
                return ResourceManager.GetString("PeelNotPrintWarning", resourceCulture);
            }
        }
        
        internal static string PresetDataExportIsFinished {
            get {
                return ResourceManager.GetString("PresetDataExportIsFinished", resourceCulture);
            }
        }
        
        internal static string PresetDataImportOverride {
            get {
                return ResourceManager.GetString("PresetDataImportOverride", resourceCulture);
            }
        }
        
        internal static string PresetTableDataCheckNoError {
            get {
                return ResourceManager.GetString("PresetTableDataCheckNoError", resourceCulture);
            }
        }
        
        internal static string PresetTableDataClearForImportDifinition {
            get {
                return ResourceManager.GetString("PresetTableDataClearForImportDifinition", resourceCulture);
            }
        }
        
        internal static string PresetTableDataErrorPreviewConfirmation {
            get {
                return ResourceManager.GetString("PresetTableDataErrorPreviewConfirmation", resourceCulture);
            }
        }
        
        internal static string PresetTableDataExportIsFinished {
            get {
                return ResourceManager.GetString("PresetTableDataExportIsFinished", resourceCulture);
            }
        }
        
        internal static string PresetTableDataImportDefinitionMismatch {
            get {
                return ResourceManager.GetString("PresetTableDataImportDefinitionMismatch", resourceCulture);
            }
        }
        
        internal static string PresetTableDataImportOverride {
            get {
                return ResourceManager.GetString("PresetTableDataImportOverride", resourceCulture);
            }
        }
        
        internal static string PresetTableDefinitionBelongingToOtherAppWarning {
            get {
                return ResourceManager.GetString("PresetTableDefinitionBelongingToOtherAppWarning", resourceCulture);
            }
        }
        
        internal static string PresetTableDefinitionImportIsFinished {
            get {
                return ResourceManager.GetString("PresetTableDefinitionImportIsFinished", resourceCulture);
            }
        }
        
        internal static string PresetTableDefinitionReadOnlyWarning {
            get {
                return ResourceManager.GetString("PresetTableDefinitionReadOnlyWarning", resourceCulture);
            }
        }
        
        internal static string PresetTableDifinitionExportIsFinished {
            get {
                return ResourceManager.GetString("PresetTableDifinitionExportIsFinished", resourceCulture);
            }
        }
        
        internal static string PresetTableExportAllData {
            get {
                return ResourceManager.GetString("PresetTableExportAllData", resourceCulture);
            }
        }
        
        internal static string PresetTableImportAllData {
            get {
                return ResourceManager.GetString("PresetTableImportAllData", resourceCulture);
            }
        }
        
        internal static string PriceCalculationDescriptionTaxExcluded {
            get {
                return ResourceManager.GetString("PriceCalculationDescriptionTaxExcluded", resourceCulture);
            }
        }
        
        internal static string PriceCalculationDescriptionTaxIncluded {
            get {
                return ResourceManager.GetString("PriceCalculationDescriptionTaxIncluded", resourceCulture);
            }
        }
        
        internal static string PriceCalculationDescriptionTaxIncludedDecimal {
            get {
                return ResourceManager.GetString("PriceCalculationDescriptionTaxIncludedDecimal", resourceCulture);
            }
        }
        
        internal static string PriceFormatSelect {
            get {
                return ResourceManager.GetString("PriceFormatSelect", resourceCulture);
            }
        }
        
        internal static string ProjectBelongingToOtherAppResult {
            get {
                return ResourceManager.GetString("ProjectBelongingToOtherAppResult", resourceCulture);
            }
        }
        
        internal static string ProjectBelongingToOtherAppWarning {
            get {
                return ResourceManager.GetString("ProjectBelongingToOtherAppWarning", resourceCulture);
            }
        }
        
        internal static string ProjectBelongingToOtherAppWarningForGraphicField {
            get {
                return ResourceManager.GetString("ProjectBelongingToOtherAppWarningForGraphicField", resourceCulture);
            }
        }
        
        internal static string ProjectItemAdded {
            get {
                return ResourceManager.GetString("ProjectItemAdded", resourceCulture);
            }
        }
        
        internal static string ProjectUseMediaDisplay {
            get {
                return ResourceManager.GetString("ProjectUseMediaDisplay", resourceCulture);
            }
        }
        
        internal static string ProvisionalLicense {
            get {
                return ResourceManager.GetString("ProvisionalLicense", resourceCulture);
            }
        }
        
        internal static string ProvisionalLicenseOutput {
            get {
                return ResourceManager.GetString("ProvisionalLicenseOutput", resourceCulture);
            }
        }
        
        internal static string RemoveProportionalForAutoLineFeed {
            get {
                return ResourceManager.GetString("RemoveProportionalForAutoLineFeed", resourceCulture);
            }
        }
        
        internal static string ReplacementConfirmation {
            get {
                return ResourceManager.GetString("ReplacementConfirmation", resourceCulture);
            }
        }
        
        internal static string ReverseLayoutItemRefferedToUnderlyingObject {
            get {
                return ResourceManager.GetString("ReverseLayoutItemRefferedToUnderlyingObject", resourceCulture);
            }
        }
        
        internal static string RotateLayoutItemRefferedToUnderlyingObject {
            get {
                return ResourceManager.GetString("RotateLayoutItemRefferedToUnderlyingObject", resourceCulture);
            }
        }
        
        internal static string RotateLayoutItemRefferedToUnderlyingObjectHeight {
            get {
                return ResourceManager.GetString("RotateLayoutItemRefferedToUnderlyingObjectHeight", resourceCulture);
            }
        }
        
        internal static string RotateLayoutItemRefferedToUnderlyingObjectLength {
            get {
                return ResourceManager.GetString("RotateLayoutItemRefferedToUnderlyingObjectLength", resourceCulture);
            }
        }
        
        internal static string RoundingDescription {
            get {
                return ResourceManager.GetString("RoundingDescription", resourceCulture);
            }
        }
        
        internal static string RoundingDescriptionRoundUpFirstDecimal {
            get {
                return ResourceManager.GetString("RoundingDescriptionRoundUpFirstDecimal", resourceCulture);
            }
        }
        
        internal static string SaveChange {
            get {
                return ResourceManager.GetString("SaveChange", resourceCulture);
            }
        }
        
        internal static string SaveChangeToDatasetOrder {
            get {
                return ResourceManager.GetString("SaveChangeToDatasetOrder", resourceCulture);
            }
        }
        
        internal static string SaveChangeToDefinitionOfExternalData {
            get {
                return ResourceManager.GetString("SaveChangeToDefinitionOfExternalData", resourceCulture);
            }
        }
        
        internal static string SaveChangeToExChar {
            get {
                return ResourceManager.GetString("SaveChangeToExChar", resourceCulture);
            }
        }
        
        internal static string SaveChangeToGraphic {
            get {
                return ResourceManager.GetString("SaveChangeToGraphic", resourceCulture);
            }
        }
        
        internal static string SaveChangeToGraphicTable {
            get {
                return ResourceManager.GetString("SaveChangeToGraphicTable", resourceCulture);
            }
        }
        
        internal static string SaveChangeToLayout {
            get {
                return ResourceManager.GetString("SaveChangeToLayout", resourceCulture);
            }
        }
        
        internal static string SaveChangeToPresetData {
            get {
                return ResourceManager.GetString("SaveChangeToPresetData", resourceCulture);
            }
        }
        
        internal static string SaveChangeToPresetDataWithoutCreatingLayout {
            get {
                return ResourceManager.GetString("SaveChangeToPresetDataWithoutCreatingLayout", resourceCulture);
            }
        }
        
        internal static string SaveChangeToPresetTable {
            get {
                return ResourceManager.GetString("SaveChangeToPresetTable", resourceCulture);
            }
        }
        
        internal static string SaveChangeToTable {
            get {
                return ResourceManager.GetString("SaveChangeToTable", resourceCulture);
            }
        }
        
        internal static string SaveProjectForDefinitionOfDatasetOrder {
            get {
                return ResourceManager.GetString("SaveProjectForDefinitionOfDatasetOrder", resourceCulture);
            }
        }
        
        internal static string SaveProjectForDefinitionOfExternalData {
            get {
                return ResourceManager.GetString("SaveProjectForDefinitionOfExternalData", resourceCulture);
            }
        }
        
        internal static string SaveProjectForExCharFile {
            get {
                return ResourceManager.GetString("SaveProjectForExCharFile", resourceCulture);
            }
        }
        
        internal static string SaveProjectForGraphicFile {
            get {
                return ResourceManager.GetString("SaveProjectForGraphicFile", resourceCulture);
            }
        }
        
        internal static string SaveProjectForGraphicTableFile {
            get {
                return ResourceManager.GetString("SaveProjectForGraphicTableFile", resourceCulture);
            }
        }
        
        internal static string SaveProjectForInternalDataFile {
            get {
                return ResourceManager.GetString("SaveProjectForInternalDataFile", resourceCulture);
            }
        }
        
        internal static string SaveProjectForInternalDataFolder {
            get {
                return ResourceManager.GetString("SaveProjectForInternalDataFolder", resourceCulture);
            }
        }
        
        internal static string SaveProjectForLayoutFile {
            get {
                return ResourceManager.GetString("SaveProjectForLayoutFile", resourceCulture);
            }
        }
        
        internal static string SaveProjectForLayoutSettings {
            get {
                return ResourceManager.GetString("SaveProjectForLayoutSettings", resourceCulture);
            }
        }
        
        internal static string SaveProjectForPresetDataFile {
            get {
                return ResourceManager.GetString("SaveProjectForPresetDataFile", resourceCulture);
            }
        }
        
        internal static string SaveProjectForPresetTableFile {
            get {
                return ResourceManager.GetString("SaveProjectForPresetTableFile", resourceCulture);
            }
        }
        
        internal static string SaveProjectForPrintHistorySettings {
            get {
                return ResourceManager.GetString("SaveProjectForPrintHistorySettings", resourceCulture);
            }
        }
        
        internal static string SaveProjectForTableFile {
            get {
                return ResourceManager.GetString("SaveProjectForTableFile", resourceCulture);
            }
        }
        
        internal static string SaveProjectToAddFile {
            get {
                return ResourceManager.GetString("SaveProjectToAddFile", resourceCulture);
            }
        }
        
        internal static string SaveProjectToAddFirmware {
            get {
                return ResourceManager.GetString("SaveProjectToAddFirmware", resourceCulture);
            }
        }
        
        internal static string SaveProjectToImportSample {
            get {
                return ResourceManager.GetString("SaveProjectToImportSample", resourceCulture);
            }
        }
        
        internal static string SaveProjectToRunDataOutput {
            get {
                return ResourceManager.GetString("SaveProjectToRunDataOutput", resourceCulture);
            }
        }
        
        internal static string SaveProjectToRunSdCardOutput {
            get {
                return ResourceManager.GetString("SaveProjectToRunSdCardOutput", resourceCulture);
            }
        }
        
        internal static string SaveProjectToRunUsbDownload {
            get {
                return ResourceManager.GetString("SaveProjectToRunUsbDownload", resourceCulture);
            }
        }
        
        internal static string SaveTemplateToEditPresetData {
            get {
                return ResourceManager.GetString("SaveTemplateToEditPresetData", resourceCulture);
            }
        }
        
        internal static string SdCardOutputIsFinished {
            get {
                return ResourceManager.GetString("SdCardOutputIsFinished", resourceCulture);
            }
        }
        
        internal static string SdCardOutputLayoutCountExceedsMax {
            get {
                return ResourceManager.GetString("SdCardOutputLayoutCountExceedsMax", resourceCulture);
            }
        }
        
        internal static string SdCardOutputPresetLayoutCountExceedsMax {
            get {
                return ResourceManager.GetString("SdCardOutputPresetLayoutCountExceedsMax", resourceCulture);
            }
        }
        
        internal static string SdCardOutputToLorveVelConfirmation {
            get {
                return ResourceManager.GetString("SdCardOutputToLorveVelConfirmation", resourceCulture);
            }
        }
        
        internal static string SearchComplete {
            get {
                return ResourceManager.GetString("SearchComplete", resourceCulture);
            }
        }
        
        internal static string SearchStringNotFound {
            get {
                return ResourceManager.GetString("SearchStringNotFound", resourceCulture);
            }
        }
        
        internal static string SkplVersionConflict {
            get {
                return ResourceManager.GetString("SkplVersionConflict", resourceCulture);
            }
        }
        
        internal static string StartUpPasswordUpdate {
            get {
                return ResourceManager.GetString("StartUpPasswordUpdate", resourceCulture);
            }
        }
        
        internal static string StatusConvertPublishingProgramsVersionChange {
            get {
                return ResourceManager.GetString("StatusConvertPublishingProgramsVersionChange", resourceCulture);
            }
        }
        
        internal static string SuspectedRealTimeDataOFF {
            get {
                return ResourceManager.GetString("SuspectedRealTimeDataOFF", resourceCulture);
            }
        }
        
        internal static string TableDataAreChangedOnConsole {
            get {
                return ResourceManager.GetString("TableDataAreChangedOnConsole", resourceCulture);
            }
        }
        
        internal static string TableExportIsFinished {
            get {
                return ResourceManager.GetString("TableExportIsFinished", resourceCulture);
            }
        }
        
        internal static string TaxRateTruncatedWarning {
            get {
                return ResourceManager.GetString("TaxRateTruncatedWarning", resourceCulture);
            }
        }
        
        internal static string TemplateIsChangedAfterLayoutGeneration {
            get {
                return ResourceManager.GetString("TemplateIsChangedAfterLayoutGeneration", resourceCulture);
            }
        }
        
        internal static string TransferProFileExportIsFinished {
            get {
                return ResourceManager.GetString("TransferProFileExportIsFinished", resourceCulture);
            }
        }
        
        internal static string TransferProFileImportIsFinished {
            get {
                return ResourceManager.GetString("TransferProFileImportIsFinished", resourceCulture);
            }
        }
        
        internal static string UnavailableExternalDataImport {
            get {
                return ResourceManager.GetString("UnavailableExternalDataImport", resourceCulture);
            }
        }
        
        internal static string UsbDownloadIsCanceled {
            get {
                return ResourceManager.GetString("UsbDownloadIsCanceled", resourceCulture);
            }
        }
        
        internal static string UsbDownloadIsFinished {
            get {
                return ResourceManager.GetString("UsbDownloadIsFinished", resourceCulture);
            }
        }
        
        internal static string UsbDownloadLayoutCountExceedsMax {
            get {
                return ResourceManager.GetString("UsbDownloadLayoutCountExceedsMax", resourceCulture);
            }
        }
        
        internal static string UsbDownloadPresetLayoutCountExceedsMax {
            get {
                return ResourceManager.GetString("UsbDownloadPresetLayoutCountExceedsMax", resourceCulture);
            }
        }
        
        internal static string UsbDownloadToLorveVelConfirmation {
            get {
                return ResourceManager.GetString("UsbDownloadToLorveVelConfirmation", resourceCulture);
            }
        }
        
        internal static string WarningChangeExtension {
            get {
                return ResourceManager.GetString("WarningChangeExtension", resourceCulture);
            }
        }
        
        internal static string WarningDeleteLabelForSheetSettings {
            get {
                return ResourceManager.GetString("WarningDeleteLabelForSheetSettings", resourceCulture);
            }
        }
        
        internal static string WarningEnalbleAddValueInputRangeUniqueProcessTypes {
            get {
                return ResourceManager.GetString("WarningEnalbleAddValueInputRangeUniqueProcessTypes", resourceCulture);
            }
        }
        
        internal static string WarningFontEmbedding {
            get {
                return ResourceManager.GetString("WarningFontEmbedding", resourceCulture);
            }
        }
        
        internal static string WarningNotSelectMultiLayout {
            get {
                return ResourceManager.GetString("WarningNotSelectMultiLayout", resourceCulture);
            }
        }
        
        internal static string WarningTextEditingForLorveVelCompatibilityOFF {
            get {
                return ResourceManager.GetString("WarningTextEditingForLorveVelCompatibilityOFF", resourceCulture);
            }
        }
        
        internal static string WarningTextEditingForLorveVelCompatibilityON {
            get {
                return ResourceManager.GetString("WarningTextEditingForLorveVelCompatibilityON", resourceCulture);
            }
        }
        
        internal static string WarningUseRectangleAdjustON {
            get {
                return ResourceManager.GetString("WarningUseRectangleAdjustON", resourceCulture);
            }
        }
        
        internal static string WarningUsingPrinterNo {
            get {
                return ResourceManager.GetString("WarningUsingPrinterNo", resourceCulture);
            }
        }
        
        internal static string WindowsFontConfirmation {
            get {
                return ResourceManager.GetString("WindowsFontConfirmation", resourceCulture);
            }
        }
        
        internal static string WindowsFontConfirmationFontEmbeddingEnabled {
            get {
                return ResourceManager.GetString("WindowsFontConfirmationFontEmbeddingEnabled", resourceCulture);
            }
        }
    }
}
