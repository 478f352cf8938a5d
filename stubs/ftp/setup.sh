#!/bin/bash
# Stand-in for the outside FTP/SFTP servers the program uploads to (the user's own
# server on ports 21/22, the radmon shared-data server on port 28189), which can't
# be had here. Installs proftpd, makes accounts/keys, (re)starts it on 127.0.0.1.
set -e
HERE="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
CONF=/srv/radlog/ftpconf
PIDF=/tmp/radlog-proftpd/proftpd.pid

# Packages (the system proftpd that the postinst may start is stopped and disabled below).
if ! dpkg -s proftpd-core proftpd-mod-crypto openssh-client >/dev/null 2>&1; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq proftpd-core proftpd-mod-crypto openssh-client >/tmp/radlog-ftp-apt.log 2>&1
fi
if [ -f /run/proftpd.pid ]; then
    /etc/init.d/proftpd stop >/dev/null 2>&1 || true
fi
update-rc.d proftpd disable >/dev/null 2>&1 || true

# Account that owns the folders.
id radlogftp >/dev/null 2>&1 || useradd -r -M -d /srv/radlog -s /usr/sbin/nologin radlogftp
U=$(id -u radlogftp); G=$(id -g radlogftp)
mkdir -p /srv/radlog/ftp/ftpuser /srv/radlog/shared "$CONF" /tmp/radlog-proftpd
chmod 755 /tmp/radlog-proftpd
chown radlogftp:radlogftp /srv/radlog/ftp/ftpuser /srv/radlog/shared
chmod 755 /srv/radlog /srv/radlog/ftp /srv/radlog/ftp/ftpuser /srv/radlog/shared

# Host key and password files.
[ -f "$CONF/hostkey_rsa" ] || ssh-keygen -q -m PEM -t rsa -b 2048 -N '' -f "$CONF/hostkey_rsa"
chmod 600 "$CONF/hostkey_rsa"
rm -f "$CONF/ftpuser.passwd" "$CONF/shared.passwd" "$CONF/group"
echo ftppass | ftpasswd --passwd --file "$CONF/ftpuser.passwd" --name ftpuser --uid "$U" --gid "$G" \
    --home /srv/radlog/ftp/ftpuser --shell /bin/false --stdin >/dev/null 2>&1
echo sharedpass | ftpasswd --passwd --file "$CONF/shared.passwd" --name shared --uid "$U" --gid "$G" \
    --home /srv/radlog/shared --shell /bin/false --stdin >/dev/null 2>&1
echo "radlogftp:x:$G:" > "$CONF/group"
chmod 600 "$CONF/ftpuser.passwd" "$CONF/shared.passwd"

# Stop our previous instance, if any.
if [ -f "$PIDF" ] && kill -0 "$(cat "$PIDF")" 2>/dev/null; then
    OLD=$(cat "$PIDF")
    kill "$OLD"
    for i in $(seq 50); do kill -0 "$OLD" 2>/dev/null || break; sleep 0.2; done
fi
for p in 21 22 28189; do
    if ss -ltnH "sport = :$p" | grep -q .; then
        echo "ftp stand-in: port $p is already in use:" >&2; ss -ltnp "sport = :$p" >&2; exit 1
    fi
done

proftpd -t -c "$HERE/proftpd.conf" >/tmp/radlog-proftpd/proftpd-check.log 2>&1 || { cat /tmp/radlog-proftpd/proftpd-check.log >&2; exit 1; }
setsid nohup proftpd -n -c "$HERE/proftpd.conf" >/tmp/radlog-proftpd/proftpd.out 2>&1 < /dev/null &

for i in $(seq 100); do
    n=0
    for p in 21 22 28189; do ss -ltnH "sport = :$p" | grep -q . && n=$((n+1)); done
    [ $n -eq 3 ] && { echo "ftp stand-in: listening on 127.0.0.1:21 (FTP), :22 and :28189 (SFTP)"; exit 0; }
    sleep 0.2
done
echo "ftp stand-in: proftpd did not start, see /tmp/radlog-proftpd/" >&2
exit 1
