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
