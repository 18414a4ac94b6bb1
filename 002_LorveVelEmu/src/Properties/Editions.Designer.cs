namespace LorveVelEmu.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "6.0.0.0")]
    public enum Editions {
        Standard = 0,
        Professional = 1,
    }
}
