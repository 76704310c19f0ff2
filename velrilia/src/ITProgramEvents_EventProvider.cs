namespace velrilia
{
    using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

internal sealed partial class ITProgramEvents_EventProvider : ITProgramEvents_Event, IDisposable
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
        // Reached only from an add accessor holding the lock with no connection point yet, so
        // every handler shares the point found here until the last is removed.
        IConnectionPoint tmp = null;
        // Get event interface Guid
        Guid tmpGuid = new Guid(new byte[] { 18, 130, 101, 38, 196, 78, 194, 66, 164, 88,
            189, 203, 12, 106, 85, 62 });
        // A throw here leaves m_ConnectionPoint null and the list uncreated, so a later add
        // retries the whole lookup.
        m_ConnectionPointContainer.FindConnectionPoint(ref tmpGuid, out tmp);
        m_ConnectionPoint = tmp;

        // Create an array to contain the helper objects
        m_aEventSinkHelpers = new ArrayList();
    }
    // ITProgramEvents_Event.OnProgress Event

    public event ITProgramEvents_OnProgressEventHandler OnProgress
    {
        add
        {
            // Declare a new instance of the Helper class
            ITProgramEvents_SinkHelper Helper;
            int cookie;
            bool lockTaken = false;

            try
            {
                // Every accessor locks this one object, keeping the shared list and connection
                // point consistent across events; lockTaken ensures finally exits only a lock that
                // was entered.
                Monitor.Enter(this, ref lockTaken);

                // Create connection point if not already made
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                // One sink and one cookie per handler, so each handler can be unadvised on its own
                // without touching the others.
                Helper = new ITProgramEvents_SinkHelper();
                // Add the helper to the connectionpoint
                m_ConnectionPoint.Advise(Helper, out cookie);

                // The cookie is recorded and the helper listed only once Advise has succeeded; a
                // failed Advise adds nothing to the list.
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
            ITProgramEvents_SinkHelper Helper;
            bool lockTaken = false;

            try
            {
                Monitor.Enter(this, ref lockTaken);
                // Null before the first add and after the last remove; removing a handler then has
                // no effect.
                if (m_aEventSinkHelpers != null)
                {
                    // The count before RemoveAt; j == 1 therefore means the list becomes empty
                    // with this removal.
                    j = m_aEventSinkHelpers.Count;
                    for (i = 0; i < j; i++)
                    {
                        // locate user defined delegate in local array of delegates
                        Helper = (ITProgramEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Null or unknown handlers match nothing. If one delegate was added twice,
                        // each call removes only the first matching helper.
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
                                // With no handlers left the connection point is released and both
                                // fields cleared, so the next add goes through Init and Advise
                                // again.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            // Leaving the loop at once avoids indexing past the end of the list
                            // that RemoveAt has shortened.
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
    // ITProgramEvents_Event.OnComplete Event

    public event ITProgramEvents_OnCompleteEventHandler OnComplete
    {
        add
        {
            // Declare a new instance of the Helper class
            ITProgramEvents_SinkHelper Helper;
            int cookie;
            bool lockTaken = false;

            try
            {
                // Same lock as the other events, because all three share one helper list and
                // connection point.
                Monitor.Enter(this, ref lockTaken);

                // Create connection point if not already made
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                Helper = new ITProgramEvents_SinkHelper();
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
            ITProgramEvents_SinkHelper Helper;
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
                        Helper = (ITProgramEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Sinks from other events leave this delegate null, so only OnComplete
                        // handlers can match here.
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
    // ITProgramEvents_Event.OnError Event

    public event ITProgramEvents_OnErrorEventHandler OnError
    {
        add
        {
            // Declare a new instance of the Helper class
            ITProgramEvents_SinkHelper Helper;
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

                Helper = new ITProgramEvents_SinkHelper();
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
            ITProgramEvents_SinkHelper Helper;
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
                        Helper = (ITProgramEvents_SinkHelper)m_aEventSinkHelpers[i];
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

    public ITProgramEvents_EventProvider(Object objPoint)
    {
        // A non-null object without IConnectionPointContainer throws InvalidCastException here;
        // null is accepted and fails only inside Init on the first add.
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
