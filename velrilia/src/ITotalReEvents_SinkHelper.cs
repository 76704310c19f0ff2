/*
 * Uses the same forwarding pattern for the ITotalReEvents interface: each callback hands its
 * arguments straight to the delegate in the matching public field, and only those fields decide
 * what happens.
 */
namespace velrilia
{
    /// <summary>
    /// No generated class interface is exposed to COM, only ITotalReEvents, and the type is flagged
    /// hidden in its type library.
    /// </summary>
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class ITotalReEvents_SinkHelper : velrilia.ITotalReEvents
    {
        public velrilia.ITotalReEvents_OnProgressEventHandler m_OnProgressDelegate;
        public velrilia.ITotalReEvents_OnCompleteEventHandler m_OnCompleteDelegate;
        public velrilia.ITotalReEvents_OnErrorEventHandler m_OnErrorDelegate;
        public int m_dwCookie;
        public void OnProgress(int a, int b, string c)
        {
            if (m_OnProgressDelegate != null)
            {
                m_OnProgressDelegate(a, b, c);
                return;
            }
        }

        public void OnComplete(string a, bool b)
        {
            if (m_OnCompleteDelegate != null)
            {
                m_OnCompleteDelegate(a, b);
                return;
            }
        }

        public void OnError(string a, int b, string c)
        {
            // A null m_OnErrorDelegate makes the error report a no-op; nothing is logged or
            // rethrown here.
            if (m_OnErrorDelegate != null)
            {
                m_OnErrorDelegate(a, b, c);
                return;
            }
        }
        internal ITotalReEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnProgressDelegate = null;
            m_OnCompleteDelegate = null;
            m_OnErrorDelegate = null;
        }
    }
}
