#!/bin/sh
# Lets this machine's print system list the printers of the printer stand-in, so Mono's print dialog (which lists the
# printers of CUPS) offers them: installs Debian's cups, starts its scheduler when it isn't running and adds one queue
# per printer of bin/Printers.ini, under the same name. The queue's device doesn't matter: Lanrolin prints through
# PrinterHelper, which hands the job to the stand-in. Run as root after the build: sh stubs/Printer/cups-queues.sh
set -e
list="$(dirname "$0")/../../bin/Printers.ini"
dpkg -s cups >/dev/null 2>&1 || { apt-get update -qq; DEBIAN_FRONTEND=noninteractive apt-get install -y -qq cups >/dev/null; }
pgrep -x cupsd >/dev/null || cupsd
i=0; until lpstat -r 2>/dev/null | grep -q "scheduler is running" || [ $i -ge 50 ]; do i=$((i + 1)); sleep 0.2; done
sed -n 's/^\[\(.*\)\]\r*$/\1/p' "$list" | while read -r printer; do
    lpadmin -p "$printer" -E -v file:/dev/null
done
