/*
 * Keeps the list of transfer profiles (SAS, FTP and device/drive entries) in a
 * TransferProFileDatas object and moves it to and from XML with XmlSerializer. Load and Save use a
 * fixed file under the application's common data folder, while Import and Export use a path from
 * the caller; both writers reset FileVersion to 0 before serializing. The Add, Change, Delete and
 * Move wrappers first create an empty Datas when it is null. Clone gives the copy its own
 * container filled with each entry's Clone().
 */
using DalleTro.Transfer.ProFiles.BaseData;
using DalleTro.Transfer.ProFiles.DeviceAndDriveData;
using DalleTro.Transfer.ProFiles.FtpData;
using DalleTro.Transfer.ProFiles.SasData;

using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

using System.Collections.Generic;


namespace DalleTro.Transfer.ProFiles
{
	public class TransferProFile : ICloneable
	{
		/// <summary>
		/// Reads the shared profile file on construction; a missing file yields an empty list and
		/// creates its folder.
		/// </summary>
		public TransferProFile()
		{
			Load();
		}
		/// <summary>
		/// Unlike the default constructor, parse errors reach the caller instead of being shown in
		/// a message box.
		/// </summary>
		public TransferProFile(string filePath)
		{
			try
			{
				Import(filePath);
			}
			catch (Exception)
			{
				throw;
			}
		}

		public void Load()
		{
			string filePath = Path.Combine(Application.CommonAppDataPath, RelativeFilePath);
			string directoryPath = Path.GetDirectoryName(filePath);
			string fileName = Path.GetFileName(filePath);
			
			// A parse failure is shown to the user and replaced by an empty list, so the next Save
			// writes that empty list over the unreadable file.
			if (File.Exists(filePath))
			{
				try
				{
					using (StreamReader reader = new StreamReader(filePath))
					{
						XmlSerializer serializer = new XmlSerializer(typeof(TransferProFileDatas));
						Datas = (TransferProFileDatas)serializer.Deserialize(reader);
					}
				}
				catch (Exception exc)
				{
					Datas = new TransferProFileDatas();
					MessageBox.Show(exc.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			else
			{
				// The folder is created now so a later Save can write the file there.
				string filePath2 = Path.Combine(Application.CommonAppDataPath, RelativeFilePath);
				string directoryPath2 = Path.GetDirectoryName(filePath2);
				if (!Directory.Exists(directoryPath2))
				{
					Directory.CreateDirectory(directoryPath2);
				}
				Datas = new TransferProFileDatas();
			}

		}

		public void Save()
		{
			string filePath = Path.Combine(Application.CommonAppDataPath, RelativeFilePath);

			if (!File.Exists(filePath))
			{
				string filePath2 = Path.Combine(Application.CommonAppDataPath, RelativeFilePath);
				string directoryPath = Path.GetDirectoryName(filePath2);
				if (!Directory.Exists(directoryPath))
				{
					Directory.CreateDirectory(directoryPath);
				}
			}

			// StreamWriter creates the file or overwrites an existing one.
			using (StreamWriter writer = new StreamWriter(filePath))
			{
				XmlSerializer serializer = new XmlSerializer(typeof(TransferProFileDatas));
				Datas.FileVersion = 0;
				serializer.Serialize(writer, Datas);
			}

		}

		public void Add(SasDataFile sasDataFile)
		{
			if (Datas == null)
			{
				Datas = new TransferProFileDatas();
			}

			Datas.Add(sasDataFile);
		}
		public void Add(FtpDataFile sasDataFile)
		{

			if (Datas == null)
			{
				Datas = new TransferProFileDatas();
			}

			Datas.Add(sasDataFile);
		}
		public void Add(DeviceAndDriveDataFile deviceAndDriveDataFile)
		{
			if (Datas == null)
			{
				Datas = new TransferProFileDatas();
			}
			Datas.Add(deviceAndDriveDataFile);
		}


		public void Change(SasDataFile newSasDataFile, SasDataFile oldSasDataFile)
		{
			// With no data yet the new entry is simply added, since there is no old entry to
			// replace.
			if (Datas == null)
			{
				Datas = new TransferProFileDatas();
				Datas.Add(newSasDataFile);
				return;
			}
			Datas.Change(newSasDataFile, oldSasDataFile);
		}
		public void Change(FtpDataFile newFtpDataFile, FtpDataFile oldFtpDataFile)
		{
			if (Datas == null)
			{
				Datas = new TransferProFileDatas();
				Datas.Add(newFtpDataFile);
				return;
			}
			Datas.Change(newFtpDataFile, oldFtpDataFile);
		}

		public void Change(DeviceAndDriveDataFile newDeviceAndDriveDataFile, DeviceAndDriveDataFile oldDeviceAndDriveDataFile)
		{
			if (Datas == null)
			{
				Datas = new TransferProFileDatas();
				Datas.Add(newDeviceAndDriveDataFile);
				return;
			}
			Datas.Change(newDeviceAndDriveDataFile, oldDeviceAndDriveDataFile);
		}


		public void Delete(SasDataFile oldSasDataFile)
		{
			// With no data there is nothing to delete; only an empty list is created.
			if (Datas == null)
			{
				Datas = new TransferProFileDatas();
				return;
			}
			Datas.Delete(oldSasDataFile);
		}

		public void Delete(FtpDataFile oldFtpDataFile)
		{
			if (Datas == null)
			{
				Datas = new TransferProFileDatas();
				return;
			}
			Datas.Delete(oldFtpDataFile);
		}

		public void Move(ProFileBaseDataFile target, TransferProFileDatas.MoveType type)
		{
			// Move has nothing to reorder in a fresh list, so it only creates one.
			if (Datas == null)
			{
				Datas = new TransferProFileDatas();
				return;
			}
			Datas.Move(target, type);
		}

		public void Delete(DeviceAndDriveDataFile oldDeviceAndDriveDataFile)
		{
			if (Datas == null)
			{
				Datas = new TransferProFileDatas();
				return;
			}
			Datas.Delete(oldDeviceAndDriveDataFile);
		}

		public void Import(string filePath)
		{

			string directoryPath = Path.GetDirectoryName(filePath);
			string fileName = Path.GetFileName(filePath);

			if (File.Exists(filePath))
			{
				try
				{
					using (StreamReader reader = new StreamReader(filePath))
					{
						XmlSerializer serializer = new XmlSerializer(typeof(TransferProFileDatas));
						Datas = (TransferProFileDatas)serializer.Deserialize(reader);
					}
				}
				catch (Exception)
				{
					// Datas is reset to empty before rethrowing, so a failed import leaves no
					// earlier list in place.
					Datas = new TransferProFileDatas();
					throw;
				}
			}
			else
			{
				// A missing file is not an error here; it just yields an empty list.
				Datas = new TransferProFileDatas();
			}
		}

		public void Export(string filePath)
		{
			if (!File.Exists(filePath))
			{
				string directoryPath = Path.GetDirectoryName(filePath);
				if (!Directory.Exists(directoryPath))
				{
					Directory.CreateDirectory(directoryPath);
				}
			}

			using (StreamWriter writer = new StreamWriter(filePath))
			{
				XmlSerializer serializer = new XmlSerializer(typeof(TransferProFileDatas));
				Datas.FileVersion = 0;
				serializer.Serialize(writer, Datas);
			}
		}


		public ProFileBaseDataFile[] DataFiles()
		{
			return Datas.DataFiles;
		}


		public List<ProFileBaseDataFile> Data()
		{
			return Datas.Data;
		}


		public SasDataFile[] SasDataFiles()
		{
			return Datas.SasDataFile();
		}

		public FtpDataFile[] FtpDataFiles()
		{
			return Datas.FtpDataFile();
		}

		public DeviceAndDriveDataFile[] DeviceAndDriveDataFiles()
		{
			return Datas.DeviceAndDriveDataFile();
		}

		public void ImportRemove(ProFileBaseDataFile[] newDatas)
		{
			Datas.ProFileBaseData(newDatas);
		}

		/// <summary>
		/// Merges by ProFileName: an incoming entry replaces the first existing entry with the same
		/// non-empty name, compared with case, and anything else is appended, so entries without a
		/// name are always added. A null array does nothing.
		/// </summary>
		public void ImportAdd(ProFileBaseDataFile[] newDatas)
		{
			if (newDatas != null)
			{
				foreach (ProFileBaseDataFile newData in newDatas)
				{
					bool isOldDataExist = false;
					ProFileBaseDataFile oldData = null;
					foreach (ProFileBaseDataFile data in Datas.DataFiles)
					{
						if (!string.IsNullOrEmpty(newData.ProFileName) && string.Equals(newData.ProFileName, data.ProFileName))
						{
							oldData = data;
							isOldDataExist = true;
							break;
						}
					}
					if (isOldDataExist)
					{
						Datas.Change(newData, oldData);
					}
					else
					{
						Datas.Add(newData);
					}
				}
			}
		}

		public bool IsDataFilesExist()
		{
			bool isExist = false;
			if (Datas.DataFiles != null)
			{
				isExist = Datas.DataFiles.Length > 0;
			}
			return isExist;
		}

		/// <summary>
		/// Returns the stored version and, when reset is true, sets it to 0 afterwards.
		/// </summary>
		public int CompareFileVersion(bool reset)
		{
			int version = Datas.FileVersion;
			if (reset)
			{
				Datas.FileVersion = 0;
			}
			return version;
		}

		public int CreateFileVersion
		{
			get { return Datas.FileVersion; }
		}


		/// <summary>
		/// Every constructor path that returns normally assigns this.
		/// </summary>
		private TransferProFileDatas Datas;

		/// <summary>
		/// Public static and writable, so changing it redirects Load and Save for every instance.
		/// </summary>
		public static string RelativeFilePath = @"ProFiles\TransferProFile.xml";


		#region ICloneable メンバ

		public object Clone()
		{

			// MemberwiseClone alone would share Datas with the original; a new container filled
			// with cloned entries keeps list changes on the copy apart from the original.
			TransferProFile obj = (TransferProFile)MemberwiseClone();

			if (Datas != null)
			{
				obj.Datas = new TransferProFileDatas();

				foreach (ProFileBaseDataFile data in Datas.Data)
				{
					obj.Datas.Add((ProFileBaseDataFile)data.Clone());
				}

			}

			return obj;
		}

		#endregion

	}
}
