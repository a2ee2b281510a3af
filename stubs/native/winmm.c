/* Stand-in for the Windows multimedia library winmm.dll (loaded as libwinmm.so for
   DllImport("winmm.dll")): only the entry points that the project's code calls.
   - The mmio RIFF file calls work for real on a file descriptor: open/close/read/write/seek, chunk
     descent (with FINDCHUNK/FINDRIFF/FINDLIST), chunk creation and ascent (an ascent out of a created
     chunk writes its real size into the header and pads an odd size with a zero byte).
   - The wave devices are a plain device without a sound card: one output and one input device. A
     buffer written to the output counts as played at once (marked done; the position advances by its
     bytes; while paused it waits in the queue until restart or reset); an input buffer is filled with
     silence (zeros, dwBytesRecorded = its length) and marked done once the device is started.
     A CALLBACK_FUNCTION callback gets the OPEN/DONE/DATA/CLOSE messages; a window callback gets none
     (there is no window system here), so a caller sees the finished buffers by their WHDR_DONE flag.
   A handle that is not open (never opened, or closed) is refused with MMSYSERR_INVALHANDLE.
   Strings are char* (CharSet.Ansi/Auto marshal as UTF-8 under Mono). */
#include <fcntl.h>
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define MMSYSERR_NOERROR 0
#define MMSYSERR_ERROR 1
#define MMSYSERR_BADDEVICEID 2
#define MMSYSERR_INVALHANDLE 5
#define MMSYSERR_NOMEM 7
#define MMSYSERR_BADERRNUM 9
#define MMSYSERR_INVALPARAM 11
#define WAVERR_BADFORMAT 32
#define WAVERR_STILLPLAYING 33
#define WAVERR_UNPREPARED 34

#define MMIOERR_CANNOTOPEN 259
#define MMIOERR_CANNOTCLOSE 260
#define MMIOERR_CANNOTWRITE 262
#define MMIOERR_CANNOTSEEK 263
#define MMIOERR_CHUNKNOTFOUND 265

#define MMIO_RWMODE 3
#define MMIO_WRITE 1
#define MMIO_CREATE 0x1000
#define MMIO_TOUPPER 0x10
#define MMIO_FINDCHUNK 0x10
#define MMIO_FINDRIFF 0x20
#define MMIO_FINDLIST 0x40
#define MMIO_CREATERIFF 0x20
#define MMIO_CREATELIST 0x40
#define MMIO_DIRTY 0x10000000u

#define FOURCC_RIFF 0x46464952u
#define FOURCC_LIST 0x5453494Cu

/* ---- mmio ---- */

typedef struct {
    uint32_t ckid, cksize, fccType, dwDataOffset, dwFlags;
} MMCKINFO;

typedef struct {
    int fd;
} MMIO;

static int put32(int fd, uint32_t v)
{
    unsigned char b[4] = { v & 0xFF, (v >> 8) & 0xFF, (v >> 16) & 0xFF, v >> 24 };
    return write(fd, b, 4) == 4;
}

static int get32(int fd, uint32_t *v)
{
    unsigned char b[4];
    if (read(fd, b, 4) != 4) return 0;
    *v = b[0] | (b[1] << 8) | (b[2] << 16) | ((uint32_t)b[3] << 24);
    return 1;
}

/* lpmmioinfo (custom I/O procedures, caller buffers) is not used; MMIO_ALLOCBUF needs no buffer here. */
void *mmioOpen(const char *szFileName, void *lpmmioinfo, uint32_t dwOpenFlags)
{
    int mode = dwOpenFlags & MMIO_RWMODE;
    int fl = mode == 0 ? O_RDONLY : mode == MMIO_WRITE ? O_WRONLY : O_RDWR;
    if (dwOpenFlags & MMIO_CREATE) fl |= O_CREAT | O_TRUNC;
    if (!szFileName) return NULL;
    int fd = open(szFileName, fl, 0666);
    if (fd < 0) return NULL;
    MMIO *h = malloc(sizeof(MMIO));
    if (!h) { close(fd); return NULL; }
    h->fd = fd;
    return h;
}

uint32_t mmioClose(MMIO *h, uint32_t uFlags)
{
    if (!h) return MMSYSERR_INVALHANDLE;
    int r = close(h->fd);
    free(h);
    return r == 0 ? MMSYSERR_NOERROR : MMIOERR_CANNOTCLOSE;
}

int32_t mmioRead(MMIO *h, char *pch, int32_t cch)
{
    if (!h || cch < 0) return -1;
    int32_t n = 0;
    while (n < cch) {
        ssize_t r = read(h->fd, pch + n, cch - n);
        if (r < 0) return -1;
        if (r == 0) break;
        n += r;
    }
    return n;
}

int32_t mmioWrite(MMIO *h, const char *pch, int32_t cch)
{
    if (!h || cch < 0) return -1;
    int32_t n = 0;
    while (n < cch) {
        ssize_t r = write(h->fd, pch + n, cch - n);
        if (r <= 0) return -1;
        n += r;
    }
    return n;
}

int32_t mmioSeek(MMIO *h, int32_t lOffset, int iOrigin)
{
    if (!h) return -1;
    off_t r = lseek(h->fd, lOffset, iOrigin == 1 ? SEEK_CUR : iOrigin == 2 ? SEEK_END : SEEK_SET);
    return r < 0 ? -1 : (int32_t)r;
}

uint32_t mmioStringToFOURCC(const char *sz, uint32_t uFlags)
{
    uint32_t v = 0;
    int ended = 0;
    for (int i = 0; i < 4; i++) {
        unsigned char c = ended || !sz ? ' ' : (unsigned char)sz[i];
        if (c == 0) { ended = 1; c = ' '; }
        if ((uFlags & MMIO_TOUPPER) && c >= 'a' && c <= 'z') c -= 32;
        v |= (uint32_t)c << (8 * i);
    }
    return v;
}

/* Reads the chunk header at the current position (within the parent, if given) and, with a FIND
   flag, skips chunks until one matches. The file is left at the chunk's data (after the form or
   list type of a RIFF or LIST chunk). */
uint32_t mmioDescend(MMIO *h, MMCKINFO *lpck, const MMCKINFO *lpckParent, uint32_t uFlags)
{
    if (!h || !lpck) return MMSYSERR_INVALPARAM;
    off_t end = lpckParent ? (off_t)lpckParent->dwDataOffset + lpckParent->cksize : (off_t)0x7FFFFFFF;
    uint32_t wantId = lpck->ckid, wantType = lpck->fccType;
    for (;;) {
        off_t pos = lseek(h->fd, 0, SEEK_CUR);
        MMCKINFO c = { 0, 0, 0, 0, 0 };
        if (pos < 0 || pos + 8 > end || !get32(h->fd, &c.ckid) || !get32(h->fd, &c.cksize))
            return MMIOERR_CHUNKNOTFOUND;
        c.dwDataOffset = (uint32_t)(pos + 8);
        int list = c.ckid == FOURCC_RIFF || c.ckid == FOURCC_LIST;
        if (list && !get32(h->fd, &c.fccType)) return MMIOERR_CHUNKNOTFOUND;
        int match = (uFlags & MMIO_FINDCHUNK) ? c.ckid == wantId
                  : (uFlags & MMIO_FINDRIFF) ? c.ckid == FOURCC_RIFF && c.fccType == wantType
                  : (uFlags & MMIO_FINDLIST) ? c.ckid == FOURCC_LIST && c.fccType == wantType
                  : 1;
        if (match) { *lpck = c; return MMSYSERR_NOERROR; }
        if (lseek(h->fd, (off_t)c.dwDataOffset + c.cksize + (c.cksize & 1), SEEK_SET) < 0)
            return MMIOERR_CHUNKNOTFOUND;
    }
}

/* Leaves the chunk: past its data and pad byte. A chunk created by mmioCreateChunk gets the size of
   what was written up to the current position, and an odd size gets its pad byte. */
uint32_t mmioAscend(MMIO *h, MMCKINFO *lpck, uint32_t uFlags)
{
    if (!h || !lpck) return MMSYSERR_INVALPARAM;
    if (lpck->dwFlags & MMIO_DIRTY) {
        off_t pos = lseek(h->fd, 0, SEEK_CUR);
        if (pos < 0) return MMIOERR_CANNOTSEEK;
        uint32_t size = (uint32_t)(pos - lpck->dwDataOffset);
        if (size != lpck->cksize) {
            if (lseek(h->fd, (off_t)lpck->dwDataOffset - 4, SEEK_SET) < 0) return MMIOERR_CANNOTSEEK;
            if (!put32(h->fd, size)) return MMIOERR_CANNOTWRITE;
            lpck->cksize = size;
        }
        if (lseek(h->fd, (off_t)lpck->dwDataOffset + size, SEEK_SET) < 0) return MMIOERR_CANNOTSEEK;
        if (size & 1) {
            char zero = 0;
            if (write(h->fd, &zero, 1) != 1) return MMIOERR_CANNOTWRITE;
        }
        lpck->dwFlags &= ~MMIO_DIRTY;
        return MMSYSERR_NOERROR;
    }
    if (lseek(h->fd, (off_t)lpck->dwDataOffset + lpck->cksize + (lpck->cksize & 1), SEEK_SET) < 0)
        return MMIOERR_CANNOTSEEK;
    return MMSYSERR_NOERROR;
}

/* Writes a chunk header at the current position (RIFF or LIST with their form/list type when asked)
   and leaves the file at the start of its data. */
uint32_t mmioCreateChunk(MMIO *h, MMCKINFO *lpck, uint32_t uFlags)
{
    if (!h || !lpck) return MMSYSERR_INVALPARAM;
    off_t pos = lseek(h->fd, 0, SEEK_CUR);
    if (pos < 0) return MMIOERR_CANNOTSEEK;
    if (uFlags & MMIO_CREATERIFF) lpck->ckid = FOURCC_RIFF;
    if (uFlags & MMIO_CREATELIST) lpck->ckid = FOURCC_LIST;
    int list = lpck->ckid == FOURCC_RIFF || lpck->ckid == FOURCC_LIST;
    if (!put32(h->fd, lpck->ckid) || !put32(h->fd, lpck->cksize) || (list && !put32(h->fd, lpck->fccType)))
        return MMIOERR_CANNOTWRITE;
    lpck->dwDataOffset = (uint32_t)(pos + 8);
    lpck->dwFlags = MMIO_DIRTY;
    return MMSYSERR_NOERROR;
}

/* ---- wave devices ---- */

#define WAVE_MAPPER 0xFFFFFFFFu
#define WAVE_FORMAT_QUERY 0x1
#define CALLBACK_TYPEMASK 0x70000
#define CALLBACK_FUNCTION 0x30000
#define WHDR_DONE 0x1
#define WHDR_PREPARED 0x2
#define WHDR_INQUEUE 0x10
#define WOM_OPEN 0x3BB
#define WOM_CLOSE 0x3BC
#define WOM_DONE 0x3BD
#define WIM_OPEN 0x3BE
#define WIM_CLOSE 0x3BF
#define WIM_DATA 0x3C0
#define TIME_MS 1
#define TIME_SAMPLES 2
#define TIME_BYTES 4

typedef struct WAVEHDR {
    char *lpData;
    uint32_t dwBufferLength, dwBytesRecorded;
    uintptr_t dwUser;
    uint32_t dwFlags, dwLoops;
    struct WAVEHDR *lpNext;
    uintptr_t reserved;
} WAVEHDR;

#pragma pack(push, 1)
typedef struct {
    uint16_t wFormatTag, nChannels;
    uint32_t nSamplesPerSec, nAvgBytesPerSec;
    uint16_t nBlockAlign, wBitsPerSample, cbSize;
} WAVEFORMATEX;
#pragma pack(pop)

typedef struct {
    uint32_t wType;
    uint32_t u;
    uint32_t pad;
} MMTIME;

typedef struct {
    uint16_t wMid, wPid;
    uint32_t vDriverVersion;
    char szPname[32];
    uint32_t dwFormats;
    uint16_t wChannels, wReserved1;
    uint32_t dwSupport;
} WAVECAPS;

typedef void (*WAVECALLBACK)(void *h, uint32_t uMsg, uintptr_t dwInstance, uintptr_t dwParam1, uintptr_t dwParam2);

typedef struct WAVEDEV {
    int input, paused, started;
    uint32_t blockAlign, rate;
    uint64_t bytes;
    uint32_t flags;
    WAVECALLBACK callback;
    uintptr_t instance;
    WAVEHDR *queue;
    struct WAVEDEV *nextOpen;
} WAVEDEV;

/* The open devices: a handle that is not (any more) one of them is refused, as winmm does. */
static WAVEDEV *openDevices;

static WAVEDEV *live(WAVEDEV *h)
{
    for (WAVEDEV *d = openDevices; d; d = d->nextOpen)
        if (d == h) return d;
    return NULL;
}

static void notify(WAVEDEV *d, uint32_t msg, uintptr_t p1)
{
    if ((d->flags & CALLBACK_TYPEMASK) == CALLBACK_FUNCTION && d->callback)
        d->callback(d, msg, d->instance, p1, 0);
}

/* Takes the first header off the queue, marks it done and reports it. */
static void finishFirst(WAVEDEV *d)
{
    WAVEHDR *hdr = d->queue;
    d->queue = hdr->lpNext;
    hdr->lpNext = NULL;
    if (d->input) {
        if (d->started) {
            memset(hdr->lpData, 0, hdr->dwBufferLength);
            hdr->dwBytesRecorded = hdr->dwBufferLength;
        }
        d->bytes += hdr->dwBytesRecorded;
    } else
        d->bytes += hdr->dwBufferLength;
    hdr->dwFlags = (hdr->dwFlags & ~WHDR_INQUEUE) | WHDR_DONE;
    notify(d, d->input ? WIM_DATA : WOM_DONE, (uintptr_t)hdr);
}

static void runQueue(WAVEDEV *d)
{
    while (d->queue && (d->input ? d->started : !d->paused)) finishFirst(d);
}

static uint32_t openDevice(void **ph, uint32_t uDeviceID, const WAVEFORMATEX *fmt, uintptr_t dwCallback,
                           uintptr_t dwInstance, uint32_t fdwOpen, int input)
{
    if (uDeviceID != 0 && uDeviceID != WAVE_MAPPER) return MMSYSERR_BADDEVICEID;
    if (!fmt) return MMSYSERR_INVALPARAM;
    int tag = fmt->wFormatTag, bits = fmt->wBitsPerSample;
    int intBits = bits == 8 || bits == 16 || bits == 24 || bits == 32;
    int ok = fmt->nChannels > 0 && fmt->nSamplesPerSec > 0 &&
             ((tag == 1 && intBits) || (tag == 3 && (bits == 32 || bits == 64)) ||
              (tag == 0xFFFE && (intBits || bits == 64)));
    if (!ok) return WAVERR_BADFORMAT;
    if (fdwOpen & WAVE_FORMAT_QUERY) return MMSYSERR_NOERROR;
    if (!ph) return MMSYSERR_INVALPARAM;
    WAVEDEV *d = calloc(1, sizeof(WAVEDEV));
    if (!d) return MMSYSERR_NOMEM;
    d->input = input;
    d->blockAlign = fmt->nChannels * ((bits + 7) / 8);
    d->rate = fmt->nSamplesPerSec;
    d->flags = fdwOpen;
    d->callback = (WAVECALLBACK)dwCallback;
    d->instance = dwInstance;
    d->nextOpen = openDevices;
    openDevices = d;
    *ph = d;
    notify(d, input ? WIM_OPEN : WOM_OPEN, 0);
    return MMSYSERR_NOERROR;
}

static uint32_t closeDevice(WAVEDEV *d)
{
    if (!d) return MMSYSERR_INVALHANDLE;
    if (d->queue) return WAVERR_STILLPLAYING;
    notify(d, d->input ? WIM_CLOSE : WOM_CLOSE, 0);
    WAVEDEV **p = &openDevices;
    while (*p != d) p = &(*p)->nextOpen;
    *p = d->nextOpen;
    free(d);
    return MMSYSERR_NOERROR;
}

static uint32_t prepare(WAVEDEV *d, WAVEHDR *hdr, int on)
{
    if (!d) return MMSYSERR_INVALHANDLE;
    if (!hdr) return MMSYSERR_INVALPARAM;
    if (!on && (hdr->dwFlags & WHDR_INQUEUE)) return WAVERR_STILLPLAYING;
    hdr->dwFlags = on ? hdr->dwFlags | WHDR_PREPARED : hdr->dwFlags & ~WHDR_PREPARED;
    return MMSYSERR_NOERROR;
}

static uint32_t enqueue(WAVEDEV *d, WAVEHDR *hdr)
{
    if (!d) return MMSYSERR_INVALHANDLE;
    if (!hdr) return MMSYSERR_INVALPARAM;
    if (!(hdr->dwFlags & WHDR_PREPARED)) return WAVERR_UNPREPARED;
    if (hdr->dwFlags & WHDR_INQUEUE) return WAVERR_STILLPLAYING;
    hdr->dwFlags = (hdr->dwFlags & ~WHDR_DONE) | WHDR_INQUEUE;
    hdr->lpNext = NULL;
    if (d->input) hdr->dwBytesRecorded = 0;
    WAVEHDR **p = &d->queue;
    while (*p) p = &(*p)->lpNext;
    *p = hdr;
    runQueue(d);
    return MMSYSERR_NOERROR;
}

/* Returns every queued buffer as done and sets the position back to zero. */
static uint32_t resetDevice(WAVEDEV *d)
{
    if (!d) return MMSYSERR_INVALHANDLE;
    d->started = 0;
    while (d->queue) finishFirst(d);
    d->bytes = 0;
    return MMSYSERR_NOERROR;
}

static uint32_t position(WAVEDEV *d, MMTIME *t)
{
    if (!d) return MMSYSERR_INVALHANDLE;
    if (!t) return MMSYSERR_INVALPARAM;
    uint64_t samples = d->bytes / d->blockAlign;
    if (t->wType == TIME_SAMPLES) t->u = (uint32_t)samples;
    else if (t->wType == TIME_MS) t->u = (uint32_t)(samples * 1000 / d->rate);
    else { t->wType = TIME_BYTES; t->u = (uint32_t)d->bytes; }
    return MMSYSERR_NOERROR;
}

static uint32_t caps(uintptr_t uDeviceID, WAVECAPS *pc, uint32_t cb, const char *name, int input)
{
    if (uDeviceID != 0 && (uint32_t)uDeviceID != WAVE_MAPPER && uDeviceID < 0x10000) return MMSYSERR_BADDEVICEID;
    if (!pc) return MMSYSERR_INVALPARAM;
    WAVECAPS c;
    memset(&c, 0, sizeof c);
    c.wMid = 1;
    c.vDriverVersion = 0x0100;
    strncpy(c.szPname, name, sizeof c.szPname - 1);
    c.dwFormats = 0xFFFFF; /* every standard rate, 8 and 16 bits, mono and stereo */
    c.wChannels = 2;
    size_t n = input ? offsetof(WAVECAPS, dwSupport) : sizeof c;
    memcpy(pc, &c, cb < n ? cb : n);
    return MMSYSERR_NOERROR;
}

static uint32_t errorText(uint32_t err, char *text, uint32_t cch)
{
    const char *m;
    switch (err) {
    case MMSYSERR_NOERROR: m = "The command was successful."; break;
    case MMSYSERR_ERROR: m = "Unspecified error."; break;
    case MMSYSERR_BADDEVICEID: m = "The device identifier is out of range."; break;
    case MMSYSERR_INVALHANDLE: m = "The device handle is invalid."; break;
    case MMSYSERR_NOMEM: m = "Unable to allocate memory."; break;
    case MMSYSERR_INVALPARAM: m = "An invalid parameter was passed."; break;
    case WAVERR_BADFORMAT: m = "The wave format is not supported."; break;
    case WAVERR_STILLPLAYING: m = "Buffers are still queued on the device."; break;
    case WAVERR_UNPREPARED: m = "The wave header was not prepared."; break;
    default: return MMSYSERR_BADERRNUM;
    }
    if (!text || cch == 0) return MMSYSERR_INVALPARAM;
    strncpy(text, m, cch - 1);
    text[cch - 1] = 0;
    return MMSYSERR_NOERROR;
}

uint32_t waveOutGetNumDevs(void) { return 1; }
uint32_t waveOutGetDevCaps(uintptr_t id, WAVECAPS *pc, uint32_t cb) { return caps(id, pc, cb, "Null wave output", 0); }
uint32_t waveOutGetDevCapsA(uintptr_t id, WAVECAPS *pc, uint32_t cb) { return caps(id, pc, cb, "Null wave output", 0); }
uint32_t waveOutGetErrorText(uint32_t err, char *text, uint32_t cch) { return errorText(err, text, cch); }
uint32_t waveOutGetErrorTextA(uint32_t err, char *text, uint32_t cch) { return errorText(err, text, cch); }
uint32_t waveOutOpen(void **ph, uint32_t id, const WAVEFORMATEX *fmt, uintptr_t cb, uintptr_t inst, uint32_t fl)
{ return openDevice(ph, id, fmt, cb, inst, fl, 0); }
uint32_t waveOutClose(WAVEDEV *d) { return closeDevice(live(d)); }
uint32_t waveOutPrepareHeader(WAVEDEV *d, WAVEHDR *hdr, uint32_t cb) { return prepare(live(d), hdr, 1); }
uint32_t waveOutUnprepareHeader(WAVEDEV *d, WAVEHDR *hdr, uint32_t cb) { return prepare(live(d), hdr, 0); }
uint32_t waveOutWrite(WAVEDEV *d, WAVEHDR *hdr, uint32_t cb) { return enqueue(live(d), hdr); }
uint32_t waveOutPause(WAVEDEV *d) { d = live(d); if (!d) return MMSYSERR_INVALHANDLE; d->paused = 1; return MMSYSERR_NOERROR; }
uint32_t waveOutRestart(WAVEDEV *d) { d = live(d); if (!d) return MMSYSERR_INVALHANDLE; d->paused = 0; runQueue(d); return MMSYSERR_NOERROR; }
uint32_t waveOutReset(WAVEDEV *d) { return resetDevice(live(d)); }
uint32_t waveOutGetPosition(WAVEDEV *d, MMTIME *t, uint32_t cb) { return position(live(d), t); }

uint32_t waveInGetNumDevs(void) { return 1; }
uint32_t waveInGetDevCaps(uintptr_t id, WAVECAPS *pc, uint32_t cb) { return caps(id, pc, cb, "Null wave input", 1); }
uint32_t waveInGetDevCapsA(uintptr_t id, WAVECAPS *pc, uint32_t cb) { return caps(id, pc, cb, "Null wave input", 1); }
uint32_t waveInGetErrorText(uint32_t err, char *text, uint32_t cch) { return errorText(err, text, cch); }
uint32_t waveInGetErrorTextA(uint32_t err, char *text, uint32_t cch) { return errorText(err, text, cch); }
uint32_t waveInOpen(void **ph, uint32_t id, const WAVEFORMATEX *fmt, uintptr_t cb, uintptr_t inst, uint32_t fl)
{ return openDevice(ph, id, fmt, cb, inst, fl, 1); }
uint32_t waveInClose(WAVEDEV *d) { return closeDevice(live(d)); }
uint32_t waveInPrepareHeader(WAVEDEV *d, WAVEHDR *hdr, uint32_t cb) { return prepare(live(d), hdr, 1); }
uint32_t waveInUnprepareHeader(WAVEDEV *d, WAVEHDR *hdr, uint32_t cb) { return prepare(live(d), hdr, 0); }
uint32_t waveInAddBuffer(WAVEDEV *d, WAVEHDR *hdr, uint32_t cb) { return enqueue(live(d), hdr); }
uint32_t waveInStart(WAVEDEV *d) { d = live(d); if (!d) return MMSYSERR_INVALHANDLE; d->started = 1; runQueue(d); return MMSYSERR_NOERROR; }
uint32_t waveInStop(WAVEDEV *d) { d = live(d); if (!d) return MMSYSERR_INVALHANDLE; d->started = 0; return MMSYSERR_NOERROR; }
uint32_t waveInReset(WAVEDEV *d) { return resetDevice(live(d)); }
uint32_t waveInGetPosition(WAVEDEV *d, MMTIME *t, uint32_t cb) { return position(live(d), t); }
