/*
 * Serializes JsonObject with Json.NET and writes the result as the body of the wrapped
 * HttpWebRequest. JsonObject, and any headers the request needs, must be set before Build, because
 * headers cannot be changed once the request stream has been obtained.
 */
using Newtonsoft.Json;
using System.IO;
using System.Net;

namespace DalleTro.Transfer
{
    /// <summary>
    /// Json(HttpWebRequest)コントローラ
    /// </summary>
    /// <typeparam name="TypeT">Jsonシリアライズクラス</typeparam>
    internal class JsonBodyBuilder<TypeT>
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="httpWebRequest">HttpWebRequest クラス</param>
        public JsonBodyBuilder(HttpWebRequest httpWebRequest)
        {
            this.HttpWebRequest = httpWebRequest;
        }

        /// <summary>
        /// HttpWebRequest
        /// </summary>
        private HttpWebRequest HttpWebRequest
        {
            get;
            set;
        }

        /// <summary>
        /// Jsonオブジェクト
        /// </summary>
        public TypeT JsonObject
        {
            get;
            set;
        }

        /// <summary>
        /// HttpWebRequestのRequestStreamを確立する
        /// </summary>
        public void Build()
        {
            // A null JsonObject serializes to the text "null".
            string json = JsonConvert.SerializeObject(this.JsonObject);

            // Disposing the writer flushes the JSON and closes the request stream, which completes
            // the body.
            using (StreamWriter sw = new StreamWriter(this.HttpWebRequest.GetRequestStream()))
            {
                sw.Write(json);
            }
        }
    }
}
