using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Dispatch interface of the ZuRe COM class, with the members and dispatch ids ZuReClass declares.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IZuRe
    {

    }

    /// <summary>
    /// Coclass interface of ZuReClass: its dispatch interface and its events.
    /// </summary>
    [CoClass(typeof(ZuReClass))]
    public interface ZuRe : IZuRe, IZuReEvents_Event
    {
    }
}
