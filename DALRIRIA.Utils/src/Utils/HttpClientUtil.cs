/*
 * Thin JSON-over-HTTP wrappers on WebClient. Each call builds a fresh UTF-8 client carrying the
 * caller's headers, sends a GET or a JSON POST, and deserializes the response text into T.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace DALRIRIA.Utils.Utils
{
    /// <summary>
    /// HTTP 请求：请求头原样加入，应答按 UTF-8 读取并反序列化为 T
    /// </summary>
    public static class HttpClientUtil
    {
        public static T Get<T>(string url, Dictionary<string, string> headers)
        {
            using (WebClient wc = NewClient(headers))
            {
                // An HTTP error status surfaces as a WebException from DownloadString, and nothing
                // is caught here.
                return JsonConvert.DeserializeObject<T>(wc.DownloadString(url));
            }
        }

        public static T PostJson<T>(string url, object data)
        {
            // Sends no extra headers; NewClient accepts null.
            return PostJson<T>(url, null, data);
        }

        public static T PostJson<T>(string url, Dictionary<string, string> headers, object data)
        {
            using (WebClient wc = NewClient(headers))
            {
                // Content-Type is added after the caller's headers, and the request body is the
                // data object serialized with Json.NET.
                wc.Headers.Add("Content-Type", "application/json");
                return JsonConvert.DeserializeObject<T>(wc.UploadString(url, "POST", JsonConvert.SerializeObject(data)));
            }
        }

        private static WebClient NewClient(Dictionary<string, string> headers)
        {
            var wc = new WebClient { Encoding = Encoding.UTF8 };
            // Null headers mean that no headers are added, and each key is added exactly as given.
            if (headers != null)
            {
                foreach (KeyValuePair<string, string> kv in headers)
                    wc.Headers.Add(kv.Key, kv.Value);
            }
            return wc;
        }
    }
}
