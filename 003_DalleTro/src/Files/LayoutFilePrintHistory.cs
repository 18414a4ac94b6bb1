/*
 * A list of print history items serialized as PrintHistory with Item elements; Clone gives the
 * copy its own list holding a clone of each item.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace DalleTro.Files {
	[XmlType(TypeName = "PrintHistory")]
	[Serializable]
	public class LayoutFilePrintHistory : MarshalByRefObject, ICloneable {
		[XmlArrayItem(Type = typeof(LayoutFilePrintHistoryItem), ElementName="Item")]
		public List<LayoutFilePrintHistoryItem> Items;

		public LayoutFilePrintHistory() {
			this.Items = new List<LayoutFilePrintHistoryItem>();
		}

		#region ICloneable メンバ

		public object Clone() {
			LayoutFilePrintHistory obj = (LayoutFilePrintHistory)MemberwiseClone(false);

			// A null Items list stays null in the copy, because MemberwiseClone copied the
			// reference.
			if (this.Items != null) {
				obj.Items = new List<LayoutFilePrintHistoryItem>();
				foreach (LayoutFilePrintHistoryItem item in this.Items) {
					obj.Items.Add((LayoutFilePrintHistoryItem)item.Clone());
				}
			}

			return obj;
		}
		#endregion
	}
}
