/*
 * Stand-in for the three kernel32 profile-string functions that
 * Telmetec.Ini.cls_INI calls (Windows only), built as libkernel32.so for
 * Mono; it does the real ini work on the file named.
 *
 * Build: gcc -shared -fPIC -O2 -Wall -o libkernel32.so kernel32.c
 * "A" strings are UTF-8 (Mono's ANSI marshalling); "W" strings are UTF-16.
 */
#define _POSIX_C_SOURCE 200809L
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/types.h>

/* ---------- small helpers ---------- */

static void *xrealloc(void *p, size_t n)
{
    if (!(p = realloc(p, n ? n : 1)))
        abort();
    return p;
}

static char *join3(const char *a, const char *b, const char *c)
{
    size_t na = strlen(a), nb = strlen(b), nc = strlen(c);
    char *r = xrealloc(NULL, na + nb + nc + 1);
    memcpy(r, a, na);
    memcpy(r + na, b, nb);
    memcpy(r + na + nb, c, nc + 1);
    return r;
}

static char *xstrdup(const char *s) { return join3(s, "", ""); }

/* Growing byte buffer, kept NUL-terminated. */
typedef struct { char *p; size_t n, cap; } Buf;

static void put(Buf *b, const char *s, size_t n)
{
    if (b->n + n + 1 > b->cap)
        b->p = xrealloc(b->p, b->cap = (b->n + n + 1) * 2);
    memcpy(b->p + b->n, s, n);
    b->p[b->n += n] = 0;
}

static int is_sp(char c) { return c == ' ' || c == '\t'; }
static int lower(int c) { return c >= 'A' && c <= 'Z' ? c + 32 : c; }

/* Trim spaces/tabs around the span s[0..*n); returns the new start. */
static const char *trim(const char *s, size_t *n)
{
    while (*n && is_sp(*s))
        s++, (*n)--;
    while (*n && is_sp(s[*n - 1]))
        (*n)--;
    return s;
}

static int is_blank(const char *s)
{
    size_t n = strlen(s);
    trim(s, &n);
    return n == 0;
}

/* Case-insensitive (ASCII) match of span a[0..an) with trimmed string b. */
static int name_eq(const char *a, size_t an, const char *b)
{
    size_t bn = strlen(b), i;
    b = trim(b, &bn);
    if (an != bn)
        return 0;
    for (i = 0; i < an; i++)
        if (lower((unsigned char)a[i]) != lower((unsigned char)b[i]))
            return 0;
    return 1;
}

/* ---------- the file as an array of lines ---------- */

typedef struct { char **v; size_t n; } Lines;

static void free_lines(Lines *L)
{
    while (L->n)
        free(L->v[--L->n]);
    free(L->v);
}

static void ins_line(Lines *L, size_t at, char *s)
{
    L->v = xrealloc(L->v, (L->n + 1) * sizeof *L->v);
    memmove(L->v + at + 1, L->v + at, (L->n++ - at) * sizeof *L->v);
    L->v[at] = s;
}

static void del_lines(Lines *L, size_t a, size_t b)
{
    size_t i;
    for (i = a; i < b; i++)
        free(L->v[i]);
    memmove(L->v + a, L->v + b, (L->n - b) * sizeof *L->v);
    L->n -= b - a;
}

/* Open the file with every Windows backslash turned into a slash. */
static FILE *open_ini(const char *file, const char *mode)
{
    char *path = xstrdup(file), *q;
    FILE *f;
    for (q = path; *q; q++)
        if (*q == '\\')
            *q = '/';
    f = fopen(path, mode);
    free(path);
    return f;
}

/* Read all lines (without "\n" / "\r\n"); a missing file gives no lines. */
static void read_lines(const char *file, Lines *L)
{
    char *line = NULL;
    size_t cap = 0;
    ssize_t len;
    FILE *f = file ? open_ini(file, "rb") : NULL;

    L->v = NULL;
    L->n = 0;
    if (!f)
        return;
    while ((len = getline(&line, &cap, f)) != -1) {
        while (len && (line[len - 1] == '\n' || line[len - 1] == '\r'))
            line[--len] = 0;
        if (L->n == 0 && len >= 3 && !memcmp(line, "\xEF\xBB\xBF", 3))
            memmove(line, line + 3, (size_t)len - 2);  /* drop a UTF-8 BOM */
        ins_line(L, L->n, xstrdup(line));
    }
    free(line);
    fclose(f);
}

static int write_lines(const char *file, const Lines *L)
{
    FILE *f = open_ini(file, "wb");
    size_t i;
    int ok;

    if (!f)
        return 0;
    for (i = 0; i < L->n; i++)
        fprintf(f, "%s\r\n", L->v[i]);
    ok = !ferror(f);
    return (fclose(f) == 0) && ok;
}

/* "[name]" line? Gives the trimmed name span. */
static int header(const char *l, const char **nm, size_t *nn)
{
    size_t n = strlen(l);
    const char *e;

    l = trim(l, &n);
    if (!n || *l != '[' || !(e = memchr(l, ']', n)))
        return 0;
    *nn = (size_t)(e - l - 1);
    *nm = trim(l + 1, nn);
    return 1;
}

/* "key=value" line (not a comment or header)? Gives trimmed spans. */
static int keyval(const char *l, const char **k, size_t *kn,
                  const char **v, size_t *vn)
{
    const char *eq = strchr(l, '='), *t;
    size_t n = strlen(l);

    t = trim(l, &n);
    if (!eq || !n || *t == ';' || *t == '[')
        return 0;
    *kn = (size_t)(eq - l);
    *k = trim(l, kn);
    *vn = strlen(eq + 1);
    *v = trim(eq + 1, vn);
    return 1;
}

/* Section sec: header index in *s, end (next header or EOF) in *e. */
static int find_section(const Lines *L, const char *sec, size_t *s, size_t *e)
{
    const char *nm;
    size_t nn, i;

    for (i = 0; i < L->n; i++)
        if (header(L->v[i], &nm, &nn) && name_eq(nm, nn, sec))
            break;
    if (i == L->n)
        return 0;
    for (*s = i++; i < L->n && !header(L->v[i], &nm, &nn); i++)
        ;
    *e = i;
    return 1;
}

/* Key in lines (s, e): its index in *at and its value span. */
static int find_key(const Lines *L, size_t s, size_t e, const char *key,
                    size_t *at, const char **v, size_t *vn)
{
    const char *k;
    size_t kn;

    for (*at = s + 1; *at < e; (*at)++)
        if (keyval(L->v[*at], &k, &kn, v, vn) && name_eq(k, kn, key))
            return 1;
    return 0;
}

/* ---------- the shared lookup ---------- */

/* Returns a malloc'd result of *len bytes: the value (or default), or, when
 * *list is set, the names each followed by a NUL (final NUL not counted). */
static char *query(const char *sec, const char *key, const char *def,
                   const char *file, size_t *len, int *list)
{
    Lines L;
    Buf b = {0};
    size_t s = 0, e = 0, i, nn, vn;
    const char *nm, *v;
    int has;

    read_lines(file, &L);
    has = sec && find_section(&L, sec, &s, &e);
    *list = !sec || !key;
    if (!sec) {                        /* list the section names */
        for (i = 0; i < L.n; i++)
            if (header(L.v[i], &nm, &nn))
                put(&b, nm, nn), put(&b, "", 1);
    } else if (!key) {                 /* list the key names */
        for (i = s + 1; has && i < e; i++)
            if (keyval(L.v[i], &nm, &nn, &v, &vn))
                put(&b, nm, nn), put(&b, "", 1);
    } else if (has && find_key(&L, s, e, key, &i, &v, &vn)) {
        put(&b, v, vn);
    } else if (def) {
        put(&b, def, strlen(def));
    }
    put(&b, "", 0);  /* make sure there is a buffer */
    free_lines(&L);
    *len = b.n;
    return b.p;
}

/* Copy a result of len units (usz = 1 for char, 2 for UTF-16) into buf of
 * size units the Windows way; returns units copied, final NUL not counted.
 * A cut never splits a UTF-8 sequence or a surrogate pair. */
static int fill(void *buf, size_t usz, int size, const void *src,
                size_t len, int list)
{
    size_t n = len, end = len + 1;

    if (len + 1 > (size_t)size) {
        n = list ? (size >= 2 ? (size_t)size - 2 : 0) : (size_t)size - 1;
        end = (size_t)size;
        if (usz == 1)
            while (n && (((const unsigned char *)src)[n] & 0xC0) == 0x80)
                n--;
        else if (n && (((const uint16_t *)src)[n] & 0xFC00) == 0xDC00)
            n--;
    }
    memcpy(buf, src, n * usz);
    memset((char *)buf + n * usz, 0, (end - n) * usz);  /* the NUL(s) */
    return (int)n;
}

/* ---------- UTF-16 <-> UTF-8 ---------- */

static char *to_utf8(const uint16_t *s)
{
    size_t n = 0, i;
    char *o, *p;

    if (!s)
        return NULL;
    while (s[n])
        n++;
    o = p = xrealloc(NULL, n * 3 + 1);
    for (i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n &&
            s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        else if (c >= 0xD800 && c < 0xE000)
            c = 0xFFFD;  /* lone surrogate */
        if (c < 0x80) {
            *p++ = (char)c;
        } else if (c < 0x800) {
            *p++ = (char)(0xC0 | c >> 6);
            *p++ = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            *p++ = (char)(0xE0 | c >> 12);
            *p++ = (char)(0x80 | (c >> 6 & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        } else {
            *p++ = (char)(0xF0 | c >> 18);
            *p++ = (char)(0x80 | (c >> 12 & 0x3F));
            *p++ = (char)(0x80 | (c >> 6 & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *p = 0;
    return o;
}

/* Convert n bytes of UTF-8 (NULs included) to UTF-16; *on gets the units. */
static uint16_t *to_utf16(const char *s, size_t n, size_t *on)
{
    static const uint32_t mask[] = {0x7F, 0x1F, 0x0F, 0x07};
    const unsigned char *u = (const unsigned char *)s;
    uint16_t *o = xrealloc(NULL, (n + 1) * sizeof *o);
    size_t i = 0, k = 0;

    while (i < n) {
        uint32_t c = u[i++];
        int m = c < 0x80 ? 0 : c >= 0xC2 && c < 0xE0 ? 1 :
                c >= 0xE0 && c < 0xF0 ? 2 : c >= 0xF0 && c < 0xF5 ? 3 : -1;
        if (m < 0) {
            c = 0xFFFD;
        } else {
            c &= mask[m];
            for (; m > 0; m--) {
                if (i >= n || (u[i] & 0xC0) != 0x80) {
                    c = 0xFFFD;
                    break;
                }
                c = c << 6 | (u[i++] & 0x3F);
            }
            if (c > 0x10FFFF || (c >= 0xD800 && c < 0xE000))
                c = 0xFFFD;
        }
        if (c >= 0x10000) {
            o[k++] = (uint16_t)(0xD800 + ((c - 0x10000) >> 10));
            o[k++] = (uint16_t)(0xDC00 + ((c - 0x10000) & 0x3FF));
        } else {
            o[k++] = (uint16_t)c;
        }
    }
    *on = k;
    return o;
}

/* ---------- exported functions ---------- */

int GetPrivateProfileStringA(const char *sec, const char *key,
                             const char *def, char *buf, int size,
                             const char *file)
{
    size_t len;
    int list, r;
    char *res;

    if (!buf || size <= 0)
        return 0;
    res = query(sec, key, def, file, &len, &list);
    r = fill(buf, 1, size, res, len, list);
    free(res);
    return r;
}

int GetPrivateProfileStringW(const uint16_t *sec, const uint16_t *key,
                             const uint16_t *def, uint16_t *buf, int size,
                             const uint16_t *file)
{
    char *s, *k, *d, *f, *res;
    uint16_t *w;
    size_t len, wlen;
    int list, r;

    if (!buf || size <= 0)
        return 0;
    s = to_utf8(sec), k = to_utf8(key), d = to_utf8(def), f = to_utf8(file);
    res = query(s, k, d, f, &len, &list);
    w = to_utf16(res, len, &wlen);
    r = fill(buf, 2, size, w, wlen, list);
    free(s), free(k), free(d), free(f), free(res), free(w);
    return r;
}

int WritePrivateProfileStringA(const char *sec, const char *key,
                               const char *val, const char *file)
{
    Lines L;
    size_t s, e, i, vn;
    const char *v;
    int has, changed = 1, ok = 1;

    if (!sec || !file)
        return 0;
    read_lines(file, &L);
    has = find_section(&L, sec, &s, &e);
    if (!key) {                        /* delete the whole section */
        if (has)
            del_lines(&L, s, e);
        else
            changed = 0;
    } else if (!val) {                 /* delete one key */
        if (has && find_key(&L, s, e, key, &i, &v, &vn))
            del_lines(&L, i, i + 1);
        else
            changed = 0;
    } else if (has && find_key(&L, s, e, key, &i, &v, &vn)) {
        char *old = L.v[i];            /* replace the value in place, */
        *strchr(old, '=') = 0;         /* the key keeps its own name */
        L.v[i] = join3(old, "=", val);
        free(old);
    } else if (has) {                  /* append, before trailing blanks */
        while (e > s + 1 && is_blank(L.v[e - 1]))
            e--;
        ins_line(&L, e, join3(key, "=", val));
    } else {                           /* new section at the end */
        if (L.n && !is_blank(L.v[L.n - 1]))
            ins_line(&L, L.n, xstrdup(""));
        ins_line(&L, L.n, join3("[", sec, "]"));
        ins_line(&L, L.n, join3(key, "=", val));
    }
    if (changed)                       /* no change: nothing to write */
        ok = write_lines(file, &L);
    free_lines(&L);
    return ok;
}
