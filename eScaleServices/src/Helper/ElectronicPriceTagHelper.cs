/*
 * Turns goods records into electronic price tag sends for one or more stores and reports each
 * result to the server log. Store tag configurations are fetched over HTTP with GetStoreConfigs.
 * Each Send overload narrows the work down to single configurations, and each of those gets its
 * own ElectronicPriceTagFactory. The factory is given a delegate that loads the store's prices in
 * batches through ToElectronicPriceTagGoods. OnComplete is attached to every factory. On success
 * or failure it builds one device log row and a set of detail rows that share a new GUID, and
 * sends them through ServerLogHelper.
 */
using DALRIRIA.Utils.Utils;
using eElectronicPriceTag.Module;
using eScaleServices.Configs;
using eScaleServices.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;

namespace eScaleServices.Helper
{
    /// <summary>
    /// 客户端 发送电子价签数据 类
    /// </summary>
    public static class ElectronicPriceTagHelper
    {
        /// <summary>
        /// 获取门店电子价签配置
        /// </summary>
        /// <param name="lsdh"></param>
        /// <returns></returns>
        public static ESLConfig[] GetStoreConfigs(params string[] list)
        {
            // One GET is made per code, and the configurations from every response are collected
            // in order. An empty input returns an empty array without making any request.
            var configs = new List<ESLConfig>();
            foreach (var item in list)
            {
                var response = HttpClientUtil.Get<ResultApiData<ESLConfig[]>>($"{WebApiConfig.SERVER_HOST}/ElectronicPriceTag/GetStoreESLConfig?lsdh={item}", Session.UserInfo.GetHeaderAuthorization());
                if (response.success)
                {
                    if (response.data != null)
                    {
                        // A successful response with null data adds nothing, so a store with no
                        // tag configuration is skipped silently.
                        configs.AddRange(response.data);
                    }
                }
                else
                {
                    // A failed response throws right away, and configurations already gathered for
                    // earlier codes are discarded.
                    throw new Exception($"接口响应：{response.msg}");
                }
            }
            return configs.ToArray();
        }

        /// <summary>
        /// 发送电子价签
        /// </summary>
        /// <param name="soucre"></param>
        /// <param name="config">电子价签实体</param>
        /// <param name="goodsInfoDtos">传递的商品数据</param>
        /// <returns></returns>
        public static ElectronicPriceTagFactory Send(string soucre, ESLConfig config, GoodsInfoDto[] goodsInfoDtos)
        {
            // The factory gets a delegate instead of a ready goods list. Prices are fetched only
            // when the factory invokes it, and always for this config's cwbm. The factory's page
            // callback is passed through as pageAction.
            var re = new ElectronicPriceTagFactory(soucre, config, (pageAction) => goodsInfoDtos.ToElectronicPriceTagGoods(config.cwbm, pageAction));
            // The handler is attached before sending starts, so completion results reach
            // OnComplete.
            re.OnComplete += OnComplete;
            re.SendDataAsync();
            return re;
        }

        /// <summary>
        /// Sends to several configurations and returns one factory per configuration that was
        /// actually sent. Configurations whose category filter matches no goods are left out, so
        /// the list can be shorter than config.
        /// </summary>
        public static List<ElectronicPriceTagFactory> Send(string soucre, ESLConfig[] config, GoodsInfoDto[] goodsInfoDtos, bool isSendConfigClass = false)
        {
            var re = new List<ElectronicPriceTagFactory>();
            foreach (var con in config)
            {
                //是否发送列配置商品
                if (isSendConfigClass && !string.IsNullOrEmpty(con.esl_fw))
                {
                    // esl_fw holds category prefixes separated by '|', and empty pieces are
                    // dropped. For example, "01|0203|" gives "01" and "0203". A good with lbbm
                    // "0105" is kept and one with "0301" is not.
                    var classArray = con.esl_fw.Split('|').Where(row => !string.IsNullOrEmpty(row));
                    var arr = goodsInfoDtos.Where(row => classArray.Any(cla => row.lbbm.StartsWith(cla))).ToArray();
                    if (arr.Length == 0)
                        continue;
                    re.Add(Send(soucre, con, arr));
                }
                else
                    re.Add(Send(soucre, con, goodsInfoDtos));
            }
            return re;
        }

        /// <summary>
        /// 发送电子价签
        /// </summary>
        /// <param name="soucre"></param>
        /// <param name="cwbmList">传递门店财务编码列表</param>
        /// <param name="goodsInfoDtos">传递的商品数据</param>
        /// <returns></returns>
        public static List<ElectronicPriceTagFactory> Send(string soucre, string[] cwbmList, GoodsInfoDto[] goodsInfoDtos)
        {
            // Configuration lookup happens before any send, so a failed lookup throws and nothing
            // is sent. Each code is queried as lsdh, and every configuration found receives all
            // the goods.
            var configs = GetStoreConfigs(cwbmList);
            var re = new List<ElectronicPriceTagFactory>();
            foreach (var item in configs)
            {
                re.Add(Send(soucre, item, goodsInfoDtos));
            }
            return re;
        }

        /// <summary>
        /// 转换结果
        /// </summary>
        /// <param name="complete"></param>
        private static void OnComplete(ElectronicPriceTagFactory.ElectronicPriceTagComplete result)
        {
            // Only the Success and Fail statuses are logged. Any other status leaves no log.
            if (result.Config.Status.Status == SendStatus.Success || result.Config.Status.Status == SendStatus.Fail)
            {
                // One GUID links the device row to its detail rows so the server can pair them.
                var guid = Guid.NewGuid().ToString();
                var curDate = DateTime.Now;
                // The list has a single config, so ConvertToDevResult yields exactly one row with
                // xh 1.
                var pluLogs = ConvertToDevResult(guid, result.Execution_time, new List<ESLConfig>() { result.Config }, result.OperationalSource).ToArray();

                var childLogs = ConvertToDetails(curDate, guid, result.Config, result.SendGoods).ToArray();
                var req = new PluLogMainDto()
                {
                    details = childLogs,
                    devList = pluLogs
                };
                ServerLogHelper.AddServer(req);
            }
        }

        /// <summary>
        /// A lazy iterator: rows are built only when enumerated, and mdtime is read at that moment
        /// for each row. xh is 1-based in list order. Any status other than Success is recorded as
        /// Fail. lbbm carries the config's esl_fw category filter.
        /// </summary>
        public static IEnumerable<PluLogDto> ConvertToDevResult(string guid, long execution_time, List<ESLConfig> devs, string source)
        {
            for (int i = 0; i < devs.Count; i++)
            {
                var dev = devs[i];
                var model = new PluLogDto()
                {
                    xh = i + 1,
                    execution_time = execution_time,
                    guid = guid,
                    message = dev.Status.Message,
                    message_type = MessageType.AutoTransmission,
                    mdtime = DateTime.Now,
                    oper_source = source,
                    status = dev.Status.Status == SendStatus.Success ? Status.Success : Status.Fail,
                    cwbm = dev.cwbm,
                    dev_id = dev.esl_pp,
                    dev_name = dev.esl_pp_name,
                    lbbm = dev.esl_fw,
                    address = dev.hs_host,
                    log_type = "1" //标识电子价签
                };
                yield return model;
            }
        }

        /// <summary>
        /// A lazy iterator that yields one detail row per sent good, with 1-based xh. Every row
        /// shares curDate and guid. The pushed price and the system price both take sj. The
        /// promotion price appears only inside SysPrice.
        /// </summary>
        public static IEnumerable<PluLogDetailsDto> ConvertToDetails(DateTime curDate, string guid, ESLConfig config, List<ElectronicPriceTagCommodity> goods)
        {
            for (int i = 0; i < goods.Count; i++)
            {
                var item = goods[i];
                var model = new PluLogDetailsDto()
                {
                    bctj = item.bctj,
                    bzgg = item.bzgg,
                    bzqts = item.bzqts,
                    cwbm = config.cwbm,
                    mdtime = curDate,
                    describe_goods = item.describe_goods,
                    guid = guid,
                    hyj = item.hyj,
                    jldw = item.jldw,
                    lbbm = item.lbbm,
                    plu = item.tm,
                    PushPrice = item.sj,
                    sddz_etime = item.promotion_end_time,
                    sddz_stime = item.promotion_start_time,
                    sl = item.sl,
                    spbm = item.spbm,
                    spmc = item.spmc,
                    sxjjfs = (eScaleApi.Module.PricingMethodType)Convert.ToInt32(item.sxjjfs),
                    xh = i + 1,
                    SysPrice = new eScaleApi.Module.CommodityPrice()
                    {
                        sddz_sj = item.promotion_price,
                        sj = item.sj,
                        hyj = item.hyj
                    }
                };
                yield return model;
            }
        }

        /// <summary>
        /// 转换商品
        /// </summary>
        /// <param name="goodsInfoDtos"></param>
        /// <param name="cwbm"></param>
        /// <returns></returns>
        public static List<ElectronicPriceTagCommodity> ToElectronicPriceTagGoods(this GoodsInfoDto[] goodsInfoDtos, string cwbm, Action<int, int> pageAction)
        {
            // Descriptive fields come from the input goods, while price, member price, quantity
            // and promotion fields come from the server row. Goods the server does not return
            // produce no entry.
            var re = new List<ElectronicPriceTagCommodity>();
            // The number of batches of up to 1000 codes is counted in advance. For 2500 goods,
            // 2500/1000 = 2.5 rounds up to 3.
            var total = (int)Math.Ceiling(goodsInfoDtos.Length / 1000m);
            var i = 0;
            while (true)
            {
                // Takes batch i of product codes. An empty batch ends the loop, so an empty input
                // returns an empty list without calling pageAction or the server.
                var take = goodsInfoDtos.Skip(1000 * i).Take(1000).Select(g => g.spbm).ToArray();
                if (take.Length == 0)
                    break;
                // Reports the total and the 1-based batch number. With 2500 goods the calls are
                // (3,1), (3,2) and (3,3).
                pageAction?.Invoke(total, i + 1);
                // Each request asks for page 1 with size 1000 and lists at most 1000 codes, so one
                // response page covers the whole batch.
                var response = HttpClientUtil.PostJson<ResultApiData<PageDataDto<SCommodityPriceDto>>>($"{WebApiConfig.SERVER_HOST}/store_commodity/PriceInventory/List", Session.UserInfo.GetHeaderAuthorization(), new SQRCommodityPriceDto()
                {
                    currentPage = 1,
                    pageSize = 1000,
                    cwbm = cwbm,
                    spbmList = take
                });
                if (response.IsSuccess())
                {
                    foreach (var item in response.data.rows)
                    {
                        // Server rows are matched back to input goods by spbm. If the input has a
                        // duplicate spbm, the first one wins, and unmatched rows are skipped.
                        var goodsInfo = goodsInfoDtos.FirstOrDefault(row => row.spbm == item.spbm);
                        if (goodsInfo == null)
                            continue;
                        var priceCommodity = new ElectronicPriceTagCommodity()
                        {
                            bctj = goodsInfo.bctj,
                            spbm = goodsInfo.spbm,
                            bcts = goodsInfo.bzqts == null ? null : goodsInfo.bzqts.ToString(),
                            ggxh = goodsInfo.ggxh,
                            tm = goodsInfo.tm,
                            pic_1 = goodsInfo.pic_1,
                            pic_2 = goodsInfo.pic_2,
                            pic_3 = goodsInfo.pic_3,
                            sj = item.sj,
                            pic_title = goodsInfo.pic_title,
                            sugar = goodsInfo.sugar,
                            sccd = goodsInfo.sccd,
                            promotion_end_time = item.sddz_etime,
                            promotion_start_time = item.sddz_stime,
                            promotion_price = item.sddz_sj,
                            hyj = item.hyj,
                            describe_goods = goodsInfo.describe_goods,
                            jldw = goodsInfo.jldw,
                            lbbm = goodsInfo.lbbm,
                            lbmc = goodsInfo.lbmc,
                            list_time = goodsInfo.list_time == null ? null : goodsInfo.list_time.Value.ToString("yyyy-MM-dd"),
                            ppmc = goodsInfo.ppmc,
                            sl = item.sl,
                            spmc = goodsInfo.spmc,
                            sxjjfs = goodsInfo.sxjjfs,
                            csbm = goodsInfo.csbm,
                            csmc = goodsInfo.csmc,
                            multiple_barCodes = goodsInfo.multiple_barCodes.ToList(),
                            bzgg = goodsInfo.bzgg,
                            bzqts = goodsInfo.bzqts
                        };
                        re.Add(priceCommodity);
                    }
                }
                else
                    throw new Exception($"接口请求：{response.msg}");

                i++;
            }
            return re;
        }
    }
}
