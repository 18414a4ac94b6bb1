namespace DalleTro.CommandBuilder
{
    /// <summary>
    /// フォーマットコマンド送信先種別
    /// </summary>
    public enum CommandOutputTypes
    {
        /// <summary>SD送信</summary>
        SdCard = 0,
        /// <summary>FTP送信</summary>
        FtpUpload = 1,
        /// <summary>圧縮ファイル出力</summary>
        Archive = 2,
        /// <summary>USB接続PCダウンロード</summary>
        UsbDownload = 3,
    }
}
