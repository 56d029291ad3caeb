#!/bin/sh
# Serves src/ on http://127.0.0.1:8080 through nginx and Mono's FastCGI server.
cd "$(dirname "$0")"
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 &
fastcgi=$!
nginx -c "$PWD/nginx.conf"
kill $fastcgi
