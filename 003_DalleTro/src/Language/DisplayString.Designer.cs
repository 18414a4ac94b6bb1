namespace DalleTro.Language {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DisplayString {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DisplayString() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DalleTro.Language.DisplayString", typeof(DisplayString).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string BarRatioTypesAnyRatio {
            get {
                return ResourceManager.GetString("BarRatioTypesAnyRatio", resourceCulture);
            }
        }
        
        internal static string BarRatioTypesNarrow1_Wide2 {
            get {
                return ResourceManager.GetString("BarRatioTypesNarrow1_Wide2", resourceCulture);
            }
        }
        
        internal static string BarRatioTypesNarrow1_Wide3 {
            get {
                return ResourceManager.GetString("BarRatioTypesNarrow1_Wide3", resourceCulture);
            }
        }
        
        internal static string BarRatioTypesNarrow2_Wide5 {
            get {
                return ResourceManager.GetString("BarRatioTypesNarrow2_Wide5", resourceCulture);
            }
        }
        
        internal static string BarcodeFormatItemCD {
            get {
                return ResourceManager.GetString("BarcodeFormatItemCD", resourceCulture);
            }
        }
        
        internal static string BarcodeFormatItemPrice {
            get {
                return ResourceManager.GetString("BarcodeFormatItemPrice", resourceCulture);
            }
        }
        
        internal static string BarcodeFormatItemPriceCD {
            get {
                return ResourceManager.GetString("BarcodeFormatItemPriceCD", resourceCulture);
            }
        }
        
        internal static string BaseDateSpecifiedUnitDays {
            get {
                return ResourceManager.GetString("BaseDateSpecifiedUnitDays", resourceCulture);
            }
        }
        
        internal static string BaseDateSpecifiedUnitHours {
            get {
                return ResourceManager.GetString("BaseDateSpecifiedUnitHours", resourceCulture);
            }
        }
        
        internal static string BaseDateSpecifiedUnitMinutes {
            get {
                return ResourceManager.GetString("BaseDateSpecifiedUnitMinutes", resourceCulture);
            }
        }
        
        internal static string BinarizationMethodTypesErrorDiffusion {
            get {
                return ResourceManager.GetString("BinarizationMethodTypesErrorDiffusion", resourceCulture);
            }
        }
        
        internal static string BinarizationMethodTypesThreshold {
            get {
                return ResourceManager.GetString("BinarizationMethodTypesThreshold", resourceCulture);
            }
        }
        
        internal static string CheckDigitBehaviorTypesCheckInput {
            get {
                return ResourceManager.GetString("CheckDigitBehaviorTypesCheckInput", resourceCulture);
            }
        }
        
        internal static string CheckDigitBehaviorTypesGeneration {
            get {
                return ResourceManager.GetString("CheckDigitBehaviorTypesGeneration", resourceCulture);
            }
        }
        
        internal static string CheckDigitBehaviorTypesNoAction {
            get {
                return ResourceManager.GetString("CheckDigitBehaviorTypesNoAction", resourceCulture);
            }
        }
        
        internal static string ClearTimingSequenceTypesBootCompleted {
            get {
                return ResourceManager.GetString("ClearTimingSequenceTypesBootCompleted", resourceCulture);
            }
        }
        
        internal static string ClearTimingSequenceTypesDateChanged {
            get {
                return ResourceManager.GetString("ClearTimingSequenceTypesDateChanged", resourceCulture);
            }
        }
        
        internal static string ClearTimingSequenceTypesNone {
            get {
                return ResourceManager.GetString("ClearTimingSequenceTypesNone", resourceCulture);
            }
        }
        
        internal static string CommandFieldSendTimingsAfter {
            get {
                return ResourceManager.GetString("CommandFieldSendTimingsAfter", resourceCulture);
            }
        }
        
        internal static string CommandFieldSendTimingsBefore {
            get {
                return ResourceManager.GetString("CommandFieldSendTimingsBefore", resourceCulture);
            }
        }
        
        internal static string CommandFieldSendTimingsData {
            get {
                return ResourceManager.GetString("CommandFieldSendTimingsData", resourceCulture);
            }
        }
        
        internal static string ConditionTableActionDoNotPrint {
            get {
                return ResourceManager.GetString("ConditionTableActionDoNotPrint", resourceCulture);
            }
        }
        
        internal static string ConditionTableActionPrint {
            get {
                return ResourceManager.GetString("ConditionTableActionPrint", resourceCulture);
            }
        }
        
        internal static string ConditionTableActionUsePropertyIsPrint {
            get {
                return ResourceManager.GetString("ConditionTableActionUsePropertyIsPrint", resourceCulture);
            }
        }
        
        internal static string ConditionTableBetweenFollowingValues {
            get {
                return ResourceManager.GetString("ConditionTableBetweenFollowingValues", resourceCulture);
            }
        }
        
        internal static string ConditionTableContainsValue {
            get {
                return ResourceManager.GetString("ConditionTableContainsValue", resourceCulture);
            }
        }
        
        internal static string ConditionTableEndWithAValue {
            get {
                return ResourceManager.GetString("ConditionTableEndWithAValue", resourceCulture);
            }
        }
        
        internal static string ConditionTableEquals {
            get {
                return ResourceManager.GetString("ConditionTableEquals", resourceCulture);
            }
        }
        
        internal static string ConditionTableExceptForFollowingValues {
            get {
                return ResourceManager.GetString("ConditionTableExceptForFollowingValues", resourceCulture);
            }
        }
        
        internal static string ConditionTableGreaterThan {
            get {
                return ResourceManager.GetString("ConditionTableGreaterThan", resourceCulture);
            }
        }
        
        internal static string ConditionTableGreaterThanOrEqualTo {
            get {
                return ResourceManager.GetString("ConditionTableGreaterThanOrEqualTo", resourceCulture);
            }
        }
        
        internal static string ConditionTableLessThan {
            get {
                return ResourceManager.GetString("ConditionTableLessThan", resourceCulture);
            }
        }
        
        internal static string ConditionTableLessThanOrEqualTo {
            get {
                return ResourceManager.GetString("ConditionTableLessThanOrEqualTo", resourceCulture);
            }
        }
        
        internal static string ConditionTableNotContainsValue {
            get {
                return ResourceManager.GetString("ConditionTableNotContainsValue", resourceCulture);
            }
        }
        
        internal static string ConditionTableNotEqual {
            get {
                return ResourceManager.GetString("ConditionTableNotEqual", resourceCulture);
            }
        }
        
        internal static string ConditionTableStartWithAValue {
            get {
                return ResourceManager.GetString("ConditionTableStartWithAValue", resourceCulture);
            }
        }
        
        internal static string CurrencySymbolPositionTypesNoSymbol {
            get {
                return ResourceManager.GetString("CurrencySymbolPositionTypesNoSymbol", resourceCulture);
            }
        }
        
        internal static string CurrencySymbolPositionTypesPrefix {
            get {
                return ResourceManager.GetString("CurrencySymbolPositionTypesPrefix", resourceCulture);
            }
        }
        
        internal static string CurrencySymbolPositionTypesSuffix {
            get {
                return ResourceManager.GetString("CurrencySymbolPositionTypesSuffix", resourceCulture);
            }
        }
        
        internal static string CutterActionsDefault {
            get {
                return ResourceManager.GetString("CutterActionsDefault", resourceCulture);
            }
        }
        
        internal static string CutterActionsEachCut {
            get {
                return ResourceManager.GetString("CutterActionsEachCut", resourceCulture);
            }
        }
        
        internal static string CutterActionsEachSetCut {
            get {
                return ResourceManager.GetString("CutterActionsEachSetCut", resourceCulture);
            }
        }
        
        internal static string CutterActionsEjectionCut {
            get {
                return ResourceManager.GetString("CutterActionsEjectionCut", resourceCulture);
            }
        }
        
        internal static string CutterActionsNoCut {
            get {
                return ResourceManager.GetString("CutterActionsNoCut", resourceCulture);
            }
        }
        
        internal static string CutterActionsNotUsed {
            get {
                return ResourceManager.GetString("CutterActionsNotUsed", resourceCulture);
            }
        }
        
        internal static string CutterActionsSpecificationCut {
            get {
                return ResourceManager.GetString("CutterActionsSpecificationCut", resourceCulture);
            }
        }
        
        internal static string CutterActionsSpecificationSetCut {
            get {
                return ResourceManager.GetString("CutterActionsSpecificationSetCut", resourceCulture);
            }
        }
        
        internal static string DataTypesBinaryData {
            get {
                return ResourceManager.GetString("DataTypesBinaryData", resourceCulture);
            }
        }
        
        internal static string DataTypesExChar {
            get {
                return ResourceManager.GetString("DataTypesExChar", resourceCulture);
            }
        }
        
        internal static string DataTypesInput {
            get {
                return ResourceManager.GetString("DataTypesInput", resourceCulture);
            }
        }
        
        internal static string DataTypesJoined {
            get {
                return ResourceManager.GetString("DataTypesJoined", resourceCulture);
            }
        }
        
        internal static string DataTypesReference {
            get {
                return ResourceManager.GetString("DataTypesReference", resourceCulture);
            }
        }
        
        internal static string DataTypesText {
            get {
                return ResourceManager.GetString("DataTypesText", resourceCulture);
            }
        }
        
        internal static string DateAddIntervalTypesDay {
            get {
                return ResourceManager.GetString("DateAddIntervalTypesDay", resourceCulture);
            }
        }
        
        internal static string DateAddIntervalTypesHour {
            get {
                return ResourceManager.GetString("DateAddIntervalTypesHour", resourceCulture);
            }
        }
        
        internal static string DateAddIntervalTypesMonth {
            get {
                return ResourceManager.GetString("DateAddIntervalTypesMonth", resourceCulture);
            }
        }
        
        internal static string DateAddIntervalTypesNotAdd {
            get {
                return ResourceManager.GetString("DateAddIntervalTypesNotAdd", resourceCulture);
            }
        }
        
        internal static string DateAddIntervalTypesOrdinalDay {
            get {
                return ResourceManager.GetString("DateAddIntervalTypesOrdinalDay", resourceCulture);
            }
        }
        
        internal static string DateAddIntervalTypesYear {
            get {
                return ResourceManager.GetString("DateAddIntervalTypesYear", resourceCulture);
            }
        }
        
        internal static string DateTimeAddValueInputRangeTypesFixed {
            get {
                return ResourceManager.GetString("DateTimeAddValueInputRangeTypesFixed", resourceCulture);
            }
        }
        
        internal static string DateTimeAddValueInputRangeTypesReference {
            get {
                return ResourceManager.GetString("DateTimeAddValueInputRangeTypesReference", resourceCulture);
            }
        }
        
        internal static string DateTimeAddValueInputRangeUniqueProcessTypesNon {
            get {
                return ResourceManager.GetString("DateTimeAddValueInputRangeUniqueProcessTypesNon", resourceCulture);
            }
        }
        
        internal static string DateTimeAddValueInputRangeUniqueProcessTypesOneThirdRule {
            get {
                return ResourceManager.GetString("DateTimeAddValueInputRangeUniqueProcessTypesOneThirdRule", resourceCulture);
            }
        }
        
        internal static string DateTimeAddValueReferenceTypesAll {
            get {
                return ResourceManager.GetString("DateTimeAddValueReferenceTypesAll", resourceCulture);
            }
        }
        
        internal static string DateTimeAddValueReferenceTypesPart {
            get {
                return ResourceManager.GetString("DateTimeAddValueReferenceTypesPart", resourceCulture);
            }
        }
        
        internal static string DateTimeFormatEmpty {
            get {
                return ResourceManager.GetString("DateTimeFormatEmpty", resourceCulture);
            }
        }
        
        internal static string DateTimeFormatUserDefined {
            get {
                return ResourceManager.GetString("DateTimeFormatUserDefined", resourceCulture);
            }
        }
        
        internal static string DefaultBarcodeName {
            get {
                return ResourceManager.GetString("DefaultBarcodeName", resourceCulture);
            }
        }
        
        internal static string DefaultCommandName {
            get {
                return ResourceManager.GetString("DefaultCommandName", resourceCulture);
            }
        }
        
        internal static string DefaultDateTimeName {
            get {
                return ResourceManager.GetString("DefaultDateTimeName", resourceCulture);
            }
        }
        
        internal static string DefaultFixedGraphicName {
            get {
                return ResourceManager.GetString("DefaultFixedGraphicName", resourceCulture);
            }
        }
        
        internal static string DefaultFrameName {
            get {
                return ResourceManager.GetString("DefaultFrameName", resourceCulture);
            }
        }
        
        internal static string DefaultGraphicName {
            get {
                return ResourceManager.GetString("DefaultGraphicName", resourceCulture);
            }
        }
        
        internal static string DefaultGroupName {
            get {
                return ResourceManager.GetString("DefaultGroupName", resourceCulture);
            }
        }
        
        internal static string DefaultLineName {
            get {
                return ResourceManager.GetString("DefaultLineName", resourceCulture);
            }
        }
        
        internal static string DefaultPriceName {
            get {
                return ResourceManager.GetString("DefaultPriceName", resourceCulture);
            }
        }
        
        internal static string DefaultSequenceName {
            get {
                return ResourceManager.GetString("DefaultSequenceName", resourceCulture);
            }
        }
        
        internal static string DefaultSwitchingGraphicName {
            get {
                return ResourceManager.GetString("DefaultSwitchingGraphicName", resourceCulture);
            }
        }
        
        internal static string DefaultTableName {
            get {
                return ResourceManager.GetString("DefaultTableName", resourceCulture);
            }
        }
        
        internal static string DefaultTextName {
            get {
                return ResourceManager.GetString("DefaultTextName", resourceCulture);
            }
        }
        
        internal static string DeviceAndDrive {
            get {
                return ResourceManager.GetString("DeviceAndDrive", resourceCulture);
            }
        }
        
        internal static string DisplayModeTypesAddValues {
            get {
                return ResourceManager.GetString("DisplayModeTypesAddValues", resourceCulture);
            }
        }
        
        internal static string DisplayModeTypesCalendar {
            get {
                return ResourceManager.GetString("DisplayModeTypesCalendar", resourceCulture);
            }
        }
        
        internal static string DisplayModeTypesData {
            get {
                return ResourceManager.GetString("DisplayModeTypesData", resourceCulture);
            }
        }
        
        internal static string DisplayModeTypesDoramSelected {
            get {
                return ResourceManager.GetString("DisplayModeTypesDoramSelected", resourceCulture);
            }
        }
        
        internal static string DisplayModeTypesList {
            get {
                return ResourceManager.GetString("DisplayModeTypesList", resourceCulture);
            }
        }
        
        internal static string DisplayModeTypesMediaImage {
            get {
                return ResourceManager.GetString("DisplayModeTypesMediaImage", resourceCulture);
            }
        }
        
        internal static string DisplayModeTypesMediaMovie {
            get {
                return ResourceManager.GetString("DisplayModeTypesMediaMovie", resourceCulture);
            }
        }
        
        internal static string DisplayModeTypesMediaWeb {
            get {
                return ResourceManager.GetString("DisplayModeTypesMediaWeb", resourceCulture);
            }
        }
        
        internal static string DisplayModeTypesNameDisplay {
            get {
                return ResourceManager.GetString("DisplayModeTypesNameDisplay", resourceCulture);
            }
        }
        
        internal static string DisplayModeTypesNumberInput {
            get {
                return ResourceManager.GetString("DisplayModeTypesNumberInput", resourceCulture);
            }
        }
        
        internal static string DisplayModeTypesThumbnail {
            get {
                return ResourceManager.GetString("DisplayModeTypesThumbnail", resourceCulture);
            }
        }
        
        internal static string DisplayModeTypesUnknown {
            get {
                return ResourceManager.GetString("DisplayModeTypesUnknown", resourceCulture);
            }
        }
        
        internal static string DisplayNameConditionTable {
            get {
                return ResourceManager.GetString("DisplayNameConditionTable", resourceCulture);
            }
        }
        
        internal static string DisplayNameFieldFontBold {
            get {
                return ResourceManager.GetString("DisplayNameFieldFontBold", resourceCulture);
            }
        }
        
        internal static string DisplayNameFieldFontItalic {
            get {
                return ResourceManager.GetString("DisplayNameFieldFontItalic", resourceCulture);
            }
        }
        
        internal static string DisplayNameFieldFontStrikeOut {
            get {
                return ResourceManager.GetString("DisplayNameFieldFontStrikeOut", resourceCulture);
            }
        }
        
        internal static string DisplayNameFieldFontStyle {
            get {
                return ResourceManager.GetString("DisplayNameFieldFontStyle", resourceCulture);
            }
        }
        
        internal static string DisplayNameFieldFontUnderline {
            get {
                return ResourceManager.GetString("DisplayNameFieldFontUnderline", resourceCulture);
            }
        }
        
        internal static string DisplayNameFileName {
            get {
                return ResourceManager.GetString("DisplayNameFileName", resourceCulture);
            }
        }
        
        internal static string DisplayNameFolderName {
            get {
                return ResourceManager.GetString("DisplayNameFolderName", resourceCulture);
            }
        }
        
        internal static string DisplayNameGroupName {
            get {
                return ResourceManager.GetString("DisplayNameGroupName", resourceCulture);
            }
        }
        
        internal static string DisplayNameHeight {
            get {
                return ResourceManager.GetString("DisplayNameHeight", resourceCulture);
            }
        }
        
        internal static string DisplayNameInternalName {
            get {
                return ResourceManager.GetString("DisplayNameInternalName", resourceCulture);
            }
        }
        
        internal static string DisplayNameLargeCategoryName {
            get {
                return ResourceManager.GetString("DisplayNameLargeCategoryName", resourceCulture);
            }
        }
        
        internal static string DisplayNameLineLineLength {
            get {
                return ResourceManager.GetString("DisplayNameLineLineLength", resourceCulture);
            }
        }
        
        internal static string DisplayNameMiddleCategoryName {
            get {
                return ResourceManager.GetString("DisplayNameMiddleCategoryName", resourceCulture);
            }
        }
        
        internal static string DisplayNamePrintHistory {
            get {
                return ResourceManager.GetString("DisplayNamePrintHistory", resourceCulture);
            }
        }
        
        internal static string DisplayNameSmallCategoryName {
            get {
                return ResourceManager.GetString("DisplayNameSmallCategoryName", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNameBaseDate {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNameBaseDate", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNameBinaryDataEsc {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNameBinaryDataEsc", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNameDateTimeAdditionalValue {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNameDateTimeAdditionalValue", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNameDateTimePartAmPmJapanese {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNameDateTimePartAmPmJapanese", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNameDateTimePartAmPmLowerCase {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNameDateTimePartAmPmLowerCase", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNameDateTimePartAmPmUpperCase {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNameDateTimePartAmPmUpperCase", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNameDateTimePartDay {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNameDateTimePartDay", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNameDateTimePartDayOfWeekInNumber {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNameDateTimePartDayOfWeekInNumber", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNameDateTimePartEraName {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNameDateTimePartEraName", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNameDateTimePartHour12 {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNameDateTimePartHour12", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNameDateTimePartHour24 {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNameDateTimePartHour24", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNameDateTimePartMinute {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNameDateTimePartMinute", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNameDateTimePartMonth {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNameDateTimePartMonth", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNameDateTimePartMonthEngligh {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNameDateTimePartMonthEngligh", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNameDateTimePartYear2 {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNameDateTimePartYear2", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNameDateTimePartYear4 {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNameDateTimePartYear4", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNameDateTimePartYearEra {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNameDateTimePartYearEra", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNameLayoutName {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNameLayoutName", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNameLayoutNo {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNameLayoutNo", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNamePresetName {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNamePresetName", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNamePresetNo {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNamePresetNo", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNamePriceCalcResult1 {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNamePriceCalcResult1", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNamePriceCalcResult2 {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNamePriceCalcResult2", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNamePriceDiscountPercent1 {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNamePriceDiscountPercent1", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNamePriceDiscountPercent2 {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNamePriceDiscountPercent2", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNamePriceDiscountRate {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNamePriceDiscountRate", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNamePriceTaxExcluded1 {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNamePriceTaxExcluded1", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNamePriceTaxExcluded2 {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNamePriceTaxExcluded2", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNamePriceTaxIncluded1 {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNamePriceTaxIncluded1", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNamePriceTaxIncluded2 {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNamePriceTaxIncluded2", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNamePriceTaxIncludedDecimal1 {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNamePriceTaxIncludedDecimal1", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNamePriceTaxIncludedDecimal2 {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNamePriceTaxIncludedDecimal2", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNamePriceTaxRate1 {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNamePriceTaxRate1", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNamePriceTaxRate2 {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNamePriceTaxRate2", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNamePrintQuantity {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNamePrintQuantity", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNamePrinterNo {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNamePrinterNo", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNameScanDataSet {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNameScanDataSet", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNameTableInput {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNameTableInput", resourceCulture);
            }
        }
        
        internal static string DisplayNameSpecialFieldNameTerminalNo {
            get {
                return ResourceManager.GetString("DisplayNameSpecialFieldNameTerminalNo", resourceCulture);
            }
        }
        
        internal static string DisplayNameTextDecimalPart {
            get {
                return ResourceManager.GetString("DisplayNameTextDecimalPart", resourceCulture);
            }
        }
        
        internal static string DisplayNameTextIntegerPart {
            get {
                return ResourceManager.GetString("DisplayNameTextIntegerPart", resourceCulture);
            }
        }
        
        internal static string EditErrorText {
            get {
                return ResourceManager.GetString("EditErrorText", resourceCulture);
            }
        }
        
        internal static string EditFieldName {
            get {
                return ResourceManager.GetString("EditFieldName", resourceCulture);
            }
        }
        
        internal static string EditTypesCalculation {
            get {
                return ResourceManager.GetString("EditTypesCalculation", resourceCulture);
            }
        }
        
        internal static string EditTypesGetLength {
            get {
                return ResourceManager.GetString("EditTypesGetLength", resourceCulture);
            }
        }
        
        internal static string EditTypesMaximum {
            get {
                return ResourceManager.GetString("EditTypesMaximum", resourceCulture);
            }
        }
        
        internal static string EditTypesMinimum {
            get {
                return ResourceManager.GetString("EditTypesMinimum", resourceCulture);
            }
        }
        
        internal static string EditTypesNormalizeNumbers {
            get {
                return ResourceManager.GetString("EditTypesNormalizeNumbers", resourceCulture);
            }
        }
        
        internal static string EditTypesVariableSize {
            get {
                return ResourceManager.GetString("EditTypesVariableSize", resourceCulture);
            }
        }
        
        internal static string ExtraFileTypeComma {
            get {
                return ResourceManager.GetString("ExtraFileTypeComma", resourceCulture);
            }
        }
        
        internal static string ExtraFileTypeFixed {
            get {
                return ResourceManager.GetString("ExtraFileTypeFixed", resourceCulture);
            }
        }
        
        internal static string ExtraFileTypeTab {
            get {
                return ResourceManager.GetString("ExtraFileTypeTab", resourceCulture);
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
        
        internal static string FontBoldModesLower {
            get {
                return ResourceManager.GetString("FontBoldModesLower", resourceCulture);
            }
        }
        
        internal static string FontBoldModesLowerRight {
            get {
                return ResourceManager.GetString("FontBoldModesLowerRight", resourceCulture);
            }
        }
        
        internal static string FontBoldModesRight {
            get {
                return ResourceManager.GetString("FontBoldModesRight", resourceCulture);
            }
        }
        
        internal static string FontCharSetTypesANSI {
            get {
                return ResourceManager.GetString("FontCharSetTypesANSI", resourceCulture);
            }
        }
        
        internal static string FontCharSetTypesArabic {
            get {
                return ResourceManager.GetString("FontCharSetTypesArabic", resourceCulture);
            }
        }
        
        internal static string FontCharSetTypesBaltic {
            get {
                return ResourceManager.GetString("FontCharSetTypesBaltic", resourceCulture);
            }
        }
        
        internal static string FontCharSetTypesChineseBig5 {
            get {
                return ResourceManager.GetString("FontCharSetTypesChineseBig5", resourceCulture);
            }
        }
        
        internal static string FontCharSetTypesDefault {
            get {
                return ResourceManager.GetString("FontCharSetTypesDefault", resourceCulture);
            }
        }
        
        internal static string FontCharSetTypesEastEurope {
            get {
                return ResourceManager.GetString("FontCharSetTypesEastEurope", resourceCulture);
            }
        }
        
        internal static string FontCharSetTypesGB2312 {
            get {
                return ResourceManager.GetString("FontCharSetTypesGB2312", resourceCulture);
            }
        }
        
        internal static string FontCharSetTypesGreek {
            get {
                return ResourceManager.GetString("FontCharSetTypesGreek", resourceCulture);
            }
        }
        
        internal static string FontCharSetTypesHangeul {
            get {
                return ResourceManager.GetString("FontCharSetTypesHangeul", resourceCulture);
            }
        }
        
        internal static string FontCharSetTypesHebrew {
            get {
                return ResourceManager.GetString("FontCharSetTypesHebrew", resourceCulture);
            }
        }
        
        internal static string FontCharSetTypesJohab {
            get {
                return ResourceManager.GetString("FontCharSetTypesJohab", resourceCulture);
            }
        }
        
        internal static string FontCharSetTypesMac {
            get {
                return ResourceManager.GetString("FontCharSetTypesMac", resourceCulture);
            }
        }
        
        internal static string FontCharSetTypesOEM {
            get {
                return ResourceManager.GetString("FontCharSetTypesOEM", resourceCulture);
            }
        }
        
        internal static string FontCharSetTypesRussian {
            get {
                return ResourceManager.GetString("FontCharSetTypesRussian", resourceCulture);
            }
        }
        
        internal static string FontCharSetTypesShiftJIS {
            get {
                return ResourceManager.GetString("FontCharSetTypesShiftJIS", resourceCulture);
            }
        }
        
        internal static string FontCharSetTypesSymbol {
            get {
                return ResourceManager.GetString("FontCharSetTypesSymbol", resourceCulture);
            }
        }
        
        internal static string FontCharSetTypesThai {
            get {
                return ResourceManager.GetString("FontCharSetTypesThai", resourceCulture);
            }
        }
        
        internal static string FontCharSetTypesTurkish {
            get {
                return ResourceManager.GetString("FontCharSetTypesTurkish", resourceCulture);
            }
        }
        
        internal static string FontCharSetTypesVietnamese {
            get {
                return ResourceManager.GetString("FontCharSetTypesVietnamese", resourceCulture);
            }
        }
        
        internal static string FontOutlineGray1 {
            get {
                return ResourceManager.GetString("FontOutlineGray1", resourceCulture);
            }
        }
        
        internal static string FontOutlineGray2 {
            get {
                return ResourceManager.GetString("FontOutlineGray2", resourceCulture);
            }
        }
        
        internal static string FontOutlineGray3 {
            get {
                return ResourceManager.GetString("FontOutlineGray3", resourceCulture);
            }
        }
        
        internal static string FontOutlineItalic {
            get {
                return ResourceManager.GetString("FontOutlineItalic", resourceCulture);
            }
        }
        
        internal static string FontOutlineMirror {
            get {
                return ResourceManager.GetString("FontOutlineMirror", resourceCulture);
            }
        }
        
        internal static string FontOutlineReverse {
            get {
                return ResourceManager.GetString("FontOutlineReverse", resourceCulture);
            }
        }
        
        internal static string FontOutlineReverseShade {
            get {
                return ResourceManager.GetString("FontOutlineReverseShade", resourceCulture);
            }
        }
        
        internal static string FontOutlineReverseShadeItalic {
            get {
                return ResourceManager.GetString("FontOutlineReverseShadeItalic", resourceCulture);
            }
        }
        
        internal static string FontOutlineShade {
            get {
                return ResourceManager.GetString("FontOutlineShade", resourceCulture);
            }
        }
        
        internal static string FontOutlineStandard {
            get {
                return ResourceManager.GetString("FontOutlineStandard", resourceCulture);
            }
        }
        
        internal static string FontSize {
            get {
                return ResourceManager.GetString("FontSize", resourceCulture);
            }
        }
        
        internal static string FontSizeUnitPt {
            get {
                return ResourceManager.GetString("FontSizeUnitPt", resourceCulture);
            }
        }
        
        internal static string FontSizeUnitTimes {
            get {
                return ResourceManager.GetString("FontSizeUnitTimes", resourceCulture);
            }
        }
        
        internal static string FontTypesPrinterFont {
            get {
                return ResourceManager.GetString("FontTypesPrinterFont", resourceCulture);
            }
        }
        
        internal static string FontTypesWindowsFont {
            get {
                return ResourceManager.GetString("FontTypesWindowsFont", resourceCulture);
            }
        }
        
        internal static string FontWidthAuto {
            get {
                return ResourceManager.GetString("FontWidthAuto", resourceCulture);
            }
        }
        
        internal static string FtpServer {
            get {
                return ResourceManager.GetString("FtpServer", resourceCulture);
            }
        }
        
        internal static string GrantAttributeTypesSearchBarocdeKey {
            get {
                return ResourceManager.GetString("GrantAttributeTypesSearchBarocdeKey", resourceCulture);
            }
        }
        
        internal static string GrantAttributesTypesNone {
            get {
                return ResourceManager.GetString("GrantAttributesTypesNone", resourceCulture);
            }
        }
        
        internal static string GraphicFieldDataNotSelected {
            get {
                return ResourceManager.GetString("GraphicFieldDataNotSelected", resourceCulture);
            }
        }
        
        internal static string HorizontalAlignemntTypesEven {
            get {
                return ResourceManager.GetString("HorizontalAlignemntTypesEven", resourceCulture);
            }
        }
        
        internal static string HorizontalAlignmentTypesBottom {
            get {
                return ResourceManager.GetString("HorizontalAlignmentTypesBottom", resourceCulture);
            }
        }
        
        internal static string HorizontalAlignmentTypesCenter {
            get {
                return ResourceManager.GetString("HorizontalAlignmentTypesCenter", resourceCulture);
            }
        }
        
        internal static string HorizontalAlignmentTypesLeft {
            get {
                return ResourceManager.GetString("HorizontalAlignmentTypesLeft", resourceCulture);
            }
        }
        
        internal static string HorizontalAlignmentTypesRight {
            get {
                return ResourceManager.GetString("HorizontalAlignmentTypesRight", resourceCulture);
            }
        }
        
        internal static string HorizontalAlignmentTypesTop {
            get {
                return ResourceManager.GetString("HorizontalAlignmentTypesTop", resourceCulture);
            }
        }
        
        internal static string InputCharCheckTypesAlphaNumericSymbolic {
            get {
                return ResourceManager.GetString("InputCharCheckTypesAlphaNumericSymbolic", resourceCulture);
            }
        }
        
        internal static string InputCharCheckTypesAlphaSymbolic {
            get {
                return ResourceManager.GetString("InputCharCheckTypesAlphaSymbolic", resourceCulture);
            }
        }
        
        internal static string InputCharCheckTypesDontCare {
            get {
                return ResourceManager.GetString("InputCharCheckTypesDontCare", resourceCulture);
            }
        }
        
        internal static string InputCharCheckTypesKana {
            get {
                return ResourceManager.GetString("InputCharCheckTypesKana", resourceCulture);
            }
        }
        
        internal static string InputCharCheckTypesKanaAlphaSymbolic {
            get {
                return ResourceManager.GetString("InputCharCheckTypesKanaAlphaSymbolic", resourceCulture);
            }
        }
        
        internal static string InputCharCheckTypesKanaNumeric {
            get {
                return ResourceManager.GetString("InputCharCheckTypesKanaNumeric", resourceCulture);
            }
        }
        
        internal static string InputCharCheckTypesNumeric {
            get {
                return ResourceManager.GetString("InputCharCheckTypesNumeric", resourceCulture);
            }
        }
        
        internal static string InputLengthCheckTypesCompletion {
            get {
                return ResourceManager.GetString("InputLengthCheckTypesCompletion", resourceCulture);
            }
        }
        
        internal static string InputLengthCheckTypesDontCare {
            get {
                return ResourceManager.GetString("InputLengthCheckTypesDontCare", resourceCulture);
            }
        }
        
        internal static string InputLengthCheckTypesInputRequired {
            get {
                return ResourceManager.GetString("InputLengthCheckTypesInputRequired", resourceCulture);
            }
        }
        
        internal static string InputLengthCheckTypesNoZeroInput {
            get {
                return ResourceManager.GetString("InputLengthCheckTypesNoZeroInput", resourceCulture);
            }
        }
        
        internal static string ItemBaseDateRangeCheck {
            get {
                return ResourceManager.GetString("ItemBaseDateRangeCheck", resourceCulture);
            }
        }
        
        internal static string ItemConditionTable {
            get {
                return ResourceManager.GetString("ItemConditionTable", resourceCulture);
            }
        }
        
        internal static string JoinDisabled {
            get {
                return ResourceManager.GetString("JoinDisabled", resourceCulture);
            }
        }
        
        internal static string JoinEnabled {
            get {
                return ResourceManager.GetString("JoinEnabled", resourceCulture);
            }
        }
        
        internal static string JoinTypesBinaryData {
            get {
                return ResourceManager.GetString("JoinTypesBinaryData", resourceCulture);
            }
        }
        
        internal static string JoinTypesExChar {
            get {
                return ResourceManager.GetString("JoinTypesExChar", resourceCulture);
            }
        }
        
        internal static string JoinTypesFieldCopy {
            get {
                return ResourceManager.GetString("JoinTypesFieldCopy", resourceCulture);
            }
        }
        
        internal static string JoinTypesFieldCopyUserDefinition {
            get {
                return ResourceManager.GetString("JoinTypesFieldCopyUserDefinition", resourceCulture);
            }
        }
        
        internal static string JoinTypesInput {
            get {
                return ResourceManager.GetString("JoinTypesInput", resourceCulture);
            }
        }
        
        internal static string JoinTypesPriceCheckDigit {
            get {
                return ResourceManager.GetString("JoinTypesPriceCheckDigit", resourceCulture);
            }
        }
        
        internal static string JoinTypesText {
            get {
                return ResourceManager.GetString("JoinTypesText", resourceCulture);
            }
        }
        
        internal static string LabelSubTypesBarlabeFixed {
            get {
                return ResourceManager.GetString("LabelSubTypesBarlabeFixed", resourceCulture);
            }
        }
        
        internal static string LabelSubTypesBarlabeFree {
            get {
                return ResourceManager.GetString("LabelSubTypesBarlabeFree", resourceCulture);
            }
        }
        
        internal static string LabelSubTypesNotSpecified {
            get {
                return ResourceManager.GetString("LabelSubTypesNotSpecified", resourceCulture);
            }
        }
        
        internal static string LabelSubTypesPetitLapin {
            get {
                return ResourceManager.GetString("LabelSubTypesPetitLapin", resourceCulture);
            }
        }
        
        internal static string LineDirectionTypesHorizontal {
            get {
                return ResourceManager.GetString("LineDirectionTypesHorizontal", resourceCulture);
            }
        }
        
        internal static string LineDirectionTypesVertical {
            get {
                return ResourceManager.GetString("LineDirectionTypesVertical", resourceCulture);
            }
        }
        
        internal static string LineFeedTypesCharacterWrap {
            get {
                return ResourceManager.GetString("LineFeedTypesCharacterWrap", resourceCulture);
            }
        }
        
        internal static string LineFeedTypesPz {
            get {
                return ResourceManager.GetString("LineFeedTypesPz", resourceCulture);
            }
        }
        
        internal static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        internal static string OldPresetLayoutName {
            get {
                return ResourceManager.GetString("OldPresetLayoutName", resourceCulture);
            }
        }
        
        internal static string OldPresetLayoutNo {
            get {
                return ResourceManager.GetString("OldPresetLayoutNo", resourceCulture);
            }
        }
        
        internal static string PasteMethodsAirBlow {
            get {
                return ResourceManager.GetString("PasteMethodsAirBlow", resourceCulture);
            }
        }
        
        internal static string PasteMethodsCylinderJet {
            get {
                return ResourceManager.GetString("PasteMethodsCylinderJet", resourceCulture);
            }
        }
        
        internal static string PasteMethodsPressJet {
            get {
                return ResourceManager.GetString("PasteMethodsPressJet", resourceCulture);
            }
        }
        
        internal static string PasteMethodsRoller {
            get {
                return ResourceManager.GetString("PasteMethodsRoller", resourceCulture);
            }
        }
        
        internal static string PresetCategoryLarge {
            get {
                return ResourceManager.GetString("PresetCategoryLarge", resourceCulture);
            }
        }
        
        internal static string PresetCategoryMiddle {
            get {
                return ResourceManager.GetString("PresetCategoryMiddle", resourceCulture);
            }
        }
        
        internal static string PresetCategorySmall {
            get {
                return ResourceManager.GetString("PresetCategorySmall", resourceCulture);
            }
        }
        
        internal static string PresetLayoutName {
            get {
                return ResourceManager.GetString("PresetLayoutName", resourceCulture);
            }
        }
        
        internal static string PresetLayoutNo {
            get {
                return ResourceManager.GetString("PresetLayoutNo", resourceCulture);
            }
        }
        
        internal static string PresetSearchWords {
            get {
                return ResourceManager.GetString("PresetSearchWords", resourceCulture);
            }
        }
        
        internal static string PresetSearchWordsOld {
            get {
                return ResourceManager.GetString("PresetSearchWordsOld", resourceCulture);
            }
        }
        
        internal static string PresetTableContainerMaster {
            get {
                return ResourceManager.GetString("PresetTableContainerMaster", resourceCulture);
            }
        }
        
        internal static string PresetTableDeliveryAvailability {
            get {
                return ResourceManager.GetString("PresetTableDeliveryAvailability", resourceCulture);
            }
        }
        
        internal static string PresetTableDeliveryDestination {
            get {
                return ResourceManager.GetString("PresetTableDeliveryDestination", resourceCulture);
            }
        }
        
        internal static string PresetTableDeliveryEndDate {
            get {
                return ResourceManager.GetString("PresetTableDeliveryEndDate", resourceCulture);
            }
        }
        
        internal static string PresetTableDeliveryStartDate {
            get {
                return ResourceManager.GetString("PresetTableDeliveryStartDate", resourceCulture);
            }
        }
        
        internal static string PresetTableLayoutNo {
            get {
                return ResourceManager.GetString("PresetTableLayoutNo", resourceCulture);
            }
        }
        
        internal static string PresetTablePresetName {
            get {
                return ResourceManager.GetString("PresetTablePresetName", resourceCulture);
            }
        }
        
        internal static string PresetTablePresetNo {
            get {
                return ResourceManager.GetString("PresetTablePresetNo", resourceCulture);
            }
        }
        
        internal static string PresetTableSearchName {
            get {
                return ResourceManager.GetString("PresetTableSearchName", resourceCulture);
            }
        }
        
        internal static string PriceCalculationTypeDiscountPercent {
            get {
                return ResourceManager.GetString("PriceCalculationTypeDiscountPercent", resourceCulture);
            }
        }
        
        internal static string PriceCalculationTypeNoCalculation {
            get {
                return ResourceManager.GetString("PriceCalculationTypeNoCalculation", resourceCulture);
            }
        }
        
        internal static string PriceCalculationTypeTaxExcluded {
            get {
                return ResourceManager.GetString("PriceCalculationTypeTaxExcluded", resourceCulture);
            }
        }
        
        internal static string PriceCalculationTypeTaxIncluded {
            get {
                return ResourceManager.GetString("PriceCalculationTypeTaxIncluded", resourceCulture);
            }
        }
        
        internal static string PriceCalculationTypeTaxIncludedDecimal {
            get {
                return ResourceManager.GetString("PriceCalculationTypeTaxIncludedDecimal", resourceCulture);
            }
        }
        
        internal static string PriceRoundTypesRoundDown {
            get {
                return ResourceManager.GetString("PriceRoundTypesRoundDown", resourceCulture);
            }
        }
        
        internal static string PriceRoundTypesRoundUp {
            get {
                return ResourceManager.GetString("PriceRoundTypesRoundUp", resourceCulture);
            }
        }
        
        internal static string PriceRoundTypesRoundUpFirstDecimalPlace {
            get {
                return ResourceManager.GetString("PriceRoundTypesRoundUpFirstDecimalPlace", resourceCulture);
            }
        }
        
        internal static string PriceRoundTypesRoundedNearest {
            get {
                return ResourceManager.GetString("PriceRoundTypesRoundedNearest", resourceCulture);
            }
        }
        
        internal static string PrinterFontNamePrefix {
            get {
                return ResourceManager.GetString("PrinterFontNamePrefix", resourceCulture);
            }
        }
        
        internal static string RecordNoDigit {
            get {
                return ResourceManager.GetString("RecordNoDigit", resourceCulture);
            }
        }
        
        internal static string RotationTypesRotation0 {
            get {
                return ResourceManager.GetString("RotationTypesRotation0", resourceCulture);
            }
        }
        
        internal static string RotationTypesRotation180 {
            get {
                return ResourceManager.GetString("RotationTypesRotation180", resourceCulture);
            }
        }
        
        internal static string RotationTypesRotation270 {
            get {
                return ResourceManager.GetString("RotationTypesRotation270", resourceCulture);
            }
        }
        
        internal static string RotationTypesRotation90 {
            get {
                return ResourceManager.GetString("RotationTypesRotation90", resourceCulture);
            }
        }
        
        internal static string RoundPointTypesOnePlaceofDecimals {
            get {
                return ResourceManager.GetString("RoundPointTypesOnePlaceofDecimals", resourceCulture);
            }
        }
        
        internal static string RoundPointTypesOnesPlace {
            get {
                return ResourceManager.GetString("RoundPointTypesOnesPlace", resourceCulture);
            }
        }
        
        internal static string RoundPointTypesTensPlace {
            get {
                return ResourceManager.GetString("RoundPointTypesTensPlace", resourceCulture);
            }
        }
        
        internal static string RoundPointTypesThreePlacesofDecimals {
            get {
                return ResourceManager.GetString("RoundPointTypesThreePlacesofDecimals", resourceCulture);
            }
        }
        
        internal static string RoundPointTypesTwoPlacesofDecimals {
            get {
                return ResourceManager.GetString("RoundPointTypesTwoPlacesofDecimals", resourceCulture);
            }
        }
        
        internal static string SeparateStringTypesComma {
            get {
                return ResourceManager.GetString("SeparateStringTypesComma", resourceCulture);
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
        
        internal static string SheetRotationTypesRotation0 {
            get {
                return ResourceManager.GetString("SheetRotationTypesRotation0", resourceCulture);
            }
        }
        
        internal static string SheetRotationTypesRotation180 {
            get {
                return ResourceManager.GetString("SheetRotationTypesRotation180", resourceCulture);
            }
        }
        
        internal static string SheetRotationTypesRotation270 {
            get {
                return ResourceManager.GetString("SheetRotationTypesRotation270", resourceCulture);
            }
        }
        
        internal static string SheetRotationTypesRotation90 {
            get {
                return ResourceManager.GetString("SheetRotationTypesRotation90", resourceCulture);
            }
        }
        
        internal static string SheetTypesCenterHoleTag {
            get {
                return ResourceManager.GetString("SheetTypesCenterHoleTag", resourceCulture);
            }
        }
        
        internal static string SheetTypesGapLabel {
            get {
                return ResourceManager.GetString("SheetTypesGapLabel", resourceCulture);
            }
        }
        
        internal static string SheetTypesImarkLabel {
            get {
                return ResourceManager.GetString("SheetTypesImarkLabel", resourceCulture);
            }
        }
        
        internal static string SheetTypesImarkTag {
            get {
                return ResourceManager.GetString("SheetTypesImarkTag", resourceCulture);
            }
        }
        
        internal static string SheetTypesIntermediateImarkDivided2 {
            get {
                return ResourceManager.GetString("SheetTypesIntermediateImarkDivided2", resourceCulture);
            }
        }
        
        internal static string SheetTypesIntermediateImarkDivided3 {
            get {
                return ResourceManager.GetString("SheetTypesIntermediateImarkDivided3", resourceCulture);
            }
        }
        
        internal static string SheetTypesIntermediateImarkDivided4 {
            get {
                return ResourceManager.GetString("SheetTypesIntermediateImarkDivided4", resourceCulture);
            }
        }
        
        internal static string SheetTypesJournalFeedBySize {
            get {
                return ResourceManager.GetString("SheetTypesJournalFeedBySize", resourceCulture);
            }
        }
        
        internal static string SheetTypesJournalNoFeed {
            get {
                return ResourceManager.GetString("SheetTypesJournalNoFeed", resourceCulture);
            }
        }
        
        internal static string SheetTypesJournalNotSpecified {
            get {
                return ResourceManager.GetString("SheetTypesJournalNotSpecified", resourceCulture);
            }
        }
        
        internal static string SheetTypesJournalVariableSize {
            get {
                return ResourceManager.GetString("SheetTypesJournalVariableSize", resourceCulture);
            }
        }
        
        internal static string SheetTypesNotSensorPos {
            get {
                return ResourceManager.GetString("SheetTypesNotSensorPos", resourceCulture);
            }
        }
        
        internal static string SheetTypesNotSensorSize {
            get {
                return ResourceManager.GetString("SheetTypesNotSensorSize", resourceCulture);
            }
        }
        
        internal static string SheetTypesRAngleTag {
            get {
                return ResourceManager.GetString("SheetTypesRAngleTag", resourceCulture);
            }
        }
        
        internal static string SheetTypesSideHoleTag {
            get {
                return ResourceManager.GetString("SheetTypesSideHoleTag", resourceCulture);
            }
        }
        
        internal static string SheetTypesSingleTag {
            get {
                return ResourceManager.GetString("SheetTypesSingleTag", resourceCulture);
            }
        }
        
        internal static string SheetTypesSingleThreadTag {
            get {
                return ResourceManager.GetString("SheetTypesSingleThreadTag", resourceCulture);
            }
        }
        
        internal static string SheetTypesTagNotSpecified {
            get {
                return ResourceManager.GetString("SheetTypesTagNotSpecified", resourceCulture);
            }
        }
        
        internal static string SheetTypesVariableSizeJournalFeedBySize {
            get {
                return ResourceManager.GetString("SheetTypesVariableSizeJournalFeedBySize", resourceCulture);
            }
        }
        
        internal static string SheetTypesVariableSizeNotSensorSize {
            get {
                return ResourceManager.GetString("SheetTypesVariableSizeNotSensorSize", resourceCulture);
            }
        }
        
        internal static string StatusChangingFolderName {
            get {
                return ResourceManager.GetString("StatusChangingFolderName", resourceCulture);
            }
        }
        
        internal static string StatusChangingFolderNameCompleted {
            get {
                return ResourceManager.GetString("StatusChangingFolderNameCompleted", resourceCulture);
            }
        }
        
        internal static string StatusChangingFolderNameError {
            get {
                return ResourceManager.GetString("StatusChangingFolderNameError", resourceCulture);
            }
        }
        
        internal static string StatusChangingGroupName {
            get {
                return ResourceManager.GetString("StatusChangingGroupName", resourceCulture);
            }
        }
        
        internal static string StatusChangingGroupNameCompleted {
            get {
                return ResourceManager.GetString("StatusChangingGroupNameCompleted", resourceCulture);
            }
        }
        
        internal static string StatusChangingGroupNameError {
            get {
                return ResourceManager.GetString("StatusChangingGroupNameError", resourceCulture);
            }
        }
        
        internal static string StatusChangingRealTimePrinting {
            get {
                return ResourceManager.GetString("StatusChangingRealTimePrinting", resourceCulture);
            }
        }
        
        internal static string StatusChangingRealTimePrintingCompleted {
            get {
                return ResourceManager.GetString("StatusChangingRealTimePrintingCompleted", resourceCulture);
            }
        }
        
        internal static string StatusChangingRealTimePrintingError {
            get {
                return ResourceManager.GetString("StatusChangingRealTimePrintingError", resourceCulture);
            }
        }
        
        internal static string StatusChangingTaxRate {
            get {
                return ResourceManager.GetString("StatusChangingTaxRate", resourceCulture);
            }
        }
        
        internal static string StatusChangingTaxRateCompleted {
            get {
                return ResourceManager.GetString("StatusChangingTaxRateCompleted", resourceCulture);
            }
        }
        
        internal static string StatusChangingTaxRateError {
            get {
                return ResourceManager.GetString("StatusChangingTaxRateError", resourceCulture);
            }
        }
        
        internal static string StatusChangingTemplateName {
            get {
                return ResourceManager.GetString("StatusChangingTemplateName", resourceCulture);
            }
        }
        
        internal static string StatusChangingTemplateNameCompleted {
            get {
                return ResourceManager.GetString("StatusChangingTemplateNameCompleted", resourceCulture);
            }
        }
        
        internal static string StatusChangingTemplateNameError {
            get {
                return ResourceManager.GetString("StatusChangingTemplateNameError", resourceCulture);
            }
        }
        
        internal static string StatusSavingProject {
            get {
                return ResourceManager.GetString("StatusSavingProject", resourceCulture);
            }
        }
        
        internal static string StatusSavingProjectCompleted {
            get {
                return ResourceManager.GetString("StatusSavingProjectCompleted", resourceCulture);
            }
        }
        
        internal static string StatusSavingProjectError {
            get {
                return ResourceManager.GetString("StatusSavingProjectError", resourceCulture);
            }
        }
        
        internal static string TableConsoleDataFormat {
            get {
                return ResourceManager.GetString("TableConsoleDataFormat", resourceCulture);
            }
        }
        
        internal static string TelriviaAppStorage {
            get {
                return ResourceManager.GetString("TelriviaAppStorage", resourceCulture);
            }
        }
        
        internal static string TextMergeCategoryLarge {
            get {
                return ResourceManager.GetString("TextMergeCategoryLarge", resourceCulture);
            }
        }
        
        internal static string TextMergeCategoryMiddle {
            get {
                return ResourceManager.GetString("TextMergeCategoryMiddle", resourceCulture);
            }
        }
        
        internal static string TextMergeCategorySmall {
            get {
                return ResourceManager.GetString("TextMergeCategorySmall", resourceCulture);
            }
        }
        
        internal static string TextMergeContainerMaster {
            get {
                return ResourceManager.GetString("TextMergeContainerMaster", resourceCulture);
            }
        }
        
        internal static string TextMergeLayoutName {
            get {
                return ResourceManager.GetString("TextMergeLayoutName", resourceCulture);
            }
        }
        
        internal static string TextMergeLayoutNo {
            get {
                return ResourceManager.GetString("TextMergeLayoutNo", resourceCulture);
            }
        }
        
        internal static string TextMergeSearchName {
            get {
                return ResourceManager.GetString("TextMergeSearchName", resourceCulture);
            }
        }
        
        internal static string TextUseageTypesDefault {
            get {
                return ResourceManager.GetString("TextUseageTypesDefault", resourceCulture);
            }
        }
        
        internal static string TextUseageTypesFixed {
            get {
                return ResourceManager.GetString("TextUseageTypesFixed", resourceCulture);
            }
        }
        
        internal static string TimeFormatAMDesignator {
            get {
                return ResourceManager.GetString("TimeFormatAMDesignator", resourceCulture);
            }
        }
        
        internal static string TimeFormatPMDesignator {
            get {
                return ResourceManager.GetString("TimeFormatPMDesignator", resourceCulture);
            }
        }
        
        internal static string TitleSaveProjectFile {
            get {
                return ResourceManager.GetString("TitleSaveProjectFile", resourceCulture);
            }
        }
        
        internal static string UnderOfBorder {
            get {
                return ResourceManager.GetString("UnderOfBorder", resourceCulture);
            }
        }
        
        internal static string UnitDot {
            get {
                return ResourceManager.GetString("UnitDot", resourceCulture);
            }
        }
        
        internal static string UnitInch {
            get {
                return ResourceManager.GetString("UnitInch", resourceCulture);
            }
        }
        
        internal static string UnitMillimeter {
            get {
                return ResourceManager.GetString("UnitMillimeter", resourceCulture);
            }
        }
        
        internal static string UpperOfBorder {
            get {
                return ResourceManager.GetString("UpperOfBorder", resourceCulture);
            }
        }
        
        internal static string UserDefined {
            get {
                return ResourceManager.GetString("UserDefined", resourceCulture);
            }
        }
        
        internal static string VerticalAlignmentTypesBottom {
            get {
                return ResourceManager.GetString("VerticalAlignmentTypesBottom", resourceCulture);
            }
        }
        
        internal static string VerticalAlignmentTypesLeft {
            get {
                return ResourceManager.GetString("VerticalAlignmentTypesLeft", resourceCulture);
            }
        }
        
        internal static string VerticalAlignmentTypesMiddle {
            get {
                return ResourceManager.GetString("VerticalAlignmentTypesMiddle", resourceCulture);
            }
        }
        
        internal static string VerticalAlignmentTypesRight {
            get {
                return ResourceManager.GetString("VerticalAlignmentTypesRight", resourceCulture);
            }
        }
        
        internal static string VerticalAlignmentTypesTop {
            get {
                return ResourceManager.GetString("VerticalAlignmentTypesTop", resourceCulture);
            }
        }
        
        internal static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
