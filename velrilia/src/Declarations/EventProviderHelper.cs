using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace velrilia
{
    /// <summary>
    /// Releases an event provider: every sink still connected is unadvised by its cookie, then the
    /// connection point is released.
    /// </summary>
    internal static class EventProviderHelper
    {
        internal static void Release(ref IConnectionPoint connectionPoint, ref ArrayList sinkHelpers)
        {
            if (connectionPoint == null) return;
            foreach (var sink in sinkHelpers)
            {
                connectionPoint.Unadvise((int)sink.GetType().GetField("m_dwCookie").GetValue(sink));
            }
            Marshal.ReleaseComObject(connectionPoint);
            connectionPoint = null;
            sinkHelpers = null;
        }
    }
}
