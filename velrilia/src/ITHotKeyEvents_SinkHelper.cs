/*
 * Forwards ITHotKeyEvents callbacks, as a COM-visible sink, to three public delegate fields, one
 * per event kind. Each of OnProgress, OnComplete and OnError passes its arguments straight through
 * when its field is set and otherwise does nothing. The internal constructor clears all fields and
 * sets m_dwCookie to zero.
 */
namespace velrilia
{

    /// <summary>
    /// Hidden and given no class interface, so COM sees only the ITHotKeyEvents methods.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class ITHotKeyEvents_SinkHelper : velrilia.ITHotKeyEvents
    {

        public velrilia.ITHotKeyEvents_OnProgressEventHandler m_OnProgressDelegate;

        public velrilia.ITHotKeyEvents_OnCompleteEventHandler m_OnCompleteDelegate;

        public velrilia.ITHotKeyEvents_OnErrorEventHandler m_OnErrorDelegate;

        /// <summary>
        /// Not read in this class; it holds whatever connection cookie the advising code stores.
        /// </summary>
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

        internal ITHotKeyEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnProgressDelegate = null;
            this.m_OnCompleteDelegate = null;
            this.m_OnErrorDelegate = null;
        }
    }
}
