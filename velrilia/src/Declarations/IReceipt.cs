using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Dispatch interface of the Receipt COM class, with the members and dispatch ids ReceiptClass declares.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IReceipt
    {

    }

    /// <summary>
    /// Coclass interface of ReceiptClass: its dispatch interface and its events.
    /// </summary>
    [CoClass(typeof(ReceiptClass))]
    public interface Receipt : IReceipt, IReceiptEvents_Event
    {
    }
}
