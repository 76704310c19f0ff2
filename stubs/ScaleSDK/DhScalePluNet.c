/* Stand-in for the DaHua scale SDK DhScalePluNet.dll (Windows only). dhSendPluDefault reads the
 * scale list dhip.ini and the data file named in dhplupathname.ini beside it, hands the data to
 * each listed scale and writes one "IP<TAB>code" line per scale to Return.txt: 0 sent, -2 when
 * the data file is missing or empty. */
#include "scale_stub.h"

int dhSendPluDefault(void)
{
    char dir[4096], path[4200], dataPath[4200];
    long len = 0, dataLen = 0;
    lib_dir(dir, sizeof dir);

    snprintf(path, sizeof path, "%s/dhplupathname.ini", dir);
    char *ini = read_all(path, &len);
    char *data = NULL;
    if (ini && strchr(ini, '\t')) {
        unix_path(dataPath, sizeof dataPath, strchr(ini, '\t') + 1);
        data = read_all(dataPath, &dataLen);
    }

    snprintf(path, sizeof path, "%s/dhip.ini", dir);
    char *ips = read_all(path, &len);
    if (!ips) return -1;
    snprintf(path, sizeof path, "%s/Return.txt", dir);
    FILE *ret = fopen(path, "wb");
    char *save = NULL;
    /* The first line is the header "IP地址<TAB>称型". */
    strtok_r(ips, "\r\n", &save);
    for (char *line = strtok_r(NULL, "\r\n", &save); line; line = strtok_r(NULL, "\r\n", &save)) {
        char *tab = strchr(line, '\t');
        if (tab) *tab = 0;
        int code = scale_receive(line, "dhsend.txt", data, dataLen) == 0 ? 0 : -2;
        fprintf(ret, "%s\t%d\r\n", line, code);
    }
    fclose(ret);
    free(ips); free(ini); free(data);
    return 0;
}
