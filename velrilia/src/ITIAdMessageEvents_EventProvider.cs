/*
 * Turns ITIAdMessageEvents connection-point callbacks into .NET delegate subscriptions through
 * explicit add_ and remove_ methods for OnProgress, OnComplete and OnError. The first add finds
 * the connection point through the container given to the constructor. Every add then advises a
 * new ITIAdMessageEvents_SinkHelper holding just that delegate and its cookie, and appends it to
 * one list shared by all three kinds. A remove unadvises the first helper whose matching field
 * equals the handler. If the list held a single helper beforehand, it also releases the connection
 * point and clears both fields so the next add starts over. Every add and remove runs under lock
 * (this).
 */
namespace velrilia {
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
        
    
    /// <summary>
    ///Interface ITIAdMessageEvents 的包装类
    ///</summary>
    internal sealed partial class ITIAdMessageEvents_EventProvider : ITIAdMessageEvents_Event, IDisposable {
        
        // 连接点容器对象
        private IConnectionPointContainer m_ConnectionPointContainer;
        
        // 用于建议和取消建议链接的事件数组。
        private ArrayList m_aEventSinkHelpers;
        
        // 用于事件订阅者的连接点。
        private IConnectionPoint m_ConnectionPoint;

        // 查找连接点并初始化事件数组。
        void Init() {
            IConnectionPoint pCP = null;
            // IID handed to FindConnectionPoint. It selects the outgoing interface on whose
            // connection point the sink helpers are advised.
            System.Guid casGuid = new System.Guid(new byte[] { 39, 202, 48, 103, 172, 92, 99, 79, 170, 103, 104, 128, 69, 111, 252, 55 });
            // If this throws, both fields keep their null values and the next add tries again.
            m_ConnectionPointContainer.FindConnectionPoint(ref casGuid, out pCP);
            m_ConnectionPoint = ((IConnectionPoint)(pCP));
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        ///在接口 ITIAdMessageEvents 上事件 OnProgress 的事件包装器。Add 版本
        ///</summary>
        public void add_OnProgress(ITIAdMessageEvents_OnProgressEventHandler value) {
            // The local has the same name as its type. Inside new the name means the type;
            // elsewhere in this method it means the local.
            ITIAdMessageEvents_SinkHelper ITIAdMessageEvents_SinkHelper;
            int cookie;
            // Holding the lock across Init, Advise and Add keeps a concurrent remove from seeing
            // the connection point without its list.
            lock (this) {
                // This is null after construction and after the last handler is removed, so both
                // cases run Init again.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                ITIAdMessageEvents_SinkHelper = new ITIAdMessageEvents_SinkHelper();
                cookie = 0;
                // The returned cookie is the only handle for unadvising this helper later, so it
                // is stored on the helper itself.
                this.m_ConnectionPoint.Advise(((object)(ITIAdMessageEvents_SinkHelper)), out cookie);
                ITIAdMessageEvents_SinkHelper.m_dwCookie = cookie;
                // Only the OnProgress slot is filled, so this helper ignores OnComplete and
                // OnError calls.
                ITIAdMessageEvents_SinkHelper.m_OnProgressDelegate = value;
                this.m_aEventSinkHelpers.Add(ITIAdMessageEvents_SinkHelper);
            }
        }

        /// <summary>
        ///在接口 ITIAdMessageEvents 上事件 OnProgress 的事件包装器。Remove 版本
        ///</summary>
        public void remove_OnProgress(ITIAdMessageEvents_OnProgressEventHandler value) {
            int i;
            int count;
            lock (this) {
                // A null list means nothing is subscribed, so the removal does nothing.
                if ((this.m_aEventSinkHelpers != null)) {
                    // This is the size before removal. The loop exits right after RemoveAt, so the
                    // shifted indices are never visited again.
                    count = this.m_aEventSinkHelpers.Count;
                    for (i = 0; (i < count); i = (i + 1)) {
                        ITIAdMessageEvents_SinkHelper helper = ((ITIAdMessageEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        // Delegate Equals compares target and method, so an equal delegate built
                        // separately still matches. Helpers for other kinds fail the null check.
                        if ((((helper.m_OnProgressDelegate != null) 
                                    && helper.m_OnProgressDelegate.Equals(value)) 
                                    == true)) {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // count > 1 means other helpers of any kind remain, so the shared
                            // connection point stays. Example: with OnProgress and OnError
                            // helpers, count is 2 and removing the OnProgress one keeps it. A
                            // later OnError removal sees count 1 and falls through to the release.
                            if ((count > 1)) {
                                break;
                            }
                            // Releases the COM reference to the connection point. Clearing the
                            // fields lets a later add call Init again.
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            // Only the first match is removed, so a handler added twice must be
                            // removed twice.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        ///在接口 ITIAdMessageEvents 上事件 OnComplete 的事件包装器。Add 版本
        ///</summary>
        public void add_OnComplete(ITIAdMessageEvents_OnCompleteEventHandler value) {
            ITIAdMessageEvents_SinkHelper ITIAdMessageEvents_SinkHelper;
            int cookie;
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                ITIAdMessageEvents_SinkHelper = new ITIAdMessageEvents_SinkHelper();
                cookie = 0;
                this.m_ConnectionPoint.Advise(((object)(ITIAdMessageEvents_SinkHelper)), out cookie);
                ITIAdMessageEvents_SinkHelper.m_dwCookie = cookie;
                // Same sequence as add_OnProgress, with the helper carrying only the OnComplete
                // delegate.
                ITIAdMessageEvents_SinkHelper.m_OnCompleteDelegate = value;
                this.m_aEventSinkHelpers.Add(ITIAdMessageEvents_SinkHelper);
            }
        }

        /// <summary>
        ///在接口 ITIAdMessageEvents 上事件 OnComplete 的事件包装器。Remove 版本
        ///</summary>
        public void remove_OnComplete(ITIAdMessageEvents_OnCompleteEventHandler value) {
            int i;
            int count;
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    count = this.m_aEventSinkHelpers.Count;
                    for (i = 0; (i < count); i = (i + 1)) {
                        ITIAdMessageEvents_SinkHelper helper = ((ITIAdMessageEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        if ((((helper.m_OnCompleteDelegate != null) 
                                    && helper.m_OnCompleteDelegate.Equals(value)) 
                                    == true)) {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // count includes all helpers, not only OnComplete ones, so the
                            // connection point survives while any subscription of another kind
                            // remains.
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
        ///在接口 ITIAdMessageEvents 上事件 OnError 的事件包装器。Add 版本
        ///</summary>
        public void add_OnError(ITIAdMessageEvents_OnErrorEventHandler value) {
            ITIAdMessageEvents_SinkHelper ITIAdMessageEvents_SinkHelper;
            int cookie;
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                ITIAdMessageEvents_SinkHelper = new ITIAdMessageEvents_SinkHelper();
                cookie = 0;
                this.m_ConnectionPoint.Advise(((object)(ITIAdMessageEvents_SinkHelper)), out cookie);
                ITIAdMessageEvents_SinkHelper.m_dwCookie = cookie;
                // OnError helpers go into the same list and onto the same connection point as the
                // other kinds.
                ITIAdMessageEvents_SinkHelper.m_OnErrorDelegate = value;
                this.m_aEventSinkHelpers.Add(ITIAdMessageEvents_SinkHelper);
            }
        }

        /// <summary>
        ///在接口 ITIAdMessageEvents 上事件 OnError 的事件包装器。Remove 版本
        ///</summary>
        public void remove_OnError(ITIAdMessageEvents_OnErrorEventHandler value) {
            int i;
            int count;
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    count = this.m_aEventSinkHelpers.Count;
                    for (i = 0; (i < count); i = (i + 1)) {
                        ITIAdMessageEvents_SinkHelper helper = ((ITIAdMessageEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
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

        public ITIAdMessageEvents_EventProvider(object container) {
            // The cast to IConnectionPointContainer throws InvalidCastException if the object
            // lacks that interface. The container is only stored here and is not queried until the
            // first add.
            this.m_ConnectionPointContainer = ((IConnectionPointContainer)(container));
        }

        /// <summary>
        ///释放此类实例占用的资源。
        ///</summary>
        public void Dispose() {
            // Both fields are passed by reference, so EventProviderHelper.Release works on this
            // instance's own fields.
            EventProviderHelper.Release(ref m_ConnectionPoint, ref m_aEventSinkHelpers);
            System.GC.SuppressFinalize(this);
        }
    }
}
