/* Stand-in for the Mettler Toledo scale API MTScaleAPI.dll (Windows only), with the calls
 * SDMettlerToledo makes. ExecuteTaskInFile reads Task.xml, the DevicesList.xml it names and each
 * scale's command file with its data file, hands the data to each scale's address, keeps the
 * MTTaskResult XML of the task (also written as <TaskID>.xml into the task's output folder) and
 * QueryTask returns it; a missing or empty data file gives that scale DataFileError. */
#include "scale_stub.h"

#define TASKS 64
static char *task_ids[TASKS], *task_results[TASKS];
static int next_task;

/* The text of the first <tag>...</tag> at or after from, copied into out; NULL when absent. */
static const char *tag_text(const char *from, const char *tag, char *out, size_t n)
{
    char open[64], close[64];
    snprintf(open, sizeof open, "<%s>", tag);
    snprintf(close, sizeof close, "</%s>", tag);
    const char *start = from ? strstr(from, open) : NULL;
    const char *end = start ? strstr(start, close) : NULL;
    if (!end) return NULL;
    start += strlen(open);
    snprintf(out, n, "%.*s", (int)(end - start), start);
    return end;
}

/* Occurrences of "<tag>" in text. */
static int count_tags(const char *text, const char *tag)
{
    char open[64];
    int count = 0;
    snprintf(open, sizeof open, "<%s>", tag);
    for (const char *at = strstr(text, open); at; at = strstr(at + 1, open)) count++;
    return count;
}

static void append(char **buf, size_t *len, const char *text)
{
    size_t add = strlen(text);
    *buf = realloc(*buf, *len + add + 1);
    memcpy(*buf + *len, text, add + 1);
    *len += add;
}

int ExecuteTaskInFile(const char *szTaskID, const char *szInputFile, const char *szOutputFile, int bSynch)
{
    char taskPath[4200], dir[4200], path[4400], name[512], line[8192];
    long len = 0;
    unix_path(taskPath, sizeof taskPath, szInputFile);
    snprintf(dir, sizeof dir, "%s", taskPath);
    if (strrchr(dir, '/')) *strrchr(dir, '/') = 0;
    char *task = read_all(taskPath, &len);
    if (!task || !tag_text(task, "DataFile", name, sizeof name)) { free(task); return 0; }
    snprintf(path, sizeof path, "%s/%s", dir, name);
    char *devices = read_all(path, &len);
    if (!devices) { free(task); return 0; }

    char *result = NULL;
    size_t size = 0;
    snprintf(line, sizeof line, "<?xml version=\"1.0\" encoding=\"utf-8\"?><MTTaskResult><TaskID>%s</TaskID><TaskType>0</TaskType>"
             "<TaskStatus>Complete</TaskStatus><ReturnCode>OK</ReturnCode><ScaleResults>", szTaskID);
    append(&result, &size, line);
    for (const char *scale = strstr(devices, "<Scale>"); scale; scale = strstr(scale + 1, "<Scale>")) {
        char id[128] = "", address[128] = "", commandFile[512] = "", commandId[128] = "", commandText[128] = "", dataFile[512] = "";
        tag_text(scale, "DeviceID", id, sizeof id);
        tag_text(scale, "DataFile", commandFile, sizeof commandFile);
        const char *attr = strstr(scale, "Address=\"");
        if (attr) snprintf(address, sizeof address, "%.*s", (int)strcspn(attr + 9, "\""), attr + 9);
        snprintf(path, sizeof path, "%s/%s", dir, commandFile);
        char *command = read_all(path, &len);
        tag_text(command, "CommandID", commandId, sizeof commandId);
        tag_text(command, "CommandText", commandText, sizeof commandText);
        tag_text(command, "DataFile", dataFile, sizeof dataFile);
        snprintf(path, sizeof path, "%s/%s", dir, dataFile);
        long dataLen = 0;
        char *data = command ? read_all(path, &dataLen) : NULL;
        int items = data ? count_tags(data, commandText) : 0;
        snprintf(name, sizeof name, "%s.xml", commandText);
        int ok = items > 0 && scale_receive(address, name, data, dataLen) == 0;
        const char *status = ok ? "Complete" : "Error", *code = ok ? "OK" : "DataFileError";
        snprintf(line, sizeof line, "<ScaleResult><DeviceID>%s</DeviceID><ScaleNo>1</ScaleNo><TaskStatus>%s</TaskStatus><ReturnCode>%s</ReturnCode>"
                 "<CommandResults><CommandResult><CommandID>%s</CommandID><CommandText>%s</CommandText><Control>Update</Control>"
                 "<TaskStatus>%s</TaskStatus><Succeeded>%d</Succeeded><Failed>0</Failed><Total>%d</Total><ReturnCode>%s</ReturnCode>"
                 "<DataFile>%s</DataFile></CommandResult></CommandResults></ScaleResult>",
                 id, status, code, commandId, commandText, status, items, items, code, dataFile);
        append(&result, &size, line);
        free(command);
        free(data);
    }
    append(&result, &size, "</ScaleResults></MTTaskResult>");

    unix_path(path, sizeof path, szOutputFile);
    snprintf(path + strlen(path), sizeof path - strlen(path), "/%s.xml", szTaskID);
    FILE *out = fopen(path, "wb");
    if (out) { fputs(result, out); fclose(out); }

    int slot = next_task++ % TASKS;
    free(task_ids[slot]);
    free(task_results[slot]);
    task_ids[slot] = strdup(szTaskID);
    task_results[slot] = result;
    free(task);
    free(devices);
    return 1;
}

char *QueryTask(const char *szInput)
{
    char id[256] = "";
    tag_text(szInput, "TaskID", id, sizeof id);
    for (int i = 0; i < TASKS; i++)
        if (task_ids[i] && strcmp(task_ids[i], id) == 0) return strdup(task_results[i]);
    char *unknown = malloc(512);
    snprintf(unknown, 512, "<MTTaskResult><TaskID>%s</TaskID><TaskType>98</TaskType><TaskStatus>Error</TaskStatus>"
             "<ReturnCode>TaskNotExistedError</ReturnCode></MTTaskResult>", id);
    return unknown;
}

void Free(void *p)
{
    free(p);
}
