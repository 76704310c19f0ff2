using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Dispatch interface of the TDiscount COM class, with the members and dispatch ids TDiscountClass declares.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITDiscount
    {

    }

    /// <summary>
    /// Coclass interface of TDiscountClass: its dispatch interface and its events.
    /// </summary>
    [CoClass(typeof(TDiscountClass))]
    public interface TDiscount : ITDiscount, ITDiscountEvents_Event
    {
    }
}
