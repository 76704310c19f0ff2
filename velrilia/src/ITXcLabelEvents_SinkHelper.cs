/*
 * Adapter that a COM event source calls through the ITXcLabelEvents interface. Each callback hands
 * its arguments unchanged to the matching delegate field when one is assigned, and otherwise
 * returns with nothing done. All fields are public and start empty (zero cookie, null delegates),
 * so whatever creates the sink through the internal constructor must fill them in.
 */
namespace velrilia
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    /// <summary>
    /// ClassInterfaceType.None stops a class interface being generated, so COM reaches the sink
    /// only through ITXcLabelEvents; FHidden hides it from type-library browsers.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class ITXcLabelEvents_SinkHelper : ITXcLabelEvents
    {
        
        public ITXcLabelEvents_OnProgressEventHandler m_OnProgressDelegate;
        
        public ITXcLabelEvents_OnCompleteEventHandler m_OnCompleteDelegate;
        
        public ITXcLabelEvents_OnErrorEventHandler m_OnErrorDelegate;
        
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
        
        internal ITXcLabelEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnProgressDelegate = null;
            m_OnCompleteDelegate = null;
            m_OnErrorDelegate = null;
        }
    }
}
