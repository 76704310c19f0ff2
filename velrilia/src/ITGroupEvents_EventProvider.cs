/*
 * Exposes ITGroupEvents as ordinary .NET events whose add and remove accessors manage COM
 * connection-point subscriptions. The first add of any kind finds the connection point through the
 * container given to the constructor. Each add then creates an ITGroupEvents_SinkHelper carrying
 * only that handler, advises it and appends it to a shared list. Remove finds the first helper
 * whose delegate of that kind equals the handler and unadvises it. If that was the last helper, it
 * releases the connection point and clears both fields. All accessors lock on this, so the list
 * and the connection point change together.
 */
namespace velrilia {
    using System.Runtime.InteropServices;
    using System.Collections;
    using System.ComponentModel;
    using System;

    /// <summary>
    ///ITGroupEvents_EventProvider 类
    /// 实现指定 coclass 源接口的连接点。
    ///</summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed partial class ITGroupEvents_EventProvider : velrilia.ITGroupEvents_Event, System.IDisposable {
        /// <summary>
        /// Source object, cast once in the constructor. Only Init uses it, to look up the
        /// connection point.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Sink helpers in subscription order, one per attached handler of any kind. It is null
        /// whenever m_ConnectionPoint is null.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Shared by all three events. Init creates it lazily, and it is released when the last
        /// handler is removed.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pLocalConnectionPoint = null;
            // IID, given as 16 bytes, of the outgoing interface whose connection point is
            // requested.
            System.Guid pInterfaceID = new Guid(new byte[]{116,8,148,108,244,164,81,78,163,107,231,227,247,237,199,103});
            // If the lookup throws, m_ConnectionPoint stays null and the next add tries again.
            m_ConnectionPointContainer.FindConnectionPoint(ref pInterfaceID, out pLocalConnectionPoint);
            m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(pLocalConnectionPoint));
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
		/// <summary>
		/// 将处理程序添加到 OnProgress 事件
		/// </summary>
        public event velrilia.ITGroupEvents_OnProgressEventHandler OnProgress
        {
            add
            {
                // Locking on this serialises this accessor with every other add and remove on the
                // same provider, including those of the other two events.
                lock(this) {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    // A separate helper per handler gives each one its own cookie. Adding one
                    // delegate twice makes it fire twice per event.
                    velrilia.ITGroupEvents_SinkHelper pSink = new velrilia.ITGroupEvents_SinkHelper();
                    int pCookie = 0;
                    // If Advise throws, the helper is not stored and the list stays unchanged.
                    this.m_ConnectionPoint.Advise(pSink, out pCookie);
                    pSink.m_dwCookie = pCookie;
                    // Only this slot is filled, so the helper passes on OnProgress calls and drops
                    // the others.
                    pSink.m_OnProgressDelegate = value;
                    this.m_aEventSinkHelpers.Add(pSink);
                }
            }
            remove
            {
                lock(this) {
                    // A null list means nothing is subscribed, so the remove does nothing.
                    if ((this.m_aEventSinkHelpers != null)) {
                        // This is the size before removal. The check below keeps the do-while from
                        // reading index 0 of an empty list.
                        int count = this.m_aEventSinkHelpers.Count;
                        int pos = 0;
                        if ((0 < count)) {
                            {
                                velrilia.ITGroupEvents_SinkHelper helper;
                                do {
                                    helper = ((velrilia.ITGroupEvents_SinkHelper)(this.m_aEventSinkHelpers[pos]));
                                    // Delegate Equals compares target and method. Helpers created
                                    // for other events hold null here and are skipped.
                                    if (((null != helper.m_OnProgressDelegate) 
                                                && helper.m_OnProgressDelegate.Equals(value))) {
                                        // The helper is removed first and the loop breaks right
                                        // after, so the shifted indices are never read with the
                                        // old count.
                                        this.m_aEventSinkHelpers.RemoveAt(pos);
                                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                        // 1 < count means other helpers, of any event kind,
                                        // remain, so the shared connection point is kept. Example:
                                        // count 3 before removal leaves 2 helpers and breaks here.
                                        // Count 1 leaves none and falls through to the release.
                                        if ((1 < count)) {
                                            break;
                                        }
                                        // Releases the COM reference to the connection point.
                                        // Nulling both fields lets a later add run Init again.
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                        break;
                                    }
                                    // No match at this index, so move on. If no helper matches,
                                    // the loop ends and nothing changes.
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
        public event velrilia.ITGroupEvents_OnCompleteEventHandler OnComplete
        {
            add
            {
                lock(this) {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    velrilia.ITGroupEvents_SinkHelper pSink = new velrilia.ITGroupEvents_SinkHelper();
                    int pCookie = 0;
                    this.m_ConnectionPoint.Advise(pSink, out pCookie);
                    pSink.m_dwCookie = pCookie;
                    // Same as OnProgress, but only the OnComplete slot is set.
                    pSink.m_OnCompleteDelegate = value;
                    this.m_aEventSinkHelpers.Add(pSink);
                }
            }
            remove
            {
                lock(this) {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int count = this.m_aEventSinkHelpers.Count;
                        int pos = 0;
                        if ((0 < count)) {
                            {
                                velrilia.ITGroupEvents_SinkHelper helper;
                                do {
                                    helper = ((velrilia.ITGroupEvents_SinkHelper)(this.m_aEventSinkHelpers[pos]));
                                    if (((null != helper.m_OnCompleteDelegate) 
                                                && helper.m_OnCompleteDelegate.Equals(value))) {
                                        this.m_aEventSinkHelpers.RemoveAt(pos);
                                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                        // count includes helpers of every kind. Removing the last
                                        // OnComplete handler keeps the connection point while
                                        // OnProgress or OnError handlers remain.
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
        public event velrilia.ITGroupEvents_OnErrorEventHandler OnError
        {
            add
            {
                lock(this) {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    velrilia.ITGroupEvents_SinkHelper pSink = new velrilia.ITGroupEvents_SinkHelper();
                    int pCookie = 0;
                    this.m_ConnectionPoint.Advise(pSink, out pCookie);
                    pSink.m_dwCookie = pCookie;
                    // OnError helpers share the same list and connection point as the other two
                    // events.
                    pSink.m_OnErrorDelegate = value;
                    this.m_aEventSinkHelpers.Add(pSink);
                }
            }
            remove
            {
                lock(this) {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int count = this.m_aEventSinkHelpers.Count;
                        int pos = 0;
                        if ((0 < count)) {
                            {
                                velrilia.ITGroupEvents_SinkHelper helper;
                                do {
                                    helper = ((velrilia.ITGroupEvents_SinkHelper)(this.m_aEventSinkHelpers[pos]));
                                    if (((null != helper.m_OnErrorDelegate) 
                                                && helper.m_OnErrorDelegate.Equals(value))) {
                                        // Only the first matching helper is removed per call, so a
                                        // handler added twice needs two removes.
                                        this.m_aEventSinkHelpers.RemoveAt(pos);
                                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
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

        public ITGroupEvents_EventProvider(object obj) {
            // The cast throws InvalidCastException when the object does not implement
            // IConnectionPointContainer. No connection point is fetched here.
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(obj));
        }

        /// <summary>
        ///  释放资源
        /// </summary>
        public void Dispose() {
            // Passes both fields by reference, so EventProviderHelper.Release works on this
            // instance's own fields rather than copies.
            EventProviderHelper.Release(ref m_ConnectionPoint, ref m_aEventSinkHelpers);
            System.GC.SuppressFinalize(this);
        }
    }
}
