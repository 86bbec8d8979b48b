/*
 * Stand-in for CPLDMan.dll, the capture card's CPLD library (video source switches, 8051, CPLD
 * and FPGA versions; not available here). It keeps per bus of a listed card what is set and
 * gives it back; the versions are the fixed numbers of this stand-in board.
 */
#include "stubs.h"
#include <stddef.h>

enum {
	CPLD_RESULT_SUCCESS = 0,
	CPLD_RESULT_LIB_INITIALIZED = 2,
	CPLD_RESULT_LIB_UNINITIALIZED = 3,
	CPLD_RESULT_OPEN_FAILED = 7,
	CPLD_RESULT_INVALID_PARAMETER = 9,
	CPLD_RESULT_VIDEO_SOURCE_GET_FAILED = 10,
	CPLD_RESULT_VIDEO_SOURCE_SET_FAILED = 11,
	CPLD_RESULT_VERSION_8051_GET_FAILED = 16,
	CPLD_RESULT_VERSION_CPLD_GET_FAILED = 17,
	CPLD_RESULT_VERSION_FPGA_GET_FAILED = 18,
	CPLD_RESULT_START_DECODE_SET_FAILED = 20
};

enum { CATEGORY_OPENCORES = 1, CATEGORY_SERBERUS, CATEGORY_LIBRA, CATEGORY_NONAME };

typedef struct {
	int opened;
	int codecSrc[STUB_MAX_DEVICES];
	int txSrc[STUB_MAX_DEVICES];
	int startDecode[STUB_MAX_CHIPS];
} CpldBus;

static int g_initialized;
static CpldBus g_bus[STUB_MAX_CARDS];

static CpldBus *opened_bus(int bus)
{
	StubCard *cards, *c = stub_card_of_bus(bus);
	if (!g_initialized || c == NULL) {
		return NULL;
	}
	stub_cards(&cards);
	return g_bus[c - cards].opened ? &g_bus[c - cards] : NULL;
}

int CPLDManInitialize(void)
{
	if (g_initialized) {
		return CPLD_RESULT_LIB_INITIALIZED;
	}
	g_initialized = 1;
	return CPLD_RESULT_SUCCESS;
}

int CPLDManUninitialize(void)
{
	int i;
	if (!g_initialized) {
		return CPLD_RESULT_LIB_UNINITIALIZED;
	}
	for (i = 0; i < STUB_MAX_CARDS; i++) {
		g_bus[i].opened = 0;
	}
	g_initialized = 0;
	return CPLD_RESULT_SUCCESS;
}

int CPLDManOpen(int in_iBusNo)
{
	StubCard *cards, *c = stub_card_of_bus(in_iBusNo);
	if (!g_initialized) {
		return CPLD_RESULT_LIB_UNINITIALIZED;
	}
	if (c == NULL) {
		return CPLD_RESULT_OPEN_FAILED;
	}
	stub_cards(&cards);
	g_bus[c - cards].opened = 1;
	return CPLD_RESULT_SUCCESS;
}

int CPLDManClose(int in_iBusNo)
{
	CpldBus *b = opened_bus(in_iBusNo);
	if (b == NULL) {
		return CPLD_RESULT_INVALID_PARAMETER;
	}
	b->opened = 0;
	return CPLD_RESULT_SUCCESS;
}

/* The sources that MasterForm's combos offer for the card's category. */
static int valid_source(int bus, int value, int isTx)
{
	int category = stub_card_of_bus(bus)->category;
	if (category == CATEGORY_NONAME) {
		return value >= 0 && value < (isTx ? 8 : 4);
	}
	if (isTx) {
		return value == 0 || value == 1 || value == 4 || value == 5;
	}
	return value == 0 || value == 1;
}

int CPLDManCodecVideoSrcGet(int in_iBusNo, int in_iCodecNo, int *ot_ipValue)
{
	CpldBus *b = opened_bus(in_iBusNo);
	if (b == NULL || in_iCodecNo < 0 || in_iCodecNo >= STUB_MAX_DEVICES) {
		return CPLD_RESULT_VIDEO_SOURCE_GET_FAILED;
	}
	*ot_ipValue = b->codecSrc[in_iCodecNo];
	return CPLD_RESULT_SUCCESS;
}

int CPLDManCodecVideoSrcSet(int in_iBusNo, int in_iCodecNo, int in_iValue)
{
	CpldBus *b = opened_bus(in_iBusNo);
	if (b == NULL || in_iCodecNo < 0 || in_iCodecNo >= STUB_MAX_DEVICES) {
		return CPLD_RESULT_VIDEO_SOURCE_SET_FAILED;
	}
	if (!valid_source(in_iBusNo, in_iValue, 0)) {
		return CPLD_RESULT_INVALID_PARAMETER;
	}
	b->codecSrc[in_iCodecNo] = in_iValue;
	return CPLD_RESULT_SUCCESS;
}

int CPLDManTXVideoSrcGet(int in_iBusNo, int in_iTXNo, int *ot_ipValue)
{
	CpldBus *b = opened_bus(in_iBusNo);
	if (b == NULL || in_iTXNo < 0 || in_iTXNo >= STUB_MAX_DEVICES) {
		return CPLD_RESULT_VIDEO_SOURCE_GET_FAILED;
	}
	*ot_ipValue = b->txSrc[in_iTXNo];
	return CPLD_RESULT_SUCCESS;
}

int CPLDManTXVideoSrcSet(int in_iBusNo, int in_iTXNo, int in_iValue)
{
	CpldBus *b = opened_bus(in_iBusNo);
	if (b == NULL || in_iTXNo < 0 || in_iTXNo >= STUB_MAX_DEVICES) {
		return CPLD_RESULT_VIDEO_SOURCE_SET_FAILED;
	}
	if (!valid_source(in_iBusNo, in_iValue, 1)) {
		return CPLD_RESULT_INVALID_PARAMETER;
	}
	b->txSrc[in_iTXNo] = in_iValue;
	return CPLD_RESULT_SUCCESS;
}

static int version(int bus, int value, int failure, int *ot_ipValue)
{
	if (opened_bus(bus) == NULL) {
		return failure;
	}
	*ot_ipValue = value;
	return CPLD_RESULT_SUCCESS;
}

int CPLDMan8051Version(int in_iBusNo, int *ot_ipValue)
{
	return version(in_iBusNo, 0x12, CPLD_RESULT_VERSION_8051_GET_FAILED, ot_ipValue);
}

int CPLDManCPLDVersion(int in_iBusNo, int *ot_ipValue)
{
	return version(in_iBusNo, 0x34, CPLD_RESULT_VERSION_CPLD_GET_FAILED, ot_ipValue);
}

int CPLDManFPGAVersion(int in_iBusNo, int *ot_ipValue)
{
	return version(in_iBusNo, 0x56, CPLD_RESULT_VERSION_FPGA_GET_FAILED, ot_ipValue);
}

int CPLDManCodecStartDecodeSet(int in_iBusNo, int in_iCodecNo, int in_iValue)
{
	CpldBus *b = opened_bus(in_iBusNo);
	if (b == NULL || in_iCodecNo < 0 || in_iCodecNo >= STUB_MAX_CHIPS) {
		return CPLD_RESULT_START_DECODE_SET_FAILED;
	}
	b->startDecode[in_iCodecNo] = in_iValue;
	return CPLD_RESULT_SUCCESS;
}
