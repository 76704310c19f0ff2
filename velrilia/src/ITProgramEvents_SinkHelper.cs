/*
 * Implements ITProgramEvents by relaying OnProgress, OnComplete and OnError to the delegates
 * stored in its public fields. Each method reads its field into a local and invokes that local,
 * and any method whose field is null returns without doing anything.
 */
using System.Runtime.InteropServices;

namespace velrilia {
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class ITProgramEvents_SinkHelper : ITProgramEvents {
        public ITProgramEvents_OnProgressEventHandler m_OnProgressDelegate;
        public ITProgramEvents_OnCompleteEventHandler m_OnCompleteDelegate;
        public ITProgramEvents_OnErrorEventHandler m_OnErrorDelegate;
        /// <summary>
        /// Only zeroed here; it is kept for code that sets it after construction, and nothing
        /// inside the class reads it.
        /// </summary>
        public int m_dwCookie;
        #region ITProgramEvents Members
        public void OnProgress(int current, int total, string message) {
            if (m_OnProgressDelegate != null) {
                ITProgramEvents_OnProgressEventHandler theEventHandler = m_OnProgressDelegate;
                theEventHandler(current, total, message);
                return;
            }
        }
        public void OnComplete(string result, bool success) {
            if (m_OnCompleteDelegate != null) {
                ITProgramEvents_OnCompleteEventHandler theEventHandler = m_OnCompleteDelegate;
                theEventHandler(result, success);
                return;
            }
        }
        public void OnError(string source, int code, string description) {
            if (m_OnErrorDelegate != null) {
                ITProgramEvents_OnErrorEventHandler theEventHandler = m_OnErrorDelegate;
                theEventHandler(source, code, description);
                return;
            }
        }
        #endregion
        /// <summary>
        /// Internal constructor: helpers are built only inside this assembly, starting with no
        /// delegates.
        /// </summary>
        internal ITProgramEvents_SinkHelper() {
            m_dwCookie = 0;
            m_OnProgressDelegate = null;
            m_OnCompleteDelegate = null;
            m_OnErrorDelegate = null;
        }
    }
}
