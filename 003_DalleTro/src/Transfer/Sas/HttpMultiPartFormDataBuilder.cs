using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;

namespace DalleTro.Transfer.Sas
{
    /// <summary>
    /// HttpWebRequest のボディを multipart/form-data で書き込むクラスです。
    /// OpenStream sets the content type and opens the request stream, each Write call adds one
    /// part, and Dispose writes the closing boundary and closes the stream.
    /// </summary>
    internal class HttpMultiPartFormDataBuilder : IDisposable
    {
        private readonly HttpWebRequest mHttpWebRequest;
        private readonly string mBoundary;
        private Stream mStream;

        public HttpMultiPartFormDataBuilder(HttpWebRequest httpWebRequest)
        {
            this.mHttpWebRequest = httpWebRequest;
            this.mBoundary = "----------" + Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// 送信ストリームを開きます。
        /// </summary>
        public void OpenStream()
        {
            this.mHttpWebRequest.ContentType = "multipart/form-data; boundary=" + this.mBoundary;
            this.mStream = this.mHttpWebRequest.GetRequestStream();
        }

        /// <summary>
        /// テキストのフィールドを書き込みます。
        /// </summary>
        public void WriteData(string name, string value)
        {
            this.WriteText(string.Format(CultureInfo.InvariantCulture,
                "--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}\r\n", this.mBoundary, name, value));
        }

        /// <summary>
        /// ファイルのフィールドを書き込みます。An empty content type sends
        /// application/octet-stream. The data is copied from its current position to its end.
        /// </summary>
        public void WriteFileData(string name, string contentType, string fileName, Stream data)
        {
            if (string.IsNullOrEmpty(contentType))
            {
                contentType = "application/octet-stream";
            }
            this.WriteText(string.Format(CultureInfo.InvariantCulture,
                "--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: {3}\r\n\r\n",
                this.mBoundary, name, fileName, contentType));
            data.CopyTo(this.mStream);
            this.WriteText("\r\n");
        }

        /// <summary>
        /// 終端の境界を書き込み、送信ストリームを閉じます。
        /// </summary>
        public void Dispose()
        {
            if (this.mStream != null)
            {
                this.WriteText("--" + this.mBoundary + "--\r\n");
                this.mStream.Close();
                this.mStream = null;
            }
        }

        private void WriteText(string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            this.mStream.Write(bytes, 0, bytes.Length);
        }
    }
}
