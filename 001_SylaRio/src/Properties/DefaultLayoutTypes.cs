/*
 * Two default layout kinds: Template, the zero value, and Layout.
 */
namespace SylaRio.Properties
{
    public enum DefaultLayoutTypes
    {
        Template,
        Layout,
    }
}
