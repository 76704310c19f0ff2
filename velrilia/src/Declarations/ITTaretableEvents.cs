/*
 * Declares the callback interface ITTaretableEvents that the COM object invokes, plus
 * ITTaretableEvents_Event and three delegate types that turn those callbacks into .NET events. A
 * handler attached through an add_ method reaches the provider named in ComEventInterface, which
 * the runtime creates for the subscription. The Guid on ITTaretableEvents must equal the IID of
 * the COM object's source interface.
 */
using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Outgoing (source) interface of the ITTaretable object; a sink helper implements it to receive its events.
    /// </summary>
    [ComImport]
    [Guid("47D30AB8-2E34-4C3E-84C0-3AE6EDA1AA78")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITTaretableEvents
    {
        void OnProgress([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

        void OnComplete([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

        /// <summary>
        /// ErrId is an int passed by value; its values are set by the COM object and are not listed
        /// here.
        /// </summary>
        void OnError([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
    }

    /// <summary>
    /// The events of ITTaretableEvents as .NET events; ITTaretableEvents_EventProvider connects them to the COM object.
    /// </summary>
    [ComEventInterface(typeof(ITTaretableEvents), typeof(ITTaretableEvents_EventProvider))]
    [ComVisible(false)]
    public interface ITTaretableEvents_Event
    {
        /// <summary>
        /// The runtime sends these accessor calls to ITTaretableEvents_EventProvider rather than to
        /// the COM object's own interface.
        /// </summary>
        void add_OnProgress(ITTaretableEvents_OnProgressEventHandler d);
        void remove_OnProgress(ITTaretableEvents_OnProgressEventHandler d);
        void add_OnComplete(ITTaretableEvents_OnCompleteEventHandler d);
        void remove_OnComplete(ITTaretableEvents_OnCompleteEventHandler d);
        void add_OnError(ITTaretableEvents_OnErrorEventHandler d);
        void remove_OnError(ITTaretableEvents_OnErrorEventHandler d);
    }

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITTaretableEvents_OnProgressEventHandler")]
    public delegate void ITTaretableEvents_OnProgressEventHandler([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

    /// <summary>
    /// The delegate for OnComplete takes MacId and t in the same order as the callback, and
    /// TypeIdentifier's scope and name let equally tagged delegates in other assemblies count as
    /// this type.
    /// </summary>
    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITTaretableEvents_OnCompleteEventHandler")]
    public delegate void ITTaretableEvents_OnCompleteEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITTaretableEvents_OnErrorEventHandler")]
    public delegate void ITTaretableEvents_OnErrorEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
}
