/*
 * Exposes the ITTaretableEvents connection-point events as .NET add and remove methods for
 * OnProgress, OnComplete and OnError. Each add wraps the handler in its own
 * ITTaretableEvents_SinkHelper, advises it on the connection point and stores it with its cookie;
 * each remove finds the first helper whose delegate for that event equals the handler, unadvises
 * it and releases the connection point once none remain. m_ConnectionPoint and m_aEventSinkHelpers
 * are created together by Init and nulled together on the last removal, and every add and remove
 * holds the instance's monitor while touching them.
 */
namespace velrilia
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security;
    using System.Security.Permissions;
    using System.Threading;

    [ComVisible(false)]
    internal sealed partial class ITTaretableEvents_EventProvider : ITTaretableEvents_Event, IDisposable
    {
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Helpers currently advised, one per added handler, in add order; null until the first add
        /// and again after the last removal.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means not initialized; the add methods test this field to decide whether to call
        /// Init.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            IConnectionPoint pConnectionPoint = null;
            // Identifier of the outgoing event interface whose connection point is requested.
            Guid iIDSource = new Guid(new byte[] { 
                0xb8, 10, 0xd3, 0x47, 0x34, 0x2e, 0x3e, 0x4c, 0x84, 0xc0, 0x3a, 230, 0xed, 0xa1, 170, 120
             });
            this.m_ConnectionPointContainer.FindConnectionPoint(ref iIDSource, out pConnectionPoint);
            this.m_ConnectionPoint = pConnectionPoint;
            // Created alongside the connection point, so that after Init both fields are set.
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// The caller must hold unmanaged-code permission under code access security.
        /// </summary>
        [SecurityCritical]
        [SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.UnmanagedCode)]
        public void add_OnProgress(ITTaretableEvents_OnProgressEventHandler handler)
        {
            ITTaretableEvents_SinkHelper helper;
            int num;
            // flag tells the finally block whether Monitor.Enter actually took the lock, so Exit
            // runs only for a held lock even if an exception interrupts Enter.
            bool flag = false;
            try
            {
                Monitor.Enter(this, ref flag);
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                helper = new ITTaretableEvents_SinkHelper();
                num = 0;
                // Advise returns the cookie for this helper; if it throws, the finally block still
                // releases the lock and the helper is never listed.
                this.m_ConnectionPoint.Advise(helper, out num);
                helper.m_dwCookie = num;
                // Only the OnProgress delegate is set, so this helper ignores OnComplete and
                // OnError calls from the source.
                helper.m_OnProgressDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                if (flag)
                {
                    Monitor.Exit(this);
                }
            }
        }

        [SecurityCritical]
        [SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.UnmanagedCode)]
        public void add_OnComplete(ITTaretableEvents_OnCompleteEventHandler handler)
        {
            ITTaretableEvents_SinkHelper helper;
            int num;
            bool flag = false;
            try
            {
                Monitor.Enter(this, ref flag);
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                helper = new ITTaretableEvents_SinkHelper();
                num = 0;
                this.m_ConnectionPoint.Advise(helper, out num);
                helper.m_dwCookie = num;
                // Same steps as add_OnProgress, but the helper carries only the completion
                // handler.
                helper.m_OnCompleteDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                if (flag)
                {
                    Monitor.Exit(this);
                }
            }
        }

        [SecurityCritical]
        [SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.UnmanagedCode)]
        public void add_OnError(ITTaretableEvents_OnErrorEventHandler handler)
        {
            ITTaretableEvents_SinkHelper helper;
            int num;
            bool flag = false;
            try
            {
                Monitor.Enter(this, ref flag);
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                helper = new ITTaretableEvents_SinkHelper();
                num = 0;
                this.m_ConnectionPoint.Advise(helper, out num);
                helper.m_dwCookie = num;
                // Error handlers get a helper of their own as well; a handler added for all three
                // events ends up in three helpers with three cookies.
                helper.m_OnErrorDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                if (flag)
                {
                    Monitor.Exit(this);
                }
            }
        }

        [SecurityCritical]
        [SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.UnmanagedCode)]
        public void remove_OnComplete(ITTaretableEvents_OnCompleteEventHandler handler)
        {
            bool flag = false;
            try
            {
                Monitor.Enter(this, ref flag);
                if (this.m_aEventSinkHelpers != null)
                {
                    // count is taken before RemoveAt, so count <= 1 below means the list has just
                    // become empty.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        ITTaretableEvents_SinkHelper helper = (ITTaretableEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        // Delegates are equal when target and method match, so removal needs an
                        // equivalent delegate, not the same instance; a handler added twice needs
                        // two removals.
                        if (((null != helper.m_OnCompleteDelegate) && helper.m_OnCompleteDelegate.Equals(handler)) == true)
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // Example: with one helper left, count is 1, so the connection point
                            // is released and both fields are nulled; the next add calls Init
                            // again and creates a new list. With count 3 the other two helpers
                            // stay advised.
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                if (flag)
                {
                    Monitor.Exit(this);
                }
            }
        }

        [SecurityCritical]
        [SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.UnmanagedCode)]
        public void remove_OnError(ITTaretableEvents_OnErrorEventHandler handler)
        {
            bool flag = false;
            try
            {
                Monitor.Enter(this, ref flag);
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        ITTaretableEvents_SinkHelper helper = (ITTaretableEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        // Matches only helpers created by add_OnError; helpers for other events
                        // have a null error delegate and are skipped.
                        if (((null != helper.m_OnErrorDelegate) && helper.m_OnErrorDelegate.Equals(handler)) == true)
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                if (flag)
                {
                    Monitor.Exit(this);
                }
            }
        }

        [SecurityCritical]
        [SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.UnmanagedCode)]
        public void remove_OnProgress(ITTaretableEvents_OnProgressEventHandler handler)
        {
            bool flag = false;
            try
            {
                Monitor.Enter(this, ref flag);
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        ITTaretableEvents_SinkHelper helper = (ITTaretableEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if (((null != helper.m_OnProgressDelegate) && helper.m_OnProgressDelegate.Equals(handler)) == true)
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                if (flag)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException when the source does not implement
        /// IConnectionPointContainer, so a bad source fails here rather than on the first add.
        /// </summary>
        public ITTaretableEvents_EventProvider(object eventSource)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer) eventSource;
        }

        /// <summary>
        /// Passes both fields by reference so EventProviderHelper.Release can update them in place;
        /// SuppressFinalize then stops any finalizer from running for this instance.
        /// </summary>
        public void Dispose()
        {
            EventProviderHelper.Release(ref m_ConnectionPoint, ref m_aEventSinkHelpers);
            GC.SuppressFinalize(this);
        }
    }
}
