/*
 * Stand-in for DeviceMan.dll, the capture card's device manager (not available here).
 * The cards present are read from the environment variable DEVICEMAN_CARDS:
 *   DEVICEMAN_CARDS="category:bus:devices:transmitters[:subsystem],..."
 * e.g. "1:3:2:1" is one card of category 1 (HDCapMgr.Category) on bus 3 with two devices and
 * one transmitter. Chip numbers are given across the cards from 0. The subsystem id defaults
 * to 0xFFFF (HDMI board).
 */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <sys/mman.h>
#include "stubs.h"

#define DEVICE_MAN_RESULT_SUCCESS           0
#define DEVICE_MAN_RESULT_NULL_ADDRESS      1
#define DEVICE_MAN_RESULT_PARAMETER_ERROR   8
#define DEVICE_MAN_RESULT_MEM_ALLOC_FAILED  9
#define DEVICE_MAN_RESULT_NO_CARD           10
#define MAX_BUFFER_SIZE                     512

/* MasterForm.CardList_T, Pack = 4: 4128 bytes an entry */
#pragma pack(push, 4)
typedef struct {
	int32_t iCategory;
	int32_t iBusNo;
	int32_t iDeviceNum;
	int32_t iTransmitterNum;
	int32_t iDeviceNo[STUB_MAX_DEVICES];
	char    cDeviceInfo[STUB_MAX_DEVICES * MAX_BUFFER_SIZE];
	char    cTransmitterInfo[STUB_MAX_DEVICES * MAX_BUFFER_SIZE];
} CardList_T;
#pragma pack(pop)

static StubCard g_cards[STUB_MAX_CARDS];
static int g_cardNum;
static CardList_T *g_list;

/* Read at each call, so a changed variable is seen at the next look-up. */
int stub_cards(StubCard **cards)
{
	const char *env = getenv("DEVICEMAN_CARDS");
	int chip = 0;
	g_cardNum = 0;
	while (env && *env && g_cardNum < STUB_MAX_CARDS) {
		StubCard *c = &g_cards[g_cardNum];
		char *end;
		int n;
		c->subsystemId = 0xFFFF;
		n = sscanf(env, "%d:%d:%d:%d:%i", &c->category, &c->bus, &c->devices,
		           &c->transmitters, &c->subsystemId);
		if (n < 4 || c->devices < 0 || c->devices > STUB_MAX_DEVICES
		    || c->transmitters < 0 || c->transmitters > STUB_MAX_DEVICES) {
			break;
		}
		c->firstChip = chip;
		chip += c->devices;
		g_cardNum++;
		end = strchr(env, ',');
		env = end ? end + 1 : NULL;
	}
	*cards = g_cards;
	return g_cardNum;
}

StubCard *stub_card_of_bus(int bus)
{
	StubCard *cards;
	int i, n = stub_cards(&cards);
	for (i = 0; i < n; i++) {
		if (cards[i].bus == bus) {
			return &cards[i];
		}
	}
	return NULL;
}

StubCard *stub_card_of_chip(int chip)
{
	StubCard *cards;
	int i, n = stub_cards(&cards);
	for (i = 0; i < n; i++) {
		if (chip >= cards[i].firstChip && chip < cards[i].firstChip + cards[i].devices) {
			return &cards[i];
		}
	}
	return NULL;
}

/* The caller keeps the address in a 32-bit int, so the list must lie below 2 GiB. */
static void *alloc_low(size_t size)
{
	uintptr_t hint;
	for (hint = 0x10000000; hint < 0x70000000; hint += 0x01000000) {
		void *p = mmap((void *)hint, size, PROT_READ | PROT_WRITE,
		               MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE, -1, 0);
		if (p == MAP_FAILED) {
			continue;
		}
		if ((uintptr_t)p + size < 0x80000000u) {
			return p;
		}
		munmap(p, size);
	}
	return NULL;
}

int DeviceManGetCardList(int32_t *ot_ipCardNum, int32_t *ot_pCardList)
{
	StubCard *cards;
	int i, j, n;

	if (ot_ipCardNum == NULL || ot_pCardList == NULL) {
		return DEVICE_MAN_RESULT_NULL_ADDRESS;
	}
	n = stub_cards(&cards);
	*ot_ipCardNum = n;
	if (n == 0) {
		return DEVICE_MAN_RESULT_NO_CARD;
	}
	if (g_list == NULL) {
		g_list = alloc_low(sizeof(CardList_T) * STUB_MAX_CARDS);
		if (g_list == NULL) {
			return DEVICE_MAN_RESULT_MEM_ALLOC_FAILED;
		}
	}
	memset(g_list, 0, sizeof(CardList_T) * n);
	for (i = 0; i < n; i++) {
		CardList_T *e = &g_list[i];
		e->iCategory = cards[i].category;
		e->iBusNo = cards[i].bus;
		e->iDeviceNum = cards[i].devices;
		e->iTransmitterNum = cards[i].transmitters;
		for (j = 0; j < cards[i].devices; j++) {
			e->iDeviceNo[j] = cards[i].firstChip + j;
			snprintf(e->cDeviceInfo + j * MAX_BUFFER_SIZE, MAX_BUFFER_SIZE,
			         "Bus %d Codec %d", cards[i].bus, j);
		}
		for (j = 0; j < cards[i].transmitters; j++) {
			snprintf(e->cTransmitterInfo + j * MAX_BUFFER_SIZE, MAX_BUFFER_SIZE,
			         "Bus %d TX %d", cards[i].bus, j);
		}
	}
	*ot_pCardList = (int32_t)(uintptr_t)g_list;
	return DEVICE_MAN_RESULT_SUCCESS;
}
