#!/usr/bin/env bash
# Starts the site on 127.0.0.1: the SQL Server stand-in, Mono's ASP.NET (fastcgi-mono-server4)
# and nginx in front of it. Ctrl-C stops all three.
#   ./start.sh [PORT]                      site port, default 8080 (or env PORT)
# Env: DB_PORT (14330), DB_USER (sa), DB_PASSWORD (Tuan.2026), FCGI_PORT (9000),
#      SMS_PORT (14332: the SMS stand-in, which logs what it is sent to DATA_DIR/sms.log),
#      DATA_DIR (./data: the stand-in's databases, kept out of git),
#      SITE_ROOT (Maticsoft.Web/web), NO_BUILD=1 (skip the build check).
set -euo pipefail
cd "$(dirname "$0")"
PATH=$PATH:/usr/sbin  # nginx, for users whose PATH lacks it
repo=$(pwd)
port=${1:-${PORT:-8080}}
db_port=${DB_PORT:-14330}
db_user=${DB_USER:-sa}
db_password=${DB_PASSWORD:-Tuan.2026}
fcgi_port=${FCGI_PORT:-9000}
sms_port=${SMS_PORT:-14332}
data=$(realpath -m "${DATA_DIR:-$repo/data}")
site=$(realpath "${SITE_ROOT:-$repo/Maticsoft.Web/web}")
standin=$repo/stubs/SqlServer/bin/Debug/net10.0/SqlServerStandIn.dll
stamp=$repo/Maticsoft.Web/web/bin/.built

# Build when an output is missing or a source is newer than the last build.
if [ "${NO_BUILD:-}" != 1 ]; then
  if [ ! -f "$stamp" ] || [ ! -f "$standin" ] || [ ! -f "$site/bin/Maticsoft.Web.dll" ] ||
     [ -n "$(find . \( -name bin -o -name obj -o -name tests -o -name .git -o -name data \) -prune -o \
             \( -name '*.cs' -o -name '*.csproj' -o -name '*.props' \) -newer "$stamp" -print -quit)" ]; then
    dotnet build tuan.sln -nologo -v q -clp:ErrorsOnly
    touch "$stamp"
  fi
fi

mkdir -p "$data"
run=$(mktemp -d /tmp/tuan-site.XXXXXX)
chmod 755 "$run"  # nginx workers keep request bodies here
pids=()
stop() {
  trap - INT TERM EXIT
  for p in "${pids[@]}"; do kill "$p" 2>/dev/null || true; done
  wait 2>/dev/null || true
  rm -rf "$run"
}
trap stop INT TERM EXIT

# waits until 127.0.0.1:$1 accepts connections (or the process $2 died)
wait_port() {
  for _ in $(seq 1 300); do
    (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0
    kill -0 "$2" 2>/dev/null || { echo "start.sh: $3 exited" >&2; return 1; }
    sleep 0.2
  done
  echo "start.sh: $3 did not listen on port $1" >&2; return 1
}

dotnet "$standin" "$db_port" "$data" "$db_user" "$db_password" &
pids+=($!)
wait_port "$db_port" "$!" "SQL Server stand-in"

python3 stubs/SmsServer/sms_server.py "$sms_port" "$data/sms.log" &
pids+=($!)
wait_port "$sms_port" "$!" "SMS stand-in"

MONO_IOMAP=all fastcgi-mono-server4 --applications="/:$site" --socket="tcp:127.0.0.1:$fcgi_port" \
  --loglevels=Standard --printlog &
pids+=($!)
wait_port "$fcgi_port" "$!" "fastcgi-mono-server4"

# install.aspx writes the connection string into database.config and counts on the host restarting
# the site (it touches bin); Mono reads appSettings once, so restart it (touch Web.config) when a
# finished install changed the connection string.
connection() { grep -o 'key="ConnectionString" value="[^"]*"' "$site/database.config" || true; }
(
  seen=$(connection)
  while sleep 1; do
    now=$(connection)
    if [ "$now" != "$seen" ] && [ -f "$site/db/install.ok" ]; then seen=$now; touch "$site/Web.config"; fi
  done
) &
pids+=($!)

sed -e "s|@PORT@|$port|g" -e "s|@FCGI_PORT@|$fcgi_port|g" -e "s|@ROOT@|$site|g" -e "s|@RUN@|$run|g" \
  Maticsoft.Web/nginx.conf.in > "$run/nginx.conf"
nginx -p "$run" -c "$run/nginx.conf" -e "$run/error.log" &
pids+=($!)
wait_port "$port" "$!" "nginx"

echo "Site: http://127.0.0.1:$port/  (first visit installs through /install.aspx:" \
  "server 127.0.0.1,$db_port  user $db_user  password $db_password  database tuan)  Ctrl-C stops it."
wait -n "${pids[@]}" || true
