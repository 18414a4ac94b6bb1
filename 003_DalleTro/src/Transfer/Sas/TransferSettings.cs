/*
 * Settings container for a transfer to the storage service. It holds the server address and
 * sign-in values, target folder and file name, received-file notification options, a weekly
 * reservation schedule with one flag per weekday plus a time string, proxy settings, and the local
 * file path. Only SetSasFileName contains logic. Every other member is an auto-property with no
 * checks, so empty or null values pass through unchanged. SasFileName is not updated when other
 * properties change; it changes only when SetSasFileName is called.
 */
using System;

namespace DalleTro.Transfer.Sas
{
    /// <summary>
    /// 転送設定
    /// </summary>
    public class TransferSettings
    {
        #region Properties

        #region アドレス

        /// <summary>
        /// アドレス
        /// </summary>
        public string Address { get; set; }

        #endregion

        #region 法人ID

        /// <summary>
        /// 法人ID
        /// </summary>
        public string CompanyId { get; set; }

        #endregion

        #region ログインID

        /// <summary>
        /// ログインID
        /// </summary>
        public string LoginId { get; set; }

        #endregion

        #region パスワード

        /// <summary>
        /// パスワード
        /// </summary>
        public string Password { get; set; }

        #endregion

        #region SasGrpupTree名

        /// <summary>
        /// SasGrpupTree名
        /// </summary>
        public string SasGroupTreeName { get; set; }

        #endregion

        #region SasGroupTree値

        /// <summary>
        /// SasGroupTree値
        /// </summary>
        public string SasGroupTreeValue { get; set; }

        #endregion

        #region SAS保存先フォルダ

        /// <summary>
        /// SAS保存先フォルダ
        /// </summary>
        public string SasFolder { get; set; }

        #endregion

        #region SAS保存ファイル名

        /// <summary>
        /// SAS保存ファイル名
        /// </summary>
        public string SasFileName { get; set; }

        #endregion

        #region 送信後に受信ファイル通知を利用する

        /// <summary>
        /// 送信後に受信ファイル通知を利用する
        /// </summary>
        public bool IsUseReceiveFileNotifications { get; set; }

        #endregion

        #region 通知方法

        /// <summary>
        /// 通知方法
        /// </summary>
        public FileNotificationTypes FileNotificationType { get; set; }

        #endregion

        #region 受信ファイル通知日時

        /// <summary>
        /// 受信ファイル通知日時
        /// </summary>
        public DateTime? FileNotificationSelectTiming { get; set; }

        #endregion

        #region 予約転送を利用する

        /// <summary>
        /// 予約転送を利用する
        /// </summary>
        public bool IsUseReservation { get; set; }

        #endregion

        #region 予約時刻

        /// <summary>
        /// 予約時刻
        /// </summary>
        public string ReservationTimeString { get; set; }

        #endregion

        #region 日曜日に予約転送を実行する

        /// <summary>
        /// 日曜日に予約転送を実行する
        /// </summary>
        public bool IsUseBookingDateSunday { get; set; }

        #endregion

        #region 月曜日に予約転送を実行する

        /// <summary>
        /// 月曜日に予約転送を実行する
        /// </summary>
        public bool IsUseBookingDateMonday { get; set; }

        #endregion

        #region 火曜日に予約転送を実行する

        /// <summary>
        /// 火曜日に予約転送を実行する
        /// </summary>
        public bool IsUseBookingDateTuesday { get; set; }

        #endregion

        #region 水曜日に予約転送を実行する

        /// <summary>
        /// 水曜日に予約転送を実行する
        /// </summary>
        public bool IsUseBookingDateWednesday { get; set; }

        #endregion

        #region 木曜日に予約転送を実行する

        /// <summary>
        /// 木曜日に予約転送を実行する
        /// </summary>
        public bool IsUseBookingDateThursday { get; set; }

        #endregion

        #region 金曜日に予約転送を実行する

        /// <summary>
        /// 金曜日に予約転送を実行する
        /// </summary>
        public bool IsUseBookingDateFriday { get; set; }

        #endregion

        #region 土曜日に予約転送を実行する

        /// <summary>
        /// 土曜日に予約転送を実行する
        /// </summary>
        public bool IsUseBookingDateSaturday { get; set; }

        #endregion

        #region プロキシのタイプの種類

        /// <summary>
        /// プロキシのタイプの種類
        /// </summary>
        public ProxyTypes ProxyType { get; set; }

        #endregion

        #region プロキシサーバーアドレス

        /// <summary>
        /// プロキシサーバーアドレス
        /// </summary>
        public string ProxyAddress { get; set; }

        #endregion

        #region ポート番号

        /// <summary>
        /// ポート番号
        /// </summary>
        public int ProxyPortNumber { get; set; }

        #endregion

        #region プロキシ認証有り

        /// <summary>
        /// プロキシ認証有り
        /// </summary>
        public bool IsEnabledProxyAuthentication { get; set; }

        #endregion

        #region ユーザ

        /// <summary>
        /// ユーザ
        /// </summary>
        public string ProxyUser { get; set; }

        #endregion

        #region パスワード

        /// <summary>
        /// プロキシのパスワード
        /// </summary>
        public string ProxyPassword { get; set; }

        #endregion

        #region ファイルパス

        /// <summary>
        /// ファイルパス
        /// </summary>
        public string LocalFilePath { get; set; }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// SAS保存ファイル名を設定する
        /// </summary>
        /// <param name="project"><see cref="Projects.Project"/>。</param>
        public void SetSasFileName(DalleTro.Projects.Project project)
        {
            // Stays empty when there is no project or the project has no display name.
            string filename = string.Empty;
            // DisplayName only decides whether a name is built. The name itself comes from
            // FilePath.
            if (project != null && !string.IsNullOrEmpty(project.DisplayName))
            {
                // The extension depends only on whether the project is a preset-table project.
                string extension = PathUtils.Default.FormatArchiveExtension(project.IsPresetTableProject);

                // Only the last extension is stripped. For example, a FilePath of
                // C:\data\Sample.v2.prj keeps Sample.v2, and the helper's extension is appended to
                // that.
                filename = System.IO.Path.GetFileNameWithoutExtension(project.FilePath) + extension;

            }

            // Always assigned, so calling this with a null project clears a name set earlier.
            SasFileName = filename;
        }

        #endregion
    }
}
