/*
 * Delegate for a COM completion event that receives the MacId as a BSTR string and a boolean flag.
 */
using System.Runtime.InteropServices;

namespace velrilia
{
    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITPLUEvents_OnCompleteEventHandler")]
    public delegate void ITPLUEvents_OnCompleteEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] bool t);
}
