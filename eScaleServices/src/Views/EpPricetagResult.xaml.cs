/*
 * Shows the progress of pushing goods to electronic price tag devices. On load, a background task
 * looks up store configurations for the CWBM values of the given tree nodes, numbers them and
 * binds them to the grid on the UI thread. It then passes them with the goods to
 * ElectronicPriceTagHelper.Send and keeps each returned factory. On closing, if any device is
 * still downloading or in progress, the user is asked to confirm, and confirming stops every
 * collected factory. The factory list is locked because the send task adds to it while the UI
 * thread may read it.
 */
using DALRIRIA.Utils.Utils;
using eElectronicPriceTag.Module;
using eScaleServices.Helper;
using eScaleServices.Models;
using eScaleServices.Models.ViewModels;
using Newtonsoft.Json;
using QClientLog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace eScaleServices.Views
{
    /// <summary>
    /// EpPricetagResult.xaml 的交互逻辑
    /// </summary>
    public partial class EpPricetagResult : Window
    {
        private readonly TreeNode[] _treeNodes;
        private readonly GoodsInfoDto[] _sendGoods;
        /// <summary>
        /// Filled by the background send task and iterated in Window_Closing, so every access goes
        /// through a lock on this list.
        /// </summary>
        private readonly List<ElectronicPriceTagFactory> _deviceFactory = new List<ElectronicPriceTagFactory>();
        /// <summary>
        /// Grid rows; each item's Status is what Window_Closing checks to decide whether work is
        /// still running.
        /// </summary>
        private readonly ObservableCollection<ESLConfig> _devsList = new ObservableCollection<ESLConfig>();


        public EpPricetagResult(GoodsInfoDto[] sendGoods, TreeNode[] treeNodes)
        {
            _treeNodes = treeNodes;
            _sendGoods = sendGoods;
            InitializeComponent();
        }


        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The overlay stays up until the configurations are bound or loading fails; the catch
            // path also collapses it.
            loadingOverlay.Visibility = Visibility.Visible;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    string[] cwbms = _treeNodes.Select(row => row.CWBM).ToArray();
                    var storeConfigs = ElectronicPriceTagHelper.GetStoreConfigs(cwbms);
                    for (int i = 0; i < storeConfigs.Length; i++)
                    {
                        var item = storeConfigs[i];
                        // Gives rows a 1-based display number, e.g. the third configuration gets
                        // 3.
                        item.LineNumber = i + 1;
                        _devsList.Add(item);
                    }

                    // Binding happens before Send so the grid lists the devices while sending
                    // runs; the collection is filled off the UI thread before it becomes
                    // ItemsSource.
                    this.Dispatcher.Invoke(() =>
                    {
                        dg_data.ItemsSource = _devsList;
                        loadingOverlay.Visibility = Visibility.Collapsed;
                    });

                    // Send runs on this worker thread and its factories are recorded only after it
                    // returns, so until then the factory list is empty.
                    var res = ElectronicPriceTagHelper.Send($"用户操作:{Session.UserInfo.user_id}", storeConfigs, _sendGoods);
                    foreach (var row in res)
                    {
                        lock (_deviceFactory) _deviceFactory.Add(row);
                    }
                }
                catch (Exception ex)
                {
                    // Lookup and send failures are handled with the second argument false, then
                    // the overlay is cleared and the message shown on the UI thread.
                    ExceptionHelper.HandleMessage(ex, false);
                    this.Dispatcher.Invoke(() =>
                    {
                        loadingOverlay.Visibility = Visibility.Collapsed;
                        MessageBox.Show("加载失败：" + ex.Message);
                    });
                }
            });
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only DownData and InProgress count as running; in any other state the window closes
            // without asking.
            if (_devsList.Any(row => row.Status.Status == eElectronicPriceTag.Module.SendStatus.DownData || row.Status.Status == eElectronicPriceTag.Module.SendStatus.InProgress))
            {
                if (MessageBox.Show("任务正在进行中,确定退出？", "提示", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                {
                    e.Cancel = true;
                }
                else
                {
                    // Confirmed exit stops every factory the send has produced so far, under the
                    // same lock used when adding.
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
    }
}
