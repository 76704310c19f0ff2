/*
 * Declares the callbacks the COM object raises through ITProgramEvents and presents them to .NET
 * as three events with matching delegate types. Subscribing with += on ITProgramEvents_Event goes
 * through the runtime to ITProgramEvents_EventProvider. The Guid on the source interface is the
 * IID the COM object's events are raised on, and each delegate copies its callback's parameters.
 */
using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Outgoing (source) interface of the ITProgram object; a sink helper implements it to receive its events.
    /// </summary>
    [ComImport]
    [Guid("26658212-4EC4-42C2-A458-BDCB0C6A553E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITProgramEvents
    {
        /// <summary>
        /// The arguments arrive as dispatch VARIANTs and are converted to int, int and string. A
        /// null BSTR for MacId becomes a null string.
        /// </summary>
        void OnProgress([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

        void OnComplete([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

        void OnError([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
    }

    /// <summary>
    /// The events of ITProgramEvents as .NET events; ITProgramEvents_EventProvider connects them to the COM object.
    /// </summary>
    [ComEventInterface(typeof(ITProgramEvents), typeof(ITProgramEvents_EventProvider))]
    [ComVisible(false)]
    public interface ITProgramEvents_Event
    {
        /// <summary>
        /// These event declarations produce add_ and remove_ accessors, the same form the
        /// add_/remove_ interfaces in this namespace declare directly.
        /// </summary>
        event ITProgramEvents_OnProgressEventHandler OnProgress;
        event ITProgramEvents_OnCompleteEventHandler OnComplete;
        event ITProgramEvents_OnErrorEventHandler OnError;
    }

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITProgramEvents_OnProgressEventHandler")]
    public delegate void ITProgramEvents_OnProgressEventHandler([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITProgramEvents_OnCompleteEventHandler")]
    public delegate void ITProgramEvents_OnCompleteEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITProgramEvents_OnErrorEventHandler")]
    public delegate void ITProgramEvents_OnErrorEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
}
