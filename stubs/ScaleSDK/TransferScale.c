/* Stand-in for the HuiHong scale SDK TransferScale.dll (Windows only). SendDataToScale looks up
 * each scale number of ScaleNoList in ScaleAddress.ini beside it, hands the PLU file to that
 * scale's IP and writes RESULT=<code> into the scale's section: 0 sent, 3 when the file is
 * missing or empty (file open failed). */
#include "scale_stub.h"

int SDK_Initialize(void)
{
    return 1;
}

int SendDataToScale(const char *ScaleNoList, int DataType, const char *DataFileName, int DataFormat)
{
    char dir[4096], path[4200], dataPath[4200];
    long len = 0, dataLen = 0;
    lib_dir(dir, sizeof dir);
    unix_path(dataPath, sizeof dataPath, DataFileName);
    char *data = read_all(dataPath, &dataLen);

    snprintf(path, sizeof path, "%s/ScaleAddress.ini", dir);
    char *ini = read_all(path, &len);
    if (!ini) return 3;
    FILE *out = fopen(path, "wb");
    char list[4096], section[256] = "";
    snprintf(list, sizeof list, ",%s,", ScaleNoList);
    char *save = NULL;
    for (char *line = strtok_r(ini, "\r\n", &save); line; line = strtok_r(NULL, "\r\n", &save)) {
        if (line[0] == '[') {
            snprintf(section, sizeof section, "%.*s", (int)strcspn(line + 1, "]"), line + 1);
        }
        fprintf(out, "%s\r\n", line);
        char key[300];
        snprintf(key, sizeof key, ",%s,", section);
        if (strncmp(line, "IP=", 3) == 0 && strstr(list, key)) {
            int code = scale_receive(line + 3, "Plu_HuiHong.txt", data, dataLen) == 0 ? 0 : 3;
            fprintf(out, "RESULT=%d\r\n", code);
        }
    }
    fclose(out);
    free(ini); free(data);
    return 0;
}
