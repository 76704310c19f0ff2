/*
 * Declares the outgoing interface that the IIBuReClass object uses to call back, a .NET view of
 * those callbacks as events, and a delegate for each. The Guid below is the interface id of that
 * source interface. Handlers subscribe through IIBuReClassEvents_Event rather than by implementing
 * this interface directly.
 */
using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Outgoing (source) interface of the IIBuReClass object; a sink helper implements it to receive its events.
    /// </summary>
    [ComImport]
    [Guid("2EEEB429-D21D-43D4-985A-11462A7AF050")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IIBuReClassEvents
    {
        /// <summary>
        /// Every parameter is [In], so a change a handler makes to one is not passed back to the
        /// caller.
        /// </summary>
        void OnProgress([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

        void OnComplete([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

        /// <summary>
        /// ErrId is a plain int. ErrMessage and MacId are BSTRs, and either may arrive as null.
        /// </summary>
        void OnError([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
    }

    /// <summary>
    /// The events of IIBuReClassEvents as .NET events; IIBuReClassEvents_EventProvider connects them to the COM object.
    /// </summary>
    [ComEventInterface(typeof(IIBuReClassEvents), typeof(IIBuReClassEvents_EventProvider))]
    [ComVisible(false)]
    public interface IIBuReClassEvents_Event
    {
        /// <summary>
        /// Each event has its own add_ and remove_ pair, and each call adds or removes one handler.
        /// </summary>
        void add_OnProgress(IIBuReClassEvents_OnProgressEventHandler d);
        void remove_OnProgress(IIBuReClassEvents_OnProgressEventHandler d);
        void add_OnComplete(IIBuReClassEvents_OnCompleteEventHandler d);
        void remove_OnComplete(IIBuReClassEvents_OnCompleteEventHandler d);
        void add_OnError(IIBuReClassEvents_OnErrorEventHandler d);
        void remove_OnError(IIBuReClassEvents_OnErrorEventHandler d);
    }

    /// <summary>
    /// TypeIdentifier marks this delegate for type equivalence under the same scope Guid as every
    /// other delegate here, keyed by the name given.
    /// </summary>
    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IIBuReClassEvents_OnProgressEventHandler")]
    public delegate void IIBuReClassEvents_OnProgressEventHandler([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IIBuReClassEvents_OnCompleteEventHandler")]
    public delegate void IIBuReClassEvents_OnCompleteEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.IIBuReClassEvents_OnErrorEventHandler")]
    public delegate void IIBuReClassEvents_OnErrorEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
}
