/*
 * Code-behind for a page that only loads its XAML content and adds no logic of its own.
 */
using eScaleServices.Helper;
using eScaleServices.Models;
using Newtonsoft.Json;
using QClientLog;
using System.Windows;
using System.Windows.Controls;

namespace eScaleServices.Views.SideMenuPages
{
    /// <summary>
    /// IndexPage.xaml 的交互逻辑
    /// </summary>
    public partial class IndexPage : Page
    {
        public IndexPage()
        {
            InitializeComponent();
        }
    }
}
