/* Stand-in for winmm.dll, the Windows sound device API, for NAudio under Mono
   on a machine with no sound card. Mono loads it as libwinmm.so.
   One input device: plays the WAV file named by WINMM_INPUT_WAV (raw samples,
   in real time; silence when absent or finished).
   One output device: appends what is played to the WAV file named by
   WINMM_OUTPUT_WAV (discarded when unset), also in real time.
   Only CALLBACK_FUNCTION is supported. */
#include <dlfcn.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define WHDR_DONE 1
#define WHDR_PREPARED 2
#define WHDR_INQUEUE 0x10
#define WOM_DONE 0x3BD
#define WIM_DATA 0x3C0

#pragma pack(push, 2)
typedef struct {
    uint16_t wFormatTag, nChannels;
    uint32_t nSamplesPerSec, nAvgBytesPerSec;
    uint16_t nBlockAlign, wBitsPerSample, cbSize;
} WAVEFORMATEX;
#pragma pack(pop)

typedef struct wavehdr {
    char *lpData;
    uint32_t dwBufferLength, dwBytesRecorded;
    uintptr_t dwUser;
    uint32_t dwFlags, dwLoops;
    struct wavehdr *lpNext;
    uintptr_t reserved;
} WAVEHDR;

typedef void (*WaveCallback)(void *h, uint32_t msg, uintptr_t inst, WAVEHDR *hdr, uintptr_t reserved);

typedef struct {
    int input;
    pthread_mutex_t lock;
    pthread_cond_t cond;
    WaveCallback cb;
    uintptr_t inst;
    WAVEFORMATEX fmt;
    double rate;          /* bytes per second */
    WAVEHDR *head, *tail; /* queued buffers, linked through lpNext */
    WAVEHDR *cur;         /* buffer the deadline belongs to */
    double deadline;      /* when cur is done, 0 = not yet started */
    double clock;         /* when the last buffer was done */
    int running;          /* input: started; output: not paused */
    int closed;
    uint32_t played;      /* output bytes done since open/reset */
    FILE *f;              /* input or output WAV file */
    long left;            /* input: data bytes left in the file */
    long hdrlen;          /* output: header length (data follows) */
    uint32_t datalen;     /* output: data bytes in the file */
} Dev;

static double now(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec + t.tv_nsec / 1e9;
}

static void put32(unsigned char *p, uint32_t v)
{
    p[0] = v; p[1] = v >> 8; p[2] = v >> 16; p[3] = v >> 24;
}

static uint32_t get32(const unsigned char *p)
{
    return p[0] | p[1] << 8 | p[2] << 16 | (uint32_t)p[3] << 24;
}

/* ---- Mono: make the device thread one the runtime does not wait for at exit ---- */

static int dont_wait(void *thread) { (void)thread; return 0; }

static void *mono_attach(void)
{
    void *(*root)(void) = dlsym(RTLD_DEFAULT, "mono_get_root_domain");
    void *(*attach)(void *) = dlsym(RTLD_DEFAULT, "mono_thread_attach");
    void (*manage)(void *, int (*)(void *)) = dlsym(RTLD_DEFAULT, "mono_thread_set_manage_callback");
    if (!root || !attach || !manage || !root())
        return NULL;
    void *t = attach(root());
    if (t)
        manage(t, dont_wait);
    return t;
}

static void mono_detach(void *t)
{
    void (*detach)(void *) = dlsym(RTLD_DEFAULT, "mono_thread_detach");
    if (t && detach)
        detach(t);
}

/* ---- WAV files ---- */

/* Input: position the file at the start of its data chunk. */
static void open_input(Dev *d)
{
    const char *name = getenv("WINMM_INPUT_WAV");
    unsigned char h[12];
    d->f = name && *name ? fopen(name, "rb") : NULL;
    if (!d->f)
        return;
    if (fread(h, 1, 12, d->f) == 12 && !memcmp(h, "RIFF", 4) && !memcmp(h + 8, "WAVE", 4)) {
        while (fread(h, 1, 8, d->f) == 8) {
            uint32_t len = get32(h + 4);
            if (!memcmp(h, "data", 4)) {
                d->left = len;
                return;
            }
            fseek(d->f, len + (len & 1), SEEK_CUR);
        }
    }
    fclose(d->f);
    d->f = NULL;
}

/* Output: header bytes for the format; sizes are filled in by set_sizes. */
static long make_header(const WAVEFORMATEX *fmt, const unsigned char *extra, unsigned char *h)
{
    int pcm = fmt->wFormatTag == 1;
    uint32_t fmtlen = pcm ? 16 : 18 + fmt->cbSize;
    long n = 0;
    memcpy(h, "RIFF\0\0\0\0WAVEfmt ", 16);
    put32(h + 16, fmtlen);
    memcpy(h + 20, fmt, 16);
    n = 20 + 16;
    if (!pcm) {
        h[n++] = fmt->cbSize; h[n++] = fmt->cbSize >> 8;
        memcpy(h + n, extra, fmt->cbSize);
        n += fmt->cbSize;
        memcpy(h + n, "fact\4\0\0\0\0\0\0\0", 12); /* sample frames, filled in later */
        n += 12;
    }
    memcpy(h + n, "data\0\0\0\0", 8);
    return n + 8;
}

static void set_sizes(Dev *d)
{
    unsigned char b[4];
    put32(b, d->hdrlen - 8 + d->datalen);
    fseek(d->f, 4, SEEK_SET);
    fwrite(b, 1, 4, d->f);
    if (d->fmt.wFormatTag != 1) {
        put32(b, d->fmt.nBlockAlign ? d->datalen / d->fmt.nBlockAlign : 0);
        fseek(d->f, d->hdrlen - 12, SEEK_SET);
        fwrite(b, 1, 4, d->f);
    }
    put32(b, d->datalen);
    fseek(d->f, d->hdrlen - 4, SEEK_SET);
    fwrite(b, 1, 4, d->f);
    fseek(d->f, 0, SEEK_END);
    fflush(d->f);
}

/* Output: append to the file if it already holds this format, else start it anew. */
static void open_output(Dev *d, const unsigned char *extra)
{
    const char *name = getenv("WINMM_OUTPUT_WAV");
    unsigned char want[128], have[128] = {0};
    if (!name || !*name)
        return;
    d->hdrlen = make_header(&d->fmt, extra, want);
    d->f = fopen(name, "r+b");
    if (d->f && fread(have, 1, d->hdrlen, d->f) == (size_t)d->hdrlen) {
        put32(have + 4, 0); /* the sizes may differ */
        put32(have + d->hdrlen - 4, 0);
        if (d->fmt.wFormatTag != 1)
            put32(have + d->hdrlen - 12, 0);
    }
    if (d->f && !memcmp(have, want, d->hdrlen)) {
        fseek(d->f, 0, SEEK_END);
        d->datalen = ftell(d->f) - d->hdrlen;
        set_sizes(d);
        return;
    }
    if (d->f)
        fclose(d->f);
    d->f = fopen(name, "w+b");
    if (!d->f)
        return;
    fwrite(want, 1, d->hdrlen, d->f);
    d->datalen = 0;
    set_sizes(d);
}

/* ---- the device thread: hands back each queued buffer when its time has passed ---- */

static void *device_thread(void *arg)
{
    Dev *d = arg;
    void *mt = mono_attach();
    pthread_mutex_lock(&d->lock);
    while (!d->closed) {
        WAVEHDR *h = d->head;
        if (!h || !d->running) {
            d->deadline = 0;
            pthread_cond_wait(&d->cond, &d->lock);
            continue;
        }
        double t = now();
        if (d->deadline == 0 || d->cur != h) {
            d->cur = h;
            d->deadline = (d->clock > t ? d->clock : t) + h->dwBufferLength / d->rate;
        }
        if (t < d->deadline) {
            struct timespec ts;
            clock_gettime(CLOCK_REALTIME, &ts);
            double w = ts.tv_sec + ts.tv_nsec / 1e9 + (d->deadline - t);
            ts.tv_sec = (time_t)w;
            ts.tv_nsec = (long)((w - ts.tv_sec) * 1e9);
            pthread_cond_timedwait(&d->cond, &d->lock, &ts);
            continue;
        }
        d->head = h->lpNext;
        if (!d->head)
            d->tail = NULL;
        d->clock = d->deadline;
        d->deadline = 0;
        d->cur = NULL;
        if (d->input) {
            uint32_t n = h->dwBufferLength - h->dwBufferLength % (d->fmt.nBlockAlign ? d->fmt.nBlockAlign : 1);
            size_t got = 0;
            if (d->f && d->left > 0)
                got = fread(h->lpData, 1, d->left < (long)n ? (size_t)d->left : n, d->f);
            d->left -= got;
            memset(h->lpData + got, 0, n - got);
            h->dwBytesRecorded = n;
        } else {
            if (d->f) {
                fwrite(h->lpData, 1, h->dwBufferLength, d->f);
                d->datalen += h->dwBufferLength;
                set_sizes(d);
            }
            d->played += h->dwBufferLength;
        }
        h->dwFlags = (h->dwFlags & ~WHDR_INQUEUE) | WHDR_DONE;
        WaveCallback cb = d->cb;
        uintptr_t inst = d->inst;
        pthread_mutex_unlock(&d->lock); /* the callback re-queues: never hold the lock here */
        cb(d, d->input ? WIM_DATA : WOM_DONE, inst, h, 0);
        pthread_mutex_lock(&d->lock);
    }
    pthread_mutex_unlock(&d->lock);
    mono_detach(mt);
    return NULL;
}

/* ---- shared parts of the wave-in and wave-out calls ---- */

static uint32_t dev_open(Dev **ph, int input, const WAVEFORMATEX *fmt, uintptr_t cb, uintptr_t inst, uint32_t flags)
{
    if ((flags & 0x70000) != 0x30000 || !cb) /* CALLBACK_FUNCTION only */
        return 10;                           /* MMSYSERR_INVALFLAG */
    Dev *d = calloc(1, sizeof *d);           /* never freed: finalizers may use old handles */
    pthread_mutex_init(&d->lock, NULL);
    pthread_cond_init(&d->cond, NULL);
    d->input = input;
    d->cb = (WaveCallback)cb;
    d->inst = inst;
    d->fmt = *fmt;
    if (fmt->wFormatTag == 1 || fmt->cbSize > 64)
        d->fmt.cbSize = 0;
    d->rate = fmt->nAvgBytesPerSec ? fmt->nAvgBytesPerSec : (double)fmt->nSamplesPerSec * fmt->nBlockAlign;
    if (d->rate <= 0)
        d->rate = 1;
    d->running = !input;
    if (input)
        open_input(d);
    else
        open_output(d, (const unsigned char *)fmt + sizeof *fmt);
    pthread_t t;
    pthread_attr_t a;
    pthread_attr_init(&a);
    pthread_attr_setdetachstate(&a, PTHREAD_CREATE_DETACHED);
    pthread_create(&t, &a, device_thread, d);
    pthread_attr_destroy(&a);
    *ph = d;
    return 0;
}

static uint32_t dev_prepare(WAVEHDR *h)
{
    h->dwFlags |= WHDR_PREPARED;
    return 0;
}

static uint32_t dev_unprepare(WAVEHDR *h)
{
    if (h->dwFlags & WHDR_INQUEUE)
        return 33; /* WAVERR_STILLPLAYING */
    h->dwFlags &= ~WHDR_PREPARED;
    return 0;
}

static uint32_t dev_add(Dev *d, WAVEHDR *h)
{
    if (!(h->dwFlags & WHDR_PREPARED))
        return 34; /* WAVERR_UNPREPARED */
    pthread_mutex_lock(&d->lock);
    h->dwFlags = (h->dwFlags & ~WHDR_DONE) | WHDR_INQUEUE;
    h->dwBytesRecorded = 0;
    h->lpNext = NULL;
    if (d->tail)
        d->tail->lpNext = h;
    else
        d->head = h;
    d->tail = h;
    pthread_cond_signal(&d->cond);
    pthread_mutex_unlock(&d->lock);
    return 0;
}

static uint32_t dev_run(Dev *d, int running)
{
    pthread_mutex_lock(&d->lock);
    d->running = running;
    pthread_cond_signal(&d->cond);
    pthread_mutex_unlock(&d->lock);
    return 0;
}

/* Marks queued buffers done without calling back and returns at once. */
static uint32_t dev_reset(Dev *d)
{
    pthread_mutex_lock(&d->lock);
    for (WAVEHDR *h = d->head; h; h = h->lpNext)
        h->dwFlags = (h->dwFlags & ~WHDR_INQUEUE) | WHDR_DONE;
    d->head = d->tail = d->cur = NULL;
    d->deadline = 0;
    d->played = 0;
    d->running = !d->input;
    pthread_cond_signal(&d->cond);
    pthread_mutex_unlock(&d->lock);
    return 0;
}

static uint32_t dev_close(Dev *d)
{
    dev_reset(d);
    pthread_mutex_lock(&d->lock);
    d->closed = 1;
    if (d->f)
        fclose(d->f);
    d->f = NULL;
    pthread_cond_signal(&d->cond);
    pthread_mutex_unlock(&d->lock);
    return 0;
}

/* ---- device capabilities (ANSI structs with the GUID fields) ---- */

typedef struct {
    uint16_t wMid, wPid;
    uint32_t vDriverVersion;
    char szPname[32];
    uint32_t dwFormats;
    uint16_t wChannels, wReserved1;
    unsigned char guids[48];
} WAVEINCAPS2A;

typedef struct {
    uint16_t wMid, wPid;
    uint32_t vDriverVersion;
    char szPname[32];
    uint32_t dwFormats;
    uint16_t wChannels, wReserved1;
    uint32_t dwSupport;
    unsigned char guids[48];
} WAVEOUTCAPS2A;

static uint32_t copy_caps(uintptr_t id, void *out, uint32_t size, const void *caps, uint32_t n)
{
    if (id != 0 && id != (uintptr_t)-1)
        return 2; /* MMSYSERR_BADDEVICEID */
    memcpy(out, caps, size < n ? size : n);
    return 0;
}

/* ---- wave-in ---- */

uint32_t waveInGetNumDevs(void) { return 1; }
uint32_t waveInGetDevCaps(uintptr_t id, void *caps, uint32_t size)
{
    WAVEINCAPS2A c = {1, 1, 0x100, "Stand-in WAV input", 0xFFFFF, 2, 0, {0}};
    return copy_caps(id, caps, size, &c, sizeof c);
}
uint32_t waveInOpen(Dev **h, uintptr_t id, const WAVEFORMATEX *fmt, uintptr_t cb, uintptr_t inst, uint32_t flags)
{
    (void)id;
    return dev_open(h, 1, fmt, cb, inst, flags);
}
uint32_t waveInPrepareHeader(Dev *d, WAVEHDR *h, uint32_t size) { (void)d; (void)size; return dev_prepare(h); }
uint32_t waveInUnprepareHeader(Dev *d, WAVEHDR *h, uint32_t size) { (void)d; (void)size; return dev_unprepare(h); }
uint32_t waveInAddBuffer(Dev *d, WAVEHDR *h, uint32_t size) { (void)size; return dev_add(d, h); }
uint32_t waveInStart(Dev *d) { return dev_run(d, 1); }
uint32_t waveInStop(Dev *d) { return dev_run(d, 0); }
uint32_t waveInReset(Dev *d) { return dev_reset(d); }
uint32_t waveInClose(Dev *d) { return dev_close(d); }

/* ---- wave-out ---- */

uint32_t waveOutGetNumDevs(void) { return 1; }
uint32_t waveOutGetDevCaps(uintptr_t id, void *caps, uint32_t size)
{
    WAVEOUTCAPS2A c = {1, 1, 0x100, "Stand-in WAV output", 0xFFFFF, 2, 0, 0, {0}};
    return copy_caps(id, caps, size, &c, sizeof c);
}
uint32_t waveOutOpen(Dev **h, uintptr_t id, const WAVEFORMATEX *fmt, uintptr_t cb, uintptr_t inst, uint32_t flags)
{
    (void)id;
    return dev_open(h, 0, fmt, cb, inst, flags);
}
uint32_t waveOutPrepareHeader(Dev *d, WAVEHDR *h, uint32_t size) { (void)d; (void)size; return dev_prepare(h); }
uint32_t waveOutUnprepareHeader(Dev *d, WAVEHDR *h, uint32_t size) { (void)d; (void)size; return dev_unprepare(h); }
uint32_t waveOutWrite(Dev *d, WAVEHDR *h, uint32_t size) { (void)size; return dev_add(d, h); }
uint32_t waveOutPause(Dev *d) { return dev_run(d, 0); }
uint32_t waveOutRestart(Dev *d) { return dev_run(d, 1); }
uint32_t waveOutReset(Dev *d) { return dev_reset(d); }
uint32_t waveOutClose(Dev *d) { return dev_close(d); }

uint32_t waveOutGetPosition(Dev *d, uint32_t *mmtime, uint32_t size)
{
    (void)size;
    pthread_mutex_lock(&d->lock);
    mmtime[0] = 4; /* TIME_BYTES */
    mmtime[1] = d->played;
    pthread_mutex_unlock(&d->lock);
    return 0;
}

uint32_t waveOutGetVolume(Dev *d, uint32_t *volume)
{
    (void)d;
    *volume = 0xFFFFFFFF;
    return 0;
}
