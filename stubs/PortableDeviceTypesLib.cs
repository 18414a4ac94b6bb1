// Stand-in for PortableDeviceTypesLib (the COM interop assembly of the Windows Portable Devices
// value collections, Windows only). Plain managed collections of property values, keyed by
// property key, used with the folder-backed device of PortableDeviceApiLib.cs. Reading a value
// that is not set fails with a COMException as the real API does.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using PortableDeviceApiLib;

namespace PortableDeviceTypesLib
{
	public class PortableDeviceValuesClass : IPortableDeviceValues
	{
		private const int E_NOT_FOUND = unchecked((int)0x80070490);
		private readonly Dictionary<KeyValuePair<Guid, uint>, object> mValues = new Dictionary<KeyValuePair<Guid, uint>, object>();

		public void GetStringValue(ref _tagpropertykey key, out string pValue)
		{
			pValue = (string)Get(key);
		}

		public void SetStringValue(ref _tagpropertykey key, string Value)
		{
			Set(key, Value);
		}

		public void SetUnsignedLargeIntegerValue(ref _tagpropertykey key, ulong Value)
		{
			Set(key, Value);
		}

		public void SetGuidValue(ref _tagpropertykey key, ref Guid Value)
		{
			Set(key, Value);
		}

		public void GetGuidValue(ref _tagpropertykey key, out Guid pValue)
		{
			pValue = (Guid)Get(key);
		}

		public void GetValue(ref _tagpropertykey key, out tag_inner_PROPVARIANT pValue)
		{
			pValue = new tag_inner_PROPVARIANT { Value = Get(key) };
		}

		internal void Set(_tagpropertykey key, object value)
		{
			mValues[new KeyValuePair<Guid, uint>(key.fmtid, key.pid)] = value;
		}

		internal object Get(_tagpropertykey key)
		{
			object value;
			if (!mValues.TryGetValue(new KeyValuePair<Guid, uint>(key.fmtid, key.pid), out value))
			{
				throw new COMException("Element not found.", E_NOT_FOUND);
			}
			return value;
		}
	}

	public class PortableDevicePropVariantCollectionClass : IPortableDevicePropVariantCollection
	{
		internal readonly List<tag_inner_PROPVARIANT> Values = new List<tag_inner_PROPVARIANT>();

		public void Add(ref tag_inner_PROPVARIANT pValue)
		{
			Values.Add(pValue);
		}
	}
}
