/*
 * Shows electronic scale log entries from the server, 50 per page. They can be filtered by user,
 * goods code, date range and a node chosen in a store and device tree. All filters live in the
 * single _qrApp query object: handlers update its fields and call LoadLogData. LoadLogData posts
 * the query on the page's thread and rebinds the grid and the pager. Selecting a tree node reruns
 * the query from page 1.
 */
using eScaleServices.Helper;
using eScaleServices.Models;
using eScaleServices.Models.ViewModels;
using HandyControl.Data;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using DALRIRIA.Utils;
using DALRIRIA.Utils.Utils;
using System.Collections.ObjectModel;
using eScaleServices.Configs;
using System.Threading.Tasks;
using Ql.WinService;

namespace eScaleServices.Views.SideMenuPages
{
    /// <summary>
    /// LogPage.xaml 的交互逻辑
    /// </summary>
    public partial class LogPage : Page
    {
        /// <summary>
        /// Makes sure the first log load runs only once, even if Loaded fires again.
        /// </summary>
        bool _isloadEvent = false;
        /// <summary>
        /// The query object shared by every request. Paging and filter fields are changed in place.
        /// </summary>
        readonly QrAppMessageListDto _qrApp = new QrAppMessageListDto { currentPage = 1, pageSize = 50, log_type = "0" };
        public LogPage()
        {
            InitializeComponent();
            // The default range runs from the start of today to 23:59:59 today.
            dateTimePickerStart.SelectedDateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            dateTimePickerEnd.SelectedDateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
            dg_data.LoadingRow += DataGrid_LoadingRow;
            // The user filter starts as the signed-in user's id.
            TextHanleUser.Text = Session.UserInfo.user_id;
            _qrApp.user_id = TextHanleUser.Text;
        }

        private void DataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            for (int i = 0; i < dg_data.Columns.Count; i++)
            {
                var cell = dg_data.Columns[i].GetCellContent(e.Row);
                if (cell is TextBlock tb)
                {
                    var m = tb.Text;
                }
            }
        }
        private void onShowHandle(object sender, RoutedEventArgs e)
        {
            var row = dg_data.SelectedItem as PluLogDto;
            if (row == null) return;
            // Opens the details for the selected entry by its guid.
            LogDetailsWindow w = new LogDetailsWindow(row.guid, LogDetailsWindow.LogType.ElectronicScale);
            w.Owner = Window.GetWindow(this);
            w.ShowDialog();
        }
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            _ = Task.Factory.StartNew(() => {
                try
                {
                    var resData = DataConvertHelper.GetStoreAndDevList();
                    Dispatcher.Invoke(() => {
                        var treeData = DataConvertHelper.GetTreeNodes(resData, 0);
                        treeData[0].Children = new ObservableCollection<TreeNode>(treeData[0].Children.Where(row => row.Children.Count > 0));
                        // The tree is replaced only when none is bound yet or SequenceEqual finds
                        // the new node array different from the bound one.
                        if (trSelectList.ItemsSource == null || !treeData.SequenceEqual(trSelectList.ItemsSource as TreeNode[]))
                        {
                            trSelectList.ItemsSource = treeData;
                            treeData[0].IsExpanded = true;
                        }
                    });
                }
                catch (Exception ex)
                {
                    Dispatcher.Invoke(() => {
                        MessageBox.Show(ex.Message);
                    });
                }
            });
            // The tree load above runs in the background, while this first log load runs here on
            // the page's thread.
            if (!_isloadEvent)
            {
                _isloadEvent = true;
                pagination.PageIndex = 0;
                pagination.MaxPageCount = 0;
                LoadLogData();
            }
        }

        private void onQueryOrder(object sender, RoutedEventArgs e)
        {
            TreeNode row = trSelectList.SelectedItem as TreeNode;
            _qrApp.user_id = TextHanleUser.Text;
            _qrApp.spbm = textGoodsSpbm.Text;
            _qrApp.currentPage = 1;
            _qrApp.sdate = dateTimePickerStart.SelectedDateTime;
            _qrApp.edate = dateTimePickerEnd.SelectedDateTime;
            // With no node selected, lsdh is null. A node without a scale sends its CWBM, with
            // "-1" mapped to an empty string. A scale node sends null.
            _qrApp.lsdh = row == null ? null : row.ElectronicScale == null ? row.CWBM == "-1" ? "" : row.CWBM : null;
            // Only a scale node sets dev_id, so such a node filters by device instead of by CWBM.
            _qrApp.dev_id = row == null ? null : row.ElectronicScale == null ? null : row.ElectronicScale.id;
            // Clears the pager first. LoadLogData sets real values only when the request succeeds.
            pagination.PageIndex = 0;
            pagination.MaxPageCount = 0;
            LoadLogData();
        }
        private void Pagination_PageUpdated(object sender, FunctionEventArgs<int> e)
        {
            // Only the page number changes here; the other filters stay as the last query set
            // them.
            _qrApp.currentPage = e.Info;
            LoadLogData();
        }

        void LoadLogData()
        {
            try
            {
                // The request runs synchronously, so the page does not respond until it returns.
                var res = HttpClientUtil.PostJson<ResultApiData<PageDataDto<PluLogDto>>>(WebApiConfig.SERVER_HOST + "/ElectronicScale/Log/List", Session.UserInfo.GetHeaderAuthorization(), _qrApp);
                if (res.IsSuccess(true))
                {
                    for (var i = 0; i < res.data.rows.Length; i++)
                    {
                        var row = res.data.rows[i];
                        // Numbers rows across pages: on page 3 with a page size of 50, the first
                        // row is 101.
                        row.LineNumber = ((res.data.currentPage - 1) * _qrApp.pageSize) + (i + 1);
                    }
                    dg_data.ItemsSource = res.data.rows;
                    pagination.PageIndex = res.data.currentPage;
                    pagination.MaxPageCount = res.data.PageCount;
                    // Hides the pager row when all results fit on one page.
                    pagination_row.Height = res.data.PageCount > 1 ? new GridLength(50) : new GridLength(0);
                }
            }
            catch (Exception e)
            {
                eScaleServices.Helper.ExceptionHelper.HandleMessage(e, true);
            }
        }

        private void trSelectList_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Passing nulls is fine because the handler reads neither argument. It picks up the
            // current filter fields.
            onQueryOrder(null, null);
        }
    }
}
