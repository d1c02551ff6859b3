/* Stand-in for what can't be had: this module's native half (the C++ part of the mixed-mode
 * module, with ATL's CString), the host's Tormera manager with its recording engine, and the
 * DVD ripping engine with its drive. Plain C, built into libDvdRipperNative.so; each function
 * carries the name of the Module1 extern it serves. Chapter durations are read from a DVD's
 * VIDEO_TS folder through libdvdread. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <dvdread/dvd_reader.h>
#include <dvdread/ifo_read.h>

typedef struct RSConfig RSConfig;

/* The module's native start: it keeps the host's configuration for the module. */
static RSConfig *g_config;

void ut(RSConfig *config) { g_config = config; }
void us(RSConfig *config) { g_config = config; }
void ur(RSConfig *config) { g_config = config; }

void *new(uint32_t size) { return calloc(1, size); }

/* ATL's CStringW as the module keeps it: 4 bytes, here a handle into this table; 0 is empty. */
typedef int32_t CStringW;
static uint16_t **g_strings;
static int32_t g_string_count;
static const uint16_t g_empty[1];

static size_t wide_length(const uint16_t *chars)
{
    size_t n = 0;
    while (chars[n]) n++;
    return n;
}

static void set_chars(CStringW *s, const uint16_t *chars)
{
    size_t n = wide_length(chars);
    uint16_t *copy;
    int32_t i;
    if (*s) { free(g_strings[*s - 1]); g_strings[*s - 1] = NULL; *s = 0; }
    if (n == 0) return;
    copy = malloc((n + 1) * sizeof *copy);
    memcpy(copy, chars, (n + 1) * sizeof *copy);
    for (i = 0; i < g_string_count && g_strings[i]; i++) {}
    if (i == g_string_count) {
        g_strings = realloc(g_strings, (size_t)++g_string_count * sizeof *g_strings);
    }
    g_strings[i] = copy;
    *s = i + 1;
}

const uint16_t *uq(CStringW *s) { return *s ? g_strings[*s - 1] : g_empty; }
CStringW *uh(CStringW *s, const uint16_t *chars) { *s = 0; set_chars(s, chars); return s; }
CStringW *uj(CStringW *s, CStringW *source) { if (s != source) set_chars(s, uq(source)); return s; }
void um(CStringW *s) { set_chars(s, g_empty); }

/* UTF-16 to UTF-8, for the file system. */
static char *utf8(const uint16_t *w)
{
    char *out = malloc(wide_length(w) * 3 + 1), *o = out;
    for (; *w; w++) {
        uint32_t c = *w;
        if (c >= 0xD800 && c < 0xDC00 && w[1] >= 0xDC00 && w[1] < 0xE000) {
            c = 0x10000 + ((c - 0xD800) << 10) + (*++w - 0xDC00);
        }
        if (c < 0x80) *o++ = (char)c;
        else if (c < 0x800) { *o++ = (char)(0xC0 | c >> 6); *o++ = (char)(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) {
            *o++ = (char)(0xE0 | c >> 12); *o++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *o++ = (char)(0x80 | (c & 0x3F));
        } else {
            *o++ = (char)(0xF0 | c >> 18); *o++ = (char)(0x80 | ((c >> 12) & 0x3F));
            *o++ = (char)(0x80 | ((c >> 6) & 0x3F)); *o++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *o = 0;
    return out;
}

/* The DVD ripping engine's CDvdRipper: it keeps the DVD's path. */
typedef struct CDvdRipper { CStringW dvdPath; } CDvdRipper;

CDvdRipper *ve(CDvdRipper *t, CStringW *dvdPath, CStringW *tempPath)
{
    (void)tempPath;
    uh(&t->dvdPath, uq(dvdPath));
    return t;
}

void vg(CDvdRipper *t) { um(&t->dvdPath); }

static uint32_t bcd(uint8_t v) { return (v >> 4) * 10u + (v & 0x0F); }

static uint32_t milliseconds(const dvd_time_t *time)
{
    uint32_t fps = (time->frame_u >> 6) == 1 ? 25 : 30;
    return bcd(time->hour) * 3600000u + bcd(time->minute) * 60000u + bcd(time->second) * 1000u
           + bcd(time->frame_u & 0x3F) * 1000u / fps;
}

/* A chapter's duration in milliseconds; title and chapter count from 1. 0 when not there. */
uint32_t GetChapterDuration(CDvdRipper *t, int title, int chapter)
{
    uint32_t duration = 0;
    char *path = utf8(uq(&t->dvdPath));
    dvd_reader_t *dvd = DVDOpen(path);
    ifo_handle_t *vmg = dvd ? ifoOpen(dvd, 0) : NULL;
    free(path);
    if (vmg && title >= 1 && title <= vmg->tt_srpt->nr_of_srpts) {
        title_info_t *info = &vmg->tt_srpt->title[title - 1];
        ifo_handle_t *vts = ifoOpen(dvd, info->title_set_nr);
        if (vts && chapter >= 1 && chapter <= info->nr_of_ptts) {
            ptt_info_t *ptt = &vts->vts_ptt_srpt->title[info->vts_ttn - 1].ptt[chapter - 1];
            pgc_t *pgc = vts->vts_pgcit->pgci_srp[ptt->pgcn - 1].pgc;
            int cell = pgc->program_map[ptt->pgn - 1];
            int last = ptt->pgn < pgc->nr_of_programs ? pgc->program_map[ptt->pgn] - 1 : pgc->nr_of_cells;
            for (; cell <= last; cell++) duration += milliseconds(&pgc->cell_playback[cell - 1].playback_time);
        }
        if (vts) ifoClose(vts);
    }
    if (vmg) ifoClose(vmg);
    if (dvd) DVDClose(dvd);
    return duration;
}

/* The host's Tormera manager with its recording engine: it keeps the recording's state, knows the
 * module's registered recorder and recording item, and raises the engine's events on the recorder
 * through its vtable, whose functions are the module's own. */
typedef struct CUnmanagedDvdRecorder CUnmanagedDvdRecorder;

typedef struct TormeraManager {
    CUnmanagedDvdRecorder *recorder;
    void *recordingItem;
    _Bool running, canceled;
    double progress;
} TormeraManager;

typedef struct RecorderVtable {
    void (*OnBeginSession)(CUnmanagedDvdRecorder *, int);
    void (*OnEndSession)(CUnmanagedDvdRecorder *);
    void (*OnStartConfiguration)(CUnmanagedDvdRecorder *);
    void (*OnStopConfiguration)(CUnmanagedDvdRecorder *, _Bool);
    void (*OnStartRecording)(CUnmanagedDvdRecorder *);
    void (*OnFinishedRecording)(CUnmanagedDvdRecorder *, _Bool, _Bool);
    void (*OnStartPostProcessing)(CUnmanagedDvdRecorder *);
    void (*OnFinishedPostProcessing)(CUnmanagedDvdRecorder *);
    void (*OnBeginTrackProgress)(CUnmanagedDvdRecorder *);
    void (*OnEndTrackProgress)(CUnmanagedDvdRecorder *, _Bool, _Bool);
    void (*OnResetTrackStatus)(CUnmanagedDvdRecorder *);
    void (*OnSetJobResult)(CUnmanagedDvdRecorder *, void *);
} RecorderVtable;

/* The module's CUnmanagedDvdRecorder: its vtable, the wrapper's gcroot at +8, its manager. */
struct CUnmanagedDvdRecorder {
    const RecorderVtable *vtable;
    int32_t wrapper;
    TormeraManager *manager;
};

void RegisterDvdRecorder(TormeraManager *m, CUnmanagedDvdRecorder *recorder, void *recordingItem)
{
    m->recorder = recorder;
    m->recordingItem = recordingItem;
    if (recorder) recorder->manager = m;
}

_Bool IsAvailable(CUnmanagedDvdRecorder *t) { return t->manager != NULL; }
_Bool IsRunning(CUnmanagedDvdRecorder *t) { return t->manager->running; }
_Bool WasCanceled(CUnmanagedDvdRecorder *t) { return t->manager->canceled; }
double GetProgressInPercent(CUnmanagedDvdRecorder *t) { return t->manager->progress; }

_Bool Stop(CUnmanagedDvdRecorder *t, _Bool cancel)
{
    TormeraManager *m = t->manager;
    _Bool wasRunning = m->running;
    if (wasRunning) {
        m->running = 0;
        m->canceled = cancel;
    }
    return wasRunning;
}

/* The host's side of the manager. */
TormeraManager *TormeraManager_New(void) { return calloc(1, sizeof(TormeraManager)); }
void TormeraManager_Delete(TormeraManager *m) { free(m); }
void *TormeraManager_RecordingItem(TormeraManager *m) { return m->recordingItem; }
void TormeraManager_SetProgress(TormeraManager *m, double percent) { m->progress = percent; }

void TormeraManager_StartRecording(TormeraManager *m)
{
    m->running = 1;
    m->canceled = 0;
    m->progress = 0;
}

/* The engine's events, numbered in the order of the recorder's vtable. */
void TormeraManager_RaiseEvent(TormeraManager *m, int event, int a, int b, void *p)
{
    CUnmanagedDvdRecorder *r = m->recorder;
    const RecorderVtable *v;
    if (!r) return;
    v = r->vtable;
    switch (event) {
    case 0: v->OnBeginSession(r, a); break;
    case 1: v->OnEndSession(r); break;
    case 2: v->OnStartConfiguration(r); break;
    case 3: v->OnStopConfiguration(r, a != 0); break;
    case 4: v->OnStartRecording(r); break;
    case 5: v->OnFinishedRecording(r, a != 0, b != 0); break;
    case 6: v->OnStartPostProcessing(r); break;
    case 7: v->OnFinishedPostProcessing(r); break;
    case 8: v->OnBeginTrackProgress(r); break;
    case 9: v->OnEndTrackProgress(r, a != 0, b != 0); break;
    case 10: v->OnResetTrackStatus(r); break;
    case 11: v->OnSetJobResult(r, p); break;
    }
}
