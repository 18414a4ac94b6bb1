/*
 * Distinguishes whether a file notification marks a forced or an optional update.
 */
namespace DalleTro.Transfer.Sas
{
    public enum FileNotificationTypes
    {
        ForcedUpdate,
        OptionalUpdate,
    }
}
