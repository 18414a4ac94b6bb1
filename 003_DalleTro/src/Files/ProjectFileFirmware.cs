/*
 * Holds the firmware information of a project file, a version string, a path and a file list
 * serialized as XML, and supports copying it.
 */
using System;
using System.Xml.Serialization;

using DalleTro.PrinterInfos;

namespace DalleTro.Files
{
	/// <summary>
	/// プロジェクトファイル(*.kbt)のファームウェア情報を格納するクラスです。
	/// </summary>
	[Serializable]
	[XmlType(TypeName="Firmware", IncludeInSchema = true)]
	public class ProjectFileFirmware : MarshalByRefObject, ICloneable
	{
		[XmlElement(ElementName = "Version")]
		public string Version;
		[XmlElement(ElementName = "Path")]
		public string Path;
		[XmlArray(ElementName = "File")]
		public string[]	Files;
	
		/// <summary>
		/// 標準のコンストラクタです
		/// </summary>
		public ProjectFileFirmware()
		{
			Version = string.Empty;
			Path = string.Empty;
			// Files starts as an empty array rather than null, so code reading it can loop over it
			// without a null check.
			this.Files = new string[0];
		}
		/// <summary>
		/// インスタンスの複製を作成します。
		/// </summary>
		/// <returns>このインスタンスの複製</returns>
		public object Clone()
		{
			// The copy gets an empty Path. Files is copied into a new array so that changing an
			// element of one instance does not affect the other.
			ProjectFileFirmware firmware = (ProjectFileFirmware)MemberwiseClone(false);
			firmware.Path = string.Empty;
			if (this.Files != null)
			{
				firmware.Files = new string[this.Files.Length];
				for (int i = 0; i < this.Files.Length; i++)
				{
					firmware.Files[i] = this.Files[i];
				}
			}
			return firmware;
		}
	}
}
