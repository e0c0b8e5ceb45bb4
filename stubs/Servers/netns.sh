#!/usr/bin/env bash
# Stand-in network for the server stand-ins: a network namespace that is a separate test host for the app, so that the
# app's local-host check (CIdConnection skips a proxy on this device) lets it connect. Idempotent; needs root (or
# CAP_NET_ADMIN). The host side is 10.77.0.1/24 on veth mobile-host, the namespace side 10.77.0.2/24 on veth mobile-ns.
# Usage: stubs/Servers/netns.sh [NAMESPACE]   (default mobile-standins; prints the namespace-side address)
set -euo pipefail
# (grep without -q below: -q stops reading early, and pipefail would count the writer's broken pipe as a failure)
ns=${1:-mobile-standins}
host_if=mobile-host
ns_if=mobile-ns
host_addr=10.77.0.1/24
ns_addr=10.77.0.2/24

ip netns list | grep -w "^$ns" >/dev/null || ip netns add "$ns"
if ! ip link show "$host_if" >/dev/null 2>&1 || ! ip -n "$ns" link show "$ns_if" >/dev/null 2>&1; then
	ip link del "$host_if" >/dev/null 2>&1 || true
	ip -n "$ns" link del "$ns_if" >/dev/null 2>&1 || true
	ip link add "$host_if" type veth peer name "$ns_if"
	ip link set "$ns_if" netns "$ns"
fi
ip addr show dev "$host_if" | grep "inet ${host_addr%/*}/" >/dev/null || ip addr add "$host_addr" dev "$host_if"
ip link set "$host_if" up
ip -n "$ns" addr show dev "$ns_if" | grep "inet ${ns_addr%/*}/" >/dev/null || ip -n "$ns" addr add "$ns_addr" dev "$ns_if"
ip -n "$ns" link set "$ns_if" up
ip -n "$ns" link set lo up
echo "${ns_addr%/*}"
