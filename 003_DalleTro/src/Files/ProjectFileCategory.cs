/*
 * A named category with nested subcategories, forming a tree stored in XML as nested Category
 * elements. Clone copies the whole tree.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DalleTro.Files
{
	#region "ProjectFile.CategoryRegistration"

	[Serializable]
	[XmlType(TypeName="Category")]
	public class ProjectFileCategory : MarshalByRefObject, ICloneable
	{
		/// <summary>
		/// 分類名
		/// </summary>
		[XmlElement(ElementName="Name")]
		public string Name;

		/// <summary>
		/// サブ分類の一覧
		/// </summary>
		[XmlArrayItem(Type=typeof(ProjectFileCategory), ElementName="Category")]
		public List<ProjectFileCategory> SubCategories;

		public ProjectFileCategory()
			: base()
		{
			Name = string.Empty;
			SubCategories = new List<ProjectFileCategory>();
		}

		/// <summary>
		/// コピーを作成します。
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			ProjectFileCategory category = (ProjectFileCategory)MemberwiseClone(false);

			if (SubCategories != null)
			{
				category.SubCategories = new List<ProjectFileCategory>();
				foreach (ProjectFileCategory subCategory in SubCategories)
				{
					// Null entries are kept as null, so the copied list has the same length and
					// positions as the original.
					if (subCategory == null)
					{
						category.SubCategories.Add(null);
						continue;
					}

					// The recursion copies every level, so no node is shared with the original
					// tree.
					ProjectFileCategory newSubCategory = (ProjectFileCategory)subCategory.Clone();
					category.SubCategories.Add(newSubCategory);
				}
			}

			return category;
		}
	}

	#endregion
}
