namespace velrilia
{
    using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

internal sealed partial class ITIngredientEvents_EventProvider : ITIngredientEvents_Event, IDisposable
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
        // Called only from an add accessor, under the lock and while m_ConnectionPoint is null, so
        // one lookup and one list serve every handler until the last one is removed.
        IConnectionPoint tmp = null;
        // Get event interface Guid
        Guid tmpGuid = new Guid(new byte[] { 213, 135, 60, 172, 3, 225, 88, 73, 165, 65,
            76, 145, 234, 71, 121, 94 });
        // If this throws, m_ConnectionPoint stays null and no list is made, so the next add simply
        // runs Init again.
        m_ConnectionPointContainer.FindConnectionPoint(ref tmpGuid, out tmp);
        m_ConnectionPoint = tmp;

        // Create an array to contain the helper objects
        m_aEventSinkHelpers = new ArrayList();
    }
    // ITIngredientEvents_Event.OnProgress Event

    public event ITIngredientEvents_OnProgressEventHandler OnProgress
    {
        add
        {
            // Declare a new instance of the Helper class
            ITIngredientEvents_SinkHelper Helper;
            int cookie;
            bool lockTaken = false;

            try
            {
                // All six accessors lock this same object, so the shared list and connection point
                // change for one subscriber at a time; lockTaken lets finally release only a lock
                // that was actually taken.
                Monitor.Enter(this, ref lockTaken);

                // Create connection point if not already made
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                // Each handler gets its own sink and its own Advise cookie, even when others are
                // already attached; a sink carries only the one delegate set below.
                Helper = new ITIngredientEvents_SinkHelper();
                // Add the helper to the connectionpoint
                m_ConnectionPoint.Advise(Helper, out cookie);

                // The helper enters the list only after Advise succeeds, so a failed Advise leaves
                // nothing behind for remove to unadvise.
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
            ITIngredientEvents_SinkHelper Helper;
            bool lockTaken = false;

            try
            {
                Monitor.Enter(this, ref lockTaken);
                // Null when no handler is attached, either never added or the last one already
                // removed; the call then does nothing.
                if (m_aEventSinkHelpers != null)
                {
                    // Count taken before removal, so j == 1 below means this helper was the only
                    // one and the list is now empty.
                    j = m_aEventSinkHelpers.Count;
                    for (i = 0; i < j; i++)
                    {
                        // locate user defined delegate in local array of delegates
                        Helper = (ITIngredientEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // A null or unknown handler matches nothing and is ignored. A delegate
                        // added twice is removed once per call, first match only.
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
                                // Releasing the connection point and nulling both fields returns
                                // the provider to its unsubscribed state; the next add runs Init
                                // and advises anew.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            // Stopping after one removal keeps i from stepping past the list that
                            // RemoveAt just shortened.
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
    // ITIngredientEvents_Event.OnComplete Event

    public event ITIngredientEvents_OnCompleteEventHandler OnComplete
    {
        add
        {
            // Declare a new instance of the Helper class
            ITIngredientEvents_SinkHelper Helper;
            int cookie;
            bool lockTaken = false;

            try
            {
                // Same lock as OnProgress, since every event shares the one helper list and
                // connection point.
                Monitor.Enter(this, ref lockTaken);

                // Create connection point if not already made
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                Helper = new ITIngredientEvents_SinkHelper();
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
            ITIngredientEvents_SinkHelper Helper;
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
                        Helper = (ITIngredientEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Only sinks created by this event's add have this delegate set, so
                        // OnProgress and OnError handlers are never matched here.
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
    // ITIngredientEvents_Event.OnError Event

    public event ITIngredientEvents_OnErrorEventHandler OnError
    {
        add
        {
            // Declare a new instance of the Helper class
            ITIngredientEvents_SinkHelper Helper;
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

                Helper = new ITIngredientEvents_SinkHelper();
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
            ITIngredientEvents_SinkHelper Helper;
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
                        Helper = (ITIngredientEvents_SinkHelper)m_aEventSinkHelpers[i];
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

    public ITIngredientEvents_EventProvider(Object objPoint)
    {
        // An object lacking IConnectionPointContainer throws InvalidCastException here; null
        // passes the cast and fails only at the first add, inside Init.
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
