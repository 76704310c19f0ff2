#pragma warning disable 1591

namespace velrilia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// FCanCreate marks the class as creatable. The ComSourceInterfaces string is a
    /// double-null-terminated list naming one event interface.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("DFD9D079-FDDD-4301-83C6-B1C17CC74C39")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("velrilia.IReceiptEvents\0\0")]
    [ComImport]
    public class ReceiptClass : IReceipt, Receipt, IReceiptEvents_Event
    {
        /// <summary>
        /// DispId gives each member's dispatch identifier. Here 91013 to 91019 skip 91018, and the
        /// device-related methods use 920024 to 920030.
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
        /// Bool results come from the COM object's return value, converted by the interop
        /// marshaler.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91017)]
        public virtual extern bool Write();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91019)]
        public virtual extern bool Read([In] int Count);
        /// <summary>
        /// MacId is marshaled as a BSTR, and [In] limits marshaling to the direction toward the COM
        /// object.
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
        /// These event accessors also have no managed body; the runtime handles subscribing and
        /// unsubscribing the delegate d.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnProgress(IReceiptEvents_OnProgressEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnProgress(IReceiptEvents_OnProgressEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnComplete(IReceiptEvents_OnCompleteEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnComplete(IReceiptEvents_OnCompleteEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnError(IReceiptEvents_OnErrorEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnError(IReceiptEvents_OnErrorEventHandler d);
    }
}
#pragma warning restore 1591
