#pragma warning disable 1591

namespace velrilia
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// ILinReEvents_SinkHelper is the sink of events for method interface ILinReEvents.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class ILinReEvents_SinkHelper : velrilia.ILinReEvents
    {
        /// <summary>
        /// This receiver follows the same pattern as the other two: public fields hold the
        /// handlers, and each event forwards only when its field is non-null.
        /// </summary>
        public ILinReEvents_OnProgressEventHandler m_OnProgressDelegate;
        public ILinReEvents_OnCompleteEventHandler m_OnCompleteDelegate;
        public ILinReEvents_OnErrorEventHandler m_OnErrorDelegate;

        /// <summary>
        /// This cookie is returned to the COM client when the
        /// ILinReEvents_SinkHelper interface is registered with the COM object.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Default ILinReEvents_SinkHelper constructor.
        /// </summary>
        internal ILinReEvents_SinkHelper()
        {
            // The cookie stays 0 until registration with the COM object stores the one it returns.
            this.m_dwCookie = 0;
            this.m_OnProgressDelegate = null;
            this.m_OnCompleteDelegate = null;
            this.m_OnErrorDelegate = null;
        }

        /// <summary>
        /// This method is called by the COM object when the
        /// OnProgress event is fired.
        /// </summary>
        public void OnProgress(int iProgress, int iCurCount, string bstrCurStatus)
        {
            if ((this.m_OnProgressDelegate != null))
            {
                // The arguments are passed through unchanged. Their range and meaning come from
                // the native component, not from this class.
                this.m_OnProgressDelegate(iProgress, iCurCount, bstrCurStatus);
            }
        }

        /// <summary>
        /// This method is called by the COM object when the
        /// OnComplete event is fired.
        /// </summary>
        public void OnComplete(string bstrCustomerID, bool bSuccess)
        {
            if ((this.m_OnCompleteDelegate != null))
            {
                this.m_OnCompleteDelegate(bstrCustomerID, bSuccess);
            }
        }

        /// <summary>
        /// This method is called by the COM object when the
        /// OnError event is fired.
        /// </summary>
        public void OnError(string bstrCustomerID, int iErrorCode, string bstrErrorMsg)
        {
            // The error notice is dropped when no error handler is attached.
            if ((this.m_OnErrorDelegate != null))
            {
                this.m_OnErrorDelegate(bstrCustomerID, iErrorCode, bstrErrorMsg);
            }
        }
    }
}
#pragma warning restore 1591
