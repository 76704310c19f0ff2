/*
 * Shows price and inventory rows for one commodity code, fetched once when the window loads and
 * numbered for the grid.
 */
using DALRIRIA.Utils.Utils;
using eScaleServices.Configs;
using eScaleServices.Helper;
using eScaleServices.Models;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace eScaleServices.Views
{
    /// <summary>
    /// StorePriceWindow.xaml 的交互逻辑
    /// </summary>
    public partial class StorePriceWindow : Window
    {
        /// <summary>
        /// The single commodity code, sent as the only entry of spbmList in the query.
        /// </summary>
        private readonly string _spbm;
        public StorePriceWindow(string spbm)
        {
            InitializeComponent();
            _spbm = spbm;
        }

        //加载列表
        private void LoadLogData()
        {
            try
            {
                string url = $"{WebApiConfig.SERVER_HOST}/store_commodity/PriceInventory/List";
                var headers = Session.UserInfo.GetHeaderAuthorization();
                // Requests page 1 with a page size of 99999 so one call returns all rows, with an
                // empty cwbm and authorization headers from the current session.
                var res = HttpClientUtil.PostJson<ResultApiData<PageDataDto<SCommodityPriceDto>>>(url, headers, new SQRCommodityPriceDto()
                {
                    currentPage = 1,
                    pageSize = 99999,
                    cwbm = string.Empty,
                    spbmList = new string[]{_spbm }
                });

                // On an unsuccessful result the grid stays empty and no message is shown.
                if (res.IsSuccess())
                {
                    for (int i = 0; i < res.data.rows.Length; i++)
                    {
                        // 1-based row numbers, e.g. the first row shows 1.
                        res.data.rows[i].LineNumber = i + 1;
                    }
                    dg_data.ItemsSource = res.data.rows;
                }
            }
            catch (Exception ex)
            {
                // Any exception is reported and the window closes, since it has nothing to show.
                ExceptionHelper.HandleMessage(ex);
                Close();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // LoadLogData runs on the UI thread, so the window does not respond during the
            // request.
            LoadLogData();
        }
    }
}
