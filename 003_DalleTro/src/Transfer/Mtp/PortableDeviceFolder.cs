/*
 * An MTP portable device object that also holds a list of child objects, empty when first created.
 */
using System.Collections.Generic;

namespace DalleTro.Transfer.Mtp
{
    public class PortableDeviceFolder : PortableDeviceObject
    {
        public PortableDeviceFolder(string id, string name) : base(id, name)
        {
            Files = new List<PortableDeviceObject>();
        }

        public IList<PortableDeviceObject> Files { get; set; }
    }
}
