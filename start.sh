#!/usr/bin/env bash
# Starts the site: builds, creates the SQLite database from the schema and the sample rows when it is missing,
# runs fastcgi-mono-server4 behind nginx on 127.0.0.1:$PORT (default 8080; FastCGI on $PORT + 1) and stops both on Ctrl-C.
set -eu
root=$(cd "$(dirname "$0")" && pwd)
port=${PORT:-8080}
run="$root/.run/$port"
mkdir -p "$run"

dotnet build "$root/src/FundsView.csproj" -nologo -v quiet
db="$root/src/App_Data/funds.db"
if [ ! -f "$db" ]; then
    cat "$root/src/App_Data/schema.sql" "$root/stubs/sample.sql" | sqlite3 "$db"
fi

cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
events {}
http {
    access_log $run/access.log;
    charset utf-8;
    client_body_temp_path $run/body;
    fastcgi_temp_path $run/fastcgi;
    proxy_temp_path $run/proxy;
    scgi_temp_path $run/scgi;
    uwsgi_temp_path $run/uwsgi;
    server {
        listen 127.0.0.1:$port;
        root $root/src;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$((port + 1));
        }
    }
}
CONF

fastcgi-mono-server4 /applications=/:"$root/src/" /socket=tcp:127.0.0.1:$((port + 1)) &
fcgi=$!
nginx -p "$run" -e "$run/error.log" -c "$run/nginx.conf" &
web=$!
trap 'kill $fcgi $web 2>/dev/null; exit 0' INT TERM
echo "http://127.0.0.1:$port/FundsView.aspx"
wait
