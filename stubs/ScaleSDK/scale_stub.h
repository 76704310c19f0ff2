/* Stand-in helpers shared by the scale SDK stand-ins (the vendor SDKs exist only on Windows).
 * A "scale" is a folder named by its address under <install>/ScaleModule/received/, where each
 * stand-in records what it was sent. The stand-in libraries sit two folders below <install>:
 * <install>/ScaleModule/<driver>/ or, copied by ProxyAppHelper, <install>/ProxyAppTask/<task>/. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

/* The folder holding this library. */
static void lib_dir(char *out, size_t n)
{
    Dl_info info;
    dladdr((void *)lib_dir, &info);
    snprintf(out, n, "%s", info.dli_fname);
    char *slash = strrchr(out, '/');
    if (slash) *slash = 0; else snprintf(out, n, ".");
}

/* A Windows path from the caller, with its backslashes (single or doubled) made slashes. */
static void unix_path(char *out, size_t n, const char *path)
{
    size_t j = 0;
    for (size_t i = 0; path[i] && j + 1 < n; i++) {
        char c = path[i] == '\\' ? '/' : path[i];
        if (c == '/' && j > 0 && out[j - 1] == '/') continue;
        out[j++] = c;
    }
    out[j] = 0;
    while (j > 0 && (out[j - 1] == '\r' || out[j - 1] == '\n' || out[j - 1] == ' ')) out[--j] = 0;
}

/* Reads a whole file; NULL when it is missing. */
static char *read_all(const char *path, long *len)
{
    FILE *f = fopen(path, "rb");
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    *len = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *buf = malloc(*len + 1);
    *len = (long)fread(buf, 1, *len, f);
    buf[*len] = 0;
    fclose(f);
    return buf;
}

/* The scale at addr receives data: it is added to received/<addr>/<name>. Returns 0, or -1
 * when the data is missing or empty (the scale got nothing). */
static int scale_receive(const char *addr, const char *name, const char *data, long len)
{
    if (!data || len <= 0) return -1;
    char dir[4096], path[4200];
    lib_dir(dir, sizeof dir);
    snprintf(path, sizeof path, "%s/../../ScaleModule/received", dir);
    mkdir(path, 0755);
    snprintf(path, sizeof path, "%s/../../ScaleModule/received/%s", dir, addr);
    mkdir(path, 0755);
    snprintf(path, sizeof path, "%s/../../ScaleModule/received/%s/%s", dir, addr, name);
    FILE *f = fopen(path, "ab");
    if (!f) return -1;
    fwrite(data, 1, len, f);
    fclose(f);
    return 0;
}

/* The dotted address of an IP value (192.168.0.1 is (192 << 24) | (168 << 16) | 1). */
static void ip_text(char *out, size_t n, unsigned int addr)
{
    snprintf(out, n, "%u.%u.%u.%u", addr >> 24, (addr >> 16) & 255, (addr >> 8) & 255, addr & 255);
}

/* Data lines in a tab-separated task file after its header line. */
static unsigned int data_rows(const char *data)
{
    unsigned int rows = 0;
    const char *line = strchr(data, '\n');
    while (line && line[1]) {
        rows++;
        line = strchr(line + 1, '\n');
    }
    return rows;
}

typedef void (*progress_event)(unsigned int nErrorCode, unsigned int Index, unsigned int Total, void *lpUserData);

/* Sends a tab-separated PLU file to one scale the way the SDK tasks report it: a progress call
 * (code 1) per row and then 0 with the row count, or 258 (cannot open the input file) when the
 * file is missing or has no rows. */
static void *exec_task(unsigned int addr, const char *fileName, const char *received, progress_event onProgress, void *userData)
{
    char ip[32], path[4200];
    long len = 0;
    ip_text(ip, sizeof ip, addr);
    unix_path(path, sizeof path, fileName);
    char *data = read_all(path, &len);
    unsigned int rows = data ? data_rows(data) : 0;
    if (rows == 0 || scale_receive(ip, received, data, len) != 0) {
        if (onProgress) onProgress(258, 0, 0, userData);
    } else {
        for (unsigned int i = 1; i <= rows; i++)
            if (onProgress) onProgress(1, i, rows, userData);
        if (onProgress) onProgress(0, rows, rows, userData);
    }
    free(data);
    return (void *)1;
}
