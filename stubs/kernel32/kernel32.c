/*
 * kernel32.c - a stand-in for the two Windows profile (INI file) functions that
 * dorvara.ini.INIFile imports from "kernel32", so that the class works under
 * Mono on Linux:
 *
 *   WritePrivateProfileString(section, key, val, filePath)
 *   GetPrivateProfileString(section, key, def, retVal, size, filePath)
 *
 * Written from how INIFile uses them, following the Windows semantics:
 *   - "[section]" headers, "key=value" lines, lines starting with ';' are
 *     comments; section and key names are compared case-insensitively (ASCII)
 *     and whitespace around names and values is trimmed.
 *   - Reading accepts "\r\n" and "\n" line endings; lines this code adds are
 *     written with "\n". Lines that are not touched are kept byte for byte.
 *   - Strings arrive as char* (Mono marshals string as UTF-8 when no CharSet
 *     is given), so no wide-character versions are provided.
 *
 * Build: gcc -shared -fPIC -O2 -o libkernel32.so kernel32.c
 * C99, no dependencies beyond libc.
 */
#define _POSIX_C_SOURCE 200809L
#include <ctype.h>
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define EXPORT __attribute__((visibility("default")))

enum { L_OTHER, L_SECTION, L_KEY };

struct line {
    const char *p;      /* start of the line in the file buffer        */
    size_t full;        /* length including the line ending, if any    */
    int kind;           /* L_OTHER, L_SECTION or L_KEY                 */
    int blank;          /* only whitespace                             */
    const char *name;   /* section or key name, trimmed                */
    size_t nlen;
    const char *val;    /* value (keys only), trimmed                  */
    size_t vlen;
};

static void trim(const char **s, size_t *n)
{
    while (*n > 0 && isspace((unsigned char)**s)) { (*s)++; (*n)--; }
    while (*n > 0 && isspace((unsigned char)(*s)[*n - 1])) (*n)--;
}

static int same_name(const char *a, size_t an, const char *b, size_t bn)
{
    return an == bn && strncasecmp(a, b, an) == 0;
}

/* Whole file into memory (NUL-terminated). NULL with errno set on failure. */
static char *read_file(const char *path, size_t *n)
{
    FILE *f = fopen(path, "rb");
    if (!f) return NULL;
    size_t cap = 4096, len = 0;
    char *buf = malloc(cap);
    while (buf) {
        if (cap - len < 2) {
            char *nb = realloc(buf, cap *= 2);
            if (!nb) { free(buf); buf = NULL; break; }
            buf = nb;
        }
        size_t r = fread(buf + len, 1, cap - len - 1, f);
        len += r;
        if (r == 0) {
            if (ferror(f)) { free(buf); buf = NULL; errno = EIO; }
            break;
        }
    }
    fclose(f);
    if (buf) { buf[len] = '\0'; *n = len; }
    return buf;
}

/* Split the buffer into classified lines. Returns the count, or -1 on OOM. */
static long split_lines(const char *buf, size_t n, struct line **out)
{
    size_t cap = 64, cnt = 0, pos = 0;
    struct line *v = malloc(cap * sizeof *v);
    if (!v) return -1;
    while (pos < n) {
        if (cnt == cap) {
            struct line *nv = realloc(v, (cap *= 2) * sizeof *v);
            if (!nv) { free(v); return -1; }
            v = nv;
        }
        struct line *l = &v[cnt++];
        const char *s = buf + pos;
        const char *nl = memchr(s, '\n', n - pos);
        size_t len = nl ? (size_t)(nl - s) : n - pos;
        l->p = s;
        l->full = nl ? len + 1 : len;
        pos += l->full;
        if (len > 0 && s[len - 1] == '\r') len--;

        l->kind = L_OTHER;
        l->name = l->val = NULL;
        l->nlen = l->vlen = 0;
        trim(&s, &len);
        l->blank = len == 0;
        if (len == 0 || s[0] == ';') continue;
        if (s[0] == '[') {
            const char *end = memchr(s, ']', len);
            l->kind = L_SECTION;
            l->name = s + 1;
            l->nlen = end ? (size_t)(end - s) - 1 : len - 1;
            trim(&l->name, &l->nlen);
        } else {
            const char *eq = memchr(s, '=', len);
            if (!eq) continue;
            l->kind = L_KEY;
            l->name = s;
            l->nlen = (size_t)(eq - s);
            trim(&l->name, &l->nlen);
            l->val = eq + 1;
            l->vlen = len - (size_t)(eq - s) - 1;
            trim(&l->val, &l->vlen);
        }
    }
    *out = v;
    return (long)cnt;
}

/* Index of the first header of the section (or -1); *end = index after its body. */
static long find_section(const struct line *v, long n, const char *sec, long *end)
{
    const char *s = sec;
    size_t sl = strlen(sec);
    trim(&s, &sl);
    for (long i = 0; i < n; i++) {
        if (v[i].kind == L_SECTION && same_name(v[i].name, v[i].nlen, s, sl)) {
            long j = i + 1;
            while (j < n && v[j].kind != L_SECTION) j++;
            *end = j;
            return i;
        }
    }
    return -1;
}

static long find_key(const struct line *v, long from, long to, const char *key)
{
    const char *k = key;
    size_t kl = strlen(key);
    trim(&k, &kl);
    for (long i = from; i < to; i++)
        if (v[i].kind == L_KEY && same_name(v[i].name, v[i].nlen, k, kl))
            return i;
    return -1;
}

/* Copy a list of names as "a\0b\0\0", Windows style. */
static int copy_list(char *ret, size_t size, const struct line *v, long from, long to, int kind)
{
    size_t pos = 0;
    if (size < 2) { if (size) ret[0] = '\0'; return 0; }
    for (long i = from; i < to; i++) {
        if (v[i].kind != kind) continue;
        if (pos + v[i].nlen + 2 > size) {           /* does not fit: truncate */
            memcpy(ret + pos, v[i].name, size - 2 - pos);
            ret[size - 2] = ret[size - 1] = '\0';
            return (int)(size - 2);
        }
        memcpy(ret + pos, v[i].name, v[i].nlen);
        pos += v[i].nlen;
        ret[pos++] = '\0';
    }
    ret[pos] = '\0';
    if (pos == 0) ret[1] = '\0';
    return (int)pos;
}

EXPORT int GetPrivateProfileString(const char *section, const char *key, const char *def,
                                   char *ret, int size, const char *path)
{
    if (!ret || size <= 0) return 0;
    if (!def) def = "";

    const char *val = def;
    size_t vlen = strlen(def);
    while (vlen > 0 && isspace((unsigned char)def[vlen - 1])) vlen--;

    size_t n = 0;
    char *buf = path ? read_file(path, &n) : NULL;
    struct line *v = NULL;
    long cnt = buf ? split_lines(buf, n, &v) : 0;
    if (cnt < 0) cnt = 0;

    if (!section) {
        int r = copy_list(ret, (size_t)size, v, 0, cnt, L_SECTION);
        free(v); free(buf);
        return r;
    }
    long end = 0, s = find_section(v, cnt, section, &end);
    if (!key) {
        int r = s >= 0 ? copy_list(ret, (size_t)size, v, s + 1, end, L_KEY)
                       : copy_list(ret, (size_t)size, v, 0, 0, L_KEY);
        free(v); free(buf);
        return r;
    }
    long k = s >= 0 ? find_key(v, s + 1, end, key) : -1;
    if (k >= 0) {
        val = v[k].val;
        vlen = v[k].vlen;
        /* Windows drops one pair of matching surrounding quotes. */
        if (vlen >= 2 && (val[0] == '"' || val[0] == '\'') && val[vlen - 1] == val[0]) {
            val++;
            vlen -= 2;
        }
    }
    if (vlen > (size_t)size - 1) vlen = (size_t)size - 1;
    memmove(ret, val, vlen);
    ret[vlen] = '\0';
    free(v); free(buf);
    return (int)vlen;
}

/* Small growable output buffer. */
struct out { char *p; size_t len, cap; int bad; };

static void put(struct out *o, const char *s, size_t n)
{
    if (o->bad) return;
    if (o->len + n > o->cap) {
        size_t cap = o->cap ? o->cap : 4096;
        while (cap < o->len + n) cap *= 2;
        char *np = realloc(o->p, cap);
        if (!np) { o->bad = 1; return; }
        o->p = np;
        o->cap = cap;
    }
    memcpy(o->p + o->len, s, n);
    o->len += n;
}

static void put_str(struct out *o, const char *s)
{
    size_t n = strlen(s);
    trim(&s, &n);
    put(o, s, n);
}

static void put_lines(struct out *o, const struct line *v, long from, long to)
{
    for (long i = from; i < to; i++) put(o, v[i].p, v[i].full);
}

/* Make sure what has been written so far ends with a newline (if not empty). */
static void put_eol(struct out *o)
{
    if (o->len > 0 && o->p[o->len - 1] != '\n') put(o, "\n", 1);
}

static void put_key(struct out *o, const char *key, const char *val)
{
    put_str(o, key);
    put(o, "=", 1);
    put_str(o, val);
    put(o, "\n", 1);
}

EXPORT long WritePrivateProfileString(const char *section, const char *key, const char *val,
                                      const char *path)
{
    if (!section || !path) return 0;

    size_t n = 0;
    char *buf = read_file(path, &n);
    if (!buf) {
        if (errno != ENOENT) return 0;
        if (!key || !val) return 1;       /* nothing to delete */
        buf = calloc(1, 1);
        if (!buf) return 0;
    }
    struct line *v = NULL;
    long cnt = split_lines(buf, n, &v);
    if (cnt < 0) { free(buf); return 0; }

    struct out o = { 0 };
    long end = 0, s = find_section(v, cnt, section, &end);
    long k = (s >= 0 && key) ? find_key(v, s + 1, end, key) : -1;
    int changed = 1;

    if (!key) {                           /* delete the whole section */
        if (s < 0) changed = 0;
        else { put_lines(&o, v, 0, s); put_lines(&o, v, end, cnt); }
    } else if (!val) {                    /* delete one key */
        if (k < 0) changed = 0;
        else { put_lines(&o, v, 0, k); put_lines(&o, v, k + 1, cnt); }
    } else if (k >= 0) {                  /* replace the line, keeping the file's key name */
        put_lines(&o, v, 0, k);
        put(&o, v[k].name, v[k].nlen);
        put(&o, "=", 1);
        put_str(&o, val);
        put(&o, "\n", 1);
        put_lines(&o, v, k + 1, cnt);
    } else if (s >= 0) {                  /* append after the section's last non-blank line */
        long ins = s + 1;
        for (long i = s + 1; i < end; i++)
            if (!v[i].blank) ins = i + 1;
        put_lines(&o, v, 0, ins);
        put_eol(&o);
        put_key(&o, key, val);
        put_lines(&o, v, ins, cnt);
    } else {                              /* new section at the end of the file */
        put_lines(&o, v, 0, cnt);
        put_eol(&o);
        put(&o, "[", 1);
        put_str(&o, section);
        put(&o, "]\n", 2);
        put_key(&o, key, val);
    }

    long ok = 1;
    if (o.bad) ok = 0;
    else if (changed) {
        FILE *f = fopen(path, "wb");
        if (!f) ok = 0;
        else {
            if (o.len && fwrite(o.p, 1, o.len, f) != o.len) ok = 0;
            if (fclose(f) != 0) ok = 0;
        }
    }
    free(o.p); free(v); free(buf);
    return ok;
}
