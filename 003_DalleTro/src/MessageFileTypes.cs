/*
 * Identifies which kind of file a message concerns; None, value 0, means no file.
 */
namespace DalleTro
{
    /// <summary>
    /// メッセージ対象ファイル種別
    /// </summary>
    public enum MessageFileTypes
    {
        None = 0,
        Project = 1,
        PresetTable = 2,
        PresetLayout = 3,
        Template = 4,
        Layout = 5,
        Preset = 6,
        Table = 7,
        Graphic = 8,
        ExChar = 9,
    }
}
