/*
 * Exposes a COM coclass to managed code as an ordinary class. No member has a managed body; each
 * is marked InternalCall, so the runtime forwards the call to the matching member of the COM
 * object it creates behind the instance. Callers create it with new and reach its methods through
 * the implemented interfaces. The add_ and remove_ pairs let callers subscribe to the three
 * events, and the runtime wires these to the COM event source interface named in the attributes.
 * The managed class declares no fields of its own.
 */
namespace velrilia
{

    /// <summary>
    /// ComImport marks the class as defined in COM, and the Guid is the CLSID the runtime uses to
    /// create the object when new is called. ClassInterfaceType.None stops a class interface from
    /// being generated, so only the listed interfaces are exposed. The ComSourceInterfaces string
    /// is a null-separated list ending in two nulls that names the outgoing event interface.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.Guid("88A92EE2-85EF-44C0-B8DB-F3434D98B189")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfaces("velrilia.IWeekReEvents\0\0")]
    public class WeekReClass : velrilia.IWeekRe, velrilia.WeekRe, velrilia.IWeekReEvents_Event
    {
        /// <summary>
        /// The DispId values are the dispatch identifiers used when a member is reached by late
        /// binding through IDispatch. They must match the ones the COM object reports, or such
        /// calls land on a different member.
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
        
        /// <summary>
        /// The In attribute marshals idx only from caller to the COM object; as an int it is passed
        /// by value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(0x16388)]
        public virtual extern void Next([System.Runtime.InteropServices.In()] int idx);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(0x16389)]
        public virtual extern bool Write();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(0x1638b)]
        public virtual extern bool Read([System.Runtime.InteropServices.In()] int Count);
        
        /// <summary>
        /// MarshalAs BStr converts the managed string to a COM BSTR for the duration of the call;
        /// CheckStatus below marshals MacId the same way.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(0xe09d8)]
        public virtual extern void AddDevice([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string MacId);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(0xe09d9)]
        public virtual extern bool CheckStatus([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string MacId);
        
        /// <summary>
        /// This and the following methods take no arguments, so only the return value crosses the
        /// interop boundary.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(0xe09da)]
        public virtual extern bool UpDate();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(0xe09db)]
        public virtual extern bool Ping();
        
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
        /// These add_ and remove_ methods are the accessors for the events declared on
        /// IWeekReEvents_Event, and the runtime routes them to the COM event source named in
        /// ComSourceInterfaces.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnProgress(IWeekReEvents_OnProgressEventHandler d);
        /// <summary>
        /// Removal matches by delegate equality, so pass a delegate equal to the one given to
        /// add_OnProgress or the handler stays attached.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnProgress(IWeekReEvents_OnProgressEventHandler d);
        /// <summary>
        /// Same accessor pattern as OnProgress, for the OnComplete event.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnComplete(IWeekReEvents_OnCompleteEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnComplete(IWeekReEvents_OnCompleteEventHandler d);
        /// <summary>
        /// Same accessor pattern again, for the OnError event.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnError(IWeekReEvents_OnErrorEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnError(IWeekReEvents_OnErrorEventHandler d);
    }
}
