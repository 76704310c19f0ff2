/* Stand-in for the YiJiaYi scale SDK SyncSDK.dll (Windows only), with the calls SDYiJiaYi makes.
 * GetDevicesInfo answers for any address; ExecTaskA (PC to scale) hands the PLU task file to the scale and
 * reports through the progress callback, synchronously, so WaitForTask has nothing to wait for. */
#include "scale_stub.h"

typedef struct {
    unsigned int Addr;
    unsigned int Port;
    unsigned int ProtocolType;
} TASSDKDeviceInfo;

int SDK_Initialize(void *Adjuct)
{
    return 1;
}

int SDK_GetDevicesInfo(unsigned int Addr, TASSDKDeviceInfo *DeviceInfo)
{
    DeviceInfo->Addr = Addr;
    DeviceInfo->Port = 5001;
    return 1;
}

void *SDK_ExecTaskA(unsigned int Addr, unsigned int ProcType, unsigned int DataType, const char *FileName,
                    progress_event OnProgress, void *lpUserData)
{
    /* Only ProcType 1 (PC to scale) sends the file; the stand-in scale holds no records to send
     * back, so any other direction ends at once with nothing received. */
    if (ProcType != 1) {
        if (OnProgress) OnProgress(0, 0, 0, lpUserData);
        return (void *)1;
    }
    return exec_task(Addr, FileName, "SyncSDK.txt", OnProgress, lpUserData);
}

void SDK_WaitForTask(void *TaskHandle)
{
}
