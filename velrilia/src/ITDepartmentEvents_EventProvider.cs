/*
 * Delivers events from a COM object's outgoing event interface to managed delegates using COM
 * connection points. The constructor only keeps the object as an IConnectionPointContainer.
 * Connecting waits for the first add_ call, whose Init looks up the connection point and starts
 * the helper list. Each add_ then advises a separate sink helper that holds one delegate. Each
 * remove_ unadvises the first helper with an equal delegate, and the connection point is released
 * when the list becomes empty. All add_ and remove_ methods share the same fields and lock on the
 * instance.
 */
namespace velrilia
{
    internal sealed partial class ITDepartmentEvents_EventProvider : ITDepartmentEvents_Event, System.IDisposable
    {
        /// <summary>
        /// Assigned in the constructor; Init queries it for the event connection point.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Shared by all three events, one helper per subscription; null before any add_ and after
        /// the final remove_.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Null until Init succeeds and again after the last helper is removed; add_ methods test
        /// it before advising.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCPOut = null;
            // ID of the event interface to connect to, built from 16 raw bytes.
            System.Guid tmp_guid = new System.Guid(new byte[]{
        0xe,
        0x41,
        0x27,
        0xbe,
        0x20,
        0xdf,
        0x1f,
        0x41,
        0x88,
        0x21,
        0xc1,
        0xe2,
        0xf6,
        0xf5,
        0x31,
        0xfd});
            // Throws when the container has no such connection point; both fields stay as they
            // were, so a later add_ calls Init again.
            m_ConnectionPointContainer.FindConnectionPoint(ref tmp_guid, out pCPOut);
            m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)(pCPOut);
            // Init is reached only while m_ConnectionPoint is null, so a new list never replaces
            // live helpers.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        // Delegates for OnProgress
        public void add_OnProgress(ITDepartmentEvents_OnProgressEventHandler pDelegate)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                // Each call advises a fresh helper, so the same handler added twice gives two
                // connections and two cookies.
                ITDepartmentEvents_SinkHelper pSinkHelper = new ITDepartmentEvents_SinkHelper();
                int cookie = new int();
                // Nothing is added to the list if Advise throws, so remove_ never meets an entry
                // without a cookie.
                m_ConnectionPoint.Advise(pSinkHelper, out cookie);
                // Unadvise needs exactly this cookie, so it stays on the helper for the matching
                // remove_.
                pSinkHelper.m_dwCookie = cookie;
                pSinkHelper.m_OnProgressDelegate = pDelegate;
                m_aEventSinkHelpers.Add(pSinkHelper);
            }
        }

        /// <summary>
        /// Disconnects only the first helper whose OnProgress delegate equals pDelegate; nothing
        /// happens when there is no match or no list yet.
        /// </summary>
        public void remove_OnProgress(ITDepartmentEvents_OnProgressEventHandler pDelegate)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Counted before RemoveAt, so it includes the helper about to be removed.
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        ITDepartmentEvents_SinkHelper pSinkHelper = (ITDepartmentEvents_SinkHelper)m_aEventSinkHelpers[index];
                        // Delegates compare equal by target and method, so a newly built delegate
                        // for the same handler matches; helpers with a null OnProgress delegate
                        // are skipped.
                        if ((pSinkHelper.m_OnProgressDelegate != null) && (pSinkHelper.m_OnProgressDelegate.Equals(pDelegate)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(pSinkHelper.m_dwCookie);
                            // True only when the removed helper was the last one. Example: helpers
                            // for OnProgress and OnError give cnt 2 on the first removal, keeping
                            // the connection, and cnt 1 on the second, releasing it.
                            if (cnt == 1)
                            {
                                // Both fields become null, so the next add_ for any event goes
                                // through Init again.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            // Stopping after one match also keeps index within the shortened list.
                            break;
                        }
                    }
                }
            }
        }

        // Delegates for OnComplete
        public void add_OnComplete(ITDepartmentEvents_OnCompleteEventHandler pDelegate)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                ITDepartmentEvents_SinkHelper pSinkHelper = new ITDepartmentEvents_SinkHelper();
                int cookie = new int();
                m_ConnectionPoint.Advise(pSinkHelper, out cookie);
                pSinkHelper.m_dwCookie = cookie;
                pSinkHelper.m_OnCompleteDelegate = pDelegate;
                m_aEventSinkHelpers.Add(pSinkHelper);
            }
        }

        /// <summary>
        /// Same scan keyed on m_OnCompleteDelegate; since the list is shared, the connection is
        /// released only when no helper for any event is left.
        /// </summary>
        public void remove_OnComplete(ITDepartmentEvents_OnCompleteEventHandler pDelegate)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        ITDepartmentEvents_SinkHelper pSinkHelper = (ITDepartmentEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if ((pSinkHelper.m_OnCompleteDelegate != null) && (pSinkHelper.m_OnCompleteDelegate.Equals(pDelegate)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(pSinkHelper.m_dwCookie);
                            if (cnt == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Delegates for OnError
        public void add_OnError(ITDepartmentEvents_OnErrorEventHandler pDelegate)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                ITDepartmentEvents_SinkHelper pSinkHelper = new ITDepartmentEvents_SinkHelper();
                int cookie = new int();
                m_ConnectionPoint.Advise(pSinkHelper, out cookie);
                pSinkHelper.m_dwCookie = cookie;
                pSinkHelper.m_OnErrorDelegate = pDelegate;
                m_aEventSinkHelpers.Add(pSinkHelper);
            }
        }

        /// <summary>
        /// Keyed on m_OnErrorDelegate; removing the sole remaining helper releases the connection
        /// point used by all three events.
        /// </summary>
        public void remove_OnError(ITDepartmentEvents_OnErrorEventHandler pDelegate)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        ITDepartmentEvents_SinkHelper pSinkHelper = (ITDepartmentEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if ((pSinkHelper.m_OnErrorDelegate != null) && (pSinkHelper.m_OnErrorDelegate.Equals(pDelegate)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(pSinkHelper.m_dwCookie);
                            if (cnt == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if the object does not support
        /// IConnectionPointContainer; no connection is made yet.
        /// </summary>
        public ITDepartmentEvents_EventProvider(object pConnectionPointCont)
        {
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)pConnectionPointCont;
        }

        /// <summary>
        /// Disconnects every sink and releases the connection point.
        /// </summary>
        public void Dispose()
        {
            // Passes both fields by reference so the helper can update them in place.
            EventProviderHelper.Release(ref m_ConnectionPoint, ref m_aEventSinkHelpers);
            // Tells the runtime not to run a finalizer for this instance once it is disposed.
            System.GC.SuppressFinalize(this);
        }
    }
}
