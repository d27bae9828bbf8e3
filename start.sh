#!/bin/sh
# Builds the screen, creates web/App_Data/UID02111A.db from db/schema.sql when it is missing, and
# serves http://127.0.0.1:8080/UID02111A.aspx: fastcgi-mono-server4 on 127.0.0.1:9000 behind nginx.
set -e
cd "$(dirname "$0")"
ROOT=$(pwd)
RUN=/tmp/uid02111a
dotnet build src/UID02111A.csproj
mkdir -p web/App_Data "$RUN"
[ -f web/App_Data/UID02111A.db ] || python3 -c 'import sqlite3, sys; sqlite3.connect(sys.argv[1]).executescript(open(sys.argv[2]).read())' web/App_Data/UID02111A.db db/schema.sql
cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
	access_log $RUN/nginx-access.log;
	server {
		listen 127.0.0.1:8080;
		location / {
			include /etc/nginx/fastcgi_params;
			fastcgi_param SCRIPT_FILENAME $ROOT/web\$fastcgi_script_name;
			fastcgi_param PATH_INFO "";
			fastcgi_pass 127.0.0.1:9000;
		}
	}
}
CONF
nohup fastcgi-mono-server4 /applications=/:"$ROOT/web" /socket=tcp:127.0.0.1:9000 > "$RUN/fastcgi.log" 2>&1 &
nginx -p "$RUN" -c "$RUN/nginx.conf"
echo "Serving http://127.0.0.1:8080/UID02111A.aspx (sign in with: python3 stubs/signin.py ADMIN)"
