/*
 * Implements ITIAdMessageEvents by forwarding each of its three callbacks, OnProgress, OnComplete
 * and OnError, to a matching public delegate field, and drops the call when that field is null.
 * The internal constructor clears the cookie and all three delegates, so code in this assembly
 * creates the object and then sets whichever delegate it needs and the cookie.
 */
using System.Runtime.InteropServices;

namespace velrilia {

    /// <summary>
    /// FHidden hides the class from type library browsers, and ClassInterfaceType.None generates no
    /// class interface, so COM callers reach it only through ITIAdMessageEvents.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class ITIAdMessageEvents_SinkHelper : ITIAdMessageEvents {
        public ITIAdMessageEvents_OnProgressEventHandler m_OnProgressDelegate;
        public ITIAdMessageEvents_OnCompleteEventHandler m_OnCompleteDelegate;
        public ITIAdMessageEvents_OnErrorEventHandler m_OnErrorDelegate;
        public int m_dwCookie;
        #region ITIAdMessageEvents Members
        public void OnProgress(int current, int total, string message) {
            if (m_OnProgressDelegate != null) {
                ITIAdMessageEvents_OnProgressEventHandler theEventHandler = m_OnProgressDelegate;
                theEventHandler(current, total, message);
                return;
            }
        }
        public void OnComplete(string result, bool success) {
            if (m_OnCompleteDelegate != null) {
                ITIAdMessageEvents_OnCompleteEventHandler theEventHandler = m_OnCompleteDelegate;
                theEventHandler(result, success);
                return;
            }
        }
        public void OnError(string source, int code, string description) {
            if (m_OnErrorDelegate != null) {
                ITIAdMessageEvents_OnErrorEventHandler theEventHandler = m_OnErrorDelegate;
                theEventHandler(source, code, description);
                return;
            }
        }
        #endregion
        internal ITIAdMessageEvents_SinkHelper() {
            m_dwCookie = 0;
            m_OnProgressDelegate = null;
            m_OnCompleteDelegate = null;
            m_OnErrorDelegate = null;
        }
    }
}
