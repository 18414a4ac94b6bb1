using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;

namespace DalleTro.Transfer.Sas
{
    /// <summary>
    /// SAS が HTTP エラーと共に返したエラー応答を表す例外です。
    /// Message holds the HTTP status ("400 Bad Request"); DetailMessage the error text of the
    /// reply and the validation messages of each parameter.
    /// </summary>
    public class SasException : Exception
    {
        /// <summary>
        /// The response must still be open, because its status is read here.
        /// </summary>
        /// <param name="response">エラーの HTTP 応答</param>
        /// <param name="innerException">応答を運んできた WebException</param>
        /// <param name="errorResponse">応答の JSON ボディ</param>
        public SasException(HttpWebResponse response, WebException innerException, ErrorResponse errorResponse)
            : base(string.Format(CultureInfo.InvariantCulture, "{0} {1}", (int)response.StatusCode, response.StatusDescription), innerException)
        {
            List<string> lines = new List<string>();
            if (!string.IsNullOrEmpty(errorResponse.ErrorMessage))
            {
                lines.Add(errorResponse.ErrorMessage);
            }
            if (errorResponse.Errors != null)
            {
                foreach (KeyValuePair<string, string[]> error in errorResponse.Errors)
                {
                    lines.Add(error.Key + ": " + string.Join(" ", error.Value ?? new string[0]));
                }
            }
            this.DetailMessage = string.Join(Environment.NewLine, lines);
        }

        /// <summary>
        /// エラー応答の詳細メッセージを取得します。
        /// </summary>
        public string DetailMessage { get; private set; }
    }
}
