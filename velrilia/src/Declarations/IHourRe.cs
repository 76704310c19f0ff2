using System.Runtime.InteropServices;

namespace velrilia
{
    /// <summary>
    /// Dispatch interface of the HourRe COM class, with the members and dispatch ids HourReClass declares.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHourRe
    {
        [DispId(91013)]
        void Clear();

        [DispId(91014)]
        void Add();

        [DispId(91015)]
        void First();

        [DispId(91016)]
        void Next([System.Runtime.InteropServices.InAttribute()] int idx);

        [DispId(91017)]
        bool Write();

        [DispId(91019)]
        bool Read([System.Runtime.InteropServices.InAttribute()] int Count);

        [DispId(920024)]
        void AddDevice([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string MacId);

        [DispId(920025)]
        bool CheckStatus([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string MacId);

        [DispId(920026)]
        bool UpDate();

        [DispId(920027)]
        bool Ping();

        [DispId(920028)]
        void Abort();

        [DispId(920029)]
        bool SyncDateTime();

        [DispId(920030)]
        bool ClearPLU();
    }

    /// <summary>
    /// Coclass interface of HourReClass: its dispatch interface and its events.
    /// </summary>
    [CoClass(typeof(HourReClass))]
    public interface HourRe : IHourRe, IHourReEvents_Event
    {
    }
}
