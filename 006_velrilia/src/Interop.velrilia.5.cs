#pragma warning disable 1591

namespace velrilia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// COM coclass wrapper: [ComImport] means the runtime creates the object through COM from the
    /// Guid above, and every extern method is routed to the registered library rather than to
    /// managed code. The Guid must match the registered class or creation fails, so it must not be
    /// edited.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("DFD9D079-FDDD-4301-83C6-B1C17CC74C39")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("velrilia.IReceiptEvents\0\0")]
    [ComImport]
    public class ReceiptClass : IReceipt, Receipt, IReceiptEvents_Event
    {
        /// <summary>
        /// InternalCall together with extern means this method has no managed body. The call goes
        /// through the COM interop layer, and the class must stay non-sealed with virtual members
        /// to match the imported interfaces.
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
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91017)]
        public virtual extern bool Write();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91019)]
        public virtual extern bool Read([In] int Count);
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

    /// <summary>
    /// Same COM member layout and DispIds as ReceiptClass. Only the class Guid and the event source
    /// interface differ.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("velrilia.ITDefBarCodeEvents\0\0")]
    [Guid("B6330A73-2708-41D6-A08C-7A8FEFB7EE9B")]
    [ComImport]
    public class TDefBarCodeClass : ITDefBarCode, TDefBarCode, ITDefBarCodeEvents_Event
    {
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
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91017)]
        public virtual extern bool Write();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91019)]
        public virtual extern bool Read([In] int Count);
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

    /// <summary>
    /// Same COM member layout and DispIds as ReceiptClass. Only the class Guid and the event source
    /// interface differ.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("12F12FC9-A5C0-48F3-A22E-BBC9861291AD")]
    [ComSourceInterfaces("velrilia.ITDepartmentEvents\0\0")]
    [ComImport]
    public class TDepartmentClass : ITDepartment, TDepartment, ITDepartmentEvents_Event
    {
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
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91017)]
        public virtual extern bool Write();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91019)]
        public virtual extern bool Read([In] int Count);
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

    /// <summary>
    /// Same COM member layout and DispIds as ReceiptClass. Only the class Guid and the event source
    /// interface differ.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("519EE657-5F89-4F6B-A7F1-62AECFDCEE09")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("velrilia.ITDiscountEvents\0\0")]
    [ComImport]
    public class TDiscountClass : ITDiscount, TDiscount, ITDiscountEvents_Event
    {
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
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91017)]
        public virtual extern bool Write();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91019)]
        public virtual extern bool Read([In] int Count);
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

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnProgress(ITDiscountEvents_OnProgressEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnProgress(ITDiscountEvents_OnProgressEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnComplete(ITDiscountEvents_OnCompleteEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnComplete(ITDiscountEvents_OnCompleteEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnError(ITDiscountEvents_OnErrorEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnError(ITDiscountEvents_OnErrorEventHandler d);
    }

    /// <summary>
    /// Same COM member layout and DispIds as ReceiptClass. Only the class Guid and the event source
    /// interface differ.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("1C1AA7BB-C077-4FED-954F-2022250CBD82")]
    [ComSourceInterfaces("velrilia.ITGroupEvents\0\0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public class TGroupClass : ITGroup, TGroup, ITGroupEvents_Event
    {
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
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91017)]
        public virtual extern bool Write();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91019)]
        public virtual extern bool Read([In] int Count);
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

        public virtual extern event ITGroupEvents_OnProgressEventHandler OnProgress;
        public virtual extern event ITGroupEvents_OnCompleteEventHandler OnComplete;
        public virtual extern event ITGroupEvents_OnErrorEventHandler OnError;
    }

    /// <summary>
    /// Same COM member layout and DispIds as ReceiptClass. Only the class Guid and the event source
    /// interface differ.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("F8A50300-9C31-47AC-AB38-C7FF89FDB8C7")]
    [ComSourceInterfaces("velrilia.ITHotKeyEvents\0\0")]
    [ComImport]
    public class THotKeyClass : ITHotKey, THotKey, ITHotKeyEvents_Event
    {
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
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91017)]
        public virtual extern bool Write();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91019)]
        public virtual extern bool Read([In] int Count);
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

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnProgress(ITHotKeyEvents_OnProgressEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnProgress(ITHotKeyEvents_OnProgressEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnComplete(ITHotKeyEvents_OnCompleteEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnComplete(ITHotKeyEvents_OnCompleteEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnError(ITHotKeyEvents_OnErrorEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnError(ITHotKeyEvents_OnErrorEventHandler d);
    }

    /// <summary>
    /// Same COM member layout and DispIds as ReceiptClass. Only the class Guid and the event source
    /// interface differ. The attribute order here has no effect.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("velrilia.ITIAdMessageEvents\0\0")]
    [Guid("214B0CD5-62F0-43C9-8923-043E9F982A15")]
    public class TIAdMessageClass : ITIAdMessage, TIAdMessage, ITIAdMessageEvents_Event
    {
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
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91017)]
        public virtual extern bool Write();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91019)]
        public virtual extern bool Read([In] int Count);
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

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnProgress(ITIAdMessageEvents_OnProgressEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnProgress(ITIAdMessageEvents_OnProgressEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnComplete(ITIAdMessageEvents_OnCompleteEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnComplete(ITIAdMessageEvents_OnCompleteEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnError(ITIAdMessageEvents_OnErrorEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnError(ITIAdMessageEvents_OnErrorEventHandler d);
    }

    /// <summary>
    /// Same COM member layout and DispIds as ReceiptClass. Only the class Guid and the event source
    /// interface differ.
    /// </summary>
    [Guid("E0E72D3A-1B9E-4E56-AF01-2E3B334BB7AD")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("velrilia.ITIngredientEvents\0\0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public class TIngredientClass : ITIngredient, TIngredient, ITIngredientEvents_Event
    {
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
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91017)]
        public virtual extern bool Write();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91019)]
        public virtual extern bool Read([In] int Count);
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

        public virtual extern event ITIngredientEvents_OnProgressEventHandler OnProgress;
        public virtual extern event ITIngredientEvents_OnCompleteEventHandler OnComplete;
        public virtual extern event ITIngredientEvents_OnErrorEventHandler OnError;
    }
}
#pragma warning restore 1591
