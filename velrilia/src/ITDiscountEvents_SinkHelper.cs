/*
 * Receives ITDiscountEvents callbacks as a COM sink and relays each one to one of three public
 * delegate fields. ITDiscountEvents_EventProvider creates one helper per subscription, fills in
 * only the delegate for that event kind plus the Advise cookie, and keeps the helper in its list.
 * OnProgress, OnComplete and OnError each invoke their field if it is set and otherwise return
 * without doing anything.
 */
namespace velrilia
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// No class interface is generated and the type is hidden, so COM reaches the object only
    /// through ITDiscountEvents.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class ITDiscountEvents_SinkHelper : ITDiscountEvents
    {
        public ITDiscountEvents_OnProgressEventHandler m_OnProgressDelegate;
        public ITDiscountEvents_OnCompleteEventHandler m_OnCompleteDelegate;
        public ITDiscountEvents_OnErrorEventHandler m_OnErrorDelegate;
        public int m_dwCookie;

        internal ITDiscountEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnProgressDelegate = null;
            this.m_OnCompleteDelegate = null;
            this.m_OnErrorDelegate = null;
        }

        public void OnProgress(int position, int total, string message)
        {
            if (this.m_OnProgressDelegate != null)
            {
                this.m_OnProgressDelegate(position, total, message);
                return;
            }
        }

        public void OnComplete(string result, bool success)
        {
            if (this.m_OnCompleteDelegate != null)
            {
                this.m_OnCompleteDelegate(result, success);
                return;
            }

        }

        public void OnError(string source, int code, string description)
        {
            if (this.m_OnErrorDelegate != null)
            {
                this.m_OnErrorDelegate(source, code, description);
                return;
            }

        }
    }
}
