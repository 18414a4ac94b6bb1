/*
 * Uploads a file to the SAS service through a fixed chain of calls: authenticate, begin put, HTTP
 * put to the returned URL, complete put, and an optional receive notification. Each step builds
 * its request from mTransferSettings plus the access token and a session ID taken from an earlier
 * response, and stores its own response in a field that later steps read. The call order therefore
 * matters, and SetTransferSettings must be called before Run. GetExistedFile looks for a file with
 * the same name already on the service, and PutFile sends that file's ID, or "0" when none was
 * found.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;

using DalleTro.Transfer.Sas;

namespace DalleTro.Transfer
{
    /// <summary>
    /// SASへデータ転送するクラス
    /// </summary>
    public class SasTransfer
    {
        TransferSettings mTransferSettings;
        AuthenticateResponse mAuthenticateResponse;
        GetListResponse mGetListResponse;
        SasFile mExistedFile;
        PutFileResponse mPutFileResponse;
        PutBeginResponse mPutBeginResponse;
        HttpWebResponse mHttpUploadResponse;
        PutCompleteResponse mPutCompleteResponse;
        FileNotificationResponse mFileNotificationResponse;

        /// <summary>
        /// 同期設定のセッター
        /// </summary>
        /// <param name="value">同期設定に設定する値</param>
        public void SetTransferSettings(TransferSettings value)
        {
            mTransferSettings = value;
        }

        /// <summary>
        /// Any exception from a step propagates out of Run, and the progress value is set to
        /// progressMax only after every step has succeeded.
        /// </summary>
        public void Run(IProgress progress, int progressMax)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Reset();
            stopWatch.Start();

            Authenticate();

            // Session IDs are chained: PutBegin uses the authentication session, and PutComplete
            // uses the one returned by PutBegin.
            PutBegin(mAuthenticateResponse.NextSessionId);
            // Only the first file entry of the PutBegin response is uploaded and completed.
            HttpPutFile(mPutBeginResponse.Files[0].Url);
            PutComplete(mPutBeginResponse.NextSessionId, mPutBeginResponse.Files[0].FileId);

            // The notification, sent only when enabled, uses the session returned by PutComplete.
            if (mTransferSettings.IsUseReceiveFileNotifications)
            {
                FileNotification(mPutCompleteResponse.NextSessionId, mPutBeginResponse.Files[0].FileId);
            }

            if (progress != null)
            {
                progress.Value = progressMax;
            }

            stopWatch.Stop();
        }

        /// <summary>
        /// 認証API
        /// </summary>
        private void Authenticate()
        {
            AuthenticateRequest authenticateRequest = new AuthenticateRequest();
            authenticateRequest.SetValues(mTransferSettings);
            Authenticate apiAuthenticate = new Authenticate();
            apiAuthenticate.SetRequest(authenticateRequest);
            mAuthenticateResponse = apiAuthenticate.Execute();
        }

        /// <summary>
        /// ファイル管理一覧取得API
        /// </summary>
        /// <param name="sessionId">セッションID</param>
        private void GetExistedFile(string sessionId)
        {
            GetListRequest getListRequest = new GetListRequest();
            getListRequest.SetValues(mTransferSettings);
            // Every call reuses the access token from the single Authenticate response.
            getListRequest.AccessToken = mAuthenticateResponse.AccessToken;
            getListRequest.SessionId = sessionId;
            GetList getList = new GetList();
            getList.SetRequest(getListRequest);
            mGetListResponse = getList.Execute();

            foreach (SasFile item in mGetListResponse.Files)
            {
                // Compares the request's FileName + "." + Extension with the item's Name plus the
                // extension of its FileName, case-insensitively; e.g. "menu.bin" matches Name
                // "menu" with FileName "x.BIN".
                string fileName1 = getListRequest.FileName + "." + getListRequest.Extension;
                string fileName2 = item.Name + Path.GetExtension(item.FileName);
                if (string.Equals(fileName1, fileName2, StringComparison.InvariantCultureIgnoreCase))
                {
                    // With a group value set, the value is parsed as an int, so non-numeric text
                    // throws FormatException. The first name match decides: it is kept if its
                    // groups contain the value, and otherwise the search stops with no file found.
                    if (string.IsNullOrEmpty(mTransferSettings.SasGroupTreeValue) == false)
                    {
                        if (item.DeliveryGroupId.Contains(int.Parse(mTransferSettings.SasGroupTreeValue)))
                        {
                            mExistedFile = item;
                            break;
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        mExistedFile = item;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// ファイル入力開始・登録申請API
        /// </summary>
        private void PutFile(string sessionId)
        {
            PutFileRequest putFileRequest = new PutFileRequest();
            putFileRequest.SetValues(mTransferSettings);
            putFileRequest.AccessToken = mAuthenticateResponse.AccessToken;
            putFileRequest.SessionId = sessionId;
            // Sends "0" as the file ID when no existing file was found.
            putFileRequest.FileId = mExistedFile != null ? mExistedFile.Id : "0";
            PutFile putFile = new PutFile();
            putFile.SetRequest(putFileRequest);
            mPutFileResponse = putFile.Execute();
        }

        /// <summary>
        /// ファイル入力開始・登録申請API
        /// </summary>
        private void PutBegin(string sessionId)
        {
            PutBeginRequest putBeginRequest = new PutBeginRequest();
            putBeginRequest.SetValues(mTransferSettings);
            putBeginRequest.AccessToken = mAuthenticateResponse.AccessToken;
            putBeginRequest.SessionId = sessionId;
            PutBegin putBegin = new PutBegin();
            putBegin.SetRequest(putBeginRequest);
            mPutBeginResponse = putBegin.Execute();
        }

        /// <summary>
        /// ファイル転送API
        /// </summary>
        private void HttpPutFile(string url)
        {
            HttpPutFileRequest httpUploadFileRequset = new HttpPutFileRequest();
            httpUploadFileRequset.SetValues(mTransferSettings);
            httpUploadFileRequset.UploadUrl = url;
            HttpPutFile httpPutFile = new HttpPutFile();
            httpPutFile.SetRequest(httpUploadFileRequset);
            mHttpUploadResponse = httpPutFile.Execute();
        }

        /// <summary>
        /// ファイル入力完了API
        /// </summary>
        private void PutComplete(string sessionId, string fileId)
        {
            PutCompleteRequest putCompleteRequest = new PutCompleteRequest();
            putCompleteRequest.SetValues(mTransferSettings);
            putCompleteRequest.AccessToken = mAuthenticateResponse.AccessToken;
            putCompleteRequest.SessionId = sessionId;
            putCompleteRequest.FileId = fileId;
            PutComplete putComplete = new PutComplete();
            putComplete.SetRequest(putCompleteRequest);
            mPutCompleteResponse = putComplete.Execute();
        }

        /// <summary>
        /// 受信通知送信API
        /// </summary>
        private void FileNotification(string sessionId, string fileId)
        {
            FileNotificationRequest fileNotificationRequest = new FileNotificationRequest();
            fileNotificationRequest.SetValues(mTransferSettings);
            fileNotificationRequest.AccessToken = mAuthenticateResponse.AccessToken;
            fileNotificationRequest.SessionId = sessionId;

            // The notification carries a single file ID.
            List<string> l = new List<string>();
            l.Add(fileId);
            fileNotificationRequest.Files = l.ToArray();
            // "1" asks for a forced update only for the ForcedUpdate notification type; every other
            // type sends "0".
            fileNotificationRequest.ForcedUpdate = mTransferSettings.FileNotificationType == FileNotificationTypes.ForcedUpdate ? "1" : "0";
            FileNotification apiFileNotification = new FileNotification();
            apiFileNotification.SetRequest(fileNotificationRequest);
            mFileNotificationResponse = apiFileNotification.Execute();
        }
    }
}
