/* Stand-in for the Aclas scale SDK AclasSDK.dll (Windows only), with the calls SDAclas makes.
 * GetDevicesInfo answers for any address; ExecTaskA hands the PLU task file to the scale and
 * reports through the progress callback, synchronously, so WaitForTask has nothing to wait for. */
#include "scale_stub.h"

#pragma pack(push, 1)
typedef struct {
    unsigned int ProtocolType;
    unsigned int Addr;
    unsigned int Port;
    unsigned char Name[16];
} TASSDKDeviceInfo;
#pragma pack(pop)

int AclasSDK_Initialize(void *Adjuct)
{
    return 1;
}

int AclasSDK_GetDevicesInfo(unsigned int Addr, unsigned int Port, unsigned int ProtocolType, TASSDKDeviceInfo *DeviceInfo)
{
    DeviceInfo->ProtocolType = ProtocolType;
    DeviceInfo->Addr = Addr;
    DeviceInfo->Port = 5002;
    snprintf((char *)DeviceInfo->Name, sizeof DeviceInfo->Name, "Aclas");
    return 1;
}

void *AclasSDK_ExecTaskA(unsigned int Addr, unsigned int Port, unsigned int ProtocolType, unsigned int ProcType,
                         unsigned int DataType, const char *FileName, progress_event OnProgress, void *lpUserData)
{
    return exec_task(Addr, FileName, "AclasSDK.txt", OnProgress, lpUserData);
}

void AclasSDK_WaitForTask(void *TaskHandle)
{
}
