#!/usr/bin/env bash
# Opens a form in the InfoPath stand-in host, in the app folder the build laid out:
#   ./start.sh "<form name>"   (e.g. "Журнал приема")   or   ./start.sh <saved form file>
# then reads the host's commands (README, "The host's commands") from standard input.
# Makes the client certificate kgwcf.pfx of the server connection first, when the app folder has none.
# APP_DIR, when set, names another app folder (the tests run a copy).
set -e
cd "${APP_DIR:-$(dirname "$0")/app}"
if [ ! -f kgwcf.pfx ]; then
	openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=EVROVEL WCF Client" -keyout kgwcf.key -out kgwcf.crt 2>/dev/null
	openssl pkcs12 -export -in kgwcf.crt -inkey kgwcf.key -out kgwcf.pfx -passout pass: -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1
	rm -f kgwcf.key kgwcf.crt
fi
MONO_IOMAP=all LANG=ru_RU.UTF-8 exec mono InfoPath.exe "$@"
