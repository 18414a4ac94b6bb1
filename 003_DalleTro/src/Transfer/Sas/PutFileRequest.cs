/*
 * Builds the multipart form body that uploads one local file together with its MD5 checksum,
 * target name and folder. SetValues copies login, folder, file name and local path from
 * TransferSettings on top of the base request values; FileId is set separately, and
 * BuildMultiPartFormDataContent then writes the fields in a fixed order through
 * HttpMultiPartFormDataBuilder.
 */
using System;
using System.Net;
using System.IO;
using System.Security.Cryptography;

namespace DalleTro.Transfer.Sas
{
    /// <summary>
    /// PutFileリクエスト
    /// </summary>
    public class PutFileRequest : Request
    {
        #region データ
        /// <summary>ログインIDの鍵</summary>
        private const string LOGIN_ID_KEY = "login_id";
        ///<summary>ファイルIDの鍵</summary>
        private const string FILE_ID_KEY = "file_id";
        ///<summary>アップロードコンテンツの鍵</summary>
        private const string UPLOAD_CONTENT_KEY = "upload_content";
        ///<summary>MD5チェックサムの鍵</summary>
        private const string MD5_CHECK_SUM_KEY = "md5_checksum";
        ///<summary>パス名の鍵</summary>
        private const string NAME_KEY = "name";
        ///<summary>ディレクトリの鍵</summary>
        private const string DIRECTORY_KEY = "directory";
        #endregion

        #region プロパティ
        /// <summary>アクセストークン</summary>
        public string AccessToken { get; set; }
        /// <summary>セッションID</summary>
        public string SessionId { get; set; }
        /// <summary>ログインID</summary>
        public string LoginId { get; set; }
        /// <summary>ファイルID</summary>
        public string FileId { get; set; }
        /// <summary>ディレクトリ</summary>
        public string Directory { get; set; }
        /// <summary>拡張子込みのファイル名</summary>
        public string NameWithExtension { get; set; }
        /// <summary>ローカルファイルパス</summary>
        public string LocalFilePath { get; set; }
        #endregion

        #region 関数
        /// <summary>
        /// 送信元情報を設定する
        /// </summary>
        public override void SetValues(TransferSettings transferSettigs)
        {
            // This override leaves FileId, AccessToken and SessionId untouched.
            base.SetValues(transferSettigs);
            LoginId = transferSettigs.LoginId;
            Directory = transferSettigs.SasFolder;
            NameWithExtension = transferSettigs.SasFileName;
            LocalFilePath = transferSettigs.LocalFilePath;
        }

        /// <summary>
        /// 送信用ポストデータの作成
        /// </summary>
        public void BuildMultiPartFormDataContent(HttpWebRequest httpWebRequest)
        {
            using (HttpMultiPartFormDataBuilder builder = new HttpMultiPartFormDataBuilder(httpWebRequest))
            {
                // The stream is opened before any field is written; fields go out as login_id,
                // file_id, upload_content, md5_checksum, name and directory.
                builder.OpenStream();
                builder.WriteData(LOGIN_ID_KEY, this.LoginId);
                builder.WriteData(FILE_ID_KEY, this.FileId);

                // FileShare.Read lets others read the file during the upload but blocks writers,
                // so the uploaded bytes and the checksum come from the same content.
                using (FileStream fileStream = new FileStream(this.LocalFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    //多くのWEBサーバではフィールドデータは100kバイトが制限らしい
                    builder.WriteFileData(UPLOAD_CONTENT_KEY, "", this.NameWithExtension, fileStream);

                    //MD5CheckSum
                    BuildMd5CheckSum(builder, fileStream);
                }

                // Sends the name without its extension, so "label.lbx" becomes "label".
                builder.WriteData(NAME_KEY, Path.GetFileNameWithoutExtension(this.NameWithExtension));
                builder.WriteData(DIRECTORY_KEY,this.Directory);
            }
        }

        /// <summary>
        /// MD5CkeckSumの作成
        /// </summary>
        private void BuildMd5CheckSum(HttpMultiPartFormDataBuilder builder, FileStream fileStream)
        {
            //Fileの先頭に戻ってMD5を求める
            fileStream.Seek(0, SeekOrigin.Begin);
            // Hashing the already-open stream keeps the checksum tied to the content just
            // uploaded.
            byte[] hashValue;
            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
            {
                // BitConverter gives dash-separated uppercase hex, which is then lowercased with
                // the dashes removed, so bytes AB and 01 become "ab01" and the 16 hash bytes give
                // 32 characters.
                hashValue = md5.ComputeHash(fileStream);
            }
            //送信用文字列に変換(小文字)
            string md5String = BitConverter.ToString(hashValue).ToLower().Replace("-", "");

            //CheckSumを追加
            builder.WriteData(MD5_CHECK_SUM_KEY, md5String);
        }
        #endregion

    }
}
