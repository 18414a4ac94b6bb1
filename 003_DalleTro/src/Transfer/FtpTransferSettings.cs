namespace DalleTro.Transfer
{
    /// <summary>
    /// Settings values to do FTP transfer
    /// </summary>
    public class FtpTransferSettings
    {
        /// <summary>
        /// Upload type of YkωL(Јv)
        /// </summary>
        public FtpUploadTypes CommandOutputFtpUploadType { get; set; }

        /// <summary>
        /// FTPT[o
        /// </summary>
        public string CommandOutputFtpServerAddress { get; set; }

        /// <summary>
        /// FTPT[oܰ
        /// </summary>
        public string CommandOutputFtpServerUserName { get; set; }
        
        /// <summary>
        /// FTPT[oÜگ[h
        /// </summary>
        public string CryptoCommandOutputFtpServerPassword { get; set; }
        
        /// <summary>
        /// FTPT[oSSL
        /// </summary>
        public bool CommandOutputFtpServerEnableSsl { get; set; }

        /// <summary>
        /// ̧ٕsف߽
        /// </summary>
        public string CommandOutputFtpDirectory { get; set; }

        /// <summary>
        /// FTPőt̐
        /// </summary>
        public string FtpFileName { get; set; }

        /// <summary>
        /// kbvۑtH_X
        /// </summary>
        public string LocalFolderPath { get; set; }

        /// <summary>
        /// kbsf
        /// </summary>
        public string LocalFilePath { get; set; }

        /// <summary>
        /// t@[NLۼװ؂ሷΊ€
        /// </summary>
        public bool IsServerCertificateTrusted { get; set; }

        /// <summary>
        /// s킸ɰ̧ق폜Έκٍ
        /// </summary>
        public bool DeleteFiles { get; set; }

        /// <summary>
        /// FTPʐMގ
        /// </summary>
        public FtpTransferModes FtpTransferMode { get; set;}

        /// <summary>
        /// ̧ٖ(ere߽).tH_ʎw̏ꍇں߰
        /// </summary>
        public void SetSasFileName(Projects.Project project)
        {
            var fileName = string.Empty;
            // No project or no display name leaves the name empty.
            if (project != null && !string.IsNullOrEmpty(project.DisplayName))
            {
                var archiveFileExtension = PathUtils.Default.FormatArchiveExtension(project.IsPresetTableProject);
                // The name is the project file's base name plus the archive extension. The
                // extension depends on whether it is a preset table project.
                fileName = System.IO.Path.GetFileNameWithoutExtension(project.FilePath) + archiveFileExtension;
            }
            this.FtpFileName = fileName;
        }
    }
}
