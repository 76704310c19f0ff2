/*
 * Static wrappers around WebClient: GET and POST calls that return the response text or
 * deserialize it with Json.NET, file downloads with optional progress, and a hand-built
 * multipart/form-data upload. Each call creates and disposes its own WebClient, so no headers or
 * cookies carry over between calls. Query and form strings URL-encode their values;
 * DictionaryToString joins pairs as they are. Network errors and error status codes come out as
 * WebException, which these methods let propagate.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace eElectronicPriceTag.Module.Helper
{
    public class HttpClientHelper
    {

        #region GET

        /// <summary>
        /// GET 请求  
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string Get(string url)
        {
            using (WebClient wc = new WebClient())
            {
                wc.Encoding = Encoding.UTF8;
               
                return wc.DownloadString(url);
            }
        }

        /// <summary>
        /// GET 请求 
        /// </summary>
        /// <typeparam name="T">返回对象类型</typeparam>
        /// <param name="url">URL</param>
        /// <returns>对象T</returns>
        public static T Get<T>(string url)
        {
            // Malformed JSON in the response throws from Json.NET and is not caught here.
            return JsonConvert.DeserializeObject<T>(Get(url));
        }

        /// <summary>
        /// Values are URL-encoded, so '&amp;', '=' or spaces in a value stay inside it.
        /// </summary>
        public static T Get<T>(string url, Dictionary<string, string> pars)
        {
            // Keys are not encoded. Example: {a: "x y", b: "1"} becomes "a=x+y&b=1" once the
            // trailing '&' is cut.
            string par = string.Empty;
            foreach (KeyValuePair<string, string> kv in pars)
                par += kv.Key + "=" + WebUtility.UrlEncode(kv.Value) + "&";

            if (pars.Count > 0)
                par = par.Remove(par.Length - 1, 1);

            // An empty dictionary still appends a bare '?' to the URL.
            return Get<T>(url + "?" + par);
        }
        #endregion
     
        #region POST

        /// <summary>
        /// Encodes pairs as the query form of Get does, but sends them as an
        /// application/x-www-form-urlencoded body and parses the response as JSON.
        /// </summary>
        public static T PostForm<T>(string url,Dictionary<string,string> pars)
        {
            string par = string.Empty;
            foreach (KeyValuePair<string, string> kv in pars)
                par += kv.Key + "=" + WebUtility.UrlEncode(kv.Value) + "&";

            if (pars.Count > 0)
                par = par.Remove(par.Length - 1, 1);

            string json= Post(url,null,par, "application/x-www-form-urlencoded");
            return JsonConvert.DeserializeObject<T>(json);
        }
        /// <summary>
        /// POST接口，仅限接收、发送都是XML，且返回值也为XML的接口
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="url"></param>
        /// <param name="pars"></param>
        /// <returns></returns>
        public static T PostWebService<T>(string url, Dictionary<string, string> pars)
        {
            string par = string.Empty;
            foreach (KeyValuePair<string, string> kv in pars)
                par += kv.Key + "=" + WebUtility.UrlEncode(kv.Value) + "&";

            if (pars.Count > 0)
                par = par.Remove(par.Length - 1, 1);

            // The response is handled as JSON wrapped in other text: everything through the first
            // "> and the last nine characters are cut, and what remains is parsed.
            string json = Post(url, null, par, "application/x-www-form-urlencoded");
            //对结果进行处理
            var jsonStartIndex = json.IndexOf("\">");
            // If the marker is absent, IndexOf gives -1 and only the first character is removed; a
            // remainder shorter than nine characters makes Substring throw.
            json = json.Remove(0, jsonStartIndex + 2);
            json = json.Substring(0, json.Length - 9);
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static T PostJson<T>(string url,object data)
        {
            string json = Post(url,null,JsonConvert.SerializeObject(data), "application/json");
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static T PostJson<T>(string url, Dictionary<string, string> header, object data)
        {
            string json = Post(url, header, JsonConvert.SerializeObject(data), "application/json");
            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// Every POST helper above ends here; data is sent as the request body encoded as UTF-8,
        /// and the response text is returned.
        /// </summary>
        public static string Post(string url,Dictionary<string,string> headers, string data, string contentType)
        {
            using (WebClient wc = new WebClient())
            {
                wc.Encoding = System.Text.Encoding.UTF8;
                // This adds a header literally named Method; the verb actually used is the "POST"
                // argument passed to UploadString.
                wc.Headers.Add("Method", "POST");
                wc.Headers.Add("Content-Type", contentType);
                if (headers != null)
                {
                    foreach (KeyValuePair<string, string> kv in headers)
                        wc.Headers.Add(kv.Key, kv.Value);
                }

               return wc.UploadString(url, "POST", data);
            }
        }
        #endregion

        #region File

        public static byte[] DownloadFile(string url)
        {
            using (WebClient webClient = new WebClient())
            {
                return webClient.DownloadData(url);
            }
        }

        /// <summary>
        /// The whole download is buffered in memory before it is returned.
        /// </summary>
        public static byte[] DownloadFile(string url,Action<double> action)
        {
            MemoryStream stream = new MemoryStream();
            DownloadFile(url, stream, action);
            // ToArray copies just the bytes written, not the unused capacity of the buffer.
            return stream.ToArray();
        }

        /// <summary>
        /// Copies the response into fstream in reads of up to 1 KB and calls action after each
        /// chunk with the percentage so far; for example, content-length 2048 read as two 1 KB
        /// chunks reports 50, then 100. fstream is written but neither rewound nor closed, so the
        /// caller owns it.
        /// </summary>
        public static void DownloadFile(string url, Stream fstream, Action<double> action)
        {
            using (WebClient client = new WebClient())
            {
                using(Stream input = client.OpenRead(url))
                {
                    // A missing content-length header gives total 0, and the reported percentage
                    // then stays 0.
                    double total = Convert.ToDouble(client.ResponseHeaders["content-length"]);
                    double current = 0.00d;
                    double percent = 0.00d;
                    byte[] buffer = new byte[1024];

                    int count = input.Read(buffer, 0, buffer.Length);

                    while (count > 0)
                    {
                        current = count + current;
                        fstream.Write(buffer, 0, count);
                        //获取下次下载的长度
                        count = input.Read(buffer, 0, buffer.Length);
                        //当前进度
                        percent = total > 0 ? ((current / total) * 100) : 0;
                        action(percent);
                    }
                }
            }
        }

        /// <summary>
        /// WebClient.DownloadFile writes straight to path, replacing any existing file.
        /// </summary>
        public static void DownloadFile(string url,string path)
        {
            using (var client = new WebClient())
            {
                client.DownloadFile(url, path);
            }
        }

        public class FormDataFieldValue
        {
            public string Key { get; set; }
            public string Value { get; set; }

            /// <summary>
            /// Defaults to String, the enum's first member, so a field counts as text unless it is
            /// marked File.
            /// </summary>
            public FormDataFieldType Type { get; set; }
        }
        public enum FormDataFieldType
        {
            String,File,
        }
        /// <summary>
        /// Builds the whole multipart body in memory. Each text field becomes one part holding
        /// Value unescaped. Each file field reads the file at the path in Value and sends its bytes
        /// under the bare file name as application/octet-stream. A closing boundary ends the body.
        /// </summary>
        public static string PostFormData(string url, FormDataFieldValue[] FieldValues)
        {
            using (WebClient wc = new WebClient())
            {
                List<byte[]> dataList = new List<byte[]>();
                // The boundary is the current tick count in hex behind a run of dashes, so it
                // differs from call to call.
                string boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");

                foreach (FormDataFieldValue fieldValue in FieldValues)
                {
                    if (fieldValue.Type == FormDataFieldType.String)
                    {
                        string fieldTemplate = "--" + boundary + "\r\nContent-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}\r\n";
                        string fieldContent =string.Format(fieldTemplate, fieldValue.Key, fieldValue.Value);
                        dataList.Add(Encoding.UTF8.GetBytes(fieldContent));
                    }else
                    {
                        string endTemplate = "\r\n";
                        string fileTemplate = "--" + boundary + "\r\nContent-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: {2}\r\n\r\n";
                        string fileContent = string.Format(fileTemplate, fieldValue.Key, Path.GetFileName(fieldValue.Value), "application/octet-stream");
                        byte[] files = File.ReadAllBytes(fieldValue.Value);
                        byte[] data1 = Encoding.UTF8.GetBytes(fileContent);
                        byte[] data2 = Encoding.UTF8.GetBytes(endTemplate);

                        var fileData = new byte[data1.Length + files.Length + data2.Length];
                        data1.CopyTo(fileData, 0);
                        files.CopyTo(fileData, data1.Length);
                        data2.CopyTo(fileData, data1.Length + files.Length);
                        dataList.Add(fileData);
                    }
                }
                #region END_TAG
                string endTag = "--" + boundary + "--\r\n";
                dataList.Add(Encoding.UTF8.GetBytes(endTag));
                #endregion

               
                
                int i = 0;
                // The parts are copied back to back into one array sized to their summed length.
                byte[] rv = new byte[dataList.Sum(r => r.Length)];
                foreach (byte[] temp in dataList)
                {
                    temp.CopyTo(rv, i);
                    i += temp.Length;
                }
                wc.Headers.Add("Content-Type", "multipart/form-data; boundary=" + boundary);
                // UploadData sends with POST when no method is given.
                byte[] responseData = wc.UploadData(url, rv);
                return Encoding.UTF8.GetString(responseData);
            }


           
        }

        #endregion

        /// <summary>
        /// Joins pairs as key=value separated by '&amp;', with no URL encoding. Dictionary keys are
        /// unique, so only the last pair matches the last key and gets no '&amp;'; an empty
        /// dictionary gives an empty string.
        /// </summary>
        public static string DictionaryToString(Dictionary<string, string> pairs)
        {
            var keyArray = pairs.Keys.ToArray();
            StringBuilder sb = new StringBuilder();
            foreach (var pair in pairs)
            {
                sb.Append(pair.Key);
                sb.Append("=");
                sb.Append(pair.Value);
                if (keyArray[keyArray.Length - 1] == pair.Key)
                {

                }
                else
                    sb.Append("&");
            }
            return sb.ToString();
        }

    }
}
