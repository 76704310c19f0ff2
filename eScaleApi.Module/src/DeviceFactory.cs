/*
 * Runs a send to many scales at once. A static constructor loads eScaleApi.Module.dll from the
 * startup folder and maps each ScaleTypeAttribute on a BaseScale subclass to its type.
 * SendPluDataAsync pings the devices and fetches the goods through the caller's paged function. It
 * then groups the online devices by Brand and starts one background thread per brand, which runs
 * the matching drivers in ExecutionSequence order. It waits for every thread before raising
 * OnExecutionComplete. Stop aborts the brand threads and marks the scales that have not finished
 * as cancelled. The threads share _sendGoods, _threads and the devices' Status objects.
 */
using eScaleApi.Module.Helper;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace eScaleApi.Module
{
    /// <summary>
    /// 电子秤工程
    /// </summary>
    public class DeviceFactory
    {
        /// <summary>
        /// 反射出所有电子秤类型
        /// </summary>
        private static readonly Dictionary<ScaleTypeAttribute, Type> _scaleType;

        /// <summary>
        /// Copied onto each driver just before ExecuteTask, so handlers set after a send starts
        /// reach only the drivers created after that point.
        /// </summary>
        public BaseScale.SendDescriptionAfterEvent OnSendDescriptionAfter;
        public BaseScale.SendDescriptionBeforeEvent OnSendDescriptionBefore;

        /// <summary>
        /// 配置信息
        /// </summary>
        private DevParConfig _config;

        /// <summary>
        /// 获取商品信息的函数方法
        /// </summary>
        private Func<Action<int, int>, List<SendGoods>> _getGoodsFunc;

        /// <summary>
        /// 电子秤集
        /// </summary>
        private List<ScaleDevice> _scaleDevices;

        /// <summary>
        /// Runs once per process, before the factory is first used. If the dll is missing, the map
        /// stays empty and every brand thread finds no driver to run.
        /// </summary>
        static DeviceFactory()
        {
            _scaleType = new Dictionary<ScaleTypeAttribute, Type>();
            string curPath = "eScaleApi.Module.dll";
            var curFile = System.IO.Path.Combine(Application.StartupPath, curPath);
            if (System.IO.File.Exists(curFile) == false)
            {
                Console.WriteLine("类库文件不存在。");
            }
            else
            {
                Assembly assembly = Assembly.LoadFrom(curFile);
                Type[] ts = assembly.GetTypes();
                foreach (Type type in ts)
                {
                    if (TypeHelper.IsDerivedFrom(type, typeof(BaseScale)) == true)
                    {
                        ScaleTypeAttribute[] buildTypes = type.GetCustomAttributes(typeof(ScaleTypeAttribute), false) as ScaleTypeAttribute[];
                        if (buildTypes == null)
                        {
                            throw new Exception(type.FullName + "未加特性" + nameof(ScaleTypeAttribute));
                        }
                        foreach (ScaleTypeAttribute buildType in buildTypes)
                        {
                            // One type can carry several attributes, so it can be registered under
                            // several keys and run for several brands.
                            _scaleType.Add(buildType, type);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raised with the fetched goods list, which is empty if nothing was fetched; the handler
        /// runs on the send task's thread, or on Stop's caller when Stop raises it.
        /// </summary>
        public event Action<List<SendGoods>> OnExecutionComplete;



        private readonly List<BaseScale> baseScales = new List<BaseScale>();

        /// <summary>
        /// 线程集
        /// </summary>
        private List<Thread> _threads = new List<Thread>();


        /// <summary>
        /// 完成标记
        /// </summary>
        public bool IsTaskComplete { get; private set; } = true;

        /// <summary>
        /// 要发送的商品信息
        /// </summary>
        List<SendGoods> _sendGoods = new List<SendGoods>();

        /// <summary>
        ///构造函数
        /// </summary>
        /// <param name="config">dev类配置信息</param>
        /// <param name="scaleDevices">电子秤集</param>
        /// <param name="getGoodsFunc">获取商品信息的函数方法[分页]</param>
        public DeviceFactory(DevParConfig config, List<ScaleDevice> scaleDevices,
            Func<Action<int, int>, List<SendGoods>> getGoodsFunc)
        {
            // These are stored by reference, not copied; the send writes progress into each
            // device's Status, so the caller can watch those objects.
            _config = config;
            _getGoodsFunc = getGoodsFunc;
            _scaleDevices = scaleDevices;
        }

        /// <summary>
        /// 异步执行工程
        /// </summary>
        /// <returns></returns>
        public Task SendPluDataAsync()
        {
            // Every path below, including no scale online, no goods and a failed goods fetch, ends
            // by setting it back to true and raising OnExecutionComplete.
            IsTaskComplete = false;
            // The work runs on a pool thread, and the returned Task finishes only after
            // OnExecutionComplete has been raised.
            return Task.Factory.StartNew(() =>
             {
                 //获取电子秤的在线情况，
                 //如果ping不通，或者不能登录就当作不在线
                 var devOnlineList = GetOnlineDevs();
                 //没有电子秤IP地址在线。
                 if (devOnlineList.Count == 0)
                 {
                     IsTaskComplete = true;
                     OnExecutionComplete?.Invoke(_sendGoods);
                     return;
                 }



                 #region 1获取价格信息，调用下传

                 // The callback gets (total, page); page 2 of 4 shows 50.00%, and a total of 0
                 // shows 100.00%. A failed fetch fails the online scales with its message.
                 try
                 {
                     // The result replaces _sendGoods for the whole factory and is later handed by
                     // reference to every driver.
                     _sendGoods = _getGoodsFunc.Invoke((total, page) =>
                     {
                         foreach (var item in devOnlineList)
                         {
                             // The cast to decimal keeps the fraction: page 1 of 3 gives 33.33
                             // rather than the 0 that integer division would give.
                             item.Status.Message = "获取门店价格:" + (total == 0 ? 100m : (decimal)page / total * 100).ToString("f2") + "%";
                         }
                     });
                 }
                 catch (Exception e)
                 {
                     foreach (var item in devOnlineList)
                     {
                         item.Status.Status = ScaleDevice.SendStatus.Fail;
                         item.Status.Message = e.Message;
                     }
                     IsTaskComplete = true;
                     OnExecutionComplete?.Invoke(_sendGoods);
                     return;
                 }
                 Thread.Sleep(1);
                 //更新显示要发送的商品信息总条数
                 foreach (var item in devOnlineList)
                 {
                     // The count is stored as text for display.
                     item.Status.GoodsCount = _sendGoods.Count.ToString();
                 }

                 //如果获取的货品信息为零，则不进行下传。
                 if (_sendGoods.Count == 0)
                 {
                     foreach (var item in _scaleDevices)
                     {
                         item.Status.Status = ScaleDevice.SendStatus.Fail;
                         item.Status.Message = "分店信息无商品";
                     }
                 }
                 else
                 {
                     //按门店品牌分组,执行发送
                     var brandGroups = from row in devOnlineList group row by row.Brand;
                     // Threads of an earlier send on this factory are dropped, so Stop and the
                     // wait below act on this send's threads only.
                     _threads.Clear();
                     foreach (var item in brandGroups)
                     {
                         // This selects the drivers whose ScaleTypeId contains the brand, with the
                         // lowest ExecutionSequence (default 2) first. For example, a driver with
                         // 1 runs before one with the default. If no driver matches, the thread
                         // does nothing and the devices keep their current status.
                         var scaleTypeList = _scaleType.Keys.Where(row => row.ScaleTypeId.Any(id => id == item.Key))
                             .OrderBy(row => row.ExecutionSequence).ToArray();
                         // The lambda captures the current group; a foreach variable is new on
                         // each iteration, so each thread gets its own brand.
                         var thread = new Thread(() =>
                         {
                             try
                             {
                                 foreach (var scaleType in scaleTypeList)
                                 {
                                     foreach (var groupItem in item)
                                     {
                                         // Records which driver is running, so the devices' status
                                         // shows the current step.
                                         groupItem.Status.CurrentRunMethod = _scaleType[scaleType].Name;
                                     }
                                     // A new driver is created for each type and brand, with this
                                     // group's devices. ExecuteTask runs on this thread, so the
                                     // next driver starts only after the previous one returns, and
                                     // the using block disposes it before that. A throw skips the
                                     // remaining drivers for this brand.
                                     using (var action = Activator.CreateInstance(_scaleType[scaleType],
                                         _config, _sendGoods, item.ToList()) as BaseScale)
                                     {
                                         // Brand threads run at once, so the shared list is locked.
                                         lock (baseScales)
                                         {
                                             baseScales.Add(action);
                                         }
                                         action.OnSendDescriptionBefore += OnSendDescriptionBefore;
                                         action.OnSendDescriptionAfter += OnSendDescriptionAfter;
                                         action.ExecuteTask();

                                     }

                                 }


                             }
                             catch (Exception e)
                             {
                                 // Stop aborted the send, maybe inside a driver's constructor; it
                                 // marks the unfinished scales as cancelled itself.
                                 if (Thread.CurrentThread.ThreadState.HasFlag(ThreadState.AbortRequested))
                                     return;
                                 // The whole brand group is marked failed with the message,
                                 // including devices that an earlier driver already finished.
                                 foreach (var groupItem in item)
                                 {
                                     groupItem.Status.Status = ScaleDevice.SendStatus.Fail;
                                     groupItem.Status.Message = e.Message;
                                 }
                             }
                         })
                         { IsBackground = true };
                         // The thread is added to the list before it starts, so Stop can find it
                         // as soon as it exists.
                         _threads.Add(thread);
                         thread.Start();
                     }


                     //等待所有线程执行完成
                     foreach (var thread in _threads)
                     {
                         // Completion is raised only after every brand thread has ended, whether
                         // it finished, failed or was aborted.
                         thread.Join();
                     }
                 }

                 IsTaskComplete = true;
                 OnExecutionComplete?.Invoke(_sendGoods);
                 #endregion


             });
        }

        /// <summary>
        /// 获取在线设备
        /// </summary>
        /// <returns></returns>
        private List<ScaleDevice> GetOnlineDevs()
        {
            // All devices are pinged in parallel and the method waits for every ping. Devices
            // whose PingStatus is not Success are marked failed and left out of the result.
            try
            {
                var tasks = new List<Task>();
                foreach (var item in _scaleDevices)
                {
                    tasks.Add(item.PingAsync());
                }
                Task.WaitAll(tasks.ToArray());
                List<ScaleDevice> list = new List<ScaleDevice>();
                foreach (var item in _scaleDevices)
                {
                    if (item.PingStatus == IPStatus.Success)
                    {
                        list.Add(item);
                    }
                    else
                    {
                        item.Status.Status = ScaleDevice.SendStatus.Fail;
                        item.Status.Message = "电子秤连接错误";
                    }
                }
                return list;
            }
            catch (Exception exception)
            {
                // If waiting or a ping throws, the unfiltered list is returned and the send goes
                // on to every device.
                return _scaleDevices;
            }
        }

        /// <summary>
        /// 停止发送数据
        /// </summary>
        public void Stop()
        {
            try
            {
                // Abort raises ThreadAbortException inside the brand thread; its catch sees
                // AbortRequested and returns, and Join waits for it to unwind.
                foreach (var thread in _threads)
                {
                    // A send thread is a background thread and mostly sleeping or waiting, so
                    // every one still alive is aborted, and waited for.
                    if (thread.IsAlive)
                    {
                        thread.Abort();
                        thread.Join();
                    }
                }
            }
            catch
            {
            }

            // Devices with neither Success nor Fail, whether still sending or never reached,
            // become Fail with a cancelled message; finished devices keep their result.
            foreach (var item in _scaleDevices)
            {
                if (item.Status.Status != ScaleDevice.SendStatus.Success && item.Status.Status != ScaleDevice.SendStatus.Fail)
                {
                    item.Status.Status = ScaleDevice.SendStatus.Fail;
                    item.Status.Message = "用户取消";
                }
            }
            // Raised with whatever goods have been fetched so far.
            OnExecutionComplete?.Invoke(_sendGoods);
        }

    }
}
