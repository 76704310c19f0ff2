using System;
using System.Text.RegularExpressions;

namespace eElectronicPriceTag.Module
{
    /// <summary>
    /// 电子价签基础类，请继承该抽象类实现和该功能对接
    /// </summary>
    /// <typeparam name="TRequest">向服务器发送的请求格式</typeparam>
    public abstract class ElectronicPriceTagBase<TRequest> : ElectronicPriceTagPushFunction
    {

        /// <summary>
        /// 获取接口的配置
        /// </summary>
        public readonly ESLConfig Config;

        /// <summary>
        /// 初始化操作,比如token获取之类
        /// </summary>
        public abstract void Initialize();

        /// <summary>
        /// 商品转换为Request对象
        /// </summary>
        /// <param name="electronicPriceTagCommodities"></param>
        /// <returns></returns>
        public abstract TRequest CommodityConvert(ElectronicPriceTagCommodity[] electronicPriceTagCommodities);

        /// <summary>
        /// 发送HTTP请求接口图片
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public abstract ESLResponseResult SendHttpRequest(TRequest request);

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="config"></param>
        public ElectronicPriceTagBase(ESLConfig config)
        {
            // Subclasses read this in Initialize, CommodityConvert and SendHttpRequest, so it must
            // be set before SendGoods is called.
            this.Config = config;
        }

        /// <summary>
        /// 发送接口图片
        /// </summary>
        /// <param name="commodities"></param>
        /// <returns></returns>
        public override ESLResponseResult SendGoods(ElectronicPriceTagCommodity[] commodities)
        {
            // Any exception from the three steps becomes a failed result with HasException set, so
            // callers get a result instead of an exception.
            try
            {
                //初始化操作
                Initialize();
                //填充发送对象
                TRequest request =CommodityConvert(commodities);
                //发送请求
                return SendHttpRequest(request);
            }
            catch (Exception ex)
            {
                // Message carries only ex.Message for status display; ResponseString keeps the
                // full exception text with its stack trace.
                return new ESLResponseResult { HasException = true, IsSuccess = false, Message = ex.Message, ResponseString = ex.ToString() };
            }
        }

        /// <summary>
        /// 判断地址是否以http或https开头
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public bool IsHttpOrHttps(string url)
        {
            string pattern = "^(http|https)://";
            return Regex.IsMatch(url, pattern);
        }

    }
}
