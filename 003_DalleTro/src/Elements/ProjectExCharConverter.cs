/*
 * Controls how a ProjectExChar's properties appear in a property grid. Its "No" property is shown
 * only when the object has a ProjectFinder that reports a standard project, and it is made
 * read-only whenever IsEnabledNo is false. Any other object or property falls back to
 * ProjectBaseConverter.
 */
using System.ComponentModel;

using DalleTro.Projects;
using DalleTro.PropertyDisplay;
namespace DalleTro.Elements
{
  public class ProjectExCharConverter : ProjectBaseConverter
  {
    public override bool IsBrowsableProperty(
      object value,
      PropertyDescriptor propertyDescriptor)
    {
      ProjectExChar ex = value as ProjectExChar;
      if (ex == null)
      {
        return base.IsBrowsableProperty(value, propertyDescriptor);
      }

      switch (propertyDescriptor.Name)
      {
        case "No":
          // A missing ProjectFinder hides No instead of dereferencing null on the next line.
          if (ex.ProjectFinder == null)
          {
            return false;
          }
          return ex.ProjectFinder.IsStandardProject;

        default:
          return base.IsBrowsableProperty(value, propertyDescriptor);
      }

    }

    public override void ChangePropertyDescription(
      object value,
      DynamicPropertyDescriptor propertyDescriptor)
    {
      ProjectExChar ex = value as ProjectExChar;
      if (ex == null)
      {
        base.ChangePropertyDescription(value, propertyDescriptor);
        return;
      }
      switch (propertyDescriptor.Name)
      {
        case "No":
          propertyDescriptor.SetReadOnly(!ex.IsEnabledNo);
          break;
        default:
          base.ChangePropertyDescription(value, propertyDescriptor);
          break;
      }
    }
  }
}
