/*
 * Enumerates five tool types; SylaRio is the zero-valued first member.
 */
namespace SylaRio.Properties
{
    public enum ToolTypes
    {
        SylaRio,
        FITool,
        BarlabeTempoTool,
        SmaPriDesigner,
        ELabeDesigner,
    }
}
