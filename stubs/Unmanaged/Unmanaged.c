/*
 * Stand-in for Unmanaged.dll, the native history readers of old ICQ, ICQ 2003b, &RQ and Yahoo,
 * which cannot be had. It exports the functions that OldIcqAnalyzer, Icq2003bAnalyzer,
 * AndRqAnalyzer and YahooAnalyzer import, and reads the files that they name in a plain text
 * format instead of each messenger's own: UTF-8, one record a line, fields split by tabs.
 *
 *   C <uin> <first name> <last name> <nick name>                    a contact
 *   M <uin> <sent 1|0> <unix time> <deleted 1|0> <type> <text>      a message (the rest of the line)
 *
 * Other lines are ignored. Backslashes in a path stand for slashes. Old ICQ's .dat holds both kinds, read alike with or without its index;
 * ICQ 2003b's Users.fpt and Messages.fpt, and &RQ's contact.list.txt and db, are both read; the
 * Open...HistoryFile calls put the messages of another file in place of those read before
 * (a Yahoo .dat holds the messages of one contact: its uin field is not handed on).
 * Each Extract call keeps an instance under the id that its caller uses afterwards: a new one,
 * or the owner's uin for ExtractAndRq. Strings go out malloc'd, as Mono frees them; Yahoo's text
 * as a BSTR: UTF-16 after a 4-byte length in bytes.
 */
#define _GNU_SOURCE
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { char *field[7]; } record;
typedef struct { record *items; int count, next; } list;
typedef struct instance { int id, end; list contacts, messages; struct instance *link; } instance;

static instance *instances;
static int lastId;

static instance *find(int id)
{
    instance *in = instances;
    while (in && in->id != id)
        in = in->link;
    return in;
}

static void clear(list *items)
{
    for (int i = 0; i < items->count; i++)
        for (int f = 0; f < 7; f++)
            free(items->items[i].field[f]);
    free(items->items);
    memset(items, 0, sizeof(list));
}

static int load(instance *in, const char *path)
{
    char *name = path ? strdup(path) : NULL, *line = NULL, *field[7];
    for (char *p = name; p && *p; p++)
        if (*p == '\\')
            *p = '/';
    FILE *file = name ? fopen(name, "r") : NULL;
    size_t size = 0;
    free(name);
    if (!file)
        return 0;
    while (getline(&line, &size, file) != -1) {
        int message = line[0] == 'M', count = 1, wanted = message ? 7 : 5;
        char *p = line;
        line[strcspn(line, "\r\n")] = 0;
        field[0] = line;
        while (count < wanted && (p = strchr(p, '\t'))) {
            *p++ = 0;
            field[count++] = p;
        }
        if (count < wanted || strcmp(line, message ? "M" : "C"))
            continue;
        list *items = message ? &in->messages : &in->contacts;
        items->items = realloc(items->items, (items->count + 1) * sizeof(record));
        record *r = &items->items[items->count++];
        for (int f = 0; f < 7; f++)
            r->field[f] = f < wanted ? strdup(field[f]) : NULL;
    }
    free(line);
    fclose(file);
    return 1;
}

static int extract(int id, const char *first, const char *second)
{
    instance *in = find(id);
    if (!in) {
        in = calloc(1, sizeof(instance));
        in->link = instances;
        instances = in;
    }
    in->id = id;
    in->end = 0;
    clear(&in->contacts);
    clear(&in->messages);
    load(in, first);
    load(in, second);
    return id;
}

static int openHistory(int id, const char *path)
{
    instance *in = find(id);
    if (!in)
        return 0;
    clear(&in->messages);
    in->end = 0;
    return load(in, path);
}

/* The next record of a list, or NULL at its end, where a message list raises the end flag. */
static record *next(int id, int messages)
{
    instance *in = find(id);
    list *items = in ? (messages ? &in->messages : &in->contacts) : NULL;
    if (items && items->next < items->count)
        return &items->items[items->next++];
    if (in && messages)
        in->end = 1;
    return NULL;
}

static char *copy(record *r, int f)
{
    return r ? strdup(r->field[f]) : NULL;
}

static int number(record *r, int f)
{
    return r ? (int)strtol(r->field[f], NULL, 10) : 0;
}

static uint16_t *bstr(const char *text)
{
    const unsigned char *c = (const unsigned char *)text;
    uint32_t *block = malloc(4 + 2 * strlen(text) + 2);
    uint16_t *start = (uint16_t *)(block + 1), *out = start;
    while (*c) {
        unsigned long u = *c++;
        int more = u >= 0xF0 ? 3 : u >= 0xE0 ? 2 : u >= 0xC0 ? 1 : 0;
        if (more)
            u &= (0x40 >> more) - 1;
        while (more-- && (*c & 0xC0) == 0x80)
            u = (u << 6) | (*c++ & 0x3F);
        if (u >= 0x10000) {
            u -= 0x10000;
            *out++ = 0xD800 | (u >> 10);
            u = 0xDC00 | (u & 0x3FF);
        }
        *out++ = (uint16_t)u;
    }
    *out = 0;
    *block = (uint32_t)((out - start) * 2);
    return start;
}

int ExtractOldIcqUsingIndex(const char *datFileName) { return extract(++lastId, datFileName, NULL); }

int ExtractOldIcqUsingDat(const char *datFileName) { return extract(++lastId, datFileName, NULL); }

int ExtractIcq2003(const char *historyFilePath, const char *contactsFilePath)
{
    return extract(++lastId, contactsFilePath, historyFilePath);
}

int ExtractAndRq(const char *contactListFile, const char *nicksFile, int andRqOwner)
{
    return extract(andRqOwner, contactListFile, nicksFile);
}

int ExtractYahoo(const char *profileDir, const char *profileName) { return extract(++lastId, NULL, NULL); }

int OpenAndRqHistoryFile(int id, const char *historyFilePath) { return openHistory(id, historyFilePath); }

int OpenYahooHistoryFile(int id, const char *historyFilePath) { return openHistory(id, historyFilePath); }

int GetNextContact(int id, uint32_t *uin, char **firstName, char **lastName, char **nickName)
{
    record *r = next(id, 0);
    *uin = (uint32_t)strtoul(r ? r->field[1] : "0", NULL, 10);
    *firstName = copy(r, 2);
    *lastName = copy(r, 3);
    *nickName = copy(r, 4);
    return r != NULL;
}

int GetNextMessage(int id, uint32_t *uin, int *sent, int *time, char **text, int *deleted, int *messageType)
{
    record *r = next(id, 1);
    *uin = (uint32_t)strtoul(r ? r->field[1] : "0", NULL, 10);
    *sent = number(r, 2);
    *time = number(r, 3);
    *deleted = number(r, 4);
    *messageType = number(r, 5);
    *text = copy(r, 6);
    return r != NULL;
}

int GetNextYahooMessage(int id, int *sent, int *time, uint16_t **text)
{
    record *r = next(id, 1);
    *sent = number(r, 2);
    *time = number(r, 3);
    *text = r ? bstr(r->field[6]) : NULL;
    return r != NULL;
}

int HistoryEndReached(int id)
{
    instance *in = find(id);
    return in && in->end;
}

void FlushHistoryEndFlag(int id)
{
    instance *in = find(id);
    if (in)
        in->end = 0;
}

int GetProgress(int id)
{
    instance *in = find(id);
    return !in || !in->messages.count ? 100 : in->messages.next * 100 / in->messages.count;
}
