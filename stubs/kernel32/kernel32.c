/*
 * Stand-in for the Windows KERNEL32 profile API: GetPrivateProfileStringW and
 * WritePrivateProfileStringW, as 009_LanrolinCore/src/IniFile.cs calls them through P/Invoke.
 * Strings are UTF-16 (uint16_t, not wchar_t); INI files are UTF-8 text.
 * Win32 behaviour kept: section and key names match case-insensitively, white space around names
 * and values is trimmed, one pair of enclosing double quotes is stripped on read, a missing
 * file/section/key gives the default, a null section (or key) lists the section (or key) names,
 * a write creates file, section and key as needed, and a null key (or value) deletes the section
 * (or key). Writers take an exclusive flock, readers a shared one.
 */

#include <errno.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/file.h>
#include <unistd.h>

typedef struct
{
    char *p;
    size_t n;
    size_t cap;
} Buf;

static int buf_put(Buf *b, const char *s, size_t n)
{
    if (b->n + n + 1 > b->cap)
    {
        size_t cap = b->cap ? b->cap : 256;
        while (b->n + n + 1 > cap)
            cap *= 2;
        char *p = realloc(b->p, cap);
        if (!p)
            return 0;
        b->p = p;
        b->cap = cap;
    }
    memcpy(b->p + b->n, s, n);
    b->n += n;
    b->p[b->n] = 0;
    return 1;
}

/* ---- UTF-8 / UTF-16 ---- */

static void put_utf8(Buf *b, uint32_t c)
{
    char t[4];
    size_t n;
    if (c < 0x80) { t[0] = (char)c; n = 1; }
    else if (c < 0x800) { t[0] = (char)(0xC0 | (c >> 6)); t[1] = (char)(0x80 | (c & 0x3F)); n = 2; }
    else if (c < 0x10000) { t[0] = (char)(0xE0 | (c >> 12)); t[1] = (char)(0x80 | ((c >> 6) & 0x3F)); t[2] = (char)(0x80 | (c & 0x3F)); n = 3; }
    else { t[0] = (char)(0xF0 | (c >> 18)); t[1] = (char)(0x80 | ((c >> 12) & 0x3F)); t[2] = (char)(0x80 | ((c >> 6) & 0x3F)); t[3] = (char)(0x80 | (c & 0x3F)); n = 4; }
    buf_put(b, t, n);
}

/* Returns a malloc'd UTF-8 copy of a UTF-16 string, or NULL for NULL. */
static char *to_utf8(const uint16_t *s)
{
    if (!s)
        return NULL;
    Buf b = { 0 };
    buf_put(&b, "", 0);
    for (size_t i = 0; s[i]; i++)
    {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
        {
            c = 0x10000 + ((c - 0xD800) << 10) + (s[i + 1] - 0xDC00);
            i++;
        }
        else if (c >= 0xD800 && c < 0xE000)
            c = 0xFFFD;
        put_utf8(&b, c);
    }
    return b.p;
}

/* Decodes one code point at s[*i] (s has n bytes); invalid bytes give U+FFFD. */
static uint32_t utf8_next(const char *s, size_t n, size_t *i)
{
    const unsigned char *u = (const unsigned char *)s;
    unsigned char c = u[*i];
    size_t need;
    uint32_t cp;
    if (c < 0x80) { (*i)++; return c; }
    else if ((c & 0xE0) == 0xC0) { need = 1; cp = c & 0x1F; }
    else if ((c & 0xF0) == 0xE0) { need = 2; cp = c & 0x0F; }
    else if ((c & 0xF8) == 0xF0) { need = 3; cp = c & 0x07; }
    else { (*i)++; return 0xFFFD; }
    if (*i + need >= n)
    {
        (*i)++;
        return 0xFFFD;
    }
    for (size_t k = 1; k <= need; k++)
    {
        if ((u[*i + k] & 0xC0) != 0x80)
        {
            (*i)++;
            return 0xFFFD;
        }
        cp = (cp << 6) | (u[*i + k] & 0x3F);
    }
    *i += need + 1;
    return cp;
}

/* Converts UTF-8 text to UTF-16 code units (out may be NULL to count them); returns the count. */
static size_t utf8_to_u16(const char *s, size_t n, uint16_t *out)
{
    size_t i = 0, k = 0;
    while (i < n)
    {
        uint32_t c = utf8_next(s, n, &i);
        if (c >= 0x10000)
        {
            c -= 0x10000;
            if (out) { out[k] = (uint16_t)(0xD800 + (c >> 10)); out[k + 1] = (uint16_t)(0xDC00 + (c & 0x3FF)); }
            k += 2;
        }
        else
        {
            if (out)
                out[k] = (uint16_t)c;
            k++;
        }
    }
    return k;
}

/* Simple case folding: ASCII, Latin-1, Latin Extended-A, Greek, Cyrillic. */
static uint32_t fold(uint32_t c)
{
    if (c >= 'a' && c <= 'z') return c - 32;
    if (c >= 0xE0 && c <= 0xFE && c != 0xF7) return c - 32;
    if (c >= 0x100 && c <= 0x17F && c != 0x130 && c != 0x131 && c != 0x138 && c != 0x149) return c & ~1u;
    if (c >= 0x3B1 && c <= 0x3C9 && c != 0x3C2) return c - 32;
    if (c == 0x3C2) return 0x3A3;
    if (c >= 0x430 && c <= 0x44F) return c - 32;
    if (c >= 0x450 && c <= 0x45F) return c - 80;
    return c;
}

static int equal_ci(const char *a, size_t an, const char *b, size_t bn)
{
    size_t i = 0, j = 0;
    while (i < an && j < bn)
    {
        if (fold(utf8_next(a, an, &i)) != fold(utf8_next(b, bn, &j)))
            return 0;
    }
    return i == an && j == bn;
}

/* ---- INI lines ---- */

static int is_blank(char c)
{
    return c == ' ' || c == '\t' || c == '\r' || c == '\v' || c == '\f';
}

static void trim(const char *s, size_t *b, size_t *e)
{
    while (*b < *e && is_blank(s[*b]))
        (*b)++;
    while (*e > *b && is_blank(s[*e - 1]))
        (*e)--;
}

enum { L_BLANK, L_COMMENT, L_SECTION, L_KEY };

typedef struct
{
    size_t start;    /* first byte of the line */
    size_t end;      /* end of the text, without line break */
    size_t next;     /* first byte of the next line */
    int kind;
    size_t nb, ne;   /* section or key name */
    size_t vb, ve;   /* value */
    int has_value;
} Line;

/* Reads the line at *pos; returns 0 at the end of the text. */
static int next_line(const char *s, size_t n, size_t *pos, Line *l)
{
    if (*pos >= n)
        return 0;
    size_t b = *pos, e = b;
    while (e < n && s[e] != '\n')
        e++;
    l->start = b;
    l->next = e < n ? e + 1 : e;
    if (e > b && s[e - 1] == '\r')
        e--;
    l->end = e;
    *pos = l->next;
    l->has_value = 0;
    trim(s, &b, &e);
    if (b == e)
        l->kind = L_BLANK;
    else if (s[b] == ';')
        l->kind = L_COMMENT;
    else if (s[b] == '[')
    {
        size_t ne = e;
        while (ne > b + 1 && s[ne - 1] != ']')
            ne--;
        if (ne == b + 1)
            ne = e + 1;
        l->kind = L_SECTION;
        l->nb = b + 1;
        l->ne = ne - 1;
        trim(s, &l->nb, &l->ne);
    }
    else
    {
        size_t eq = b;
        while (eq < e && s[eq] != '=')
            eq++;
        l->kind = L_KEY;
        l->nb = b;
        l->ne = eq;
        trim(s, &l->nb, &l->ne);
        if (eq < e)
        {
            l->has_value = 1;
            l->vb = eq + 1;
            l->ve = e;
            trim(s, &l->vb, &l->ve);
        }
    }
    return 1;
}

static char *read_all(int fd, size_t *len)
{
    Buf b = { 0 };
    char tmp[65536];
    ssize_t r;
    buf_put(&b, "", 0);
    while ((r = read(fd, tmp, sizeof tmp)) > 0)
        buf_put(&b, tmp, (size_t)r);
    if (r < 0)
    {
        free(b.p);
        return NULL;
    }
    *len = b.n;
    return b.p;
}

/* Skips a UTF-8 byte order mark. */
static size_t bom(const char *s, size_t n)
{
    return (n >= 3 && (unsigned char)s[0] == 0xEF && (unsigned char)s[1] == 0xBB && (unsigned char)s[2] == 0xBF) ? 3 : 0;
}

/* Copies UTF-8 text into the caller's buffer, cut to size-1 characters; returns characters copied. */
static uint32_t copy_out(const char *s, size_t n, uint16_t *out, uint32_t size)
{
    if (!out || size == 0)
        return 0;
    size_t k = utf8_to_u16(s, n, NULL);
    uint16_t *tmp = malloc((k + 1) * sizeof(uint16_t));
    if (!tmp)
    {
        out[0] = 0;
        return 0;
    }
    utf8_to_u16(s, n, tmp);
    if (k > size - 1)
        k = size - 1;
    memcpy(out, tmp, k * sizeof(uint16_t));
    out[k] = 0;
    free(tmp);
    return (uint32_t)k;
}

/* Writes a list of names, each ended by a null, the whole ended by a second null. A list that does not
   fit is cut, still ends with two nulls, and gives size-2 (the Win32 rule). */
static uint32_t copy_list(Buf *names, size_t count, uint16_t *out, uint32_t size)
{
    if (!out || size == 0)
        return 0;
    if (size == 1)
    {
        out[0] = 0;
        return 0;
    }
    size_t pos = 0, left = size - 1, off = 0;
    for (size_t i = 0; i < count; i++)
    {
        size_t len = strlen(names->p + off);
        size_t k = utf8_to_u16(names->p + off, len, NULL);
        if (k + 1 > left)
        {
            uint16_t *tmp = malloc((k + 1) * sizeof(uint16_t));
            if (tmp && left > 1)
            {
                utf8_to_u16(names->p + off, len, tmp);
                memcpy(out + pos, tmp, (left - 1) * sizeof(uint16_t));
                pos += left - 1;
            }
            free(tmp);
            if (left > 0)
                out[pos++] = 0;
            out[pos] = 0;
            return size - 2;
        }
        utf8_to_u16(names->p + off, len, out + pos);
        pos += k;
        out[pos++] = 0;
        left -= k + 1;
        off += len + 1;
    }
    out[pos] = 0;
    return (uint32_t)pos;
}

static uint32_t give_default(const char *def, uint16_t *out, uint32_t size)
{
    size_t n = def ? strlen(def) : 0;
    while (n > 0 && def[n - 1] == ' ')
        n--;
    return copy_out(def ? def : "", n, out, size);
}

uint32_t GetPrivateProfileStringW(const uint16_t *section, const uint16_t *key, const uint16_t *def,
                                  uint16_t *ret, uint32_t size, const uint16_t *file)
{
    char *sec = to_utf8(section), *k = to_utf8(key), *d = to_utf8(def), *path = to_utf8(file);
    char *text = NULL;
    uint32_t result;
    size_t n = 0;
    int fd = path ? open(path, O_RDONLY | O_CLOEXEC) : -1;
    if (fd >= 0)
    {
        flock(fd, LOCK_SH);
        text = read_all(fd, &n);
        close(fd);
    }

    if (!sec || !k)
    {
        /* Null section: every section name. Null key: every key name of the section. */
        Buf names = { 0 };
        size_t count = 0, pos = text ? bom(text, n) : 0;
        int in = 0;
        Line l;
        buf_put(&names, "", 0);
        while (text && next_line(text, n, &pos, &l))
        {
            if (l.kind == L_SECTION)
            {
                in = sec && equal_ci(text + l.nb, l.ne - l.nb, sec, strlen(sec));
                if (!sec)
                {
                    buf_put(&names, text + l.nb, l.ne - l.nb);
                    buf_put(&names, "\0", 1);
                    count++;
                }
            }
            else if (l.kind == L_KEY && in)
            {
                buf_put(&names, text + l.nb, l.ne - l.nb);
                buf_put(&names, "\0", 1);
                count++;
            }
        }
        result = copy_list(&names, count, ret, size);
        free(names.p);
    }
    else
    {
        size_t pos = text ? bom(text, n) : 0, sl = strlen(sec), kl = strlen(k);
        int in = 0, found = 0;
        Line l;
        while (text && next_line(text, n, &pos, &l))
        {
            if (l.kind == L_SECTION)
                in = equal_ci(text + l.nb, l.ne - l.nb, sec, sl);
            else if (l.kind == L_KEY && in && equal_ci(text + l.nb, l.ne - l.nb, k, kl))
            {
                found = 1;
                break;
            }
        }
        if (found && l.has_value)
        {
            size_t vb = l.vb, ve = l.ve;
            if (ve - vb >= 2 && text[vb] == '"' && text[ve - 1] == '"')
            {
                vb++;
                ve--;
            }
            result = copy_out(text + vb, ve - vb, ret, size);
        }
        else
            result = give_default(d, ret, size);
    }

    free(text);
    free(sec);
    free(k);
    free(d);
    free(path);
    errno = 0;
    return result;
}

int32_t WritePrivateProfileStringW(const uint16_t *section, const uint16_t *key, const uint16_t *value,
                                   const uint16_t *file)
{
    if (!file)
        return 0;
    if (!section)
        return (!key && !value) ? 1 : 0;   /* Win32: all null only flushes the (absent) cache. */

    char *sec = to_utf8(section), *k = to_utf8(key), *v = to_utf8(value), *path = to_utf8(file);
    char *text = NULL;
    int32_t ok = 0;
    size_t n = 0;
    Buf out = { 0 };
    int fd = open(path, O_RDWR | O_CREAT | O_CLOEXEC, 0666);
    if (fd < 0)
        goto done;
    if (flock(fd, LOCK_EX) != 0 || !(text = read_all(fd, &n)))
        goto done;

    const char *eol = strstr(text, "\r\n") ? "\r\n" : (memchr(text, '\n', n) ? "\n" : "\r\n");
    size_t sl = strlen(sec), kl = k ? strlen(k) : 0;
    size_t pos = bom(text, n), last = 0;
    int in = 0, changed = 0, done_key = 0;
    Line l;
    buf_put(&out, text, pos);

    /* Copies line by line; the matched key is replaced or dropped, a deleted section is dropped. */
    while (next_line(text, n, &pos, &l))
    {
        if (l.kind == L_SECTION)
        {
            if (in && !done_key && k && v)
            {
                /* Key not in its section: add it after the section's last non-blank line. */
                Buf rest = { 0 };
                buf_put(&rest, out.p + last, out.n - last);
                out.n = last;
                if (last > 0 && out.p[last - 1] != '\n')
                    buf_put(&out, eol, strlen(eol));
                buf_put(&out, k, kl);
                buf_put(&out, "=", 1);
                buf_put(&out, v, strlen(v));
                buf_put(&out, eol, strlen(eol));
                buf_put(&out, rest.p, rest.n);
                free(rest.p);
                done_key = 1;
                changed = 1;
            }
            in = !done_key && equal_ci(text + l.nb, l.ne - l.nb, sec, sl);
            if (in && !k)
            {
                changed = 1;   /* delete the section: skip its lines */
                continue;
            }
        }
        else if (in && !k)
            continue;
        else if (in && l.kind == L_KEY && !done_key && equal_ci(text + l.nb, l.ne - l.nb, k, kl))
        {
            done_key = 1;
            changed = 1;
            if (!v)
                continue;   /* delete the key */
            buf_put(&out, text + l.start, l.nb - l.start);
            buf_put(&out, text + l.nb, l.ne - l.nb);
            buf_put(&out, "=", 1);
            buf_put(&out, v, strlen(v));
            buf_put(&out, text + l.end, l.next - l.end);
            last = out.n;
            continue;
        }
        buf_put(&out, text + l.start, l.next - l.start);
        if (l.kind != L_BLANK)
            last = out.n;
    }

    if (k && v && !done_key)
    {
        if (in)
        {
            /* The matching section is the last one. */
            Buf rest = { 0 };
            buf_put(&rest, out.p + last, out.n - last);
            out.n = last;
            if (last > 0 && out.p[last - 1] != '\n')
                buf_put(&out, eol, strlen(eol));
            buf_put(&out, k, kl);
            buf_put(&out, "=", 1);
            buf_put(&out, v, strlen(v));
            buf_put(&out, eol, strlen(eol));
            buf_put(&out, rest.p, rest.n);
            free(rest.p);
        }
        else
        {
            if (out.n > 0 && out.p[out.n - 1] != '\n')
                buf_put(&out, eol, strlen(eol));
            buf_put(&out, "[", 1);
            buf_put(&out, sec, sl);
            buf_put(&out, "]", 1);
            buf_put(&out, eol, strlen(eol));
            buf_put(&out, k, kl);
            buf_put(&out, "=", 1);
            buf_put(&out, v, strlen(v));
            buf_put(&out, eol, strlen(eol));
        }
        changed = 1;
    }

    if (changed)
    {
        size_t w = 0;
        if (lseek(fd, 0, SEEK_SET) != 0)
            goto done;
        while (w < out.n)
        {
            ssize_t r = write(fd, out.p + w, out.n - w);
            if (r <= 0)
                goto done;
            w += (size_t)r;
        }
        if (ftruncate(fd, (off_t)out.n) != 0)
            goto done;
    }
    ok = 1;

done:
    if (fd >= 0)
        close(fd);
    free(out.p);
    free(text);
    free(sec);
    free(k);
    free(v);
    free(path);
    return ok;
}
