/*
 * Records one graphic registered in a project, with its number, path and name, serialized as an
 * XML element named Graphic. Clone makes a field-by-field copy and then clears the path, so a copy
 * keeps the number and name but starts with an empty path.
 */
using System;
namespace DalleTro.Files {
    [System.Serializable]
    [System.Xml.Serialization.XmlType(TypeName="Graphic", IncludeInSchema=true)]
    public class ProjectFileGraphic : MarshalByRefObject, ICloneable{
        [System.Xml.Serialization.XmlElement(ElementName="No")]
        public int No;
        [System.Xml.Serialization.XmlElement(ElementName="Path")]
        public string Path;
        [System.Xml.Serialization.XmlElement(ElementName="Name")]
        public string Name;

        public ProjectFileGraphic() : base() {
            this.No = 0;
            this.Path = string.Empty;
            this.Name = string.Empty;
        }

        public object Clone() {
            ProjectFileGraphic ret = (ProjectFileGraphic)this.MemberwiseClone(false);
            ret.Path = string.Empty;
            return ret;
        }
    }
}
