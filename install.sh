#!/usr/bin/env bash
# Installs what the program and its tests need on Debian: Mono with Windows Forms, Xvfb for the
# forms under test, gcc for the native stand-ins, and SQLite. The .NET SDK is already on the machine.
set -euo pipefail
packages="mono-runtime mono-devel libmono-system-windows-forms4.0-cil libmono-system-data-linq4.0-cil xvfb xauth gcc libsqlite3-0"
if ! dpkg -s $packages >/dev/null 2>&1; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $packages
fi
