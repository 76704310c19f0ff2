/*
 * Every overload funnels into one method that always logs to the "error" log. It shows a message
 * box only when asked to and when the entry assembly is eScaleServicesClient.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace eScaleServices.Helper
{
    /// <summary>
    /// 异常处理：记录日志；调用方要求且在客户端中（有用户在）时显示消息
    /// </summary>
    public static class ExceptionHelper
    {
        public static void HandleMessage(Exception ex)
        {
            HandleMessage(ex, null, true);
        }

        public static void HandleMessage(Exception ex, bool isShow)
        {
            HandleMessage(ex, null, isShow);
        }

        public static void HandleMessage(Exception ex, string title, bool isShow)
        {
            // The log gets the full ex.ToString(), including the stack trace, prefixed with
            // "title：" when a title is given.
            LogHelper.Write("error", (title == null ? "" : title + "：") + ex);
            // Windows 服务（eScaleServices.exe）没有用户界面
            if (isShow && Assembly.GetEntryAssembly()?.GetName().Name == "eScaleServicesClient")
            {
                // Without a title, the caption defaults to "提示".
                MessageBox.Show(ex.Message, title ?? "提示");
            }
        }
    }
}
