/*
 * Declares the callbacks the COM object raises through IWeekReEvents and turns them into three
 * .NET events with their own delegate types; WeekRe inherits the events from IWeekReEvents_Event.
 * Adding a handler calls an add_ method, which the runtime passes to IWeekReEvents_EventProvider.
 * The Guid on IWeekReEvents must match the COM object's source interface IID.
 */
using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Outgoing (source) interface of the IWeekRe object; a sink helper implements it to receive its events.
    /// </summary>
    [ComImport]
    [Guid("7E72D50C-4A87-4B26-A553-6438FD9DEE1C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWeekReEvents
    {
        void OnProgress([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

        void OnComplete([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

        /// <summary>
        /// MacId and ErrMessage are BSTRs that the runtime copies into .NET strings. Either may be
        /// null if the COM side passes a null BSTR.
        /// </summary>
        void OnError([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
    }

    /// <summary>
    /// The events of IWeekReEvents as .NET events; IWeekReEvents_EventProvider connects them to the COM object.
    /// </summary>
    [ComEventInterface(typeof(IWeekReEvents), typeof(IWeekReEvents_EventProvider))]
    [ComVisible(false)]
    public interface IWeekReEvents_Event
    {
        /// <summary>
        /// A delegate given to remove_OnProgress must equal the one passed to add_OnProgress, with
        /// the same target and method, or the handler stays attached.
        /// </summary>
        void add_OnProgress(IWeekReEvents_OnProgressEventHandler d);
        void remove_OnProgress(IWeekReEvents_OnProgressEventHandler d);
        void add_OnComplete(IWeekReEvents_OnCompleteEventHandler d);
        void remove_OnComplete(IWeekReEvents_OnCompleteEventHandler d);
        void add_OnError(IWeekReEvents_OnErrorEventHandler d);
        void remove_OnError(IWeekReEvents_OnErrorEventHandler d);
    }

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IWeekReEvents_OnProgressEventHandler")]
    public delegate void IWeekReEvents_OnProgressEventHandler([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

    /// <summary>
    /// TypeIdentifier's scope and name make this delegate interchangeable with an identically
    /// tagged delegate in another assembly.
    /// </summary>
    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IWeekReEvents_OnCompleteEventHandler")]
    public delegate void IWeekReEvents_OnCompleteEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IWeekReEvents_OnErrorEventHandler")]
    public delegate void IWeekReEvents_OnErrorEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
}
