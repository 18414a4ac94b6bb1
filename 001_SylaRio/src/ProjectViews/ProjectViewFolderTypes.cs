/*
 * Enumerates the folder kinds reported by IProjectView.SelectedFolder, with None as the zero
 * value.
 */
namespace SylaRio.ProjectViews
{
    public enum ProjectViewFolderTypes
    {
        None,
        Project,
        Category,
        PresetLayout,
        Template,
        GroupList,
        LayoutList,
        TemplateGroup,
        LayoutGroup,
        Table,
        Graphic,
        ExChar,
        Internal,
    }
}
