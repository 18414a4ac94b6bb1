/*
 * Kinds of edit operation, such as changing, adding, removing, moving and importing items.
 */
namespace DalleTro.Elements
{
    public enum OperationType
    {
        Change,
        Add,
        Remove,
        mmdotChange,
        Upper,
        Lower,
        Move,
        SettingsChange,
        Import,
        InputFieldNameChange,
        TableChange,
    }
}
