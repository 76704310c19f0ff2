/*
 * Receives IJiQiEvents callbacks from a COM event source and forwards each one to the delegate
 * stored in the matching public field. A callback whose delegate field is null is dropped
 * silently. The cookie field holds this sink's connection registration.
 */
namespace velrilia
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    
    /// <summary>
    /// FHidden hides the class in type libraries, and ClassInterfaceType.None stops COM from
    /// generating a class interface, so callers reach it only through IJiQiEvents.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class IJiQiEvents_SinkHelper : IJiQiEvents
    {
        
        public IJiQiEvents_OnProgressEventHandler m_OnProgressDelegate;
        
        public IJiQiEvents_OnCompleteEventHandler m_OnCompleteDelegate;
        
        public IJiQiEvents_OnErrorEventHandler m_OnErrorDelegate;
        
        /// <summary>
        /// Cookie returned when this sink is advised on a connection point and needed to unadvise
        /// it; it is zero until assigned.
        /// </summary>
        public int m_dwCookie;
        
        public void OnProgress(int a, int b, string c)
        {
            if ((m_OnProgressDelegate != null))
            {
                m_OnProgressDelegate(a, b, c);
                return;
            }
        }
        
        public void OnComplete(string a, bool b)
        {
            if ((m_OnCompleteDelegate != null))
            {
                m_OnCompleteDelegate(a, b);
                return;
            }
        }
        
        public void OnError(string a, int b, string c)
        {
            if ((m_OnErrorDelegate != null))
            {
                m_OnErrorDelegate(a, b, c);
                return;
            }
        }
        
        internal IJiQiEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnProgressDelegate = null;
            m_OnCompleteDelegate = null;
            m_OnErrorDelegate = null;
        }
    }
}
