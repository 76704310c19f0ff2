/*
 * Declares the progress, completion and error callbacks of an IDispatch COM source, identified by
 * the Guid below, together with .NET events over them and a delegate for each.
 * ITDiscountEvents_Event is the handler side, and its attribute names this interface and
 * ITDiscountEvents_EventProvider.
 */
using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Outgoing (source) interface of the ITDiscount object; a sink helper implements it to receive its events.
    /// </summary>
    [ComImport]
    [Guid("194019BC-0C70-4CED-BA4E-C4F874E9958C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITDiscountEvents
    {
        /// <summary>
        /// Every parameter is [In]. MacId is a BSTR turned into a managed string, or null when the
        /// BSTR is null.
        /// </summary>
        void OnProgress([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

        /// <summary>
        /// The bool comes across as a VARIANT_BOOL.
        /// </summary>
        void OnComplete([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

        /// <summary>
        /// ErrId is a plain int, and ErrMessage is a BSTR that can be null.
        /// </summary>
        void OnError([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
    }

    /// <summary>
    /// The events of ITDiscountEvents as .NET events; ITDiscountEvents_EventProvider connects them to the COM object.
    /// </summary>
    [ComEventInterface(typeof(ITDiscountEvents), typeof(ITDiscountEvents_EventProvider))]
    [ComVisible(false)]
    public interface ITDiscountEvents_Event
    {
        /// <summary>
        /// Each event is written as an add_ and remove_ pair; remove_ needs a delegate equal to one
        /// added.
        /// </summary>
        void add_OnProgress(ITDiscountEvents_OnProgressEventHandler d);
        void remove_OnProgress(ITDiscountEvents_OnProgressEventHandler d);
        void add_OnComplete(ITDiscountEvents_OnCompleteEventHandler d);
        void remove_OnComplete(ITDiscountEvents_OnCompleteEventHandler d);
        void add_OnError(ITDiscountEvents_OnErrorEventHandler d);
        void remove_OnError(ITDiscountEvents_OnErrorEventHandler d);
    }

    /// <summary>
    /// TypeIdentifier ties this delegate to its scope Guid and name for type equivalence, so a
    /// delegate with the same pair in another assembly is treated as the same type.
    /// </summary>
    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITDiscountEvents_OnProgressEventHandler")]
    public delegate void ITDiscountEvents_OnProgressEventHandler([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITDiscountEvents_OnCompleteEventHandler")]
    public delegate void ITDiscountEvents_OnCompleteEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITDiscountEvents_OnErrorEventHandler")]
    public delegate void ITDiscountEvents_OnErrorEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
}
