/*
 * Carries the local file path and upload URL for a file upload and streams the file's bytes into
 * an HttpWebRequest body. SetValues copies LocalFilePath from the transfer settings after the base
 * values are set.
 */
using System;
using Newtonsoft.Json;
using System.Net;
using System.IO;

namespace DalleTro.Transfer.Sas
{   
    public class HttpPutFileRequest : Request
    {
        public string LocalFilePath { get; set; }

        public string UploadUrl { get; set; }
        
        /// <summary>
        /// Copy settings object criteriaConvert to a request value inside the object.
        /// </summary>
        /// <param name="transferSettigs">Settings which are used by this method</param>
        public override void SetValues(TransferSettings transferSettigs){
            base.SetValues(transferSettigs);

            this.LocalFilePath = transferSettigs.LocalFilePath;
        }

        public void BuildStreamContent(HttpWebRequest httpWebRequest) {
            // The file is opened read-only with FileShare.Read, so other readers may keep it open.
            // Both streams are disposed when copying ends, which closes the request body.
            using( FileStream fileStream = new FileStream(this.LocalFilePath, FileMode.Open, FileAccess.Read, FileShare.Read)){
                using( Stream webRequestStream = httpWebRequest.GetRequestStream() ){
                    this.CopyTo(fileStream, webRequestStream);
                }
            }
        }

        public void CopyTo(Stream input, Stream output)
        {
            // Copies in 16 KB chunks (16 * 1024 = 16384 bytes) and writes only the bytes actually
            // read, so the last partial chunk isn't padded.
            byte[] buffer = new byte[16 * 1024];
            int bytesRead;

            while((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, bytesRead);
            }
        }
    }
}
