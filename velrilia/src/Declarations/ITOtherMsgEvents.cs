/*
 * Declares the source interface through which the COM object reports progress, completion and
 * errors, then exposes those callbacks as .NET events and supplies a delegate type for each. Code
 * subscribes via ITOtherMsgEvents_Event; the runtime forwards each add_ or remove_ call to
 * ITOtherMsgEvents_EventProvider. The Guid on ITOtherMsgEvents identifies the interface to COM and
 * has to stay equal to the one the object fires on.
 */
using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Outgoing (source) interface of the ITOtherMsg object; a sink helper implements it to receive its events.
    /// </summary>
    [ComImport]
    [Guid("DCF603BE-1262-4943-9978-9F8CA7243F78")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITOtherMsgEvents
    {
        void OnProgress([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

        void OnComplete([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

        /// <summary>
        /// The three arguments are marked In, so a handler's changes to them are not sent back to
        /// the COM object.
        /// </summary>
        void OnError([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
    }

    /// <summary>
    /// The events of ITOtherMsgEvents as .NET events; ITOtherMsgEvents_EventProvider connects them to the COM object.
    /// </summary>
    [ComEventInterface(typeof(ITOtherMsgEvents), typeof(ITOtherMsgEvents_EventProvider))]
    [ComVisible(false)]
    public interface ITOtherMsgEvents_Event
    {
        void add_OnProgress(ITOtherMsgEvents_OnProgressEventHandler d);
        void remove_OnProgress(ITOtherMsgEvents_OnProgressEventHandler d);
        /// <summary>
        /// Adding the same delegate twice attaches it twice, and each attachment receives the
        /// callback. A single remove_ call detaches only one of them.
        /// </summary>
        void add_OnComplete(ITOtherMsgEvents_OnCompleteEventHandler d);
        void remove_OnComplete(ITOtherMsgEvents_OnCompleteEventHandler d);
        void add_OnError(ITOtherMsgEvents_OnErrorEventHandler d);
        void remove_OnError(ITOtherMsgEvents_OnErrorEventHandler d);
    }

    /// <summary>
    /// Matching scope and name in TypeIdentifier make this delegate equivalent to a same-identified
    /// delegate declared elsewhere.
    /// </summary>
    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITOtherMsgEvents_OnProgressEventHandler")]
    public delegate void ITOtherMsgEvents_OnProgressEventHandler([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITOtherMsgEvents_OnCompleteEventHandler")]
    public delegate void ITOtherMsgEvents_OnCompleteEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITOtherMsgEvents_OnErrorEventHandler")]
    public delegate void ITOtherMsgEvents_OnErrorEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
}
