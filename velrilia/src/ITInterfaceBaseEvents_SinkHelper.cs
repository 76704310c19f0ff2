/*
 * Forwards the three ITInterfaceBaseEvents callbacks to public delegate fields, one field per
 * callback, so a caller of the interface ends up invoking ordinary .NET delegates. Callers set the
 * fields directly after construction, and any callback whose delegate is still null returns
 * without effect.
 */
namespace velrilia {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// FHidden keeps the class out of type library browsing, and ClassInterfaceType.None exposes
    /// only the ITInterfaceBaseEvents interface to COM.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class ITInterfaceBaseEvents_SinkHelper : velrilia.ITInterfaceBaseEvents {
        
        public ITInterfaceBaseEvents_OnProgressEventHandler m_OnProgressDelegate;
        
        public ITInterfaceBaseEvents_OnCompleteEventHandler m_OnCompleteDelegate;
        
        public ITInterfaceBaseEvents_OnErrorEventHandler m_OnErrorDelegate;
        
        /// <summary>
        /// Plain storage: the class only zeroes it in the constructor.
        /// </summary>
        public int m_dwCookie;
        
        public void OnProgress(int a, int b, string c) {
            if ((this.m_OnProgressDelegate != null)) {
                this.m_OnProgressDelegate(a, b, c);
                return;
            }
        }
        
        public void OnComplete(string a, bool b) {
            if ((this.m_OnCompleteDelegate != null)) {
                this.m_OnCompleteDelegate(a, b);
                return;
            }
        }
        
        public void OnError(string a, int b, string c) {
            if ((this.m_OnErrorDelegate != null)) {
                this.m_OnErrorDelegate(a, b, c);
                return;
            }
        }
        
        internal ITInterfaceBaseEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_OnProgressDelegate = null;
            this.m_OnCompleteDelegate = null;
            this.m_OnErrorDelegate = null;
        }
    }
}
