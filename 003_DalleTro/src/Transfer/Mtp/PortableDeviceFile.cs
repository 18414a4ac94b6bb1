/*
 * Distinguishes a portable-device file from other objects; the id and name go straight to
 * PortableDeviceObject.
 */
using PortableDeviceApiLib;

namespace DalleTro.Transfer.Mtp {
    public class PortableDeviceFile : PortableDeviceObject{
        public PortableDeviceFile(string id, string name)
            : base(id, name) { }
    }
}
