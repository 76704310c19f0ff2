/*
 * Registers type "1" for a tag brand that cannot be pushed from the client. Every member throws
 * NotImplementedException, and Initialize carries the explanatory message.
 */
using eElectronicPriceTag.Module.Models;
using System;

namespace eElectronicPriceTag.Module.Brands
{
    /// <summary>
    /// 供应商提供
    /// </summary>
    [ElectronicPriceTagType("1", "小飞")]
    public class XiaofeiElectronicPriceTag : ElectronicPriceTagBase<object>
    {
    
        public XiaofeiElectronicPriceTag(ESLConfig config):base(config)
        {
        }

        public override object CommodityConvert(ElectronicPriceTagCommodity[] electronicPriceTagCommodities)
        {
            throw new NotImplementedException();
        }

        public override void Initialize()
        {
            // Initialize runs before any conversion or send, so this message is the one users see.
            throw new NotImplementedException("暂不支持客户端推送电子价签");
        }

        public override ESLResponseResult SendHttpRequest(object request)
        {
            throw new NotImplementedException();
        }
    }
}
