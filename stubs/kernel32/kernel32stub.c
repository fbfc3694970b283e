/* Stand-in for Windows' kernel32 GetPrivateProfileString, the INI read that
 * SELVILOR.Printer/src/Components/IniFile.cs calls through DllImport("kernel32").
 * SELVILOR.Printer.csproj builds it with gcc into libkernel32stub.so, and the dllmap in
 * SELVILOR.Printer/src/App.config points Mono's "kernel32" at it. As on Windows: section and key names
 * match without regard to case, blanks around names and values are dropped, and a value loses the
 * quotes around it. Strings are UTF-8, as Mono passes them. */
#include <ctype.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>

static char *trim(char *s)
{
    char *e = s + strlen(s);
    while (isspace((unsigned char)*s)) s++;
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

/* Parses a copy of line into buf: 1 for "[name]" (name in *a), 2 for "key=value" (*a, *b), else 0. */
static int parse(const char *line, char *buf, size_t size, char **a, char **b)
{
    char *s, *e;
    snprintf(buf, size, "%s", line);
    s = trim(buf);
    if (*s == '[' && (e = strchr(s, ']'))) { *e = 0; *a = trim(s + 1); return 1; }
    if (*s == ';' || !(e = strchr(s, '='))) return 0;
    *e = 0;
    *a = trim(s);
    *b = trim(e + 1);
    return 2;
}

/* Copies the key's value, or def when the file, section or key is missing, into out (cut to size - 1
 * bytes) and returns its length. */
int GetPrivateProfileString(const char *sec, const char *key, const char *def, char *out, int size, const char *file)
{
    char line[4096], buf[4096], *a, *b;
    int in = 0, k;
    FILE *f = fopen(file, "r");
    snprintf(out, size, "%s", def ? def : "");
    while (f && fgets(line, sizeof line, f)) {
        k = parse(line, buf, sizeof buf, &a, &b);
        if (k == 1) in = !strcasecmp(a, sec);
        if (k == 2 && in && !strcasecmp(a, key)) {
            size_t n = strlen(b);
            if (n >= 2 && (*b == '"' || *b == '\'') && b[n - 1] == *b) { b[n - 1] = 0; b++; }
            snprintf(out, size, "%s", b);
            break;
        }
    }
    if (f) fclose(f);
    return (int)strlen(out);
}
