#!/usr/bin/env bash
# ./run.sh test   installs what is missing, sets up the database, builds and runs the tests.
# ./run.sh start  the same set-up, then serves the API at http://127.0.0.1:${PORT:-8080}/api/solvinor/ until stopped.
set -euo pipefail
cd "$(dirname "$0")"

need() {
    local missing=()
    for pair in "$@"; do
        command -v "${pair%%:*}" >/dev/null || missing+=("${pair#*:}")
    done
    if [ ${#missing[@]} -gt 0 ]; then
        apt-get update -qq
        DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${missing[@]}" >/dev/null
    fi
}

need mono:mono-complete pg_ctlcluster:postgresql
version=$(ls /usr/lib/postgresql | sort -V | tail -n 1)
pg_isready -q || pg_ctlcluster "$version" main start
runuser -u postgres -- psql -q -v ON_ERROR_STOP=1 <<'SQL'
SELECT 'CREATE ROLE renrotra LOGIN PASSWORD ''renrotra''' WHERE NOT EXISTS (SELECT FROM pg_roles WHERE rolname = 'renrotra') \gexec
SELECT 'CREATE DATABASE alranex_stage OWNER renrotra' WHERE NOT EXISTS (SELECT FROM pg_database WHERE datname = 'alranex_stage') \gexec
SQL
PGPASSWORD=renrotra PGOPTIONS=--client-min-messages=warning psql -q -h 127.0.0.1 -U renrotra -d alranex_stage -v ON_ERROR_STOP=1 -f src/RenroTra/App_Data/Alranex_stage.sql -f stubs/PMS.sql

case "${1:-test}" in
test)
    dotnet test tests/RenroTra.Tests
    ;;
start)
    need fastcgi-mono-server4:mono-fastcgi-server4 nginx:nginx-light
    dotnet build src/RenroTra/RenroTra.csproj
    site=$PWD/src/RenroTra
    mkdir -p "$site/App_Data/Mail" "$site/App_Data/Compared"
    run=$(mktemp -d)
    cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log stderr;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:${PORT:-8080};
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:${FASTCGI_PORT:-9000};
        }
    }
}
CONF
    cd "$site"
    fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:"${FASTCGI_PORT:-9000}" &
    nginx -c "$run/nginx.conf" &
    trap 'kill $(jobs -p) 2>/dev/null' EXIT INT TERM
    echo "RenroTra answers at http://127.0.0.1:${PORT:-8080}/api/solvinor/ (Ctrl+C stops it)"
    wait
    ;;
esac
