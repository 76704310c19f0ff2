/*
 * Declares the callback side of the Font COM object: IFontEvents is the dispatch interface the
 * object calls back on, with progress, completion and error callbacks that each carry a MacId
 * string, and IFontEvents_Event exposes them as ordinary .NET events. The delegate types at the
 * end carry the same parameters as the matching IFontEvents methods.
 */
using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Outgoing (source) interface of the IFont object; a sink helper implements it to receive its events.
    /// </summary>
    [ComImport]
    [Guid("68C607BB-3371-4F08-956D-4975F3CD3963")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IFontEvents
    {
        void OnProgress([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

        void OnComplete([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

        void OnError([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
    }

    /// <summary>
    /// The events of IFontEvents as .NET events; IFontEvents_EventProvider connects them to the COM object.
    /// </summary>
    [ComEventInterface(typeof(IFontEvents), typeof(IFontEvents_EventProvider))]
    [ComVisible(false)]
    public interface IFontEvents_Event
    {
        /// <summary>
        /// Attaching with += or detaching with -= goes through IFontEvents_EventProvider, the type
        /// ComEventInterface names, which connects the handler to the COM object.
        /// </summary>
        event IFontEvents_OnProgressEventHandler OnProgress;
        event IFontEvents_OnCompleteEventHandler OnComplete;
        event IFontEvents_OnErrorEventHandler OnError;
    }

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IFontEvents_OnProgressEventHandler")]
    public delegate void IFontEvents_OnProgressEventHandler([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IFontEvents_OnCompleteEventHandler")]
    public delegate void IFontEvents_OnCompleteEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IFontEvents_OnErrorEventHandler")]
    public delegate void IFontEvents_OnErrorEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
}
