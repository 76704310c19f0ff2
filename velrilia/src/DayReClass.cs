/*
 * Binds the COM class registered under the Guid below to .NET: the class is ComImport and each
 * member is extern with InternalCall, so the runtime forwards every call to the COM object and no
 * managed body runs. Methods are reached through IDayRe by the DispId each carries, and DayRe
 * combines that interface with the callback registration of IDayReEvents_Event. Callbacks arrive
 * through the IDayReEvents source interface named in ComSourceInterfaces, connected and
 * disconnected by the add_ and remove_ methods at the end.
 */
namespace velrilia {
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// ComSourceInterfaces takes source interface names separated by null characters and ended by a
    /// double null; ClassInterfaceType.None means no class interface is generated, so clients reach
    /// the object only through the interfaces it implements.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("velrilia.IDayReEvents\0\0")]
    [System.Runtime.InteropServices.GuidAttribute("DE800FC0-D1EB-4CF0-8764-BB7937868067")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(2)))]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class DayReClass : IDayRe, DayRe, IDayReEvents_Event {
        
        /// <summary>
        /// Each DispId here matches the one IDayRe declares for the same member, so late-bound
        /// calls through the dispatch interface and calls on the class reach the same COM member.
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
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(91016)]
        public virtual extern void Next([System.Runtime.InteropServices.InAttribute()] int idx);
        
        /// <summary>
        /// The bool result is set by the COM object; COM interop marshals it as VARIANT_BOOL by
        /// default.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(91017)]
        public virtual extern bool Write();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(91019)]
        public virtual extern bool Read([System.Runtime.InteropServices.InAttribute()] int Count);
        
        /// <summary>
        /// MacId is passed as a BSTR and marked In only, so nothing the COM side does to it is
        /// copied back.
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
        /// The add_ and remove_ pairs implement IDayReEvents_Event; the runtime routes them to
        /// IDayReEvents_EventProvider, which ComEventInterface names, to connect the delegate to
        /// the COM object's callbacks or disconnect it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnProgress(IDayReEvents_OnProgressEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnProgress(IDayReEvents_OnProgressEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnComplete(IDayReEvents_OnCompleteEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnComplete(IDayReEvents_OnCompleteEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnError(IDayReEvents_OnErrorEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnError(IDayReEvents_OnErrorEventHandler d);
    }
}
