/*
 * Declares the dispatch callbacks the COM object sends through ITUnitWeightEvents and re-exposes
 * them as three C# events, each typed by a matching delegate. A += on ITUnitWeightEvents_Event is
 * handled by the runtime through ITUnitWeightEvents_EventProvider. Each delegate's parameters
 * follow its callback one for one.
 */
using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Outgoing (source) interface of the ITUnitWeight object; a sink helper implements it to receive its events.
    /// </summary>
    [ComImport]
    [Guid("748DA48C-5C01-4265-A080-D15A98544A63")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITUnitWeightEvents
    {
        void OnProgress([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

        /// <summary>
        /// t is converted from a VARIANT_BOOL, so a handler only ever sees true or false.
        /// </summary>
        void OnComplete([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

        void OnError([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
    }

    /// <summary>
    /// The events of ITUnitWeightEvents as .NET events; ITUnitWeightEvents_EventProvider connects them to the COM object.
    /// </summary>
    [ComEventInterface(typeof(ITUnitWeightEvents), typeof(ITUnitWeightEvents_EventProvider))]
    [ComVisible(false)]
    public interface ITUnitWeightEvents_Event
    {
        /// <summary>
        /// These events compile to add_ and remove_ accessors, so subscribers use += and -=.
        /// Removing a handler that was never added has no effect.
        /// </summary>
        event ITUnitWeightEvents_OnProgressEventHandler OnProgress;
        event ITUnitWeightEvents_OnCompleteEventHandler OnComplete;
        event ITUnitWeightEvents_OnErrorEventHandler OnError;
    }

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITUnitWeightEvents_OnProgressEventHandler")]
    public delegate void ITUnitWeightEvents_OnProgressEventHandler([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITUnitWeightEvents_OnCompleteEventHandler")]
    public delegate void ITUnitWeightEvents_OnCompleteEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

    /// <summary>
    /// TypeIdentifier ties this delegate to a scope and name, and the runtime treats delegates
    /// carrying the same pair as one type.
    /// </summary>
    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITUnitWeightEvents_OnErrorEventHandler")]
    public delegate void ITUnitWeightEvents_OnErrorEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
}
