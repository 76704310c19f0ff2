using eScaleApi.ProxyApp.PluSendData;
using System;
using System.IO;
using System.Windows.Forms;

namespace eScaleApi.ProxyApp
{
    static class Program
    {
        [STAThread]
        private static void Main(string[] pars)
        {
            Application.VisualStyleState = System.Windows.Forms.VisualStyles.VisualStyleState.NoneEnabled;
            if (pars.Length <= 1)
            {
                return;
            }
            var typeName = pars[0];



            var AppDomain = Application.StartupPath;

            try
            {
                var type = Type.GetType("eScaleApi.ProxyApp.PluSendData." + typeName);

                var instances = Activator.CreateInstance(type, AppDomain);

                var ClassTo = instances as BaseSendData;

                ClassTo.ExecuteTask();
            }
            catch (Exception e)
            {
                try
                {
                    //先写临时文件再改名，查询方看到 error.txt 时内容已完整
                    File.WriteAllText(AppDomain + "\\error.tmp", e.Message);
                    File.Move(AppDomain + "\\error.tmp", AppDomain + "\\error.txt");
                }
                catch
                {


                }
            }
        }
    }
}
