/*
 * Each tool has an explicit number, so Unknown sits at 6 among the tools rather than at the end,
 * and values stay fixed if the members are reordered.
 */
namespace DalleTro
{
    /// <summary>
    /// ツール種別
    /// </summary>
    public enum ToolTypes
    {
        SylaRio = 0,
        FITool = 1,
        BarlabeTempoTool = 2,
        SmaPriDesigner = 3,
        ELabeDesigner = 4,
        Lite7sPrinter = 5,
        Unknown = 6,
        LorveVelSqlite = 7,
        Syvoza = 8,
        KEYENCE_TK123 = 9,
        EfoSigner = 10,
    }
}
