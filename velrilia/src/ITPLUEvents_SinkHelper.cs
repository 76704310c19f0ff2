/*
 * Adapts the ITPLUEvents interface to three delegate fields: each interface method passes its
 * arguments straight to the delegate for that event, or does nothing when the field is null.
 */
namespace velrilia
{

    /// <summary>
    /// Hidden from type library browsers and given no class interface, so COM sees the object only
    /// as ITPLUEvents.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class ITPLUEvents_SinkHelper : velrilia.ITPLUEvents
    {

        public velrilia.ITPLUEvents_OnProgressEventHandler m_OnProgressDelegate;

        public velrilia.ITPLUEvents_OnCompleteEventHandler m_OnCompleteDelegate;

        public velrilia.ITPLUEvents_OnErrorEventHandler m_OnErrorDelegate;

        public int m_dwCookie;

        public void OnProgress(int position, int total, string text)
        {
            if ((this.m_OnProgressDelegate != null))
            {
                this.m_OnProgressDelegate(position, total, text);
                return;
            }
        }

        public void OnComplete(string text, bool success)
        {
            if ((this.m_OnCompleteDelegate != null))
            {
                this.m_OnCompleteDelegate(text, success);
                return;
            }
        }

        public void OnError(string source, int code, string text)
        {
            if ((this.m_OnErrorDelegate != null))
            {
                this.m_OnErrorDelegate(source, code, text);
                return;
            }
        }

        /// <summary>
        /// Leaves all fields cleared; the delegates and the cookie are set afterwards by code in
        /// this assembly, since the constructor is internal.
        /// </summary>
        internal ITPLUEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnProgressDelegate = null;
            this.m_OnCompleteDelegate = null;
            this.m_OnErrorDelegate = null;
        }
    }
}
