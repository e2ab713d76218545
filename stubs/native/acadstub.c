/* Stand-in of the native entry points the parts P/Invoke (AutoCAD's accore.dll/acdb19.dll, Windows' kernel32 INI calls
 * and user32), built with gcc into libacadstub.so beside acad.exe and reached through the dllmap in AutoCAD.dll.config.
 *   acedCmd: hands the ResultBuffer to the host (ScriptHost registers the handler), which runs the command.
 *   acdbGetPreviewBitmapFromDwg: the drawings here carry no rendered preview; an existing drawing answers a blank
 *   placeholder bitmap (made by libgdiplus, whose HBITMAP is its bitmap), a missing one false.
 *   Get/WritePrivateProfileString (A, W and plain): real INI files, sections and keys without case.
 *   SendMessage, AnimateWindow, ReleaseCapture: no window system calls to make; they answer as done.
 *   MAPISendMail (MAPI32.DLL): a plain stand-in of the mail program: each message (recipients, subject, attachment
 *   paths, body) is written as a text file to the outbox, $XDG_DATA_HOME or ~/.local/share, then acadstub/outbox/. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <stdint.h>
#include <time.h>
#include <unistd.h>
#include <sys/stat.h>
#include <dlfcn.h>

static int (*cmd_handler)(void *);
void acad_set_cmd_handler(int (*handler)(void *)) { cmd_handler = handler; }
int acedCmd(void *resbuf) { return cmd_handler ? cmd_handler(resbuf) : -5001; }

int acdbGetPreviewBitmapFromDwg(const uint16_t *file, void **bitmap, void **palette)
{
    if (bitmap) *bitmap = NULL;
    if (palette) *palette = NULL;
    char path[4096];
    size_t n = 0;
    for (; file && *file && n < sizeof path - 4; file++)   /* UTF-16 to UTF-8, backslashes as slashes */
        if (*file < 0x80) path[n++] = *file == '\\' ? '/' : (char)*file;
        else if (*file < 0x800) { path[n++] = 0xC0 | *file >> 6; path[n++] = 0x80 | (*file & 0x3F); }
        else { path[n++] = 0xE0 | *file >> 12; path[n++] = 0x80 | (*file >> 6 & 0x3F); path[n++] = 0x80 | (*file & 0x3F); }
    path[n] = 0;
    struct stat st;
    if (!bitmap || stat(path, &st) != 0) return 0;
    void *gdiplus = dlopen("libgdiplus.so.0", RTLD_LAZY);
    int (*create)(int, int, int, int, void *, void **) = gdiplus ? dlsym(gdiplus, "GdipCreateBitmapFromScan0") : NULL;
    return create && create(64, 64, 0, 0x26200A /* 32bpp ARGB */, NULL, bitmap) == 0;
}

intptr_t SendMessage(void *hwnd, unsigned msg, intptr_t wparam, intptr_t lparam) { return 0; }
intptr_t SendMessageA(void *hwnd, unsigned msg, intptr_t wparam, intptr_t lparam) { return 0; }
intptr_t SendMessageW(void *hwnd, unsigned msg, intptr_t wparam, intptr_t lparam) { return 0; }
int AnimateWindow(void *hwnd, int msec, int flags) { return 1; }
int ReleaseCapture(void) { return 1; }

/* ---- INI files: read whole file into lines, edit, write back ---- */
typedef struct { char **l; int n, cap; } lines_t;

static void add_line(lines_t *ls, const char *s, size_t len)
{
    if (ls->n == ls->cap) { ls->cap = ls->cap ? ls->cap * 2 : 64; ls->l = realloc(ls->l, ls->cap * sizeof(char *)); }
    char *c = malloc(len + 1); memcpy(c, s, len); c[len] = 0;
    ls->l[ls->n++] = c;
}
static char *fix_path(const char *p)
{
    char *s = strdup(p);
    for (char *c = s; *c; c++) if (*c == '\\') *c = '/';
    return s;
}
static void read_lines(const char *file, lines_t *ls)
{
    char *path = fix_path(file);
    FILE *f = fopen(path, "rb");
    free(path);
    if (!f) return;
    char buf[4096];
    while (fgets(buf, sizeof buf, f)) {
        size_t n = strlen(buf);
        while (n && (buf[n - 1] == '\n' || buf[n - 1] == '\r')) n--;
        add_line(ls, buf, n);
    }
    fclose(f);
}
static int write_lines(const char *file, lines_t *ls)
{
    char *path = fix_path(file);
    FILE *f = fopen(path, "wb");
    free(path);
    if (!f) return 0;
    for (int i = 0; i < ls->n; i++) fprintf(f, "%s\r\n", ls->l[i]);
    fclose(f);
    return 1;
}
static void free_lines(lines_t *ls) { for (int i = 0; i < ls->n; i++) free(ls->l[i]); free(ls->l); }
static const char *trim(const char *s, size_t *len)
{
    while (*s == ' ' || *s == '\t') s++;
    size_t n = strlen(s);
    while (n && (s[n - 1] == ' ' || s[n - 1] == '\t')) n--;
    *len = n; return s;
}
/* section name of a "[name]" line into out; 0 when the line is no section */
static int section_of(const char *line, char *out, size_t outsz)
{
    size_t n; const char *s = trim(line, &n);
    if (n < 2 || s[0] != '[' || s[n - 1] != ']') return 0;
    size_t m = n - 2 < outsz - 1 ? n - 2 : outsz - 1;
    memcpy(out, s + 1, m); out[m] = 0;
    return 1;
}
/* key of a "key=value" line; value points after '=' */
static int key_of(const char *line, char *out, size_t outsz, const char **value)
{
    const char *eq = strchr(line, '=');
    if (!eq) return 0;
    size_t n; const char *s = line;
    while (*s == ' ' || *s == '\t') s++;
    n = eq - s;
    while (n && (s[n - 1] == ' ' || s[n - 1] == '\t')) n--;
    size_t m = n < outsz - 1 ? n : outsz - 1;
    memcpy(out, s, m); out[m] = 0;
    *value = eq + 1;
    while (**value == ' ' || **value == '\t') (*value)++;
    return 1;
}
static unsigned copy_out(char *ret, unsigned size, const char *src, size_t len)
{
    if (!ret || !size) return 0;
    if (len > size - 1) len = size - 1;
    memcpy(ret, src, len); ret[len] = 0;
    return (unsigned)len;
}
/* appends a name to a double-null list */
static unsigned list_add(char *ret, unsigned size, unsigned pos, const char *name)
{
    size_t n = strlen(name);
    if (!ret || pos + n + 2 > size) return pos;
    memcpy(ret + pos, name, n); ret[pos + n] = 0; ret[pos + n + 1] = 0;
    return pos + (unsigned)n + 1;
}

unsigned GetPrivateProfileStringA(const char *app, const char *key, const char *def, char *ret, unsigned size, const char *file)
{
    lines_t ls = {0};
    read_lines(file, &ls);
    char name[1024]; const char *value; int in = 0; unsigned pos = 0;
    if (ret && size) ret[0] = 0, (size > 1 ? ret[1] = 0 : 0);
    for (int i = 0; i < ls.n; i++) {
        if (section_of(ls.l[i], name, sizeof name)) {
            in = app && strcasecmp(name, app) == 0;
            if (!app) pos = list_add(ret, size, pos, name);
            continue;
        }
        if (!in || !key_of(ls.l[i], name, sizeof name, &value)) continue;
        if (!key) { pos = list_add(ret, size, pos, name); continue; }
        if (strcasecmp(name, key) == 0) {
            size_t n = strlen(value);
            if (n >= 2 && (value[0] == '"' || value[0] == '\'') && value[n - 1] == value[0]) { value++; n -= 2; }
            unsigned r = copy_out(ret, size, value, n);
            free_lines(&ls);
            return r;
        }
    }
    free_lines(&ls);
    if (!app || !key) return pos;
    return def ? copy_out(ret, size, def, strlen(def)) : copy_out(ret, size, "", 0);
}
unsigned GetPrivateProfileString(const char *app, const char *key, const char *def, char *ret, unsigned size, const char *file)
{ return GetPrivateProfileStringA(app, key, def, ret, size, file); }

int WritePrivateProfileStringA(const char *app, const char *key, const char *val, const char *file)
{
    if (!app) return 0;
    lines_t ls = {0}, out = {0};
    read_lines(file, &ls);
    char name[1024]; const char *value; int in = 0, found_sec = 0, done = 0;
    char line[4096];
    for (int i = 0; i < ls.n; i++) {
        if (section_of(ls.l[i], name, sizeof name)) {
            if (in && !done && key && val) { snprintf(line, sizeof line, "%s=%s", key, val); add_line(&out, line, strlen(line)); done = 1; }
            in = strcasecmp(name, app) == 0;
            if (in) found_sec = 1;
            if (in && !key) continue;                 /* delete the section */
            add_line(&out, ls.l[i], strlen(ls.l[i]));
            continue;
        }
        if (in && !key) continue;
        if (in && key && key_of(ls.l[i], name, sizeof name, &value) && strcasecmp(name, key) == 0) {
            if (val && !done) { snprintf(line, sizeof line, "%s=%s", key, val); add_line(&out, line, strlen(line)); }
            done = 1;                                 /* replaced, or deleted when val is NULL */
            continue;
        }
        add_line(&out, ls.l[i], strlen(ls.l[i]));
    }
    if (key && val && !done) {
        if (!found_sec) { snprintf(line, sizeof line, "[%s]", app); add_line(&out, line, strlen(line)); }
        snprintf(line, sizeof line, "%s=%s", key, val); add_line(&out, line, strlen(line));
    }
    int r = write_lines(file, &out);
    free_lines(&ls); free_lines(&out);
    return r;
}
int WritePrivateProfileString(const char *app, const char *key, const char *val, const char *file)
{ return WritePrivateProfileStringA(app, key, val, file); }

/* ---- the W forms: UTF-16 in and out, through UTF-8 ---- */
static char *to_utf8(const uint16_t *w)
{
    if (!w) return NULL;
    size_t n = 0; while (w[n]) n++;
    char *s = malloc(n * 3 + 1), *p = s;
    for (size_t i = 0; i < n; i++) {
        uint16_t c = w[i];
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = 0xC0 | (c >> 6); *p++ = 0x80 | (c & 0x3F); }
        else { *p++ = 0xE0 | (c >> 12); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
    }
    *p = 0; return s;
}
static unsigned from_utf8(const char *s, unsigned len, uint16_t *w, unsigned size)
{
    unsigned j = 0;
    for (unsigned i = 0; i < len && j + 1 < size; ) {
        unsigned char c = (unsigned char)s[i];
        if (c < 0x80) { w[j++] = c; i++; }
        else if ((c & 0xE0) == 0xC0 && i + 1 < len) { w[j++] = ((c & 0x1F) << 6) | (s[i + 1] & 0x3F); i += 2; }
        else if (i + 2 < len) { w[j++] = ((c & 0x0F) << 12) | ((s[i + 1] & 0x3F) << 6) | (s[i + 2] & 0x3F); i += 3; }
        else break;
    }
    return j;
}
unsigned GetPrivateProfileStringW(const uint16_t *app, const uint16_t *key, const uint16_t *def, uint16_t *ret, unsigned size, const uint16_t *file)
{
    char *a = to_utf8(app), *k = to_utf8(key), *d = to_utf8(def), *f = to_utf8(file);
    unsigned cap = size * 3 + 2;
    char *buf = calloc(cap, 1);
    unsigned n = GetPrivateProfileStringA(a, k, d, buf, cap, f);
    unsigned r = 0;
    if (ret && size) {
        /* lists keep their nulls: convert including them */
        unsigned total = (!app || !key) ? n + 1 : n;
        r = from_utf8(buf, total, ret, size);
        ret[r < size ? r : size - 1] = 0;
        if (!app || !key) r = r ? r - 1 : 0;
    }
    free(a); free(k); free(d); free(f); free(buf);
    return r;
}
int WritePrivateProfileStringW(const uint16_t *app, const uint16_t *key, const uint16_t *val, const uint16_t *file)
{
    char *a = to_utf8(app), *k = to_utf8(key), *v = to_utf8(val), *f = to_utf8(file);
    int r = WritePrivateProfileStringA(a, k, v, f);
    free(a); free(k); free(v); free(f);
    return r;
}

/* ---- Simple MAPI: the message goes to the outbox folder ---- */
typedef struct { uint32_t reserved, recipClass; char *name, *address; uint32_t eidSize; void *entryId; } MapiRecipDesc;
typedef struct { uint32_t reserved, flags, position; char *path, *name; void *type; } MapiFileDesc;
typedef struct
{
    uint32_t reserved; char *subject, *noteText, *messageType, *dateReceived, *conversationId;
    uint32_t flags; MapiRecipDesc *originator;
    uint32_t recipCount; MapiRecipDesc *recips;
    uint32_t fileCount; MapiFileDesc *files;
} MapiMessage;

uint32_t MAPISendMail(uintptr_t session, uintptr_t uiParam, MapiMessage *m, uint32_t flags, uint32_t reserved)
{
    const char *x = getenv("XDG_DATA_HOME"), *h = getenv("HOME");
    char dir[4096], path[4200];
    snprintf(dir, sizeof dir, "%s%s/acadstub/outbox", x && *x ? x : h ? h : ".", x && *x ? "" : "/.local/share");
    for (char *p = dir + 1; ; p++)
        if (*p == '/' || !*p) { char c = *p; *p = 0; mkdir(dir, 0755); *p = c; if (!c) break; }
    static int n;
    snprintf(path, sizeof path, "%s/%ld-%d-%d.eml", dir, (long)time(NULL), (int)getpid(), ++n);
    FILE *f = fopen(path, "w");
    if (!f || !m) { if (f) fclose(f); return 2; }   /* MAPI_E_FAILURE */
    static const char *cls[] = { "From", "To", "Cc", "Bcc" };
    for (uint32_t i = 0; i < m->recipCount; i++)
        fprintf(f, "%s: %s%s%s%s\n", cls[m->recips[i].recipClass < 4 ? m->recips[i].recipClass : 1],
                m->recips[i].name ? m->recips[i].name : "", m->recips[i].address ? " <" : "",
                m->recips[i].address ? m->recips[i].address : "", m->recips[i].address ? ">" : "");
    fprintf(f, "Subject: %s\n", m->subject ? m->subject : "");
    for (uint32_t i = 0; i < m->fileCount; i++)
        fprintf(f, "X-Attachment: %s%s%s\n", m->files[i].path ? m->files[i].path : "",
                m->files[i].name ? " ; " : "", m->files[i].name ? m->files[i].name : "");
    fprintf(f, "\n%s\n", m->noteText ? m->noteText : "");
    fclose(f);
    return 0;   /* SUCCESS_SUCCESS */
}
