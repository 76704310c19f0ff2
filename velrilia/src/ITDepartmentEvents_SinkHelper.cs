/*
 * Receives ITDepartmentEvents callbacks as a COM-visible sink and passes each one to the matching
 * public delegate field. OnProgress, OnComplete and OnError each check their own field and invoke
 * it with the same arguments. A call whose delegate is null does nothing. The internal constructor
 * starts with all fields empty and m_dwCookie at zero.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace velrilia
{
    /// <summary>
    /// Hidden in the type library and given no class interface, so COM reaches the object only
    /// through ITDepartmentEvents.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class ITDepartmentEvents_SinkHelper : ITDepartmentEvents
    {
        public ITDepartmentEvents_OnProgressEventHandler m_OnProgressDelegate;
        public ITDepartmentEvents_OnCompleteEventHandler m_OnCompleteDelegate;
        public ITDepartmentEvents_OnErrorEventHandler m_OnErrorDelegate;
        /// <summary>
        /// Not read in this class; it holds whatever connection cookie the advising code stores.
        /// </summary>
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

        internal ITDepartmentEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnProgressDelegate = null;
            m_OnCompleteDelegate = null;
            m_OnErrorDelegate = null;
        }
    }
}
