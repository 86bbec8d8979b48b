/*
 * Shared state of the stand-ins for the capture card's native libraries (DeviceMan.dll,
 * CPLDMan.dll, ApCmn.dll, ApScenario.dll). The four are built into one shared library so that
 * the card list, the errors and the chips' windows are seen by all of them.
 */
#ifndef STUBS_H
#define STUBS_H

#include <stdint.h>

#define STUB_MAX_CARDS      8
#define STUB_MAX_DEVICES    4   /* APCMN_FD_MAX / 2 in MasterForm's CardList_T */
#define STUB_MAX_CHIPS      64  /* APCMN_FD_MAX in Mb86H55reb */

typedef struct {
	int category;
	int bus;
	int devices;
	int transmitters;
	int subsystemId;
	int firstChip;
} StubCard;

/* DeviceMan: the cards of DEVICEMAN_CARDS="category:bus:devices:transmitters[:subsystem],..." */
int stub_cards(StubCard **cards);
StubCard *stub_card_of_bus(int bus);
StubCard *stub_card_of_chip(int chip);

/* ApCmn: the last error, read back through ApCmnErrGetInfo */
void stub_set_error(int errClass, const char *comment, int errCode, const char *errMsg,
                    const char *srcFile, int srcLine);

#endif
