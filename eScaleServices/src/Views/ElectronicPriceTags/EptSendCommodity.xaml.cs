/*
 * Builds a list of goods to send to electronic price tags and sends it, together with stores
 * checked in a tree, to a result window. Goods come from several picker dialogs, each of which
 * feeds `AddGoods`. `AddGoods` appends to `_sendGoodsAll`, skipping any item code already present,
 * and numbers each row. `ToPage` then copies one 50-item slice into the bound collection,
 * `_sendGoodsShow`. The pagination control is driven entirely on the client side from the full
 * list. Sending uses every collected item, not only the page on screen.
 */
using eScaleServices.Configs;
using eScaleServices.Helper;
using eScaleServices.Models;
using eScaleServices.Models.ViewModels;
using eScaleServices.Views.SelectGoods;
using HandyControl.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace eScaleServices.Views.ElectronicPriceTags
{
    /// <summary>
    /// EptSendCommodity.xaml 的交互逻辑
    /// </summary>
    public partial class EptSendCommodity : Page
    {

        #region 字段

        /// <summary>
        /// Holds the full send list in insertion order. `spbm` is unique within it, and
        /// `LineNumber` runs from 1 to `Count`.
        /// </summary>
        private readonly List<GoodsInfoDto> _sendGoodsAll = new List<GoodsInfoDto>();
        /// <summary>
        /// Holds only the current page's slice. Because it is bound once in the constructor, it is
        /// refilled in place rather than replaced.
        /// </summary>
        private readonly System.Collections.ObjectModel.ObservableCollection<GoodsInfoDto> _sendGoodsShow = new System.Collections.ObjectModel.ObservableCollection<GoodsInfoDto>();

        #endregion

        public EptSendCommodity()
        {
            InitializeComponent();
            this.dg_data.ItemsSource = _sendGoodsShow;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            this.loadingDevs.Visibility = Visibility.Visible;
            // The spinner is hidden on both the success path and the error path, so a failed tree
            // load does not leave it showing.
            _ = Task.Factory.StartNew(() =>
            {
                try
                {
                    List<StoreDto> list = DataConvertHelper.GetElectronicPricetagStoreDevTreeNodes();
                    this.Dispatcher.Invoke(new Action(() => 
                    {
                        TreeNode[] dataSource = DataConvertHelper.GetEpStoreTreeNodes(list);
                        this.trSelectList.ItemsSource = dataSource;
                        dataSource[0].IsExpanded = true;
                        this.loadingDevs.Visibility = Visibility.Hidden;
                    })); 
                }
                catch (Exception ex)
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        this.loadingDevs.Visibility = Visibility.Hidden;
                        MessageBox.Show(ex.Message);
                    }));
                }
            });
        }

        private void onShowHandle(object sender, RoutedEventArgs e)
        {
            if (!(this.dg_data.SelectedItem is GoodsInfoDto row))
                return;
            StorePriceWindow win = new StorePriceWindow(row.spbm)
            {
                Owner = Window.GetWindow(this)
            };
            win.ShowDialog();
        }

        private void onQueryGoods(object sender, RoutedEventArgs e)
        {
            // Goods can arrive by two routes: the dialog's batch callback, and `SelectGoods` after
            // an OK result. Both go through `AddGoods`, so items that overlap are added only once.
            GoodsWindow win = new GoodsWindow(true)
            {
                SelectAllBatchGoods = (PageDataDto<GoodsInfoDto> goods) => 
                {
                    this.Dispatcher.Invoke(new Action(() => 
                    {
                        this.AddGoods(goods.rows);
                    }));
                }
            };
            win.Owner = Window.GetWindow(this);
            var dia = win.ShowDialog();
            if (dia == true)
            {
                var selectGoodsList = win.SelectGoods;
                AddGoods(selectGoodsList);
            }
        }

        private void onClearALL(object sender, RoutedEventArgs e)
        {
            if (this._sendGoodsAll.Count == 0)
                return;
            // Clearing is asked about only when there is something to clear. Both lists are
            // emptied so the grid and the stored data stay in step.
            if(MessageBox.Show("确定清除全部商品?","提示",MessageBoxButton.OKCancel)== MessageBoxResult.OK)
            {
                this._sendGoodsAll.Clear();
                this._sendGoodsShow.Clear();
                // Goods added next start again on page 1.
                this.pagination.PageIndex = 1;
                this.pagination_row.Height = new GridLength(0);
            }
        }

        private void onQueryPromotionalActivity(object sender, RoutedEventArgs e)
        {
            PromotionalActivityWindow win = new PromotionalActivityWindow(true);
            win.Owner = Window.GetWindow(this);
            win.SelectAllBatchGoods = (PageDataDto<GoodsInfoDto> goods) =>
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.AddGoods(goods.rows);
                }));
            };
            win.ShowDialog();
        }

        private void onQueryPriceAdjustment(object sender, RoutedEventArgs e)
        {
            PriceAdjustmentWindow win = new PriceAdjustmentWindow(true);
            win.Owner = Window.GetWindow(this);
            win.SelectAllBatchGoods = (PageDataDto<GoodsInfoDto> goods) =>
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.AddGoods(goods.rows);
                }));
            };
            win.ShowDialog();
        }

        private void AddGoods(GoodsInfoDto[] selectGoodsList)
        {
            // `ToArray` throws on a null array. Each kept item is checked against the growing
            // list, so duplicates inside the same batch are skipped as well.
            var addGoodsList = selectGoodsList.ToArray();
            foreach (var item in addGoodsList)
            {
                if (this._sendGoodsAll.Any(row => row.spbm == item.spbm))
                    continue;
                // New rows continue the numbering. For example, with 120 items already stored, the
                // next unique item gets 121.
                item.LineNumber = this._sendGoodsAll.Count + 1;
                this._sendGoodsAll.Add(item);
            }
            // Redraws the current page so that new items on it appear, and the page count is
            // updated.
            this.ToPage(this.pagination.PageIndex);
        }

        private void Pagination_PageUpdated(object sender, FunctionEventArgs<int> e)
        {
            this.ToPage(e.Info);
        }

        private void ToPage(int pageIndex)
        {
            // Worked example: with 120 goods, page 3 skips 100 and takes the remaining 20.
            GoodsInfoDto[] list = _sendGoodsAll.Skip((pageIndex - 1) * 50).Take(50)
                .ToArray();
            // Decimal division keeps the fraction for `Ceiling`, so 120 items give 3 pages rather
            // than 2 from integer division.
            int maxPageCount = (int)Math.Ceiling((decimal)this._sendGoodsAll.Count / 50);
            //加载分页数据
            this.pagination.PageIndex = pageIndex;
            this.pagination.MaxPageCount = maxPageCount;
            this.pagination_row.Height = maxPageCount > 1 ? new GridLength(50) : new GridLength(0);
            this._sendGoodsShow.Clear();
            foreach (var item in list)
            {
                this._sendGoodsShow.Add(item);
            }
        }

        private void onDownData(object sender, RoutedEventArgs e)
        {
            // Only the direct children of the first root node are read as stores; deeper levels
            // are not read here. A tree not loaded yet, or whose load failed, gives none.
            TreeNode[] list = (this.trSelectList.ItemsSource as TreeNode[])?[0].Children.Where(o => o.IsSelected).ToArray() ?? new TreeNode[0];
            // A checked store is required first, then at least one collected item, and each check
            // shows its own message.
            if (list.Count() == 0)
            {
                MessageBox.Show("请勾选门店");
                return;
            }
            if (this._sendGoodsAll.Count == 0)
            {
                MessageBox.Show("请选择商品下发");
                return;
            }
            // The whole collected list, across all pages, is sent along with the checked store
            // nodes.
            EpPricetagResult win = new EpPricetagResult(this._sendGoodsAll.ToArray(), list);
            win.Owner = Window.GetWindow(this);
            win.ShowDialog();
        }
    }
}
