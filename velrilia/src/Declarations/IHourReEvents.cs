/*
 * Declares the events a COM object raises through an IDispatch source interface, a .NET event
 * interface that exposes them, and one delegate per event. Handlers attach through
 * IHourReEvents_Event. The attribute on that interface names the source interface, whose Guid
 * below is the interface id the COM side knows it by.
 */
using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Outgoing (source) interface of the IHourRe object; a sink helper implements it to receive its events.
    /// </summary>
    [ComImport]
    [Guid("0659B2AA-ECAA-4FCA-BC11-6069FA7BFFF9")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHourReEvents
    {
        /// <summary>
        /// MacId arrives as a BSTR and is turned into a managed string; a null BSTR becomes null,
        /// so handlers should allow for it.
        /// </summary>
        void OnProgress([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

        /// <summary>
        /// The bool parameter arrives as a COM VARIANT_BOOL and is converted to true or false.
        /// </summary>
        void OnComplete([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

        void OnError([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
    }

    /// <summary>
    /// The events of IHourReEvents as .NET events; IHourReEvents_EventProvider connects them to the COM object.
    /// </summary>
    [ComEventInterface(typeof(IHourReEvents), typeof(IHourReEvents_EventProvider))]
    [ComVisible(false)]
    public interface IHourReEvents_Event
    {
        /// <summary>
        /// Each add_ and remove_ pair is one event written in accessor form. To detach a handler,
        /// pass remove_ a delegate equal to the one that was added.
        /// </summary>
        void add_OnProgress(IHourReEvents_OnProgressEventHandler d);
        void remove_OnProgress(IHourReEvents_OnProgressEventHandler d);
        void add_OnComplete(IHourReEvents_OnCompleteEventHandler d);
        void remove_OnComplete(IHourReEvents_OnCompleteEventHandler d);
        void add_OnError(IHourReEvents_OnErrorEventHandler d);
        void remove_OnError(IHourReEvents_OnErrorEventHandler d);
    }

    /// <summary>
    /// This delegate matches one with the same scope Guid and name in another assembly. That pair
    /// decides the match, not the C# name.
    /// </summary>
    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IHourReEvents_OnProgressEventHandler")]
    public delegate void IHourReEvents_OnProgressEventHandler([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IHourReEvents_OnCompleteEventHandler")]
    public delegate void IHourReEvents_OnCompleteEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IHourReEvents_OnErrorEventHandler")]
    public delegate void IHourReEvents_OnErrorEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
}
