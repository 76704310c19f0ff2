/*
 * Declares the callback side of the DayRe COM object: IDayReEvents is the dispatch interface the
 * object calls, and IDayReEvents_Event lets .NET code attach and detach delegates for its three
 * callbacks through add_ and remove_ methods. The ComEventInterface attribute links those methods
 * to the provider type that makes the connection, and each delegate at the end has the same
 * parameters as its matching interface method, so arguments pass through unchanged.
 */
using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Outgoing (source) interface of the IDayRe object; a sink helper implements it to receive its events.
    /// </summary>
    [ComImport]
    [Guid("71EFA3D4-6EB5-47B6-A42B-1DA5497F8B46")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDayReEvents
    {
        void OnProgress([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

        void OnComplete([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

        void OnError([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
    }

    /// <summary>
    /// The events of IDayReEvents as .NET events; IDayReEvents_EventProvider connects them to the COM object.
    /// </summary>
    [ComEventInterface(typeof(IDayReEvents), typeof(IDayReEvents_EventProvider))]
    [ComVisible(false)]
    public interface IDayReEvents_Event
    {
        void add_OnProgress(IDayReEvents_OnProgressEventHandler d);
        void remove_OnProgress(IDayReEvents_OnProgressEventHandler d);
        void add_OnComplete(IDayReEvents_OnCompleteEventHandler d);
        void remove_OnComplete(IDayReEvents_OnCompleteEventHandler d);
        void add_OnError(IDayReEvents_OnErrorEventHandler d);
        void remove_OnError(IDayReEvents_OnErrorEventHandler d);
    }

    /// <summary>
    /// TypeIdentifier gives each delegate a scope and name, so copies of it in different assemblies
    /// are treated as one type.
    /// </summary>
    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IDayReEvents_OnProgressEventHandler")]
    public delegate void IDayReEvents_OnProgressEventHandler([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IDayReEvents_OnCompleteEventHandler")]
    public delegate void IDayReEvents_OnCompleteEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IDayReEvents_OnErrorEventHandler")]
    public delegate void IDayReEvents_OnErrorEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
}
