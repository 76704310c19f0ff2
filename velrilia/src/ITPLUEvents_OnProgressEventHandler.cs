/*
 * Delegate for a COM progress event that reports a maximum, a current value and the MacId as a
 * BSTR string.
 */
using System.Runtime.InteropServices;

namespace velrilia
{
    [TypeIdentifier("dde16172-ddaf-489b-8006-26665ffbb767", "velrilia.ITPLUEvents_OnProgressEventHandler")]
    public delegate void ITPLUEvents_OnProgressEventHandler([In] int Max, [In] int Value, [In][MarshalAs(UnmanagedType.BStr)] string MacId);
}
