using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Dispatch interface of the TIngredient COM class, with the members and dispatch ids TIngredientClass declares.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITIngredient
    {

    }

    /// <summary>
    /// Coclass interface of TIngredientClass: its dispatch interface and its events.
    /// </summary>
    [CoClass(typeof(TIngredientClass))]
    public interface TIngredient : ITIngredient, ITIngredientEvents_Event
    {
    }
}
