/*
 * Picks whether an FTP upload goes to a server or a local disk.
 */
namespace SylaRio.Properties
{
    public enum FtpUploadTypes
    {
        /// <summary>サーバー</summary>
        Server,
        /// <summary>ローカルディスク</summary>
        LocalDisk
    }
}
