#!/bin/bash
# Sets up the stand-ins for the outside servers the program talks to (the
# monitoring web site under three host names, its alert mail server and an
# APRS-IS server), none of which can be reached here. Idempotent: run as root.
set -e
HERE="$(cd "$(dirname "$0")" && pwd)"
CA=/srv/radlog/ca
RUN=/tmp/radlog-server

# Packages.
need=()
for p in openssl ca-certificates ca-certificates-mono python3-aiosmtpd; do
    dpkg -s "$p" >/dev/null 2>&1 || need+=("$p")
done
if [ ${#need[@]} -gt 0 ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi

# CA and server certificate (made once).
mkdir -p "$CA" /srv/radlog/web /srv/radlog/shared /srv/radlog/mail /srv/radlog/aprs "$RUN"
if [ ! -f "$CA/ca.crt" ]; then
    openssl req -x509 -newkey rsa:2048 -nodes -sha256 -days 3650 \
        -keyout "$CA/ca.key" -out "$CA/ca.crt" -subj "/CN=RadLog stand-in test CA" \
        -addext "basicConstraints=critical,CA:true" -addext "keyUsage=critical,keyCertSign,cRLSign" 2>/dev/null
    rm -f "$CA/server.crt"
fi
if [ ! -f "$CA/server.crt" ]; then
    openssl req -newkey rsa:2048 -nodes -sha256 -keyout "$CA/server.key" -out "$CA/server.csr" \
        -subj "/CN=radmon.org" 2>/dev/null
    printf '%s\n' "basicConstraints=CA:false" "keyUsage=critical,digitalSignature,keyEncipherment" \
        "extendedKeyUsage=serverAuth" \
        "subjectAltName=DNS:radmon.org,DNS:radiation-monitor.example,DNS:shared-data.example,DNS:localhost,IP:127.0.0.1" \
        > "$CA/server.ext"
    openssl x509 -req -in "$CA/server.csr" -CA "$CA/ca.crt" -CAkey "$CA/ca.key" -CAcreateserial \
        -days 3650 -sha256 -extfile "$CA/server.ext" -out "$CA/server.crt" 2>/dev/null
fi

# Trust the CA (system store, then Mono's store).
if ! cmp -s "$CA/ca.crt" /usr/local/share/ca-certificates/radlog-standin-ca.crt; then
    cp "$CA/ca.crt" /usr/local/share/ca-certificates/radlog-standin-ca.crt
    update-ca-certificates >/dev/null 2>&1
    cert-sync --quiet /etc/ssl/certs/ca-certificates.crt >/dev/null 2>&1
fi

# Host names.
for h in radmon.org radiation-monitor.example shared-data.example; do
    if ! grep -Eq "^127\.0\.0\.1([[:space:]].*)?[[:space:]]$h([[:space:]]|$)" /etc/hosts; then
        echo "127.0.0.1 radmon.org radiation-monitor.example shared-data.example" >> /etc/hosts
        break
    fi
done

# The test account.
touch /srv/radlog/web/accounts.txt
grep -qx 'teststation:testpass' /srv/radlog/web/accounts.txt || echo 'teststation:testpass' >> /srv/radlog/web/accounts.txt

# (Re)start the three servers.
listening() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
for s in web:443 mail:587 aprs:14580; do
    name=${s%%:*}; port=${s##*:}
    if [ -f "$RUN/$name.pid" ]; then
        kill "$(cat "$RUN/$name.pid")" 2>/dev/null || true
        for i in $(seq 50); do listening "$port" || break; sleep 0.1; done
    fi
    setsid nohup /usr/bin/python3 "$HERE/$name.py" > "/tmp/radlog-$name.log" 2>&1 < /dev/null &
    echo $! > "$RUN/$name.pid"
done
for s in web:443 mail:587 aprs:14580; do
    name=${s%%:*}; port=${s##*:}
    for i in $(seq 100); do listening "$port" && break; sleep 0.1; done
    listening "$port" || { echo "server stand-in $name did not start; see /tmp/radlog-$name.log" >&2; exit 1; }
done
echo "server stand-ins listening: https 127.0.0.1:443, smtp 127.0.0.1:587, aprs 127.0.0.1:14580"
