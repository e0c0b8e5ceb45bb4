#!/usr/bin/env bash
# Starts the server stand-ins in their network namespace and the app on the host stand-in (README "Start").
# Usage (as root, for the namespace): bash stubs/Host/start.sh [EMAIL PASSWORD] [more host options]
# Without EMAIL PASSWORD the login screen waits; the host prints the view tree whenever it changes.
set -euo pipefail
cd "$(dirname "$0")/../.."
bash stubs/Servers/netns.sh >/dev/null
address=10.77.0.2
cert=$(mktemp -d)/standins-cert.pem
dotnet build -v:q -nologo stubs/Servers/Servers.csproj
dotnet build -v:q -nologo stubs/Host/Host.csproj
ip netns exec mobile-standins dotnet run --no-build --project stubs/Servers -- \
	--listen $address:5034 --plist-listen $address:8443 --public-host $address --cert-out "$cert" &
servers=$!
trap 'kill $servers 2>/dev/null' EXIT
until [ -s "$cert" ]; do kill -0 $servers 2>/dev/null || { echo "the server stand-ins did not start" >&2; exit 1; }; sleep 1; done
login=()
if [ $# -ge 2 ]; then login=(--login "$1" "$2"); shift 2; fi
export MOBILE_SERVER_PLIST_URL=https://$address:8443/cs/broker/plist MOBILE_CID_PLIST_URL=https://$address:8443/cid/broker/plist
export MOBILE_KNOWN_SERVERS=$address ANDROID_DATA_DIR=${ANDROID_DATA_DIR:-$(mktemp -d)}
dotnet run --no-build --project stubs/Host -- --trust "$cert" "${login[@]}" "$@"
