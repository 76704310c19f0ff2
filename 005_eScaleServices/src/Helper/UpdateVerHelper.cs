namespace eScaleServices.Helper
{
    /// <summary>
    /// 软件版本
    /// </summary>
    public static class UpdateVerHelper
    {
        /// <summary>
        /// 本软件在商户后台的项目ID
        /// </summary>
        private const string PROJECT_ID = "eScaleServices";

        public static string GetProjectId()
        {
            return PROJECT_ID;
        }

        public static string GetVersion()
        {
            return typeof(UpdateVerHelper).Assembly.GetName().Version.ToString();
        }
    }
}
