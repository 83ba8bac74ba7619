#!/usr/bin/env bash
# Builds the site and starts it on http://127.0.0.1:8080/: the SQL Server stand-in (stubs/SqlServer,
# data in $SYBEVIK_DATA, default .data/), Mono's FastCGI server for src/sybevik and nginx in front.
# Runs in the foreground; Ctrl-C or SIGTERM stops all it started. One site at a time: it waits for
# the lock /tmp/sybevik.lock.
set -euo pipefail
repo=$(cd "$(dirname "$0")" && pwd)
data=${SYBEVIK_DATA:-$repo/.data}
exec 9>/tmp/sybevik.lock
flock 9
build() { dotnet build -nologo -v q -nodeReuse:false -p:UseSharedCompilation=false "$@" 9>&-; }
build -c Release "$repo/stubs/SqlServer"
build "$repo/src/sybevik/sybevik.csproj"
run=$(mktemp -d /tmp/sybevik-run.XXXXXX)
mkdir -p "$data" "$run/tmp"
pids=()
stop() { kill "${pids[@]}" 2>/dev/null || true; wait || true; rm -rf "$run"; }
trap stop EXIT
trap 'exit 0' INT TERM
wait_port() { for _ in $(seq 300); do (: > "/dev/tcp/127.0.0.1/$1") 2>/dev/null && return; sleep 0.2; done; echo "port $1 did not open" >&2; exit 1; }
dotnet "$repo/stubs/SqlServer/bin/Release/net10.0/SqlServer.dll" --schema "$repo/src/sybevik/App_Data" --data "$data" --port 1433 9>&- &
pids+=($!)
wait_port 1433
fastcgi-mono-server4 /applications=/:"$repo/src/sybevik" /socket=tcp:127.0.0.1:9000 9>&- &
pids+=($!)
wait_port 9000
nginx -p "$run" -c "$repo/nginx.conf" 9>&- &
pids+=($!)
wait_port 8080
echo "site: http://127.0.0.1:8080/"
wait
