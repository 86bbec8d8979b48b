/*
 * Stand-in for ApScenario.dll, the library that drives the capture card's codec chip (not
 * available here; the device itself is not rebuilt). Per chip it keeps the window that
 * ApSceNorbetraInit was given; each request is queued and answered by one APSCE_WM_EVENT
 * posted to that window, and ApSceOnNorbetraMessage hands the oldest one back. Encoding to a
 * file writes TS null packets of the chosen packet size while it runs; decoding from a file
 * reads it at a steady pace and finishes a StopDecCore request at its end.
 * A message is posted the way Mono's X11 driver posts one: a ClientMessage of type
 * _SWF_PostMessageAtom with { hWnd, msg, wParam, lParam }.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <errno.h>
#include <unistd.h>
#include <pthread.h>
#include <X11/Xlib.h>
#include "stubs.h"

enum { FALSE_, TRUE_ };

enum {
	APSCE_WM_EVENT = 32769,
	APSCE_WM_DECODE_ERROR = 32774,
	APSCE_WM_APCMN_ERROR = 32775,
	APSCE_WM_STREAM_FILE_ERROR = 32777,
	APSCE_WM_AUDIO_STATUS_CHANGE = 32780
};

enum {
	ReqNothing, ReqInitEnc1pic, ReqInitEnc, ReqInitDec, ReqInitDec1pic, ReqInitStartPause,
	ReqStartEnc, ReqStartEnc1Pic, ReqStartDecNormal, ReqStartDecSlow, ReqStartDecFrameAdvance,
	ReqStartDec1pic, ReqPause, ReqStop, ReqReset, ReqMute, ReqStopDecStream, ReqStopDecCore
};
enum { ResultContinue, ResultRequestComplete };
enum { PortHdmi, PortFile, PortStreamport, PortAnalogboard };
enum { AudioMpeg1l2, AudioAc3, AudioLpcm, AudioAac };
enum { ErrSys = 2 };

#define MAX_PATH_CHARS      261
#define QUEUE_SIZE          64
#define PACKETS_PER_TICK    64
#define TICK_USEC           10000
#define BITRATE_OVERHEAD    1000
#define BITRATE_MAX         65535

typedef struct {
	uint16_t vRateMode;
	uint32_t vBitrate;
	uint16_t vAveBitrate;
	uint16_t vMinBitrate;
	uint16_t vMaxBitrate;
	uint32_t muxRate;
	uint32_t isValid;
} NORBETRAVideoBitrateParam;

/* Mb86H55reb.NORBETRAProperty (CharSet.Unicode) */
typedef struct {
	int32_t  audioFmt;
	int32_t  audioFmtReload;
	int32_t  audioBitrateCbr[4];
	int32_t  audioBitrateVbrAverage;
	int32_t  audioBitrateVbrPeak;
	int32_t  audioLpcm;
	int32_t  profile;
	int32_t  inputPort;
	int32_t  outputPort;
	uint16_t inputfile[MAX_PATH_CHARS];
	uint16_t outputfile[MAX_PATH_CHARS];
	int32_t  videoRateCtl;
	int32_t  bitrateCalckind;
	int32_t  videoBitrateCbr;
	int32_t  videoBitrateVbrAverage;
	int32_t  videoBitrateVbrPeak;
	NORBETRAVideoBitrateParam videoBitrateParam;
	int32_t  videoInputFmt;
	int32_t  videoInputFrm;
	int32_t  videoOutputFmt;
	int32_t  videoOutputFrm;
	int32_t  video3des;
	double   speedSlow;
	int32_t  isMute;
	uint64_t startPosition;
} NORBETRAProperty;

typedef struct {
	uint16_t firmfile[MAX_PATH_CHARS];
} FirmFileName;

typedef struct {
	int inited;
	unsigned long hWnd;
	int queue[QUEUE_SIZE];
	int qHead, qCount;
	/* stream */
	FILE *file;
	int encoding;           /* 1: writes null packets, 0: reads */
	int armed;              /* Init done, waiting for the start request */
	int running;
	int paused;
	int steps;              /* frame advances while paused */
	double speed;           /* 1: normal, else the slow divisor */
	double credit;
	int decodeErrorSent;
	pthread_t thread;
	int threadStarted;
	/* settings */
	int tsFormat;
	int mode;
	int canChange;
	int muted;
	uint16_t firmVersion[8];
	int firmLoaded;
	NORBETRAProperty gpio;
} Chip;

static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_mutex_t g_xlock = PTHREAD_MUTEX_INITIALIZER;
static Chip g_chip[STUB_MAX_CHIPS];
static Display *g_display;
/* The stand-in board's built-in firmware: LSI MB86H55 (0x40) in word 2, audio part 0 in word 3 */
static const uint16_t g_builtInFirm[8] = { 0x0001, 0x0002, 0x0040, 0x0000, 0, 0, 0, 0 };
static Atom g_postAtom;

static Chip *chip_of(int no)
{
	return (no >= 0 && no < STUB_MAX_CHIPS) ? &g_chip[no] : NULL;
}

static void post(Chip *c, int msg, long wParam, long lParam)
{
	XEvent ev;
	unsigned long hWnd = c->hWnd;

	if (!c->inited || hWnd == 0) {
		return;
	}
	pthread_mutex_lock(&g_xlock);
	if (g_display == NULL) {
		g_display = XOpenDisplay(NULL);
		if (g_display != NULL) {
			g_postAtom = XInternAtom(g_display, "_SWF_PostMessageAtom", False);
		}
	}
	if (g_display != NULL) {
		memset(&ev, 0, sizeof(ev));
		ev.xclient.type = ClientMessage;
		ev.xclient.display = g_display;
		ev.xclient.window = (Window)hWnd;
		ev.xclient.message_type = g_postAtom;
		ev.xclient.format = 32;
		ev.xclient.data.l[0] = (long)hWnd;
		ev.xclient.data.l[1] = msg;
		ev.xclient.data.l[2] = wParam;
		ev.xclient.data.l[3] = lParam;
		XSendEvent(g_display, (Window)hWnd, False, NoEventMask, &ev);
		XFlush(g_display);
	}
	pthread_mutex_unlock(&g_xlock);
}

/* Queues a finished request and announces it; the caller holds g_lock. */
static void request(Chip *c, int req)
{
	if (c->qCount < QUEUE_SIZE) {
		c->queue[(c->qHead + c->qCount) % QUEUE_SIZE] = req;
		c->qCount++;
	}
	post(c, APSCE_WM_EVENT, 0, 0);
}

static void to_utf8(const uint16_t *w, char *out, size_t size)
{
	size_t i, n = 0;
	for (i = 0; i < MAX_PATH_CHARS && w[i] != 0 && n + 4 < size; i++) {
		uint32_t ch = w[i];
		if (ch >= 0xD800 && ch < 0xDC00 && i + 1 < MAX_PATH_CHARS && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000) {
			ch = 0x10000 + ((ch - 0xD800) << 10) + (w[++i] - 0xDC00);
		}
		if (ch < 0x80) {
			out[n++] = (char)ch;
		} else if (ch < 0x800) {
			out[n++] = (char)(0xC0 | (ch >> 6));
			out[n++] = (char)(0x80 | (ch & 0x3F));
		} else if (ch < 0x10000) {
			out[n++] = (char)(0xE0 | (ch >> 12));
			out[n++] = (char)(0x80 | ((ch >> 6) & 0x3F));
			out[n++] = (char)(0x80 | (ch & 0x3F));
		} else {
			out[n++] = (char)(0xF0 | (ch >> 18));
			out[n++] = (char)(0x80 | ((ch >> 12) & 0x3F));
			out[n++] = (char)(0x80 | ((ch >> 6) & 0x3F));
			out[n++] = (char)(0x80 | (ch & 0x3F));
		}
	}
	out[n] = '\0';
}

static int packet_size(const Chip *c)
{
	static const int sizes[] = { 188, 192, 204 };
	return (c->tsFormat >= 0 && c->tsFormat < 3) ? sizes[c->tsFormat] : 188;
}

/* The caller holds g_lock. */
static void close_stream(Chip *c)
{
	c->running = 0;
	c->armed = 0;
	if (c->file != NULL) {
		fclose(c->file);
		c->file = NULL;
	}
}

/* The steady pace of the card: one tick writes or reads PACKETS_PER_TICK packets at 1x. */
static void *stream_thread(void *arg)
{
	Chip *c = arg;
	unsigned char pkt[204];

	for (;;) {
		int i, n;
		usleep(TICK_USEC);
		pthread_mutex_lock(&g_lock);
		if (!c->inited) {
			c->threadStarted = 0;
			pthread_mutex_unlock(&g_lock);
			return NULL;
		}
		if (!c->running || c->file == NULL || (c->paused && c->steps == 0)) {
			pthread_mutex_unlock(&g_lock);
			continue;
		}
		if (c->paused) {
			c->steps--;
			n = 1;
		} else {
			c->credit += PACKETS_PER_TICK / c->speed;
			n = (int)c->credit;
			c->credit -= n;
		}
		for (i = 0; i < n && c->file != NULL; i++) {
			int size = packet_size(c);
			if (c->encoding) {
				memset(pkt, 0, sizeof(pkt));
				/* 192: 4-byte time stamp first; 204: 16 parity bytes after */
				unsigned char *ts = pkt + (size == 192 ? 4 : 0);
				ts[0] = 0x47;
				ts[1] = 0x1F;
				ts[2] = 0xFF;
				ts[3] = 0x10;
				memset(ts + 4, 0xFF, 184);
				fwrite(pkt, 1, (size_t)size, c->file);
			} else if (fread(pkt, 1, 188, c->file) != 188) {
				close_stream(c);
				request(c, ReqStopDecCore);
			} else if (pkt[0] != 0x47 && !c->decodeErrorSent) {
				c->decodeErrorSent = 1;
				post(c, APSCE_WM_DECODE_ERROR, 0, pkt[0]);
			}
		}
		if (c->file != NULL) {
			fflush(c->file);
		}
		pthread_mutex_unlock(&g_lock);
	}
}

static void file_error(Chip *c, const char *path, int err)
{
	char msg[1200];
	snprintf(msg, sizeof(msg), "%s: %s", path, strerror(err));
	stub_set_error(ErrSys, "The stream file cannot be opened.", err, msg, __FILE__, __LINE__);
	post(c, APSCE_WM_STREAM_FILE_ERROR, 0, 0);
}

/* Prepares an encode or a decode of a file; the caller holds g_lock. */
static int open_stream(Chip *c, NORBETRAProperty *prop, int encoding)
{
	char path[MAX_PATH_CHARS * 4];

	close_stream(c);
	c->encoding = encoding;
	c->paused = 0;
	c->steps = 0;
	c->speed = 1;
	c->credit = 0;
	c->decodeErrorSent = 0;
	if (encoding ? prop->outputPort == PortFile : prop->inputPort == PortFile) {
		to_utf8(encoding ? prop->outputfile : prop->inputfile, path, sizeof(path));
		c->file = fopen(path, encoding ? "wb" : "rb");
		if (c->file == NULL) {
			file_error(c, path, errno);
			return 0;
		}
		if (!encoding && fseeko(c->file, (off_t)prop->startPosition, SEEK_SET) != 0) {
			file_error(c, path, errno);
			close_stream(c);
			return 0;
		}
	}
	c->armed = 1;
	if (!c->threadStarted && pthread_create(&c->thread, NULL, stream_thread, c) == 0) {
		pthread_detach(c->thread);
		c->threadStarted = 1;
	}
	return 1;
}

static void start(Chip *c, int paused, double speed)
{
	if (c->armed) {
		c->running = 1;
	}
	c->paused = paused;
	c->speed = speed;
}

#define CHIP_OR_RETURN(no, ...) Chip *c = chip_of(no); if (c == NULL || !c->inited) return __VA_ARGS__; pthread_mutex_lock(&g_lock)
#define UNLOCK() pthread_mutex_unlock(&g_lock)

int ApSceNorbetraInit(int pciNoArg, int hWnd)
{
	Chip *c = chip_of(pciNoArg);
	if (c == NULL || stub_card_of_chip(pciNoArg) == NULL) {
		return FALSE_;
	}
	pthread_mutex_lock(&g_lock);
	c->inited = 1;
	c->hWnd = (unsigned long)(unsigned int)hWnd;
	c->qHead = c->qCount = 0;
	if (!c->firmLoaded) {
		memcpy(c->firmVersion, g_builtInFirm, sizeof(g_builtInFirm));
		c->firmLoaded = 1;
	}
	UNLOCK();
	return TRUE_;
}

void ApSceNorbetraTerminate(int in_iChipNo)
{
	CHIP_OR_RETURN(in_iChipNo);
	close_stream(c);
	c->inited = 0;
	c->hWnd = 0;
	c->qCount = 0;
	UNLOCK();
}

/* An Init request: opens the stream and is answered once it is ready. */
static void init_request(int no, NORBETRAProperty *prop, int encoding, int req)
{
	CHIP_OR_RETURN(no);
	if (open_stream(c, prop, encoding)) {
		request(c, req);
	}
	UNLOCK();
}

void ApSceNorbetraInitEnc(int in_iChipNo, NORBETRAProperty *prop, int *pids)
{
	(void)pids;
	init_request(in_iChipNo, prop, 1, ReqInitEnc);
}

void ApSceNorbetraInitDec(int in_iChipNo, NORBETRAProperty *prop, int *pids)
{
	(void)pids;
	init_request(in_iChipNo, prop, 0, ReqInitDec);
}

void ApSceNorbetraInitStartPause(int in_iChipNo, NORBETRAProperty *prop, int *pids)
{
	(void)pids;
	init_request(in_iChipNo, prop, 0, ReqInitStartPause);
}

void ApSceNorbetraStartEnc(int in_iChipNo)
{
	CHIP_OR_RETURN(in_iChipNo);
	start(c, 0, 1);
	request(c, ReqStartEnc);
	UNLOCK();
}

void ApSceNorbetraStartDecNormal(int in_iChipNo)
{
	CHIP_OR_RETURN(in_iChipNo);
	start(c, 0, 1);
	request(c, ReqStartDecNormal);
	UNLOCK();
}

int ApSceNorbetraStartDecSlow(int in_iChipNo, double speed)
{
	CHIP_OR_RETURN(in_iChipNo, ResultContinue);
	start(c, 0, speed >= 1 ? speed : 1);
	request(c, ReqStartDecSlow);
	UNLOCK();
	return ResultContinue;
}

void ApSceNorbetraStartDecFrameAdvance(int in_iChipNo)
{
	CHIP_OR_RETURN(in_iChipNo);
	start(c, 1, c->speed);
	c->steps++;
	request(c, ReqStartDecFrameAdvance);
	UNLOCK();
}

void ApSceNorbetraPause(int in_iChipNo)
{
	CHIP_OR_RETURN(in_iChipNo);
	start(c, 1, c->speed);
	request(c, ReqPause);
	UNLOCK();
}

void ApSceNorbetraSetMuteMode(int in_iChipNo, int isMute)
{
	CHIP_OR_RETURN(in_iChipNo);
	c->muted = isMute;
	post(c, APSCE_WM_AUDIO_STATUS_CHANGE, isMute == FALSE_ ? 1 : 0, 0);
	request(c, ReqMute);
	UNLOCK();
}

void ApSceNorbetraStop(int in_iChipNo)
{
	CHIP_OR_RETURN(in_iChipNo);
	close_stream(c);
	request(c, ReqStop);
	UNLOCK();
}

void ApSceNorbetraReset(int in_iChipNo)
{
	CHIP_OR_RETURN(in_iChipNo);
	close_stream(c);
	request(c, ReqReset);
	UNLOCK();
}

int ApSceNorbetraCancelRequest(int in_iChipNo)
{
	CHIP_OR_RETURN(in_iChipNo, FALSE_);
	c->qCount = 0;
	UNLOCK();
	return TRUE_;
}

int ApSceOnNorbetraMessage(int in_iChipNo, uint32_t msgVal, int *req)
{
	(void)msgVal;
	*req = ReqNothing;
	CHIP_OR_RETURN(in_iChipNo, ResultContinue);
	if (c->qCount == 0) {
		UNLOCK();
		return ResultContinue;
	}
	*req = c->queue[c->qHead];
	c->qHead = (c->qHead + 1) % QUEUE_SIZE;
	c->qCount--;
	UNLOCK();
	return ResultRequestComplete;
}

static int audio_rate(const NORBETRAProperty *prop)
{
	if (prop->audioFmt == AudioAac) {
		return prop->audioBitrateVbrPeak;
	}
	return (prop->audioFmt >= 0 && prop->audioFmt < 4) ? prop->audioBitrateCbr[prop->audioFmt] : 0;
}

/* kbps: system (mux) rate = video rate + audio rate + BITRATE_OVERHEAD */
int ApSceNorbetraCalcVideoBitrateParam(int in_iChipNo, NORBETRAProperty *prop)
{
	NORBETRAVideoBitrateParam *p = &prop->videoBitrateParam;
	int video, system;
	(void)in_iChipNo;

	if (prop->bitrateCalckind == 0) {
		video = prop->videoRateCtl == 0 ? prop->videoBitrateCbr : prop->videoBitrateVbrPeak;
		system = video + audio_rate(prop) + BITRATE_OVERHEAD;
	} else {
		system = (int)p->muxRate;
		video = system - audio_rate(prop) - BITRATE_OVERHEAD;
		prop->videoBitrateCbr = video;
		prop->videoBitrateVbrAverage = video;
		prop->videoBitrateVbrPeak = video;
	}
	if (video <= 0 || video > BITRATE_MAX || system <= 0 || system > BITRATE_MAX) {
		p->isValid = 0;
		return FALSE_;
	}
	p->vRateMode = (uint16_t)prop->videoRateCtl;
	p->vBitrate = (uint32_t)video;
	p->vAveBitrate = (uint16_t)(prop->videoRateCtl == 0 ? video : prop->videoBitrateVbrAverage);
	p->vMinBitrate = 0;
	p->vMaxBitrate = (uint16_t)video;
	p->muxRate = (uint32_t)system;
	p->isValid = 1;
	return TRUE_;
}

void ApSceSetOperationMode(int in_iChipNo, int mode)
{
	CHIP_OR_RETURN(in_iChipNo);
	c->mode = mode;
	UNLOCK();
}

void ApSceSetParameterCanChange(int in_iChipNo, int canChange)
{
	CHIP_OR_RETURN(in_iChipNo);
	c->canChange = canChange;
	UNLOCK();
}

void ApSceSetTsFormat(int in_iChipNo, int tsFormatMpeg2, int tsFormatH264)
{
	(void)tsFormatMpeg2;
	CHIP_OR_RETURN(in_iChipNo);
	c->tsFormat = tsFormatH264;
	UNLOCK();
}

void ApSceGetXerrorInfo(int in_iChipNo, uint32_t *mErrInfo, uint32_t *vErrInfo, uint32_t *aErrInfo)
{
	(void)in_iChipNo;
	*mErrInfo = *vErrInfo = *aErrInfo = 0;
}

/* The 8 version words are the first 16 bytes of the firmware file; "" is the built-in firmware. */
void ApSceRebootFirm(int in_iChipNo, FirmFileName *file)
{
	char path[MAX_PATH_CHARS * 4];
	unsigned char words[16];
	FILE *f;
	int i;

	CHIP_OR_RETURN(in_iChipNo);
	close_stream(c);
	to_utf8(file->firmfile, path, sizeof(path));
	if (path[0] == '\0') {
		memcpy(c->firmVersion, g_builtInFirm, sizeof(g_builtInFirm));
	} else if ((f = fopen(path, "rb")) == NULL || fread(words, 1, 16, f) != 16) {
		char msg[1200];
		int err = f == NULL ? errno : EIO;
		const char *why = f == NULL ? strerror(err) : "shorter than 16 bytes";
		if (f != NULL) {
			fclose(f);
		}
		snprintf(msg, sizeof(msg), "%s: %s", path, why);
		stub_set_error(ErrSys, "The firm file cannot be read.", err, msg, __FILE__, __LINE__);
		post(c, APSCE_WM_APCMN_ERROR, 0, 0);
	} else {
		fclose(f);
		for (i = 0; i < 8; i++) {
			c->firmVersion[i] = (uint16_t)(words[2 * i] | (words[2 * i + 1] << 8));
		}
	}
	UNLOCK();
}

void ApSceGetFirmVersion(int in_iChipNo, uint16_t *firmVersion)
{
	CHIP_OR_RETURN(in_iChipNo);
	memcpy(firmVersion, c->firmVersion, sizeof(c->firmVersion));
	UNLOCK();
}

void ApSceNorbetraApplySettingGpioVideoFormat(int in_iChipNo, NORBETRAProperty *prop)
{
	CHIP_OR_RETURN(in_iChipNo);
	c->gpio = *prop;
	UNLOCK();
}

void ApSceGetSubsystemId(int in_iChipNo, uint16_t *SubsystemId)
{
	StubCard *card = stub_card_of_chip(in_iChipNo);
	SubsystemId[0] = (uint16_t)(card != NULL ? card->subsystemId : 0xFFFF);
}
