#!/usr/bin/env bash
# Installs PowerShell 7.6.10 (the dotnet tool) into .tools/ of the repo, for the executor's out-of-process runs.
set -euo pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
if [ ! -x "$root/.tools/pwsh" ]; then
  dotnet tool install PowerShell --version 7.6.10 --tool-path "$root/.tools" >/dev/null
fi
