/*
 * Picks a sender class by the name in the first argument and runs its task, using the executable
 * directory as the task directory. Any failure message is recorded in error.txt.
 */
using eScaleApi.ProxyApp.PluSendData;
using System;
using System.IO;
using System.Windows.Forms;

namespace eScaleApi.ProxyApp
{
    static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.VisualStyleState = System.Windows.Forms.VisualStyles.VisualStyleState.NoneEnabled;
            // At least two arguments are required, though only the first is read.
            if (args.Length <= 1)
            {
                return;
            }
            var typeName = args[0];



            var startupPath = Application.StartupPath;

            try
            {
                var type = Type.GetType("eScaleApi.ProxyApp.PluSendData." + typeName);

                var sendData = Activator.CreateInstance(type, startupPath) as BaseSendData;

                sendData.ExecuteTask();
            }
            catch (Exception e)
            {
                try
                {
                    //先写临时文件再改名，查询方看到 error.txt 时内容已完整
                    File.WriteAllText(startupPath + "\\error.tmp", e.Message);
                    // If error.txt already exists, the move throws and the message is dropped.
                    File.Move(startupPath + "\\error.tmp", startupPath + "\\error.txt");
                }
                catch
                {


                }
            }
        }
    }
}
