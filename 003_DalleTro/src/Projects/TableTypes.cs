/*
 * Lists the kinds of tables a project can hold, ten values in all.
 */
namespace DalleTro.Projects
{
    public enum TableTypes
    {
        Entry,
        User,
        System,
        Graphic,
        External,
        Embedded,
        Text,
        Resource,
        Preset,
        PresetEditable,
    }
}
