/*
 * Declares the events of an IDispatch COM source as a callback interface, identified by the Guid
 * below, as .NET events, and as one delegate per event. Handlers subscribe through
 * ITDepartmentEvents_Event, whose attribute links the events to this interface and to
 * ITDepartmentEvents_EventProvider.
 */
using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Outgoing (source) interface of the ITDepartment object; a sink helper implements it to receive its events.
    /// </summary>
    [ComImport]
    [Guid("BE27410E-DF20-411F-8821-C1E2F6F531FD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITDepartmentEvents
    {
        /// <summary>
        /// Max and Value are ints passed by value. MacId is marshaled from a BSTR and becomes null
        /// when the BSTR is null.
        /// </summary>
        void OnProgress([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

        /// <summary>
        /// The bool is marshaled from a VARIANT_BOOL.
        /// </summary>
        void OnComplete([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

        /// <summary>
        /// All three parameters are [In], and ErrMessage may be null like MacId.
        /// </summary>
        void OnError([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
    }

    /// <summary>
    /// The events of ITDepartmentEvents as .NET events; ITDepartmentEvents_EventProvider connects them to the COM object.
    /// </summary>
    [ComEventInterface(typeof(ITDepartmentEvents), typeof(ITDepartmentEvents_EventProvider))]
    [ComVisible(false)]
    public interface ITDepartmentEvents_Event
    {
        /// <summary>
        /// These are the accessor methods of the three events. remove_ detaches only a delegate
        /// equal to one passed to add_.
        /// </summary>
        void add_OnProgress(ITDepartmentEvents_OnProgressEventHandler d);
        void remove_OnProgress(ITDepartmentEvents_OnProgressEventHandler d);
        void add_OnComplete(ITDepartmentEvents_OnCompleteEventHandler d);
        void remove_OnComplete(ITDepartmentEvents_OnCompleteEventHandler d);
        void add_OnError(ITDepartmentEvents_OnErrorEventHandler d);
        void remove_OnError(ITDepartmentEvents_OnErrorEventHandler d);
    }

    /// <summary>
    /// This delegate counts as the same type as one in another assembly that carries the same scope
    /// Guid and name. That pair, not the C# name, decides it.
    /// </summary>
    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITDepartmentEvents_OnProgressEventHandler")]
    public delegate void ITDepartmentEvents_OnProgressEventHandler([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITDepartmentEvents_OnCompleteEventHandler")]
    public delegate void ITDepartmentEvents_OnCompleteEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITDepartmentEvents_OnErrorEventHandler")]
    public delegate void ITDepartmentEvents_OnErrorEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
}
