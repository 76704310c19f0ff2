/*
 * Receives ITIngredientEvents calls and passes each one, with its arguments unchanged, to the
 * delegate held in the field for that event; a null field turns that callback into a no-op.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace velrilia
{

    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class ITIngredientEvents_SinkHelper : ITIngredientEvents
    {
        public ITIngredientEvents_OnProgressEventHandler m_OnProgressDelegate;
        public ITIngredientEvents_OnCompleteEventHandler m_OnCompleteDelegate;
        public ITIngredientEvents_OnErrorEventHandler m_OnErrorDelegate;
        /// <summary>
        /// Stays 0 from the constructor until the code that creates the helper stores a value in
        /// it; nothing in this class reads it.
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

        /// <summary>
        /// Internal, so only this assembly can create a helper; every field starts cleared.
        /// </summary>
        internal ITIngredientEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnProgressDelegate = null;
            m_OnCompleteDelegate = null;
            m_OnErrorDelegate = null;
        }
    }
}
