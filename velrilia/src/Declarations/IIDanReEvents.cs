/*
 * Declares the callback contract of an IDispatch COM source, its events in .NET form, and a
 * delegate for each callback. The Guid identifies the source interface. IIDanReEvents_Event is the
 * side handlers use, and its attribute pairs it with this interface and with
 * IIDanReEvents_EventProvider.
 */
using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Outgoing (source) interface of the IIDanRe object; a sink helper implements it to receive its events.
    /// </summary>
    [ComImport]
    [Guid("89B28B7E-7830-4740-A60F-4AEE097FDDA5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IIDanReEvents
    {
        /// <summary>
        /// Max and Value are passed as ints. MacId is a BSTR converted to a managed string, and it
        /// is null when the BSTR is null.
        /// </summary>
        void OnProgress([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

        /// <summary>
        /// The bool parameter is converted from a VARIANT_BOOL.
        /// </summary>
        void OnComplete([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

        void OnError([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
    }

    /// <summary>
    /// The events of IIDanReEvents as .NET events; IIDanReEvents_EventProvider connects them to the COM object.
    /// </summary>
    [ComEventInterface(typeof(IIDanReEvents), typeof(IIDanReEvents_EventProvider))]
    [ComVisible(false)]
    public interface IIDanReEvents_Event
    {
        /// <summary>
        /// These are event accessors spelled out as methods. Removing a handler takes a delegate
        /// equal to the one that was added.
        /// </summary>
        void add_OnProgress(IIDanReEvents_OnProgressEventHandler d);
        void remove_OnProgress(IIDanReEvents_OnProgressEventHandler d);
        void add_OnComplete(IIDanReEvents_OnCompleteEventHandler d);
        void remove_OnComplete(IIDanReEvents_OnCompleteEventHandler d);
        void add_OnError(IIDanReEvents_OnErrorEventHandler d);
        void remove_OnError(IIDanReEvents_OnErrorEventHandler d);
    }

    /// <summary>
    /// The scope Guid and name pair, not the C# name, makes this delegate equivalent to one with
    /// the same pair in another assembly. Change one side without the other and the two stop
    /// matching.
    /// </summary>
    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IIDanReEvents_OnProgressEventHandler")]
    public delegate void IIDanReEvents_OnProgressEventHandler([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IIDanReEvents_OnCompleteEventHandler")]
    public delegate void IIDanReEvents_OnCompleteEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IIDanReEvents_OnErrorEventHandler")]
    public delegate void IIDanReEvents_OnErrorEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
}
