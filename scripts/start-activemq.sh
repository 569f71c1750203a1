#!/usr/bin/env bash
# Installs Debian's ActiveMQ broker when it is missing and starts it with scripts/activemq.xml:
# openwire on 127.0.0.1:61616 and stomp on 127.0.0.1:61613.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
if ! command -v activemq >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y activemq
fi
if ! (exec 3<>/dev/tcp/127.0.0.1/61613) 2>/dev/null; then
    ACTIVEMQ_USER=root ACTIVEMQ_CONF="$here" activemq start "xbean:file:$here/activemq.xml"
    for i in $(seq 1 60); do
        (exec 3<>/dev/tcp/127.0.0.1/61613) 2>/dev/null && break
        sleep 1
    done
fi
(exec 3<>/dev/tcp/127.0.0.1/61613) 2>/dev/null || { echo "ActiveMQ did not start" >&2; exit 1; }
