using System.Windows.Controls;

namespace AutoUpdate
{
    /// <summary>
    /// 有新版本；按钮的 Click 由 CheckVersionWindow.Button_Click 处理
    /// </summary>
    public partial class NewVersionPage : Page
    {
        public NewVersionPage()
        {
            InitializeComponent();
        }
    }
}
