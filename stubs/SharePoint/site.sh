#!/usr/bin/env bash
# Stand-in SharePoint site (stubs/SharePoint): starts or stops the site host on 127.0.0.1:PORT,
# serving the farm that SITEFILE describes (see example-site.xml) from the site folder
# ${SPSITE_DIR:-/tmp/spsite-PORT}. Needs the build (bin/ at the repository root).
#   site.sh start PORT SITEFILE     site.sh stop PORT
set -euo pipefail
bin="$(cd "$(dirname "$0")/../../bin" && pwd)"
port=${2:?usage: site.sh start PORT SITEFILE | stop PORT}
dir=${SPSITE_DIR:-/tmp/spsite-$port}
case $1 in
start)
	file=$(realpath "${3:?usage: site.sh start PORT SITEFILE}")
	mkdir -p "$dir/_vti_bin" "$dir/bin"
	# QsSPProvider deployed as the console copies it: the .asmx into _vti_bin, its assembly into the
	# bin; with its map of netapi32 to the native stand-in, found on the library path.
	cp "$bin/Packages/QsSPProvider.asmx" "$dir/_vti_bin/"
	cp "$bin/Packages/QsSPProvider.dll" "$bin/Packages/QsSPProvider.dll.config" "$dir/bin/"
	LD_LIBRARY_PATH="$bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}" \
		setsid mono "$bin/SharePointSite.exe" "$port" "$file" "$dir" > "$dir/site.log" 2>&1 < /dev/null &
	echo $! > "$dir/site.pid"
	for _ in $(seq 300); do
		grep -q '^ready' "$dir/site.log" && exit 0
		kill -0 "$(cat "$dir/site.pid")" 2> /dev/null || break
		sleep 0.1
	done
	cat "$dir/site.log" >&2
	exit 1
	;;
stop)
	kill "$(cat "$dir/site.pid")"
	rm -f "$dir/site.pid"
	;;
*)
	echo "usage: site.sh start PORT SITEFILE | stop PORT" >&2
	exit 2
	;;
esac
