#!/bin/sh
# Writes the pwsh launcher (stand-in for the pwsh beside System.Management.Automation.dll) into an
# output folder and its runtimes/unix folder, at the path as given and lower-cased, as the
# executor's out-of-process run looks for it. Usage: write-pwsh-launcher.sh <output dir> <repo root>
out="$1"; root="$2"
for dir in "$out" "$out"runtimes/unix/lib/net10.0/; do
  for d in "$dir" "$(printf '%s' "$dir" | tr '[:upper:]' '[:lower:]')"; do
    mkdir -p "$d"
    printf '#!/bin/sh\nexec "%s.tools/pwsh" "$@"\n' "$root" > "$d/pwsh"
    chmod +x "$d/pwsh"
  done
done
