#!/usr/bin/env bash
# Starts the portal stand-in (stubs/PortalServer) on 127.0.0.1:5080, waits until it answers, then runs the phone
# stand-in (stubs/Phone) with the app against it: the screen is printed, commands are read from standard input (typed,
# or piped from a file). The portal stand-in is stopped when the phone ends.
set -euo pipefail
cd "$(dirname "$0")/.."
port=5080
log=$(mktemp -t portal-server.XXXXXX.log)

dotnet build stubs/Phone -nologo -v q >/dev/null || { echo "the phone stand-in does not build: dotnet build stubs/Phone" >&2; exit 1; }

# In its own process group, so that stopping it also stops the server that dotnet run starts.
setsid dotnet run --project stubs/PortalServer -- --urls "http://127.0.0.1:$port" </dev/null >"$log" 2>&1 &
server=$!
trap 'kill -TERM -- -$server 2>/dev/null || true; wait $server 2>/dev/null || true' EXIT

for _ in $(seq 1 600); do
    if (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; then
        break
    fi
    if ! kill -0 "$server" 2>/dev/null; then
        echo "the portal stand-in stopped; its output:" >&2
        cat "$log" >&2
        exit 1
    fi
    sleep 0.5
done
(exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null || { echo "the portal stand-in did not answer on port $port; its output is in $log" >&2; exit 1; }

TALNOREN_API_URL="http://127.0.0.1:$port/api" TALNOREN_ALERT_URL="http://127.0.0.1:$port/alert" \
    dotnet run --no-build --project stubs/Phone
