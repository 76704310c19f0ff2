/*
 * Receives IReceiptEvents calls from a COM event source and passes each call's arguments to the
 * delegate held in the matching public field, ignoring the call when that field is null. The
 * cookie field keeps the value that Advise returned for this sink, so the sink can later be
 * unadvised.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace velrilia
{

    /// <summary>
    /// FHidden hides the class in type libraries; ClassInterfaceType.None makes COM see it through
    /// IReceiptEvents rather than through a generated class interface.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class IReceiptEvents_SinkHelper : IReceiptEvents
    {
        public IReceiptEvents_OnProgressEventHandler m_OnProgressDelegate;
        public IReceiptEvents_OnCompleteEventHandler m_OnCompleteDelegate;
        public IReceiptEvents_OnErrorEventHandler m_OnErrorDelegate;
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
            if (m_OnErrorDelegate != null)
            {
                m_OnErrorDelegate(a, b, c);
                return;
            }
        }

        internal IReceiptEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnProgressDelegate = null;
            m_OnCompleteDelegate = null;
            m_OnErrorDelegate = null;
        }
    }
}
