/*
 * Connects a COM object's outgoing event interface to managed delegates through the COM
 * connection-point protocol. Construction stores the object as an IConnectionPointContainer.
 * Connection is deferred until the first add_ call, which runs Init to find the connection point
 * and start the sink list. Each add_ advises its own sink helper holding one delegate. Each
 * remove_ unadvises the first helper whose delegate matches and releases the connection point when
 * no helpers remain. All add_ and remove_ methods lock the instance and share the same two fields.
 */
namespace velrilia
{
    internal sealed partial class IReceiptEvents_EventProvider : IReceiptEvents_Event, System.IDisposable
    {
        /// <summary>
        /// Kept from the constructor and only used by Init to look up the connection point.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Sink helpers for every current subscription, whichever event they belong to; null until
        /// the first add_ and after the last remove_.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// A null value tells the add_ methods that Init has to run before advising.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCPOut = null;
            // The event interface's ID, assembled from 16 raw bytes and passed to
            // FindConnectionPoint.
            System.Guid tmp_guid = new System.Guid(new byte[]{
        0x71,
        0xc7,
        0x9f,
        0x83,
        0xb5,
        0x69,
        0x16,
        0x40,
        0x80,
        0x29,
        0x27,
        0x6f,
        0x2e,
        0xfb,
        0x18,
        0x2d});
            // A failed lookup throws before either field is assigned, so the provider stays
            // unconnected and the next add_ retries.
            m_ConnectionPointContainer.FindConnectionPoint(ref tmp_guid, out pCPOut);
            m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)(pCPOut);
            // Safe to start a new list here because Init is only reached while m_ConnectionPoint
            // is null.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        // Delegates for OnProgress
        public void add_OnProgress(IReceiptEvents_OnProgressEventHandler pDelegate)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                // One helper per handler: the same delegate added twice gets two helpers and two
                // Advise calls.
                IReceiptEvents_SinkHelper pSinkHelper = new IReceiptEvents_SinkHelper();
                int cookie = new int();
                // The helper is stored only after Advise returns, so an Advise failure leaves the
                // list unchanged.
                m_ConnectionPoint.Advise(pSinkHelper, out cookie);
                // Stored so the matching remove_ can pass it to Unadvise; it is the only link to
                // this connection.
                pSinkHelper.m_dwCookie = cookie;
                pSinkHelper.m_OnProgressDelegate = pDelegate;
                m_aEventSinkHelpers.Add(pSinkHelper);
            }
        }

        /// <summary>
        /// Finds the first helper whose OnProgress delegate equals pDelegate and disconnects only
        /// that one; no match or a null list leaves everything as it was.
        /// </summary>
        public void remove_OnProgress(IReceiptEvents_OnProgressEventHandler pDelegate)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Taken before RemoveAt, so it still counts the helper being removed.
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        IReceiptEvents_SinkHelper pSinkHelper = (IReceiptEvents_SinkHelper)m_aEventSinkHelpers[index];
                        // Equality for delegates compares method and target, not reference;
                        // helpers whose OnProgress delegate is null are passed over.
                        if ((pSinkHelper.m_OnProgressDelegate != null) && (pSinkHelper.m_OnProgressDelegate.Equals(pDelegate)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(pSinkHelper.m_dwCookie);
                            // cnt == 1 means the list is now empty. Example: with helpers for
                            // OnProgress and OnComplete, the first removal sees 2 and keeps the
                            // connection point, the second sees 1 and releases it.
                            if (cnt == 1)
                            {
                                // After the release both fields are null, and a later add_ for any
                                // event reconnects through Init.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            // Stopping after the first match also prevents index from passing the
                            // shortened list.
                            break;
                        }
                    }
                }
            }
        }

        // Delegates for Complete
        public void add_OnComplete(IReceiptEvents_OnCompleteEventHandler pDelegate)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                IReceiptEvents_SinkHelper pSinkHelper = new IReceiptEvents_SinkHelper();
                int cookie = new int();
                m_ConnectionPoint.Advise(pSinkHelper, out cookie);
                pSinkHelper.m_dwCookie = cookie;
                pSinkHelper.m_OnCompleteDelegate = pDelegate;
                m_aEventSinkHelpers.Add(pSinkHelper);
            }
        }

        /// <summary>
        /// Same pattern matched on m_OnCompleteDelegate; because the list is shared, this releases
        /// the connection only if no helpers for any event remain.
        /// </summary>
        public void remove_OnComplete(IReceiptEvents_OnCompleteEventHandler pDelegate)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        IReceiptEvents_SinkHelper pSinkHelper = (IReceiptEvents_SinkHelper)m_aEventSinkHelpers[index];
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
        public void add_OnError(IReceiptEvents_OnErrorEventHandler pDelegate)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                IReceiptEvents_SinkHelper pSinkHelper = new IReceiptEvents_SinkHelper();
                int cookie = new int();
                m_ConnectionPoint.Advise(pSinkHelper, out cookie);
                pSinkHelper.m_dwCookie = cookie;
                pSinkHelper.m_OnErrorDelegate = pDelegate;
                m_aEventSinkHelpers.Add(pSinkHelper);
            }
        }

        /// <summary>
        /// Matched on m_OnErrorDelegate; the connection point is released whenever the removed
        /// helper was the last one in the shared list.
        /// </summary>
        public void remove_OnError(IReceiptEvents_OnErrorEventHandler pDelegate)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        IReceiptEvents_SinkHelper pSinkHelper = (IReceiptEvents_SinkHelper)m_aEventSinkHelpers[index];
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
        /// Throws InvalidCastException when the object lacks IConnectionPointContainer; no
        /// connection point is requested here.
        /// </summary>
        public IReceiptEvents_EventProvider(object pConnectionPointCont)
        {
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)pConnectionPointCont;
        }

        /// <summary>
        /// Disconnects every sink and releases the connection point.
        /// </summary>
        public void Dispose()
        {
            // Passed by reference so the helper can reset the fields directly.
            EventProviderHelper.Release(ref m_ConnectionPoint, ref m_aEventSinkHelpers);
            // Tells the runtime not to run a finalizer for this instance once it is disposed.
            System.GC.SuppressFinalize(this);
        }
    }
}
