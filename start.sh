#!/usr/bin/env bash
# Starts the TourAPI stand-in server, then the app pointed at it through http_proxy.
# Arguments: a search query to start with. Each line typed is a search; the end of input suspends the app.
set -euo pipefail
cd "$(dirname "$0")"
unset http_proxy HTTP_PROXY
dotnet build -nologo -v q stubs/TourApi >&2
dotnet build -nologo -v q src >&2
port=${TOURAPI_PORT:-8089}
dotnet stubs/TourApi/bin/Debug/net10.0/TourApi.dll "$port" &
server=$!
trap 'kill $server' EXIT
until (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null; do sleep 0.2; done
http_proxy=http://127.0.0.1:$port dotnet src/bin/Debug/net10.0/KTour.dll "$@"
