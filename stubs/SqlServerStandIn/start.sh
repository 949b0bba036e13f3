#!/usr/bin/env bash
# Starts the SQL Server stand-in in the background, waits until its port listens and prints its PID.
# Stop it with: kill <PID>. Extra arguments go to the program (--port N, --datafolder DIR).
# Settings: bin/Debug/SqlServerStandIn.exe.config (App.config); log: <data folder>/standin.log.
set -euo pipefail
dir="$(cd "$(dirname "$0")" && pwd)"
exe="$dir/bin/Debug/SqlServerStandIn.exe"
[ -f "$exe" ] || dotnet build "$dir/SqlServerStandIn.csproj" >&2
port=$(sed -n 's/.*key="Port" value="\([0-9]*\)".*/\1/p' "$exe.config")
args=("$@"); for ((i = 0; i < ${#args[@]}; i++)); do [ "${args[$i]}" = "--port" ] && port="${args[$((i + 1))]}"; done
nohup mono "$exe" "$@" >/dev/null 2>&1 &
pid=$!
for _ in $(seq 1 100); do
  if (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; then echo "$pid"; exit 0; fi
  kill -0 "$pid" 2>/dev/null || { echo "SQL Server stand-in did not start" >&2; exit 1; }
  sleep 0.2
done
echo "SQL Server stand-in does not listen on port $port" >&2; kill "$pid"; exit 1
