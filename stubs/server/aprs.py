#!/usr/bin/python3
# Stand-in for an APRS-IS server, which cannot be reached here. It listens on
# 127.0.0.1:14580, answers the login line with a verified/unverified logresp
# (checking the passcode computed from the callsign) and appends every line
# received after the login to /srv/radlog/aprs/packets.txt.
import os
import socketserver
import threading

PACKETS = "/srv/radlog/aprs/packets.txt"
lock = threading.Lock()


def passcode(callsign):
    # The public APRS-IS passcode hash of the callsign without its SSID.
    call = callsign.split("-")[0].upper()[:10]
    h = 0x73E2
    for i in range(0, len(call), 2):
        h ^= ord(call[i]) << 8
        if i + 1 < len(call):
            h ^= ord(call[i + 1])
    return h & 0x7FFF


class Handler(socketserver.StreamRequestHandler):
    timeout = 600

    def handle(self):
        self.wfile.write(b"# stand-in aprs server\r\n")
        words = self.rfile.readline().decode("utf-8", "replace").split()
        if len(words) < 2 or words[0] != "user":
            return
        call = words[1]
        key = words[words.index("pass") + 1] if "pass" in words[:-1] else ""
        verified = key.lstrip("-").isdigit() and int(key) == passcode(call)
        self.wfile.write(("# logresp %s %s, server STANDIN\r\n" % (
            call, "verified" if verified else "unverified")).encode())
        for raw in self.rfile:
            line = raw.decode("utf-8", "replace").rstrip("\r\n")
            with lock, open(PACKETS, "a", encoding="utf-8") as f:
                f.write(line + "\n")


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


if __name__ == "__main__":
    os.makedirs(os.path.dirname(PACKETS), exist_ok=True)
    Server(("127.0.0.1", 14580), Handler).serve_forever()
