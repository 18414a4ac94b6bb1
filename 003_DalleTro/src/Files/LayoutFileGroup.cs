/*
 * A named node in an XML-serialized tree of groups, holding item names and child groups. Clone
 * returns a deep copy, so changing the copy's arrays or subgroups leaves the original untouched.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using DalleTro.PrinterInfos;
using DalleTro.Edit;
using DalleTro.Elements;

namespace DalleTro.Files {
	[Serializable]
		[XmlType( TypeName = "Group" )]
	public class LayoutFileGroup : MarshalByRefObject, ICloneable {
		[XmlElement( ElementName = "Name" )]
		public string Name;
		[XmlArray( ElementName="Items" )]
		[XmlArrayItem( Type = typeof( string ) , ElementName = "ItemName" )]
		public string[] ItemNames;
		[XmlArray(ElementName="Groups")]
		public LayoutFileGroup[] Groups;

		public LayoutFileGroup() {
			this.Name = string.Empty;
			this.ItemNames = new string[0];
			this.Groups = new LayoutFileGroup[0];
		}

		#region ICloneable メンバ

		public object Clone() {
			// MemberwiseClone copies Name and, for now, the array references, so a null array
			// stays null in the copy.
			LayoutFileGroup obj = (LayoutFileGroup)this.MemberwiseClone(false);
			if (this.ItemNames != null) {
				obj.ItemNames = new string[this.ItemNames.Length];
				this.ItemNames.CopyTo(obj.ItemNames, 0);
			}

			if (this.Groups != null) {
				obj.Groups = new LayoutFileGroup[this.Groups.Length];
				for (int iGroup = 0; iGroup < this.Groups.Length; iGroup++) {
					LayoutFileGroup group = this.Groups[iGroup];
					if (group == null) {
						obj.Groups[iGroup] = null;
					}
					else {
						// Each subgroup is cloned recursively, and a null entry stays null at the
						// same index.
						obj.Groups[iGroup] = group.Clone() as LayoutFileGroup;
					}
				}
			}

			return obj;
		}
		#endregion
	}
}
