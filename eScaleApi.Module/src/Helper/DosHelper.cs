using System;
using System.Diagnostics;

namespace eScaleApi.Module.Helper
{
    public class DosHelper
    {
        /// <summary>
        /// 执行Dos
        /// </summary>
        /// <param name="dosCommand">DOS命令</param>
        /// <param name="workingDirectory">工作目录</param>
        /// <returns></returns>
        public static string Execute(string dosCommand, string workingDirectory)
        {
            return Execute(dosCommand, 0, workingDirectory);
        }

        /// <summary>
        /// Runs the command through cmd.exe and returns its standard output; a null or empty
        /// command, or any failure, gives an empty string.
        /// </summary>
        public static string Execute(string command, int seconds, string workingDirectory)
        {
            string output = ""; //输出字符串
            if (command != null && !command.Equals(""))
            {
                using (Process process = new Process()) //创建进程对象
                {
                    ProcessStartInfo startInfo = new ProcessStartInfo();
                    startInfo.FileName = "cmd.exe"; //设定需要执行的命令
                    startInfo.WorkingDirectory = workingDirectory;
                    startInfo.Arguments = "/C " + command; //“/C”表示执行完命令后马上退出
                    Version version = Environment.OSVersion.Version; //获取操作系统版本 
                    // Redirection is turned on for every OS version except 5.1; on 5.1 the output
                    // is not read and the result is empty.
                    if (version.Major != 5 || version.Minor != 1)//win7

                    {
                        startInfo.UseShellExecute = false; //不使用系统外壳程序启动
                        startInfo.RedirectStandardInput = false; //不重定向输入
                        startInfo.RedirectStandardOutput = true; //重定向输出
                        startInfo.CreateNoWindow = true; //不创建窗口
                    }
                    startInfo.WindowStyle = ProcessWindowStyle.Hidden;

                    process.StartInfo = startInfo;
                    try
                    {
                        if (process.Start()) //开始进程
                        {
                            // Output is read while waiting, so a child that fills the output pipe
                            // does not stall before it exits.
                            var read = startInfo.RedirectStandardOutput ? process.StandardOutput.ReadToEndAsync() : null;
                            if (seconds == 0)
                            {
                                // Seconds equal to zero means wait with no time limit.
                                process.WaitForExit(); //这里无限等待进程结束
                            }
                            else
                            {
                                process.WaitForExit(seconds * 1000); //等待进程结束，等待时间为指定的秒数
                            }

                            // A child still running after the time limit keeps its output open, so
                            // its output is not waited for.
                            if (read != null && process.HasExited)
                            {
                                output = read.Result; //读取进程的输出
                            }
                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        if (process != null)
                        {
                            process.Close();
                        }
                    }
                }
            }

            return output;
        }


        /// <summary>
        /// Output is never redirected here, so reading StandardOutput throws, the catch swallows
        /// it, and the result is always empty.
        /// </summary>
        public static string Execute(string filename, int seconds)
        {
            string output = ""; //输出字符串
            Process process = new Process(); //创建进程对象
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = filename;

            startInfo.Verb = "runas";
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.StartInfo = startInfo;
            try
            {
                if (process.Start()) //开始进程
                {
                    if (seconds == 0)
                    {
                        process.WaitForExit(); //这里无限等待进程结束
                    }
                    else
                    {
                        process.WaitForExit(seconds * 1000); //等待进程结束，等待时间为指定的秒数
                    }

                    output = process.StandardOutput.ReadToEnd(); //读取进程的输出
                }
            }
            catch
            {
            }
            finally
            {
                if (process != null)
                {
                    process.Close();
                }
            }

            return output;
        }
    }
}
