/*
 * Declares a .NET class for a COM class, with no method bodies of its own. Creating an instance
 * asks COM for the object registered under the class Guid, and each call is forwarded to that
 * object. It exposes thirteen extern methods and three extern events. The methods return either
 * nothing or a bool produced on the COM side, and two of them take a MacId string marshalled as a
 * BSTR. The events use the IFontEvents delegate types, and ComSourceInterfaces names IFontEvents
 * as the interface the object raises them on.
 */
namespace velrilia {
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// ComImport makes new FontClass() create the COM object whose class id is the Guid below, so
    /// that Guid must match a registered COM class or creation fails. The ComSourceInterfaces
    /// string lists source interface names separated by null characters and ends with a double
    /// null; this one names only IFontEvents.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("velrilia.IFontEvents\0\0")]
    [System.Runtime.InteropServices.GuidAttribute("C2195A4E-6C8F-477D-9A2A-2CB199E07DEB")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(2)))]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class FontClass : IFont, Font, IFontEvents_Event {
        
        /// <summary>
        /// An extern InternalCall method has no .NET body; the runtime forwards the call to the COM
        /// object. The DispId must equal the id the COM object gives this member.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(91013)]
        public virtual extern void Clear();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(91014)]
        public virtual extern void Add();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(91015)]
        public virtual extern void First();
        
        /// <summary>
        /// idx is passed by value and marked In, so nothing is returned through it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(91016)]
        public virtual extern void Next([System.Runtime.InteropServices.InAttribute()] int idx);
        
        /// <summary>
        /// The bool result comes from the COM object. If that object reports a failure HRESULT
        /// instead, the runtime throws a COMException rather than returning false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(91017)]
        public virtual extern bool Write();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(91019)]
        public virtual extern bool Read([System.Runtime.InteropServices.InAttribute()] int Count);
        
        /// <summary>
        /// For the call, the runtime allocates a BSTR from the .NET MacId string and frees it
        /// afterwards. A null string is passed as a null BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(920024)]
        public virtual extern void AddDevice([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string MacId);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(920025)]
        public virtual extern bool CheckStatus([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string MacId);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(920026)]
        public virtual extern bool UpDate();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(920027)]
        public virtual extern bool Ping();
        
        /// <summary>
        /// Abort returns nothing, so any outcome has to come from later calls or events.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(920028)]
        public virtual extern void Abort();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(920029)]
        public virtual extern bool SyncDateTime();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(920030)]
        public virtual extern bool ClearPLU();

        /// <summary>
        /// The events are extern as well. Adding or removing a handler runs accessors the runtime
        /// supplies for IFontEvents_Event, and the handler runs when the COM object raises the
        /// matching IFontEvents callback.
        /// </summary>
        public virtual extern event IFontEvents_OnProgressEventHandler OnProgress;
        public virtual extern event IFontEvents_OnCompleteEventHandler OnComplete;
        public virtual extern event IFontEvents_OnErrorEventHandler OnError;
    }
}
