/*
 * Serializable, XML-mapped settings for one transfer profile: address and login details, target
 * folder, notification and reservation options, weekday booking flags and proxy settings. The
 * constructor fills defaults, XmlSerializer maps each public field to the element named in its
 * attribute, and MakeTransferSettings copies the fields into a TransferSettings object that
 * request classes such as PutFileRequest read from.
 */
using System;

using DalleTro.Language;
using DalleTro.Transfer.ProFiles.BaseData;
using DalleTro.Transfer.Sas;
using System.Xml.Serialization;

namespace DalleTro.Transfer.ProFiles.SasData
{
    /// <summary>
    /// データファイルクラス
    /// </summary>
    [Serializable]
    [XmlType("SasDataFile")]
    public class SasDataFile : ProFileBaseDataFile
    {
        /// <summary>
        /// Element names are what saved profile files contain, so changing an ElementName stops
        /// saved values from loading, while renaming the field alone does not.
        /// </summary>
        [XmlElement(ElementName = "SasAddress")]
        public string SasAddress;                        // SAS_FILE_INFO_NODE_SAS_ADDRESS

        [XmlElement(ElementName = "SasCompanyId")]
        public string SasCompanyId;                       // SAS_FILE_INFO_NODE_SAS_COMPANY_ID

        [XmlElement(ElementName = "SasLoginId")]
        public string SasLoginId;                         // SAS_FILE_INFO_NODE_SAS_LOGIN_ID

        [XmlElement(ElementName = "Password")]
        public string Password;                          // SAS_FILE_INFO_NODE_PASSWORD

        /// <summary>
        /// The element name drops the Sas prefix that the field has; the same holds for Folder
        /// below.
        /// </summary>
        [XmlElement(ElementName = "GroupTreeName")]
        public string SasGroupTreeName;                    // SAS_FILE_INFO_NODE_GROUP_TREE_NAME

        [XmlElement(ElementName = "GroupTreeValue")]
        public string SasGroupTreeValue;               // SAS_FILE_INFO_NODE_GROUP_TREE_VALUE

        [XmlElement(ElementName = "Folder")]
        public string SasFolder;                          // SAS_FILE_INFO_NODE_FOLDER

        [XmlElement(ElementName = "IsUseReceiveFileNotifications")]
        public bool IsUseReceiveFileNotifications;   // SAS_FILE_INFO_NODE_IS_USE_RECEIVE_FILE_NOTIFICATIONS

        [XmlElement(ElementName = "FileNotificationType")]
        public FileNotificationTypes FileNotificationType;     // SAS_FILE_INFO_NODE_FILE_NOTIFICATION_TYPE

        [XmlElement(ElementName = "IsUseReservation")]
        public bool IsUseReservation;                   // SAS_FILE_INFO_NODE_IS_USE_RESERVATION

        [XmlElement(ElementName = "ReservationTimeString")]
        public string ReservationTimeString;                 // SAS_FILE_INFO_NODE_RESERVATION_TIME_STRING

        /// <summary>
        /// One flag per weekday, Sunday through Saturday, each copied separately into
        /// TransferSettings.
        /// </summary>
        [XmlElement(ElementName = "IsUseBookingDateSunday")]
        public bool IsUseBookingDateSunday;              // SAS_FILE_INFO_NODE_IS_USE_BOOKING_DATE_SUNDAY

        [XmlElement(ElementName = "IsUseBookingDateMonday")]
        public bool IsUseBookingDateMonday;              // SAS_FILE_INFO_NODE_IS_USE_BOOKING_DATE_MONDAY

        [XmlElement(ElementName = "IsUseBookingDateTuesday")]
        public bool IsUseBookingDateTuesday;              // SAS_FILE_INFO_NODE_IS_USE_BOOKING_DATE_TUESDAY

        [XmlElement(ElementName = "IsUseBookingDateWednesday")]
        public bool IsUseBookingDateWednesday;              // SAS_FILE_INFO_NODE_IS_USE_BOOKING_DATE_WEDNESDAY

        [XmlElement(ElementName = "IsUseBookingDateThursday")]
        public bool IsUseBookingDateThursday;              // SAS_FILE_INFO_NODE_IS_USE_BOOKING_DATE_THURSDAY

        [XmlElement(ElementName = "IsUseBookingDateFriday")]
        public bool IsUseBookingDateFriday;              // SAS_FILE_INFO_NODE_IS_USE_BOOKING_DATE_FRIDAY

        [XmlElement(ElementName = "IsUseBookingDateSaturday")]
        public bool IsUseBookingDateSaturday;              // SAS_FILE_INFO_NODE_IS_USE_BOOKING_DATE_SATURDAY

        /// <summary>
        /// XmlSerializer writes enum values by member name, so renaming a ProxyTypes or
        /// FileNotificationTypes member affects saved files.
        /// </summary>
        [XmlElement(ElementName = "ProxyType")]
        public ProxyTypes ProxyType;                      // SAS_FILE_INFO_NODE_PROXY_TYPE

        [XmlElement(ElementName = "ProxyAddress")]
        public string ProxyAddress;                      // SAS_FILE_INFO_NODE_PROXY_ADDRESS

        [XmlElement(ElementName = "ProxyPortNumber")]
        public int ProxyPortNumber;                      // SAS_FILE_INFO_NODE_PROXY_PORT_NUMBER

        [XmlElement(ElementName = "IsEnabledProxyAuthentication")]
        public bool IsEnabledProxyAuthentication;          // SAS_FILE_INFO_NODE_IS_ENABLED_PROXY_AUTHENTICATION

        [XmlElement(ElementName = "ProxyUser")]
        public string ProxyUser;                         // SAS_FILE_INFO_NODE_PROXY_USER

        [XmlElement(ElementName = "ProxyPassword")]
        public string ProxyPassword;                     // SAS_FILE_INFO_NODE_PROXY_PASSWORD

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SasDataFile()
        {
            // Every string field except the two group tree fields starts as an empty string; those
            // two stay null until set or deserialized, and XmlSerializer omits a null string
            // element when writing.
            this.ProFileName = string.Empty;

            this.SasAddress = string.Empty;
            this.SasCompanyId = String.Empty;
            this.SasLoginId = String.Empty;
            this.Password = string.Empty;
            this.SasFolder = string.Empty;

            // The notification type is preset even though notifications start disabled, so turning
            // on the flag alone yields ForcedUpdate.
            this.IsUseReceiveFileNotifications = false;
            this.FileNotificationType = FileNotificationTypes.ForcedUpdate;

            this.IsUseReservation = false;
            this.ReservationTimeString = string.Empty;
            this.IsUseBookingDateSunday = false;
            this.IsUseBookingDateMonday = false;
            this.IsUseBookingDateTuesday = false;
            this.IsUseBookingDateWednesday = false;
            this.IsUseBookingDateThursday = false;
            this.IsUseBookingDateFriday = false;
            this.IsUseBookingDateSaturday = false;

            // ProxyTypes.System is the default proxy mode; the port starts at 80 even though the
            // address is empty.
            this.ProxyType = ProxyTypes.System;
            this.ProxyAddress = string.Empty;
            this.ProxyPortNumber = 80;
            this.IsEnabledProxyAuthentication = false;
            this.ProxyUser = string.Empty;
            this.ProxyPassword = string.Empty;
        }
        #endregion

        #region 関数
        /// <summary>
        /// 文字列変換
        /// </summary>
        public override string ToString()
        {
            // For ProFileName "Shop" this yields "Shop(" plus the transfer type display string
            // plus ")"; an empty name leaves just the bracketed part.
            return ProFileName + "(" + DisplayString.TelriviaAppStorage + ")";
        }

        /// <summary>
        /// 転送の種類文字列
        /// </summary>
        public static string TransferTypeString()
        {
            // Static, so callers can get the same label that ToString uses without an instance.
            return DisplayString.TelriviaAppStorage;
        }

        /// <summary>
        /// 送信用データクラスを作成
        /// </summary>
        public TransferSettings MakeTransferSettings()
        {
            // A new TransferSettings is built on each call, so changing this profile afterwards
            // does not alter settings already handed out.
            TransferSettings sasTransferSettings = new TransferSettings();

            // Several target names drop the Sas prefix, for example SasAddress goes to Address and
            // SasLoginId to LoginId, while the group tree and folder targets keep it.
            sasTransferSettings.Address = this.SasAddress;
            sasTransferSettings.CompanyId = this.SasCompanyId;
            sasTransferSettings.LoginId = this.SasLoginId;
            sasTransferSettings.Password = this.Password;
            sasTransferSettings.SasGroupTreeName = this.SasGroupTreeName;
            sasTransferSettings.SasGroupTreeValue = this.SasGroupTreeValue;
            sasTransferSettings.SasFolder = this.SasFolder;
            sasTransferSettings.IsUseReceiveFileNotifications = this.IsUseReceiveFileNotifications;
            sasTransferSettings.FileNotificationType = this.FileNotificationType;
            sasTransferSettings.IsUseReservation = this.IsUseReservation;
            sasTransferSettings.ReservationTimeString = this.ReservationTimeString;
            sasTransferSettings.IsUseBookingDateSunday = this.IsUseBookingDateSunday;
            sasTransferSettings.IsUseBookingDateMonday = this.IsUseBookingDateMonday;
            sasTransferSettings.IsUseBookingDateTuesday = this.IsUseBookingDateTuesday;
            sasTransferSettings.IsUseBookingDateWednesday = this.IsUseBookingDateWednesday;
            sasTransferSettings.IsUseBookingDateThursday = this.IsUseBookingDateThursday;
            sasTransferSettings.IsUseBookingDateFriday = this.IsUseBookingDateFriday;
            sasTransferSettings.IsUseBookingDateSaturday = this.IsUseBookingDateSaturday;

            sasTransferSettings.ProxyType = this.ProxyType;
            sasTransferSettings.ProxyAddress = this.ProxyAddress;
            sasTransferSettings.ProxyPortNumber = this.ProxyPortNumber;
            sasTransferSettings.IsEnabledProxyAuthentication = this.IsEnabledProxyAuthentication;
            sasTransferSettings.ProxyUser = this.ProxyUser;
            sasTransferSettings.ProxyPassword = this.ProxyPassword;

            // ProFileName is not copied, and the file name and local path that
            // PutFileRequest.SetValues reads are not set here, so they keep TransferSettings' own
            // values until the caller fills them.
            return sasTransferSettings;
        }

        /// <summary>
        /// Clone処理
        /// </summary>
        public override object Clone()
        {
            // Every field is a string, bool, int or enum, so the shallow copy already gives an
            // independent profile.
            SasDataFile clone = (SasDataFile)this.MemberwiseClone (false);

            return clone;
        }
        #endregion
    }
}
