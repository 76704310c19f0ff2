/*
 * Forwards callbacks from a COM event source to managed delegates. Each of OnProgress, OnComplete
 * and OnError passes its arguments to the matching delegate field, and does nothing when that
 * field is null. The internal constructor clears every field, so the delegates and the cookie have
 * to be set from outside after creation.
 */
namespace velrilia
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// FHidden hides the type from type-library browsers, and ClassInterfaceType.None stops a class
    /// interface being generated, so COM reaches the object only through ITTaretableEvents.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class ITTaretableEvents_SinkHelper : ITTaretableEvents
    {
        public ITTaretableEvents_OnProgressEventHandler m_OnProgressDelegate;
        public ITTaretableEvents_OnCompleteEventHandler m_OnCompleteDelegate;
        public ITTaretableEvents_OnErrorEventHandler m_OnErrorDelegate;
        public int m_dwCookie;

        internal ITTaretableEvents_SinkHelper()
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
