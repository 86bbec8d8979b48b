#!/bin/sh
# Stand-in for norbetra_ioctl_apl.bat, the capture card's own command console (not part of
# this project and not available here). Tool -> Open command dialog starts it from the
# program's folder; it only says so, on its output and in norbetra_ioctl_apl.log there.
msg="norbetra_ioctl_apl: the card's command console is not available here (stand-in)."
echo "$msg"
echo "$(date) $msg" >> norbetra_ioctl_apl.log
