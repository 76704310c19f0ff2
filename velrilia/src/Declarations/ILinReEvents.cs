/*
 * Declares how an IDispatch COM object reports progress, completion and errors, both as a source
 * interface keyed by the Guid below and as .NET events with one delegate each. The attribute on
 * ILinReEvents_Event links the events to this interface and to ILinReEvents_EventProvider.
 */
using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Outgoing (source) interface of the ILinRe object; a sink helper implements it to receive its events.
    /// </summary>
    [ComImport]
    [Guid("C1207AA0-A6DF-4C77-8BDD-7B211CB5D164")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ILinReEvents
    {
        /// <summary>
        /// The ints pass by value. MacId is marshaled from a BSTR, and a null BSTR arrives as null.
        /// </summary>
        void OnProgress([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

        /// <summary>
        /// The bool is marshaled from a COM VARIANT_BOOL.
        /// </summary>
        void OnComplete([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

        void OnError([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
    }

    /// <summary>
    /// The events of ILinReEvents as .NET events; ILinReEvents_EventProvider connects them to the COM object.
    /// </summary>
    [ComEventInterface(typeof(ILinReEvents), typeof(ILinReEvents_EventProvider))]
    [ComVisible(false)]
    public interface ILinReEvents_Event
    {
        /// <summary>
        /// Each event is spelled as an add_ and remove_ pair; remove_ detaches only a delegate
        /// equal to one that was added.
        /// </summary>
        void add_OnProgress(ILinReEvents_OnProgressEventHandler d);
        void remove_OnProgress(ILinReEvents_OnProgressEventHandler d);
        void add_OnComplete(ILinReEvents_OnCompleteEventHandler d);
        void remove_OnComplete(ILinReEvents_OnCompleteEventHandler d);
        void add_OnError(ILinReEvents_OnErrorEventHandler d);
        void remove_OnError(ILinReEvents_OnErrorEventHandler d);
    }

    /// <summary>
    /// TypeIdentifier gives this delegate an identity made of a scope Guid and a name. A delegate
    /// in another assembly with the same pair counts as the same type, whatever its C# name.
    /// </summary>
    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ILinReEvents_OnProgressEventHandler")]
    public delegate void ILinReEvents_OnProgressEventHandler([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ILinReEvents_OnCompleteEventHandler")]
    public delegate void ILinReEvents_OnCompleteEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ILinReEvents_OnErrorEventHandler")]
    public delegate void ILinReEvents_OnErrorEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
}
