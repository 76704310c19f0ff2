#pragma warning disable 1591

namespace velrilia
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// IHourReEvents_SinkHelper is the sink of events for method interface IHourReEvents.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class IHourReEvents_SinkHelper : velrilia.IHourReEvents
    {
        /// <summary>
        /// Each delegate is null until a handler is attached, and the event methods below check for
        /// null before every call, so a missing handler is allowed.
        /// </summary>
        public IHourReEvents_OnProgressEventHandler m_OnProgressDelegate;
        public IHourReEvents_OnCompleteEventHandler m_OnCompleteDelegate;
        public IHourReEvents_OnErrorEventHandler m_OnErrorDelegate;

        /// <summary>
        /// This cookie is returned to the COM client when the
        /// IHourReEvents_SinkHelper interface is registered with the COM object.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Default IHourReEvents_SinkHelper constructor.
        /// </summary>
        internal IHourReEvents_SinkHelper()
        {
            // The cookie stays 0 until registration with the COM object stores the one it returns.
            // The three delegates start detached, so events that arrive first are dropped.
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
            // With no handler attached the notice is discarded, not queued, so a handler attached
            // later never sees earlier progress.
            if ((this.m_OnProgressDelegate != null))
            {
                // Any exception thrown by the handler leaves this method and crosses back into the
                // native caller as a failure result instead of being handled here.
                this.m_OnProgressDelegate(iProgress, iCurCount, bstrCurStatus);
            }
        }

        /// <summary>
        /// This method is called by the COM object when the
        /// OnComplete event is fired.
        /// </summary>
        public void OnComplete(string bstrCustomerID, bool bSuccess)
        {
            // With no handler attached, the completion notice and its success flag are lost.
            // Attach this handler before the work starts if the result matters.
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
            // With no handler attached, error codes and messages are silently discarded. Nothing
            // else in this class records them.
            if ((this.m_OnErrorDelegate != null))
            {
                this.m_OnErrorDelegate(bstrCustomerID, iErrorCode, bstrErrorMsg);
            }
        }
    }
}
#pragma warning restore 1591
