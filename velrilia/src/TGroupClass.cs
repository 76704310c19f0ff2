#pragma warning disable 1591

namespace velrilia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None)]
    [Guid("1C1AA7BB-C077-4FED-954F-2022250CBD82")]
    [ComSourceInterfaces("velrilia.ITGroupEvents\0\0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public class TGroupClass : ITGroup, TGroup, ITGroupEvents_Event
    {
        /// <summary>
        /// These dispatch identifiers match those used on the other interfaces in this document.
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

        /// <summary>
        /// Subscribing with += or -= runs runtime-supplied accessors that connect the handler to
        /// the ITGroupEvents source named above.
        /// </summary>
        public virtual extern event ITGroupEvents_OnProgressEventHandler OnProgress;
        public virtual extern event ITGroupEvents_OnCompleteEventHandler OnComplete;
        public virtual extern event ITGroupEvents_OnErrorEventHandler OnError;
    }
}
#pragma warning restore 1591
