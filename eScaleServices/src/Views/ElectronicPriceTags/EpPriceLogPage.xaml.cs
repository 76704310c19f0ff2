/*
 * Shows electronic price tag operation logs for the current user, filtered by a store/device tree,
 * a date range and an item code, and paged by the server. A single shared query object, `_qrApp`,
 * holds every filter. The constructor, `onQueryOrder` and `Pagination_PageUpdated` each change
 * part of it, then call `LoadLogData`, which posts the whole object and binds the returned page.
 * The store tree is loaded on a worker thread, and its UI updates go through the Dispatcher. The
 * tree's selection change reruns the query.
 */
using eScaleServices.Helper;
using eScaleServices.Models;
using eScaleServices.Models.ViewModels;
using HandyControl.Data;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace eScaleServices.Views.ElectronicPriceTags
{
    /// <summary>
    /// EpPriceLogPage.xaml 的交互逻辑
    /// </summary>
    public partial class EpPriceLogPage : Page
    {

        #region 字段

        /// <summary>
        /// 日志查询用
        /// </summary>
        private readonly QrAppMessageListDto _qrApp = new QrAppMessageListDto()
        {
            currentPage = 1,
            pageSize = 50,
            log_type = "1"
        };

        /// <summary>
        /// WPF can raise `Loaded` again when the page is shown again, so this flag lets only the
        /// first `Page_Loaded` run the initial log query.
        /// </summary>
        private bool _isloadEvent = false;

        #endregion

        public EpPriceLogPage()
        {
            InitializeComponent();
            // The default range covers the whole of today, from 00:00:00 to 23:59:59.
            this.dateTimePickerStart.SelectedDateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            this.dateTimePickerEnd.SelectedDateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
            this.dg_data.LoadingRow += this.DataGrid_LoadingRow;
            // The initial query filters on the signed-in user, the same value that is shown in the
            // editable user box.
            this.TextHanleUser.Text = Session.UserInfo.user_id;
            this._qrApp.user_id = this.TextHanleUser.Text;
        }

        private void DataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            for (int i = 0; i < this.dg_data.Columns.Count; i++)
            {
                var element = this.dg_data.Columns[i].GetCellContent(e.Row);

                if (element is TextBlock textBlock)
                {
                    var content = textBlock.Text;
                }
            }
        }

        /// <summary>
        /// The tree fetch runs off the UI thread, but the first `LoadLogData` call runs
        /// synchronously right after it starts. The log query therefore does not wait for the tree
        /// to load.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            //加载所有树列表
            _ = Task.Factory.StartNew(() =>
            {
                try
                {
                    List<StoreDto> list = DataConvertHelper.GetElectronicPricetagStoreDevTreeNodes();
                    // Tree nodes and control properties must be set on the UI thread, so the
                    // conversion and binding are marshalled through the Dispatcher.
                    this.Dispatcher.Invoke(new Action(() => 
                    {
                        TreeNode[] dataSource = DataConvertHelper.GetEpStoreTreeNodes(list);
                        this.trSelectList.ItemsSource = dataSource;
                        dataSource[0].IsExpanded = true;
                    })); 
                }
                catch (Exception ex)
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        MessageBox.Show(ex.Message);
                    }));
                }
            });
            //第一次加载
            if (!this._isloadEvent)
            {
                this._isloadEvent = true;
                // Pagination is cleared first, and `LoadLogData` then fills both values from the
                // server's reply.
                this.pagination.PageIndex = 0;
                this.pagination.MaxPageCount = 0;
                LoadLogData();
            }
        }

        private void LoadLogData()
        {
            try
            {
                // This is a synchronous HTTP POST made on the calling thread, so the UI waits for
                // the reply.
                ResultApiData<PageDataDto<PluLogDto>> rad = DALRIRIA.Utils.Utils.HttpClientUtil.PostJson<ResultApiData<PageDataDto<PluLogDto>>>(
        eScaleServices.Configs.WebApiConfig.SERVER_HOST + "/ElectronicScale/Log/List", Session.UserInfo.GetHeaderAuthorization(), _qrApp);
                if (rad.IsSuccess(true))
                {
                    for (int i = 0; i < rad.data.rows.Length; i++)
                    {
                        var log = rad.data.rows[i];
                        // Numbers rows across pages. For example, on page 3 with a page size of
                        // 50, the first row is (3-1)*50+1 = 101.
                        log.LineNumber = (rad.data.currentPage - 1) * this._qrApp.pageSize + (i + 1);
                    }
                    this.dg_data.ItemsSource = rad.data.rows;
                    //加载分页数据
                    this.pagination.PageIndex = rad.data.currentPage;
                    this.pagination.MaxPageCount = rad.data.PageCount;
                    // The pagination bar takes up space only when there is more than one page.
                    this.pagination_row.Height = rad.data.PageCount > 1 ? new GridLength(50) : new GridLength(0);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleMessage(ex, true);
            }
        }

        private void onQueryOrder(object sender, RoutedEventArgs e)
        {
            TreeNode device = this.trSelectList.SelectedItem as TreeNode;
            this._qrApp.user_id = ((HandyControl.Controls.TextBox)this.TextHanleUser).Text;
            this._qrApp.spbm = ((HandyControl.Controls.TextBox)this.textGoodsSpbm).Text;
            this._qrApp.currentPage = 1;
            this._qrApp.sdate = dateTimePickerStart.SelectedDateTime;
            this._qrApp.edate = dateTimePickerEnd.SelectedDateTime;
            // If no node is selected, neither filter is sent. A store node (one with no
            // `ElectronicScale`) filters by its `CWBM`, and "-1" becomes an empty string. A device
            // node filters by scale `id` and clears the store filter.
            this._qrApp.lsdh = device == null ? null : device.ElectronicScale == null ? (device.CWBM == "-1"? "": device.CWBM) : null;
            this._qrApp.dev_id = device == null ? null : device.ElectronicScale == null ? null : device.ElectronicScale.id;
            // A changed filter always restarts at page 1, so the old page position is dropped.
            this.pagination.PageIndex = 0;
            this.pagination.MaxPageCount = 0;
            LoadLogData();
        }

        private void onShowHandle(object sender, RoutedEventArgs e)
        {
            if (!(this.dg_data.SelectedItem is PluLogDto log))
                return;
            LogDetailsWindow win = new LogDetailsWindow(log.guid, LogDetailsWindow.LogType.ElectronicPriceTags)
            {
                Owner = Window.GetWindow(this)
            };
            win.ShowDialog();
        }

        /// <summary>
        /// `e.Info` is the newly chosen page. Only `currentPage` changes, so the other filters from
        /// the last query stay in force.
        /// </summary>
        private void Pagination_PageUpdated(object sender, FunctionEventArgs<int> e)
        {
            this._qrApp.currentPage = e.Info;
            this.LoadLogData();
        }

        private void trSelectList_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // `onQueryOrder` ignores its arguments, so nulls are passed. All current filter inputs
            // are read again along with the new node.
            this.onQueryOrder(null, null);
        }
    }
}
