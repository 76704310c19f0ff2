namespace velrilia
{
    using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

internal sealed partial class IFontEvents_EventProvider : IFontEvents_Event, IDisposable
{
    // IConnectionPointContainer object that the client passes
    // to the event provider class
    private IConnectionPointContainer m_ConnectionPointContainer;
    // Array containing helper classes
    private ArrayList m_aEventSinkHelpers;
    // IConnectionPoint object created by the event provider class
    private IConnectionPoint m_ConnectionPoint;


    // Method to initialize object
    private void Init()
    {
        // Only an add accessor calls this, holding the lock while no connection point exists, so
        // the point found here is shared by all handlers until the last one goes.
        IConnectionPoint tmp = null;
        // Get event interface Guid
        Guid tmpGuid = new Guid(new byte[] { 187, 7, 198, 104, 113, 51, 8, 79, 149, 109,
            73, 117, 243, 205, 57, 99 });
        // Should this throw, m_ConnectionPoint remains null and no list exists, so the next add
        // repeats the lookup.
        m_ConnectionPointContainer.FindConnectionPoint(ref tmpGuid, out tmp);
        m_ConnectionPoint = tmp;

        // Create an array to contain the helper objects
        m_aEventSinkHelpers = new ArrayList();
    }
    // IFontEvents_Event.OnProgress Event

    public event IFontEvents_OnProgressEventHandler OnProgress
    {
        add
        {
            // Declare a new instance of the Helper class
            IFontEvents_SinkHelper Helper;
            int cookie;
            bool lockTaken = false;

            try
            {
                // All accessors of all three events lock this object, so the shared list and
                // connection point are changed by one caller at a time; lockTaken guards the exit
                // in finally.
                Monitor.Enter(this, ref lockTaken);

                // Create connection point if not already made
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                // A separate sink per handler gives each one its own cookie, which remove later
                // passes to Unadvise.
                Helper = new IFontEvents_SinkHelper();
                // Add the helper to the connectionpoint
                m_ConnectionPoint.Advise(Helper, out cookie);

                // Recorded only after Advise returns, so a failed Advise leaves the list without a
                // helper it cannot unadvise.
                Helper.m_dwCookie = cookie;
                // Obtains user supplied delegate
                Helper.m_OnProgressDelegate = value;
                // Add the helper class to the helper array
                m_aEventSinkHelpers.Add(Helper);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }
        }

        remove
        {
            int i, j;
            IFontEvents_SinkHelper Helper;
            bool lockTaken = false;

            try
            {
                Monitor.Enter(this, ref lockTaken);
                // Null until the first add and again after the last remove; the call is then a
                // no-op.
                if (m_aEventSinkHelpers != null)
                {
                    // Measured before RemoveAt, so j == 1 means the list is left empty by this
                    // removal.
                    j = m_aEventSinkHelpers.Count;
                    for (i = 0; i < j; i++)
                    {
                        // locate user defined delegate in local array of delegates
                        Helper = (IFontEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // A null or unregistered handler is ignored. Removing a delegate added
                        // twice takes out one helper per call, the first that matches.
                        if ((Helper.m_OnProgressDelegate != null) &&
                            (Helper.m_OnProgressDelegate.Equals(value)))
                        {
                            // Remove appropriate helper object
                            m_aEventSinkHelpers.RemoveAt(i);

                            // Unadvise the connection
                            m_ConnectionPoint.Unadvise(Helper.m_dwCookie);

                            // Release the connection point when the last helper is gone
                            if (j == 1)
                            {
                                // No handlers remain, so the connection point is released and both
                                // fields reset; the next add starts again with Init and Advise.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            // Ending the loop right after RemoveAt keeps i within the now shorter
                            // list.
                            break;
                        }
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }
        }
    }
    // IFontEvents_Event.OnComplete Event

    public event IFontEvents_OnCompleteEventHandler OnComplete
    {
        add
        {
            // Declare a new instance of the Helper class
            IFontEvents_SinkHelper Helper;
            int cookie;
            bool lockTaken = false;

            try
            {
                // Shares the lock with the other events because they use the same helper list and
                // connection point.
                Monitor.Enter(this, ref lockTaken);

                // Create connection point if not already made
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                Helper = new IFontEvents_SinkHelper();
                // Add the helper to the connectionpoint
                m_ConnectionPoint.Advise(Helper, out cookie);

                Helper.m_dwCookie = cookie;
                // Obtains user supplied delegate
                Helper.m_OnCompleteDelegate = value;
                // Add the helper class to the helper array
                m_aEventSinkHelpers.Add(Helper);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }
        }

        remove
        {
            int i, j;
            IFontEvents_SinkHelper Helper;
            bool lockTaken = false;

            try
            {
                Monitor.Enter(this, ref lockTaken);
                if (m_aEventSinkHelpers != null)
                {
                    j = m_aEventSinkHelpers.Count;
                    for (i = 0; i < j; i++)
                    {
                        // locate user defined delegate in local array of delegates
                        Helper = (IFontEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((Helper.m_OnCompleteDelegate != null) &&
                            (Helper.m_OnCompleteDelegate.Equals(value)))
                        {
                            // Remove appropriate helper object
                            m_aEventSinkHelpers.RemoveAt(i);

                            // Unadvise the connection
                            m_ConnectionPoint.Unadvise(Helper.m_dwCookie);

                            // Release the connection point when the last helper is gone
                            if (j == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }
        }
    }
    // IFontEvents_Event.OnError Event

    public event IFontEvents_OnErrorEventHandler OnError
    {
        add
        {
            // Declare a new instance of the Helper class
            IFontEvents_SinkHelper Helper;
            int cookie;
            bool lockTaken = false;

            try
            {
                Monitor.Enter(this, ref lockTaken);

                // Create connection point if not already made
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                Helper = new IFontEvents_SinkHelper();
                // Add the helper to the connectionpoint
                m_ConnectionPoint.Advise(Helper, out cookie);

                Helper.m_dwCookie = cookie;
                // Obtains user supplied delegate
                Helper.m_OnErrorDelegate = value;
                // Add the helper class to the helper array
                m_aEventSinkHelpers.Add(Helper);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }
        }

        remove
        {
            int i, j;
            IFontEvents_SinkHelper Helper;
            bool lockTaken = false;

            try
            {
                Monitor.Enter(this, ref lockTaken);
                if (m_aEventSinkHelpers != null)
                {
                    j = m_aEventSinkHelpers.Count;
                    for (i = 0; i < j; i++)
                    {
                        // locate user defined delegate in local array of delegates
                        Helper = (IFontEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Only sinks added through OnError carry this delegate, so handlers of the
                        // other two events cannot match.
                        if ((Helper.m_OnErrorDelegate != null) &&
                            (Helper.m_OnErrorDelegate.Equals(value)))
                        {
                            // Remove appropriate helper object
                            m_aEventSinkHelpers.RemoveAt(i);

                            // Unadvise the connection
                            m_ConnectionPoint.Unadvise(Helper.m_dwCookie);

                            // Release the connection point when the last helper is gone
                            if (j == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }
        }
    }
    // Constructor that takes an object and tries to 
    // cast it to IConnectionPointContainer

    public IFontEvents_EventProvider(Object objPoint)
    {
        // InvalidCastException here if the object lacks IConnectionPointContainer; null gets
        // through and fails later, inside Init on the first add.
        m_ConnectionPointContainer = (IConnectionPointContainer)objPoint;
    }
    // IDispose method

    public void Dispose()
    {
        EventProviderHelper.Release(ref m_ConnectionPoint, ref m_aEventSinkHelpers);
        System.GC.SuppressFinalize(this);
    }
}
}
