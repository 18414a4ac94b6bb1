namespace DalleTro.Transfer.Mtp
{
    /// <summary>
    /// 携帯型デバイス内のオブジェクト（フォルダまたはファイル）。Id is the object id the device
    /// gave it, Name its WPD_OBJECT_NAME (for files the original file name when there is one).
    /// </summary>
    public abstract class PortableDeviceObject
    {
        protected PortableDeviceObject(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; private set; }

        public string Name { get; private set; }
    }
}
