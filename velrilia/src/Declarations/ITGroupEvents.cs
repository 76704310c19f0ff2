/*
 * Declares an IDispatch callback interface keyed by the Guid below, its events in .NET form, and
 * one delegate per event. As in IJiQiEvents.cs, ITGroupEvents_Event uses event declarations, which
 * compile to the same add_ and remove_ accessors the other files spell out.
 */
using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Outgoing (source) interface of the ITGroup object; a sink helper implements it to receive its events.
    /// </summary>
    [ComImport]
    [Guid("6C940874-A4F4-4E51-A36B-E7E3F7EDC767")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITGroupEvents
    {
        /// <summary>
        /// Max and Value arrive as ints. MacId arrives as a BSTR and becomes null when the BSTR is
        /// null.
        /// </summary>
        void OnProgress([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

        /// <summary>
        /// The bool is converted from a VARIANT_BOOL.
        /// </summary>
        void OnComplete([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

        void OnError([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
    }

    /// <summary>
    /// The events of ITGroupEvents as .NET events; ITGroupEvents_EventProvider connects them to the COM object.
    /// </summary>
    [ComEventInterface(typeof(ITGroupEvents), typeof(ITGroupEvents_EventProvider))]
    [ComVisible(false)]
    public interface ITGroupEvents_Event
    {
        /// <summary>
        /// += calls the add accessor and -= calls the remove accessor. Only a delegate equal to one
        /// that was added is removed.
        /// </summary>
        event ITGroupEvents_OnProgressEventHandler OnProgress;
        event ITGroupEvents_OnCompleteEventHandler OnComplete;
        event ITGroupEvents_OnErrorEventHandler OnError;
    }

    /// <summary>
    /// The scope Guid and name pair shown here gives this delegate its identity for type
    /// equivalence across assemblies; its C# name does not.
    /// </summary>
    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITGroupEvents_OnProgressEventHandler")]
    public delegate void ITGroupEvents_OnProgressEventHandler([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITGroupEvents_OnCompleteEventHandler")]
    public delegate void ITGroupEvents_OnCompleteEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITGroupEvents_OnErrorEventHandler")]
    public delegate void ITGroupEvents_OnErrorEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
}
