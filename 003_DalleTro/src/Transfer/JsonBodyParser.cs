/*
 * Deserializes the body of an HTTP response as JSON into T with a default Json.NET serializer,
 * reading the response stream through readers that are disposed once parsing ends.
 */
using System.IO;
using System.Net;
using Newtonsoft.Json;

namespace DalleTro.Transfer
{
    internal class JsonBodyParser<T>
    {
        /// <summary>
        /// 指定されたHTTPレスポンスのBody部を指定された型にデシリアライズします。
        /// </summary>
        /// <param name="httpWebResponse">HTTPレスポンス</param>
        public T Parse(HttpWebResponse httpWebResponse)
        {
            using (StreamReader sr = new StreamReader(httpWebResponse.GetResponseStream()))
            using (JsonTextReader qtr = new JsonTextReader(sr))
            {
                JsonSerializer js = new JsonSerializer();
                return js.Deserialize<T>(qtr);
            }
        }
    }
}
