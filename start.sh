#!/usr/bin/env bash
# Builds, starts the SQL Server stand-in on erp.db (made anew from the data .sql files given, when any are),
# opens the report in the host under $DISPLAY, and stops the stand-in when the window closes.
set -e
files=()
for f in "$@"; do files+=("$(realpath "$f")"); done
cd "$(dirname "$0")"
dotnet build -nologo -v q
[ $# -eq 0 ] || rm -f erp.db
mono stubs/SqlServer/bin/Debug/net48/SqlServer.exe erp.db 14330 "${files[@]}" &
server=$!
trap 'kill $server 2>/dev/null' EXIT
until (exec 3<>/dev/tcp/127.0.0.1/14330) 2>/dev/null; do
    kill -0 $server 2>/dev/null || exit 1
    sleep 0.2
done
mono stubs/PluginHost/bin/Debug/net48/PluginHost.exe
