#!/bin/bash
# Builds the library, puts it into example/bin and serves the example site with Debian's
# fastcgi-mono-server4 behind nginx on 127.0.0.1. The port is the first argument, or TURBO_PORT,
# or 8080; TURBO_SITE names another site folder to serve (the tests' own). Stops both servers, by their own PIDs, when it ends (Ctrl+C or a TERM signal).
set -e
cd "$(dirname "$0")"
root=$(pwd)
port=${1:-${TURBO_PORT:-8080}}
fcgi_port=$((port + 1000))
run=$(mktemp -d /tmp/turbo-site.XXXXXX)
# nginx's workers (nobody, when started by root) keep large request bodies in $run/body
chmod 755 "$run"

if [ -z "$TURBO_NO_BUILD" ]; then
	dotnet build TELLAVEL.Turbo/TELLAVEL.Turbo.csproj -c Release -nologo -v q >/dev/null
fi
site=$(realpath "${TURBO_SITE:-example}")
mkdir -p "$site/bin"
cp TELLAVEL.Turbo/bin/Release/net48/TELLAVEL*.dll "$site/bin/"

cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events { worker_connections 64; }
http {
	access_log off;
	client_body_temp_path $run/body;
	proxy_temp_path $run/proxy;
	fastcgi_temp_path $run/fastcgi;
	uwsgi_temp_path $run/uwsgi;
	scgi_temp_path $run/scgi;
	server {
		listen 127.0.0.1:$port;
		root $site;
		location / {
			fastcgi_pass 127.0.0.1:$fcgi_port;
			include /etc/nginx/fastcgi_params;
			fastcgi_index Default.aspx;
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_param PATH_INFO "";
		}
	}
}
CONF

fastcgi-mono-server4 /applications=/:$site/ /socket=tcp:127.0.0.1:$fcgi_port > "$run/fastcgi.log" 2>&1 &
fcgi_pid=$!
nginx -c "$run/nginx.conf" &
nginx_pid=$!
trap 'kill $nginx_pid $fcgi_pid 2>/dev/null; wait $nginx_pid $fcgi_pid 2>/dev/null; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
echo "Serving http://127.0.0.1:$port/Default.aspx"
wait $fcgi_pid $nginx_pid
