/*
 * Makes a COM class usable from managed code as ZuReClass: new ZuReClass() has the runtime create
 * the COM object named by the Guid, and each extern member forwards its call to that object. The
 * wrapper keeps no state and imposes no call order. Every type is written fully qualified instead
 * of through using directives. Handlers for the IZuReEvents callbacks are attached and detached
 * through the add_/remove_ pairs at the end.
 */
namespace velrilia
{

    /// <summary>
    /// ComImport with FCanCreate lets the type be created with new. ClassInterfaceType.None means
    /// no class interface is generated, so members are reached through IZuRe and ZuRe. The
    /// ComSourceInterfaces string names the single event interface, ended by a double null.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.Guid("1711CAB4-56FF-40C9-94AA-4B3F1B196B00")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfaces("velrilia.IZuReEvents\0\0")]
    public class ZuReClass : velrilia.IZuRe, velrilia.ZuRe, velrilia.IZuReEvents_Event
    {
        /// <summary>
        /// Dispatch IDs here are written in hex: 0x16385 is 65536 + 6×4096 + 3×256 + 8×16 + 5 =
        /// 91013, the same value Clear carries in the decimal-written wrappers, so any change of
        /// notation must keep the value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(0x16385)]
        public virtual extern void Clear();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(0x16386)]
        public virtual extern void Add();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(0x16387)]
        public virtual extern void First();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(0x16388)]
        public virtual extern void Next([System.Runtime.InteropServices.In()] int idx);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(0x16389)]
        public virtual extern bool Write();
        
        /// <summary>
        /// 0x1638b is 91019, not the next value after Write's 0x16389 (91017); these are
        /// identifiers, not a sequence.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(0x1638b)]
        public virtual extern bool Read([System.Runtime.InteropServices.In()] int Count);
        
        /// <summary>
        /// 0xe09d8 works out to 14×65536 + 9×256 + 13×16 + 8 = 920024, the AddDevice ID used in the
        /// other wrappers; MacId is marshaled as a BSTR for the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(0xe09d8)]
        public virtual extern void AddDevice([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string MacId);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(0xe09d9)]
        public virtual extern bool CheckStatus([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string MacId);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(0xe09da)]
        public virtual extern bool UpDate();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(0xe09db)]
        public virtual extern bool Ping();
        
        /// <summary>
        /// Abort returns nothing, so the caller gets no result from it telling whether anything
        /// stopped.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(0xe09dc)]
        public virtual extern void Abort();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(0xe09dd)]
        public virtual extern bool SyncDateTime();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(0xe09de)]
        public virtual extern bool ClearPLU();

        /// <summary>
        /// These accessor methods are backed by the runtime with a connection to the IZuReEvents
        /// source; a delegate must be attached through add_ for that event's callbacks to reach
        /// managed code.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnProgress(IZuReEvents_OnProgressEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnProgress(IZuReEvents_OnProgressEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnComplete(IZuReEvents_OnCompleteEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnComplete(IZuReEvents_OnCompleteEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnError(IZuReEvents_OnErrorEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnError(IZuReEvents_OnErrorEventHandler d);
    }
}
