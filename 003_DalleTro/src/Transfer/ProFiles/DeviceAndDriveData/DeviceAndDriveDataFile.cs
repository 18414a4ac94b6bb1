/*
 * XML root element of a device-and-drive transfer profile, with the target directory stored as a
 * DirectoryPath child element. The constructor sets both strings to empty. ToString adds the
 * localized transfer type name in brackets after the profile name, and Clone relies on the base
 * class's MemberwiseClone(false).
 */
using DalleTro.Language;
using DalleTro.Transfer.ProFiles.BaseData;
using System;
using System.Xml.Serialization;

namespace DalleTro.Transfer.ProFiles.DeviceAndDriveData
{
	/// <summary>
	/// デバイス & ドライブ派ファイルに対応するクラス
	///	プロファイルxmlファイルのルート要素(<DeviceAndDriveDataFile ... >)
	/// </summary>
	[Serializable]
	[XmlType("DeviceAndDriveDataFile")]
	public class DeviceAndDriveDataFile : ProFileBaseDataFile
	{
		/// <summary>
		/// 転送先ディレクトリのパス
		/// </summary>
		[XmlElement(ElementName = "DirectoryPath")]
		public string DirectoryPath;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public DeviceAndDriveDataFile() : base()
		{
			ProFileName = string.Empty;
			DirectoryPath = string.Empty;
		}

		/// <summary>
		/// 文字列表現の取得
		/// </summary>
		/// <returns>文字列表現</returns>
		public override string ToString()
		{
			return ProFileName + "(" + DisplayString.DeviceAndDrive + ")";
		}

		/// <summary>
		/// ヘッダ文字列の取得
		/// </summary>
		public static string TransferTypeString()
		{
			return DisplayString.DeviceAndDrive;
		}

		/// <summary>
		/// クローン
		/// </summary>
		public override object Clone()
		{
			DeviceAndDriveDataFile cloneClass;

			// The copy is cast back to this type, so Clone returns a DeviceAndDriveDataFile.
			cloneClass = (DeviceAndDriveDataFile)base.MemberwiseClone(false);

			return cloneClass;
		}
	}
}
