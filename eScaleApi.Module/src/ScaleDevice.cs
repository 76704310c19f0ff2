/*
 * Models one scale as a bindable row. LineNumber and Status raise PropertyChanged, while the other
 * descriptive properties are plain auto-properties that notify nobody. The nested DeviceStatus
 * carries send progress, and only its Status setter raises StateChanged, which the owning
 * ScaleDevice re-raises as its own StateChanged so that listeners need not attach to each
 * DeviceStatus. Ping and PingAsync probe Address with an ICMP echo, and only PingAsync records the
 * outcome in PingStatus.
 */
using System;
using System.Threading.Tasks;
using System.Net.NetworkInformation;
using System.ComponentModel;

namespace eScaleApi.Module
{
    public class ScaleDevice:INotifyPropertyChanged
    { 
        int _lineNumber;
        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged, and enforces no
        /// range.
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

        public string task_id { get; set; }

        public string Id { get; set; }
        public string Name { get; set; }
        public string CWBM { get; set; }

        public string Address { get; set; }
        public int? Port { get; set; }
        public string Brand { get; set; }
        public string Model { get; set; }
        public string ClassCode { get; set; }
        /// <summary>
        /// Starts as Unknown and changes only when PingAsync finishes. The private setter raises no
        /// PropertyChanged, so bound views are not told of the new value.
        /// </summary>
        public IPStatus PingStatus { get; private set; } = IPStatus.Unknown;

        /// <summary>
        /// Status is non-null and already wired to Status_StateChanged from construction, and a
        /// fresh device reports InProgress, the enum's zero value.
        /// </summary>
        public ScaleDevice()
        {
            Status = new DeviceStatus();
        }

        private DeviceStatus _status;
        public DeviceStatus Status
        {
            // Null is accepted, and then nothing is forwarded. Each instance assigned here has its
            // Status changes re-raised as this device's StateChanged, always named "Status", until
            // another instance replaces it.
            get => _status; set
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
        /// Blocks the caller until Ping.Send returns. Any exception, such as a null or unresolvable
        /// Address, becomes TimedOut, so TimedOut can mean a real timeout reply or a failure to
        /// send. PingStatus is left untouched.
        /// </summary>
        public IPStatus Ping()
        {

            try
            {
                using (Ping ping = new Ping())
                {
                    PingReply reply = ping.Send(Address);
                    return reply.Status;
                }
            }
            catch
            {
                return IPStatus.TimedOut;
            }
        }
        /// <summary>
        /// Runs the same probe inside Task.Factory.StartNew so the caller is not blocked, and
        /// writes PingStatus on the task's thread before completing. When calls overlap, whichever
        /// finishes last wins.
        /// </summary>
        public Task<IPStatus> PingAsync()
        {

            return Task.Factory.StartNew(() =>
            {
                try
                {

                    using (Ping ping = new Ping())
                    {
                        PingReply reply = ping.Send(Address);
                        PingStatus = reply.Status;
                        return reply.Status;
                    }
                }
                catch
                {
                    PingStatus = IPStatus.TimedOut;
                    return IPStatus.TimedOut;
                }
            });
        }

        public enum SendStatus
        {
            InProgress = 0,
            Success = 1, Fail = 2, DownData = 3
        }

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
            /// This is the only member that raises StateChanged, and it does so before
            /// PropertyChanged, so device-level listeners hear first. Both events fire on every
            /// set, repeats included.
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

            public event PropertyChangedEventHandler PropertyChanged;
            protected void NotifyPropertyChanged(string propertyName)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            }
        }

    }
}
