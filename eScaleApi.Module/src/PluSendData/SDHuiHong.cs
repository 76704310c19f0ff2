/*
 * HuiHong scale driver that hands its PLU work to ProxyAppHelper, starting the helper and then
 * querying it. It also declares the SDK_Initialize entry point of TransferScale.dll. Its BaseScale
 * hooks for status, devices and goods do nothing.
 */
using System.Collections.Generic;
using eScaleApi.Module.Helper;

namespace eScaleApi.Module.PluSendData
{
    /// <summary>
    /// HuiHong电子秤PLU发送，由代理程序 eScaleApi.ProxyApp 执行
    /// </summary>
    [ScaleType("汇宏", new[] { "汇宏" })]
    public class SDHuiHong : BaseScale
    {
        readonly ProxyAppHelper<SDHuiHong> _proxyAppHelper;

        public SDHuiHong(DevParConfig devParConfig, List<SendGoods> sendGoods, List<ScaleDevice> scaleDevices) : base(devParConfig, sendGoods, scaleDevices)
        {
            // _taskId is already set here, because the BaseScale constructor runs before this
            // body.
            _proxyAppHelper = new ProxyAppHelper<SDHuiHong>(_taskId, scaleDevices, sendGoods, devParConfig);
        }

        /// <summary>
        /// 初始化SDK
        /// </summary>
        [System.Runtime.InteropServices.DllImport(@"ScaleModule\SDHuiHong\TransferScale.dll", EntryPoint = "SDK_Initialize")]
        public static extern bool SDK_Initialize();

        public override void ExecuteTask()
        {
            _proxyAppHelper.Start();
            _proxyAppHelper.Query();
        }

        // Lists the same TransferScale.dll, under the ScaleModule path that the DllImport above
        // loads from.
        public static string[] CopyFiles = new string[]
        {
            @"\ScaleModule\SDHuiHong\TransferScale.dll",
        };

        public override void QueryStatus()
        {
        }

        protected override void WriteDevice()
        {
        }

        protected override void WriteGoods()
        {
        }
    }
}
