/*
 * Stand-in for ApCmn.dll, the capture card's common library (string parsing, the log and the
 * last error; not available here). ApCmnLogNorbetraStr keeps the recent lines that
 * ApCmnGetLogString returns; with ApCmnSetLogOption(1) they are also appended to norbetra.log
 * in the current folder. There is no DirectShow here: ApCmnGetSourceFilter gives no filter.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <errno.h>
#include <limits.h>
#include <pthread.h>
#include "stubs.h"

#define LOG_LINES       256
#define LOG_LINE_SIZE   1024

/* Mb86H55reb.ApCmnErrInfo */
typedef struct {
	int32_t  errClass;
	char     comment[256];
	uint32_t errCode;
	char     errMsg[1024];
	char     srcFileName[261];
	uint32_t srcLine;
} ApCmnErrInfo;

static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;
static ApCmnErrInfo g_err;
static char g_log[LOG_LINES][LOG_LINE_SIZE];
static int g_logNext, g_logCount;
static unsigned g_logOption;
static int g_directShow[STUB_MAX_CHIPS];

void stub_set_error(int errClass, const char *comment, int errCode, const char *errMsg,
                    const char *srcFile, int srcLine)
{
	pthread_mutex_lock(&g_lock);
	memset(&g_err, 0, sizeof(g_err));
	g_err.errClass = errClass;
	snprintf(g_err.comment, sizeof(g_err.comment), "%s", comment);
	g_err.errCode = (uint32_t)errCode;
	snprintf(g_err.errMsg, sizeof(g_err.errMsg), "%s", errMsg);
	snprintf(g_err.srcFileName, sizeof(g_err.srcFileName), "%s", srcFile);
	g_err.srcLine = (uint32_t)srcLine;
	pthread_mutex_unlock(&g_lock);
}

void ApCmnErrGetInfo(ApCmnErrInfo *errInfo)
{
	pthread_mutex_lock(&g_lock);
	*errInfo = g_err;
	pthread_mutex_unlock(&g_lock);
}

/* Decimal, or hexadecimal after 0x; -1 for anything else. */
int ApCmnStrToUnsignedInt(const char *str)
{
	const char *digits = str;
	int base = 10;
	char *end;
	unsigned long v;

	if (str == NULL) {
		return -1;
	}
	if (str[0] == '0' && (str[1] == 'x' || str[1] == 'X')) {
		digits = str + 2;
		base = 16;
	}
	if (*digits == '\0' || strchr("+- \t", *digits) != NULL) {
		return -1;
	}
	errno = 0;
	v = strtoul(digits, &end, base);
	if (*end != '\0' || errno != 0 || v > INT_MAX) {
		return -1;
	}
	return (int)v;
}

void ApCmnLogNorbetraStr(const char *str)
{
	pthread_mutex_lock(&g_lock);
	snprintf(g_log[g_logNext], LOG_LINE_SIZE, "%s", str ? str : "");
	g_logNext = (g_logNext + 1) % LOG_LINES;
	if (g_logCount < LOG_LINES) {
		g_logCount++;
	}
	if (g_logOption == 1) {
		FILE *f = fopen("norbetra.log", "a");
		if (f != NULL) {
			fprintf(f, "%s\n", str ? str : "");
			fclose(f);
		}
	}
	pthread_mutex_unlock(&g_lock);
}

/* The caller's buffer holds LOG_NUMOF_LOGBUFF * LOG_SIZEOF_LOGBUFF characters. */
void ApCmnGetLogString(char *str)
{
	int i;
	size_t len = 0;

	pthread_mutex_lock(&g_lock);
	str[0] = '\0';
	for (i = 0; i < g_logCount; i++) {
		const char *line = g_log[(g_logNext - g_logCount + i + LOG_LINES) % LOG_LINES];
		len += (size_t)sprintf(str + len, "%s\r\n", line);
	}
	pthread_mutex_unlock(&g_lock);
}

void ApCmnSetLogOption(unsigned option)
{
	g_logOption = option;
}

void ApCmnDirectShowEnabled(int in_iChipNo, int in_iFlag)
{
	if (in_iChipNo >= 0 && in_iChipNo < STUB_MAX_CHIPS) {
		g_directShow[in_iChipNo] = in_iFlag;
	}
}

void *ApCmnGetSourceFilter(int in_iChipNo)
{
	(void)in_iChipNo;
	return NULL;
}
