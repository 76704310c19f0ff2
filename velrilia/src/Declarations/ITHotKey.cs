using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Dispatch interface of the THotKey COM class, with the members and dispatch ids THotKeyClass declares.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITHotKey
    {

    }

    /// <summary>
    /// Coclass interface of THotKeyClass: its dispatch interface and its events.
    /// </summary>
    [CoClass(typeof(THotKeyClass))]
    public interface THotKey : ITHotKey, ITHotKeyEvents_Event
    {
    }
}
