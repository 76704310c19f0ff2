namespace velrilia {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Hidden from type library browsers and exposes no class interface of its own. COM sees this
    /// object only through the events interface it implements.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class ITInterfaceBaseEvents_SinkHelper : velrilia.ITInterfaceBaseEvents {
        
        /// <summary>
        /// Only one delegate is held per event. Combining handlers into it with delegate addition
        /// is the way to reach several subscribers from a single sink.
        /// </summary>
        public ITInterfaceBaseEvents_OnProgressEventHandler m_OnProgressDelegate;
        
        public ITInterfaceBaseEvents_OnCompleteEventHandler m_OnCompleteDelegate;
        
        public ITInterfaceBaseEvents_OnErrorEventHandler m_OnErrorDelegate;
        
        /// <summary>
        /// Connection cookie for this sink. Zero means not connected; keep the stored value intact
        /// until the sink is detached, or the source cannot match the disconnect to this
        /// connection.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Passes the three progress values through unchanged and in the same order. With no
        /// delegate set, the call returns quietly and the progress report is dropped rather than
        /// raising an error back into the COM caller.
        /// </summary>
        public void OnProgress(int a, int b, string c) {
            if ((this.m_OnProgressDelegate != null)) {
                this.m_OnProgressDelegate(a, b, c);
                return;
            }
        }
        
        /// <summary>
        /// Forwards the completion text and flag unchanged. A null delegate means nobody is
        /// listening, and the completion is ignored.
        /// </summary>
        public void OnComplete(string a, bool b) {
            if ((this.m_OnCompleteDelegate != null)) {
                this.m_OnCompleteDelegate(a, b);
                return;
            }
        }
        
        /// <summary>
        /// Forwards the error text, code and detail unchanged. A null delegate drops the error
        /// silently, so a consumer that never subscribes will not see failures reported this way.
        /// </summary>
        public void OnError(string a, int b, string c) {
            if ((this.m_OnErrorDelegate != null)) {
                this.m_OnErrorDelegate(a, b, c);
                return;
            }
        }
        
        /// <summary>
        /// Starts with no subscribers and no cookie, so every callback is a no-op until a delegate
        /// is set. The cookie stays 0 until the event source connects this sink and stores the
        /// value it returns; disconnecting later needs that same value.
        /// </summary>
        internal ITInterfaceBaseEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_OnProgressDelegate = null;
            this.m_OnCompleteDelegate = null;
            this.m_OnErrorDelegate = null;
        }
    }
    
    /// <summary>
    /// Runtime proxy for a COM class identified by this GUID; the body holds no managed code. Every
    /// member is resolved by the runtime, so the GUID, the interface list and the order of members
    /// must stay as they are.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("velrilia.IDayReEvents\0\0")]
    [System.Runtime.InteropServices.GuidAttribute("DE800FC0-D1EB-4CF0-8764-BB7937868067")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(2)))]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class DayReClass : IDayRe, DayRe, IDayReEvents_Event {
        
        /// <summary>
        /// Clear, Add, First, Next, Write and Read use the 910xx range of dispatch ids. The ids,
        /// not the method names, decide which COM method runs on a late-bound call, so keep them
        /// fixed.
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
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(91017)]
        public virtual extern bool Write();
        
        /// <summary>
        /// Dispatch id 91018 is not used here: the numbering jumps from Write to Read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(91019)]
        public virtual extern bool Read([System.Runtime.InteropServices.InAttribute()] int Count);
        
        /// <summary>
        /// The device and transfer calls use a separate 9200xx range of ids. The MAC id string is
        /// marshalled as a BSTR, the COM string type with a length prefix.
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
        /// Abort is the only member of this range that returns nothing; each of the other members
        /// here returns a bool to report its outcome.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(920028)]
        public virtual extern void Abort();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(920029)]
        public virtual extern bool SyncDateTime();
        
        /// <summary>
        /// Returns a bool, matching the other transfer calls in this range.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(920030)]
        public virtual extern bool ClearPLU();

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
    
    /// <summary>
    /// Same member layout and same dispatch ids as the day class, bound to a different COM class
    /// and its own events interface. A change to one layout should be copied to the others so
    /// late-bound callers stay consistent.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("velrilia.IFontEvents\0\0")]
    [System.Runtime.InteropServices.GuidAttribute("C2195A4E-6C8F-477D-9A2A-2CB199E07DEB")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(2)))]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class FontClass : IFont, Font, IFontEvents_Event {
        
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
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(91017)]
        public virtual extern bool Write();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(91019)]
        public virtual extern bool Read([System.Runtime.InteropServices.InAttribute()] int Count);
        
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

        public virtual extern event IFontEvents_OnProgressEventHandler OnProgress;
        public virtual extern event IFontEvents_OnCompleteEventHandler OnComplete;
        public virtual extern event IFontEvents_OnErrorEventHandler OnError;
    }
    
    /// <summary>
    /// Identical shape to the day and font classes; only the GUID and the events interface differ.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("velrilia.IHourReEvents\0\0")]
    [System.Runtime.InteropServices.GuidAttribute("557C7395-1EE2-4441-9CC6-03425A5848EC")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(2)))]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class HourReClass : IHourRe, HourRe, IHourReEvents_Event {
        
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
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(91017)]
        public virtual extern bool Write();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(91019)]
        public virtual extern bool Read([System.Runtime.InteropServices.InAttribute()] int Count);
        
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

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnProgress(IHourReEvents_OnProgressEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnProgress(IHourReEvents_OnProgressEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnComplete(IHourReEvents_OnCompleteEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnComplete(IHourReEvents_OnCompleteEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnError(IHourReEvents_OnErrorEventHandler d);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnError(IHourReEvents_OnErrorEventHandler d);
    }
    
    /// <summary>
    /// Same layout again. The class name and its events interface name are used exactly as the type
    /// library gives them.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("velrilia.IIBuReClassEvents\0\0")]
    [System.Runtime.InteropServices.GuidAttribute("746D1115-F984-41C2-A103-81C578452501")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(2)))]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class IBuReClassClass : IIBuReClass, IBuReClass, IIBuReClassEvents_Event {
        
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
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(91017)]
        public virtual extern bool Write();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(91019)]
        public virtual extern bool Read([System.Runtime.InteropServices.InAttribute()] int Count);
        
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
