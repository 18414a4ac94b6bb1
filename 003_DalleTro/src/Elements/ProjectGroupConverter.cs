/*
 * Shapes how project-group properties appear in a property grid. For a ProjectGroup's Name
 * property, it sets the read-only state from IsEnabledName and picks a folder-name or group-name
 * caption from the group's finder. Any other property, or a value that is not a ProjectGroup, goes
 * to the base converter unchanged.
 */
namespace DalleTro.Elements
{
    using System.ComponentModel;

    using DalleTro.Finder;
    using DalleTro.Language;
    using DalleTro.PropertyDisplay;

    using DalleTro.Projects;

    public class ProjectGroupConverter : ProjectBaseConverter
    {
        #region メソッド

        /// <summary>
        /// Adds nothing to the base check, so every property stays as browsable as the base
        /// converter decides.
        /// </summary>
        public override bool IsBrowsableProperty(object value, PropertyDescriptor propertyDescriptor)
        {
            return base.IsBrowsableProperty(value, propertyDescriptor);
        }

        public override void ChangePropertyDescription(object value, DynamicPropertyDescriptor propertyDescriptor)
        {
            var item = value as ProjectGroup;
            if (item == null)
            {
                base.ChangePropertyDescription(value, propertyDescriptor);
                return;
            }
            switch (propertyDescriptor.Name)
            {
                case "Name": // グループ名 / フォルダ名
                    propertyDescriptor.SetReadOnly(!item.IsEnabledName);
                    var finder = item.ProjectFinder;
                    // A missing finder makes this false, so a group without one is captioned as a
                    // group name.
                    var isFolder = finder?.IsCategorySupported == true;
                    var displayByString = isFolder ? DisplayString.DisplayNameFolderName : DisplayString.DisplayNameGroupName;
                    propertyDescriptor.SetDisplayName(displayByString);
                    break;

                default:
                    base.ChangePropertyDescription(value, propertyDescriptor);
                    break;
            }
        }
        #endregion メソッド
    }
}
