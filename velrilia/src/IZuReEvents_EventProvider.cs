/*
 * Connects COM connection-point events to managed delegates for the three IZuReEvents callbacks.
 * Each add method finds the connection point on the wrapped container the first time it is needed.
 * It then advises a new sink helper that holds only that one delegate, and lists the helper with
 * its cookie. Each remove method unadvises the first helper whose delegate equals the argument.
 * When that helper was the last one, the connection point is released so that a later add starts
 * over. All add and remove calls lock on the instance, so the list and the connection point change
 * under one lock.
 */
namespace velrilia {
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    ///Interface IZuReEvents 的包装类
    ///</summary>
    internal sealed partial class IZuReEvents_EventProvider : IZuReEvents_Event, IDisposable {
        
        // 连接点容器对象
        private IConnectionPointContainer m_ConnectionPointContainer;
        
        // 用于建议和取消建议链接的事件数组。
        private ArrayList m_aEventSinkHelpers;
        
        // 用于事件订阅者的连接点。
        private IConnectionPoint m_ConnectionPoint;

        // 查找连接点并初始化事件数组。
        void Init() {
            // Init is called only while m_ConnectionPoint is null, so creating a new helper list
            // here never discards live sinks. The GUID identifies the outgoing interface whose
            // connection point the container is asked for.
            IConnectionPoint pCP = null;
            System.Guid casGuid = new System.Guid(new byte[] { 241, 185, 43, 48, 28, 205, 170, 72, 159, 249, 21, 216, 163, 214, 161, 26 });
            // If the container has no such connection point, the call throws and neither field is
            // assigned, so the next add method runs Init again.
            m_ConnectionPointContainer.FindConnectionPoint(ref casGuid, out pCP);
            m_ConnectionPoint = ((IConnectionPoint)(pCP));
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        ///在接口 IZuReEvents 上事件 OnProgress 的事件包装器。Add 版本
        ///</summary>
        public void add_OnProgress(IZuReEvents_OnProgressEventHandler value) {
            IZuReEvents_SinkHelper IZuReEvents_SinkHelper;
            int cookie;
            // Holding the lock across the null check, Init and the list append stops two first
            // subscriptions from both running Init.
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                // Each subscription gets its own helper carrying only the OnProgress delegate. Its
                // other delegates stay null, so OnComplete and OnError calls reaching this sink
                // are ignored.
                IZuReEvents_SinkHelper = new IZuReEvents_SinkHelper();
                cookie = 0;
                // Advise runs before the delegate is stored, so a callback arriving in between
                // meets a null delegate and is dropped. If Advise throws, the helper is never
                // added to the list.
                this.m_ConnectionPoint.Advise(((object)(IZuReEvents_SinkHelper)), out cookie);
                // The cookie is kept on the helper because the remove method must pass it to
                // Unadvise to detach exactly this sink.
                IZuReEvents_SinkHelper.m_dwCookie = cookie;
                IZuReEvents_SinkHelper.m_OnProgressDelegate = value;
                this.m_aEventSinkHelpers.Add(IZuReEvents_SinkHelper);
            }
        }

        /// <summary>
        ///在接口 IZuReEvents 上事件 OnProgress 的事件包装器。Remove 版本
        ///</summary>
        public void remove_OnProgress(IZuReEvents_OnProgressEventHandler value) {
            int i;
            int count;
            lock (this) {
                // The list is null before the first add and after the last handler is removed, so
                // removal then does nothing; removing a handler that was never added also does
                // nothing.
                if ((this.m_aEventSinkHelpers != null)) {
                    count = this.m_aEventSinkHelpers.Count;
                    // The loop exits right after the first match, so a delegate added twice needs
                    // two remove calls.
                    for (i = 0; (i < count); i = (i + 1)) {
                        IZuReEvents_SinkHelper helper = ((IZuReEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        // Helpers created for OnComplete or OnError hold a null OnProgress
                        // delegate and are skipped.
                        if ((((helper.m_OnProgressDelegate != null) 
                                    && helper.m_OnProgressDelegate.Equals(value)) 
                                    == true)) {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // count is the size before RemoveAt: with 2 helpers, 1 remains and the
                            // connection point is kept; with 1 helper, none remain.
                            if ((count > 1)) {
                                break;
                            }
                            // With no sinks left, the connection point is released and both fields
                            // are set to null, so the next add method runs Init and looks the
                            // connection point up on the container again.
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        ///在接口 IZuReEvents 上事件 OnComplete 的事件包装器。Add 版本
        ///</summary>
        public void add_OnComplete(IZuReEvents_OnCompleteEventHandler value) {
            IZuReEvents_SinkHelper IZuReEvents_SinkHelper;
            int cookie;
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                // Same steps as add_OnProgress, except that the helper carries only the OnComplete
                // delegate.
                IZuReEvents_SinkHelper = new IZuReEvents_SinkHelper();
                cookie = 0;
                this.m_ConnectionPoint.Advise(((object)(IZuReEvents_SinkHelper)), out cookie);
                IZuReEvents_SinkHelper.m_dwCookie = cookie;
                IZuReEvents_SinkHelper.m_OnCompleteDelegate = value;
                this.m_aEventSinkHelpers.Add(IZuReEvents_SinkHelper);
            }
        }

        /// <summary>
        ///在接口 IZuReEvents 上事件 OnComplete 的事件包装器。Remove 版本
        ///</summary>
        public void remove_OnComplete(IZuReEvents_OnCompleteEventHandler value) {
            int i;
            int count;
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    count = this.m_aEventSinkHelpers.Count;
                    for (i = 0; (i < count); i = (i + 1)) {
                        IZuReEvents_SinkHelper helper = ((IZuReEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        // Matches on each helper's OnComplete delegate; if the removed helper was
                        // the only one, the connection point is released as in remove_OnProgress.
                        if ((((helper.m_OnCompleteDelegate != null) 
                                    && helper.m_OnCompleteDelegate.Equals(value)) 
                                    == true)) {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        ///在接口 IZuReEvents 上事件 OnError 的事件包装器。Add 版本
        ///</summary>
        public void add_OnError(IZuReEvents_OnErrorEventHandler value) {
            IZuReEvents_SinkHelper IZuReEvents_SinkHelper;
            int cookie;
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                // Same steps as add_OnProgress, except that the helper carries only the OnError
                // delegate.
                IZuReEvents_SinkHelper = new IZuReEvents_SinkHelper();
                cookie = 0;
                this.m_ConnectionPoint.Advise(((object)(IZuReEvents_SinkHelper)), out cookie);
                IZuReEvents_SinkHelper.m_dwCookie = cookie;
                IZuReEvents_SinkHelper.m_OnErrorDelegate = value;
                this.m_aEventSinkHelpers.Add(IZuReEvents_SinkHelper);
            }
        }

        /// <summary>
        ///在接口 IZuReEvents 上事件 OnError 的事件包装器。Remove 版本
        ///</summary>
        public void remove_OnError(IZuReEvents_OnErrorEventHandler value) {
            int i;
            int count;
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    count = this.m_aEventSinkHelpers.Count;
                    for (i = 0; (i < count); i = (i + 1)) {
                        IZuReEvents_SinkHelper helper = ((IZuReEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        // Matches on each helper's OnError delegate; helpers made for the other
                        // two events hold null here and are skipped.
                        if ((((helper.m_OnErrorDelegate != null) 
                                    && helper.m_OnErrorDelegate.Equals(value)) 
                                    == true)) {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }

        public IZuReEvents_EventProvider(object container) {
            // The cast needs the object to support IConnectionPointContainer and throws otherwise;
            // no connection point is looked up until the first add method runs.
            this.m_ConnectionPointContainer = ((IConnectionPointContainer)(container));
        }

        /// <summary>
        ///释放此类实例占用的资源。
        ///</summary>
        public void Dispose() {
            // Passes the connection point and the helper list by reference to
            // EventProviderHelper.Release, then suppresses finalization of this instance.
            EventProviderHelper.Release(ref m_ConnectionPoint, ref m_aEventSinkHelpers);
            System.GC.SuppressFinalize(this);
        }
    }
}
