/*
 * Declares the source interface an IDispatch COM object raises its progress, completion and error
 * callbacks through, plus .NET events and one delegate for each callback. The Guid below is that
 * source's interface id. ITDefBarCodeEvents_Event, which names ITDefBarCodeEvents_EventProvider in
 * its attribute, is where handlers attach.
 */
using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Outgoing (source) interface of the ITDefBarCode object; a sink helper implements it to receive its events.
    /// </summary>
    [ComImport]
    [Guid("70685428-5143-4A5D-955F-528A4A3AE92C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITDefBarCodeEvents
    {
        /// <summary>
        /// Every parameter is [In]. MacId is converted from a BSTR, and a null BSTR gives null.
        /// </summary>
        void OnProgress([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

        /// <summary>
        /// The bool arrives as a VARIANT_BOOL.
        /// </summary>
        void OnComplete([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

        /// <summary>
        /// ErrId arrives as a plain int, and ErrMessage as a BSTR that may be null.
        /// </summary>
        void OnError([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
    }

    /// <summary>
    /// The events of ITDefBarCodeEvents as .NET events; ITDefBarCodeEvents_EventProvider connects them to the COM object.
    /// </summary>
    [ComEventInterface(typeof(ITDefBarCodeEvents), typeof(ITDefBarCodeEvents_EventProvider))]
    [ComVisible(false)]
    public interface ITDefBarCodeEvents_Event
    {
        /// <summary>
        /// Each event is spelled out as an add_ and remove_ pair. Passing remove_ a delegate equal
        /// to one that was added detaches it.
        /// </summary>
        void add_OnProgress(ITDefBarCodeEvents_OnProgressEventHandler d);
        void remove_OnProgress(ITDefBarCodeEvents_OnProgressEventHandler d);
        void add_OnComplete(ITDefBarCodeEvents_OnCompleteEventHandler d);
        void remove_OnComplete(ITDefBarCodeEvents_OnCompleteEventHandler d);
        void add_OnError(ITDefBarCodeEvents_OnErrorEventHandler d);
        void remove_OnError(ITDefBarCodeEvents_OnErrorEventHandler d);
    }

    /// <summary>
    /// TypeIdentifier keys this delegate's type equivalence to the scope Guid and name shown. Its
    /// C# name plays no part in that match.
    /// </summary>
    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITDefBarCodeEvents_OnProgressEventHandler")]
    public delegate void ITDefBarCodeEvents_OnProgressEventHandler([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITDefBarCodeEvents_OnCompleteEventHandler")]
    public delegate void ITDefBarCodeEvents_OnCompleteEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITDefBarCodeEvents_OnErrorEventHandler")]
    public delegate void ITDefBarCodeEvents_OnErrorEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
}
