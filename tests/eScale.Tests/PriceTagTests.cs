using eElectronicPriceTag.Module;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace eScale.Tests
{
    /// <summary>
    /// 电子价签：ElectronicPriceTagFactory 按 esl_pp 选择品牌并推送
    /// </summary>
    public class PriceTagTests
    {
        /// <summary>
        /// 测试自带的本机 HTTP 服务：记下收到的请求体，按 reply 回答
        /// </summary>
        internal static List<string> Serve(string prefix, Func<string, string> reply, int requests)
        {
            var bodies = new List<string>();
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Task.Run(() =>
            {
                for (int i = 0; i < requests; i++)
                {
                    var context = listener.GetContext();
                    var body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    lock (bodies) bodies.Add(body);
                    var bytes = Encoding.UTF8.GetBytes(reply(body));
                    context.Response.ContentType = "application/json";
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
                listener.Stop();
            });
            return bodies;
        }

        internal static List<ElectronicPriceTagCommodity> Goods() => new List<ElectronicPriceTagCommodity>
        {
            new ElectronicPriceTagCommodity { spbm = "200001", spmc = "苹果", sj = 12.5m, hyj = 11m, jldw = "kg", multiple_barCodes = new List<string> { "690001" } },
            new ElectronicPriceTagCommodity { spbm = "200002", spmc = "面包", sj = 6m, hyj = 6m, jldw = "个" },
        };

        internal static ESLConfig Push(ESLConfig config)
        {
            var factory = new ElectronicPriceTagFactory("测试", config, progress => Goods());
            Assert.True(factory.SendDataAsync().Wait(TimeSpan.FromMinutes(1)));
            return config;
        }

        [Fact]
        public void BaoZi_PushesEveryBarcode()
        {
            var bodies = Serve("http://127.0.0.1:18931/baozi/", body => "{\"state\":true}", 1);
            var config = Push(new ESLConfig { esl_pp = 2, cwbm = "0001", hs_host = "http://127.0.0.1:18931/baozi/", app_id = "scene", app_secret = "secret" });

            Assert.True(config.Status.Status == SendStatus.Success, config.Status.Message);
            var request = JObject.Parse(bodies[0]);
            Assert.Equal("0001", (string)request["storeCodes"]);
            Assert.Equal(new[] { "690001", "200001", "200002" }, request["data"].Select(row => (string)row["item_code"]));
            Assert.Equal("1.50", (string)request["data"][0]["Remarkone"]);
        }
    }
}
