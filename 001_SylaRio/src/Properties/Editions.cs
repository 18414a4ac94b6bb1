/*
 * Two editions: Standard, the zero value, and Professional.
 */
namespace SylaRio.Properties
{
    public enum Editions
    {
        Standard,
        Professional,
    }
}
