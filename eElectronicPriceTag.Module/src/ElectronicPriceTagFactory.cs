/*
 * Finds the push implementations in the module assembly once, at type load, then runs one
 * background send per SendDataAsync call. Each send picks the implementation whose attribute Id
 * matches the configured brand, fetches goods through the supplied callback, and pushes them page
 * by page on a dedicated thread. Progress is reported only by writing to the Status object on the
 * shared ESLConfig, which other threads read while the send runs. IsTaskComplete goes false when a
 * send starts and back to true when the task returns. OnComplete fires only after the push stage,
 * not on the early exits.
 */
using eElectronicPriceTag.Module.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace eElectronicPriceTag.Module
{
    public class ElectronicPriceTagFactory
    {
        /// <summary>
        /// Keyed by attribute value: Attribute overrides Equals and GetHashCode to compare field
        /// values, so two classes whose attributes carry the same Id, Name and PageCount collide.
        /// </summary>
        internal static readonly Dictionary<ElectronicPriceTagTypeAttribute, Type> _priceTagType;
        /// <summary>
        /// Holds the push thread of the latest send so Stop can abort it; it stays null until a
        /// send reaches the push stage.
        /// </summary>
        private Thread _thread;
        private readonly ESLConfig _eSLConfig;
        private readonly string _operationalSource;
        /// <summary>
        /// Fetches the goods to send; it receives a (total, page) callback it can call to report
        /// fetch progress.
        /// </summary>
        private readonly Func<Action<int, int>, List<ElectronicPriceTagCommodity>> _getGoodsFunc;

        /// <summary>
        /// Runs once, before the class is first used; any exception thrown here surfaces as a
        /// TypeInitializationException on every later use of the class.
        /// </summary>
        static ElectronicPriceTagFactory()
        {
            _priceTagType = new Dictionary<ElectronicPriceTagTypeAttribute, Type>();
            string dllName = "eElectronicPriceTag.Module.dll";
            string dllPath = Path.Combine(Application.StartupPath, dllName);
            // With the library missing the map stays empty, and every send ends with the
            // unsupported-brand status.
            if (!File.Exists(dllPath))
            {
                Console.WriteLine("类库文件不存在。");
            }
            else
            {
                Assembly assmb = Assembly.LoadFrom(dllPath);
                Type[] types = assmb.GetTypes();
                Type type = typeof(ElectronicPriceTagPushFunction);
                foreach (var item in types)
                {
                    // IsDerivedFrom walks the whole base chain, so indirect subclasses, such as
                    // those of ElectronicPriceTagBase<TRequest>, are found too.
                    if (TypeHelper.IsDerivedFrom(item, type))
                    {
                        var attr = item.GetCustomAttributes(typeof(ElectronicPriceTagTypeAttribute), false) as ElectronicPriceTagTypeAttribute[];
                        if (attr == null)
                        {
                            throw new Exception(item.FullName + "未加特性ElectronicPriceTagTypeAttribute");
                        }
                        foreach (var arr in attr)
                        {
                            // Add throws when an equal attribute is already a key.
                            _priceTagType.Add(arr, item);
                        }
                    }
                }
             
            }
        }

        public bool IsTaskComplete { get; private set; } = true;

        public event Action<ElectronicPriceTagComplete> OnComplete;

        public ElectronicPriceTagFactory(string operationalSource, ESLConfig config, Func<Action<int, int>, List<ElectronicPriceTagCommodity>> getGoodsFunc)
        {
            this._operationalSource = operationalSource;
            this._eSLConfig = config;
            this._getGoodsFunc = getGoodsFunc;
        }

        /// <summary>
        /// Returns at once while the work runs on a task. IsTaskComplete is cleared before the task
        /// starts, so a caller polling it sees the send as busy immediately. The stopwatch starts
        /// here, so Execution_time also covers the wait for the task and the goods fetch.
        /// </summary>
        public Task SendDataAsync()
        {
            System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
            stopwatch.Start();
            this.IsTaskComplete = false;

            return Task.Factory.StartNew(() =>
            {

                List<ElectronicPriceTagCommodity> _sendGoods;
                // The configured brand is compared, in its string form, to each attribute Id, and
                // the first match is used.
                ElectronicPriceTagTypeAttribute esl_pp = _priceTagType.Keys.Where(row => row.Id == this._eSLConfig.esl_pp.ToString()).FirstOrDefault();
                if (esl_pp == null)
                {
                    this._eSLConfig.Status.Message = "暂不支持该品牌";
                    this._eSLConfig.Status.Status = SendStatus.Fail;
                    this.IsTaskComplete = true;
                    return;
                }
                //获取数据 
                try
                {
                    // A throw from the fetch, including one from this progress handler, becomes a
                    // failure status instead of escaping the task.
                    _sendGoods = this._getGoodsFunc(new Action<int, int>((total, page) =>
                    {
                        // Example: page 3 of total 8 shows "37.50%"; a total of 0 shows "100.00%".
                        this._eSLConfig.Status.Message = "获取门店价格:" + (total == 0 ? 100m : (decimal)page / total * 100).ToString("f2") + "%";
                    }));
                }
                catch (Exception ex)
                {
                    this._eSLConfig.Status.Message = ex.Message;
                    this._eSLConfig.Status.Status = SendStatus.Fail;
                    this.IsTaskComplete = true;
                    return;
                }
                // GoodsCount is written before the empty check, so a store with no goods shows 0.
                this._eSLConfig.Status.GoodsCount = _sendGoods.Count.ToString();
                if (_sendGoods.Count == 0)
                {
                    this._eSLConfig.Status.Status = SendStatus.Fail;
                    this._eSLConfig.Status.Message = "分店信息无商品";
                    this.IsTaskComplete = true;
                    return;
                }
                this._eSLConfig.Status.Message = "获取完成";
                //稍微等待一些，以便UI功能反应
                Thread.Sleep(1);
                this._eSLConfig.Status.Message = "下发中...";
                this._eSLConfig.Status.Status = SendStatus.InProgress;
                this._eSLConfig.esl_pp_name = esl_pp.Name;

                // The push runs on its own background thread, which this task joins at once; the
                // separate thread gives Stop a handle to abort.
                _thread = new Thread(new ThreadStart(() =>
                {
                    try
                    {
                        ESLResponseResult result = null;
                        var useType = _priceTagType[esl_pp];

                        // Built through a constructor that takes the ESLConfig, as
                        // ElectronicPriceTagBase declares; a new instance is made for each send.
                        ElectronicPriceTagPushFunction pushFunction = Activator.CreateInstance(useType, new object[]
                            {
                                this._eSLConfig
                            }) as ElectronicPriceTagPushFunction;
                        if (pushFunction != null)
                        {
                            // The page count is fractional so the last partial page is still sent.
                            // Example: 4500 goods with PageCount 2000 give 2.25, so i runs 0, 1, 2
                            // with pages of 2000, 2000 and 500, and Progress reads 2000, 4000,
                            // then 4500.
                            double pageCount =Convert.ToDouble(_sendGoods.Count) / esl_pp.PageCount;
                            for (int i = 0; i < pageCount; i++)
                            {
                                var rows = _sendGoods.Skip(i * esl_pp.PageCount).Take(esl_pp.PageCount).ToArray();

                                result = pushFunction.SendGoods(rows);
                                // The first failed page stops the loop; pages already pushed stay
                                // pushed, and Progress keeps the count reached.
                                if (result.IsSuccess == false)
                                {
                                    this._eSLConfig.Status.Message = result.Message;
                                    this._eSLConfig.Status.Status = SendStatus.Fail;
                                    break;
                                }
                                this._eSLConfig.Status.Progress = i * esl_pp.PageCount + rows.Length;

                                Thread.Sleep(10);
                            }
                        }

                        // Success is written only when the last page succeeded; after a break the
                        // failure status set in the loop remains.
                        if (result != null && result.IsSuccess)
                        {
                            this._eSLConfig.Status.Status = SendStatus.Success;
                            this._eSLConfig.Status.Message = "推送成功";
                        }

                    }
                    catch (Exception ex)
                    {
                        this._eSLConfig.Status.Status = SendStatus.Fail;
                        this._eSLConfig.Status.Message = ex.Message;
                    }
                }))
                {
                    IsBackground = true
                };
                _thread.Start();
                // Join returns when the push ends normally, fails or is aborted by Stop, so
                // OnComplete fires in each of these cases.
                _thread.Join();
                stopwatch.Stop();
                // SendGoods carries the full fetched list, not just the pages that were pushed.
                this.OnComplete?.Invoke(new ElectronicPriceTagComplete()
                {
                    Config = this._eSLConfig,
                    Execution_time=stopwatch.ElapsedMilliseconds,
                    OperationalSource = this._operationalSource,
                    SendGoods = _sendGoods
                });
                this.IsTaskComplete = true;
            });
        }

        public void Stop()
        {
            try
            {
                // _thread is null until a send reaches the push stage; the resulting exception is
                // swallowed by the empty catch. A push waiting on HTTP or sleeping between pages is
                // alive but not Running, and is aborted too.
                if (this._thread.IsAlive)
                {
                    this._thread.Abort();
                    this._thread.Join();
                }
            }
            catch
            {

            }
            // The cancelled status is written even when no push was running, and it overwrites any
            // result already set.
            this._eSLConfig.Status.Status = SendStatus.Fail;
            this._eSLConfig.Status.Message = "用户取消";
        }
        public class ElectronicPriceTagComplete
        {
            public ESLConfig Config { get; set; }
            public List<ElectronicPriceTagCommodity> SendGoods { get; set; }
            public string OperationalSource { get; set; }

            /// <summary>
            /// 执行时间
            /// </summary>
            public long Execution_time { get; set; }
        }
    }
}
