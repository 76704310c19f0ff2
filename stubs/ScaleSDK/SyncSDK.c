/* Stand-in for the YiJiaYi scale SDK SyncSDK.dll (Windows only), with the calls SDYiJiaYi makes.
 * GetDevicesInfo answers for any address; ExecTaskA hands the PLU task file to the scale and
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
    return exec_task(Addr, FileName, "SyncSDK.txt", OnProgress, lpUserData);
}

void SDK_WaitForTask(void *TaskHandle)
{
}
