/*
 * Lets .NET code subscribe delegates to events raised by a COM object through its connection
 * point. The constructor only stores the object as an IConnectionPointContainer. The first add_
 * call runs Init, which looks up the connection point and creates the sink list. Each add_ creates
 * a separate IDayReEvents_SinkHelper holding one delegate, advises it and keeps the returned
 * cookie. Each remove_ finds the first sink holding an equal delegate, unadvises it, and releases
 * the connection point when the last sink goes, so a later add_ starts over. All access to the
 * shared fields happens under a lock on this instance.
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
    internal sealed partial class IDayReEvents_EventProvider : IDayReEvents_Event, IDisposable
    {
        /// <summary>
        /// Set once by the constructor and used only by Init to locate the connection point.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one sink per subscribed delegate, in subscription order. It is null before the
        /// first add_ and again after the last remove_.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null until Init runs and again after the last sink is removed. The add_ methods use this
        /// null state to decide whether to run Init.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Must run under the lock held by an add_ caller. If FindConnectionPoint throws, neither
        /// field is set, so the next add_ tries again.
        /// </summary>
        private void Init()
        {
            IConnectionPoint pConnectionPoint = null;
            // The interface ID of the outgoing event interface whose connection point is requested
            // from the container.
            Guid iIDSource = new Guid(new byte[] { 
                0xd4, 0xa3, 0xef, 0x71, 0xb5, 110, 0xb6, 0x47, 0xa4, 0x2b, 0x1d, 0xa5, 0x49, 0x7f, 0x8b, 70
             });
            this.m_ConnectionPointContainer.FindConnectionPoint(ref iIDSource, out pConnectionPoint);
            this.m_ConnectionPoint = pConnectionPoint;
            this.m_aEventSinkHelpers = new ArrayList();
        }

        [SecurityCritical]
        [SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.UnmanagedCode)]
        public void add_OnProgress(IDayReEvents_OnProgressEventHandler handler)
        {
            IDayReEvents_SinkHelper helper;
            int num;
            bool flag = false;
            try
            {
                // The overload with a ref flag sets flag only once the lock is actually held, so
                // the finally block never exits a monitor this thread did not enter.
                Monitor.Enter(this, ref flag);
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                // Every subscription gets its own sink and its own Advise cookie. The COM source
                // calls every advised sink for every event, and each sink forwards only the one
                // delegate set on it. For example, two OnProgress handlers give two sinks, and
                // each progress event reaches both.
                helper = new IDayReEvents_SinkHelper();
                num = 0;
                // If Advise throws, the sink is never stored, so the list and connection point
                // stay as they were and the lock is still released by finally.
                this.m_ConnectionPoint.Advise(helper, out num);
                helper.m_dwCookie = num;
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
        public void add_OnComplete(IDayReEvents_OnCompleteEventHandler handler)
        {
            IDayReEvents_SinkHelper helper;
            int num;
            bool flag = false;
            try
            {
                Monitor.Enter(this, ref flag);
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                // Same flow as add_OnProgress, but only m_OnCompleteDelegate is set, so this sink
                // ignores progress and error callbacks.
                helper = new IDayReEvents_SinkHelper();
                num = 0;
                this.m_ConnectionPoint.Advise(helper, out num);
                helper.m_dwCookie = num;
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
        public void add_OnError(IDayReEvents_OnErrorEventHandler handler)
        {
            IDayReEvents_SinkHelper helper;
            int num;
            bool flag = false;
            try
            {
                Monitor.Enter(this, ref flag);
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                helper = new IDayReEvents_SinkHelper();
                num = 0;
                this.m_ConnectionPoint.Advise(helper, out num);
                helper.m_dwCookie = num;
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
        public void remove_OnComplete(IDayReEvents_OnCompleteEventHandler handler)
        {
            bool flag = false;
            try
            {
                Monitor.Enter(this, ref flag);
                // A null list means nothing is subscribed, so the call does nothing.
                if (this.m_aEventSinkHelpers != null)
                {
                    // count is read before the removal. A value of 1 therefore means the list has
                    // just become empty.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        IDayReEvents_SinkHelper helper = (IDayReEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        // Matching uses Delegate.Equals, so only a delegate with the same target
                        // and method matches. A null handler matches nothing. The loop stops at
                        // the first match, so a handler added twice needs two removes.
                        if (((null != helper.m_OnCompleteDelegate) && helper.m_OnCompleteDelegate.Equals(handler)) == true)
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // The sink's cookie identifies its advise connection, so Unadvise
                            // stops the COM source from calling this sink.
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // Example: after adding OnProgress and OnError, removing OnError sees
                            // count 2 and keeps the connection point. Removing OnProgress then
                            // sees count 1, so the connection point is released and both fields
                            // are nulled, and the next add_ runs Init again.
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
        public void remove_OnError(IDayReEvents_OnErrorEventHandler handler)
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
                        IDayReEvents_SinkHelper helper = (IDayReEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        // Identical to remove_OnComplete except that it matches sinks on
                        // m_OnErrorDelegate. Sinks holding other event types are skipped even if
                        // they hold the same delegate object.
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
        public void remove_OnProgress(IDayReEvents_OnProgressEventHandler handler)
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
                        IDayReEvents_SinkHelper helper = (IDayReEvents_SinkHelper) this.m_aEventSinkHelpers[i];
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
        /// The cast queries the COM object for IConnectionPointContainer and throws
        /// InvalidCastException if it lacks that interface. No connection is made until the first
        /// add_.
        /// </summary>
        public IDayReEvents_EventProvider(object eventSource)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer) eventSource;
        }

        public void Dispose()
        {
            // Both fields are passed by ref, so Release can reset this object's own fields.
            EventProviderHelper.Release(ref m_ConnectionPoint, ref m_aEventSinkHelpers);
            GC.SuppressFinalize(this);
        }
    }
}
