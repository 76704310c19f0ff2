/*
 * Declares the dispatch callbacks ITIngredientEvents receives from the COM object and exposes them
 * to .NET callers as three events, each backed by its own delegate type. Handlers are attached
 * with += on ITIngredientEvents_Event, and the runtime sends those subscriptions to the provider
 * named in ComEventInterface. The delegate signatures match the callbacks parameter for parameter.
 */
using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Outgoing (source) interface of the ITIngredient object; a sink helper implements it to receive its events.
    /// </summary>
    [ComImport]
    [Guid("AC3C87D5-E103-4958-A541-4C91EA47795E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITIngredientEvents
    {
        void OnProgress([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

        void OnComplete([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

        /// <summary>
        /// ErrId and ErrMessage are passed in only. A null BSTR from the COM side arrives as a null
        /// string, so a handler should not assume ErrMessage has text.
        /// </summary>
        void OnError([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
    }

    /// <summary>
    /// The events of ITIngredientEvents as .NET events; ITIngredientEvents_EventProvider connects them to the COM object.
    /// </summary>
    [ComEventInterface(typeof(ITIngredientEvents), typeof(ITIngredientEvents_EventProvider))]
    [ComVisible(false)]
    public interface ITIngredientEvents_Event
    {
        /// <summary>
        /// Declared as C# events, these compile to the same add_/remove_ accessor methods the other
        /// event interfaces here declare directly, so callers use += and -=.
        /// </summary>
        event ITIngredientEvents_OnProgressEventHandler OnProgress;
        event ITIngredientEvents_OnCompleteEventHandler OnComplete;
        event ITIngredientEvents_OnErrorEventHandler OnError;
    }

    /// <summary>
    /// The scope and name in TypeIdentifier let the runtime match this delegate with an identically
    /// identified one in another assembly.
    /// </summary>
    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITIngredientEvents_OnProgressEventHandler")]
    public delegate void ITIngredientEvents_OnProgressEventHandler([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITIngredientEvents_OnCompleteEventHandler")]
    public delegate void ITIngredientEvents_OnCompleteEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);

    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITIngredientEvents_OnErrorEventHandler")]
    public delegate void ITIngredientEvents_OnErrorEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
}
