/*
 * Delegate for a COM error event that receives the MacId, a numeric error id and an error message,
 * with both strings marshalled as BSTR.
 */
using System.Runtime.InteropServices;

namespace velrilia
{
    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITPLUEvents_OnErrorEventHandler")]
    public delegate void ITPLUEvents_OnErrorEventHandler([In][MarshalAs(UnmanagedType.BStr)] string MacId, [In] int ErrId, [In][MarshalAs(UnmanagedType.BStr)] string ErrMessage);
}
