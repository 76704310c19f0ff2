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
                    File.WriteAllText(AppDomain + "\\error.txt", e.Message);
                }
                catch
                {


                }
            }
        }
    }
}
