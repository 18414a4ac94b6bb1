// Stand-in for PortableDeviceApiLib (the COM interop assembly of Windows Portable Devices, the MTP
// API, which exists only on Windows). A folder-backed device: the folder named by the environment
// variable WPD_DEVICE_ROOT holds one folder per connected device, named as the device. The folders
// directly inside a device folder are its storages (functional objects); below them folders and
// files are WPD folders and files. Object ids are the paths relative to the device folder, with
// "DEVICE" for the device object itself. Only the members DalleTro.Transfer.Mtp calls; a missing
// object or property fails with a COMException as the real API does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using PortableDeviceTypesLib;

namespace PortableDeviceApiLib
{
	public struct _tagpropertykey
	{
		public Guid fmtid;
		public uint pid;
	}

	/// <summary>A property value; here it holds the managed value itself.</summary>
	public struct tag_inner_PROPVARIANT
	{
		internal object Value;
	}

	public interface IPortableDeviceValues
	{
		void GetStringValue(ref _tagpropertykey key, out string pValue);
		void SetStringValue(ref _tagpropertykey key, string Value);
		void SetUnsignedLargeIntegerValue(ref _tagpropertykey key, ulong Value);
		void SetGuidValue(ref _tagpropertykey key, ref Guid Value);
		void GetGuidValue(ref _tagpropertykey key, out Guid pValue);
		void GetValue(ref _tagpropertykey key, out tag_inner_PROPVARIANT pValue);
	}

	public interface IPortableDeviceKeyCollection
	{
	}

	public interface IPortableDevicePropVariantCollection
	{
		void Add(ref tag_inner_PROPVARIANT pValue);
	}

	public interface IEnumPortableDeviceObjectIDs
	{
		void Next(uint cObjects, out string pObjIDs, ref uint pcFetched);
	}

	public interface IPortableDeviceProperties
	{
		void GetSupportedProperties(string pszObjectID, out IPortableDeviceKeyCollection ppKeys);
		void GetValues(string pszObjectID, IPortableDeviceKeyCollection pKeys, out IPortableDeviceValues ppValues);
	}

	/// <summary>The data stream of a new object; the object also implements the COM IStream.</summary>
	public interface IStream
	{
	}

	public interface IPortableDeviceContent
	{
		void Properties(out IPortableDeviceProperties ppProperties);
		void EnumObjects(uint dwFlags, string pszParentObjectID, IPortableDeviceValues pFilter, out IEnumPortableDeviceObjectIDs ppenum);
		void CreateObjectWithPropertiesOnly(IPortableDeviceValues pValues, ref string ppszObjectID);
		void CreateObjectWithPropertiesAndData(IPortableDeviceValues pValues, out IStream ppData, ref uint pdwOptimalWriteBufferSize, ref string ppszCookie);
		void Delete(uint dwOptions, IPortableDevicePropVariantCollection pObjectIDs, ref IPortableDevicePropVariantCollection ppResults);
	}

	public interface PortableDeviceManager
	{
		void RefreshDeviceList();
		void GetDevices(string[] pPnPDeviceIDs, ref uint pcPnPDeviceIDs);
	}

	/// <summary>Lists the device folders under WPD_DEVICE_ROOT; a device id is the folder's full path.</summary>
	public class PortableDeviceManagerClass : PortableDeviceManager
	{
		private string[] mDevices = new string[0];

		public PortableDeviceManagerClass()
		{
			RefreshDeviceList();
		}

		public void RefreshDeviceList()
		{
			string root = Environment.GetEnvironmentVariable("WPD_DEVICE_ROOT");
			if (string.IsNullOrEmpty(root) || !Directory.Exists(root))
			{
				mDevices = new string[0];
				return;
			}
			mDevices = Directory.GetDirectories(root);
			Array.Sort(mDevices, StringComparer.Ordinal);
		}

		/// <summary>A null array asks for the count only.</summary>
		public void GetDevices(string[] pPnPDeviceIDs, ref uint pcPnPDeviceIDs)
		{
			if (pPnPDeviceIDs == null)
			{
				pcPnPDeviceIDs = (uint)mDevices.Length;
				return;
			}
			int count = Math.Min(Math.Min((int)pcPnPDeviceIDs, pPnPDeviceIDs.Length), mDevices.Length);
			Array.Copy(mDevices, pPnPDeviceIDs, count);
			pcPnPDeviceIDs = (uint)count;
		}
	}

	public class PortableDeviceClass
	{
		private FolderDeviceContent mContent;

		public void Open(string pszPnPDeviceID, IPortableDeviceValues pClientInfo)
		{
			if (!Directory.Exists(pszPnPDeviceID))
			{
				throw new COMException("The device is not connected.", FolderDeviceContent.E_FILE_NOT_FOUND);
			}
			mContent = new FolderDeviceContent(pszPnPDeviceID);
		}

		public void Close()
		{
			mContent = null;
		}

		public void Content(out IPortableDeviceContent ppContent)
		{
			if (mContent == null)
			{
				throw new COMException("The device is not open.", FolderDeviceContent.E_WPD_DEVICE_NOT_OPEN);
			}
			ppContent = mContent;
		}
	}

	/// <summary>The content and properties of one device folder.</summary>
	internal class FolderDeviceContent : IPortableDeviceContent, IPortableDeviceProperties
	{
		internal const int E_FILE_NOT_FOUND = unchecked((int)0x80070002);
		internal const int E_NOT_FOUND = unchecked((int)0x80070490);
		internal const int E_WPD_DEVICE_NOT_OPEN = unchecked((int)0x80420002);
		internal const string DeviceObjectId = "DEVICE";

		// WPD_OBJECT_* property keys (pid) of the common property set, and the content types.
		internal static readonly Guid ObjectProperties = new Guid("EF6B490D-5CD8-437A-AFFC-DA8B60EE4A3C");
		internal const uint PidId = 2, PidParentId = 3, PidName = 4, PidContentType = 7, PidSize = 11, PidOriginalFileName = 12;
		private static readonly Guid FunctionalObject = new Guid("99ED0160-17FF-4C44-9D98-1D7A6F941921");
		private static readonly Guid Folder = new Guid("27E2E392-A111-48E0-AB0C-E17705A05F85");
		private static readonly Guid GenericFile = new Guid("0085E0A6-8D34-45D7-BC5C-447E59C73D48");

		private readonly string mDeviceFolder;

		public FolderDeviceContent(string deviceFolder)
		{
			mDeviceFolder = deviceFolder;
		}

		public void Properties(out IPortableDeviceProperties ppProperties)
		{
			ppProperties = this;
		}

		public void EnumObjects(uint dwFlags, string pszParentObjectID, IPortableDeviceValues pFilter, out IEnumPortableDeviceObjectIDs ppenum)
		{
			string path = GetExistingPath(pszParentObjectID);
			List<string> children = new List<string>(Directory.GetDirectories(path));
			// A device object holds only its storages.
			if (pszParentObjectID != DeviceObjectId)
			{
				children.AddRange(Directory.GetFiles(path));
			}
			List<string> ids = new List<string>();
			foreach (string child in children)
			{
				ids.Add(GetChildId(pszParentObjectID, Path.GetFileName(child)));
			}
			ids.Sort(StringComparer.Ordinal);
			ppenum = new ObjectIdEnumerator(ids);
		}

		public void CreateObjectWithPropertiesOnly(IPortableDeviceValues pValues, ref string ppszObjectID)
		{
			PortableDeviceValuesClass values = (PortableDeviceValuesClass)pValues;
			string parentId = (string)values.Get(Key(PidParentId));
			string name = (string)values.Get(Key(PidName));
			Directory.CreateDirectory(Path.Combine(GetExistingPath(parentId), name));
			ppszObjectID = GetChildId(parentId, name);
		}

		public void CreateObjectWithPropertiesAndData(IPortableDeviceValues pValues, out IStream ppData, ref uint pdwOptimalWriteBufferSize, ref string ppszCookie)
		{
			PortableDeviceValuesClass values = (PortableDeviceValuesClass)pValues;
			string parentId = (string)values.Get(Key(PidParentId));
			string name;
			try
			{
				name = (string)values.Get(Key(PidOriginalFileName));
			}
			catch (COMException)
			{
				name = (string)values.Get(Key(PidName));
			}
			ppData = new ObjectDataStream(Path.Combine(GetExistingPath(parentId), name));
			// The optimal write buffer size is fixed at 64 KiB here, whereas a real device reports
			// its own size.
			pdwOptimalWriteBufferSize = 0x10000;
		}

		public void Delete(uint dwOptions, IPortableDevicePropVariantCollection pObjectIDs, ref IPortableDevicePropVariantCollection ppResults)
		{
			// dwOptions is ignored and ppResults is left as passed in. In the real API, dwOptions
			// can ask for a recursive delete of a folder's contents, and ppResults can receive one
			// result per object.
			foreach (tag_inner_PROPVARIANT id in ((PortableDevicePropVariantCollectionClass)pObjectIDs).Values)
			{
				string path = GetExistingPath((string)id.Value);
				if (File.Exists(path))
				{
					File.Delete(path);
				}
				else
				{
					// Without the recursion option a folder that has content is not deleted.
					Directory.Delete(path, false);
				}
			}
		}

		public void GetSupportedProperties(string pszObjectID, out IPortableDeviceKeyCollection ppKeys)
		{
			GetExistingPath(pszObjectID);
			// This stub hands back a null key collection, where the real Windows Portable Devices
			// API fills ppKeys with the keys the object supports.
			ppKeys = null;
		}

		/// <summary>Every property of the object is returned, whatever the key collection.</summary>
		public void GetValues(string pszObjectID, IPortableDeviceKeyCollection pKeys, out IPortableDeviceValues ppValues)
		{
			string path = GetExistingPath(pszObjectID);
			PortableDeviceValuesClass values = new PortableDeviceValuesClass();
			values.Set(Key(PidId), pszObjectID);
			Guid contentType;
			if (pszObjectID == DeviceObjectId)
			{
				values.Set(Key(PidParentId), string.Empty);
				contentType = FunctionalObject;
			}
			else
			{
				string parent = Path.GetDirectoryName(pszObjectID.Replace('/', Path.DirectorySeparatorChar));
				values.Set(Key(PidParentId), string.IsNullOrEmpty(parent) ? DeviceObjectId : parent.Replace(Path.DirectorySeparatorChar, '/'));
				if (File.Exists(path))
				{
					contentType = GenericFile;
					values.Set(Key(PidSize), (ulong)new FileInfo(path).Length);
					values.Set(Key(PidOriginalFileName), Path.GetFileName(path));
				}
				else
				{
					contentType = string.IsNullOrEmpty(parent) ? FunctionalObject : Folder;
				}
			}
			values.Set(Key(PidName), Path.GetFileName(path));
			values.Set(Key(PidContentType), contentType);
			ppValues = values;
		}

		private static _tagpropertykey Key(uint pid)
		{
			return new _tagpropertykey { fmtid = ObjectProperties, pid = pid };
		}

		private static string GetChildId(string parentId, string name)
		{
			return parentId == DeviceObjectId ? name : parentId + "/" + name;
		}

		private string GetExistingPath(string objectId)
		{
			string path = mDeviceFolder;
			if (objectId != DeviceObjectId)
			{
				if (string.IsNullOrEmpty(objectId) || objectId.StartsWith("/", StringComparison.Ordinal) || objectId.Contains(".."))
				{
					throw new COMException("Element not found.", E_NOT_FOUND);
				}
				path = Path.Combine(mDeviceFolder, objectId.Replace('/', Path.DirectorySeparatorChar));
			}
			if (!Directory.Exists(path) && !File.Exists(path))
			{
				throw new COMException("Element not found.", E_NOT_FOUND);
			}
			return path;
		}
	}

	internal class ObjectIdEnumerator : IEnumPortableDeviceObjectIDs
	{
		private readonly IList<string> mIds;
		private int mIndex;

		public ObjectIdEnumerator(IList<string> ids)
		{
			mIds = ids;
		}

		/// <summary>Hands out one id per call; pcFetched is 0 at the end.</summary>
		public void Next(uint cObjects, out string pObjIDs, ref uint pcFetched)
		{
			// This stub gives at most one id per call, whatever cObjects asks for; the real
			// enumerator can return up to cObjects ids at once.
			if (cObjects > 0 && mIndex < mIds.Count)
			{
				pObjIDs = mIds[mIndex++];
				pcFetched = 1;
			}
			else
			{
				pObjIDs = null;
				pcFetched = 0;
			}
		}
	}

	/// <summary>The data of a new file object: written into the device folder when committed.</summary>
	internal class ObjectDataStream : IStream, System.Runtime.InteropServices.ComTypes.IStream
	{
		private const int E_NOTIMPL = unchecked((int)0x80004001);
		private readonly string mPath;
		private readonly MemoryStream mData = new MemoryStream();

		public ObjectDataStream(string path)
		{
			mPath = path;
		}

		public void Write(byte[] pv, int cb, IntPtr pcbWritten)
		{
			mData.Write(pv, 0, cb);
			if (pcbWritten != IntPtr.Zero)
			{
				Marshal.WriteInt32(pcbWritten, cb);
			}
		}

		public void Commit(int grfCommitFlags)
		{
			File.WriteAllBytes(mPath, mData.ToArray());
		}

		public void Read(byte[] pv, int cb, IntPtr pcbRead) { throw new COMException(null, E_NOTIMPL); }
		public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition) { throw new COMException(null, E_NOTIMPL); }
		public void SetSize(long libNewSize) { throw new COMException(null, E_NOTIMPL); }
		public void CopyTo(System.Runtime.InteropServices.ComTypes.IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten) { throw new COMException(null, E_NOTIMPL); }
		public void Revert() { throw new COMException(null, E_NOTIMPL); }
		public void LockRegion(long libOffset, long cb, int dwLockType) { throw new COMException(null, E_NOTIMPL); }
		public void UnlockRegion(long libOffset, long cb, int dwLockType) { throw new COMException(null, E_NOTIMPL); }
		public void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, int grfStatFlag) { throw new COMException(null, E_NOTIMPL); }
		public void Clone(out System.Runtime.InteropServices.ComTypes.IStream ppstm) { throw new COMException(null, E_NOTIMPL); }
	}
}
