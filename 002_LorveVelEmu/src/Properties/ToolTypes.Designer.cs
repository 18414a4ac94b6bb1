namespace LorveVelEmu.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "6.0.0.0")]
    public enum ToolTypes {
        SylaRio = 0,
        FITool = 1,
        BarlabeTempoTool = 2,
        SmaPriDesigner = 3,
        ELabeDesigner = 4,
    }
}
