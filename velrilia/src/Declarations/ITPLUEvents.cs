using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Outgoing (source) interface of the ITPLU object; a sink helper implements it to receive its events.
    /// </summary>
    [ComImport]
    [Guid("66531F59-9117-48F5-A9A0-2D1C56A6E60C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITPLUEvents
    {
        void OnProgress([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

        void OnComplete([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

        void OnError([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
    }

    /// <summary>
    /// The events of ITPLUEvents as .NET events; ITPLUEvents_EventProvider connects them to the COM object.
    /// </summary>
    [ComEventInterface(typeof(ITPLUEvents), typeof(ITPLUEvents_EventProvider))]
    [ComVisible(false)]
    public interface ITPLUEvents_Event
    {
        void add_OnProgress(ITPLUEvents_OnProgressEventHandler d);
        void remove_OnProgress(ITPLUEvents_OnProgressEventHandler d);
        void add_OnComplete(ITPLUEvents_OnCompleteEventHandler d);
        void remove_OnComplete(ITPLUEvents_OnCompleteEventHandler d);
        void add_OnError(ITPLUEvents_OnErrorEventHandler d);
        void remove_OnError(ITPLUEvents_OnErrorEventHandler d);
    }
}
