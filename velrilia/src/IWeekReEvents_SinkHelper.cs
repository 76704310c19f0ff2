/*
 * Forwards progress, completion and error callbacks arriving through IWeekReEvents to whichever
 * delegates are stored in the public fields, passing every argument through unchanged.
 */
namespace velrilia
{
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class IWeekReEvents_SinkHelper : velrilia.IWeekReEvents
    {
        /// <summary>
        /// These delegates and m_dwCookie are public, so the code that creates the helper wires
        /// them up directly.
        /// </summary>
        public velrilia.IWeekReEvents_OnProgressEventHandler m_OnProgressDelegate;
        public velrilia.IWeekReEvents_OnCompleteEventHandler m_OnCompleteDelegate;
        public velrilia.IWeekReEvents_OnErrorEventHandler m_OnErrorDelegate;
        public int m_dwCookie;
        public void OnProgress(int a, int b, string c)
        {
            // Checking for null first means a callback that arrives before a handler is assigned
            // does nothing.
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
            if (m_OnErrorDelegate != null)
            {
                m_OnErrorDelegate(a, b, c);
                return;
            }
        }
        /// <summary>
        /// Internal constructor; the explicit resets match the defaults the fields would have
        /// anyway.
        /// </summary>
        internal IWeekReEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnProgressDelegate = null;
            m_OnCompleteDelegate = null;
            m_OnErrorDelegate = null;
        }
    }
}
