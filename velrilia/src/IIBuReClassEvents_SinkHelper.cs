/*
 * Relays each of three event callbacks from the IIBuReClassEvents interface to a delegate held in
 * a public field, passing the arguments unchanged, so a caller subscribes by assigning that field.
 */
namespace velrilia
{
    /// <summary>
    /// ClassInterfaceType.None exposes only the implemented event interface to COM, and FHidden
    /// hides the type in type-library browsers.
    /// </summary>
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class IIBuReClassEvents_SinkHelper : velrilia.IIBuReClassEvents
    {
        public velrilia.IIBuReClassEvents_OnProgressEventHandler m_OnProgressDelegate;
        public velrilia.IIBuReClassEvents_OnCompleteEventHandler m_OnCompleteDelegate;
        public velrilia.IIBuReClassEvents_OnErrorEventHandler m_OnErrorDelegate;
        public int m_dwCookie;
        public void OnProgress(int a, int b, string c)
        {
            // With no delegate assigned, the callback is ignored rather than throwing.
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
        /// Internal, so only this assembly can create one; it starts with a zero cookie and no
        /// handlers.
        /// </summary>
        internal IIBuReClassEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnProgressDelegate = null;
            m_OnCompleteDelegate = null;
            m_OnErrorDelegate = null;
        }
    }
}
