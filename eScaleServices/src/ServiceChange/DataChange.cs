/*
 * Base class for incremental sync tasks. Each subclass supplies a server route and a source label.
 * Start runs a background loop that posts limit 1000 and the saved maxId every minute, then passes
 * non-empty incrementData to BusinessProcessing. Only after that returns without throwing does it
 * save the server's returned maxId to an ini file, under a key named after the subclass. The saved
 * maxId is the resume point, so progress survives restarts, and a failed batch is requested again.
 */
using DALRIRIA.Utils.Utils;
using eElectronicPriceTag.Module;
using eScaleApi.Module;
using eScaleServices.Configs;
using eScaleServices.Helper;
using eScaleServices.Models;
using eScaleServices.Models.ViewModels;
using Newtonsoft.Json;
using System;

namespace eScaleServices.ServiceChange
{
    public abstract class DataChange<TData> : ITask where TData : class
    {
        /// <summary>
        /// Sent as limit on every poll. With one poll a minute, a larger backlog is worked through
        /// over several minutes.
        /// </summary>
        private const int Limit = 1000;
        private const int TaskInterval = 1000 * 60;
        private readonly string _route;
        protected readonly string _source;
        /// <summary>
        /// One file shared by all subclasses, with one key per class name in the same section.
        /// </summary>
        private static readonly string IniPath = AppConfigSettings.SessionConfigPath + "\\DataChange.ini";
        private System.Threading.Thread _thread;
        public DataChange(string route,string source)
        {
            _route = route;
            _source = source;
        }

        /// <summary>
        /// Runs on the polling thread; throwing here leaves maxId unchanged.
        /// </summary>
        public abstract void BusinessProcessing(TData[] datas);

        /// <summary>
        /// 监听数据变动
        /// </summary>
        private void ListenServiceChange()
        {
            while (true)
            {
                try
                {
                    // maxId is read from the ini file on every poll, so editing the file changes
                    // where the next poll starts.
                    var result = HttpClientUtil.PostJson<ResultApiData<IncrementData<TData>>>(WebApiConfig.SERVER_HOST + _route, Session.UserInfo.GetHeaderAuthorization(), new IncrementDto
                    {
                        limit = Limit,
                        maxId = GetLocalMaxId()
                    });
                    LogHelper.Write("error", GetType().Name + ":" + GetLocalMaxId().ToString() + ":" + JsonConvert.SerializeObject(result));
                    // A failed response is turned into an exception so the catch below logs it
                    // together with the route.
                    if (result.IsSuccess(false))
                    {
                        if (result.data.incrementData.Length > 0)
                        {
                            BusinessProcessing(result.data.incrementData);
                        }
                        // maxId is saved even when incrementData is empty.
                        SetLocalMaxId(result.data.maxId);
                    }
                    else
                    {
                        throw new Exception(result.msg);
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.HandleMessage(ex, GetType().Name + "监听变动:" + WebApiConfig.SERVER_HOST + _route, false);
                }
                // Also sleeps after a failure, so a retry comes one minute later.
                System.Threading.Thread.Sleep(TaskInterval);
            }
        }

        public void Start()
        {
            _thread = new System.Threading.Thread(ListenServiceChange)
            {
                IsBackground = true
            };
            _thread.Start();
        }

        public void Stop()
        {
            try
            {
                // The null check lets Stop run before Start. Exceptions from Abort are swallowed.
                _thread?.Abort();
            }
            catch
            {

            }
        }

        /// <summary>
        /// 从本地读取同步进度
        /// </summary>
        private long GetLocalMaxId()
        {
            string id = IniFileUtil.IniReadValue("监听变动", this.GetType().Name, IniPath);
            // A missing or empty value means 0, so syncing starts from the beginning. A
            // non-numeric value makes Convert.ToInt64 throw; the loop's catch handles it and
            // retries each minute.
            if (string.IsNullOrEmpty(id))
            {
                return 0;
            }
            return Convert.ToInt64(id);
        }

        private void SetLocalMaxId(long maxId)
        {
            IniFileUtil.IniWriteValue("监听变动", this.GetType().Name, maxId.ToString(), IniPath);
        }
    }
}
