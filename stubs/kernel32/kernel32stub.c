/* Stand-in for Windows' kernel32 GetPrivateProfileString and WritePrivateProfileString, the two INI
 * functions that 002_SELVILORPrinter/src/Components/IniFile.cs calls through DllImport("kernel32").
 * SELVILOR.Printer.csproj builds it with gcc into libkernel32stub.so, and the dllmap in
 * 002_SELVILORPrinter/App.config points Mono's "kernel32" at it. As on Windows: section and key names
 * match without regard to case, blanks around names and values are dropped, and a value loses the
 * quotes around it. Strings are UTF-8, as Mono passes them. */
#define _GNU_SOURCE
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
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

/* Sets key=val in the section, adding the section or the file when missing. A NULL val removes the
 * key, a NULL key the whole section. Returns nonzero on success. */
long WritePrivateProfileString(const char *sec, const char *key, const char *val, const char *file)
{
    char line[4096], buf[4096], *a, *b, *text = NULL;
    size_t len = 0;
    int in = 0, seen = 0, done = !key || !val, k;
    FILE *f = fopen(file, "r"), *o = open_memstream(&text, &len);
    while (f && fgets(line, sizeof line, f)) {
        k = parse(line, buf, sizeof buf, &a, &b);
        if (k == 1) {
            if (in && !done) { fprintf(o, "%s=%s\n", key, val); done = 1; }
            in = !strcasecmp(a, sec);
            seen |= in;
        }
        if (in && !key) continue;
        if (k == 2 && in && !strcasecmp(a, key)) {
            if (!done) fprintf(o, "%s=%s\n", key, val);
            done = 1;
            continue;
        }
        fputs(line, o);
    }
    if (f) fclose(f);
    if (!done && !seen) fprintf(o, "[%s]\n", sec);
    if (!done) fprintf(o, "%s=%s\n", key, val);
    fclose(o);
    f = fopen(file, "w");
    if (f) {
        fwrite(text, 1, len, f);
        fclose(f);
    }
    free(text);
    return f != NULL;
}
