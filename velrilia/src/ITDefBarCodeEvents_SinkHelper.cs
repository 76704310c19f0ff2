#pragma warning disable 1591

namespace velrilia
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// ITDefBarCodeEvents_SinkHelper is the sink of events for method interface ITDefBarCodeEvents.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class ITDefBarCodeEvents_SinkHelper : velrilia.ITDefBarCodeEvents
    {
        /// <summary>
        /// This receiver has the same layout and null-check rules as IHourReEvents_SinkHelper.
        /// Changes to one receiver should be made in all three.
        /// </summary>
        public ITDefBarCodeEvents_OnProgressEventHandler m_OnProgressDelegate;
        public ITDefBarCodeEvents_OnCompleteEventHandler m_OnCompleteDelegate;
        public ITDefBarCodeEvents_OnErrorEventHandler m_OnErrorDelegate;

        /// <summary>
        /// This cookie is returned to the COM client when the
        /// ITDefBarCodeEvents_SinkHelper interface is registered with the COM object.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Default ITDefBarCodeEvents_SinkHelper constructor.
        /// </summary>
        internal ITDefBarCodeEvents_SinkHelper()
        {
            // The cookie starts at 0 and the delegates start null, so every event is ignored until
            // a handler is assigned.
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
            // The notice is dropped when no progress handler is attached.
            if ((this.m_OnProgressDelegate != null))
            {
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
