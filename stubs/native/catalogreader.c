/* Replacement of the product's own native catalogue reader (CatalogReaderDll(64).dll: CatalogReader, PriceLine2,
 * ChangeActiveMfg) and symbol-archive client (psClient7z(64).dll: PSClient7zDotNET), which are not to be had.
 * Built with gcc into libcatalogreader.so beside psAcCommon.dll and reached through the dllmap in psAcCommon.dll.config.
 * Written from the callers in psAcCommon: each call fills the temp file that is read right after it.
 *   Catalogue data: an INI file, $PS_CATALOG_DATA or <roaming>/LanleVel/CatalogData.ini (roaming = $XDG_CONFIG_HOME or
 *   ~/.config, where Mono puts %APPDATA%). One section a part, [CATALOG:PARTNUMBER], whose keys are the price-line
 *   fields (PD, PL, WT, VO, CG, EC, DE, ...), ON = the part's standard options (comma-separated) and O.<code> =
 *   description|group|list price of each option.
 *   CatalogReader: no catalogue browser here; the part named (pP, in catalogue pM or any catalogue of the active
 *   enterprise) is written as PN=, MC=, ON= (one line an option), EC= into pY. No active enterprise: chCallSelectMfg "1";
 *   no such part: chCallSelectPartNum "1" (the caller then runs its own mfg/pn commands).
 *   PriceLine2: the part's fields into fTemp, PN=, MC=, PZ=, then ON=/OD=/OG=/OL= for each option passed (separated by
 *   commas, backslashes or no-break spaces).
 *   ChangeActiveMfg: the n-th entry of PSSymbolsActive.ini [Active Enterprises] ("CODE - Name") becomes ActiveMfg /
 *   ActiveMfgLongName in PSPlaceA.ini [PSPlace], as psCommon reads them.
 *   PSClient7zDotNET: takes the named file out of the 7-zip archive (.psm) into the export folder, through libarchive. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <stdint.h>
#include <sys/types.h>

/* ---- INI text: lines in memory ---- */
typedef struct { char **l; int n; } ini_t;

static char *unix_path(const char *p)
{
    char *s = strdup(p ? p : "");
    for (char *c = s; *c; c++) if (*c == '\\') *c = '/';
    return s;
}
static void ini_read(const char *file, ini_t *ini)
{
    ini->l = NULL; ini->n = 0;
    char *path = unix_path(file);
    FILE *f = fopen(path, "rb");
    free(path);
    if (!f) return;
    char buf[4096];
    while (fgets(buf, sizeof buf, f)) {
        size_t n = strlen(buf);
        while (n && (buf[n - 1] == '\n' || buf[n - 1] == '\r')) buf[--n] = 0;
        ini->l = realloc(ini->l, (ini->n + 1) * sizeof(char *));
        ini->l[ini->n++] = strdup(buf);
    }
    fclose(f);
}
static void ini_free(ini_t *ini) { for (int i = 0; i < ini->n; i++) free(ini->l[i]); free(ini->l); }
static int is_section(const char *l) { return l[0] == '['; }
static int section_is(const char *l, const char *name)
{
    size_t n = strlen(name);
    return l[0] == '[' && strncasecmp(l + 1, name, n) == 0 && l[n + 1] == ']';
}
/* First line of a section's body, or -1. */
static int ini_section(ini_t *ini, const char *name)
{
    for (int i = 0; i < ini->n; i++) if (section_is(ini->l[i], name)) return i + 1;
    return -1;
}
static const char *ini_get(ini_t *ini, const char *section, const char *key)
{
    int i = ini_section(ini, section);
    if (i < 0) return NULL;
    size_t k = strlen(key);
    for (; i < ini->n && !is_section(ini->l[i]); i++)
        if (strncasecmp(ini->l[i], key, k) == 0 && ini->l[i][k] == '=') return ini->l[i] + k + 1;
    return NULL;
}
/* Sets key=value in the section (adding either), and writes the file back. */
static void ini_set(const char *file, const char *section, const char *key, const char *value)
{
    ini_t ini; ini_read(file, &ini);
    char *path = unix_path(file);
    FILE *f = fopen(path, "wb");
    free(path);
    if (!f) { ini_free(&ini); return; }
    int s = ini_section(&ini, section), done = 0;
    size_t k = strlen(key);
    for (int i = 0; i < ini.n; i++) {
        if (s >= 0 && !done && i >= s && (is_section(ini.l[i]) || (strncasecmp(ini.l[i], key, k) == 0 && ini.l[i][k] == '='))) {
            fprintf(f, "%s=%s\n", key, value); done = 1;
            if (!is_section(ini.l[i])) continue;
        }
        fprintf(f, "%s\n", ini.l[i]);
    }
    if (s < 0) fprintf(f, "[%s]\n", section);
    if (!done) fprintf(f, "%s=%s\n", key, value);
    fclose(f);
    ini_free(&ini);
}

static void roaming(char *out, size_t n, const char *file)
{
    const char *x = getenv("XDG_CONFIG_HOME"), *h = getenv("HOME");
    if (x && *x) snprintf(out, n, "%s/LanleVel/%s", x, file);
    else snprintf(out, n, "%s/.config/LanleVel/%s", h ? h : ".", file);
}
static void catalog_data(ini_t *ini)
{
    char p[4096];
    const char *e = getenv("PS_CATALOG_DATA");
    if (e && *e) snprintf(p, sizeof p, "%s", e); else roaming(p, sizeof p, "CatalogData.ini");
    ini_read(p, ini);
}
static void active_enterprise(char *out, size_t n)
{
    char p[4096]; ini_t ini;
    roaming(p, sizeof p, "PSPlaceA.ini");
    ini_read(p, &ini);
    const char *v = ini_get(&ini, "PSPlace", "ActiveMfg");
    snprintf(out, n, "%s", v ? v : "");
    ini_free(&ini);
}
static void set_flag(char *sb, const char *v) { if (sb) strcpy(sb, v); }

/* Writes each key=value of the part's section, except its option descriptions. */
static void write_fields(FILE *f, ini_t *ini, int body)
{
    for (int i = body; i < ini->n && !is_section(ini->l[i]); i++)
        if (strchr(ini->l[i], '=') && strncasecmp(ini->l[i], "O.", 2) != 0 && strncasecmp(ini->l[i], "ON=", 3) != 0)
            fprintf(f, "%s\n", ini->l[i]);
}

intptr_t CatalogReader(const char *pM, const char *pP, const char *pT1, const char *pT2, const char *pT3, const char *pT4,
                       const char *pT5, const char *pZ, const char *pX, const char *pY, int bF, int bS, const char *pI,
                       intptr_t nPID, int bPO, char *chCallSelectMfg, char *chCallSelectPartNum)
{
    char ent[256];
    set_flag(chCallSelectMfg, "0"); set_flag(chCallSelectPartNum, "0");
    active_enterprise(ent, sizeof ent);
    if (!ent[0]) { set_flag(chCallSelectMfg, "1"); return 0; }
    ini_t ini; catalog_data(&ini);
    size_t pn = pP ? strlen(pP) : 0;
    for (int i = 0; pn && i < ini.n; i++) {
        const char *l = ini.l[i], *colon = strchr(l, ':');
        if (!is_section(l) || !colon) continue;
        if (strncasecmp(colon + 1, pP, pn) != 0 || colon[1 + pn] != ']') continue;
        if (pM && *pM && (strncasecmp(l + 1, pM, colon - l - 1) != 0 || strlen(pM) != (size_t)(colon - l - 1))) continue;
        char section[512]; snprintf(section, sizeof section, "%.*s", (int)(strlen(l) - 2), l + 1);
        const char *ec = ini_get(&ini, section, "EC");
        if (!ec || strcasecmp(ec, ent) != 0) continue;
        char *path = unix_path(pY);
        FILE *f = fopen(path, "wb");
        free(path);
        if (!f) break;
        fprintf(f, "PN=%s\nMC=%.*s\n", pP, (int)(colon - l - 1), l + 1);
        const char *on = ini_get(&ini, section, "ON");
        if (on && *on) {
            char *opts = strdup(on);
            for (char *t = strtok(opts, ","); t; t = strtok(NULL, ",")) fprintf(f, "ON=%s\n", t);
            free(opts);
        }
        fprintf(f, "EC=%s\n", ec);
        fclose(f);
        ini_free(&ini);
        return 1;
    }
    ini_free(&ini);
    set_flag(chCallSelectPartNum, "1");
    return 0;
}

int PriceLine2(const char *sPN, const char *sMFC, const char *sPZ, const char *sON, const char *sOD, const char *sPL,
               const char *sPD, const char *fTemp, int bUpdatePD)
{
    if (!sPN || !*sPN || !sMFC || !*sMFC) return 0;
    char section[512]; snprintf(section, sizeof section, "%s:%s", sMFC, sPN);
    ini_t ini; catalog_data(&ini);
    int body = ini_section(&ini, section);
    if (body < 0) { ini_free(&ini); return 0; }
    char *path = unix_path(fTemp);
    FILE *f = fopen(path, "wb");
    free(path);
    if (!f) { ini_free(&ini); return 0; }
    fprintf(f, "PN=%s\nMC=%s\nPZ=%s\n", sPN, sMFC, sPZ ? sPZ : "");
    write_fields(f, &ini, body);
    char *opts = strdup(sON ? sON : "");
    for (char *t = strtok(opts, ",\\\xc2\xa0"); t; t = strtok(NULL, ",\\\xc2\xa0")) {
        char key[300]; snprintf(key, sizeof key, "O.%s", t);
        const char *o = ini_get(&ini, section, key);
        if (!o) continue;
        char *v = strdup(o), *g = strchr(v, '|'), *p = g ? strchr(g + 1, '|') : NULL;
        if (g) *g++ = 0;
        if (p) *p++ = 0;
        fprintf(f, "ON=%s\nOD=%s\nOG=%s\nOL=%s\n", t, v, g ? g : "", p ? p : "");
        free(v);
    }
    free(opts);
    fclose(f);
    ini_free(&ini);
    return 1;
}

int ChangeActiveMfg(int index)
{
    char p[4096], key[32]; ini_t ini;
    roaming(p, sizeof p, "PSSymbolsActive.ini");
    ini_read(p, &ini);
    snprintf(key, sizeof key, "%d", index);
    const char *e = ini_get(&ini, "Active Enterprises", key);
    const char *dash = e ? strstr(e, " - ") : NULL;
    if (!dash) { ini_free(&ini); return 0; }
    char code[256]; snprintf(code, sizeof code, "%.*s", (int)(dash - e), e);
    roaming(p, sizeof p, "PSPlaceA.ini");
    ini_set(p, "PSPlace", "ActiveMfg", code);
    ini_set(p, "PSPlace", "ActiveMfgLongName", dash + 3);
    ini_free(&ini);
    return 1;
}

/* ---- libarchive (libarchive.so.13), declared here as the headers are not installed ---- */
struct archive; struct archive_entry;
struct archive *archive_read_new(void);
int archive_read_support_format_all(struct archive *);
int archive_read_support_filter_all(struct archive *);
int archive_read_open_filename(struct archive *, const char *, size_t);
int archive_read_next_header(struct archive *, struct archive_entry **);
const char *archive_entry_pathname(struct archive_entry *);
ssize_t archive_read_data(struct archive *, void *, size_t);
int archive_read_free(struct archive *);

int PSClient7zDotNET(const char *FullPathArchive, const char *fileName, const char *sevenZipDllFullPath, const char *ExportPath)
{
    if (!FullPathArchive || !fileName || !ExportPath) return 1;
    char *archive = unix_path(FullPathArchive), *dir = unix_path(ExportPath);
    struct archive *a = archive_read_new();
    struct archive_entry *e;
    int rc = 1;
    archive_read_support_format_all(a);
    archive_read_support_filter_all(a);
    if (archive_read_open_filename(a, archive, 65536) == 0) {
        while (archive_read_next_header(a, &e) == 0) {
            const char *name = archive_entry_pathname(e), *base = strrchr(name, '/');
            if (strcasecmp(base ? base + 1 : name, fileName) != 0) continue;
            char out[4096];
            size_t n = strlen(dir);
            snprintf(out, sizeof out, "%s%s%s", dir, n && dir[n - 1] == '/' ? "" : "/", fileName);
            FILE *f = fopen(out, "wb");
            if (!f) break;
            char buf[65536]; ssize_t r;
            while ((r = archive_read_data(a, buf, sizeof buf)) > 0) fwrite(buf, 1, r, f);
            fclose(f);
            rc = r < 0;
            break;
        }
    }
    archive_read_free(a);
    free(archive); free(dir);
    return rc;
}
