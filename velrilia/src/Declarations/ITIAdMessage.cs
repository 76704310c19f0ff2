using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Dispatch interface of the TIAdMessage COM class, with the members and dispatch ids TIAdMessageClass declares.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITIAdMessage
    {

    }

    /// <summary>
    /// Coclass interface of TIAdMessageClass: its dispatch interface and its events.
    /// </summary>
    [CoClass(typeof(TIAdMessageClass))]
    public interface TIAdMessage : ITIAdMessage, ITIAdMessageEvents_Event
    {
    }
}
