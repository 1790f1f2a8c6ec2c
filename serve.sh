#!/bin/bash
# Builds the pages, then serves src/ at http://127.0.0.1:${PORT:-8080}/ through nginx and
# Debian's fastcgi-mono-server4 on the next port. Ctrl-C stops both.
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8080}
dotnet build src/CacheDemos.csproj -nologo -v q
dir=$(mktemp -d)
cat > "$dir/nginx.conf" <<CONF
daemon off;
pid $dir/nginx.pid;
error_log stderr;
events {}
http {
  access_log off;
  client_body_temp_path $dir;
  fastcgi_temp_path $dir;
  server {
    listen 127.0.0.1:$PORT;
    location / {
      include /etc/nginx/fastcgi.conf;
      fastcgi_pass 127.0.0.1:$((PORT + 1));
    }
  }
}
CONF
fastcgi-mono-server4 --applications=/:"$PWD/src" --socket=tcp:127.0.0.1:$((PORT + 1)) &
trap 'kill $! 2>/dev/null; rm -rf "$dir"' EXIT
nginx -c "$dir/nginx.conf"
