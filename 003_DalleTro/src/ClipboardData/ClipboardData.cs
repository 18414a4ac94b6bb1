/*
 * Holds project items as serializable clipboard payloads. ProjectItemData gives subclasses storage
 * for project bytes and per-path file bytes. It also provides static helpers that read a file
 * either from disk or from a ProjectArchive, and that wrap or unwrap a single file in an in-memory
 * zip. ProjectInternalData records the relative path, temporary path and file-or-folder flag of
 * each copied ProjectInternal, together with a copy/cut flag. It later rebuilds ProjectInternal
 * trees by walking the temporary paths on disk. SetInternals must run before GetInternals, because
 * it clears and refills the list mDatas that GetInternals reads.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using Util.Zip;
using DalleTro.Files;
using System.Windows.Forms;
using DalleTro.Finder;
using DalleTro.Projects;

namespace DalleTro.ClipboardData
{
	[Serializable]
	public abstract class ProjectItemData
	{
		/// <summary>
		/// Serialized with the object; it stays null until a subclass assigns ProjectData.
		/// </summary>
		private byte[] mProjectData;
		/// <summary>
		/// Created in the constructor, so FileData never returns null; only the dictionary's
		/// contents can change through the read-only property.
		/// </summary>
		private Dictionary<string, byte[]> mFileData;

		public ProjectItemData()
		{
			mFileData = new Dictionary<string, byte[]>();
		}
		
		/// <summary>
		/// プロジェクトファイル データを取得します。
		/// </summary>
		protected byte[] ProjectData
		{
			get {return mProjectData;}
			set {mProjectData = value;}
		}

		/// <summary>
		///  ファイル データを取得します。
		/// </summary>
		protected IDictionary<string, byte[]> FileData
		{
			get {return mFileData;}
		}

		/// <summary>
		/// 指定したファイルのデータを取得します。
		/// </summary>
		/// <param name="relativePath">チェックファイルの絶対ファイルパス名への参照</param>
		/// <param name="projectArchive">プロジェクトへの参照</param>
		/// <returns>指定したファイルのデータ</returns>
		protected static byte[] GetFileData(string relativePath, ProjectArchive projectArchive)
		{
			// With no archive, relativePath is opened directly as a file-system path; with an
			// archive, the file is opened and later closed through the archive under the same
			// path. The buffer is sized from stream.Length, so the stream must report its length.
			byte[] data;
			FileStream fileStream;
			Stream stream;
			if (projectArchive == null)
			{
				fileStream = new FileStream(relativePath, FileMode.Open, FileAccess.Read, FileShare.Read);
				stream = fileStream;
			}
			else
			{
				fileStream = null;
				stream = projectArchive.OpenFile(relativePath, true);
			}

			try
			{
				data = new byte[stream.Length];
				// Read is repeated until the whole stream length has been filled or the stream ends.
				int offset = 0;
				while (offset < data.Length)
				{
					int read = stream.Read(data, offset, data.Length - offset);
					if (read <= 0)
					{
						// If the stream ends early, the remaining bytes of data stay zero and the
						// array keeps the full reported length.
						break;
					}
					offset += read;
				}
			}
			finally
			{
				// An archive stream is released through CloseFile with the same path it was opened
				// with; only a stream opened directly from disk is disposed here.
				if (projectArchive == null)
				{
					if (fileStream != null)
					{
						fileStream.Dispose();
					}
				}
				else
				{
					projectArchive.CloseFile(relativePath);
				}
			}

			return data;
		}

		/// <summary>
		///  指定したファイルのデータを圧縮して返します
		/// </summary>
		protected static byte[] CompressDataToZip(string relativePath, byte[] data)
		{
			byte[] zipData;
			// Zip entry names use '/' as the separator, so on Windows "Folder\a.txt" becomes
			// "Folder/a.txt"; UncompressDataFromZip applies the same conversion so its lookups
			// match.
			string compressedPath =relativePath.Replace(System.IO.Path.DirectorySeparatorChar, '/');
			using (MemoryStream stream = new MemoryStream())
			{
				// .. プロジェクトファイルの書き込み ..
				using (ZipStream zipStream = new ZipStream(stream, true))
				{
					ZipEntry zipEntry = new ZipEntry(compressedPath);
					zipEntry.Method = CompressionMethodType.Deflated;
					zipEntry.Time = DateTime.Now;

					// .. Extra データを作成します ..
					zipEntry.Extra = ProjectArchive.CreateZipEntryExtraData(compressedPath, false);

					// .. エントリの作成 ..
					zipStream.PutNextEntry(zipEntry);

					// .. zipping ..
					using (MemoryStream checkedFileStream = new MemoryStream(data))
					{
						ProjectArchive.CompressZipEntry(checkedFileStream, zipStream);
					}
				}

				// Taken after the ZipStream block has ended, so anything the zip stream writes on
				// disposal is included in the returned bytes.
				zipData = stream.ToArray();
			}

			return zipData;

		}

		/// <summary>
		///  指定したファイルのデータを解凍して返します
		/// </summary>
		protected static byte[] UncompressDataFromZip(string relativePath, byte[] zipData)
		{
			byte[] data = null;
			using (MemoryStream stream = new MemoryStream(zipData))
			using (ZipStream zipStream = new ZipStream(stream, true))
			{
				string compressedPath = relativePath.Replace(System.IO.Path.DirectorySeparatorChar, '/');
				ZipEntry zipEntry = zipStream.GetEntry(compressedPath);
				if(zipEntry == null)
				{
					// Returns null when the archive has no entry for the path, so callers must
					// check for null.
					return data;
				}
				using (MemoryStream dataStream = new MemoryStream())
				{
					ProjectArchive.ExtractZipEntry(zipStream, dataStream);
					data = dataStream.ToArray();
				}
			}
			return data;
		}

		/// <summary>
		/// Gets PathUtils object.
		/// </summary>
		/// <returns>PathUtils体への参照</returns>
		protected static PathUtils PathUtility
		{
			// A new PathUtils is built on every read; nothing is cached.
			get
			{
				// .. デフォルトではツール種別に SylaRio を使用する ..
				PathUtils result = new PathUtils(ToolTypes.SylaRio, Editions.Standard);

				return result;
			}
		}
	}
	
	[Serializable]
	public class ProjectInternalData : ProjectItemData
	{
		/// <summary>
		/// Per-item record kept on the clipboard; only the paths and the file flag are stored, not
		/// the ProjectInternal itself.
		/// </summary>
		[Serializable]
		protected class ProjectInternalClipbordData
		{
			public string RelativePath
			{
				get;
				set;
			}

			public string TemporaryPath
			{
				get;
				set;
			}

			public bool IsTypeFile
			{
			    get;
				set;
			}

			/// <summary>
			/// Has no storage of its own: it is the inverse of IsTypeFile, so setting either one
			/// flips the other.
			/// </summary>
			public bool IsTypeFolder
			{
				get
				{
					return !IsTypeFile;
				}
				set
				{
					IsTypeFile = !value;
				}
			}
		}

		/// <summary>
		/// Refilled by SetInternals and read in order by GetInternals.
		/// </summary>
		protected List<ProjectInternalClipbordData> mDatas = new List<ProjectInternalClipbordData>();

		#region Property

		/// <summary>
		/// 切り取り操作をした場合はFalse、コピー操作をした場合はTrueを返します。
		/// </summary>
		public bool IsRequestCopy
		{
			get;
			set;
		}

		/// <summary>
		/// 切り取り操作をした場合はTrue、コピー操作をした場合はFalseを返します。
		/// </summary>
		public bool IsRequestCut
		{
			// Backed by the same single flag as IsRequestCopy, inverted.
			get
			{
				return !IsRequestCopy;
			}

			set
			{
				IsRequestCopy = !value;
			}
		}

		#endregion Property

		/// <summary>
		/// Replaces all stored entries. An element whose properties throw while being copied is
		/// left out of both mDatas and the returned array, so the result holds only the internals
		/// that were stored, in input order.
		/// </summary>
		public ProjectInternal[] SetInternals(ProjectInternal[] projectInternals, bool isRequestCopy)
		{
			List<ProjectInternal> failSetInternals = new List<ProjectInternal>();

			IsRequestCopy = isRequestCopy;
			mDatas.Clear();

			foreach (ProjectInternal projectInternal in projectInternals)
			{
				try
				{
					ProjectInternalClipbordData projectInternalClipbordData = new ProjectInternalClipbordData();
					projectInternalClipbordData.RelativePath = projectInternal.RelativePath;
					projectInternalClipbordData.TemporaryPath = projectInternal.TemporaryPath;
					projectInternalClipbordData.IsTypeFile = projectInternal.IsTypeFile;

					mDatas.Add(projectInternalClipbordData);

					// .. 成功したInternalのみ詰めなおし ..
					failSetInternals.Add(projectInternal);
				}
				catch
				{
					
				}
			}
			return failSetInternals.ToArray();
		}

		public ProjectInternal[] GetInternals(ProjectItemFinder projectFinder)
		{
			List<ProjectInternal> projectInternals = new List<ProjectInternal>();
			
			foreach (ProjectInternalClipbordData projectInternalClipbordData in mDatas)
			{
				// Rebuilt from TemporaryPath, not RelativePath; a path that no longer exists
				// yields a null element in the returned array.
				projectInternals.Add(GetInternal(projectInternalClipbordData.TemporaryPath, projectFinder));
			}

			return projectInternals.ToArray();
		}

		/// <summary>
		/// Tempフォルダから指定したリストファイルを識別し、ProjectInternalオブジェクトを獲得します。
		/// </summary>
		/// <param name="path">一時ファイル入出力用パス名称</param>
		/// <param name="projectFinder">ファインダ</param>
		/// <returns>ProjectInternalオブジェクト</returns>
		public ProjectInternal GetInternal(string path, ProjectItemFinder projectFinder)
		{
			ProjectInternal projectInternal = null;

			// A directory becomes a ProjectInternal whose SubInternals hold its files first, then
			// each subdirectory rebuilt recursively. A path that is neither an existing directory
			// nor an existing file returns null.
			if (Directory.Exists(path))
			{
				projectInternal = new ProjectInternal(path, projectFinder);
				if (projectInternal != null)
				{
					string[] directories = Directory.GetDirectories(path);
					string[] files = Directory.GetFiles(path);
				
					foreach (string file in files)
					{
						ProjectInternal subProjectInternal = new ProjectInternal(file, projectFinder);
						if(subProjectInternal != null)
						{
							projectInternal.SubInternals.Add(subProjectInternal);
						}
					}
						
					foreach (string directory in directories)
					{
						projectInternal.SubInternals.Add(GetInternal(directory, projectFinder));
					}
				}
			}
			else if (File.Exists(path))
			{
				projectInternal = new ProjectInternal(path, projectFinder);
			}
			
			return projectInternal;
		}
	}
	
}
