#!/bin/sh
# Installs Mono and puts the stand-ins of stubs/ where the tool looks for them (run as root on Debian).
set -e
cd "$(dirname "$0")"
if ! command -v mcs >/dev/null; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel
fi
# regasm.exe goes into the runtime directory that RuntimeEnvironment.GetRuntimeDirectory() names under Mono
mcs -nologo -out:/usr/lib/mono/4.5/regasm.exe regasm.cs
install -m 755 regsvr32.exe /usr/local/bin/regsvr32.exe
