/*
 * Lists goods from special offers in the selection window, searching by offer number. With canPick
 * left at false, it offers only the add-all path.
 */
using DALRIRIA.Utils.Utils;
using eScaleServices.Configs;
using eScaleServices.Models;
using System;

namespace eScaleServices.Views.SelectGoods
{
    /// <summary>
    /// 按促销活动（特价）选择商品：近一个月内生效的特价
    /// </summary>
    public class PromotionalActivityWindow : SelectGoodsWindowBase
    {
        public PromotionalActivityWindow(bool isPriceTag) : base(isPriceTag, "促销活动", "特价编号")
        {
        }

        protected override PageDataDto<GoodsInfoDto> Query(string keyword, int currentPage, int pageSize)
        {
            // pageSize is capped at 99, so Load's 100 and AddAll's 1000 both become 99. The date
            // window runs from one month before today to one month after, and isPlu true applies
            // even for price tags.
            var result = HttpClientUtil.PostJson<ResultApiData<PageDataDto<GoodsInfoDto>>>(WebApiConfig.SERVER_HOST + "/PluSpecialOffer/List", Session.UserInfo.GetHeaderAuthorization(), new PluSpecialOfferDto
            {
                currentPage = currentPage,
                pageSize = Math.Min(pageSize, 99),
                plan_id = keyword,
                sdate = DateTime.Today.AddMonths(-1),
                edate = DateTime.Today.AddMonths(1),
                isPlu = true
            });
            result.IsSuccess();
            return result.data;
        }
    }
}
