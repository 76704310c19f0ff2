/*
 * Digicon scale driver that hands its work to ProxyAppHelper: ExecuteTask starts the helper and
 * then queries it. The BaseScale hooks for status, devices and goods do nothing here.
 */
using System.Collections.Generic;
using eScaleApi.Module.Helper;

namespace eScaleApi.Module.PluSendData
{
    /// <summary>
    /// Digicon电子秤PLU发送，由代理程序 eScaleApi.ProxyApp 执行
    /// </summary>
    [ScaleType("Digicon", new[] { "Digicon" })]
    public class SDDigicon : BaseScale
    {
        readonly ProxyAppHelper<SDDigicon> _proxyAppHelper;

        public SDDigicon(DevParConfig devParConfig, List<SendGoods> sendGoods, List<ScaleDevice> scaleDevices) : base(devParConfig, sendGoods, scaleDevices)
        {
            // The helper receives the task id set by BaseScale, plus the same devices, goods and
            // config passed to this constructor.
            _proxyAppHelper = new ProxyAppHelper<SDDigicon>(_taskId, scaleDevices, sendGoods, devParConfig);
        }

        public override void ExecuteTask()
        {
            _proxyAppHelper.Start();
            _proxyAppHelper.Query();
        }

        // A public, mutable static list of backslash-prefixed paths to the Digicon executable and
        // the PLU template under ScaleModule.
        public static string[] CopyFiles = new string[]
        {
            @"\ScaleModule\SDDigicon\digicon.exe",
            @"\ScaleModule\SDDigicon\plu_template.json",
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
