/*
 * JSON body for starting a file put. The constructor copies the folder, file name, notification
 * timing and local path from the settings. It fixes file_id to "0" and overwrite to "1", then
 * hashes the local file. The file must therefore exist and be readable when the object is created,
 * or the constructor throws. LocalFilePath has no attribute, but with the default opt-out mode of
 * [JsonObject] it is still serialized under its own name.
 */
using System;
using System.Linq;

using Newtonsoft.Json;
using System.IO;

namespace DalleTro.Transfer.Sas
{
	[JsonObject]
	class SubPutBeginRequest
	{
		[JsonProperty("file_id")]
		public string FileId
		{
			set;
			get;
		}

		[JsonProperty("md5_checksum")]
		public string Md5CheckSum
		{
			set;
			get;
		}

		[JsonProperty("directory")]
		public string Directory
		{
			set;
			get;
		}

		[JsonProperty("file_name")]
		public string FileName
		{
			set;
			get;
		}

		[JsonProperty("name")]
		public string NameWithoutExtension
		{
			set;
			get;
		}

		[JsonProperty("from")]
		public DateTime? From
		{
			set;
			get;
		}

		public string LocalFilePath
		{
			set;
			get;
		}

		[JsonProperty("overwrite")]
		public string Overwrite
		{
			set;
			get;
		}


		public SubPutBeginRequest(TransferSettings transferSettigs)
		{
			FileId = "0";
			Directory = transferSettigs.SasFolder;
			FileName = transferSettigs.SasFileName;
			From = transferSettigs.FileNotificationSelectTiming;
			// For example, report.csv gives report.
			NameWithoutExtension = Path.GetFileNameWithoutExtension(transferSettigs.SasFileName);
			LocalFilePath = transferSettigs.LocalFilePath;
			Overwrite = "1";

			BuildMd5CheckSum();
		}


		public void BuildMd5CheckSum()
		{
			using (System.IO.FileStream file = new System.IO.FileStream(LocalFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
			{
				// Rewinds to the start before hashing, so ComputeHash reads the whole file.
				file.Seek(0, System.IO.SeekOrigin.Begin);
				byte[] bs = null;
				using (var md5 = new System.Security.Cryptography.MD5CryptoServiceProvider())
				{
					bs = md5.ComputeHash(file);
				}
				// BitConverter produces text like "AB-01-…". Lowercasing it and removing the
				// dashes gives 32 lowercase hex characters for the 16-byte MD5.
				string checkSum = BitConverter.ToString(bs).ToLower().Replace("-", "");
				Md5CheckSum = checkSum;
			}
		}
	}
}
