#!/usr/bin/env bash
# Builds printtransfer and starts it with Mono against stubs/server (started here when
# it is not already running, and stopped with the program), under Xvfb unless DISPLAY is set.
set -e
cd "$(dirname "$0")"
dotnet build src -nologo -v q
dotnet build stubs/server -nologo -v q
export PRINTTRANSFER_BASE_URL=http://127.0.0.1:8080
export COSXML_ENDPOINT=$PRINTTRANSFER_BASE_URL/cos
export PATH="$PWD/stubs/bin:$PATH"
# the Run key that Windows always has, in Mono's registry
mkdir -p ~/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/run
if ! (exec 3<>/dev/tcp/127.0.0.1/8080) 2>/dev/null; then
    dotnet stubs/server/bin/Debug/net10.0/server.dll "$@" &
    trap "kill $!" EXIT
    until (exec 3<>/dev/tcp/127.0.0.1/8080) 2>/dev/null; do sleep 0.5; done
fi
if [ -n "$DISPLAY" ]; then
    mono src/bin/Debug/net48/printtransfer.exe
else
    # display :99; icewm gives the windows focus (activation) and a tray for the icon
    xvfb-run -n 99 -s "-ac -screen 0 1280x800x24" sh -c 'icewm & exec mono src/bin/Debug/net48/printtransfer.exe'
fi
