/*
 * Declares a second COM-imported coclass with the same shape as HourReClass: its extern
 * InternalCall members have no managed code and are dispatched by the runtime to the COM object
 * registered under this class GUID. The members are reachable only through IIBuReClass and
 * IBuReClass, because ClassInterfaceType.None suppresses a generated class interface. Events come
 * from the outgoing interface named in ComSourceInterfaces, velrilia.IIBuReClassEvents, and are
 * subscribed through the IIBuReClassEvents_Event accessors at the end of the class.
 */
namespace velrilia {
    using System.Runtime.InteropServices;
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("velrilia.IIBuReClassEvents\0\0")]
    [System.Runtime.InteropServices.GuidAttribute("746D1115-F984-41C2-A103-81C578452501")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(2)))]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class IBuReClassClass : IIBuReClass, IBuReClass, IIBuReClassEvents_Event {
        
        /// <summary>
        /// The DispId values identify members to IDispatch callers; they must keep matching the COM
        /// type's dispatch IDs, or late-bound calls reach the wrong member.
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
        /// Next's int is an In parameter: the value flows only into the COM call and is never
        /// written back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(91016)]
        public virtual extern void Next([System.Runtime.InteropServices.InAttribute()] int idx);
        
        /// <summary>
        /// Without PreserveSig, an error HRESULT from any of these calls is turned into a thrown
        /// COMException, so a bool result of false comes from a call that otherwise completed
        /// normally.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(91017)]
        public virtual extern bool Write();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(91019)]
        public virtual extern bool Read([System.Runtime.InteropServices.InAttribute()] int Count);
        
        /// <summary>
        /// The string is converted to a BSTR for the call and freed afterwards by the interop
        /// marshaler; passing null sends a null BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(920024)]
        public virtual extern void AddDevice([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string MacId);
        
        /// <summary>
        /// CheckStatus shares AddDevice's BSTR marshaling of MacId and returns the COM result as
        /// bool.
        /// </summary>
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
        /// Abort, like Clear, Add, First and Next, returns void, so failure is visible only as an
        /// exception or through an OnError event.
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
        /// The event accessors for OnProgress, OnComplete and OnError take the IIBuReClassEvents
        /// delegate types and, like the other members, have no managed body for the runtime to
        /// bypass.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnProgress(IIBuReClassEvents_OnProgressEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnProgress(IIBuReClassEvents_OnProgressEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnComplete(IIBuReClassEvents_OnCompleteEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnComplete(IIBuReClassEvents_OnCompleteEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnError(IIBuReClassEvents_OnErrorEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnError(IIBuReClassEvents_OnErrorEventHandler d);
    }
}
