namespace eScaleApi.Module.PluSendData
{
    /// <summary>
    /// 易衡电子秤SDK（COM组件 velrilia.dll）
    /// </summary>
    public static class SDYiHeng
    {
        /// <summary>
        /// 初始化SDK
        /// </summary>
        [System.Runtime.InteropServices.DllImport(@"ScaleModule\SDYiHeng\velrilia.dll", EntryPoint = "SDK_Initialize")]
        public static extern bool SDK_Initialize();
    }
}
