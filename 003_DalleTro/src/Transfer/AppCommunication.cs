/*
 * Declares the transfer enumerations: transport kind, requested operation, FTP listing style, FTP
 * connection mode, upload target and proxy choice.
 */
namespace DalleTro.Transfer
{
    public enum TransferTypes
    {
        DeviceAndDrive,
        Mtp,
        Sas,
        Ftp,
        ProFile,
    }

    public enum TransferMethod
    {
        /// <summary>
        /// Being first, Unknown has value zero and is the default for an unset field.
        /// </summary>
        Unknown, 
        List,
        DeleteFile,
        Upload,
    }

    public enum FtpFileListStyle
    {
        Unknown,
        UnixStyle,
        WindowsStyle
    }

    public enum FtpTransferModes
    {
        ActiveMode,
        PassiveMode
    }

    public enum FtpUploadTypes
    {
        Server,
        LocalDisk
    }

    public enum ProxyTypes
    {
        None,
        System,
        Manual,
    }
}
