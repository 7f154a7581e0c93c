/*
 * Stand-in for the two INI calls of Windows' kernel32 that LogManagement imports
 * (GetPrivateProfileString, WritePrivateProfileString), so that it runs under Mono.
 * A plain INI file: "[section]" lines, then "key=value" lines. Built by the build into bin/libkernel32.so.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define LINE_MAX_LEN 4096

static char *trim(char *s)
{
    char *end;
    while (*s == ' ' || *s == '\t') s++;
    end = s + strlen(s);
    while (end > s && (end[-1] == '\n' || end[-1] == '\r' || end[-1] == ' ' || end[-1] == '\t')) *--end = '\0';
    return s;
}

/* Is this line "[section]"? Sets *is_header to whether it is any header. */
static int is_section(const char *line, const char *section, int *is_header)
{
    size_t n = strlen(line);
    *is_header = (n >= 2 && line[0] == '[' && line[n - 1] == ']');
    return *is_header && n - 2 == strlen(section) && strncasecmp(line + 1, section, n - 2) == 0;
}

/* Returns the value's start when the line is "key=value". */
static char *key_value(char *line, const char *key)
{
    char *eq = strchr(line, '=');
    char *name;
    if (eq == NULL) return NULL;
    *eq = '\0';
    name = trim(line);
    if (strcasecmp(name, key) != 0) { *eq = '='; return NULL; }
    return trim(eq + 1);
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret, int size, const char *path)
{
    char buf[LINE_MAX_LEN];
    const char *found = def ? def : "";
    char value[LINE_MAX_LEN];
    int in_section = 0, header;
    FILE *f = fopen(path, "r");
    if (f != NULL)
    {
        while (fgets(buf, sizeof buf, f) != NULL)
        {
            char *line = trim(buf), *v;
            int match = is_section(line, section, &header);
            if (header) { in_section = match; continue; }
            if (in_section && (v = key_value(line, key)) != NULL)
            {
                strncpy(value, v, sizeof value - 1);
                value[sizeof value - 1] = '\0';
                found = value;
                break;
            }
        }
        fclose(f);
    }
    if (size <= 0) return 0;
    strncpy(ret, found, size - 1);
    ret[size - 1] = '\0';
    return (int)strlen(ret);
}

long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *path)
{
    char buf[LINE_MAX_LEN];
    char *out = NULL;
    size_t len = 0;
    FILE *mem = open_memstream(&out, &len);
    FILE *f = fopen(path, "r");
    int in_section = 0, written = 0, header;
    if (mem == NULL) return 0;
    if (f != NULL)
    {
        while (fgets(buf, sizeof buf, f) != NULL)
        {
            char copy[LINE_MAX_LEN];
            char *line;
            strcpy(copy, buf);
            line = trim(copy);
            int match = is_section(line, section, &header);
            if (header)
            {
                if (in_section && !written && val != NULL) { fprintf(mem, "%s=%s\n", key, val); written = 1; }
                in_section = match;
                fprintf(mem, "%s\n", line);
                continue;
            }
            if (in_section && key_value(line, key) != NULL)
            {
                if (!written && val != NULL) fprintf(mem, "%s=%s\n", key, val);
                written = 1;
                continue;
            }
            fputs(buf, mem);
        }
        fclose(f);
    }
    if (!written && val != NULL)
    {
        if (!in_section) fprintf(mem, "[%s]\n", section);
        fprintf(mem, "%s=%s\n", key, val);
    }
    fclose(mem);
    f = fopen(path, "w");
    if (f == NULL) { free(out); return 0; }
    fwrite(out, 1, len, f);
    fclose(f);
    free(out);
    return 1;
}
