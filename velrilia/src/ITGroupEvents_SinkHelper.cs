/*
 * Acts as the COM sink object for ITGroupEvents. It forwards OnProgress, OnComplete and OnError to
 * the delegate of the same kind stored in its public fields. ITGroupEvents_EventProvider fills one
 * delegate and m_dwCookie per instance. An event whose delegate is null is ignored.
 */
namespace velrilia
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// No class interface is generated and the type is hidden, so COM sees the object only as
    /// ITGroupEvents.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class ITGroupEvents_SinkHelper : ITGroupEvents
    {
        public ITGroupEvents_OnProgressEventHandler m_OnProgressDelegate;
        public ITGroupEvents_OnCompleteEventHandler m_OnCompleteDelegate;
        public ITGroupEvents_OnErrorEventHandler m_OnErrorDelegate;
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

        internal ITGroupEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnProgressDelegate = null;
            this.m_OnCompleteDelegate = null;
            this.m_OnErrorDelegate = null;
        }
    }
}
