/*
 * Turns the COM connection-point events of ITOtherMsgEvents into .NET add and remove handlers.
 * Each add wraps the handler in a fresh ITOtherMsgEvents_SinkHelper, advises it on the connection
 * point found through the container given to the constructor, and keeps the helper with its cookie
 * in m_aEventSinkHelpers; each remove finds the helper by delegate equality, unadvises it with
 * that cookie and drops it. The connection point is looked up lazily on the first add and released
 * when the last helper goes, after which a later add looks it up again. All add and remove calls
 * lock on the instance.
 */
namespace velrilia {
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    ///Interface ITOtherMsgEvents 的包装类
    ///</summary>
    internal sealed partial class ITOtherMsgEvents_EventProvider : ITOtherMsgEvents_Event, IDisposable {
        
        // 连接点容器对象
        private IConnectionPointContainer m_ConnectionPointContainer;
        
        // 用于建议和取消建议链接的事件数组。
        private ArrayList m_aEventSinkHelpers;
        
        // 用于事件订阅者的连接点。
        private IConnectionPoint m_ConnectionPoint;

        // 查找连接点并初始化事件数组。
        void Init() {
            IConnectionPoint pCP = null;
            // The GUID names the outgoing interface whose connection point is requested from the
            // container.
            System.Guid casGuid = new System.Guid(new byte[] { 190, 3, 246, 220, 98, 18, 67, 73, 153, 120, 159, 140, 167, 36, 63, 120 });
            // Runs only from the add methods, and only while m_ConnectionPoint is null, so the
            // lookup happens once per subscribed period.
            m_ConnectionPointContainer.FindConnectionPoint(ref casGuid, out pCP);
            m_ConnectionPoint = ((IConnectionPoint)(pCP));
            // A new list each time, because the last removal sets the list to null together with
            // the connection point.
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        ///在接口 ITOtherMsgEvents 上事件 OnProgress 的事件包装器。Add 版本
        ///</summary>
        public void add_OnProgress(ITOtherMsgEvents_OnProgressEventHandler value) {
            ITOtherMsgEvents_SinkHelper ITOtherMsgEvents_SinkHelper;
            int cookie;
            // Locking the instance keeps the lazy Init, the Advise and the list update together,
            // so two threads cannot both see a null connection point and both initialize it.
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                ITOtherMsgEvents_SinkHelper = new ITOtherMsgEvents_SinkHelper();
                cookie = 0;
                // Advise hooks the helper to the event source and returns the cookie that Unadvise
                // needs later; a failing Advise throws before the helper is stored, so the list
                // never holds a helper that was not advised.
                this.m_ConnectionPoint.Advise(((object)(ITOtherMsgEvents_SinkHelper)), out cookie);
                ITOtherMsgEvents_SinkHelper.m_dwCookie = cookie;
                // The helper carries only this one delegate, so it forwards OnProgress and ignores
                // the other two callbacks. Adding the same delegate twice creates two helpers, and
                // the source then calls it twice.
                ITOtherMsgEvents_SinkHelper.m_OnProgressDelegate = value;
                this.m_aEventSinkHelpers.Add(ITOtherMsgEvents_SinkHelper);
            }
        }

        /// <summary>
        ///在接口 ITOtherMsgEvents 上事件 OnProgress 的事件包装器。Remove 版本
        ///</summary>
        public void remove_OnProgress(ITOtherMsgEvents_OnProgressEventHandler value) {
            int i;
            int count;
            lock (this) {
                // Null before any add and after the last removal, in which case there is nothing
                // to remove.
                if ((this.m_aEventSinkHelpers != null)) {
                    // count is the size before removal and decides below whether this removal
                    // empties the list.
                    count = this.m_aEventSinkHelpers.Count;
                    for (i = 0; (i < count); i = (i + 1)) {
                        ITOtherMsgEvents_SinkHelper helper = ((ITOtherMsgEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        // Delegate equality compares target and method, so a new delegate built
                        // from the same method on the same object still matches; only the first
                        // matching helper is removed per call.
                        if ((((helper.m_OnProgressDelegate != null) 
                                    && helper.m_OnProgressDelegate.Equals(value)) 
                                    == true)) {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // With count 2 or more other helpers remain and the connection point
                            // stays; with count 1 this was the last helper, so the connection
                            // point is released, both fields are nulled and the next add calls
                            // Init again.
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
        ///在接口 ITOtherMsgEvents 上事件 OnComplete 的事件包装器。Add 版本
        ///</summary>
        public void add_OnComplete(ITOtherMsgEvents_OnCompleteEventHandler value) {
            ITOtherMsgEvents_SinkHelper ITOtherMsgEvents_SinkHelper;
            int cookie;
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                ITOtherMsgEvents_SinkHelper = new ITOtherMsgEvents_SinkHelper();
                cookie = 0;
                this.m_ConnectionPoint.Advise(((object)(ITOtherMsgEvents_SinkHelper)), out cookie);
                ITOtherMsgEvents_SinkHelper.m_dwCookie = cookie;
                ITOtherMsgEvents_SinkHelper.m_OnCompleteDelegate = value;
                this.m_aEventSinkHelpers.Add(ITOtherMsgEvents_SinkHelper);
            }
        }

        /// <summary>
        ///在接口 ITOtherMsgEvents 上事件 OnComplete 的事件包装器。Remove 版本
        ///</summary>
        public void remove_OnComplete(ITOtherMsgEvents_OnCompleteEventHandler value) {
            int i;
            int count;
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    count = this.m_aEventSinkHelpers.Count;
                    for (i = 0; (i < count); i = (i + 1)) {
                        ITOtherMsgEvents_SinkHelper helper = ((ITOtherMsgEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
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
        ///在接口 ITOtherMsgEvents 上事件 OnError 的事件包装器。Add 版本
        ///</summary>
        public void add_OnError(ITOtherMsgEvents_OnErrorEventHandler value) {
            ITOtherMsgEvents_SinkHelper ITOtherMsgEvents_SinkHelper;
            int cookie;
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                ITOtherMsgEvents_SinkHelper = new ITOtherMsgEvents_SinkHelper();
                cookie = 0;
                this.m_ConnectionPoint.Advise(((object)(ITOtherMsgEvents_SinkHelper)), out cookie);
                ITOtherMsgEvents_SinkHelper.m_dwCookie = cookie;
                ITOtherMsgEvents_SinkHelper.m_OnErrorDelegate = value;
                this.m_aEventSinkHelpers.Add(ITOtherMsgEvents_SinkHelper);
            }
        }

        /// <summary>
        ///在接口 ITOtherMsgEvents 上事件 OnError 的事件包装器。Remove 版本
        ///</summary>
        public void remove_OnError(ITOtherMsgEvents_OnErrorEventHandler value) {
            int i;
            int count;
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    count = this.m_aEventSinkHelpers.Count;
                    for (i = 0; (i < count); i = (i + 1)) {
                        ITOtherMsgEvents_SinkHelper helper = ((ITOtherMsgEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        // Helpers added for other events keep a null error delegate, so they are
                        // skipped here.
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

        /// <summary>
        /// The cast throws InvalidCastException if the object does not implement
        /// IConnectionPointContainer; the container is only queried later, on the first add.
        /// </summary>
        public ITOtherMsgEvents_EventProvider(object container) {
            this.m_ConnectionPointContainer = ((IConnectionPointContainer)(container));
        }

        /// <summary>
        ///释放此类实例占用的资源。
        ///</summary>
        public void Dispose() {
            EventProviderHelper.Release(ref m_ConnectionPoint, ref m_aEventSinkHelpers);
            System.GC.SuppressFinalize(this);
        }
    }
}
