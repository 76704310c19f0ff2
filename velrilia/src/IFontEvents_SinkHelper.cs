/*
 * Receives calls from a COM source through IFontEvents and relays each one to the matching
 * delegate field, passing the arguments through unchanged. A callback whose delegate is null is
 * ignored. Code that advises this sink is expected to set one or more delegate fields and to store
 * the Advise cookie in m_dwCookie for a later Unadvise.
 */
using System.Runtime.InteropServices;

namespace velrilia {

    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class IFontEvents_SinkHelper : IFontEvents {
        public IFontEvents_OnProgressEventHandler m_OnProgressDelegate;
        public IFontEvents_OnCompleteEventHandler m_OnCompleteDelegate;
        public IFontEvents_OnErrorEventHandler m_OnErrorDelegate;
        /// <summary>
        /// Stores the connection cookie; it stays 0 until the code that advises this sink writes
        /// it.
        /// </summary>
        public int m_dwCookie;
        #region IFontEvents Members
        /// <summary>
        /// The delegate is invoked through a local variable rather than the field itself. With no
        /// progress delegate, the call just returns.
        /// </summary>
        public void OnProgress(int current, int total, string message) {
            if (m_OnProgressDelegate != null) {
                IFontEvents_OnProgressEventHandler theEventHandler = m_OnProgressDelegate;
                theEventHandler(current, total, message);
                return;
            }
        }
        public void OnComplete(string result, bool success) {
            if (m_OnCompleteDelegate != null) {
                IFontEvents_OnCompleteEventHandler theEventHandler = m_OnCompleteDelegate;
                theEventHandler(result, success);
                return;
            }
        }
        public void OnError(string source, int code, string description) {
            if (m_OnErrorDelegate != null) {
                IFontEvents_OnErrorEventHandler theEventHandler = m_OnErrorDelegate;
                theEventHandler(source, code, description);
                return;
            }
        }
        #endregion
        /// <summary>
        /// The constructor is internal, so sinks are created only inside this assembly. They start
        /// with no delegates and a zero cookie.
        /// </summary>
        internal IFontEvents_SinkHelper() {
            m_dwCookie = 0;
            m_OnProgressDelegate = null;
            m_OnCompleteDelegate = null;
            m_OnErrorDelegate = null;
        }
    }
}
