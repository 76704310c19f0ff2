/*
 * Declares the three callbacks a COM object makes through ITHotKeyEvents, then the event-accessor
 * interface and delegate types that let .NET code receive them as ordinary handlers. A caller adds
 * a delegate through ITHotKeyEvents_Event, and the runtime hands that request to the provider type
 * named in ComEventInterface. The Guid on ITHotKeyEvents is its IID, so it must match the source
 * interface the COM object declares. Each delegate's parameter list copies its callback's one for
 * one.
 */
using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Outgoing (source) interface of the ITHotKey object; a sink helper implements it to receive its events.
    /// </summary>
    [ComImport]
    [Guid("BBEDE6EA-AD7F-4D28-ACE3-093157ED709C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITHotKeyEvents
    {
        /// <summary>
        /// Max, Value and MacId are unpacked from the dispatch call's VARIANT arguments. Nothing
        /// here bounds Value by Max or keeps Max above zero, so a handler that divides by Max must
        /// check for zero first.
        /// </summary>
        void OnProgress([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

        void OnComplete([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

        void OnError([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
    }

    /// <summary>
    /// The events of ITHotKeyEvents as .NET events; ITHotKeyEvents_EventProvider connects them to the COM object.
    /// </summary>
    [ComEventInterface(typeof(ITHotKeyEvents), typeof(ITHotKeyEvents_EventProvider))]
    [ComVisible(false)]
    public interface ITHotKeyEvents_Event
    {
        /// <summary>
        /// Each add_/remove_ pair is the accessor pair of one event, and the runtime routes these
        /// calls to the provider type named in ComEventInterface.
        /// </summary>
        void add_OnProgress(ITHotKeyEvents_OnProgressEventHandler d);
        void remove_OnProgress(ITHotKeyEvents_OnProgressEventHandler d);
        void add_OnComplete(ITHotKeyEvents_OnCompleteEventHandler d);
        void remove_OnComplete(ITHotKeyEvents_OnCompleteEventHandler d);
        void add_OnError(ITHotKeyEvents_OnErrorEventHandler d);
        void remove_OnError(ITHotKeyEvents_OnErrorEventHandler d);
    }

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITHotKeyEvents_OnProgressEventHandler")]
    public delegate void ITHotKeyEvents_OnProgressEventHandler([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITHotKeyEvents_OnCompleteEventHandler")]
    public delegate void ITHotKeyEvents_OnCompleteEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITHotKeyEvents_OnErrorEventHandler")]
    public delegate void ITHotKeyEvents_OnErrorEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
}
