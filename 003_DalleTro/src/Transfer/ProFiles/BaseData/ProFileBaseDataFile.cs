/*
 * Serializable XML base record for a transfer profile that holds only the profile name.
 */
using System;
using System.Xml.Serialization;

namespace DalleTro.Transfer.ProFiles.BaseData
{
    [Serializable]
    [XmlType(TypeName="ProFileBaseDataFile")]
    public class ProFileBaseDataFile : MarshalByRefObject,ICloneable
    {
        /// <summary>プロファイル名称</summary>
        [XmlElement(ElementName = "ProFileName")]
        public string ProFileName;           // BASE_DATA_FILE_INFO_NODE_PROFILE_NAME

        public virtual object Clone()
        {
            // Shallow copy; passing false gives the copy its own remoting identity.
            ProFileBaseDataFile clone = (ProFileBaseDataFile)this.MemberwiseClone (false);

            return clone;
        }
    }
}
