/*
 * Declares the dispatch callbacks the COM object makes on IZuReEvents and re-exposes them as .NET
 * events through IZuReEvents_Event, with a delegate type for each one. ZuRe inherits these events,
 * and subscribing reaches the provider named in ComEventInterface through the runtime. Each
 * delegate's parameter list matches its callback's.
 */
using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Outgoing (source) interface of the IZuRe object; a sink helper implements it to receive its events.
    /// </summary>
    [ComImport]
    [Guid("302BB9F1-CD1C-48AA-9FF9-15D8A3D6A11A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IZuReEvents
    {
        /// <summary>
        /// The three In parameters are converted from dispatch VARIANTs. Value is not bounded by
        /// Max, so a handler must check for a zero Max before dividing by it.
        /// </summary>
        void OnProgress([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

        void OnComplete([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

        void OnError([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
    }

    /// <summary>
    /// The events of IZuReEvents as .NET events; IZuReEvents_EventProvider connects them to the COM object.
    /// </summary>
    [ComEventInterface(typeof(IZuReEvents), typeof(IZuReEvents_EventProvider))]
    [ComVisible(false)]
    public interface IZuReEvents_Event
    {
        /// <summary>
        /// These accessor methods stand in for C# event syntax, so callers invoke add_ and remove_
        /// directly instead of using += and -=.
        /// </summary>
        void add_OnProgress(IZuReEvents_OnProgressEventHandler d);
        void remove_OnProgress(IZuReEvents_OnProgressEventHandler d);
        void add_OnComplete(IZuReEvents_OnCompleteEventHandler d);
        void remove_OnComplete(IZuReEvents_OnCompleteEventHandler d);
        void add_OnError(IZuReEvents_OnErrorEventHandler d);
        void remove_OnError(IZuReEvents_OnErrorEventHandler d);
    }

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IZuReEvents_OnProgressEventHandler")]
    public delegate void IZuReEvents_OnProgressEventHandler([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IZuReEvents_OnCompleteEventHandler")]
    public delegate void IZuReEvents_OnCompleteEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

    /// <summary>
    /// TypeIdentifier's scope and name let the runtime treat this delegate and a same-tagged one in
    /// another assembly as a single type.
    /// </summary>
    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IZuReEvents_OnErrorEventHandler")]
    public delegate void IZuReEvents_OnErrorEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
}
