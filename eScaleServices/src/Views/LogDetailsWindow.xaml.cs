/*
 * Shows one page at a time of log details for a single log entry, identified by guid. A single
 * query object holds the guid and the current page number. It is posted on load and again whenever
 * the pager changes page.
 */
using DALRIRIA.Utils.Utils;
using eScaleServices.Configs;
using eScaleServices.Helper;
using eScaleServices.Models;
using HandyControl.Controls;
using HandyControl.Data;
using System;
using System.Windows;
using System.Windows.Controls;
using MessageBox = System.Windows.MessageBox;

namespace eScaleServices.Views
{
    /// <summary>
    /// LogDetailsWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LogDetailsWindow
    {
        public enum LogType
        {
            ElectronicScale,
            ElectronicPriceTags
        }
        /// <summary>
        /// This query object is reused for every request. Only currentPage changes after
        /// construction, and pages hold 50 rows.
        /// </summary>
        private readonly LogDetailsDto _logDetailsDto = new LogDetailsDto()
        {
            currentPage = 1,
            pageSize = 50
        };

        public LogDetailsWindow(string guid,LogType logType)
        {
            _logDetailsDto.guid = guid;
            InitializeComponent();
            // Price-tag logs use the same request. Only the columns differ: the send-price column
            // is hidden and the PLU column is relabelled.
            if (logType == LogType.ElectronicPriceTags)
            {
                Col_SendPrice.Visibility = Visibility.Hidden;
                Col_Plu.Header = "条码";
            }
        }

        private void LoadLogData()
        {
            try
            {
                var url = WebApiConfig.SERVER_HOST + "/ElectronicScale/Log/Details";
                var result = HttpClientUtil.PostJson<ResultApiData<PageDataDto<PluLogDetailsDto>>>(url, Session.UserInfo.GetHeaderAuthorization(), _logDetailsDto);
                if (result.IsSuccess(true))
                {
                    dg_data.ItemsSource = result.data.rows;

                    pagination.PageIndex = result.data.currentPage;
                    pagination.MaxPageCount = result.data.PageCount;
                    // The pager row gets 50 pixels only when there is more than one page. A
                    // PageCount of 1 or 0 collapses it.
                    pagination_row.Height =  result.data.PageCount>1?new GridLength(50):new GridLength(0) ;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleMessage(ex, true);
                // Any load failure, including one on a page change, reports the error and closes
                // the window.
                this.Close();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadLogData();
        }



        private void Pagination_PageUpdated(object sender, FunctionEventArgs<int> e)
        {
            // e.Info is the newly selected page number, which is stored before the reload so the
            // request asks for that page.
            _logDetailsDto.currentPage = e.Info;
            LoadLogData();
        }
    }
}
