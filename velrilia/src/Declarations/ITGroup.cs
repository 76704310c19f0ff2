using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Dispatch interface of the TGroup COM class, with the members and dispatch ids TGroupClass declares.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITGroup
    {

    }

    /// <summary>
    /// Coclass interface of TGroupClass: its dispatch interface and its events.
    /// </summary>
    [CoClass(typeof(TGroupClass))]
    public interface TGroup : ITGroup, ITGroupEvents_Event
    {
    }
}
