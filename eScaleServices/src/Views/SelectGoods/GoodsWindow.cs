/*
 * Lists the back end's goods in the selection window, passing canPick true so the OK button
 * appears.
 */
using DALRIRIA.Utils.Utils;
using eScaleServices.Configs;
using eScaleServices.Models;

namespace eScaleServices.Views.SelectGoods
{
    /// <summary>
    /// 选择商品：商户后台的商品资料
    /// </summary>
    public class GoodsWindow : SelectGoodsWindowBase
    {
        private readonly bool _isPriceTag;

        public GoodsWindow(bool isPriceTag) : base(isPriceTag, "选择商品", "商品编码/名称/条码", true)
        {
            _isPriceTag = isPriceTag;
        }

        protected override PageDataDto<GoodsInfoDto> Query(string keyword, int currentPage, int pageSize)
        {
            // The keyword goes into unifyCode with an empty lbbm. isPlu null asks for all goods
            // for price tags, and true asks for only PLU goods for scales.
            var result = HttpClientUtil.PostJson<ResultApiData<PageDataDto<GoodsInfoDto>>>(WebApiConfig.SERVER_HOST + "/Commodity/List", Session.UserInfo.GetHeaderAuthorization(), new QrCommodityPageDto
            {
                currentPage = currentPage,
                pageSize = pageSize,
                isPlu = _isPriceTag ? (bool?)null : true,
                lbbm = string.Empty,
                unifyCode = keyword
            });
            // A failed reply throws msg, which Load or AddAll in the base window catch and report.
            result.IsSuccess();
            return result.data;
        }
    }
}
