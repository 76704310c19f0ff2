/*
 * Declares the callbacks an IDispatch COM source sends while it works, the .NET events that wrap
 * them, and a delegate for each. The Guid is the interface id of the source interface. Handlers go
 * through IMonthReEvents_Event, whose attribute names both this interface and
 * IMonthReEvents_EventProvider.
 */
using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Outgoing (source) interface of the IMonthRe object; a sink helper implements it to receive its events.
    /// </summary>
    [ComImport]
    [Guid("8D62B7AB-081D-4CEF-B54A-753D235C8E3E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IMonthReEvents
    {
        /// <summary>
        /// MacId crosses as a BSTR and becomes a managed string, or null when the BSTR is null. Max
        /// and Value are plain ints.
        /// </summary>
        void OnProgress([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

        /// <summary>
        /// The bool crosses as a VARIANT_BOOL.
        /// </summary>
        void OnComplete([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

        /// <summary>
        /// All three parameters are [In], so changes a handler makes to them are not returned to
        /// the caller.
        /// </summary>
        void OnError([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
    }

    /// <summary>
    /// The events of IMonthReEvents as .NET events; IMonthReEvents_EventProvider connects them to the COM object.
    /// </summary>
    [ComEventInterface(typeof(IMonthReEvents), typeof(IMonthReEvents_EventProvider))]
    [ComVisible(false)]
    public interface IMonthReEvents_Event
    {
        /// <summary>
        /// Accessor methods for the three events. A handler is removed by passing remove_ a
        /// delegate equal to the one that was added.
        /// </summary>
        void add_OnProgress(IMonthReEvents_OnProgressEventHandler d);
        void remove_OnProgress(IMonthReEvents_OnProgressEventHandler d);
        void add_OnComplete(IMonthReEvents_OnCompleteEventHandler d);
        void remove_OnComplete(IMonthReEvents_OnCompleteEventHandler d);
        void add_OnError(IMonthReEvents_OnErrorEventHandler d);
        void remove_OnError(IMonthReEvents_OnErrorEventHandler d);
    }

    /// <summary>
    /// The scope Guid and name pair decides type equivalence for this delegate, so it must match
    /// the pair on any delegate it should equal.
    /// </summary>
    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IMonthReEvents_OnProgressEventHandler")]
    public delegate void IMonthReEvents_OnProgressEventHandler([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IMonthReEvents_OnCompleteEventHandler")]
    public delegate void IMonthReEvents_OnCompleteEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IMonthReEvents_OnErrorEventHandler")]
    public delegate void IMonthReEvents_OnErrorEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
}
