/*
 * Abstract base for scale drivers: each instance holds the shared config, the goods to send and
 * its own list of the device objects it serves. ExecuteTask writes the goods and then the device
 * data through abstract methods that each driver implements. Working files go in a per-driver
 * folder under TaskTemp, named after the runtime type. A static background loop started by
 * ClearDirectory deletes files in those folders once they are older than three minutes. The send
 * events are plain delegate fields, which the caller fills before ExecuteTask runs.
 */
using eScaleApi.Module.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace eScaleApi.Module
{
    /// <summary>
    /// 电子秤抽象工厂父类
    /// </summary>
    public abstract class BaseScale : IDisposable
    {
        /// <summary>
        /// 进度条
        /// </summary>
        public ScaleProgressEvent OnProgress;

        /// <summary>
        /// 发送数据完成后事件
        /// </summary>
        public SendDescriptionAfterEvent OnSendDescriptionAfter;
        /// <summary>
        /// 发送数据之前事件
        /// </summary>
        public SendDescriptionBeforeEvent OnSendDescriptionBefore;

        /// <summary>
        /// 进度条类型
        /// </summary>
        public delegate void ScaleProgressEvent(string sender, params ScaleDevice[] e);
        /// <summary>
        /// Raised after a send with the goods that were sent and the devices involved; the string
        /// identifies the sender.
        /// </summary>
        public delegate void SendDescriptionAfterEvent(string sender, SendGoods[] sendGoods, params ScaleDevice[] e);
        /// <summary>
        /// Raised before a send with a handle that bundles the devices and the goods being sent as
        /// lists.
        /// </summary>
        public delegate void SendDescriptionBeforeEvent(string sender, ScaleSendDescriptionHandle descriptionHandle);

        /// <summary>
        /// 电子秤发送前的相关动态参数
        /// </summary>
        public class ScaleSendDescriptionHandle
        {
            /// <summary>
            /// 电子秤
            /// </summary>
            public List<ScaleDevice> Devices { get; set; }
            /// <summary>
            /// 正在发送中的商品相关信息
            /// </summary>
            public List<SendGoods> SendGoods { get; set; }
        }
        /// <summary>
        /// 写数据到本地文件。
        /// </summary>
        protected abstract void WriteDevice();
        /// <summary>
        /// 写商品数据到文件
        /// </summary>
        protected abstract void WriteGoods();
        /// <summary>
        /// 查询状态
        /// </summary>
        public abstract void QueryStatus();

        /// <summary>
        /// 任务ID
        /// </summary>
        public readonly string _taskId = Guid.NewGuid().ToString("N");
        /// <summary>
        /// Starts false and only a derived driver can change it.
        /// </summary>
        public bool IsExecutionCompleted { get; protected set; } = false;

        /// <summary>
        /// The device list is copied into a new list, so later changes to the caller's list do not
        /// affect this driver. The device objects and the goods list are still shared by reference;
        /// DeviceFactory hands the same goods list to every driver, and status written to a device
        /// is seen by the factory.
        /// </summary>
        protected BaseScale(DevParConfig devParConfig, List<SendGoods> sendGoods, List<ScaleDevice> scaleDevices)
        {
            Config = devParConfig;
            SendGoods = sendGoods;
            ScaleDevices = new List<ScaleDevice>();
            foreach (var item in scaleDevices)
            {
                ScaleDevices.Add(item);
            }
        }
        /// <summary>
        /// 配置信息
        /// </summary>
        public DevParConfig Config { get; }
        /// <summary>
        /// 价格信息
        /// </summary>
        public List<SendGoods> SendGoods { get; }
        /// <summary>
        /// 电子秤
        /// </summary>
        public List<ScaleDevice> ScaleDevices { get; }
        /// <summary>
        /// 执行发送
        /// </summary>
        public virtual void ExecuteTask()
        {
            // Goods are written before the device data; a driver sees this order unless it
            // overrides ExecuteTask.
            WriteGoods();
            WriteDevice();
        }
        /// <summary>
        /// 遍历当前目录下所有文件夹，删除改目录下超过 3分钟的文件
        /// </summary>
        public static void ClearDirectory()
        {
            // Every call starts another endless loop on a pool thread, so this should run once per
            // process.
            Task.Factory.StartNew(() =>
            {
                while (true)
                {
                    try
                    {
                        // The folder is created here so that GetDirectories does not throw before
                        // any driver has made its folder.
                        var curdir = Application.StartupPath + "\\TaskTemp";
                        if (System.IO.Directory.Exists(curdir) == false)
                        {
                            System.IO.Directory.CreateDirectory(curdir);
                        }
                        // Only files one level down, inside the per-driver folders, are checked;
                        // files lying directly in TaskTemp are left alone.
                        var dirList = System.IO.Directory.GetDirectories(curdir);
                        foreach (var dir in dirList)
                        {
                            var fileList = System.IO.Directory.GetFiles(dir);
                            foreach (var file in fileList)
                            {
                                var info = new System.IO.FileInfo(file);
                                // Age comes from the creation time, and Abs also counts clock skew
                                // in the other direction. A file created 4 minutes ago gives 4 > 3
                                // and is deleted; one created exactly 3 minutes ago stays until
                                // the next pass.
                                if (System.Math.Abs((DateTime.Now - info.CreationTime).TotalMinutes) > 3)
                                {
                                    info.Delete();
                                    // The pause after each deletion and after each folder spreads
                                    // the disk work out, so a pass over 5 old files in 2 folders
                                    // takes at least 7 seconds.
                                    Thread.Sleep(1000);
                                }
                            }
                            Thread.Sleep(1000);
                        }
                        ProxyAppConfig.ClearDirectory();
                    }
                    catch
                    {
                        // A file in use or a folder removed meanwhile is left for the next sweep.
                    }
                    // Any exception ends the current pass early; after this pause the loop starts
                    // again at the top.
                    Thread.Sleep(1000);
                }
            });
        }
        /// <summary>
        /// 临时目录
        /// </summary>
        /// <returns></returns>
        protected virtual string GetInputFilePath()
        {
            // Named by the runtime type, so each concrete driver writes to its own folder, and the
            // sweep in ClearDirectory removes its files after three minutes. The folder is created
            // on demand on every call.
            var curdir = Application.StartupPath + "\\TaskTemp\\" + this.GetType().Name;
            if (System.IO.Directory.Exists(curdir) == false)
            {
                System.IO.Directory.CreateDirectory(curdir);
            }
            return curdir;
        }

        /// <summary>
        /// 电子秤收管理程序所在目录
        /// </summary>
        /// <returns></returns>
        public virtual string GetExecutiveProgramPath()
        {
            // Unlike GetInputFilePath, this path is neither checked nor created.
            return Application.StartupPath + "\\ScaleModule\\" + this.GetType().Name;
        }

        public void Dispose()
        {

        }
    }
}
