#pragma warning disable 1591

namespace velrilia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The event-source string lists one interface name and ends with a double null.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("velrilia.ITDefBarCodeEvents\0\0")]
    [Guid("B6330A73-2708-41D6-A08C-7A8FEFB7EE9B")]
    [ComImport]
    public class TDefBarCodeClass : ITDefBarCode, TDefBarCode, ITDefBarCodeEvents_Event
    {
        /// <summary>
        /// The dispatch identifiers repeat those of the other classes shown. They sit on separate
        /// interfaces, so equal numbers do not clash.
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
        /// Write and Read return the COM object's result as a bool, converted by the marshaler.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91017)]
        public virtual extern bool Write();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91019)]
        public virtual extern bool Read([In] int Count);
        /// <summary>
        /// [In] marshals MacId only toward the COM object, as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(920024)]
        public virtual extern void AddDevice([In] [MarshalAs(UnmanagedType.BStr)] string MacId);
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
        /// Adding or removing a handler through these bodiless accessors is carried out by the
        /// runtime, not by managed code here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnProgress(ITDefBarCodeEvents_OnProgressEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnProgress(ITDefBarCodeEvents_OnProgressEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnComplete(ITDefBarCodeEvents_OnCompleteEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnComplete(ITDefBarCodeEvents_OnCompleteEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnError(ITDefBarCodeEvents_OnErrorEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnError(ITDefBarCodeEvents_OnErrorEventHandler d);
    }
}
#pragma warning restore 1591
