/*
 * Exposes three .NET events whose add and remove accessors subscribe to and unsubscribe from a COM
 * object's outgoing interface through connection points. The constructor only keeps the object as
 * an IConnectionPointContainer, and the first add runs Init to fetch the connection point and
 * create the sink list. Each add advises a new IJiQiEvents_SinkHelper that carries that one
 * handler and its cookie. Each remove unadvises the first matching sink and releases the
 * connection point when the last sink is gone, so the next add runs Init again. Every accessor
 * locks the same instance.
 */
namespace velrilia {
    using System.Runtime.InteropServices;
    using System.Collections;
    using System.ComponentModel;
    using System;

    /// <summary>
    ///IJiQiEvents_EventProvider 类
    /// 实现指定 coclass 源接口的连接点。
    ///</summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed partial class IJiQiEvents_EventProvider : velrilia.IJiQiEvents_Event, System.IDisposable {
        
        /// <summary>
        /// Set once by the constructor. It is only used by Init to look up the connection point.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one sink per added handler across all three events. Null before Init and after the
        /// last sink is removed.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means no connection is live, which makes the next add call Init.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pLocalConnectionPoint = null;
            // Guid(byte[]) needs exactly 16 bytes. This ID picks the connection point Init
            // requests.
            System.Guid pInterfaceID = new Guid(new byte[]{35,148,116,203,3,69,186,79,141,141,124,120,5,46,3,211});
            // FindConnectionPoint throws if the container lacks this connection point, leaving
            // both fields unchanged for a retry.
            m_ConnectionPointContainer.FindConnectionPoint(ref pInterfaceID, out pLocalConnectionPoint);
            m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(pLocalConnectionPoint));
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
		/// <summary>
		/// 将处理程序添加到 OnProgress 事件
		/// </summary>
        public event velrilia.IJiQiEvents_OnProgressEventHandler OnProgress
        {
            add
            {
                // lock(this) takes the same monitor in every accessor, so adds and removes for all
                // three events are serialized with each other and with Init.
                lock(this) {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    // Each add gets its own sink and Advise, so adding the same handler twice
                    // needs two removes.
                    velrilia.IJiQiEvents_SinkHelper pSink = new velrilia.IJiQiEvents_SinkHelper();
                    int pCookie = 0;
                    // The cookie from Advise is what Unadvise needs. If Advise throws, the sink
                    // never reaches the list.
                    this.m_ConnectionPoint.Advise(pSink, out pCookie);
                    pSink.m_dwCookie = pCookie;
                    pSink.m_OnProgressDelegate = value;
                    this.m_aEventSinkHelpers.Add(pSink);
                }
            }
            remove
            {
                lock(this) {
                    // A null list means nothing is subscribed, so removing any handler does
                    // nothing.
                    if ((this.m_aEventSinkHelpers != null)) {
                        int count = this.m_aEventSinkHelpers.Count;
                        int pos = 0;
                        // This guards the do-while, which reads position 0 before testing pos <
                        // count. The list can be empty when Init succeeded but the first Advise
                        // threw.
                        if ((0 < count)) {
                            {
                                velrilia.IJiQiEvents_SinkHelper helper;
                                do {
                                    helper = ((velrilia.IJiQiEvents_SinkHelper)(this.m_aEventSinkHelpers[pos]));
                                    // Only sinks added through OnProgress carry this delegate.
                                    // Equals compares target and method, and only the first match
                                    // is removed.
                                    if (((null != helper.m_OnProgressDelegate) 
                                                && helper.m_OnProgressDelegate.Equals(value))) {
                                        this.m_aEventSinkHelpers.RemoveAt(pos);
                                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                        // count is from before RemoveAt. With count 3 and a match
                                        // at pos 1, two sinks remain and the connection point is
                                        // kept. With count 1, the list is now empty and the code
                                        // falls through to release it.
                                        if ((1 < count)) {
                                            break;
                                        }
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        // Nulling both fields makes the next add run Init again
                                        // and makes removes no-ops until then.
                                        this.m_aEventSinkHelpers = null;
                                        break;
                                    }
                                    pos = (pos + 1);
                                } while ((pos < count));
                            }
                        }
                    }
                }
            }
        }
        
		/// <summary>
		/// 将处理程序添加到 OnComplete 事件
		/// </summary>
        public event velrilia.IJiQiEvents_OnCompleteEventHandler OnComplete
        {
            add
            {
                lock(this) {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    velrilia.IJiQiEvents_SinkHelper pSink = new velrilia.IJiQiEvents_SinkHelper();
                    int pCookie = 0;
                    this.m_ConnectionPoint.Advise(pSink, out pCookie);
                    pSink.m_dwCookie = pCookie;
                    pSink.m_OnCompleteDelegate = value;
                    this.m_aEventSinkHelpers.Add(pSink);
                }
            }
            // This uses the same search and release rule as the OnProgress remove, matching only
            // m_OnCompleteDelegate.
            remove
            {
                lock(this) {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int count = this.m_aEventSinkHelpers.Count;
                        int pos = 0;
                        if ((0 < count)) {
                            {
                                velrilia.IJiQiEvents_SinkHelper helper;
                                do {
                                    helper = ((velrilia.IJiQiEvents_SinkHelper)(this.m_aEventSinkHelpers[pos]));
                                    if (((null != helper.m_OnCompleteDelegate) 
                                                && helper.m_OnCompleteDelegate.Equals(value))) {
                                        this.m_aEventSinkHelpers.RemoveAt(pos);
                                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                        // Other sinks of any event kind keep the shared connection
                                        // point alive.
                                        if ((1 < count)) {
                                            break;
                                        }
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                        break;
                                    }
                                    pos = (pos + 1);
                                } while ((pos < count));
                            }
                        }
                    }
                }
            }
        }
        
		/// <summary>
		/// 将处理程序添加到 OnError 事件
		/// </summary>
        public event velrilia.IJiQiEvents_OnErrorEventHandler OnError
        {
            add
            {
                lock(this) {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    velrilia.IJiQiEvents_SinkHelper pSink = new velrilia.IJiQiEvents_SinkHelper();
                    int pCookie = 0;
                    this.m_ConnectionPoint.Advise(pSink, out pCookie);
                    pSink.m_dwCookie = pCookie;
                    pSink.m_OnErrorDelegate = value;
                    this.m_aEventSinkHelpers.Add(pSink);
                }
            }
            // This uses the same search again, this time matching only m_OnErrorDelegate.
            remove
            {
                lock(this) {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int count = this.m_aEventSinkHelpers.Count;
                        int pos = 0;
                        if ((0 < count)) {
                            {
                                velrilia.IJiQiEvents_SinkHelper helper;
                                do {
                                    helper = ((velrilia.IJiQiEvents_SinkHelper)(this.m_aEventSinkHelpers[pos]));
                                    if (((null != helper.m_OnErrorDelegate) 
                                                && helper.m_OnErrorDelegate.Equals(value))) {
                                        this.m_aEventSinkHelpers.RemoveAt(pos);
                                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                        // As above, count is the size before removal, so only
                                        // removing the very last sink releases the connection
                                        // point.
                                        if ((1 < count)) {
                                            break;
                                        }
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                        break;
                                    }
                                    pos = (pos + 1);
                                } while ((pos < count));
                            }
                        }
                    }
                }
            }
        }

        public IJiQiEvents_EventProvider(object obj) {
            // The cast throws InvalidCastException for an object without
            // IConnectionPointContainer. The connection point itself is fetched lazily by Init.
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(obj));
        }

        /// <summary>
        ///  释放资源
        /// </summary>
        public void Dispose() {
            // Both fields are passed by reference, so EventProviderHelper.Release can change the
            // provider's own fields rather than copies.
            EventProviderHelper.Release(ref m_ConnectionPoint, ref m_aEventSinkHelpers);
            System.GC.SuppressFinalize(this);
        }
    }
}
