/*
 * Collects goods to send to electronic scales, then hands them with the ticked devices to a
 * transfer result window. Goods come from the goods, promotional activity and price adjustment
 * picker windows, or, for the scale-class download, from paged server queries made per category
 * code. Every path ends in AddGoods, which skips goods whose spbm is already held, numbers the new
 * lines and stores them in _sendGoodsAll. The grid binds only _sendGoodsShow, a 50-row page of
 * that list that ToPage rebuilds. Both download handlers read ticked devices from the tree that
 * Page_Loaded fills in the background.
 */
using eScaleServices.Helper;
using eScaleServices.Models;
using eScaleServices.Models.ViewModels;
using eScaleServices.Views;
using eScaleServices.Views.SelectGoods;
using eScaleServices.Configs;
using DALRIRIA.Utils.Utils;
using HandyControl.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;

namespace eScaleServices.Views.SideMenuPages
{
    /// <summary>
    /// SendCommodityPage.xaml 的交互逻辑
    /// </summary>
    public partial class SendCommodityPage : Page
    {
        /// <summary>
        /// The page of goods the grid shows. It is bound once in the constructor, so ToPage must
        /// clear and refill it rather than replace it.
        /// </summary>
        readonly ObservableCollection<GoodsInfoDto> _sendGoodsShow = new ObservableCollection<GoodsInfoDto>();
        /// <summary>
        /// Every collected good in the order it was added. No two entries share an spbm. Sending
        /// and paging both work from this list.
        /// </summary>
        readonly List<GoodsInfoDto> _sendGoodsAll = new List<GoodsInfoDto>();
        public SendCommodityPage()
        {
            InitializeComponent();
            dg_data.ItemsSource = _sendGoodsShow;
        }

        /// <summary>
        /// Opens the store price window for the selected row's spbm. With no row selected it does
        /// nothing.
        /// </summary>
        private void onShowHandle(object sender, RoutedEventArgs e)
        {
            var row = dg_data.SelectedItem as GoodsInfoDto;
            if (row == null) return;
            StorePriceWindow w = new StorePriceWindow(row.spbm);
            w.Owner = Window.GetWindow(this);
            w.ShowDialog();
        }

        private void onQueryGoods(object sender, RoutedEventArgs e)
        {
            // The picker can hand goods back in two ways: through the SelectAllBatchGoods
            // callback, which Dispatcher.Invoke runs on the page's thread, or through SelectGoods
            // once the dialog closes.
            var w = new GoodsWindow(false)
            {
                Owner = Window.GetWindow(this),
                SelectAllBatchGoods = (goods) => {
                    Dispatcher.Invoke(() =>
                    {
                        AddGoods(goods.rows);
                    });
                }
            };

            var result = w.ShowDialog();
            // ShowDialog returns a nullable bool, so a cancelled or closed dialog adds nothing.
            if (result == true)
            {
                var selectedGoods = w.SelectGoods;
                AddGoods(selectedGoods);
            }
        }

        private void onQueryPromotionalActivity(object sender, RoutedEventArgs e)
        {
            // Goods come back only through the callback here, so the dialog result is ignored.
            var w = new PromotionalActivityWindow(false) { Owner = Window.GetWindow(this),
                SelectAllBatchGoods = (goods) => {
                    Dispatcher.Invoke(() =>
                    {
                        AddGoods(goods.rows);
                    });
                }
            };
            w.ShowDialog();
        }

        private void onQueryPriceAdjustment(object sender, RoutedEventArgs e)
        {
            var w = new PriceAdjustmentWindow(false) { Owner = Window.GetWindow(this),
                SelectAllBatchGoods = (goods) => {
                    Dispatcher.Invoke(() =>
                    {
                        AddGoods(goods.rows);
                    });
                }
            };
            w.ShowDialog();
        }

        private void onDownData(object sender, RoutedEventArgs e)
        {
            // Index 0 is the root node; the ticked devices are collected from all of its children.
            // A tree not loaded yet, or whose load failed, gives none.
            var selectDevs = (trSelectList.ItemsSource as TreeNode[])?[0].Children.SelectMany(row => row.GetSelectDevList()).ToArray() ?? new TreeNode[0];
            // Devices are checked before goods, so when both are missing only the device message
            // is shown.
            if (selectDevs.Length == 0)
            {
                MessageBox.Show("请勾选设备");
                return;
            }
            if (_sendGoodsAll.Count == 0)
            {
                MessageBox.Show("请选择商品下发");
                return;
            }
            // Passes the whole collected list, not just the page on screen.
            var w = new UserTranResultWindow(_sendGoodsAll.ToArray(), selectDevs, false);
            w.Owner = Window.GetWindow(this);
            w.ShowDialog();
        }
        /// <summary>
        /// Fetches every PLU good in the categories of the ticked scales. It merges them into the
        /// collected list, then opens the result window with that full list.
        /// </summary>
        private void onScaleClassDownData(object sender, RoutedEventArgs e)
        {
            //1、拿到选择的设备
            TreeNode[] selectDevs = (trSelectList.ItemsSource as TreeNode[])?[0]
                .Children.SelectMany(row => row.GetSelectDevList()).ToArray() ?? new TreeNode[0];
            if (selectDevs.Length == 0)
            {
                MessageBox.Show("请勾选设备");
                return;
            }
            //2、查询和转为分类编码条件
            loadingGoods.Visibility = Visibility.Visible;
            string[] lbs = selectDevs.Select(row => row.ElectronicScale.lbbm).ToArray();
            // One scale with a blank category code makes the query cover all categories, using a
            // single empty code.
            bool isAll = lbs.Any(tm => string.IsNullOrWhiteSpace(tm));
            List<string> lbbmList = new List<string>();
            if (!isAll)
            {
                // Each scale's lbbm is a list of codes joined by '|'.
                var lbsDatas = lbs.Select(lbbm => lbbm.Split('|'));
                //2.1、数组降级
                foreach (var lbbmdatas in lbsDatas)
                {
                    foreach (var item in lbbmdatas)
                    {
                        if (lbbmList.Any(lb => lb == item))
                        {
                            continue;
                        }
                        //清除下级分类编码
                        if (lbbmList.Any(lb => lb.StartsWith(item)))
                        {
                            var deleteList = lbbmList.Where(lb => lb.StartsWith(item)).ToList();
                            foreach (var delItem in deleteList)
                            {
                                lbbmList.Remove(delItem);
                            }
                        }
                        lbbmList.Add(item);
                    }

                }
            }
            else
            {
                lbbmList.Add("");
            }
            //2.2、去重
            lbbmList = lbbmList.Select(lbbm => lbbm).GroupBy(lbbm => lbbm).Select(key => key.Key).ToList();
            //3、查询商品
            loadingGoods.Visibility = Visibility.Visible;
            // Declared before it is assigned so the lambda's catch block can read the thread's
            // state.
            Thread selectAllDownThread = null;
            selectAllDownThread = new Thread(() =>
            {
                try
                {
                    foreach (var lbbm in lbbmList)
                    {
                        // Pages hold 5000 rows and start at 1. The loop stops when the reported
                        // current page reaches PageCount: 12000 goods give PageCount 3, so pages
                        // 1, 2 and 3 are requested.
                        for (int i = 0; ; i++)
                        {
                            var res = HttpClientUtil.PostJson<ResultApiData<PageDataDto<GoodsInfoDto>>>(WebApiConfig.SERVER_HOST + "/Commodity/List", Session.UserInfo.GetHeaderAuthorization(), new QrCommodityPageDto
                            {
                                currentPage = 1 + i,
                                pageSize = 5000,
                                isPlu = true,
                                lbbm = lbbm,
                                unifyCode = string.Empty,
                                unite_code = string.Empty
                            });
                            if (res.IsSuccess(true))
                            {
                                // AddGoods changes the bound collection and the pager, so it has
                                // to run on the page's thread. It also drops goods that appear
                                // under more than one category.
                                Dispatcher.Invoke(() =>
                                {
                                    AddGoods(res.data.rows);
                                });
                                //5000一页如果达到最多页了,下载的数据不在多下载
                                if (res.data.currentPage >= res.data.PageCount)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    Dispatcher.Invoke(() =>
                    {
                        // Opened only after every category has been fetched. The list it receives
                        // also holds any goods collected earlier by hand.
                        var w = new UserTranResultWindow(_sendGoodsAll.ToArray(), selectDevs, true);
                        w.Owner = Window.GetWindow(this);
                        w.ShowDialog();
                    });
                }
                catch (Exception ex)
                {
                    if (selectAllDownThread != null)
                    {
                        // An exception caught while the thread is being aborted returns without
                        // showing a message.
                        if (selectAllDownThread.ThreadState == (ThreadState.Background | ThreadState.AbortRequested))
                            return;
                    }
                    Dispatcher.Invoke(() =>
                    {
                        loadingGoods.Visibility = Visibility.Collapsed;
                        ExceptionHelper.HandleMessage(ex, true);
                    });
                }
                finally
                {
                    // Runs on both success and failure, so the loading indicator is always hidden.
                    Dispatcher.Invoke(() =>
                    {
                        loadingGoods.Visibility = Visibility.Collapsed;
                    });
                }
            });
            // As a background thread it does not keep the process alive.
            selectAllDownThread.IsBackground = true;
            selectAllDownThread.Start();

        }
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            //加载左侧部门加载
            loadingDevs.Visibility = Visibility.Visible;
            // Store and device data is fetched off the page's thread. The tree is built and bound
            // back on it.
            _ = Task.Factory.StartNew(() => {
                try
                {
                    var resData = DataConvertHelper.GetStoreAndDevList();
                    Dispatcher.Invoke(() =>
                    {
                        var treeData = DataConvertHelper.GetTreeNodes(resData, 0);
                        // Drops first-level nodes that have no children.
                        treeData[0].Children = new ObservableCollection<TreeNode>(treeData[0].Children.Where(row => row.Children.Count > 0));
                        trSelectList.ItemsSource = treeData;
                        treeData[0].IsExpanded = true;
                        loadingDevs.Visibility = Visibility.Collapsed;
                    });
                }
                catch (Exception ex)
                {
                    Dispatcher.Invoke(() =>
                    {
                        loadingDevs.Visibility = Visibility.Collapsed;
                        MessageBox.Show(ex.Message);
                    });
                }
            });
        }

        private void onClearALL(object sender, RoutedEventArgs e)
        {
            // An empty list skips the confirmation prompt.
            if (_sendGoodsAll.Count == 0) return;
            if (MessageBox.Show("确定清除全部商品?", "提示", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                _sendGoodsAll.Clear();
                _sendGoodsShow.Clear();
                // Goods added next start again on page 1.
                pagination.PageIndex = 1;
                // Hides the pager row until goods are added again.
                pagination_row.Height = new GridLength(0);
            }
        }
        private void Pagination_PageUpdated(object sender, FunctionEventArgs<int> e)
        {
            ToPage(e.Info);
        }
        /// <summary>
        /// pageIndex starts at 1 and each page holds 50 rows. With 120 goods, page 3 skips 100 rows
        /// and takes 20, and the page count is 3, so the pager row is shown.
        /// </summary>
        void ToPage(int pageIndex)
        {
            var list = _sendGoodsAll.Skip((pageIndex - 1) * 50).Take(50).ToArray();
            // Dividing as a decimal lets Ceiling round up. Integer division would drop the last
            // partial page.
            var totalPageCount = (int)Math.Ceiling(((decimal)_sendGoodsAll.Count) / 50);
            pagination.PageIndex = pageIndex;
            pagination.MaxPageCount = totalPageCount;
            pagination_row.Height = totalPageCount > 1 ? new GridLength(50) : new GridLength(0);
            _sendGoodsShow.Clear();
            foreach (var row in list)
            {
                _sendGoodsShow.Add(row);
            }
        }
        /// <summary>
        /// Goods are checked one at a time against the list as it grows. A repeated spbm is
        /// skipped, including repeats within the same batch.
        /// </summary>
        private void AddGoods(GoodsInfoDto[] selectGoodsList)
        {
            var dt = selectGoodsList.ToArray();
            foreach (var item in dt)
            {
                if (_sendGoodsAll.Any(row => row.spbm == item.spbm))
                {
                    continue;
                }
                // Sets a 1-based position on the incoming object itself.
                item.LineNumber = _sendGoodsAll.Count + 1;
                _sendGoodsAll.Add(item);
            }
            // Redraws the current page rather than jumping to the page holding the new goods.
            ToPage(pagination.PageIndex);
        }
    }
}
