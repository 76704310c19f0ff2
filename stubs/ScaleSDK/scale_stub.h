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
