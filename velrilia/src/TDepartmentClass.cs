#pragma warning disable 1591

namespace velrilia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid here is the class ID. ComSourceInterfaces names one event interface in a
    /// double-null-terminated string.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("12F12FC9-A5C0-48F3-A22E-BBC9861291AD")]
    [ComSourceInterfaces("velrilia.ITDepartmentEvents\0\0")]
    [ComImport]
    public class TDepartmentClass : ITDepartment, TDepartment, ITDepartmentEvents_Event
    {
        /// <summary>
        /// DispId supplies the dispatch identifier used when this member is invoked through COM
        /// dispatch.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91013)]
        public virtual extern void Clear();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91014)]
        public virtual extern void Add();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91015)]
        public virtual extern void First();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91016)]
        public virtual extern void Next([In] int idx);
        /// <summary>
        /// The bool returned by Write and Read is whatever the COM object reports, converted by
        /// interop.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91017)]
        public virtual extern bool Write();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91019)]
        public virtual extern bool Read([In] int Count);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(920024)]
        public virtual extern void AddDevice([In] [MarshalAs(UnmanagedType.BStr)] string MacId);
        /// <summary>
        /// MacId travels as a BSTR, in the direction toward the COM object only.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(920025)]
        public virtual extern bool CheckStatus([In] [MarshalAs(UnmanagedType.BStr)] string MacId);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(920026)]
        public virtual extern bool UpDate();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(920027)]
        public virtual extern bool Ping();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(920028)]
        public virtual extern void Abort();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(920029)]
        public virtual extern bool SyncDateTime();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(920030)]
        public virtual extern bool ClearPLU();

        /// <summary>
        /// The runtime implements these accessors, which attach or detach the delegate d on the COM
        /// event source.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnProgress(ITDepartmentEvents_OnProgressEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnProgress(ITDepartmentEvents_OnProgressEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnComplete(ITDepartmentEvents_OnCompleteEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnComplete(ITDepartmentEvents_OnCompleteEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnError(ITDepartmentEvents_OnErrorEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnError(ITDepartmentEvents_OnErrorEventHandler d);
    }
}
#pragma warning restore 1591
