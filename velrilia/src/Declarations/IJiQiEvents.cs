/*
 * Declares an IDispatch source interface for progress, completion and error callbacks, the events
 * that expose it to .NET code, and one delegate per event. Unlike the accessor-method files,
 * IJiQiEvents_Event uses event declarations, which the compiler turns into the same add_ and
 * remove_ accessors.
 */
using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Outgoing (source) interface of the IJiQi object; a sink helper implements it to receive its events.
    /// </summary>
    [ComImport]
    [Guid("CB749423-4503-4FBA-8D8D-7C78052E03D3")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IJiQiEvents
    {
        /// <summary>
        /// Every parameter is [In], and MacId is converted from a BSTR; a null BSTR gives null.
        /// </summary>
        void OnProgress([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

        /// <summary>
        /// The bool arrives as a VARIANT_BOOL.
        /// </summary>
        void OnComplete([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

        void OnError([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
    }

    /// <summary>
    /// The events of IJiQiEvents as .NET events; IJiQiEvents_EventProvider connects them to the COM object.
    /// </summary>
    [ComEventInterface(typeof(IJiQiEvents), typeof(IJiQiEvents_EventProvider))]
    [ComVisible(false)]
    public interface IJiQiEvents_Event
    {
        /// <summary>
        /// Subscribing with += calls add_OnProgress, and unsubscribing with -= calls
        /// remove_OnProgress. Only a delegate equal to one that was added is removed.
        /// </summary>
        event IJiQiEvents_OnProgressEventHandler OnProgress;
        event IJiQiEvents_OnCompleteEventHandler OnComplete;
        event IJiQiEvents_OnErrorEventHandler OnError;
    }

    /// <summary>
    /// This delegate's identity for type equivalence is the scope Guid and the name string here, so
    /// it matches a delegate in another assembly that carries the same pair.
    /// </summary>
    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IJiQiEvents_OnProgressEventHandler")]
    public delegate void IJiQiEvents_OnProgressEventHandler([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IJiQiEvents_OnCompleteEventHandler")]
    public delegate void IJiQiEvents_OnCompleteEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IJiQiEvents_OnErrorEventHandler")]
    public delegate void IJiQiEvents_OnErrorEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
}
