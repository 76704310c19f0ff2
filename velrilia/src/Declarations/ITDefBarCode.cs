using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Dispatch interface of the TDefBarCode COM class, with the members and dispatch ids TDefBarCodeClass declares.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITDefBarCode
    {

    }

    /// <summary>
    /// Coclass interface of TDefBarCodeClass: its dispatch interface and its events.
    /// </summary>
    [CoClass(typeof(TDefBarCodeClass))]
    public interface TDefBarCode : ITDefBarCode, ITDefBarCodeEvents_Event
    {
    }
}
