using System;
using System.ComponentModel;
using System.Linq;

namespace eElectronicPriceTag.Module
{
    /// <summary>
    /// Per-device settings row for a bound grid. It raises change notifications for the model name,
    /// the line number and the status.
    /// </summary>
    public class ESLConfig : INotifyPropertyChanged
    {
        public ESLConfig()
        {
            // Attaches the forwarding handler to the default status below.
            Status = _status;
        }

        #region 属性
        private int _lineNumber;
        public int LineNumber
        {
            get
            {
                return this._lineNumber;
            }
            set
            {
                this._lineNumber = value;
                NotifyPropertyChanged("LineNumber");
            }
        }

        private int _esl_pp;
        /// <summary>
        /// 设备型号ID
        /// </summary>
        public int esl_pp
        {
            get
            {
                return this._esl_pp;
            }
            set
            {
                this._esl_pp = value;
                // Looks up the model name among the factory's price-tag type keys whose Id converts to
                // this number. If none matches, the name becomes null. An Id that is not numeric
                // text throws during the lookup.
                esl_pp_name = ElectronicPriceTagFactory._priceTagType.Keys.FirstOrDefault(row => Convert.ToInt32(row.Id) == value)?.Name;
                NotifyPropertyChanged("esl_pp_name");
            }
        }

        private string _esl_pp_name;
        /// <summary>
        /// 设备型号
        /// </summary>
        public string esl_pp_name
        {
            get
            {
                return this._esl_pp_name;
            }
            set
            {
                this._esl_pp_name = value;
                NotifyPropertyChanged("esl_pp_name");
            }
        }
        /// <summary>
        /// 商户编码
        /// </summary>
        public string mer_id { get; set; }
        /// <summary>
        /// 仓位编码
        /// </summary>
        public string cwbm { get; set; }
        /// <summary>
        /// 标签呼叫应用服务端id
        /// </summary>
        public string app_id { get; set; }
        /// <summary>
        /// 标签呼叫应用服务端secret
        /// </summary>
        public string app_secret { get; set; }
        /// <summary>
        /// 标签识别主机UDP地址
        /// </summary>
        public string hs_host { get; set; }
        /// <summary>
        /// 标签秘钥pem文件路径
        /// </summary>
        public string pempath { get; set; }
        /// <summary>
        /// 对方系服务系统仓位编码
        /// </summary>
        public string dsfcwbm { get; set; }
        /// <summary>
        /// 用户编码
        /// </summary>
        public string userid { get; set; }
        /// <summary>
        /// 标签价格刷新频率
        /// </summary>
        public string esl_fw { get; set; }
        /// <summary>
        /// 使用那种价格 “0”为促销价 “1”为原价 “2”价格最低的
        /// </summary>
        public string use_price { get; set; }
        /// <summary>
        /// 设备状态
        /// </summary>
        public DeviceStatus Status
        {
            get => _status;
            set
            {
                if (_status != null)
                {
                    _status.StateChanged -= Status_StateChanged;
                }
                _status = value;
                if (_status != null)
                {
                    // Re-raises the status object's StateChanged as a "Status" change of this
                    // config, so listeners on the config hear about send-state changes.
                    _status.StateChanged += Status_StateChanged;
                }
                NotifyPropertyChanged("Status");
            }
        }

        private void Status_StateChanged(object sender, PropertyChangedEventArgs e)
        {
            StateChanged?.Invoke(this, new PropertyChangedEventArgs("Status"));
        }
        #endregion

        /// <summary>
        /// Separate from PropertyChanged, so a listener can follow send-state changes without
        /// handling every property change.
        /// </summary>
        public event PropertyChangedEventHandler StateChanged;  //对属性StateChanged 添加 改变监听
        public event PropertyChangedEventHandler PropertyChanged;   // 实现INotifyPropertyChanged接口

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Set by the field initializer; the constructor passes it through the Status setter, so
        /// its StateChanged is forwarded too.
        /// </summary>
        private DeviceStatus _status = new DeviceStatus()
        {
            Status = SendStatus.DownData,
            Message = "获取数据中...",
            GoodsCount = "0"
        };
    }

    public class DeviceStatus : INotifyPropertyChanged
    {
        /// <summary>
        /// A plain field that raises no change notification when set.
        /// </summary>
        public string CurrentRunMethod;

        private string _goodsCount;
        public string GoodsCount
        {
            get => _goodsCount;
            set
            {
                _goodsCount = value;
                NotifyPropertyChanged("GoodsCount");
            }
        }

        private string _message;
        public string Message
        {
            get => _message;
            set
            {
                _message = value;
                NotifyPropertyChanged("Message");
            }
        }

        private decimal _progress;
        public decimal Progress
        {
            get => _progress;
            set
            {
                _progress = value;
                NotifyPropertyChanged("Progress");
            }
        }

        private SendStatus _status;
        public SendStatus Status
        {
            get => _status;
            set
            {
                _status = value;
                // Only a Status assignment raises StateChanged, even if the value is unchanged.
                // Message, GoodsCount and Progress raise PropertyChanged only.
                StateChanged?.Invoke(this, new PropertyChangedEventArgs("Status"));
                NotifyPropertyChanged("Status");
            }
        }
        public event PropertyChangedEventHandler StateChanged;  //对属性StateChanged 添加 改变监听
        public event PropertyChangedEventHandler PropertyChanged;   // 实现INotifyPropertyChanged接口

     
        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
