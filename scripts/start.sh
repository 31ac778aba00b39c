#!/usr/bin/env bash
# Starts the program on http://127.0.0.1:8080/: MariaDB with the schema, the stand-ins,
# fastcgi-mono-server4 and nginx. Stops them all on Ctrl-C or TERM.
set -e
source "$(dirname "$0")/common.sh"
start_database
mysql -e "CREATE DATABASE IF NOT EXISTS pms"
[ -n "$(mysql -N -e "SHOW TABLES" pms)" ] || mysql pms < "$ROOT/src/Database/schema.sql"
start_smtp
start_sms
start_directory
dotnet build "$ROOT/src/Services.csproj" -nologo -v q
sed -e "s#@SRC@#$ROOT/src#g" -e "s#@RUN@#$RUN#g" "$ROOT/deploy/nginx.conf" > "$RUN/nginx.conf"
export MONO_IOMAP=all
fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:9000 > "$RUN/fastcgi.log" 2>&1 &
FASTCGI=$!
nginx -c "$RUN/nginx.conf"
stop() {
    nginx -c "$RUN/nginx.conf" -s stop || true
    kill $FASTCGI 2>/dev/null || true
    pkill -f stubs/smtp_server.py || true
    nginx -c "$RUN/sms.conf" -s stop || true
    exit 0
}
trap stop INT TERM
echo "Serving on http://127.0.0.1:8080/ (Ctrl-C stops)"
wait $FASTCGI
