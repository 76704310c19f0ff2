using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Dispatch interface of the WeekRe COM class, with the members and dispatch ids WeekReClass declares.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWeekRe
    {

    }

    /// <summary>
    /// Coclass interface of WeekReClass: its dispatch interface and its events.
    /// </summary>
    [CoClass(typeof(WeekReClass))]
    public interface WeekRe : IWeekRe, IWeekReEvents_Event
    {
    }
}
