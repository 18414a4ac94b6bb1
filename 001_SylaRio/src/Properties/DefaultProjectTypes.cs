/*
 * Three default project kinds; NoProject is the last value.
 */
namespace SylaRio.Properties
{
    public enum DefaultProjectTypes
    {
        PresetTable,
        StandardLayout,
        NoProject,
    }
}
