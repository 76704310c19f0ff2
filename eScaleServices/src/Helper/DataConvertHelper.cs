/*
 * Converts merchant-backend data into the app's scale, store and tree models. ToScaleGoods sends
 * its goods to the price endpoint in chunks and merges each returned price with the matching goods
 * row. GetStoreAndDevList fetches stores and enabled scales, which GetTreeNodes turns into an All,
 * store, scale tree via GetEpStoreTreeNodes. Every HTTP call uses SERVER_HOST and the session's
 * authorization header, and checks IsSuccess before reading data.
 */
using DALRIRIA.Utils.Utils;
using eScaleApi.Module;
using eScaleServices.Configs;
using eScaleServices.Models;
using eScaleServices.Models.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace eScaleServices.Helper
{
    /// <summary>
    /// 商户后台数据与电子秤、价签、树节点之间的转换
    /// </summary>
    public static class DataConvertHelper
    {
        /// <summary>
        /// 取门店价格，转成下发电子秤的商品；每 1000 个商品请求一页，pageAction(总页数, 当前页)
        /// </summary>
        public static List<SendGoods> ToScaleGoods(GoodsInfoDto[] goodsInfoDtos, Action<int, int> pageAction, string cwbm)
        {
            var re = new List<SendGoods>();
            // Decimal division rounds a partial page up. For example, 2500 goods give 3 chunks of
            // 1000, 1000 and 500, while 0 goods send no request and return an empty list.
            var total = (int)Math.Ceiling(goodsInfoDtos.Length / 1000m);
            for (int i = 0; i < total; i++)
            {
                // Progress is reported before each chunk's request and counts from 1, e.g. (3, 1),
                // (3, 2), (3, 3).
                pageAction?.Invoke(total, i + 1);
                var take = goodsInfoDtos.Skip(1000 * i).Take(1000).ToArray();
                // Each request asks for page 1 with size 1000, filtered to this chunk's codes, so
                // at most one page of prices is read per chunk.
                var response = HttpClientUtil.PostJson<ResultApiData<PageDataDto<SCommodityPriceDto>>>($"{WebApiConfig.SERVER_HOST}/store_commodity/PriceInventory/List", Session.UserInfo.GetHeaderAuthorization(), new SQRCommodityPriceDto()
                {
                    currentPage = 1,
                    pageSize = 1000,
                    cwbm = cwbm,
                    spbmList = take.Select(g => g.spbm).ToArray()
                });
                response.IsSuccess();
                foreach (var price in response.data.rows)
                {
                    // A price whose code is not in this chunk is skipped, and goods that get no
                    // price produce no SendGoods, so the result can be shorter than the input.
                    var goods = take.FirstOrDefault(row => row.spbm == price.spbm);
                    if (goods == null)
                        continue;
                    // 电子秤优惠价在折扣期内下发，否则下发售价
                    var isDiscount = price.sddz_sj != null && price.sddz_stime <= DateTime.Now && DateTime.Now <= price.sddz_etime;
                    // For example, with sddz_sj 8, sj 10 and the current time inside the discount
                    // window, PushPrice is 8; both window bounds are inclusive. An sxjjfs that is
                    // not an integer becomes null.
                    re.Add(new SendGoods()
                    {
                        plu = goods.plu,
                        spbm = goods.spbm,
                        cwbm = cwbm,
                        spmc = goods.spmc,
                        PushPrice = isDiscount ? price.sddz_sj.Value : price.sj,
                        bzqts = goods.bzqts,
                        sxjjfs = int.TryParse(goods.sxjjfs, out var sxjjfs) ? (PricingMethodType?)sxjjfs : null,
                        bzgg = goods.bzgg,
                        jldw = goods.jldw,
                        lbbm = goods.lbbm,
                        describe_goods = goods.describe_goods,
                        bctj = goods.bctj,
                        SysPrice = new CommodityPrice() { sj = price.sj, hyj = price.hyj, sddz_sj = price.sddz_sj },
                        mdtime = price.mdtime,
                        sddz_stime = price.sddz_stime,
                        sddz_etime = price.sddz_etime,
                        sl = price.sl,
                        hyj = price.hyj
                    });
                }
            }
            return re;
        }

        public static IEnumerable<ScaleDevice> ToScaleDevs(ElectronicScaleInfoDto[] electronicScales)
        {
            // Lazy: each scale is converted only when the sequence is enumerated.
            return electronicScales.Select(ToScaleDevs);
        }

        /// <summary>
        /// 电子秤的门店号即门店编码
        /// </summary>
        public static ScaleDevice ToScaleDevs(ElectronicScaleInfoDto electronicScale)
        {
            return new ScaleDevice()
            {
                Id = electronicScale.id,
                Name = electronicScale.name,
                Address = electronicScale.address,
                Port = electronicScale.port,
                Brand = electronicScale.brand,
                Model = electronicScale.model,
                ClassCode = electronicScale.lbbm,
                CWBM = electronicScale.lsdh
            };
        }

        public static IEnumerable<Store> ToPriceDevs(List<StoreDto> stores)
        {
            // LineNumber counts from 1 in list order.
            return stores.Select((row, i) => new Store()
            {
                LineNumber = i + 1,
                cwbm = row.cwbm,
                cwmc = row.cwmc,
                cwdd = row.cwdd,
                fzr = row.fzr,
                mobile = row.mobile,
                esl_pp = row.esl_pp
            });
        }

        /// <summary>
        /// 门店与所有启用的电子秤
        /// </summary>
        public static Tuple<List<StoreDto>, ElectronicScaleInfoDto[]> GetStoreAndDevList()
        {
            var stores = GetElectronicPricetagStoreDevTreeNodes();
            // One request with page size 99999 and r_state "1" fetches all the scales, with empty
            // lsdh and dev_id filters.
            var devs = HttpClientUtil.PostJson<ResultApiData<PageDataDto<ElectronicScaleInfoDto>>>(WebApiConfig.SERVER_HOST + "/ElectronicScale/List", Session.UserInfo.GetHeaderAuthorization(),
                new QrElectronicScaleDto() { currentPage = 1, pageSize = 99999, r_state = "1", lsdh = "", dev_id = "" });
            devs.IsSuccess();
            return Tuple.Create(stores, devs.data.rows);
        }

        /// <summary>
        /// 树：根节点"全部"（CWBM 为 -1）→ 门店 → 电子秤
        /// </summary>
        /// <param name="storeAndDevs">门店与电子秤</param>
        /// <param name="state">调用方均传 0</param>
        public static TreeNode[] GetTreeNodes(Tuple<List<StoreDto>, ElectronicScaleInfoDto[]> storeAndDevs, int state)
        {
            var root = GetEpStoreTreeNodes(storeAndDevs.Item1);
            // Only the root's direct children, the stores, are visited. A scale attaches where its
            // lsdh equals the store's CWBM, so a scale that matches no store is left out.
            foreach (var store in root[0].Children)
            {
                foreach (var dev in storeAndDevs.Item2.Where(row => row.lsdh == store.CWBM))
                {
                    // A scale node reuses its store's CWBM and carries the full scale record.
                    store.Children.Add(new TreeNode() { Name = dev.name, CWBM = store.CWBM, ElectronicScale = dev });
                }
            }
            return root;
        }

        /// <summary>
        /// 可使用的门店
        /// </summary>
        public static List<StoreDto> GetElectronicPricetagStoreDevTreeNodes()
        {
            var result = HttpClientUtil.Get<ResultApiData<List<StoreDto>>>(WebApiConfig.SERVER_HOST + "/Store/LimitStore", Session.UserInfo.GetHeaderAuthorization());
            result.IsSuccess();
            return result.data;
        }

        /// <summary>
        /// 树：根节点"全部"（CWBM 为 -1）→ 门店
        /// </summary>
        public static TreeNode[] GetEpStoreTreeNodes(List<StoreDto> stores)
        {
            var root = new TreeNode() { Name = "全部", CWBM = "-1" };
            // A store label joins code and name, so 001 and Main give "001-Main".
            root.Children = new ObservableCollection<TreeNode>(stores.Select(store => new TreeNode() { Name = store.cwbm + "-" + store.cwmc, CWBM = store.cwbm }));
            return new[] { root };
        }
    }
}
