/*
 * 替身: Windows kernel32 的配置文件接口 (GetPrivateProfileString / WritePrivateProfileString).
 * Linux 上没有 kernel32, Mono 的 DllImport("kernel32") 在程序目录里找到本库 libkernel32.so.
 * 与 Windows 一样: 小节名和键名不分大小写, 写入时补上缺少的小节或键并保留文件其余内容,
 * 找不到键时返回默认值, 超过缓冲区的值截断. 字符串按 Mono 的编组方式为 UTF-8.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

/* 把 Windows 路径中的反斜杠换成斜杠 */
static char *fix_path(const char *path)
{
    char *p = strdup(path), *c;
    for (c = p; *c; c++)
        if (*c == '\\')
            *c = '/';
    return p;
}

/* 读入整个文件, 不存在时返回 NULL */
static char *read_all(const char *path, long *len)
{
    char *fixed = fix_path(path);
    FILE *f = fopen(fixed, "rb");
    free(fixed);
    if (!f)
        return NULL;
    fseek(f, 0, SEEK_END);
    *len = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *buf = malloc(*len + 1);
    *len = (long)fread(buf, 1, *len, f);
    buf[*len] = 0;
    fclose(f);
    return buf;
}

/* 去掉首尾空白后比较 (不分大小写) */
static int same_name(const char *s, size_t n, const char *name)
{
    while (n > 0 && isspace((unsigned char)*s)) { s++; n--; }
    while (n > 0 && isspace((unsigned char)s[n - 1])) n--;
    return strlen(name) == n && strncasecmp(s, name, n) == 0;
}

/* 一行的位置: [start, end) 不含换行, next 为下一行开始 */
typedef struct { const char *start, *end, *next; } line_t;

static int next_line(const char *p, line_t *ln)
{
    if (!*p)
        return 0;
    ln->start = p;
    while (*p && *p != '\n') p++;
    ln->next = *p ? p + 1 : p;
    if (p > ln->start && p[-1] == '\r') p--;
    ln->end = p;
    return 1;
}

/* 该行为小节头时返回 1 并给出小节名范围 */
static int section_of(const line_t *ln, const char **s, size_t *n)
{
    const char *a = ln->start, *b = ln->end;
    if ((unsigned char)a[0] == 0xEF && (unsigned char)a[1] == 0xBB && (unsigned char)a[2] == 0xBF) a += 3;
    while (a < b && isspace((unsigned char)*a)) a++;
    if (a >= b || *a != '[')
        return 0;
    const char *close = memchr(a, ']', b - a);
    if (!close)
        return 0;
    *s = a + 1;
    *n = close - a - 1;
    return 1;
}

/*
 * 在文件内容中查找小节与键. 返回键所在行 (找到时), sec_end 为小节最后一个非空行之后的位置,
 * 未找到小节时 sec_end 为 NULL.
 */
static int find_key(const char *text, const char *app, const char *key, line_t *hit, const char **sec_end)
{
    const char *p = text, *s;
    size_t n;
    line_t ln;
    int in = 0;
    *sec_end = NULL;
    while (next_line(p, &ln)) {
        p = ln.next;
        if (section_of(&ln, &s, &n)) {
            if (in)
                return 0;
            in = same_name(s, n, app);
            if (in)
                *sec_end = ln.next;
            continue;
        }
        if (!in)
            continue;
        const char *a = ln.start;
        while (a < ln.end && isspace((unsigned char)*a)) a++;
        if (a < ln.end)
            *sec_end = ln.next;
        if (a >= ln.end || *a == ';')
            continue;
        const char *eq = memchr(ln.start, '=', ln.end - ln.start);
        if (eq && same_name(ln.start, eq - ln.start, key)) {
            *hit = ln;
            return 1;
        }
    }
    return 0;
}

int GetPrivateProfileString(const char *app, const char *key, const char *def, char *ret, int size, const char *file)
{
    long len = 0;
    const char *val = def ? def : "", *vend, *sec_end;
    char *text = (app && key && file) ? read_all(file, &len) : NULL;
    line_t hit;
    if (size <= 0 || !ret) {
        free(text);
        return 0;
    }
    vend = val + strlen(val);
    if (text && find_key(text, app, key, &hit, &sec_end)) {
        val = (const char *)memchr(hit.start, '=', hit.end - hit.start) + 1;
        vend = hit.end;
        while (val < vend && isspace((unsigned char)*val)) val++;
        while (vend > val && isspace((unsigned char)vend[-1])) vend--;
        if (vend - val >= 2 && ((*val == '"' && vend[-1] == '"') || (*val == '\'' && vend[-1] == '\''))) {
            val++;
            vend--;
        }
    }
    size_t n = vend - val;
    if (n > (size_t)size - 1) {
        n = size - 1;
        /* 不把一个 UTF-8 字符截成两半 */
        while (n > 0 && ((unsigned char)val[n] & 0xC0) == 0x80) n--;
    }
    memcpy(ret, val, n);
    ret[n] = 0;
    free(text);
    return (int)n;
}

long WritePrivateProfileString(const char *app, const char *key, const char *value, const char *file)
{
    long len = 0;
    const char *sec_end;
    line_t hit;
    if (!app || !key || !file)
        return 0;
    if (!value)
        value = "";
    char *text = read_all(file, &len);
    if (!text)
        text = calloc(1, 1);
    char *fixed = fix_path(file);
    FILE *f = fopen(fixed, "wb");
    free(fixed);
    if (!f) {
        free(text);
        return 0;
    }
    if (find_key(text, app, key, &hit, &sec_end)) {
        fwrite(text, 1, hit.start - text, f);
        fprintf(f, "%s=%s", key, value);
        fputs(hit.end, f);
    } else if (sec_end) {
        fwrite(text, 1, sec_end - text, f);
        if (sec_end > text && sec_end[-1] != '\n')
            fputs("\r\n", f);
        fprintf(f, "%s=%s\r\n", key, value);
        fputs(sec_end, f);
    } else {
        fputs(text, f);
        if (len > 0 && text[len - 1] != '\n')
            fputs("\r\n", f);
        fprintf(f, "[%s]\r\n%s=%s\r\n", app, key, value);
    }
    fclose(f);
    free(text);
    return 1;
}
