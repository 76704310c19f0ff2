/*
 * Declares three dispatch callbacks, OnProgress, OnComplete and OnError, each carrying a MacId
 * string. It also declares one delegate type per callback with the same parameters, so a .NET
 * handler method can be written to fit each callback.
 */
using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Outgoing (source) interface of the ITInterfaceBase object; a sink helper implements it to receive its events.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITInterfaceBaseEvents
    {
        /// <summary>
        /// Max and Value are plain ints with no stated relation. Value may exceed Max, and Max may
        /// be zero.
        /// </summary>
        void OnProgress([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

        void OnComplete([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

        void OnError([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
    }

    /// <summary>
    /// TypeIdentifier lets delegates with the same scope and name in other assemblies count as this
    /// same type.
    /// </summary>
    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITInterfaceBaseEvents_OnProgressEventHandler")]
    public delegate void ITInterfaceBaseEvents_OnProgressEventHandler([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITInterfaceBaseEvents_OnCompleteEventHandler")]
    public delegate void ITInterfaceBaseEvents_OnCompleteEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITInterfaceBaseEvents_OnErrorEventHandler")]
    public delegate void ITInterfaceBaseEvents_OnErrorEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
}
