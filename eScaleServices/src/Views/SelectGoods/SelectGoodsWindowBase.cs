/*
 * Builds a goods picker window in code and leaves the request to each subclass's Query. QueryGoods
 * wraps Query and, for scales, drops rows without a PLU. Load shows one page of 100 on the UI
 * thread. AddAll fetches pages of 1000 on a worker thread and hands each page to
 * SelectAllBatchGoods until the last one.
 */
using eScaleServices.Helper;
using eScaleServices.Models;
using HandyControl.Controls;
using HandyControl.Data;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Window = System.Windows.Window;

namespace eScaleServices.Views.SelectGoods
{
    /// <summary>
    /// 选择商品的窗口：按关键字分页查询；有"确定"的窗口返回勾选的商品（ShowDialog 为 true），
    /// "全部添加"把查到的每一页交给 SelectAllBatchGoods。电子秤只取有 PLU 的商品。
    /// </summary>
    public abstract class SelectGoodsWindowBase : Window
    {
        private const int PageSize = 100;
        /// <summary>
        /// This is the page size AddAll requests; a Query implementation may lower it.
        /// </summary>
        private const int BatchSize = 1000;
        private readonly bool _isPriceTag;
        private readonly System.Windows.Controls.TextBox _keyword = new System.Windows.Controls.TextBox { Width = 200, Margin = new Thickness(5) };
        private readonly DataGrid _dgData = new DataGrid { IsReadOnly = true, AutoGenerateColumns = false, SelectionMode = DataGridSelectionMode.Extended };
        private readonly Pagination _pagination = new Pagination { HorizontalAlignment = HorizontalAlignment.Center };

        /// <summary>
        /// 全部添加时，每查到一页调用一次（在后台线程）
        /// </summary>
        public Action<PageDataDto<GoodsInfoDto>> SelectAllBatchGoods { get; set; }

        /// <summary>
        /// 确定时勾选的商品
        /// </summary>
        public GoodsInfoDto[] SelectGoods { get; private set; } = new GoodsInfoDto[0];

        /// <param name="isPriceTag">电子价签选择全部商品，电子秤只选 PLU 商品</param>
        /// <param name="canPick">显示"确定"：只有读取 SelectGoods 的调用方需要</param>
        protected SelectGoodsWindowBase(bool isPriceTag, string title, string keyword, bool canPick = false)
        {
            _isPriceTag = isPriceTag;
            Title = title;
            Width = 900;
            Height = 600;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            foreach (var column in new[] { "spbm:商品编码", "plu:PLU", "spmc:商品名称", "lbmc:类别", "jldw:单位" })
            {
                // Each entry is a binding path and a header joined by a colon; the part before the
                // colon must name a GoodsInfoDto property.
                _dgData.Columns.Add(new DataGridTextColumn { Header = column.Split(':')[1], Binding = new System.Windows.Data.Binding(column.Split(':')[0]) });
            }
            var query = new Button { Content = "查询", Margin = new Thickness(5) };
            query.Click += (s, e) => Load(1);
            var ok = new Button { Content = "确定", Margin = new Thickness(5) };
            ok.Click += (s, e) =>
            {
                // Takes the rows highlighted in the grid, several at once with extended selection;
                // setting DialogResult also closes the dialog.
                SelectGoods = _dgData.SelectedItems.Cast<GoodsInfoDto>().ToArray();
                DialogResult = true;
            };
            var all = new Button { Content = "全部添加", Margin = new Thickness(5) };
            all.Click += (s, e) => AddAll();
            _pagination.PageUpdated += (object s, FunctionEventArgs<int> e) => Load(e.Info);

            var top = new StackPanel { Orientation = Orientation.Horizontal };
            top.Children.Add(new Label { Content = keyword, VerticalAlignment = VerticalAlignment.Center });
            top.Children.Add(_keyword);
            top.Children.Add(query);
            var bottom = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            bottom.Children.Add(all);
            // Without canPick only add-all is offered, and SelectGoods stays empty.
            if (canPick) bottom.Children.Add(ok);
            var panel = new DockPanel { Margin = new Thickness(5) };
            DockPanel.SetDock(top, Dock.Top);
            DockPanel.SetDock(bottom, Dock.Bottom);
            DockPanel.SetDock(_pagination, Dock.Bottom);
            panel.Children.Add(top);
            panel.Children.Add(bottom);
            panel.Children.Add(_pagination);
            // The grid is added last so the DockPanel gives it the leftover space. Of the two
            // bottom-docked items, the buttons were added first, so they sit at the very bottom
            // with the pagination above them.
            panel.Children.Add(_dgData);
            Content = panel;
            // Shows the first page with an empty keyword as soon as the window appears.
            Loaded += (s, e) => Load(1);
        }

        /// <summary>
        /// 商户后台的一页商品
        /// </summary>
        protected abstract PageDataDto<GoodsInfoDto> Query(string keyword, int currentPage, int pageSize);

        private PageDataDto<GoodsInfoDto> QueryGoods(string keyword, int currentPage, int pageSize)
        {
            var page = Query(keyword, currentPage, pageSize);
            if (!_isPriceTag)
            {
                // Filtering happens after paging, so a scale page can show fewer rows than
                // requested while the page count still counts all goods. For example, 100 rows
                // with 3 lacking a PLU show as 97.
                page.rows = page.rows.Where(row => !string.IsNullOrEmpty(row.plu)).ToArray();
            }
            return page;
        }

        private void Load(int currentPage)
        {
            try
            {
                // This runs on the UI thread, so the window waits for the request.
                var page = QueryGoods(_keyword.Text, currentPage, PageSize);
                _dgData.ItemsSource = page.rows;
                _pagination.PageIndex = page.currentPage;
                _pagination.MaxPageCount = page.PageCount;
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleMessage(ex, true);
            }
        }

        private void AddAll()
        {
            // Read here because the text box can only be read on the UI thread, not inside the
            // task.
            var keyword = _keyword.Text;
            // Disabling the window blocks a second add-all, or any other input, while pages are
            // fetched.
            IsEnabled = false;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    for (int i = 1; ; i++)
                    {
                        var page = QueryGoods(keyword, i, BatchSize);
                        SelectAllBatchGoods?.Invoke(page);
                        // Stops once currentPage reaches PageCount, and with PageCount 0 the first
                        // page ends it. For example, PageCount 3 gives calls for pages 1, 2 and 3.
                        if (page.currentPage >= page.PageCount) break;
                    }
                    // Closing without a DialogResult makes ShowDialog return false, so add-all
                    // delivers goods only through the callback.
                    Dispatcher.Invoke(Close);
                }
                catch (Exception ex)
                {
                    Dispatcher.Invoke(() =>
                    {
                        // Batches already delivered stay delivered; a retry starts again at page
                        // 1.
                        IsEnabled = true;
                        ExceptionHelper.HandleMessage(ex, true);
                    });
                }
            });
        }
    }
}
