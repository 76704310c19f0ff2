/*
 * Acts as the COM sink object that the event provider advises. When the source calls OnProgress,
 * OnComplete or OnError, the matching method forwards its arguments unchanged to the stored
 * delegate, or does nothing if that delegate is null. The provider sets the public fields after
 * construction: one delegate per helper, plus the cookie used to unadvise it.
 */
namespace velrilia
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// ClassInterface None exposes only the implemented IZuReEvents interface to COM, and FHidden
    /// hides this type in the type library.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class IZuReEvents_SinkHelper : IZuReEvents
    {
        public IZuReEvents_OnProgressEventHandler m_OnProgressDelegate;
        public IZuReEvents_OnCompleteEventHandler m_OnCompleteDelegate;
        public IZuReEvents_OnErrorEventHandler m_OnErrorDelegate;
        public int m_dwCookie;

        public void OnProgress(int a, int b, string c)
        {
            if (this.m_OnProgressDelegate != null)
            {
                this.m_OnProgressDelegate(a, b, c);
            }
        }

        public void OnComplete(string a, bool b)
        {
            if (this.m_OnCompleteDelegate != null)
            {
                this.m_OnCompleteDelegate(a, b);
            }
        }

        public void OnError(string a, int b, string c)
        {
            if (this.m_OnErrorDelegate != null)
            {
                this.m_OnErrorDelegate(a, b, c);
            }
        }

        internal IZuReEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnProgressDelegate = null;
            this.m_OnCompleteDelegate = null;
            this.m_OnErrorDelegate = null;
        }
    }
}
