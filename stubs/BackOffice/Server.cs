// Stand-in for the merchant back-office server (WebApiConfig.SERVER_HOST), which cannot be had here.
// An HttpListener on 127.0.0.1 that answers the routes the service and the client call. Every reply
// is computed from the data file named on the command line (users, stores, goods, store prices,
// scales, store scale configs, ESL configs, increments) and from what was posted to it (logs with
// their details, online status), which it keeps in memory. Replies are {success, msg, data}.
// It also stands in for the price-tag vendors' APIs under /esl/ (HangShuo, BaoZi, YiTaiLe,
// YiJieTong, as the classes of eElectronicPriceTag.Module call them): each checks what it is sent
// against the ESL configs in the data and keeps the pushed items in PriceTags; "{self}" in the
// data file stands for this server's address.
// Start: mono BackOffice.exe <port> <data.json>
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BackOffice
{
    public class Server
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly JObject _data;
        /// <summary>Posted send logs (rows of devList) and their details, and posted online states.</summary>
        public readonly JArray Logs = new JArray(), LogDetails = new JArray(), OnlineStatus = new JArray();
        /// <summary>Items pushed to the vendor stand-ins: {vendor, store, item}.</summary>
        public readonly JArray PriceTags = new JArray();
        private readonly string _dataDir;

        public Server(int port, string dataFile)
        {
            _data = JObject.Parse(File.ReadAllText(dataFile).Replace("{self}", $"http://127.0.0.1:{port}"));
            _dataDir = Path.GetDirectoryName(Path.GetFullPath(dataFile));
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        public static void Main(string[] args)
        {
            var server = new Server(int.Parse(args[0]), args[1]);
            server.Start();
            Console.WriteLine($"BackOffice stand-in on http://127.0.0.1:{args[0]}/, Enter stops it");
            if (Console.ReadLine() == null) Thread.Sleep(Timeout.Infinite);
            server.Stop();
        }

        public void Start()
        {
            _listener.Start();
            Task.Factory.StartNew(() =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = _listener.GetContext(); }
                    catch (HttpListenerException) { return; }
                    Task.Factory.StartNew(() => Handle(context));
                }
            }, TaskCreationOptions.LongRunning);
        }

        public void Stop() => _listener.Stop();

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            JObject reply;
            try
            {
                var body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                if (request.Url.AbsolutePath.StartsWith("/esl/"))
                {
                    lock (_data) Write(context.Response, Vendor(request, body));
                    return;
                }
                JToken data;
                lock (_data)
                {
                    data = Route(request.Url.AbsolutePath, request.QueryString, body == "" ? null : JToken.Parse(body), request.Headers["Authorization"]);
                }
                reply = new JObject { ["success"] = true, ["msg"] = "", ["data"] = data };
            }
            catch (Exception ex)
            {
                reply = new JObject { ["success"] = false, ["msg"] = ex.Message, ["data"] = null };
            }
            Write(context.Response, Encoding.UTF8.GetBytes(reply.ToString(Formatting.None)));
        }

        private static void Write(HttpListenerResponse response, byte[] bytes)
        {
            response.ContentType = "application/json; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        /// <summary>
        /// The vendor APIs: a GET is the HangShuo certificate download; each POST is checked against
        /// the vendor's ESL config (app_id, secrets, sign) before its items are kept.
        /// </summary>
        private byte[] Vendor(HttpListenerRequest request, string body)
        {
            var path = request.Url.AbsolutePath.Split('/');
            if (request.HttpMethod == "GET")
                return File.ReadAllBytes(Path.Combine(_dataDir, Path.GetFileName(request.Url.AbsolutePath)));
            var json = JToken.Parse(body);
            Func<int, Func<JToken, bool>, JToken> config = (esl_pp, match) => List("eslConfigs").FirstOrDefault(c => (int)c["esl_pp"] == esl_pp && match(c));
            JObject reply;
            switch (path[2])
            {
                case "hangshuo":
                    reply = (request.ContentType ?? "").StartsWith("application/json") && config(0, c => (string)c["userid"] == (string)json["customerStoreCode"]) != null
                        ? Keep("HangShuo", path[3], json["items"], new JObject { ["resultCode"] = 1001, ["message"] = "成功" })
                        : new JObject { ["resultCode"] = 4001, ["message"] = "请求格式或客户代码错误" };
                    break;
                case "baozi":
                    reply = config(2, c => (string)c["app_id"] == (string)json["scenarioKey"] && (string)c["app_secret"] == (string)json["secret"]) != null
                        ? Keep("BaoZi", (string)json["storeCodes"], json["data"], new JObject { ["state"] = true, ["message"] = "成功" })
                        : new JObject { ["state"] = false, ["message"] = "scenarioKey 或 secret 错误" };
                    break;
                case "yitaile" when path[3] == "manage_hello":
                    var account = config(3, c => (string)c["app_id"] == (string)json["tokenid"] && (string)c["app_secret"] == (string)json["ticket"] && (string)c["userid"] == (string)json["id"]);
                    reply = account != null
                        ? new JObject { ["RspCode"] = "0", ["RspDesc"] = "成功", ["RspBody"] = new JObject { ["Token"] = Md5((string)account["app_id"] + (string)account["app_secret"]) } }
                        : new JObject { ["RspCode"] = "1", ["RspDesc"] = "账号或密钥错误" };
                    break;
                case "yitaile":
                    reply = config(3, c => (string)c["app_id"] == (string)json["ClientID"] && Md5((string)c["app_id"] + (string)c["app_secret"]) == (string)json["Token"]) != null
                        ? Keep("YiTaiLe", (string)json["EntityList"]?.First?["SHOP_CODE"], json["EntityList"], new JObject { ["RspCode"] = "0", ["RspDesc"] = "成功" })
                        : new JObject { ["RspCode"] = "2", ["RspDesc"] = "Token 无效" };
                    break;
                case "yijietong":
                    var app = config(4, c => (string)c["app_id"] == request.Headers["app-id"]);
                    reply = app != null && Md5((string)app["app_secret"] + body) == request.Headers["sign"]
                        ? Keep("YiJieTong", (string)app["cwbm"], json, new JObject { ["success"] = true, ["msg"] = "成功" })
                        : new JObject { ["success"] = false, ["msg"] = "签名错误" };
                    break;
                default:
                    throw new Exception("接口不存在：" + request.Url.AbsolutePath);
            }
            return Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
        }

        private JObject Keep(string vendor, string store, JToken items, JObject reply)
        {
            foreach (var item in items) PriceTags.Add(new JObject { ["vendor"] = vendor, ["store"] = store, ["item"] = item });
            return reply;
        }

        private JArray List(string name) => (JArray)_data[name] ?? new JArray();

        private JToken Route(string path, System.Collections.Specialized.NameValueCollection query, JToken body, string token)
        {
            if (path == "/Token/Login")
            {
                var user = List("users").FirstOrDefault(u => (string)u["user_id"] == (string)body["user_id"]
                    && Md5("2023qqw" + (string)u["password"]) == (string)body["user_pwd"]);
                if (user == null) throw new Exception("账号或密码错误");
                var result = (JObject)user.DeepClone();
                result.Remove("password");
                return result;
            }
            if (path == "/SoftwareVersion/Get")
                return List("softwareVersions").FirstOrDefault(v => (string)v["project_id"] == query["project_id"]);
            if (string.IsNullOrEmpty(token) || !List("users").Any(u => (string)u["token"] == token))
                throw new Exception("未登录或登录已过期");

            switch (path)
            {
                case "/Commodity/List":
                    return Page(body, List("goods").Where(g => In(body["spbmList"], g["spbm"])
                        && (body["isPlu"]?.Type != JTokenType.Boolean || (bool)body["isPlu"] == !string.IsNullOrEmpty((string)g["plu"]))
                        && StartsWith(g["lbbm"], body["lbbm"])
                        && (Contains(g, body["unifyCode"]) && Contains(g, body["unite_code"]))));
                case "/Store/LimitStore":
                    return new JArray(List("stores").Where(s => Equal(s["state"], query["state"]) && Equal(s["lsdh"], query["lsdh"])));
                case "/ElectronicScale/List":
                    return Page(body, List("scales").Where(s => Equal(s["lsdh"], body["lsdh"]) && Equal(s["r_state"], body["r_state"]) && Equal(s["id"], body["dev_id"])));
                case "/ElectronicScale/store/Config":
                    return List("scaleConfigs").FirstOrDefault(c => (string)c["cwbm"] == query["cwbm"]);
                case "/ElectronicPriceTag/GetStoreESLConfig":
                    return new JArray(List("eslConfigs").Where(c => (string)c["cwbm"] == query["lsdh"]));
                case "/store_commodity/PriceInventory/List":
                    return Page(body, List("prices").Where(p => Equal(p["cwbm"], body["cwbm"]) && In(body["spbmList"], p["spbm"])));
                case "/ElectronicScale/Log/add":
                    foreach (var row in body["devList"] ?? new JArray()) Logs.Add(row);
                    foreach (var row in body["details"] ?? new JArray()) LogDetails.Add(row);
                    return true;
                case "/ElectronicScale/Log/List":
                    return Page(body, Logs.Where(l => Equal(l["log_type"], body["log_type"]) && Equal(l["user_id"], body["user_id"])
                        && Equal(l["cwbm"], body["lsdh"]) && Equal(l["dev_id"], body["dev_id"])
                        && (string.IsNullOrEmpty((string)body["spbm"]) || LogDetails.Any(d => (string)d["guid"] == (string)l["guid"] && (string)d["spbm"] == (string)body["spbm"]))
                        && InDates(l["mdtime"], body["sdate"], body["edate"])).Reverse());
                case "/ElectronicScale/Log/Details":
                    return Page(body, LogDetails.Where(d => (string)d["guid"] == (string)body["guid"]));
                case "/ElectronicScale/synch/online-status":
                    foreach (var row in body)
                    {
                        OnlineStatus.Add(row);
                        foreach (var scale in List("scales").Where(s => (string)s["id"] == (string)row["id"])) scale["online_status"] = row["onlineStatus"];
                    }
                    return true;
                case "/PluSpecialOffer/List":
                    return Page(body, GoodsOf(List("specialOffers").Where(o => Equal(o["plan_id"], body["plan_id"]) && Equal(o["lsdh"], body["lsdh"]) && Overlaps(o, body))));
                case "/PriceAdjustment/List":
                    return Page(body, GoodsOf(List("priceAdjustments").Where(a => Equal(a["tjdh"], body["tjdh"]) && Equal(a["lsdh"], body["lsdh"]) && Equal(a["r_state"], body["r_state"]) && Overlaps(a, body))));
                case "/Commodity/Incremental":
                    return Increment(body, List("commodityIncrements").Select(row => Merge(List("goods").FirstOrDefault(g => (string)g["spbm"] == (string)row["spbm"]), row)));
                case "/Commodity/MultiBarCode/Incremental":
                    return Increment(body, List("multiBarCodeIncrements"));
                case "/store_commodity/Increment":
                    return Increment(body, List("storeCommodityIncrements"));
            }
            throw new Exception("接口不存在：" + path);
        }

        /// <summary>Rows above the asked maxId, at most limit, and the new maxId (the asked one when nothing is new).</summary>
        private static JObject Increment(JToken body, IEnumerable<JToken> rows)
        {
            var maxId = (long)body["maxId"];
            var list = rows.Where(r => (long)r["maxId"] > maxId).OrderBy(r => (long)r["maxId"]).Take((int)body["limit"]).ToList();
            return new JObject { ["maxId"] = list.Count == 0 ? maxId : (long)list.Last()["maxId"], ["incrementData"] = new JArray(list) };
        }

        /// <summary>The goods of promotion or price adjustment rows, each once.</summary>
        private IEnumerable<JToken> GoodsOf(IEnumerable<JToken> rows)
        {
            var spbms = rows.Select(r => (string)r["spbm"]).Distinct().ToList();
            return List("goods").Where(g => spbms.Contains((string)g["spbm"]));
        }

        /// <summary>The row's sdate..edate overlaps the asked one; isPlu true also asks that it is in force now.</summary>
        private static bool Overlaps(JToken row, JToken body)
        {
            DateTime start = (DateTime)row["sdate"], end = (DateTime)row["edate"];
            return start <= (DateTime)body["edate"] && end >= (DateTime)body["sdate"]
                && ((bool?)body["isPlu"] != true || (start <= DateTime.Now && DateTime.Now <= end));
        }

        private static JObject Page(JToken body, IEnumerable<JToken> rows)
        {
            var list = rows.ToList();
            int size = Math.Max(1, (int?)body["pageSize"] ?? list.Count), page = Math.Max(1, (int?)body["currentPage"] ?? 1);
            return new JObject
            {
                ["PageCount"] = Math.Max(1, (list.Count + size - 1) / size),
                ["currentPage"] = page,
                ["count"] = list.Count,
                ["rows"] = new JArray(list.Skip((page - 1) * size).Take(size))
            };
        }

        private static JToken Merge(JToken goods, JToken row)
        {
            var merged = (JObject)(goods ?? new JObject()).DeepClone();
            merged.Merge(row);
            return merged;
        }

        /// <summary>An empty filter passes every row.</summary>
        private static bool Equal(JToken value, object filter) => string.IsNullOrEmpty(filter?.ToString()) || value?.ToString() == filter.ToString();

        private static bool In(JToken list, JToken value) => list == null || !list.HasValues || list.Any(v => (string)v == (string)value);

        private static bool StartsWith(JToken value, JToken prefix) => string.IsNullOrEmpty((string)prefix) || ((string)value ?? "").StartsWith((string)prefix);

        private static bool Contains(JToken goods, JToken text) => string.IsNullOrEmpty((string)text)
            || new[] { "spbm", "spmc", "tm", "plu" }.Any(f => ((string)goods[f] ?? "").Contains((string)text));

        private static bool InDates(JToken date, JToken start, JToken end)
        {
            var at = (DateTime?)date;
            return at == null || ((start == null || start.Type == JTokenType.Null || at >= (DateTime)start) && (end == null || end.Type == JTokenType.Null || at <= (DateTime)end));
        }

        private static string Md5(string text)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
        }
    }
}
