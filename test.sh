#!/usr/bin/env bash
# Builds everything and runs the tests under Xvfb against stubs/server, which it starts
# and stops, as a fresh user (its own HOME: settings, save folder and Mono's registry).
set -e
cd "$(dirname "$0")"
dotnet build stubs/server -nologo -v q
dotnet build tests -nologo -v q
export HOME="$(mktemp -d)"
mkdir -p "$HOME/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/run"
export PRINTTRANSFER_BASE_URL=http://127.0.0.1:8080 COSXML_ENDPOINT=http://127.0.0.1:8080/cos PATH="$PWD/stubs/bin:$PATH"
dotnet stubs/server/bin/Debug/net10.0/server.dll > "$HOME/server.log" &
trap "kill $!" EXIT
until (exec 3<>/dev/tcp/127.0.0.1/8080) 2>/dev/null; do sleep 0.5; done
xvfb-run -a dotnet test tests --no-build
