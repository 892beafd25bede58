#!/bin/bash
# Starts the host example (the toolset stand-in) on a copy of the sample module, or on the
# module folder given.
set -e
cd "$(dirname "$0")"
dotnet build ToolsetHost/ToolsetHost.csproj -v q -nologo >/dev/null
MODULE=${1:-$(mktemp -d)/sample}
[ -n "$1" ] || cp -r module "$MODULE"
echo "module folder: $MODULE"
exec mono ToolsetHost/bin/Debug/net48/ToolsetHost.exe "$MODULE"
