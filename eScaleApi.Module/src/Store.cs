/*
 * Models one store as a bindable row built like ScaleDevice. LineNumber and Status raise
 * PropertyChanged, and the remaining fields are plain auto-properties. The nested DeviceStatus's
 * StateChanged is forwarded through the store's own StateChanged. Unlike the device version, both
 * SendStatus and DevProgress changes raise StateChanged, while GoodsCount, Message and Progress
 * notify only through DeviceStatus.PropertyChanged. No network probing is done here.
 */
using System.ComponentModel;

namespace eScaleApi.Module
{
    /// <summary>
    /// Row model for one store, parallel to ScaleDevice but with its own nested status types.
    /// </summary>
    public class Store : INotifyPropertyChanged
    {
        public string task_id { get; set; }
        int _lineNumber;
        /// <summary>
        /// Notifies on every set, with no check for an unchanged value or a range.
        /// </summary>
        public int LineNumber
        {
            get
            {
                return _lineNumber;
            }
            set
            {
                _lineNumber = value;
                NotifyPropertyChanged("LineNumber");
            }
        }
        /// <summary>
        /// Only cwbm and cwmc default to empty strings. The other text properties start as null, so
        /// readers need a null check.
        /// </summary>
        public string cwbm { get; set; } = string.Empty;
        public string cwmc { get; set; } = string.Empty;
        public string cwdd { get; set; }
        public string fzr { get; set; }
        public string mobile { get; set; }
        public string esl_pp { get; set; }
        /// <summary>
        /// Status is created and hooked up before any caller can subscribe, so it stays non-null
        /// unless someone later assigns null.
        /// </summary>
        public Store()
        {
            Status = new DeviceStatus();
        }

        private DeviceStatus _status;
        public DeviceStatus Status
        {
            get => _status;
            // Null is accepted and forwards nothing. An assigned instance's StateChanged is
            // re-raised here, always named "Status", even when DevProgress triggered it, until
            // another instance replaces it.
            set
            {
                if (_status != null)
                {
                    _status.StateChanged -= Status_StateChanged;
                }
                _status = value;
                if (_status != null)
                {
                    _status.StateChanged += Status_StateChanged;
                }
                NotifyPropertyChanged("Status");
            }
        }

        /// <summary>
        /// Discards the original property name, so a handler cannot tell a SendStatus change from a
        /// DevProgress change by the event args and must read Status itself.
        /// </summary>
        private void Status_StateChanged(object sender, PropertyChangedEventArgs e)
        {
            StateChanged?.Invoke(this, new PropertyChangedEventArgs("Status"));
        }

        public event PropertyChangedEventHandler StateChanged;

        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        }
        /// <summary>
        /// This is a separate enum from ScaleDevice.SendStatus. The numeric values match, but the
        /// types do not convert implicitly.
        /// </summary>
        public enum SendStatus
        {
            InProgress = 0,
            Success = 1, Fail = 2, DownData = 3
        }
        /// <summary>
        /// Same members as ScaleDevice.DeviceStatus plus DevProgress. The two types are not
        /// interchangeable.
        /// </summary>
        public class DeviceStatus : INotifyPropertyChanged
        {
            public string CurrentRunMethod;
            private string _goodsCount;
            public string GoodsCount
            {
                get => _goodsCount;
                set
                {
                    _goodsCount = value;
                    NotifyPropertyChanged(nameof(GoodsCount));
                }
            }
            private string _message;
            public string Message
            {
                get => _message;
                set
                {
                    _message = value;
                    NotifyPropertyChanged(nameof(Message));
                }
            }
            private decimal _progress;
            public decimal Progress
            {
                get => _progress;
                set
                {
                    _progress = value;
                    NotifyPropertyChanged(nameof(Progress));
                }
            }
            private SendStatus _status;

            public event PropertyChangedEventHandler StateChanged;

            /// <summary>
            /// Raises StateChanged before PropertyChanged on every set, including repeats of the
            /// same value.
            /// </summary>
            public SendStatus Status
            {
                get => _status;
                set
                {
                    _status = value;
                    StateChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Status)));
                    NotifyPropertyChanged(nameof(Status));
                }
            }


            private string _devProgress;

            /// <summary>
            /// A free-form string whose every set reaches Store.StateChanged, so frequent progress
            /// updates produce as many store-level events.
            /// </summary>
            public string DevProgress
            {
                get => _devProgress;
                set
                {
                    _devProgress = value;
                    StateChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DevProgress)));
                    NotifyPropertyChanged(nameof(DevProgress));
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;
            protected void NotifyPropertyChanged(string propertyName)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            }
        }
    }
}
