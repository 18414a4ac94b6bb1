namespace SylaRio.Language {
    /// <summary>
    ///  Strongly typed resource class.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///  Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SylaRio.Language.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///  Overrides the current thread's CurrentUICulture property for all
        ///  resource lookups using this strongly typed resource class.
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
        
        internal static string AddFileDescription {
            get {
                return ResourceManager.GetString("AddFileDescription", resourceCulture);
            }
        }
        
        internal static string AddFileItem {
            get {
                return ResourceManager.GetString("AddFileItem", resourceCulture);
            }
        }
        
        internal static string AddFileName {
            get {
                return ResourceManager.GetString("AddFileName", resourceCulture);
            }
        }
        
        internal static string AddFileTitle {
            get {
                return ResourceManager.GetString("AddFileTitle", resourceCulture);
            }
        }
        
        internal static string ApplicationCommentBarlabeTempoTool {
            get {
                return ResourceManager.GetString("ApplicationCommentBarlabeTempoTool", resourceCulture);
            }
        }
        
        internal static string ApplicationCommentELabeDesigner {
            get {
                return ResourceManager.GetString("ApplicationCommentELabeDesigner", resourceCulture);
            }
        }
        
        internal static string ApplicationCommentFITool {
            get {
                return ResourceManager.GetString("ApplicationCommentFITool", resourceCulture);
            }
        }
        
        internal static string ApplicationCommentFIToolProfessional {
            get {
                return ResourceManager.GetString("ApplicationCommentFIToolProfessional", resourceCulture);
            }
        }
        
        internal static string ApplicationCommentSylaRio {
            get {
                return ResourceManager.GetString("ApplicationCommentSylaRio", resourceCulture);
            }
        }
        
        internal static string ApplicationCommentKeypadTool {
            get {
                return ResourceManager.GetString("ApplicationCommentKeypadTool", resourceCulture);
            }
        }
        
        internal static string ApplicationCommentSmaPriDesigner {
            get {
                return ResourceManager.GetString("ApplicationCommentSmaPriDesigner", resourceCulture);
            }
        }
        
        internal static string ApplicationTitleBarlabeTempoTool {
            get {
                return ResourceManager.GetString("ApplicationTitleBarlabeTempoTool", resourceCulture);
            }
        }
        
        internal static string ApplicationTitleELabeDesigner {
            get {
                return ResourceManager.GetString("ApplicationTitleELabeDesigner", resourceCulture);
            }
        }
        
        internal static string ApplicationTitleFITool {
            get {
                return ResourceManager.GetString("ApplicationTitleFITool", resourceCulture);
            }
        }
        
        internal static string ApplicationTitleFIToolProfessional {
            get {
                return ResourceManager.GetString("ApplicationTitleFIToolProfessional", resourceCulture);
            }
        }
        
        internal static string ApplicationTitleSylaRio {
            get {
                return ResourceManager.GetString("ApplicationTitleSylaRio", resourceCulture);
            }
        }
        
        internal static string ApplicationTitleKeypadTool {
            get {
                return ResourceManager.GetString("ApplicationTitleKeypadTool", resourceCulture);
            }
        }
        
        internal static string ApplicationTitleSmaPriDesigner {
            get {
                return ResourceManager.GetString("ApplicationTitleSmaPriDesigner", resourceCulture);
            }
        }
        
        internal static string ArchiveOutput {
            get {
                return ResourceManager.GetString("ArchiveOutput", resourceCulture);
            }
        }
        
        internal static string ArchiveOutputResultTitle {
            get {
                return ResourceManager.GetString("ArchiveOutputResultTitle", resourceCulture);
            }
        }
        
        internal static string AttributeDetailText {
            get {
                return ResourceManager.GetString("AttributeDetailText", resourceCulture);
            }
        }
        
        internal static string BarcodeDetailPageDescription {
            get {
                return ResourceManager.GetString("BarcodeDetailPageDescription", resourceCulture);
            }
        }
        
        internal static string BarcodeDetailPageTitle {
            get {
                return ResourceManager.GetString("BarcodeDetailPageTitle", resourceCulture);
            }
        }
        
        internal static string BarcodeTypePageDescription {
            get {
                return ResourceManager.GetString("BarcodeTypePageDescription", resourceCulture);
            }
        }
        
        internal static string BarcodeTypePageTitle {
            get {
                return ResourceManager.GetString("BarcodeTypePageTitle", resourceCulture);
            }
        }
        
        internal static string BarcodeWizardTitle {
            get {
                return ResourceManager.GetString("BarcodeWizardTitle", resourceCulture);
            }
        }
        
        internal static string BatchConversionDescription {
            get {
                return ResourceManager.GetString("BatchConversionDescription", resourceCulture);
            }
        }
        
        internal static string BatchConversionFolderName {
            get {
                return ResourceManager.GetString("BatchConversionFolderName", resourceCulture);
            }
        }
        
        internal static string BatchConversionGroupName {
            get {
                return ResourceManager.GetString("BatchConversionGroupName", resourceCulture);
            }
        }
        
        internal static string BatchConversionLayoutName {
            get {
                return ResourceManager.GetString("BatchConversionLayoutName", resourceCulture);
            }
        }
        
        internal static string BatchConversionLayoutNo {
            get {
                return ResourceManager.GetString("BatchConversionLayoutNo", resourceCulture);
            }
        }
        
        internal static string ButtonNext {
            get {
                return ResourceManager.GetString("ButtonNext", resourceCulture);
            }
        }
        
        internal static string ButtonOk {
            get {
                return ResourceManager.GetString("ButtonOk", resourceCulture);
            }
        }
        
        internal static string CategoryFilterAll {
            get {
                return ResourceManager.GetString("CategoryFilterAll", resourceCulture);
            }
        }
        
        internal static string checkBoxIsSpecifyVerticalPositionAsRelativePosition {
            get {
                return ResourceManager.GetString("checkBoxIsSpecifyVerticalPositionAsRelativePosition", resourceCulture);
            }
        }
        
        internal static string ComboBoxUnderlyingNoneSlectedItem {
            get {
                return ResourceManager.GetString("ComboBoxUnderlyingNoneSlectedItem", resourceCulture);
            }
        }
        
        internal static string CommandOutputErrorCategory {
            get {
                return ResourceManager.GetString("CommandOutputErrorCategory", resourceCulture);
            }
        }
        
        internal static string CommandOutputErrorCode {
            get {
                return ResourceManager.GetString("CommandOutputErrorCode", resourceCulture);
            }
        }
        
        internal static string CommandOutputErrorDescription {
            get {
                return ResourceManager.GetString("CommandOutputErrorDescription", resourceCulture);
            }
        }
        
        internal static string CommandOutputErrorItem {
            get {
                return ResourceManager.GetString("CommandOutputErrorItem", resourceCulture);
            }
        }
        
        internal static string CommandOutputErrorLayoutName {
            get {
                return ResourceManager.GetString("CommandOutputErrorLayoutName", resourceCulture);
            }
        }
        
        internal static string CommandOutputErrorPresetLayoutName {
            get {
                return ResourceManager.GetString("CommandOutputErrorPresetLayoutName", resourceCulture);
            }
        }
        
        internal static string CommandOutputTransferMethod {
            get {
                return ResourceManager.GetString("CommandOutputTransferMethod", resourceCulture);
            }
        }
        
        internal static string CommandOutputTransferMethodDeleteFile {
            get {
                return ResourceManager.GetString("CommandOutputTransferMethodDeleteFile", resourceCulture);
            }
        }
        
        internal static string CommandOutputTransferMethodList {
            get {
                return ResourceManager.GetString("CommandOutputTransferMethodList", resourceCulture);
            }
        }
        
        internal static string CommandOutputTransferMethodUploadFile {
            get {
                return ResourceManager.GetString("CommandOutputTransferMethodUploadFile", resourceCulture);
            }
        }
        
        internal static string CommandOutputTransferResponse {
            get {
                return ResourceManager.GetString("CommandOutputTransferResponse", resourceCulture);
            }
        }
        
        internal static string ConfirmationForDelete {
            get {
                return ResourceManager.GetString("ConfirmationForDelete", resourceCulture);
            }
        }
        
        internal static string ConfirmationForOverwrite {
            get {
                return ResourceManager.GetString("ConfirmationForOverwrite", resourceCulture);
            }
        }
        
        internal static string CopyTitle {
            get {
                return ResourceManager.GetString("CopyTitle", resourceCulture);
            }
        }
        
        internal static string CorrectionValue {
            get {
                return ResourceManager.GetString("CorrectionValue", resourceCulture);
            }
        }
        
        internal static string DataCountStatus {
            get {
                return ResourceManager.GetString("DataCountStatus", resourceCulture);
            }
        }
        
        internal static string DataOutput {
            get {
                return ResourceManager.GetString("DataOutput", resourceCulture);
            }
        }
        
        internal static string DataOutputTitle {
            get {
                return ResourceManager.GetString("DataOutputTitle", resourceCulture);
            }
        }
        
        internal static string DateTimeAdditionalIntervalOrdinalDayDescription {
            get {
                return ResourceManager.GetString("DateTimeAdditionalIntervalOrdinalDayDescription", resourceCulture);
            }
        }
        
        internal static string eLabeProgramLowerCase {
            get {
                return ResourceManager.GetString("eLabeProgramLowerCase", resourceCulture);
            }
        }
        
        internal static string eLabeProgramUpperCase {
            get {
                return ResourceManager.GetString("eLabeProgramUpperCase", resourceCulture);
            }
        }
        
        internal static string EmptyString {
            get {
                return ResourceManager.GetString("EmptyString", resourceCulture);
            }
        }
        
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        internal static string ExtraDataBtnItemName {
            get {
                return ResourceManager.GetString("ExtraDataBtnItemName", resourceCulture);
            }
        }
        
        internal static string FieldCountStatus {
            get {
                return ResourceManager.GetString("FieldCountStatus", resourceCulture);
            }
        }
        
        internal static string FieldNumberName {
            get {
                return ResourceManager.GetString("FieldNumberName", resourceCulture);
            }
        }
        
        internal static string FillingTypesAlignLeftWithSpace {
            get {
                return ResourceManager.GetString("FillingTypesAlignLeftWithSpace", resourceCulture);
            }
        }
        
        internal static string FillingTypesAlignRightWithSpace {
            get {
                return ResourceManager.GetString("FillingTypesAlignRightWithSpace", resourceCulture);
            }
        }
        
        internal static string FillingTypesAlignRightWithZero {
            get {
                return ResourceManager.GetString("FillingTypesAlignRightWithZero", resourceCulture);
            }
        }
        
        internal static string FillingTypesNotFill {
            get {
                return ResourceManager.GetString("FillingTypesNotFill", resourceCulture);
            }
        }
        
        internal static string FilterAllFile {
            get {
                return ResourceManager.GetString("FilterAllFile", resourceCulture);
            }
        }
        
        internal static string FilterCommaFile {
            get {
                return ResourceManager.GetString("FilterCommaFile", resourceCulture);
            }
        }
        
        internal static string FilterExCharFile {
            get {
                return ResourceManager.GetString("FilterExCharFile", resourceCulture);
            }
        }
        
        internal static string FilterExCharFile2 {
            get {
                return ResourceManager.GetString("FilterExCharFile2", resourceCulture);
            }
        }
        
        internal static string FilterExCharFile3 {
            get {
                return ResourceManager.GetString("FilterExCharFile3", resourceCulture);
            }
        }
        
        internal static string FilterExCharFile4 {
            get {
                return ResourceManager.GetString("FilterExCharFile4", resourceCulture);
            }
        }
        
        internal static string FilterFirmwareFile {
            get {
                return ResourceManager.GetString("FilterFirmwareFile", resourceCulture);
            }
        }
        
        internal static string FilterFormatArchiveFile {
            get {
                return ResourceManager.GetString("FilterFormatArchiveFile", resourceCulture);
            }
        }
        
        internal static string FilterGraphicFile {
            get {
                return ResourceManager.GetString("FilterGraphicFile", resourceCulture);
            }
        }
        
        internal static string FilterGraphicTableFile {
            get {
                return ResourceManager.GetString("FilterGraphicTableFile", resourceCulture);
            }
        }
        
        internal static string FilterGraphicTableFile2 {
            get {
                return ResourceManager.GetString("FilterGraphicTableFile2", resourceCulture);
            }
        }
        
        internal static string FilterGraphicTableFile3 {
            get {
                return ResourceManager.GetString("FilterGraphicTableFile3", resourceCulture);
            }
        }
        
        internal static string FilterGraphicTableFile4 {
            get {
                return ResourceManager.GetString("FilterGraphicTableFile4", resourceCulture);
            }
        }
        
        internal static string FilterImageFile {
            get {
                return ResourceManager.GetString("FilterImageFile", resourceCulture);
            }
        }
        
        internal static string FilterLayoutFile {
            get {
                return ResourceManager.GetString("FilterLayoutFile", resourceCulture);
            }
        }
        
        internal static string FilterLayoutFile2 {
            get {
                return ResourceManager.GetString("FilterLayoutFile2", resourceCulture);
            }
        }
        
        internal static string FilterLayoutFile3 {
            get {
                return ResourceManager.GetString("FilterLayoutFile3", resourceCulture);
            }
        }
        
        internal static string FilterLayoutFile4 {
            get {
                return ResourceManager.GetString("FilterLayoutFile4", resourceCulture);
            }
        }
        
        internal static string FilterMediaFile {
            get {
                return ResourceManager.GetString("FilterMediaFile", resourceCulture);
            }
        }
        
        internal static string FilterPresetFile {
            get {
                return ResourceManager.GetString("FilterPresetFile", resourceCulture);
            }
        }
        
        internal static string FilterPresetFile2 {
            get {
                return ResourceManager.GetString("FilterPresetFile2", resourceCulture);
            }
        }
        
        internal static string FilterPresetFile3 {
            get {
                return ResourceManager.GetString("FilterPresetFile3", resourceCulture);
            }
        }
        
        internal static string FilterPresetFile4 {
            get {
                return ResourceManager.GetString("FilterPresetFile4", resourceCulture);
            }
        }
        
        internal static string FilterPresetLayoutFile {
            get {
                return ResourceManager.GetString("FilterPresetLayoutFile", resourceCulture);
            }
        }
        
        internal static string FilterPresetLayoutFile2 {
            get {
                return ResourceManager.GetString("FilterPresetLayoutFile2", resourceCulture);
            }
        }
        
        internal static string FilterPresetLayoutFile3 {
            get {
                return ResourceManager.GetString("FilterPresetLayoutFile3", resourceCulture);
            }
        }
        
        internal static string FilterPresetLayoutFile4 {
            get {
                return ResourceManager.GetString("FilterPresetLayoutFile4", resourceCulture);
            }
        }
        
        internal static string FilterProjectArchiveFile {
            get {
                return ResourceManager.GetString("FilterProjectArchiveFile", resourceCulture);
            }
        }
        
        internal static string FilterProjectFile {
            get {
                return ResourceManager.GetString("FilterProjectFile", resourceCulture);
            }
        }
        
        internal static string FilterProjectFile2 {
            get {
                return ResourceManager.GetString("FilterProjectFile2", resourceCulture);
            }
        }
        
        internal static string FilterProjectFile3 {
            get {
                return ResourceManager.GetString("FilterProjectFile3", resourceCulture);
            }
        }
        
        internal static string FilterProjectFile4 {
            get {
                return ResourceManager.GetString("FilterProjectFile4", resourceCulture);
            }
        }
        
        internal static string FilterProjectFile5 {
            get {
                return ResourceManager.GetString("FilterProjectFile5", resourceCulture);
            }
        }
        
        internal static string FilterProjectFile6 {
            get {
                return ResourceManager.GetString("FilterProjectFile6", resourceCulture);
            }
        }
        
        internal static string FilterSemicolonFile {
            get {
                return ResourceManager.GetString("FilterSemicolonFile", resourceCulture);
            }
        }
        
        internal static string FilterTabFixedTextFile {
            get {
                return ResourceManager.GetString("FilterTabFixedTextFile", resourceCulture);
            }
        }
        
        internal static string FilterTableFile {
            get {
                return ResourceManager.GetString("FilterTableFile", resourceCulture);
            }
        }
        
        internal static string FilterTableFile2 {
            get {
                return ResourceManager.GetString("FilterTableFile2", resourceCulture);
            }
        }
        
        internal static string FilterTableFile3 {
            get {
                return ResourceManager.GetString("FilterTableFile3", resourceCulture);
            }
        }
        
        internal static string FilterTableFile4 {
            get {
                return ResourceManager.GetString("FilterTableFile4", resourceCulture);
            }
        }
        
        internal static string FilterTabTextFile {
            get {
                return ResourceManager.GetString("FilterTabTextFile", resourceCulture);
            }
        }
        
        internal static string FilterTemplateFile {
            get {
                return ResourceManager.GetString("FilterTemplateFile", resourceCulture);
            }
        }
        
        internal static string FilterTemplateFile2 {
            get {
                return ResourceManager.GetString("FilterTemplateFile2", resourceCulture);
            }
        }
        
        internal static string FilterTemplateFile3 {
            get {
                return ResourceManager.GetString("FilterTemplateFile3", resourceCulture);
            }
        }
        
        internal static string FilterTemplateFile4 {
            get {
                return ResourceManager.GetString("FilterTemplateFile4", resourceCulture);
            }
        }
        
        internal static string FilterTextFile {
            get {
                return ResourceManager.GetString("FilterTextFile", resourceCulture);
            }
        }
        
        internal static string FilterXmlFile {
            get {
                return ResourceManager.GetString("FilterXmlFile", resourceCulture);
            }
        }
        
        internal static string FirmwareLowerCase {
            get {
                return ResourceManager.GetString("FirmwareLowerCase", resourceCulture);
            }
        }
        
        internal static string FirmwareUpperCase {
            get {
                return ResourceManager.GetString("FirmwareUpperCase", resourceCulture);
            }
        }
        
        internal static string FontHeight {
            get {
                return ResourceManager.GetString("FontHeight", resourceCulture);
            }
        }
        
        internal static string FontWidth {
            get {
                return ResourceManager.GetString("FontWidth", resourceCulture);
            }
        }
        
        internal static string FormatDetailPageDescription {
            get {
                return ResourceManager.GetString("FormatDetailPageDescription", resourceCulture);
            }
        }
        
        internal static string FormatDetailPageTitle {
            get {
                return ResourceManager.GetString("FormatDetailPageTitle", resourceCulture);
            }
        }
        
        internal static string FormatSelectionPageDescription {
            get {
                return ResourceManager.GetString("FormatSelectionPageDescription", resourceCulture);
            }
        }
        
        internal static string FormatSelectionPageTitle {
            get {
                return ResourceManager.GetString("FormatSelectionPageTitle", resourceCulture);
            }
        }
        
        internal static string FtpServerConnectionConfirmation {
            get {
                return ResourceManager.GetString("FtpServerConnectionConfirmation", resourceCulture);
            }
        }
        
        internal static string FtpSeverSetting {
            get {
                return ResourceManager.GetString("FtpSeverSetting", resourceCulture);
            }
        }
        
        internal static string FtpTransferModeActive {
            get {
                return ResourceManager.GetString("FtpTransferModeActive", resourceCulture);
            }
        }
        
        internal static string FtpTransferModePassive {
            get {
                return ResourceManager.GetString("FtpTransferModePassive", resourceCulture);
            }
        }
        
        internal static string FtpUpload {
            get {
                return ResourceManager.GetString("FtpUpload", resourceCulture);
            }
        }
        
        internal static string FtpUploadResponseLogTitle {
            get {
                return ResourceManager.GetString("FtpUploadResponseLogTitle", resourceCulture);
            }
        }
        
        internal static string FtpUploadResultTitle {
            get {
                return ResourceManager.GetString("FtpUploadResultTitle", resourceCulture);
            }
        }
        
        internal static string GridRowHeaderTitle {
            get {
                return ResourceManager.GetString("GridRowHeaderTitle", resourceCulture);
            }
        }
        
        internal static string GroupBoxRelativePositionSettingOfLineEnd {
            get {
                return ResourceManager.GetString("GroupBoxRelativePositionSettingOfLineEnd", resourceCulture);
            }
        }
        
        internal static string Height {
            get {
                return ResourceManager.GetString("Height", resourceCulture);
            }
        }
        
        internal static string ImportAutomaticNumbering {
            get {
                return ResourceManager.GetString("ImportAutomaticNumbering", resourceCulture);
            }
        }
        
        internal static string ImportEmpty {
            get {
                return ResourceManager.GetString("ImportEmpty", resourceCulture);
            }
        }
        
        internal static string ImportRemovableDiskSelectionDialog_labelDescription1_Text {
            get {
                return ResourceManager.GetString("ImportRemovableDiskSelectionDialog_labelDescription1_Text", resourceCulture);
            }
        }
        
        internal static string ImportRemovableDiskSelectionDialog_labelDescription2_Text {
            get {
                return ResourceManager.GetString("ImportRemovableDiskSelectionDialog_labelDescription2_Text", resourceCulture);
            }
        }
        
        internal static string ImportRemovableDiskSelectionDialog_Text {
            get {
                return ResourceManager.GetString("ImportRemovableDiskSelectionDialog_Text", resourceCulture);
            }
        }
        
        internal static string IncludeTrueTypeFontFile {
            get {
                return ResourceManager.GetString("IncludeTrueTypeFontFile", resourceCulture);
            }
        }
        
        internal static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }
        
        internal static string InputDeviceSubtypeName {
            get {
                return ResourceManager.GetString("InputDeviceSubtypeName", resourceCulture);
            }
        }
        
        internal static string InputDeviceVersionDescription {
            get {
                return ResourceManager.GetString("InputDeviceVersionDescription", resourceCulture);
            }
        }
        
        internal static string InputTypesDisplay {
            get {
                return ResourceManager.GetString("InputTypesDisplay", resourceCulture);
            }
        }
        
        internal static string InputTypesFieldReference {
            get {
                return ResourceManager.GetString("InputTypesFieldReference", resourceCulture);
            }
        }
        
        internal static string InputTypesInput {
            get {
                return ResourceManager.GetString("InputTypesInput", resourceCulture);
            }
        }
        
        internal static string ItemNamePageDescription {
            get {
                return ResourceManager.GetString("ItemNamePageDescription", resourceCulture);
            }
        }
        
        internal static string ItemNamePageTitle {
            get {
                return ResourceManager.GetString("ItemNamePageTitle", resourceCulture);
            }
        }
        
        internal static string LorveVelPrinter {
            get {
                return ResourceManager.GetString("LorveVelPrinter", resourceCulture);
            }
        }
        
        internal static string Label {
            get {
                return ResourceManager.GetString("Label", resourceCulture);
            }
        }
        
        internal static string LabelLayoutSettings {
            get {
                return ResourceManager.GetString("LabelLayoutSettings", resourceCulture);
            }
        }
        
        internal static string LabelProjectSettings {
            get {
                return ResourceManager.GetString("LabelProjectSettings", resourceCulture);
            }
        }
        
        internal static string labelRateTitle {
            get {
                return ResourceManager.GetString("labelRateTitle", resourceCulture);
            }
        }
        
        internal static string labelRateTitle2 {
            get {
                return ResourceManager.GetString("labelRateTitle2", resourceCulture);
            }
        }
        
        internal static string LabelReference {
            get {
                return ResourceManager.GetString("LabelReference", resourceCulture);
            }
        }
        
        internal static string LabelReferencecJoin {
            get {
                return ResourceManager.GetString("LabelReferencecJoin", resourceCulture);
            }
        }
        
        internal static string LayoutCountStatus {
            get {
                return ResourceManager.GetString("LayoutCountStatus", resourceCulture);
            }
        }
        
        internal static string LayoutDesignText {
            get {
                return ResourceManager.GetString("LayoutDesignText", resourceCulture);
            }
        }
        
        internal static string LayoutDesignTextForSetPrint {
            get {
                return ResourceManager.GetString("LayoutDesignTextForSetPrint", resourceCulture);
            }
        }
        
        internal static string LayoutItemBarcode {
            get {
                return ResourceManager.GetString("LayoutItemBarcode", resourceCulture);
            }
        }
        
        internal static string LayoutItemDateTime {
            get {
                return ResourceManager.GetString("LayoutItemDateTime", resourceCulture);
            }
        }
        
        internal static string LayoutItemFrame {
            get {
                return ResourceManager.GetString("LayoutItemFrame", resourceCulture);
            }
        }
        
        internal static string LayoutItemGraphic {
            get {
                return ResourceManager.GetString("LayoutItemGraphic", resourceCulture);
            }
        }
        
        internal static string LayoutItemGraphicField {
            get {
                return ResourceManager.GetString("LayoutItemGraphicField", resourceCulture);
            }
        }
        
        internal static string LayoutItemLine {
            get {
                return ResourceManager.GetString("LayoutItemLine", resourceCulture);
            }
        }
        
        internal static string LayoutItemPrice {
            get {
                return ResourceManager.GetString("LayoutItemPrice", resourceCulture);
            }
        }
        
        internal static string LayoutItemPrintQuantity {
            get {
                return ResourceManager.GetString("LayoutItemPrintQuantity", resourceCulture);
            }
        }
        
        internal static string LayoutItemSequence {
            get {
                return ResourceManager.GetString("LayoutItemSequence", resourceCulture);
            }
        }
        
        internal static string LayoutItemTable {
            get {
                return ResourceManager.GetString("LayoutItemTable", resourceCulture);
            }
        }
        
        internal static string LayoutItemText {
            get {
                return ResourceManager.GetString("LayoutItemText", resourceCulture);
            }
        }
        
        internal static string LayoutSizeFormat {
            get {
                return ResourceManager.GetString("LayoutSizeFormat", resourceCulture);
            }
        }
        
        internal static string ListMemberCD {
            get {
                return ResourceManager.GetString("ListMemberCD", resourceCulture);
            }
        }
        
        internal static string ListMemberPrice {
            get {
                return ResourceManager.GetString("ListMemberPrice", resourceCulture);
            }
        }
        
        internal static string ListMemberPriceCD {
            get {
                return ResourceManager.GetString("ListMemberPriceCD", resourceCulture);
            }
        }
        
        internal static string ListViewDetails {
            get {
                return ResourceManager.GetString("ListViewDetails", resourceCulture);
            }
        }
        
        internal static string ListViewTile {
            get {
                return ResourceManager.GetString("ListViewTile", resourceCulture);
            }
        }
        
        internal static string Magnification {
            get {
                return ResourceManager.GetString("Magnification", resourceCulture);
            }
        }
        
        internal static string MessageApplicationExit {
            get {
                return ResourceManager.GetString("MessageApplicationExit", resourceCulture);
            }
        }
        
        internal static string MessageBarcodeWizardCancel {
            get {
                return ResourceManager.GetString("MessageBarcodeWizardCancel", resourceCulture);
            }
        }
        
        internal static string MessageBarcodeWizardCancelRegisterFormat {
            get {
                return ResourceManager.GetString("MessageBarcodeWizardCancelRegisterFormat", resourceCulture);
            }
        }
        
        internal static string MessageBarcodeWizardDeletePriceCD {
            get {
                return ResourceManager.GetString("MessageBarcodeWizardDeletePriceCD", resourceCulture);
            }
        }
        
        internal static string MessageBarcodeWizardLineDelete {
            get {
                return ResourceManager.GetString("MessageBarcodeWizardLineDelete", resourceCulture);
            }
        }
        
        internal static string MessageChangePrinter {
            get {
                return ResourceManager.GetString("MessageChangePrinter", resourceCulture);
            }
        }
        
        internal static string MessageChangePrinterVersionCheck {
            get {
                return ResourceManager.GetString("MessageChangePrinterVersionCheck", resourceCulture);
            }
        }
        
        internal static string MessageChangeProject {
            get {
                return ResourceManager.GetString("MessageChangeProject", resourceCulture);
            }
        }
        
        internal static string MessageCreatingLayoutsCompleted {
            get {
                return ResourceManager.GetString("MessageCreatingLayoutsCompleted", resourceCulture);
            }
        }
        
        internal static string MessageInformationChangeDefaultTaxRate {
            get {
                return ResourceManager.GetString("MessageInformationChangeDefaultTaxRate", resourceCulture);
            }
        }
        
        internal static string MessageInformationChangeLayoutDiscountRate {
            get {
                return ResourceManager.GetString("MessageInformationChangeLayoutDiscountRate", resourceCulture);
            }
        }
        
        internal static string MessageInformationChangeLayoutTaxRate {
            get {
                return ResourceManager.GetString("MessageInformationChangeLayoutTaxRate", resourceCulture);
            }
        }
        
        internal static string MessageInformationChangeLayoutTaxRate2 {
            get {
                return ResourceManager.GetString("MessageInformationChangeLayoutTaxRate2", resourceCulture);
            }
        }
        
        internal static string MessageInformationChangeLayoutTaxRateAndTaxRate2 {
            get {
                return ResourceManager.GetString("MessageInformationChangeLayoutTaxRateAndTaxRate2", resourceCulture);
            }
        }
        
        internal static string MessageInformationChangeProjectDiscountRate {
            get {
                return ResourceManager.GetString("MessageInformationChangeProjectDiscountRate", resourceCulture);
            }
        }
        
        internal static string MessageInformationChangeProjectTaxRate {
            get {
                return ResourceManager.GetString("MessageInformationChangeProjectTaxRate", resourceCulture);
            }
        }
        
        internal static string MessageInformationChangeProjectTaxRate2 {
            get {
                return ResourceManager.GetString("MessageInformationChangeProjectTaxRate2", resourceCulture);
            }
        }
        
        internal static string MessageInformationChangeProjectTaxRateAndTaxRate2 {
            get {
                return ResourceManager.GetString("MessageInformationChangeProjectTaxRateAndTaxRate2", resourceCulture);
            }
        }
        
        internal static string MessageInformationChangeProjectValiableTaxRate {
            get {
                return ResourceManager.GetString("MessageInformationChangeProjectValiableTaxRate", resourceCulture);
            }
        }
        
        internal static string MessageInformationChangeProjectValiableTaxRate2 {
            get {
                return ResourceManager.GetString("MessageInformationChangeProjectValiableTaxRate2", resourceCulture);
            }
        }
        
        internal static string MessageInformationChangeProjectValiableTaxRateAndValiableTaxRate2 {
            get {
                return ResourceManager.GetString("MessageInformationChangeProjectValiableTaxRateAndValiableTaxRate2", resourceCulture);
            }
        }
        
        internal static string MessageSaveForRunAny {
            get {
                return ResourceManager.GetString("MessageSaveForRunAny", resourceCulture);
            }
        }
        
        internal static string MessageSaveLayoutForBootAny {
            get {
                return ResourceManager.GetString("MessageSaveLayoutForBootAny", resourceCulture);
            }
        }
        
        internal static string MessageTableInputError {
            get {
                return ResourceManager.GetString("MessageTableInputError", resourceCulture);
            }
        }
        
        internal static string MessageWarningChangeLanguage {
            get {
                return ResourceManager.GetString("MessageWarningChangeLanguage", resourceCulture);
            }
        }
        
        internal static string MessageWarningChangeRateType {
            get {
                return ResourceManager.GetString("MessageWarningChangeRateType", resourceCulture);
            }
        }
        
        internal static string MeterPerMinute {
            get {
                return ResourceManager.GetString("MeterPerMinute", resourceCulture);
            }
        }
        
        internal static string MtpUploadResultTitle {
            get {
                return ResourceManager.GetString("MtpUploadResultTitle", resourceCulture);
            }
        }
        
        internal static string MulutipleDevices {
            get {
                return ResourceManager.GetString("MulutipleDevices", resourceCulture);
            }
        }
        
        internal static string MyComputer {
            get {
                return ResourceManager.GetString("MyComputer", resourceCulture);
            }
        }
        
        internal static string NewFolder {
            get {
                return ResourceManager.GetString("NewFolder", resourceCulture);
            }
        }
        
        internal static string NotFoundDevices {
            get {
                return ResourceManager.GetString("NotFoundDevices", resourceCulture);
            }
        }
        
        internal static string Nothing {
            get {
                return ResourceManager.GetString("Nothing", resourceCulture);
            }
        }
        
        internal static string OutputRemovableDiskSelectionDialog_labelDescription1_Text {
            get {
                return ResourceManager.GetString("OutputRemovableDiskSelectionDialog_labelDescription1_Text", resourceCulture);
            }
        }
        
        internal static string OutputRemovableDiskSelectionDialog_labelDescription2_Text {
            get {
                return ResourceManager.GetString("OutputRemovableDiskSelectionDialog_labelDescription2_Text", resourceCulture);
            }
        }
        
        internal static string OutputRemovableDiskSelectionDialog_Text {
            get {
                return ResourceManager.GetString("OutputRemovableDiskSelectionDialog_Text", resourceCulture);
            }
        }
        
        internal static string PasteDescription {
            get {
                return ResourceManager.GetString("PasteDescription", resourceCulture);
            }
        }
        
        internal static string PasteItem {
            get {
                return ResourceManager.GetString("PasteItem", resourceCulture);
            }
        }
        
        internal static string PasteName {
            get {
                return ResourceManager.GetString("PasteName", resourceCulture);
            }
        }
        
        internal static string PasteTitle {
            get {
                return ResourceManager.GetString("PasteTitle", resourceCulture);
            }
        }
        
        internal static string Point {
            get {
                return ResourceManager.GetString("Point", resourceCulture);
            }
        }
        
        internal static string PresetDataErrorCategory {
            get {
                return ResourceManager.GetString("PresetDataErrorCategory", resourceCulture);
            }
        }
        
        internal static string PresetDataErrorDescription {
            get {
                return ResourceManager.GetString("PresetDataErrorDescription", resourceCulture);
            }
        }
        
        internal static string PresetDataErrorItemName {
            get {
                return ResourceManager.GetString("PresetDataErrorItemName", resourceCulture);
            }
        }
        
        internal static string PresetDataErrorLayoutName {
            get {
                return ResourceManager.GetString("PresetDataErrorLayoutName", resourceCulture);
            }
        }
        
        internal static string PresetDataErrorLayoutNo {
            get {
                return ResourceManager.GetString("PresetDataErrorLayoutNo", resourceCulture);
            }
        }
        
        internal static string PresetDataErrorNo {
            get {
                return ResourceManager.GetString("PresetDataErrorNo", resourceCulture);
            }
        }
        
        internal static string PresetErrorFieldNameSearchWords {
            get {
                return ResourceManager.GetString("PresetErrorFieldNameSearchWords", resourceCulture);
            }
        }
        
        internal static string PresetTableAllLayout {
            get {
                return ResourceManager.GetString("PresetTableAllLayout", resourceCulture);
            }
        }
        
        internal static string PresetTableAllStoreTable {
            get {
                return ResourceManager.GetString("PresetTableAllStoreTable", resourceCulture);
            }
        }
        
        internal static string PresetTableDataErrorCategory {
            get {
                return ResourceManager.GetString("PresetTableDataErrorCategory", resourceCulture);
            }
        }
        
        internal static string PresetTableDataErrorDescription {
            get {
                return ResourceManager.GetString("PresetTableDataErrorDescription", resourceCulture);
            }
        }
        
        internal static string PresetTableDataErrorItemName {
            get {
                return ResourceManager.GetString("PresetTableDataErrorItemName", resourceCulture);
            }
        }
        
        internal static string PresetTableDataErrorNo {
            get {
                return ResourceManager.GetString("PresetTableDataErrorNo", resourceCulture);
            }
        }
        
        internal static string PresetTableDataErrorPresetName {
            get {
                return ResourceManager.GetString("PresetTableDataErrorPresetName", resourceCulture);
            }
        }
        
        internal static string PresetTableDataErrorPresetNo {
            get {
                return ResourceManager.GetString("PresetTableDataErrorPresetNo", resourceCulture);
            }
        }
        
        internal static string PresetTableDefinitionAddNew {
            get {
                return ResourceManager.GetString("PresetTableDefinitionAddNew", resourceCulture);
            }
        }
        
        internal static string PresetTableTargetAllStoreTable {
            get {
                return ResourceManager.GetString("PresetTableTargetAllStoreTable", resourceCulture);
            }
        }
        
        internal static string PresetTableTargetAllStoreTableOnlry {
            get {
                return ResourceManager.GetString("PresetTableTargetAllStoreTableOnlry", resourceCulture);
            }
        }
        
        internal static string Preview {
            get {
                return ResourceManager.GetString("Preview", resourceCulture);
            }
        }
        
        internal static string PrinterNo {
            get {
                return ResourceManager.GetString("PrinterNo", resourceCulture);
            }
        }
        
        internal static string PrintProgramLowerCase {
            get {
                return ResourceManager.GetString("PrintProgramLowerCase", resourceCulture);
            }
        }
        
        internal static string PrintProgramUpperCase {
            get {
                return ResourceManager.GetString("PrintProgramUpperCase", resourceCulture);
            }
        }
        
        internal static string RealTimePrintingChangeTitle {
            get {
                return ResourceManager.GetString("RealTimePrintingChangeTitle", resourceCulture);
            }
        }
        
        internal static string RefCal_LEN {
            get {
                return ResourceManager.GetString("RefCal_LEN", resourceCulture);
            }
        }
        
        internal static string RefCal_LEN_Detail {
            get {
                return ResourceManager.GetString("RefCal_LEN_Detail", resourceCulture);
            }
        }
        
        internal static string RefCal_LEN_Format {
            get {
                return ResourceManager.GetString("RefCal_LEN_Format", resourceCulture);
            }
        }
        
        internal static string RefCal_LEN_text {
            get {
                return ResourceManager.GetString("RefCal_LEN_text", resourceCulture);
            }
        }
        
        internal static string RefCal_MOD {
            get {
                return ResourceManager.GetString("RefCal_MOD", resourceCulture);
            }
        }
        
        internal static string RefCal_MOD_Detail {
            get {
                return ResourceManager.GetString("RefCal_MOD_Detail", resourceCulture);
            }
        }
        
        internal static string RefCal_MOD_Format {
            get {
                return ResourceManager.GetString("RefCal_MOD_Format", resourceCulture);
            }
        }
        
        internal static string RefCal_MOD_text {
            get {
                return ResourceManager.GetString("RefCal_MOD_text", resourceCulture);
            }
        }
        
        internal static string RefCal_ROUND {
            get {
                return ResourceManager.GetString("RefCal_ROUND", resourceCulture);
            }
        }
        
        internal static string RefCal_ROUND_Detail {
            get {
                return ResourceManager.GetString("RefCal_ROUND_Detail", resourceCulture);
            }
        }
        
        internal static string RefCal_ROUND_Format {
            get {
                return ResourceManager.GetString("RefCal_ROUND_Format", resourceCulture);
            }
        }
        
        internal static string RefCal_ROUND_text {
            get {
                return ResourceManager.GetString("RefCal_ROUND_text", resourceCulture);
            }
        }
        
        internal static string RefCal_ROUNDDOWN {
            get {
                return ResourceManager.GetString("RefCal_ROUNDDOWN", resourceCulture);
            }
        }
        
        internal static string RefCal_ROUNDDOWN_Detail {
            get {
                return ResourceManager.GetString("RefCal_ROUNDDOWN_Detail", resourceCulture);
            }
        }
        
        internal static string RefCal_ROUNDDOWN_Format {
            get {
                return ResourceManager.GetString("RefCal_ROUNDDOWN_Format", resourceCulture);
            }
        }
        
        internal static string RefCal_ROUNDDOWN_text {
            get {
                return ResourceManager.GetString("RefCal_ROUNDDOWN_text", resourceCulture);
            }
        }
        
        internal static string RefCal_ROUNDUP {
            get {
                return ResourceManager.GetString("RefCal_ROUNDUP", resourceCulture);
            }
        }
        
        internal static string RefCal_ROUNDUP_Detail {
            get {
                return ResourceManager.GetString("RefCal_ROUNDUP_Detail", resourceCulture);
            }
        }
        
        internal static string RefCal_ROUNDUP_Format {
            get {
                return ResourceManager.GetString("RefCal_ROUNDUP_Format", resourceCulture);
            }
        }
        
        internal static string RefCal_ROUNDUP_text {
            get {
                return ResourceManager.GetString("RefCal_ROUNDUP_text", resourceCulture);
            }
        }
        
        internal static string RefCalculationItems1 {
            get {
                return ResourceManager.GetString("RefCalculationItems1", resourceCulture);
            }
        }
        
        internal static string RefCalculationItems2 {
            get {
                return ResourceManager.GetString("RefCalculationItems2", resourceCulture);
            }
        }
        
        internal static string RefCalRemoveList1 {
            get {
                return ResourceManager.GetString("RefCalRemoveList1", resourceCulture);
            }
        }
        
        internal static string RefCalRemoveList2 {
            get {
                return ResourceManager.GetString("RefCalRemoveList2", resourceCulture);
            }
        }
        
        internal static string RefCalRemoveList3 {
            get {
                return ResourceManager.GetString("RefCalRemoveList3", resourceCulture);
            }
        }
        
        internal static string RefCalRemoveList4 {
            get {
                return ResourceManager.GetString("RefCalRemoveList4", resourceCulture);
            }
        }
        
        internal static string RemovableDisk {
            get {
                return ResourceManager.GetString("RemovableDisk", resourceCulture);
            }
        }
        
        internal static string ReproduceLayout {
            get {
                return ResourceManager.GetString("ReproduceLayout", resourceCulture);
            }
        }
        
        internal static string SampleImportMemoTableExist {
            get {
                return ResourceManager.GetString("SampleImportMemoTableExist", resourceCulture);
            }
        }
        
        internal static string SasUploadResultTitle {
            get {
                return ResourceManager.GetString("SasUploadResultTitle", resourceCulture);
            }
        }
        
        internal static string SaveProjectDescription {
            get {
                return ResourceManager.GetString("SaveProjectDescription", resourceCulture);
            }
        }
        
        internal static string SaveProjectItem {
            get {
                return ResourceManager.GetString("SaveProjectItem", resourceCulture);
            }
        }
        
        internal static string SaveProjectName {
            get {
                return ResourceManager.GetString("SaveProjectName", resourceCulture);
            }
        }
        
        internal static string SaveProjectTitle {
            get {
                return ResourceManager.GetString("SaveProjectTitle", resourceCulture);
            }
        }
        
        internal static string SaveProjectType {
            get {
                return ResourceManager.GetString("SaveProjectType", resourceCulture);
            }
        }
        
        internal static string SDCardOutput {
            get {
                return ResourceManager.GetString("SDCardOutput", resourceCulture);
            }
        }
        
        internal static string SDCardOutputResultTitle {
            get {
                return ResourceManager.GetString("SDCardOutputResultTitle", resourceCulture);
            }
        }
        
        internal static string SdCardOutputTitle {
            get {
                return ResourceManager.GetString("SdCardOutputTitle", resourceCulture);
            }
        }
        
        internal static string SearchThroughAllColumns {
            get {
                return ResourceManager.GetString("SearchThroughAllColumns", resourceCulture);
            }
        }
        
        internal static string SearchThroughOnlySpecificColumn {
            get {
                return ResourceManager.GetString("SearchThroughOnlySpecificColumn", resourceCulture);
            }
        }
        
        internal static string Second {
            get {
                return ResourceManager.GetString("Second", resourceCulture);
            }
        }
        
        internal static string SequenceDigitTypesDecimal {
            get {
                return ResourceManager.GetString("SequenceDigitTypesDecimal", resourceCulture);
            }
        }
        
        internal static string SequenceDigitTypesHexadecimal {
            get {
                return ResourceManager.GetString("SequenceDigitTypesHexadecimal", resourceCulture);
            }
        }
        
        internal static string SheetFormatFreeSizeIntermediateImark {
            get {
                return ResourceManager.GetString("SheetFormatFreeSizeIntermediateImark", resourceCulture);
            }
        }
        
        internal static string SheetFormatFreeSizeJournal {
            get {
                return ResourceManager.GetString("SheetFormatFreeSizeJournal", resourceCulture);
            }
        }
        
        internal static string SheetFormatFreeSizeLabel {
            get {
                return ResourceManager.GetString("SheetFormatFreeSizeLabel", resourceCulture);
            }
        }
        
        internal static string SheetFormatFreeSizeNonSeparatorLabel {
            get {
                return ResourceManager.GetString("SheetFormatFreeSizeNonSeparatorLabel", resourceCulture);
            }
        }
        
        internal static string SheetFormatFreeSizeTag {
            get {
                return ResourceManager.GetString("SheetFormatFreeSizeTag", resourceCulture);
            }
        }
        
        internal static string SheetFormatVariableSizeJournal {
            get {
                return ResourceManager.GetString("SheetFormatVariableSizeJournal", resourceCulture);
            }
        }
        
        internal static string SheetFormatVariableSizeNonSeparatorLabel {
            get {
                return ResourceManager.GetString("SheetFormatVariableSizeNonSeparatorLabel", resourceCulture);
            }
        }
        
        internal static string StandardPrinter {
            get {
                return ResourceManager.GetString("StandardPrinter", resourceCulture);
            }
        }
        
        internal static string StatusArchiveOutputBeforeProcessing {
            get {
                return ResourceManager.GetString("StatusArchiveOutputBeforeProcessing", resourceCulture);
            }
        }
        
        internal static string StatusArchiveOutputCancel {
            get {
                return ResourceManager.GetString("StatusArchiveOutputCancel", resourceCulture);
            }
        }
        
        internal static string StatusArchiveOutputCheckingExpandedParameter {
            get {
                return ResourceManager.GetString("StatusArchiveOutputCheckingExpandedParameter", resourceCulture);
            }
        }
        
        internal static string StatusArchiveOutputCheckingPresetTableData {
            get {
                return ResourceManager.GetString("StatusArchiveOutputCheckingPresetTableData", resourceCulture);
            }
        }
        
        internal static string StatusArchiveOutputComplete {
            get {
                return ResourceManager.GetString("StatusArchiveOutputComplete", resourceCulture);
            }
        }
        
        internal static string StatusArchiveOutputCopyingFiles {
            get {
                return ResourceManager.GetString("StatusArchiveOutputCopyingFiles", resourceCulture);
            }
        }
        
        internal static string StatusArchiveOutputError {
            get {
                return ResourceManager.GetString("StatusArchiveOutputError", resourceCulture);
            }
        }
        
        internal static string StatusArchiveOutputGeneratingCommands {
            get {
                return ResourceManager.GetString("StatusArchiveOutputGeneratingCommands", resourceCulture);
            }
        }
        
        internal static string StatusBasicLoad {
            get {
                return ResourceManager.GetString("StatusBasicLoad", resourceCulture);
            }
        }
        
        internal static string StatusCheckingExpandedParameter {
            get {
                return ResourceManager.GetString("StatusCheckingExpandedParameter", resourceCulture);
            }
        }
        
        internal static string StatusCheckingPresetData {
            get {
                return ResourceManager.GetString("StatusCheckingPresetData", resourceCulture);
            }
        }
        
        internal static string StatusCheckingPresetDataComplete {
            get {
                return ResourceManager.GetString("StatusCheckingPresetDataComplete", resourceCulture);
            }
        }
        
        internal static string StatusCheckingPresetTableData {
            get {
                return ResourceManager.GetString("StatusCheckingPresetTableData", resourceCulture);
            }
        }
        
        internal static string StatusCheckingPresetTableDataComplete {
            get {
                return ResourceManager.GetString("StatusCheckingPresetTableDataComplete", resourceCulture);
            }
        }
        
        internal static string StatusCreatingLayouts {
            get {
                return ResourceManager.GetString("StatusCreatingLayouts", resourceCulture);
            }
        }
        
        internal static string StatusCreatingLayoutsCancel {
            get {
                return ResourceManager.GetString("StatusCreatingLayoutsCancel", resourceCulture);
            }
        }
        
        internal static string StatusCreatingLayoutsCompleted {
            get {
                return ResourceManager.GetString("StatusCreatingLayoutsCompleted", resourceCulture);
            }
        }
        
        internal static string StatusCreatingLayoutsError {
            get {
                return ResourceManager.GetString("StatusCreatingLayoutsError", resourceCulture);
            }
        }
        
        internal static string StatusDataOutputCancel {
            get {
                return ResourceManager.GetString("StatusDataOutputCancel", resourceCulture);
            }
        }
        
        internal static string StatusDataOutputError {
            get {
                return ResourceManager.GetString("StatusDataOutputError", resourceCulture);
            }
        }
        
        internal static string StatusFtpUploadCancel {
            get {
                return ResourceManager.GetString("StatusFtpUploadCancel", resourceCulture);
            }
        }
        
        internal static string StatusFtpUploadCheckingExpandedParameter {
            get {
                return ResourceManager.GetString("StatusFtpUploadCheckingExpandedParameter", resourceCulture);
            }
        }
        
        internal static string StatusFtpUploadCheckingPresetTableData {
            get {
                return ResourceManager.GetString("StatusFtpUploadCheckingPresetTableData", resourceCulture);
            }
        }
        
        internal static string StatusFtpUploadComplete {
            get {
                return ResourceManager.GetString("StatusFtpUploadComplete", resourceCulture);
            }
        }
        
        internal static string StatusFtpUploadCopyingFiles {
            get {
                return ResourceManager.GetString("StatusFtpUploadCopyingFiles", resourceCulture);
            }
        }
        
        internal static string StatusFtpUploadError {
            get {
                return ResourceManager.GetString("StatusFtpUploadError", resourceCulture);
            }
        }
        
        internal static string StatusFtpUploadGeneratingCommands {
            get {
                return ResourceManager.GetString("StatusFtpUploadGeneratingCommands", resourceCulture);
            }
        }
        
        internal static string StatusMtpUploadBeforeProcessing {
            get {
                return ResourceManager.GetString("StatusMtpUploadBeforeProcessing", resourceCulture);
            }
        }
        
        internal static string StatusMtpUploadCancel {
            get {
                return ResourceManager.GetString("StatusMtpUploadCancel", resourceCulture);
            }
        }
        
        internal static string StatusMtpUploadCheckingExpandedParameter {
            get {
                return ResourceManager.GetString("StatusMtpUploadCheckingExpandedParameter", resourceCulture);
            }
        }
        
        internal static string StatusMtpUploadCheckingPresetTableData {
            get {
                return ResourceManager.GetString("StatusMtpUploadCheckingPresetTableData", resourceCulture);
            }
        }
        
        internal static string StatusMtpUploadComplete {
            get {
                return ResourceManager.GetString("StatusMtpUploadComplete", resourceCulture);
            }
        }
        
        internal static string StatusMtpUploadCopyingFiles {
            get {
                return ResourceManager.GetString("StatusMtpUploadCopyingFiles", resourceCulture);
            }
        }
        
        internal static string StatusMtpUploadError {
            get {
                return ResourceManager.GetString("StatusMtpUploadError", resourceCulture);
            }
        }
        
        internal static string StatusMtpUploadGeneratingCommands {
            get {
                return ResourceManager.GetString("StatusMtpUploadGeneratingCommands", resourceCulture);
            }
        }
        
        internal static string StatusMtpUploadUploading {
            get {
                return ResourceManager.GetString("StatusMtpUploadUploading", resourceCulture);
            }
        }
        
        internal static string StatusSasUploadBeforeProcessing {
            get {
                return ResourceManager.GetString("StatusSasUploadBeforeProcessing", resourceCulture);
            }
        }
        
        internal static string StatusSasUploadCancel {
            get {
                return ResourceManager.GetString("StatusSasUploadCancel", resourceCulture);
            }
        }
        
        internal static string StatusSasUploadCheckingExpandedParameter {
            get {
                return ResourceManager.GetString("StatusSasUploadCheckingExpandedParameter", resourceCulture);
            }
        }
        
        internal static string StatusSasUploadCheckingPresetTableData {
            get {
                return ResourceManager.GetString("StatusSasUploadCheckingPresetTableData", resourceCulture);
            }
        }
        
        internal static string StatusSasUploadComplete {
            get {
                return ResourceManager.GetString("StatusSasUploadComplete", resourceCulture);
            }
        }
        
        internal static string StatusSasUploadCopyingFiles {
            get {
                return ResourceManager.GetString("StatusSasUploadCopyingFiles", resourceCulture);
            }
        }
        
        internal static string StatusSasUploadError {
            get {
                return ResourceManager.GetString("StatusSasUploadError", resourceCulture);
            }
        }
        
        internal static string StatusSasUploadGeneratingCommands {
            get {
                return ResourceManager.GetString("StatusSasUploadGeneratingCommands", resourceCulture);
            }
        }
        
        internal static string StatusSasUploadUploading {
            get {
                return ResourceManager.GetString("StatusSasUploadUploading", resourceCulture);
            }
        }
        
        internal static string StatusSDCardOutputCancel {
            get {
                return ResourceManager.GetString("StatusSDCardOutputCancel", resourceCulture);
            }
        }
        
        internal static string StatusSDCardOutputCheckingExpandedParameter {
            get {
                return ResourceManager.GetString("StatusSDCardOutputCheckingExpandedParameter", resourceCulture);
            }
        }
        
        internal static string StatusSDCardOutputCheckingPresetTableData {
            get {
                return ResourceManager.GetString("StatusSDCardOutputCheckingPresetTableData", resourceCulture);
            }
        }
        
        internal static string StatusSDCardOutputComplete {
            get {
                return ResourceManager.GetString("StatusSDCardOutputComplete", resourceCulture);
            }
        }
        
        internal static string StatusSDCardOutputCopyingFiles {
            get {
                return ResourceManager.GetString("StatusSDCardOutputCopyingFiles", resourceCulture);
            }
        }
        
        internal static string StatusSDCardOutputError {
            get {
                return ResourceManager.GetString("StatusSDCardOutputError", resourceCulture);
            }
        }
        
        internal static string StatusSDCardOutputGeneratingCommands {
            get {
                return ResourceManager.GetString("StatusSDCardOutputGeneratingCommands", resourceCulture);
            }
        }
        
        internal static string StatusUsbDownloadCancel {
            get {
                return ResourceManager.GetString("StatusUsbDownloadCancel", resourceCulture);
            }
        }
        
        internal static string StatusUsbDownloadCheckingExpandedParameter {
            get {
                return ResourceManager.GetString("StatusUsbDownloadCheckingExpandedParameter", resourceCulture);
            }
        }
        
        internal static string StatusUsbDownloadCheckingPresetTableData {
            get {
                return ResourceManager.GetString("StatusUsbDownloadCheckingPresetTableData", resourceCulture);
            }
        }
        
        internal static string StatusUsbDownloadComplete {
            get {
                return ResourceManager.GetString("StatusUsbDownloadComplete", resourceCulture);
            }
        }
        
        internal static string StatusUsbDownloadError {
            get {
                return ResourceManager.GetString("StatusUsbDownloadError", resourceCulture);
            }
        }
        
        internal static string StatusUsbDownloadGeneratingCommands {
            get {
                return ResourceManager.GetString("StatusUsbDownloadGeneratingCommands", resourceCulture);
            }
        }
        
        internal static string StatusUsbDownloadGeneratingCommandsComplete {
            get {
                return ResourceManager.GetString("StatusUsbDownloadGeneratingCommandsComplete", resourceCulture);
            }
        }
        
        internal static string StatusUsbDownloadSendingFiles {
            get {
                return ResourceManager.GetString("StatusUsbDownloadSendingFiles", resourceCulture);
            }
        }
        
        internal static string SystemProfileName {
            get {
                return ResourceManager.GetString("SystemProfileName", resourceCulture);
            }
        }
        
        internal static string TableImportErrorCategory {
            get {
                return ResourceManager.GetString("TableImportErrorCategory", resourceCulture);
            }
        }
        
        internal static string TableImportErrorDescription {
            get {
                return ResourceManager.GetString("TableImportErrorDescription", resourceCulture);
            }
        }
        
        internal static string TableImportErrorNo {
            get {
                return ResourceManager.GetString("TableImportErrorNo", resourceCulture);
            }
        }
        
        internal static string TaxRateChangeResultTitle {
            get {
                return ResourceManager.GetString("TaxRateChangeResultTitle", resourceCulture);
            }
        }
        
        internal static string TerminalNo {
            get {
                return ResourceManager.GetString("TerminalNo", resourceCulture);
            }
        }
        
        internal static string TestPrint {
            get {
                return ResourceManager.GetString("TestPrint", resourceCulture);
            }
        }
        
        internal static string TextUseageFixed {
            get {
                return ResourceManager.GetString("TextUseageFixed", resourceCulture);
            }
        }
        
        internal static string TitleArchiveOutput {
            get {
                return ResourceManager.GetString("TitleArchiveOutput", resourceCulture);
            }
        }
        
        internal static string TitleConvertToTemplate {
            get {
                return ResourceManager.GetString("TitleConvertToTemplate", resourceCulture);
            }
        }
        
        internal static string TitleExportGraphicTable {
            get {
                return ResourceManager.GetString("TitleExportGraphicTable", resourceCulture);
            }
        }
        
        internal static string TitleExportPresetData {
            get {
                return ResourceManager.GetString("TitleExportPresetData", resourceCulture);
            }
        }
        
        internal static string TitleExportPresetTableData {
            get {
                return ResourceManager.GetString("TitleExportPresetTableData", resourceCulture);
            }
        }
        
        internal static string TitleExportPresetTableDefinition {
            get {
                return ResourceManager.GetString("TitleExportPresetTableDefinition", resourceCulture);
            }
        }
        
        internal static string TitleExportTable {
            get {
                return ResourceManager.GetString("TitleExportTable", resourceCulture);
            }
        }
        
        internal static string TitleExportTransferProFile {
            get {
                return ResourceManager.GetString("TitleExportTransferProFile", resourceCulture);
            }
        }
        
        internal static string TitleImportPresetData {
            get {
                return ResourceManager.GetString("TitleImportPresetData", resourceCulture);
            }
        }
        
        internal static string TitleImportPresetTableData {
            get {
                return ResourceManager.GetString("TitleImportPresetTableData", resourceCulture);
            }
        }
        
        internal static string TitleImportPresetTableDefinition {
            get {
                return ResourceManager.GetString("TitleImportPresetTableDefinition", resourceCulture);
            }
        }
        
        internal static string TitleImportTable {
            get {
                return ResourceManager.GetString("TitleImportTable", resourceCulture);
            }
        }
        
        internal static string TitleImportTitleTransferProFile {
            get {
                return ResourceManager.GetString("TitleImportTitleTransferProFile", resourceCulture);
            }
        }
        
        internal static string TitleLayoutDefaultSettings {
            get {
                return ResourceManager.GetString("TitleLayoutDefaultSettings", resourceCulture);
            }
        }
        
        internal static string TitleLayoutGenerationError {
            get {
                return ResourceManager.GetString("TitleLayoutGenerationError", resourceCulture);
            }
        }
        
        internal static string TitleLayoutSettings {
            get {
                return ResourceManager.GetString("TitleLayoutSettings", resourceCulture);
            }
        }
        
        internal static string TitleOpenAddFile {
            get {
                return ResourceManager.GetString("TitleOpenAddFile", resourceCulture);
            }
        }
        
        internal static string TitleOpenAddFirmwareFile {
            get {
                return ResourceManager.GetString("TitleOpenAddFirmwareFile", resourceCulture);
            }
        }
        
        internal static string TitleOpenExternalDataFile {
            get {
                return ResourceManager.GetString("TitleOpenExternalDataFile", resourceCulture);
            }
        }
        
        internal static string TitleOpenImportExternalDefine {
            get {
                return ResourceManager.GetString("TitleOpenImportExternalDefine", resourceCulture);
            }
        }
        
        internal static string TitleOpenProjectFile {
            get {
                return ResourceManager.GetString("TitleOpenProjectFile", resourceCulture);
            }
        }
        
        internal static string TitlePresetDataCheckResult {
            get {
                return ResourceManager.GetString("TitlePresetDataCheckResult", resourceCulture);
            }
        }
        
        internal static string TitlePresetTableDataCheckResult {
            get {
                return ResourceManager.GetString("TitlePresetTableDataCheckResult", resourceCulture);
            }
        }
        
        internal static string TitleProjectSettings {
            get {
                return ResourceManager.GetString("TitleProjectSettings", resourceCulture);
            }
        }
        
        internal static string TitleRelativePositionSettingDialog {
            get {
                return ResourceManager.GetString("TitleRelativePositionSettingDialog", resourceCulture);
            }
        }
        
        internal static string TitleSaveProjectFile {
            get {
                return ResourceManager.GetString("TitleSaveProjectFile", resourceCulture);
            }
        }
        
        internal static string TitleSelectBitmap {
            get {
                return ResourceManager.GetString("TitleSelectBitmap", resourceCulture);
            }
        }
        
        internal static string TitleSelectExtraFileField {
            get {
                return ResourceManager.GetString("TitleSelectExtraFileField", resourceCulture);
            }
        }
        
        internal static string TitleSelectFolder {
            get {
                return ResourceManager.GetString("TitleSelectFolder", resourceCulture);
            }
        }
        
        internal static string TitleSelectGroup {
            get {
                return ResourceManager.GetString("TitleSelectGroup", resourceCulture);
            }
        }
        
        internal static string TitleTableImportError {
            get {
                return ResourceManager.GetString("TitleTableImportError", resourceCulture);
            }
        }
        
        internal static string TitleTypefaceDialog {
            get {
                return ResourceManager.GetString("TitleTypefaceDialog", resourceCulture);
            }
        }
        
        internal static string TransferProFileConfirm {
            get {
                return ResourceManager.GetString("TransferProFileConfirm", resourceCulture);
            }
        }
        
        internal static string TransferProFileEdit {
            get {
                return ResourceManager.GetString("TransferProFileEdit", resourceCulture);
            }
        }
        
        internal static string TransferTypeDeviceAndDrive {
            get {
                return ResourceManager.GetString("TransferTypeDeviceAndDrive", resourceCulture);
            }
        }
        
        internal static string TransferTypeFtp {
            get {
                return ResourceManager.GetString("TransferTypeFtp", resourceCulture);
            }
        }
        
        internal static string TransferTypeMTP {
            get {
                return ResourceManager.GetString("TransferTypeMTP", resourceCulture);
            }
        }
        
        internal static string TransferTypeSas {
            get {
                return ResourceManager.GetString("TransferTypeSas", resourceCulture);
            }
        }
        
        internal static string Unused {
            get {
                return ResourceManager.GetString("Unused", resourceCulture);
            }
        }
        
        internal static string UsbDownload {
            get {
                return ResourceManager.GetString("UsbDownload", resourceCulture);
            }
        }
        
        internal static string UsbDownloadResultTitle {
            get {
                return ResourceManager.GetString("UsbDownloadResultTitle", resourceCulture);
            }
        }
        
        internal static string UsbDownloadTitle {
            get {
                return ResourceManager.GetString("UsbDownloadTitle", resourceCulture);
            }
        }
        
        internal static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        internal static string Width {
            get {
                return ResourceManager.GetString("Width", resourceCulture);
            }
        }
    }
}
