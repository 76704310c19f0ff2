/*
 * Declares the callback interface the COM object calls to report progress, completion and errors,
 * each tagged with a MacId string, and mirrors it as three .NET events with one delegate type
 * apiece. Subscribing goes through the add_ methods of ITIAdMessageEvents_Event, which the runtime
 * passes to the provider named in its attribute. The source interface's Guid is the IID the COM
 * side must raise events on, and TIAdMessage inherits these events for its users.
 */
using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Outgoing (source) interface of the ITIAdMessage object; a sink helper implements it to receive its events.
    /// </summary>
    [ComImport]
    [Guid("6730CA27-5CAC-4F63-AA67-6880456FFC37")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITIAdMessageEvents
    {
        void OnProgress([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

        /// <summary>
        /// The bool t crosses the dispatch boundary as a VARIANT_BOOL, and the runtime turns it
        /// into true or false before the sink sees it.
        /// </summary>
        void OnComplete([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

        void OnError([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
    }

    /// <summary>
    /// The events of ITIAdMessageEvents as .NET events; ITIAdMessageEvents_EventProvider connects them to the COM object.
    /// </summary>
    [ComEventInterface(typeof(ITIAdMessageEvents), typeof(ITIAdMessageEvents_EventProvider))]
    [ComVisible(false)]
    public interface ITIAdMessageEvents_Event
    {
        /// <summary>
        /// Removal matches by delegate equality, meaning the same target and method. Passing a
        /// different delegate to a remove_ method leaves the earlier handler attached.
        /// </summary>
        void add_OnProgress(ITIAdMessageEvents_OnProgressEventHandler d);
        void remove_OnProgress(ITIAdMessageEvents_OnProgressEventHandler d);
        void add_OnComplete(ITIAdMessageEvents_OnCompleteEventHandler d);
        void remove_OnComplete(ITIAdMessageEvents_OnCompleteEventHandler d);
        void add_OnError(ITIAdMessageEvents_OnErrorEventHandler d);
        void remove_OnError(ITIAdMessageEvents_OnErrorEventHandler d);
    }

    /// <summary>
    /// TypeIdentifier gives this delegate a scope and name pair. The runtime treats it as the same
    /// type as any other delegate with the same pair, so copies declared in different assemblies
    /// can be used interchangeably.
    /// </summary>
    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITIAdMessageEvents_OnProgressEventHandler")]
    public delegate void ITIAdMessageEvents_OnProgressEventHandler([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITIAdMessageEvents_OnCompleteEventHandler")]
    public delegate void ITIAdMessageEvents_OnCompleteEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITIAdMessageEvents_OnErrorEventHandler")]
    public delegate void ITIAdMessageEvents_OnErrorEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
}
