/*
 * Wraps a Windows Portable Devices COM device for MTP transfer: it opens one device by ID, reads
 * its name, lists child objects, creates folders, deletes objects and streams a local file into a
 * chosen parent object. Each instance holds the COM device and a connected flag, and Connect has
 * to run before Name. The static helpers reach another instance's device through its public
 * _device field. They find the single device that has a non-empty name, then find or create
 * FormatFiles inside a named folder under the last folder directly beneath the device object, and
 * report any file of the given name already there. UpLoadFiles deletes that file and sends the new
 * one. WrapObject turns each listed object into a folder or file wrapper according to its
 * content-type GUID.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

using PortableDeviceApiLib;
using System.Windows.Forms;

namespace DalleTro.Transfer.Mtp
{
    /// <summary>
    /// 携帯型デバイスクラス
    /// </summary>
    public class PortableDevice
    {
        #region メンバ

        /// <summary>
        /// The COM device that Connect opens. It is public because the static search and create
        /// helpers call Content on a device instance passed in to them.
        /// </summary>
        public readonly PortableDeviceClass _device;
        /// <summary>
        /// Connect sets this and Disconnect clears it. Name checks it, while the content methods
        /// never do.
        /// </summary>
        private bool _isConnected;

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="deviceId">本製品識別名称</param>
        public PortableDevice(string deviceId)
        {
            // The COM object is created here but stays closed until Connect opens it with
            // DeviceId.
            _device = new PortableDeviceClass();
            DeviceId = deviceId;
        }

        /// <summary>
        /// 本製品識別名称して使われるDeviceID
        /// </summary>
        public string DeviceId { get; set; }

        /// <summary>
        /// ユーザーが見る本製品名
        /// </summary>
        public string Name
        {
            get
            {
                // ターゲット本製品に接続されていなければ例外
                if (!_isConnected)
                {
                    throw new InvalidOperationException("Not connected to device.");
                }

                IPortableDeviceContent content;
                // Properties are read through the content interface. The object ID "DEVICE" used
                // below refers to the device object itself rather than to a stored file.
                _device.Content(out content);

                IPortableDeviceProperties properties;
                content.Properties(out properties);

                IPortableDeviceValues objectProperties;
                // A null key collection asks for all properties of the object. The name is then
                // read with the same format GUID and pid 4 that the other methods here use for
                // WPD_OBJECT_NAME.
                properties.GetValues("DEVICE", null, out objectProperties);

                string name;
                var key = new _tagpropertykey
                {
                    fmtid = new Guid(0xef6b490d, 0x5cd8, 0x437a, 0xaf, 0xfc, 0xda, 0x8b, 0x60, 0xee, 0x4a, 0x3c),
                    pid = 4,
                };
                // A failed read surfaces as an exception from the COM interop layer.
                // MtpDeviceCount catches the COMException case and treats that device as not a
                // target.
                objectProperties.GetStringValue(ref key, out name);
                return name;
            }
        }

        /// <summary>
        /// 携帯型デバイスへ送信するコンテンツファイルのプロパティを取得する
        /// </summary>
        /// <param name="fileName">チェック対象となるコンテンツファイル名です。</param>
        /// <param name="parentObjectId">親コンテンツオブジェクト識別名称</param>
        /// <returns>コンテンツファイルは次のプロパティが設定されたプロパティコレクションを返す<see cref="IPortableDeviceValues"/><br/>
        /// <c>WPD_OBJECT_PARENT_ID</c>, <c>WPD_OBJECT_SIZE</c>, <c>WPD_OBJECT_NAME</c> and <c>WPD_OBJECT_ORIGINAL_FILE_NAME</c>.
        /// </returns>
        public IPortableDeviceValues GetRequiredPropertiesForContentType(string fileName, string parentObjectId)
        {

            // A new property bag is built on each call. Every key below shares one format GUID and
            // differs only in pid, and the comment above each block names the property it sets.
            IPortableDeviceValues values =
                (IPortableDeviceValues)new PortableDeviceTypesLib.PortableDeviceValuesClass();

            // WPD_OBJECT_PARENT_ID を設定する
            _tagpropertykey parentIdKey = new _tagpropertykey();
            parentIdKey.fmtid = new Guid(0xef6b490d, 0x5cd8, 0x437a, 0xaf, 0xfc, 0xda, 0x8b, 0x60, 0xee, 0x4a, 0x3c);
            parentIdKey.pid = 3;
            values.SetStringValue(ref parentIdKey, parentObjectId);

            // WPD_OBJECT_SIZE を設定する
            var fi = new FileInfo(fileName);
            _tagpropertykey sizeKey = new _tagpropertykey();
            sizeKey.fmtid = new Guid(0xef6b490d, 0x5cd8, 0x437a, 0xaf, 0xfc, 0xda, 0x8b, 0x60, 0xee, 0x4a, 0x3c);
            sizeKey.pid = 11;
            // The size is read from disk at this point, so the file must already exist, or
            // FileInfo throws.
            values.SetUnsignedLargeIntegerValue(ref sizeKey, (ulong)fi.Length);

            // WPD_OBJECT_ORIGINAL_FILE_NAME を設定する
            _tagpropertykey originalFileNameKey = new _tagpropertykey();
            originalFileNameKey.fmtid = new Guid(0xef6b490d, 0x5cd8, 0x437a, 0xaf, 0xfc, 0xda, 0x8b, 0x60, 0xee, 0x4a, 0x3c);
            originalFileNameKey.pid = 12;
            // Both the original file name and the object name get only the file-name part, e.g.
            // C:\tmp\a.bin gives a.bin. WrapObject later prefers the original file name when it
            // lists files.
            values.SetStringValue(ref originalFileNameKey, Path.GetFileName(fileName));

            // WPD_OBJECT_NAME を設定する
            _tagpropertykey nameKey = new _tagpropertykey();
            nameKey.fmtid = new Guid(0xef6b490d, 0x5cd8, 0x437a, 0xaf, 0xfc, 0xda, 0x8b, 0x60, 0xee, 0x4a, 0x3c);
            nameKey.pid = 4;
            values.SetStringValue(ref nameKey, Path.GetFileName(fileName));

            return values;
        }

        /// <summary>
        /// 携帯型デバイス内のフォルダのプロパティを取得する
        /// </summary>
        /// <param name="folderName">フォルダネーム</param>
        /// <param name="parentObjectId">親コンテンツオブジェクト識別名称</param>
        /// <returns>フォルダコンテンツオブジェクトタイプは、次のプロパティと設定されたプロパティのコレクションが返される
        /// <c>WPD_OBJECT_CONTENT_TYPE</c>, <c>WPD_OBJECT_PARENT_ID</c> and <c>WPD_OBJECT_NAME</c>.
        /// </returns>
        public IPortableDeviceValues GetRequiredPropertiesForFolderType(string folderName, string parentObjectId)
        {
            // IPortableDeviceValuesにプロパティを追加する
            IPortableDeviceValues values =
                (IPortableDeviceValues)new PortableDeviceTypesLib.PortableDeviceValuesClass();

            // WPD_OBJECT_CONTENT_TYPE
            // WPD_CONTENT_TYPE_FOLDERを設定
            _tagpropertykey key2 = new _tagpropertykey();
            key2.fmtid = new Guid(0xef6b490d, 0x5cd8, 0x437a, 0xaf, 0xfc, 0xda, 0x8b, 0x60, 0xee, 0x4a, 0x3c);
            key2.pid = 7;
            // folderTypeKey only carries the folder content-type GUID. Its pid is never set or
            // read.
            _tagpropertykey folderTypeKey = new _tagpropertykey();
            folderTypeKey.fmtid = new Guid(0x27e2e392, 0xa111, 0x48e0, 0xab, 0xc, 0xe1, 0x77, 0x5, 0xa0, 0x5f, 0x85);
            // The GUID is copied into a local because SetGuidValue takes it by ref.
            Guid fmtid = folderTypeKey.fmtid;
            values.SetGuidValue(ref key2, ref fmtid);

            // WPD_OBJECT_PARENT_ID
            _tagpropertykey parentIdKey = new _tagpropertykey();
            parentIdKey.fmtid = new Guid(0xef6b490d, 0x5cd8, 0x437a, 0xaf, 0xfc, 0xda, 0x8b, 0x60, 0xee, 0x4a, 0x3c);
            parentIdKey.pid = 3;
            // 親オブジェクトIDを設定
            values.SetStringValue(ref parentIdKey, parentObjectId);

            // WPD_OBJECT_NAME
            // フォルダネームを指定
            _tagpropertykey key = new _tagpropertykey()
            {
                fmtid = new Guid(0xef6b490d, 0x5cd8, 0x437a, 0xaf, 0xfc, 0xda, 0x8b, 0x60, 0xee, 0x4a, 0x3c),
                pid = 4
            };
            // Only these three properties are sent. The device is left to fill in the rest when
            // createFolderId creates the object.
            values.SetStringValue(ref key, folderName);

            return values;
        }

        /// <summary>
        /// 携帯型デバイスへコンテンツファイルを送信する
        /// </summary>
        /// <param name="fileName">マイコンピュータ内のファイル名</param>
        /// <param name="parentObjectId">親コンテンツオブジェクト識別名称</param>
        public void TransferContentToDevice(string fileName, string parentObjectId)
        {
            IPortableDeviceContent content;
            _device.Content(out content);

            // The properties are built before the object is created, so the local file must exist
            // already for its size to be read.
            IPortableDeviceValues values = GetRequiredPropertiesForContentType(fileName, parentObjectId);

            PortableDeviceApiLib.IStream tempStream;
            uint optimalWriteBufferSize = 0;
            string cookie = null;
            // The device returns a write stream for the new object and fills in its preferred
            // chunk size through optimalWriteBufferSize. The cookie is never read afterward.
            content.CreateObjectWithPropertiesAndData(values, out tempStream, ref optimalWriteBufferSize, ref cookie);

            // The interop stream is cast to the framework's ComTypes.IStream to get a byte-array
            // Write and a Commit.
            var targetStream = (System.Runtime.InteropServices.ComTypes.IStream)tempStream;
            // If reading or writing throws, Commit is skipped and the finally block only releases
            // the stream.
            try
            {
                // マイコンピュータからファイルを書き込む
                using (FileStream sourceStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    // The chunk size comes from the device. For example, a 10,000-byte file with a
                    // 4,096-byte buffer is sent in writes of 4,096, 4,096 and 1,808 bytes.
                    var buffer = new Byte[optimalWriteBufferSize];
                    while (true)
                    {
                        var bytesRead = sourceStream.Read(buffer, 0, (int)optimalWriteBufferSize);
                        // Read returns 0 at the end of the file, which ends the loop.
                        if (bytesRead <= 0)
                        {
                            break;
                        }
                        // Only bytesRead bytes of the buffer are written, so a short last chunk is
                        // not padded. IntPtr.Zero means the written count is not reported back.
                        targetStream.Write(buffer, bytesRead, IntPtr.Zero);
                    }
                }

                // 書き込みを確定する
                targetStream.Commit(0);
            }
            finally
            {
                // Only a COM stream has a reference to release.
                if (Marshal.IsComObject(tempStream))
                {
                    Marshal.ReleaseComObject(tempStream);
                }
            }
        }

        /// <summary>
        /// 携帯型デバイスに接続する
        /// </summary>
        public void Connect()
        {
            // すでに接続している場合は何もしない
            if (_isConnected)
            {
                return;
            }

            // Open receives an empty client-information bag.
            IPortableDeviceValues values = (IPortableDeviceValues)new PortableDeviceTypesLib.PortableDeviceValuesClass();
            // If Open throws, _isConnected is never set, so the instance stays disconnected and a
            // later Connect tries again.
            _device.Open(DeviceId, values);
            _isConnected = true;
        }

        /// <summary>
        /// 携帯型デバイスから切断する
        /// </summary>
        public void Disconnect()
        {
            if (!_isConnected)
            {
                return;
            }

            // Close runs only on a connected instance, so repeated Disconnect calls are harmless.
            _device.Close();
            _isConnected = false;
        }

        /// <summary>
        /// ポータブルデバイスオブジェクトのラッパー
        /// </summary>
        /// <param name="properties">
        /// <see cref="IPortableDeviceProperties"/>
        /// </param>
        /// <param name="objectId">本製品に接続時取得されるID</param>
        /// <returns><see cref="PortableDeviceObject"/></returns>
        public static PortableDeviceObject WrapObject(IPortableDeviceProperties properties, string objectId)
        {
            // Starts empty so that a missing original file name leaves the listed name unchanged.
            string originalFileName = "";

            // 対応しているプロパティを取得する
            IPortableDeviceKeyCollection keys;
            properties.GetSupportedProperties(objectId, out keys);

            // オブジェクトの値を取得する
            IPortableDeviceValues values;
            // All supported properties of the object are fetched into one bag. The name, original
            // file name and content type are then read from it.
            properties.GetValues(objectId, keys, out values);

            // WPD_OBJECT_NAMEを取得する
            string name;
            var key = new _tagpropertykey()
            {
                fmtid = new Guid(0xef6b490d, 0x5cd8, 0x437a, 0xaf, 0xfc, 0xda, 0x8b, 0x60, 0xee, 0x4a, 0x3c),
                pid = 4,
            };
            // This read is not guarded, so an object without a name makes WrapObject throw.
            values.GetStringValue(ref key, out name);

            // The original file name is optional: a failed read is caught and treated as empty.
            try
            {
                // 携帯型デバイスからWPD_OBJECT_ORIGINAL_FILE_NAMEを取得する
                var originalKey = new _tagpropertykey()
                {
                    fmtid = new Guid(0xef6b490d, 0x5cd8, 0x437a, 0xaf, 0xfc, 0xda, 0x8b, 0x60, 0xee, 0x4a, 0x3c),
                    pid = 12,
                };
                values.GetStringValue(ref originalKey, out originalFileName);
            }
            catch (Exception)
            {
                originalFileName = "";
            }
            // WPD_OBJECT_CONTENT_TYPEプロパティをチェックして、
            // フォルダのInstantiationが可能か判断する。
            // そうでなければ、単純にコンテンツのInstantiationを行う
            Guid contentType;
            var key2 = new _tagpropertykey()
            {
                fmtid = new Guid(0xef6b490d, 0x5cd8, 0x437a, 0xaf, 0xfc, 0xda, 0x8b, 0x60, 0xee, 0x4a, 0x3c),
                pid = 7,
            };
            values.GetGuidValue(ref key2, out contentType);

            Guid folderTypeGuid = new Guid(0x27e2e392, 0xa111, 0x48e0, 0xab, 0x0c, 0xe1, 0x77, 0x05, 0xa0, 0x5f, 0x85);
            Guid functionalTypeGuid = new Guid(0x99ed0160, 0x17ff, 0x4c44, 0x9d, 0x98, 0x1d, 0x7a, 0x6f, 0x94, 0x19, 0x21);
            // コンテンツのタイプがフォルダの場合
            if (contentType == folderTypeGuid ||
                contentType == functionalTypeGuid)
            {
                // フォルダをInstantiation
                return new PortableDeviceFolder(objectId, name);
            }
            else
            {
                // WPD_OBJECT_ORIGINAL_FILE_NAMEがあればnameを上書きする。
                if (originalFileName.CompareTo("") != 0)
                {
                    // For files, a non-empty original file name replaces the object name.
                    // serachFileId compares against this value.
                    name = originalFileName;
                }

                // コンテンツをInstantiation
                return new PortableDeviceFile(objectId, name);
            }
        }

        /// <summary>
        /// 携帯型デバイス内のファイルを削除する
        /// </summary>
        /// <param name="fileId">削除するファイルのオブジェクトID</param>
        public void DeleteFile(string fileId)
        {
            IPortableDeviceContent content;
            _device.Content(out content);

            tag_inner_PROPVARIANT objectId;
            // Delete takes object IDs as PROPVARIANTs, so the string ID is converted first.
            StringToPropVariant(fileId, out objectId);

            IPortableDevicePropVariantCollection objectIds = new PortableDeviceTypesLib.PortableDevicePropVariantCollectionClass() as IPortableDevicePropVariantCollection;
            tag_inner_PROPVARIANT pPV = objectId;
            // The single ID is wrapped in a one-item collection because Delete takes a collection.
            objectIds.Add(ref  pPV);

            IPortableDevicePropVariantCollection deleteResults = null;
            // deleteResults is never read afterward, so only an exception from Delete itself is
            // seen by the caller.
            content.Delete(0, objectIds, ref deleteResults);
        }

        /// <summary>
        /// 文字列をPROPVARIANTに変換して返す
        /// </summary>
        /// <param name="value">変換する文字列</param>
        /// <param name="propvarValue">変換結果の<see cref="tag_inner_PROPVARIANT"/></param>
        private static void StringToPropVariant(string value, out tag_inner_PROPVARIANT propvarValue)
        {
            IPortableDeviceValues values = (IPortableDeviceValues)new PortableDeviceTypesLib.PortableDeviceValuesClass();
            _tagpropertykey pKey = new _tagpropertykey();
            pKey.fmtid = new Guid(0xef6b490d, 0x5cd8, 0x437a, 0xaf, 0xfc, 0xda, 0x8b, 0x60, 0xee, 0x4a, 0x3c);
            pKey.pid = 2;
            values.SetStringValue(ref pKey, value);
            // The bag is used only to turn a string into a PROPVARIANT. The value is stored under
            // a key and read straight back, so which key is used does not change the result.
            values.GetValue(ref pKey, out propvarValue);
        }

        /// <summary>
        /// 接続されている携帯型デバイスを1台だけ取得する
        /// </summary>
        /// <param name="mtpDevice"><see cref="PortableDevice"/></param>
        /// <returns><see cref="PortableDevice"/></returns>
        public static PortableDevice MtpDeviceCount(PortableDevice mtpDevice)
        {
            var devices = new PortableDeviceCollection();
            devices.Refresh();

            // Counts devices with a non-empty name. It only decides the not-found message, because
            // a second match returns early.
            int deviceCount = 0;
            foreach (PortableDevice device in devices)
            {
                // Each device is connected before its name is read. Connect sits outside the try,
                // so a failure to open one device propagates to the caller instead of skipping it.
                device.Connect();
                try
                {
                    // ポータブルデバイスから受け取った本製品名が空でなければ
                    // 対象デバイスとして数える
                    if (!string.IsNullOrEmpty(device.Name))
                    {
                        // A second match, or a first match when the caller already passed in a
                        // device, disconnects both and returns null after a warning. For example,
                        // with mtpDevice null and two named devices, the first is kept and the
                        // second triggers the warning.
                        deviceCount++;

                        // 2台以上は認めない
                        if (mtpDevice != null)
                        {
                            // すべて切断する
                            device.Disconnect();
                            mtpDevice.Disconnect();

                            MessageBox.Show(Language.MessageString.MulutipleDevices,
                                LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return null;
                        }

                        // The matched device stays connected, and the caller receives it still
                        // open.
                        mtpDevice = device;
                    }
                    else
                    {
                        // ターゲットデバイスでない場合は切断する
                        device.Disconnect();
                    }

                }
                catch (COMException)
                {
                    // A COM failure while reading the name disconnects that device and moves on
                    // without counting it.
                    device.Disconnect();
                }
            }

            // ターゲットデバイスが見つからなかったら
            if (deviceCount == 0)
            {
                MessageBox.Show(Language.MessageString.NotFoundDevices, LibraryConfiguration.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Reached when every device was unnamed or failed, or when the collection was
                // empty.
                return null;
            }

            // Exactly one named device reaches this point, still connected.
            return mtpDevice;
        }

        /// <summary>
        /// 接続した携帯型デバイス内にデータ転送フォルダまたはデータ転送ファイルが存在するか判別する
        /// </summary>
        /// <param name="mtpDevice"><see cref="PortableDevice"/></param>
        /// <param name="fileName">探しているファイル名前</param>
        /// <returns>[0]はデータ転送フォルダのID, [1]はファイルのID</returns>
        public static string[] Settings_DeviceFolderIds(PortableDevice mtpDevice, string fileName)
        {
            // 返す配列
            string[] folderIds = new string[2];

            // The wrapper is used only for its Id, "DEVICE", as the parent of the first search.
            PortableDeviceFolder device = null;
            string telriviaId = null;
            // formatFilesId holds the TELRIVIA folder ID. The FormatFiles ID goes into [0].
            string formatFilesId = null;

            // 携帯型デバイス内のFunction Objectを探す
            device = new PortableDeviceFolder("DEVICE", "DEVICE");

            // An empty name matches any folder, so telriviaId is the last folder enumerated
            // directly under the device object. If there is none, both entries stay null.
            try
            {
                // 携帯型デバイス内にあるオブジェクトIDを探して返す
                telriviaId = serachFolderId(mtpDevice, device.Id, "");

                // 携帯型デバイス内のFunction Objectが見つかってたら
                if (!string.IsNullOrEmpty(telriviaId))
                {

                    // 携帯型デバイスからSATOフォルダIDを探す
                    formatFilesId = serachFolderId(mtpDevice, telriviaId, "TELRIVIA");

                    // 携帯型デバイス内にSATOフォルダがなかったら
                    if (string.IsNullOrEmpty(formatFilesId))
                    {
                        // SATOフォルダを作成
                        createFolderId(mtpDevice, telriviaId, "TELRIVIA");

                        // 作成したSATOフォルダをもう一回検索する
                        formatFilesId = serachFolderId(mtpDevice, telriviaId, "TELRIVIA");
                    }

                    // 携帯型デバイスからFormatFilesフォルダIDを探す
                    folderIds[0] = serachFolderId(mtpDevice, formatFilesId, "FormatFiles");

                    // 携帯型デバイスからFormatFilesフォルダIDが見つからなかったら
                    if (string.IsNullOrEmpty(folderIds[0]))
                    {
                        // FormatFilesフォルダを作成
                        createFolderId(mtpDevice, formatFilesId, "FormatFiles");

                        // 作成したFormatFilesフォルダをもう一回検索する
                        folderIds[0] = serachFolderId(mtpDevice, formatFilesId, "FormatFiles");
                    }
                    else
                    {
                        // 見つかったら次はFormatFilesフォルダ内のファイルを探す
                        folderIds[1] = serachFileId(mtpDevice, folderIds[0], fileName);
                    }
                }
            }
            catch (Exception e)
            {
                // The exception message goes into [1], where a file ID is otherwise expected. [0]
                // is cleared so that the caller reports the failure instead of uploading.
                folderIds[0] = null;
                folderIds[1] = e.Message;
            }

            // Possible results: both entries null when no folder is found under DEVICE; [0] set
            // and [1] null when FormatFiles was just created or holds no file of that name; both
            // set when the file exists; [0] null and [1] an error message after an exception.
            return folderIds;
        }

        /// <summary>
        /// 携帯型デバイス内のFormatFilesフォルダにコンテンツファイルをアップロードする
        /// </summary>
        /// <param name="mtpDevice"><see cref="PortableDevice"/></param>
        /// <param name="tempPath">転送ファイル</param>
        /// <param name="formatFilesFolderId">フォルダオブジェクトID</param>
        /// <param name="existedTargetFormatFileId">上書きされるファイル</param>
        public static void UpLoadFiles(PortableDevice mtpDevice, string tempPath, string formatFilesFolderId, string existedTargetFormatFileId)
        {
            // 転送前にフォルダ内にファイルがあったらそのファイルを消す
            if (existedTargetFormatFileId != null)
            {
                // Takes the [1] value from Settings_DeviceFolderIds. Null there means no file of
                // that name was found, so nothing is deleted before the transfer.
                mtpDevice.DeleteFile(existedTargetFormatFileId);
            }

            // ファイルの転送を行う
            mtpDevice.TransferContentToDevice(tempPath, formatFilesFolderId);
        }

        /// <summary>
        /// 指定したフォルダのコンテンツオブジェクト識別名称取得する
        /// </summary>
        /// <param name="device"><see cref="PortableDevice"/></param>
        /// <param name="pszParentObjectID">親コンテンツオブジェクト識別名称</param>
        /// <param name="selectFolderId">探しているフォルダ名前</param>
        /// <returns>フォルダのコンテンツオブジェクト識別名称</returns>
        private static string serachFolderId(PortableDevice device, string pszParentObjectID, string selectFolderId)
        {
            // Stays null when nothing matches. Each match overwrites it, so the last matching
            // folder in enumeration order wins.
            string searcedFolderId = null;

            IPortableDeviceContent content;
            device._device.Content(out content);

            IPortableDeviceProperties properties;
            content.Properties(out properties);

            // フォルダコンテンツの列挙
            IEnumPortableDeviceObjectIDs childObjectIds;
            // Lists the direct children of the parent object only, so deeper folders are never
            // matched.
            content.EnumObjects(0, pszParentObjectID, null, out childObjectIds);

            // フォルダの中にあるコンテンツを列挙
            uint numFetched = 0;
            do
            {
                string childObjectId;
                // Fetches one ID at a time. numFetched becomes 0 once the enumeration runs out,
                // which ends the loop.
                childObjectIds.Next((uint)1, out childObjectId, ref numFetched);

                if (numFetched > 0)
                {
                    // WrapObject reads each child's properties to decide whether it is a folder or
                    // a file.
                    PortableDeviceObject currentObject = WrapObject(properties, childObjectId);
                    if (currentObject is PortableDeviceFolder)
                    {
                        // An empty name matches any folder.
                        if (currentObject.Name == selectFolderId || selectFolderId == "")
                        {
                            searcedFolderId = currentObject.Id;
                        }
                    }
                }
            }
            while (numFetched > 0);

            return searcedFolderId;
        }

        /// <summary>
        /// 指定したフォルダにファイルがあるか探し、そのファイルのIDを取得する
        /// </summary>
        /// <param name="device"><see cref="PortableDevice"/></param>
        /// <param name="pszParentObjectID">親コンテンツオブジェクト識別名称</param>
        /// <param name="selectFolderId">探しているファイル名前</param>
        /// <returns>探しているフォルダ内にあるファイルのIDを返す</returns>
        private static string serachFileId(PortableDevice device, string pszParentObjectID, string selectFolderId)
        {
            // Same search as serachFolderId but for file objects, matched against the original
            // file name when one exists. The last match wins.
            string searcedFolderId = null;

            IPortableDeviceContent content;
            device._device.Content(out content);

            IPortableDeviceProperties properties;
            content.Properties(out properties);

            // フォルダ内のオブジェクトを列挙する。
            IEnumPortableDeviceObjectIDs childObjectIds;
            content.EnumObjects(0, pszParentObjectID, null, out childObjectIds);

            uint numFetched = 0;
            do
            {
                string childObjectId;
                childObjectIds.Next((uint)1, out childObjectId, ref numFetched);

                if (numFetched > 0)
                {
                    PortableDeviceObject currentObject = WrapObject(properties, childObjectId);
                    if (currentObject is PortableDeviceFile)
                    {
                        // An empty name matches any file.
                        if (currentObject.Name == selectFolderId || selectFolderId == "")
                        {
                            searcedFolderId = currentObject.Id;
                        }
                    }
                }
            }
            while (numFetched > 0);

            return searcedFolderId;
        }

        /// <summary>
        /// 指定した親オブジェクトの下にフォルダを作成する
        /// </summary>
        /// <param name="device"><see cref="PortableDevice"/></param>
        /// <param name="pszParentObjectID">親コンテンツオブジェクト識別名称</param>
        /// <param name="createFolderId">作成するフォルダ名</param>
        private static void createFolderId(PortableDevice device, string pszParentObjectID, string createFolderId)
        {
            IPortableDeviceContent content;
            device._device.Content(out content);

            IPortableDeviceProperties properties;
            content.Properties(out properties);

            // Builds the folder content type, parent ID and name properties.
            IPortableDeviceValues folderProperties = device.GetRequiredPropertiesForFolderType(createFolderId, pszParentObjectID);
            var createdIdFolder = pszParentObjectID;
            // The ref argument starts as the parent ID and receives the new object's ID. That ID
            // is not returned, so callers search for the folder again after creating it.
            content.CreateObjectWithPropertiesOnly(folderProperties, ref createdIdFolder);
        }
    }

}
