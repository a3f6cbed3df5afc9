#!/usr/bin/env bash
# The site's two commands (README.md):
#   bash run.sh start   builds the site and serves it on http://127.0.0.1:8080/ in the foreground
#   bash run.sh test    builds, starts a fresh database and the site, runs the tests, stops them
set -euo pipefail
cd "$(dirname "$0")"
RUN=$PWD/.run
DB="mariadb --no-defaults -uroot -h127.0.0.1 -P3307"

install() {
    local missing=() p
    for p in mono-complete mono-fastcgi-server4 nginx-light mariadb-server mariadb-client; do
        dpkg -s "$p" >/dev/null 2>&1 || missing+=("$p")
    done
    if [ ${#missing[@]} -gt 0 ]; then
        apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends "${missing[@]}"
    fi
}

# MariaDB on 127.0.0.1:3307 with its own data dir; "fresh" makes the database anew from the schema.
start_db() {
    [ -d "$RUN/db/mysql" ] || mariadb-install-db --no-defaults --user=root --datadir="$RUN/db" \
        --auth-root-authentication-method=normal >"$RUN/db-install.log" 2>&1
    mariadbd --no-defaults --user=root --datadir="$RUN/db" --socket="$RUN/db.sock" --port=3307 \
        --bind-address=127.0.0.1 --pid-file="$RUN/db.pid" --skip-log-bin --character-set-server=utf8mb4 \
        --old-mode=UTF8_IS_UTF8MB3,NO_NULL_COLLATION_IDS >"$RUN/db.log" 2>&1 &
    for _ in $(seq 60); do $DB -e 'SELECT 1' >/dev/null 2>&1 && break; sleep 1; done
    if [ "${1:-}" = fresh ]; then $DB -e 'DROP DATABASE IF EXISTS mydb'; fi
    if ! $DB -e 'USE mydb' 2>/dev/null; then
        $DB -e 'CREATE DATABASE mydb' && $DB mydb <src/App_Data/schema.sql
    fi
}

# fastcgi-mono-server4 runs src/ as the web root; nginx (nginx.conf) serves it on 127.0.0.1:8080.
start_fastcgi() {
    fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 >"$RUN/fastcgi.log" 2>&1 &
    echo $! >"$RUN/fastcgi.pid"
}

stop() {
    local f
    for f in nginx fastcgi db; do
        [ -f "$RUN/$f.pid" ] && kill "$(cat "$RUN/$f.pid")" 2>/dev/null || true
        rm -f "$RUN/$f.pid"
    done
    wait || true
}

install
mkdir -p "$RUN"
dotnet build src/EADWebProject.csproj
trap stop EXIT
case "${1:-}" in
    start)
        start_db
        start_fastcgi
        echo "Serving http://127.0.0.1:8080/"
        nginx -p "$PWD/" -c nginx.conf -e .run/nginx-error.log
        ;;
    test)
        start_db fresh
        start_fastcgi
        nginx -p "$PWD/" -c nginx.conf -e .run/nginx-error.log &
        for _ in $(seq 60); do curl -sf -o /dev/null http://127.0.0.1:8080/ && break; sleep 1; done
        SITE=http://127.0.0.1:8080/ dotnet test tests/EADWebProject.Tests
        ;;
    *)
        echo "usage: bash run.sh start|test" >&2
        exit 2
        ;;
esac
