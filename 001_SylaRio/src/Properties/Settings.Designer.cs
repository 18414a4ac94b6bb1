namespace SylaRio.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "6.0.0.0")]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AllPrinter {
            get {
                return ((bool)(this["AllPrinter"]));
            }
            set {
                this["AllPrinter"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AllowToReferPrinterNo {
            get {
                return ((bool)(this["AllowToReferPrinterNo"]));
            }
            set {
                this["AllowToReferPrinterNo"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AllowToSaveNonArchiveProject {
            get {
                return ((bool)(this["AllowToSaveNonArchiveProject"]));
            }
            set {
                this["AllowToSaveNonArchiveProject"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AvailableExternalDataImport {
            get {
                return ((bool)(this["AvailableExternalDataImport"]));
            }
            set {
                this["AvailableExternalDataImport"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SettingsSerializeAsAttribute(global::System.Configuration.SettingsSerializeAs.Xml)]
        public global::DalleTro.PrinterInfos.PrinterBarcodeWizardInfo BarcodeWizardInfo {
            get {
                return ((global::DalleTro.PrinterInfos.PrinterBarcodeWizardInfo)(this["BarcodeWizardInfo"]));
            }
            set {
                this["BarcodeWizardInfo"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CommandOutputArchiveDirectory {
            get {
                return ((string)(this["CommandOutputArchiveDirectory"]));
            }
            set {
                this["CommandOutputArchiveDirectory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CommandOutputFtpServerAddress {
            get {
                return ((string)(this["CommandOutputFtpServerAddress"]));
            }
            set {
                this["CommandOutputFtpServerAddress"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CommandOutputFtpServerUserName {
            get {
                return ((string)(this["CommandOutputFtpServerUserName"]));
            }
            set {
                this["CommandOutputFtpServerUserName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CryptoCommandOutputFtpServerPassword {
            get {
                return ((string)(this["CryptoCommandOutputFtpServerPassword"]));
            }
            set {
                this["CryptoCommandOutputFtpServerPassword"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CommandOutputFtpServerEnableSsl {
            get {
                return ((bool)(this["CommandOutputFtpServerEnableSsl"]));
            }
            set {
                this["CommandOutputFtpServerEnableSsl"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Server")]
        public global::DalleTro.Transfer.FtpUploadTypes CommandOutputFtpUploadType {
            get {
                return ((global::DalleTro.Transfer.FtpUploadTypes)(this["CommandOutputFtpUploadType"]));
            }
            set {
                this["CommandOutputFtpUploadType"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CommandOutputFtpDirectory {
            get {
                return ((string)(this["CommandOutputFtpDirectory"]));
            }
            set {
                this["CommandOutputFtpDirectory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SdCard")]
        public global::DalleTro.CommandBuilder.CommandOutputTypes CommandOutputType {
            get {
                return ((global::DalleTro.CommandBuilder.CommandOutputTypes)(this["CommandOutputType"]));
            }
            set {
                this["CommandOutputType"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Culture {
            get {
                return ((string)(this["Culture"]));
            }
            set {
                this["Culture"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int CurrencySymbol {
            get {
                return ((int)(this["CurrencySymbol"]));
            }
            set {
                this["CurrencySymbol"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SylaRio")]
        public string DefaultDocumentFolder {
            get {
                return ((string)(this["DefaultDocumentFolder"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DefaultLayout {
            get {
                return ((int)(this["DefaultLayout"]));
            }
            set {
                this["DefaultLayout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("StandardLayout")]
        public global::SylaRio.Properties.DefaultProjectTypes DefaultProjectType {
            get {
                return ((global::SylaRio.Properties.DefaultProjectTypes)(this["DefaultProjectType"]));
            }
            set {
                this["DefaultProjectType"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DefaultToolBarStandardVisible {
            get {
                return ((bool)(this["DefaultToolBarStandardVisible"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DefaultToolBarAdjustmentVisible {
            get {
                return ((bool)(this["DefaultToolBarAdjustmentVisible"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DefaultToolBarLayoutViewVisible {
            get {
                return ((bool)(this["DefaultToolBarLayoutViewVisible"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DefaultToolBarFontVisible {
            get {
                return ((bool)(this["DefaultToolBarFontVisible"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DefaultToolBarFaceAndAlignmentVisible {
            get {
                return ((bool)(this["DefaultToolBarFaceAndAlignmentVisible"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DefaultToolBarLayoutObjectVisible {
            get {
                return ((bool)(this["DefaultToolBarLayoutObjectVisible"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DefaultStatusBarVisible {
            get {
                return ((bool)(this["DefaultStatusBarVisible"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DisplayGrid {
            get {
                return ((bool)(this["DisplayGrid"]));
            }
            set {
                this["DisplayGrid"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Blue")]
        public global::System.Drawing.Color DomainBorderColor {
            get {
                return ((global::System.Drawing.Color)(this["DomainBorderColor"]));
            }
            set {
                this["DomainBorderColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("LightPink")]
        public global::System.Drawing.Color InvalidAreaColor {
            get {
                return ((global::System.Drawing.Color)(this["InvalidAreaColor"]));
            }
            set {
                this["InvalidAreaColor"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Standard")]
        public global::SylaRio.Properties.Editions Edition {
            get {
                return ((global::SylaRio.Properties.Editions)(this["Edition"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool EmbeddingFontLicenseCheck {
            get {
                return ((bool)(this["EmbeddingFontLicenseCheck"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string EraName {
            get {
                return ((string)(this["EraName"]));
            }
            set {
                this["EraName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int EraAdditionalValue {
            get {
                return ((int)(this["EraAdditionalValue"]));
            }
            set {
                this["EraAdditionalValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PassiveMode")]
        public global::DalleTro.Transfer.FtpTransferModes FtpTransferMode {
            get {
                return ((global::DalleTro.Transfer.FtpTransferModes)(this["FtpTransferMode"]));
            }
            set {
                this["FtpTransferMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string GraphicInitialDirectory {
            get {
                return ((string)(this["GraphicInitialDirectory"]));
            }
            set {
                this["GraphicInitialDirectory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string GraphicSampleDirectory {
            get {
                return ((string)(this["GraphicSampleDirectory"]));
            }
            set {
                this["GraphicSampleDirectory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public double GridIntervalX {
            get {
                return ((double)(this["GridIntervalX"]));
            }
            set {
                this["GridIntervalX"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public double GridIntervalY {
            get {
                return ((double)(this["GridIntervalY"]));
            }
            set {
                this["GridIntervalY"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("HelpInfo.xml")]
        public string HelpInfoFileName {
            get {
                return ((string)(this["HelpInfoFileName"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public float IncreaseLargeRate {
            get {
                return ((float)(this["IncreaseLargeRate"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public float MinLargeRate {
            get {
                return ((float)(this["MinLargeRate"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800")]
        public float MaxLargeRate {
            get {
                return ((float)(this["MaxLargeRate"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ja")]
        public string InstalledCulture {
            get {
                return ((string)(this["InstalledCulture"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool InstalledForJapan {
            get {
                return ((bool)(this["InstalledForJapan"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool JapanesePrinter {
            get {
                return ((bool)(this["JapanesePrinter"]));
            }
            set {
                this["JapanesePrinter"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InternationalPrinter {
            get {
                return ((bool)(this["InternationalPrinter"]));
            }
            set {
                this["InternationalPrinter"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsOutPutRelativeFilesToCALVELIXWhenSaveProjectFile {
            get {
                return ((bool)(this["IsOutPutRelativeFilesToCALVELIXWhenSaveProjectFile"]));
            }
            set {
                this["IsOutPutRelativeFilesToCALVELIXWhenSaveProjectFile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsShowPresetTableWhenCreateProjectByELabeDesignner {
            get {
                return ((bool)(this["IsShowPresetTableWhenCreateProjectByELabeDesignner"]));
            }
            set {
                this["IsShowPresetTableWhenCreateProjectByELabeDesignner"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastOutputPrinterName {
            get {
                return ((string)(this["LastOutputPrinterName"]));
            }
            set {
                this["LastOutputPrinterName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastProjectDirectory {
            get {
                return ((string)(this["LastProjectDirectory"]));
            }
            set {
                this["LastProjectDirectory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point PresetDataWindowLocation {
            get {
                return ((global::System.Drawing.Point)(this["PresetDataWindowLocation"]));
            }
            set {
                this["PresetDataWindowLocation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Size PresetDataWindowSize {
            get {
                return ((global::System.Drawing.Size)(this["PresetDataWindowSize"]));
            }
            set {
                this["PresetDataWindowSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState PresetDataWindowState {
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["PresetDataWindowState"]));
            }
            set {
                this["PresetDataWindowState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point PresetTableDataWindowLocation {
            get {
                return ((global::System.Drawing.Point)(this["PresetTableDataWindowLocation"]));
            }
            set {
                this["PresetTableDataWindowLocation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Size PresetTableDataWindowSize {
            get {
                return ((global::System.Drawing.Size)(this["PresetTableDataWindowSize"]));
            }
            set {
                this["PresetTableDataWindowSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState PresetTableDataWindowState {
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["PresetTableDataWindowState"]));
            }
            set {
                this["PresetTableDataWindowState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point StringTableWindowLocation {
            get {
                return ((global::System.Drawing.Point)(this["StringTableWindowLocation"]));
            }
            set {
                this["StringTableWindowLocation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Size StringTableWindowSize {
            get {
                return ((global::System.Drawing.Size)(this["StringTableWindowSize"]));
            }
            set {
                this["StringTableWindowSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState StringTableWindowState {
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["StringTableWindowState"]));
            }
            set {
                this["StringTableWindowState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("List")]
        public global::SylaRio.PresetInputModes PresetInputMode {
            get {
                return ((global::SylaRio.PresetInputModes)(this["PresetInputMode"]));
            }
            set {
                this["PresetInputMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NotSet")]
        public global::DalleTro.PrinterFontUnit PrinterFontUnit {
            get {
                return ((global::DalleTro.PrinterFontUnit)(this["PrinterFontUnit"]));
            }
            set {
                this["PrinterFontUnit"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int ProjectViewType {
            get {
                return ((int)(this["ProjectViewType"]));
            }
            set {
                this["ProjectViewType"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SasTransferSettings {
            get {
                return ((string)(this["SasTransferSettings"]));
            }
            set {
                this["SasTransferSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SaveBackupWhenBuild {
            get {
                return ((bool)(this["SaveBackupWhenBuild"]));
            }
            set {
                this["SaveBackupWhenBuild"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Splash.png")]
        public string SplashImageFileName {
            get {
                return ((string)(this["SplashImageFileName"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool StartupFirst {
            get {
                return ((bool)(this["StartupFirst"]));
            }
            set {
                this["StartupFirst"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public decimal TaxRate {
            get {
                return ((decimal)(this["TaxRate"]));
            }
            set {
                this["TaxRate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("8")]
        public decimal TaxRate2 {
            get {
                return ((decimal)(this["TaxRate2"]));
            }
            set {
                this["TaxRate2"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public decimal DiscountRate {
            get {
                return ((decimal)(this["DiscountRate"]));
            }
            set {
                this["DiscountRate"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("40")]
        public int ToolTipLineLength {
            get {
                return ((int)(this["ToolTipLineLength"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SylaRio")]
        public global::SylaRio.Properties.ToolTypes ToolType {
            get {
                return ((global::SylaRio.Properties.ToolTypes)(this["ToolType"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int TransferProFileCountMax {
            get {
                return ((int)(this["TransferProFileCountMax"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string TransferProFileName {
            get {
                return ((string)(this["TransferProFileName"]));
            }
            set {
                this["TransferProFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DeviceAndDrive")]
        public global::DalleTro.Transfer.TransferTypes TransferType {
            get {
                return ((global::DalleTro.Transfer.TransferTypes)(this["TransferType"]));
            }
            set {
                this["TransferType"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NotSet")]
        public global::DalleTro.MeasureTypes UnitOfLength {
            get {
                return ((global::DalleTro.MeasureTypes)(this["UnitOfLength"]));
            }
            set {
                this["UnitOfLength"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseMediaDisplay {
            get {
                return ((bool)(this["UseMediaDisplay"]));
            }
            set {
                this["UseMediaDisplay"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UsePeripheralDeviceMenu {
            get {
                return ((bool)(this["UsePeripheralDeviceMenu"]));
            }
            set {
                this["UsePeripheralDeviceMenu"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseWindowsFont {
            get {
                return ((bool)(this["UseWindowsFont"]));
            }
            set {
                this["UseWindowsFont"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool VisibleSelectDefaultLayout {
            get {
                return ((bool)(this["VisibleSelectDefaultLayout"]));
            }
            set {
                this["VisibleSelectDefaultLayout"] = value;
            }
        }
    }
}
