using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Dispatch interface of the TDepartment COM class, with the members and dispatch ids TDepartmentClass declares.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITDepartment
    {

    }

    /// <summary>
    /// Coclass interface of TDepartmentClass: its dispatch interface and its events.
    /// </summary>
    [CoClass(typeof(TDepartmentClass))]
    public interface TDepartment : ITDepartment, ITDepartmentEvents_Event
    {
    }
}
