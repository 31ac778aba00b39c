#!/usr/bin/env bash
# Installs what is missing, builds, and runs the tests against a test database.
set -e
source "$(dirname "$0")/common.sh"
install_packages
start_database
start_smtp
start_sms
start_directory
cd "$ROOT"
dotnet test tests/Tests.csproj --logger "console;verbosity=normal" "$@"
