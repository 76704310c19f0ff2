/*
 * Lists goods from price adjustment orders in the selection window, searching by order number.
 * With canPick left at false, it offers only the add-all path.
 */
using DALRIRIA.Utils.Utils;
using eScaleServices.Configs;
using eScaleServices.Models;
using System;

namespace eScaleServices.Views.SelectGoods
{
    /// <summary>
    /// 按调价单选择商品：近一个月内生效的调价单
    /// </summary>
    public class PriceAdjustmentWindow : SelectGoodsWindowBase
    {
        public PriceAdjustmentWindow(bool isPriceTag) : base(isPriceTag, "调价单", "调价单号")
        {
        }

        protected override PageDataDto<GoodsInfoDto> Query(string keyword, int currentPage, int pageSize)
        {
            // pageSize is capped at 99, so Load's 100 and AddAll's 1000 both become 99. The date
            // window runs from one month before today to one month after, and isPlu true applies
            // even for price tags.
            var result = HttpClientUtil.PostJson<ResultApiData<PageDataDto<GoodsInfoDto>>>(WebApiConfig.SERVER_HOST + "/PriceAdjustment/List", Session.UserInfo.GetHeaderAuthorization(), new PriceAdjustmentQueryDto
            {
                currentPage = currentPage,
                pageSize = Math.Min(pageSize, 99),
                tjdh = keyword,
                sdate = DateTime.Today.AddMonths(-1),
                edate = DateTime.Today.AddMonths(1),
                isPlu = true
            });
            result.IsSuccess();
            return result.data;
        }
    }
}
