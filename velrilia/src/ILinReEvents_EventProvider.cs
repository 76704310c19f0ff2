/*
 * Routes events from a COM object's outgoing event interface to managed delegates through the
 * standard connection-point mechanism. The constructor only stores the object as an
 * IConnectionPointContainer. The first add_ call runs Init, which finds the connection point and
 * creates the sink list. Each add_ call then advises a new sink helper carrying one delegate. Each
 * remove_ call unadvises the first matching helper, and the connection point is released once the
 * list empties. The add_ and remove_ methods share the connection point and the list, and
 * serialize on the instance lock.
 */
namespace velrilia
{
    internal sealed partial class ILinReEvents_EventProvider : ILinReEvents_Event, System.IDisposable
    {
        /// <summary>
        /// Source of the connection point; set by the constructor and read only in Init.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Holds one sink helper per subscription across all three events; null before the first
        /// add_ and again after the last helper is removed.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Null means not connected yet or already released; every add_ method checks this field to
        /// decide whether Init must run.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCPOut = null;
            // Interface ID of the event interface whose connection point is requested, built from
            // its 16 raw bytes.
            System.Guid tmp_guid = new System.Guid(new byte[]{
        0xa0,
        0x7a,
        0x20,
        0xc1,
        0xdf,
        0xa6,
        0x77,
        0x4c,
        0x8b,
        0xdd,
        0x7b,
        0x21,
        0x1c,
        0xb5,
        0xd1,
        0x64});
            // If the container has no connection point for this ID, the call throws and
            // m_ConnectionPoint stays null, so a later add_ tries Init again.
            m_ConnectionPointContainer.FindConnectionPoint(ref tmp_guid, out pCPOut);
            m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)(pCPOut);
            // Starts a fresh empty list; Init runs only while m_ConnectionPoint is null, so no
            // live helpers are dropped here.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        // Delegates for OnProgress
        public void add_OnProgress(ILinReEvents_OnProgressEventHandler pDelegate)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                // Every subscription gets its own helper and its own Advise, so two handlers mean
                // two separate connections with two cookies.
                ILinReEvents_SinkHelper pSinkHelper = new ILinReEvents_SinkHelper();
                int cookie = new int();
                // If Advise throws, the helper never reaches the list, so remove_ has no stale
                // entry to unadvise.
                m_ConnectionPoint.Advise(pSinkHelper, out cookie);
                // The cookie is the only key Unadvise accepts, so the helper keeps it for the
                // matching remove_ call.
                pSinkHelper.m_dwCookie = cookie;
                pSinkHelper.m_OnProgressDelegate = pDelegate;
                m_aEventSinkHelpers.Add(pSinkHelper);
            }
        }

        /// <summary>
        /// Removes only the first helper whose OnProgress delegate equals pDelegate, so a handler
        /// added twice needs two calls; an unknown handler or a call before any add_ does nothing.
        /// </summary>
        public void remove_OnProgress(ILinReEvents_OnProgressEventHandler pDelegate)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // cnt is the count before removal, so cnt == 1 below means the list has just
                    // become empty.
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        ILinReEvents_SinkHelper pSinkHelper = (ILinReEvents_SinkHelper)m_aEventSinkHelpers[index];
                        // Delegate equality compares target and method, so a separately created
                        // delegate for the same method and target also matches; helpers with no
                        // OnProgress delegate are skipped.
                        if ((pSinkHelper.m_OnProgressDelegate != null) && (pSinkHelper.m_OnProgressDelegate.Equals(pDelegate)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(pSinkHelper.m_dwCookie);
                            // Example: with one OnProgress and one OnError helper, removing the
                            // OnProgress handler sees cnt 2 and keeps the connection; removing the
                            // OnError handler afterwards sees cnt 1 and releases it.
                            if (cnt == 1)
                            {
                                // Both fields end up null, so the next add_ for any event runs
                                // Init and reconnects.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            // Leaving right after RemoveAt also keeps index from reading past the
                            // shortened list.
                            break;
                        }
                    }
                }
            }
        }

        // Delegates for Complete
        public void add_OnComplete(ILinReEvents_OnCompleteEventHandler pDelegate)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                ILinReEvents_SinkHelper pSinkHelper = new ILinReEvents_SinkHelper();
                int cookie = new int();
                m_ConnectionPoint.Advise(pSinkHelper, out cookie);
                pSinkHelper.m_dwCookie = cookie;
                pSinkHelper.m_OnCompleteDelegate = pDelegate;
                m_aEventSinkHelpers.Add(pSinkHelper);
            }
        }

        /// <summary>
        /// Same scan as remove_OnProgress but matched on m_OnCompleteDelegate; the release happens
        /// when the last helper of any event goes.
        /// </summary>
        public void remove_OnComplete(ILinReEvents_OnCompleteEventHandler pDelegate)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        ILinReEvents_SinkHelper pSinkHelper = (ILinReEvents_SinkHelper)m_aEventSinkHelpers[index];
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

        // Delegates for Error
        public void add_OnError(ILinReEvents_OnErrorEventHandler pDelegate)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                ILinReEvents_SinkHelper pSinkHelper = new ILinReEvents_SinkHelper();
                int cookie = new int();
                m_ConnectionPoint.Advise(pSinkHelper, out cookie);
                pSinkHelper.m_dwCookie = cookie;
                pSinkHelper.m_OnErrorDelegate = pDelegate;
                m_aEventSinkHelpers.Add(pSinkHelper);
            }
        }

        /// <summary>
        /// Matches on m_OnErrorDelegate; removing the only remaining helper releases the shared
        /// connection point for all events.
        /// </summary>
        public void remove_OnError(ILinReEvents_OnErrorEventHandler pDelegate)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        ILinReEvents_SinkHelper pSinkHelper = (ILinReEvents_SinkHelper)m_aEventSinkHelpers[index];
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
        /// IConnectionPointContainer; nothing is connected until the first add_.
        /// </summary>
        public ILinReEvents_EventProvider(object pConnectionPointCont)
        {
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)pConnectionPointCont;
        }

        /// <summary>
        /// Disconnects every sink and releases the connection point.
        /// </summary>
        public void Dispose()
        {
            // Both fields are passed by reference so the helper can replace them in place.
            EventProviderHelper.Release(ref m_ConnectionPoint, ref m_aEventSinkHelpers);
            // Tells the runtime not to run a finalizer for this instance once it is disposed.
            System.GC.SuppressFinalize(this);
        }
    }
}
