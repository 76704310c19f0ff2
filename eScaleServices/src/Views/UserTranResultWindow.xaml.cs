/*
 * Sends goods to scales and shows per-device progress. On load the tree nodes become ScaleDevice
 * rows bound to the grid, a timer task starts updating the title, and a background task groups
 * devices by CWBM. It starts one send task per CWBM, or per entry returned by ScreeningDevGoods
 * when sending by device class. Each send returns a DeviceFactory that is added to a locked list,
 * so Window_Closing can stop them all after the user confirms leaving while any device is
 * downloading or in progress.
 */
using eScaleApi.Module;
using eScaleServices.Helper;
using eScaleServices.Models;
using eScaleServices.Models.ViewModels;
using Newtonsoft.Json;
using QClientLog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace eScaleServices.Views
{
    /// <summary>
    /// UserTranResultWindow.xaml 的交互逻辑
    /// </summary>
    public partial class UserTranResultWindow : Window
    {
        private readonly TreeNode[] _treeNodes;
        private readonly GoodsInfoDto[] _sendGoods;
        /// <summary>
        /// Written by several send tasks at once and read on close, so every access locks the list.
        /// </summary>
        private readonly List<DeviceFactory> _deviceFactory = new List<DeviceFactory>();
        /// <summary>
        /// Chooses per-device goods filtering in Window_Loaded; false sends the same goods to every
        /// scale of a CWBM.
        /// </summary>
        private readonly bool _isDevClassSend = false;
        private readonly ObservableCollection<ScaleDevice> _devsList = new ObservableCollection<ScaleDevice>();
        public UserTranResultWindow(GoodsInfoDto[] sendGoods, TreeNode[] treeNodes, bool isDevClassSend = false)
        {
            _treeNodes = treeNodes;
            _sendGoods = sendGoods;
            _isDevClassSend = isDevClassSend;
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var devsList = SendScaleHelper.ToScaleDevice(_treeNodes);
            foreach (var row in devsList)
            {
                _devsList.Add(row);
            }
            // Bound on the UI thread before any send starts.
            dg_data.ItemsSource = _devsList;

            // Started after the rows are loaded so its first check sees the devices.
            ComputingDeviceTime();

            Task.Factory.StartNew(() =>
            {
                try
                {
                    if (_isDevClassSend)
                    {
                        // Distinct CWBM values; each one's devices are handled together.
                        string[] cwbbs = _treeNodes.GroupBy(row => row.CWBM).Select(row => row.Key).ToArray();
                        foreach (string cwbm in cwbbs)//仓位下发
                        {
                            var cwdevs = _devsList.Where(dev => dev.CWBM == cwbm).ToList();
                            // Each entry is passed as Value and Key in the slots the other branch
                            // fills with the device list and the goods, so every entry becomes its
                            // own send.
                            var dictDevGoods = SendScaleHelper.ScreeningDevGoods(cwdevs, _sendGoods.ToArray());
                            foreach (var devGoods in dictDevGoods)
                            {
                                // One task per entry so entries send in parallel; foreach
                                // variables are captured per iteration, so each task gets its own
                                // cwbm and devGoods.
                                Task.Factory.StartNew(() =>
                                {
                                    var factory = SendScaleHelper.SendScaleAsync(cwbm, devGoods.Value, devGoods.Key, $"用户操作:{Session.UserInfo.user_id}");
                                    // The factory is stored only after SendScaleAsync returns on
                                    // this task.
                                    lock (_deviceFactory) _deviceFactory.Add(factory);
                                });
                            }
                        }
                    }
                    else
                    {
                        string[] cwbbs = _treeNodes.GroupBy(row => row.CWBM).Select(row => row.Key).ToArray();
                        foreach (string cwbm in cwbbs)//仓位下发
                        {
                            var cwdevs = _devsList.Where(dev => dev.CWBM == cwbm).ToList();//仓位下的秤
                            // Without device-class sending, one task per CWBM sends the full goods
                            // list to all of its scales.
                            Task.Factory.StartNew(() =>
                            {
                                var factory = SendScaleHelper.SendScaleAsync(cwbm, cwdevs, _sendGoods, $"用户操作:{Session.UserInfo.user_id}");
                                lock (_deviceFactory) _deviceFactory.Add(factory);
                            });
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Catches failures while grouping and scheduling; exceptions inside the inner
                    // send tasks do not reach this block.
                    ExceptionHelper.HandleMessage(ex, false);
                    this.Dispatcher.Invoke(() =>
                    {
                        MessageBox.Show("加载失败：" + ex.Message);
                    });
                }
            });
        }


        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only DownData and InProgress count as running; otherwise the window closes without a
            // prompt.
            if (_devsList.Any(row => row.Status.Status == ScaleDevice.SendStatus.DownData || row.Status.Status == ScaleDevice.SendStatus.InProgress))
            {
                if (MessageBox.Show("任务正在进行中,确定退出？", "提示", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                {
                    e.Cancel = true;
                }
                else
                {
                    // Stops every factory recorded so far; a send whose task has not yet returned
                    // its factory is not in the list.
                    lock (_deviceFactory)
                    {
                        foreach (var row in _deviceFactory)
                        {
                            row.Stop();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows elapsed whole seconds in the title, refreshed about once a second, until no device
        /// is downloading or in progress.
        /// </summary>
        private void ComputingDeviceTime()
        {
            try
            {
                var watch = new Stopwatch();
                watch.Start();
                Task.Factory.StartNew(() =>
                {
                    while (true)
                    {
                        try
                        {
                            // The stop condition matches the running check in Window_Closing; once
                            // it is met the watch stops and the loop ends, leaving the last title.
                            if (!_devsList.Any(row => row.Status.Status == ScaleDevice.SendStatus.DownData || row.Status.Status == ScaleDevice.SendStatus.InProgress))
                            {
                                watch.Stop();
                                break;
                            }
                            this.Dispatcher.Invoke(() =>
                            {
                                // Integer division truncates, e.g. 2500 ms shows as 2.
                                Title = "下发结果:" + (watch.ElapsedMilliseconds / 1000).ToString() + "/s";
                            });
                            // Sleeping on the worker thread sets the refresh interval without
                            // blocking the UI.
                            System.Threading.Thread.Sleep(1000);
                        }
                        catch { watch.Stop(); }
                    }
                });
            }
            catch { }
        }
    }
}
