/*
 * Declares the source interface ITotalReEvents the COM object calls, then the event-accessor
 * interface and delegate types that expose those callbacks to .NET. Subscribing through
 * ITotalReEvents_Event hands the delegate to the provider named in ComEventInterface, and the Guid
 * on ITotalReEvents is the IID that COM matches events against. Each delegate repeats its
 * callback's parameter list.
 */
using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Outgoing (source) interface of the ITotalRe object; a sink helper implements it to receive its events.
    /// </summary>
    [ComImport]
    [Guid("70182E2B-B01C-4715-9AFF-30FFAF15A134")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITotalReEvents
    {
        /// <summary>
        /// Nothing in the declaration ties Value to Max. A handler that works out a ratio from them
        /// has to guard against Max being zero or smaller than Value.
        /// </summary>
        void OnProgress([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

        void OnComplete([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

        void OnError([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
    }

    /// <summary>
    /// The events of ITotalReEvents as .NET events; ITotalReEvents_EventProvider connects them to the COM object.
    /// </summary>
    [ComEventInterface(typeof(ITotalReEvents), typeof(ITotalReEvents_EventProvider))]
    [ComVisible(false)]
    public interface ITotalReEvents_Event
    {
        /// <summary>
        /// Each add_ or remove_ method is one event accessor. The runtime routes it to
        /// ITotalReEvents_EventProvider, not to the COM object's dispatch interface.
        /// </summary>
        void add_OnProgress(ITotalReEvents_OnProgressEventHandler d);
        void remove_OnProgress(ITotalReEvents_OnProgressEventHandler d);
        void add_OnComplete(ITotalReEvents_OnCompleteEventHandler d);
        void remove_OnComplete(ITotalReEvents_OnCompleteEventHandler d);
        void add_OnError(ITotalReEvents_OnErrorEventHandler d);
        void remove_OnError(ITotalReEvents_OnErrorEventHandler d);
    }

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITotalReEvents_OnProgressEventHandler")]
    public delegate void ITotalReEvents_OnProgressEventHandler([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITotalReEvents_OnCompleteEventHandler")]
    public delegate void ITotalReEvents_OnCompleteEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

    /// <summary>
    /// With TypeIdentifier, this delegate and a delegate carrying the same scope and name in
    /// another assembly are treated as one type.
    /// </summary>
    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITotalReEvents_OnErrorEventHandler")]
    public delegate void ITotalReEvents_OnErrorEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
}
