/*
 * Declares three dispatch callbacks, OnProgress, OnComplete and OnError, each carrying a MacId
 * string. It also gives each callback a delegate type with the same parameters, so .NET handler
 * methods can match them.
 */
using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Outgoing (source) interface of the ITXcLabel object; a sink helper implements it to receive its events.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITXcLabelEvents
    {
        void OnProgress([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

        /// <summary>
        /// The bool t comes through dispatch as a VARIANT_BOOL and the string MacId as a BSTR, both
        /// read-only for the callee.
        /// </summary>
        void OnComplete([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

        void OnError([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
    }

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITXcLabelEvents_OnProgressEventHandler")]
    public delegate void ITXcLabelEvents_OnProgressEventHandler([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITXcLabelEvents_OnCompleteEventHandler")]
    public delegate void ITXcLabelEvents_OnCompleteEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

    /// <summary>
    /// TypeIdentifier's scope and name let a delegate with the same pair elsewhere stand for this
    /// type.
    /// </summary>
    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITXcLabelEvents_OnErrorEventHandler")]
    public delegate void ITXcLabelEvents_OnErrorEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
}
