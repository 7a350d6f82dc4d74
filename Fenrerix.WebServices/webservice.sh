#!/bin/sh
# Starts or stops the web services in their host, on 127.0.0.1:8769 (nginx.conf):
# fastcgi-mono-server4 serves this folder at / (http://127.0.0.1:8769/prtracker.asmx) and at
# /ExceptionManagementService/, and nginx passes the requests to it. The services reach the server
# program by remoting, where /usr/share/PR-Tracker/Settings.xml says.
# Usage: webservice.sh start|stop [run folder for logs and pids, default /tmp/fenrerix-web]
APP=$(cd "$(dirname "$0")" && pwd)
RUN=${2:-/tmp/fenrerix-web}
case "$1" in
start)
    mkdir -p "$RUN/tmp"
    cd "$APP"
    MONO_IOMAP=all fastcgi-mono-server4 --applications=/:"$APP",/ExceptionManagementService:"$APP" \
        --socket=tcp:127.0.0.1:9769 > "$RUN/fastcgi.log" 2>&1 &
    echo $! > "$RUN/fastcgi.pid"
    nginx -p "$RUN/" -c "$APP/nginx.conf" > "$RUN/nginx.log" 2>&1 &
    echo $! > "$RUN/nginx.pid"
    ;;
stop)
    kill $(cat "$RUN/fastcgi.pid" "$RUN/nginx.pid" 2>/dev/null) 2>/dev/null
    rm -f "$RUN/fastcgi.pid"
    ;;
*)
    echo "usage: $0 start|stop [run folder]" >&2; exit 2
    ;;
esac
exit 0
