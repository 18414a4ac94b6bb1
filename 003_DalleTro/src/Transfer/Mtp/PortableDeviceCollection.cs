using PortableDeviceApiLib;

namespace DalleTro.Transfer.Mtp
{
    /// <summary>
    /// Represents a collection of PortableDevice objects in this system.
    /// </summary>
    /// <seealso cref="PortableDevice"/>
    public class PortableDeviceCollection : System.Collections.ObjectModel.Collection<PortableDevice>
	{
        private readonly PortableDeviceManager _deviceManager;

		/// <summary>
		/// Initializes a new instance of the PortableDeviceCollection class
		/// </summary>
		public PortableDeviceCollection()
		{
			_deviceManager = new PortableDeviceManagerClass();
		}

		/// <summary>
		/// Populates the collection with PortableDevice objects
		/// </summary>
		public void Refresh()
		{
			_deviceManager.RefreshDeviceList();
			Clear();
			uint count = 0;
			// The first call, with a null array, only asks for the device count; the second call
			// fills the array.
			_deviceManager.GetDevices(null, ref count);

			// 0件ならreturn
			if (count == 0)
			{
				return;
			}
			// When count is zero the method has already returned, so no empty array is ever
			// created here.
			string[] deviceIDs = new string[count];
			_deviceManager.GetDevices(deviceIDs, ref count);

			foreach (string deviceId in deviceIDs)
			{
				// Refresh clears existing entries first, so calling it again lists each
				// device once.
				Add(new PortableDevice(deviceId));
			}
		}

	}
}
