using System;
using System.Xml.Serialization;

namespace DalleTro.Files {
	/// <summary>
	/// Beschreibung der an diese Eingabeliste gebundene komplexe OrganisationsCheckboxen.
	/// </summary>
	[Serializable]
	[XmlType(TypeName = "InputSmartDisplay")]
	public class LayoutFileInputSmartDisplay : System.MarshalByRefObject, System.ICloneable {
		/// <summary>
		/// Name des Gruppenfelds, für das ein SmartDisplay dargestellt bzw. geändert wird
		/// </summary>
		[XmlElement(ElementName="FieldName")]
		public string FieldName;
		/// <summary>
		/// legt fest, ob das Checkbox-Feld editierbar oder nicht sichtbar ist
		/// </summary>
		[XmlElement(ElementName="DisplayMode")]
		public DisplayModeTypes DisplayMode;
		
		public LayoutFileInputSmartDisplay() {
			// Defaults keep FieldName non-null and DisplayMode at DontCare when the XML omits
			// either element.
			this.FieldName = string.Empty; this.DisplayMode = DisplayModeTypes.DontCare;
		}
		
		public object Clone() {
			// The copy is shallow, but both fields are a string and an enum, so it shares nothing
			// mutable. Passing false gives the clone no remoting identity of its own.
			LayoutFileInputSmartDisplay inputInstructionInfo = (LayoutFileInputSmartDisplay)this.MemberwiseClone(false);
			return inputInstructionInfo;
		}
	}
}
