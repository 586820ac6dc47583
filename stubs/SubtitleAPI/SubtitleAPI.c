/*
 * Stand-in for the native subtitle library SubtitleAPI.dll that src/Imports.cs binds: a small
 * working replacement written from its callers, not the real library. It knows three formats
 * (SubRip, MicroDVD, SubViewer 2.0) and holds one subtitle document for the whole process.
 * Text is bytes: a leading UTF-8 byte-order mark is skipped on reading and none is written.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

enum { SUBRIP = 1, MICRODVD, SUBVIEWER, FORMAT_COUNT = SUBVIEWER };

/* sep stands between two lines of one subtitle in the file. */
static const struct { const char *name, *exts, *sep; int frameBased; } formats[] =
{
    { "", "", "", 0 },
    { "SubRip", "*.srt", "\n", 0 },
    { "MicroDVD", "*.sub;*.txt", "|", 1 },
    { "SubViewer 2.0", "*.sub", "[br]", 0 },
};

/* Times in milliseconds; the lines of the text are split by '\n'. */
typedef struct { double start, end; char *text; } Entry;

static Entry *entries;
static int count, capacity;

static int valid(int index) { return index >= 1 && index <= FORMAT_COUNT; }

/* Writes src into a buffer of *len bytes and answers its length in *len. */
static void copy(char *dst, int *len, const char *src)
{
    snprintf(dst, *len, "%s", src);
    *len = (int)strlen(dst);
}

void GetFormatName(int index, char *name, int *len)
{
    copy(name, len, valid(index) ? formats[index].name : "");
}

int GetFormatInformation(int index, char *description, char *exts, int *descriptionLen, int *extsLen)
{
    if (!valid(index))
        return 0;
    copy(description, descriptionLen, formats[index].name);
    copy(exts, extsLen, formats[index].exts);
    return 1;
}

int IsFrameBased(int index) { return valid(index) && formats[index].frameBased; }

void ClearSubtitles(void)
{
    while (count > 0)
        free(entries[--count].text);
}

void CreateNewSubtitle(void) { ClearSubtitles(); }

void CloseSubtitleFile(void)
{
    ClearSubtitles();
    free(entries);
    entries = NULL;
    capacity = 0;
}

int GetSubtitleCount(void) { return count; }

/* The whole file as a string, without a leading UTF-8 byte-order mark; NULL when it can't be read. */
static char *readFile(const char *file)
{
    FILE *f = fopen(file, "rb");
    long size;
    char *data;
    if (!f)
        return NULL;
    if (fseek(f, 0, SEEK_END) != 0 || (size = ftell(f)) < 0 || !(data = malloc(size + 1)))
    {
        fclose(f);
        return NULL;
    }
    rewind(f);
    data[fread(data, 1, size, f)] = 0;
    fclose(f);
    if (strncmp(data, "\xEF\xBB\xBF", 3) == 0)
        memmove(data, data + 3, strlen(data + 3) + 1);
    return data;
}

/* Cuts the next line off *rest, without its line break; NULL past the end. */
static char *nextLine(char **rest)
{
    char *line = *rest, *end;
    size_t len;
    if (!line)
        return NULL;
    end = strchr(line, '\n');
    *rest = end ? end + 1 : NULL;
    if (end)
        *end = 0;
    len = strlen(line);
    if (len > 0 && line[len - 1] == '\r')
        line[len - 1] = 0;
    return line;
}

/* Turns each sep in s into '\n', in place. */
static void unescape(char *s, const char *sep)
{
    size_t len = strlen(sep);
    char *w = s;
    while (*s)
        if (strncmp(s, sep, len) == 0)
        {
            *w++ = '\n';
            s += len;
        }
        else
            *w++ = *s++;
    *w = 0;
}

/* The format whose subtitle this line starts, with its start and end (times in milliseconds or
 * frames) and, for MicroDVD, the text that follows on the line; 0 for any other line. */
static int parseLine(char *line, double t[2], char **text)
{
    int h1, m1, s1, f1, h2, m2, s2, f2, n;
    long a, b;
    if (sscanf(line, "%d:%d:%d,%d --> %d:%d:%d,%d", &h1, &m1, &s1, &f1, &h2, &m2, &s2, &f2) == 8)
    {
        t[0] = ((h1 * 60 + m1) * 60 + s1) * 1000.0 + f1;
        t[1] = ((h2 * 60 + m2) * 60 + s2) * 1000.0 + f2;
        return SUBRIP;
    }
    if (sscanf(line, "%d:%d:%d.%d,%d:%d:%d.%d", &h1, &m1, &s1, &f1, &h2, &m2, &s2, &f2) == 8)
    {
        t[0] = ((h1 * 60 + m1) * 60 + s1) * 1000.0 + f1 * 10;
        t[1] = ((h2 * 60 + m2) * 60 + s2) * 1000.0 + f2 * 10;
        return SUBVIEWER;
    }
    if (sscanf(line, "{%ld}{%ld}%n", &a, &b, &n) == 2)
    {
        t[0] = a;
        t[1] = b;
        *text = line + n;
        return MICRODVD;
    }
    return 0;
}

static void addEntry(double start, double end, const char *text)
{
    if (count == capacity)
        entries = realloc(entries, (capacity = capacity * 2 + 16) * sizeof(Entry));
    entries[count].start = start;
    entries[count].end = end;
    entries[count++].text = strdup(text);
}

static void appendLine(Entry *e, const char *line)
{
    size_t len = strlen(e->text);
    e->text = realloc(e->text, len + strlen(line) + 2);
    if (len > 0)
        e->text[len++] = '\n';
    strcpy(e->text + len, line);
}

/* Reads file in format index, or for 0 in the format of its first subtitle, and adds its subtitles
 * to the document when add is set; answers that format, or 0 when the file can't be read or holds
 * no subtitle of it. */
static int parse(const char *file, int index, float fps, int add)
{
    char *data = readFile(file), *rest = data, *line, *text;
    int format, found = 0, inText = 0;
    double t[2];
    if (!data)
        return 0;
    while ((line = nextLine(&rest)) != NULL)
    {
        format = parseLine(line, t, &text);
        if (format && !index)
            index = format;
        if (format && format == index)
        {
            found = 1;
            if (!add)
                break;
            if (format == MICRODVD)
            {
                unescape(text, formats[MICRODVD].sep);
                addEntry(t[0] * 1000 / fps, t[1] * 1000 / fps, text);
            }
            else
                addEntry(t[0], t[1], "");
            inText = format != MICRODVD;
        }
        else if (inText && *line)
        {
            unescape(line, formats[index].sep);
            appendLine(&entries[count - 1], line);
        }
        else
            inText = 0;
    }
    free(data);
    return found ? index : 0;
}

int GetFileFormat(const char *file) { return parse(file, 0, 0, 0); }

int LoadSubtitleFile(const char *file, float fps, int index, int append, int recalc)
{
    (void)recalc;
    if (index != 0 && !valid(index))
        return 0;
    if (!append)
        ClearSubtitles();
    return parse(file, index, fps, 1) != 0;
}

/* Writes a time as hh:mm:ss followed by mark and the milliseconds (digits 3) or centiseconds (2). */
static void writeTime(FILE *f, double ms, char mark, int digits)
{
    long unit = digits == 3 ? 1000 : 100, t = (long)(ms * unit / 1000 + 0.5), s = t / unit;
    fprintf(f, "%02ld:%02ld:%02ld%c%0*ld", s / 3600, s / 60 % 60, s % 60, mark, digits, t % unit);
}

int SaveSubtitleFile(const char *file, int index, float fps, int from, int to)
{
    FILE *f;
    const char *p;
    if (!valid(index) || !(f = fopen(file, "wb")))
        return 0;
    for (int i = from; i <= to && i < count; i++)
    {
        Entry *e = &entries[i];
        if (index == SUBRIP)
        {
            fprintf(f, "%d\n", i - from + 1);
            writeTime(f, e->start, ',', 3);
            fputs(" --> ", f);
            writeTime(f, e->end, ',', 3);
            fputc('\n', f);
        }
        else if (index == SUBVIEWER)
        {
            writeTime(f, e->start, '.', 2);
            fputc(',', f);
            writeTime(f, e->end, '.', 2);
            fputc('\n', f);
        }
        else
            fprintf(f, "{%ld}{%ld}", (long)(e->start * fps / 1000 + 0.5), (long)(e->end * fps / 1000 + 0.5));
        for (p = e->text; *p; p++)
            if (*p == '\n')
                fputs(formats[index].sep, f);
            else
                fputc(*p, f);
        fputs(index == MICRODVD ? "\n" : "\n\n", f);
    }
    return fclose(f) == 0;
}
