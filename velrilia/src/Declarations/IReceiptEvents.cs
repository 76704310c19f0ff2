/*
 * Declares the callback interface of an IDispatch COM source, identified by the Guid below, the
 * .NET events built on it, and a delegate per callback. IReceiptEvents_Event is what handlers use,
 * and its attribute pairs it with this interface and IReceiptEvents_EventProvider.
 */
using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Outgoing (source) interface of the IReceipt object; a sink helper implements it to receive its events.
    /// </summary>
    [ComImport]
    [Guid("839FC771-69B5-4016-8029-276F2EFB182D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IReceiptEvents
    {
        /// <summary>
        /// Max and Value come as ints. MacId comes as a BSTR, converted to a managed string, and
        /// null when the BSTR is null.
        /// </summary>
        void OnProgress([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

        /// <summary>
        /// The bool is converted from a VARIANT_BOOL.
        /// </summary>
        void OnComplete([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

        /// <summary>
        /// ErrMessage is a BSTR like MacId, so either string may be null.
        /// </summary>
        void OnError([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
    }

    /// <summary>
    /// The events of IReceiptEvents as .NET events; IReceiptEvents_EventProvider connects them to the COM object.
    /// </summary>
    [ComEventInterface(typeof(IReceiptEvents), typeof(IReceiptEvents_EventProvider))]
    [ComVisible(false)]
    public interface IReceiptEvents_Event
    {
        /// <summary>
        /// Each event is written out as add_ and remove_ accessors. Only a delegate equal to one
        /// that was added is detached.
        /// </summary>
        void add_OnProgress(IReceiptEvents_OnProgressEventHandler d);
        void remove_OnProgress(IReceiptEvents_OnProgressEventHandler d);
        void add_OnComplete(IReceiptEvents_OnCompleteEventHandler d);
        void remove_OnComplete(IReceiptEvents_OnCompleteEventHandler d);
        void add_OnError(IReceiptEvents_OnErrorEventHandler d);
        void remove_OnError(IReceiptEvents_OnErrorEventHandler d);
    }

    /// <summary>
    /// Type equivalence for this delegate follows its scope Guid and name, which here match the
    /// other delegates' scope Guid.
    /// </summary>
    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IReceiptEvents_OnProgressEventHandler")]
    public delegate void IReceiptEvents_OnProgressEventHandler([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IReceiptEvents_OnCompleteEventHandler")]
    public delegate void IReceiptEvents_OnCompleteEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IReceiptEvents_OnErrorEventHandler")]
    public delegate void IReceiptEvents_OnErrorEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
}
