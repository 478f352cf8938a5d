#!/usr/bin/python3
# Stand-in for the monitoring web site (radmon.org, radiation-monitor.example,
# shared-data.example), which cannot be reached here. It serves radmon.php,
# service.php, /Shared/<path> and a home page over HTTPS on 127.0.0.1:443,
# keeping its state in files under /srv/radlog/web.
import html
import http.server
import os
import ssl
import threading
import urllib.parse
from datetime import datetime, timedelta, timezone

WEB = "/srv/radlog/web"
SHARED = "/srv/radlog/shared"
CERT = "/srv/radlog/ca/server.crt"
KEY = "/srv/radlog/ca/server.key"
lock = threading.Lock()


def now():
    return datetime.now(timezone.utc).replace(microsecond=0)


def read_lines(path):
    try:
        with open(path, encoding="utf-8") as f:
            return [l.rstrip("\n") for l in f if l.strip()]
    except FileNotFoundError:
        return []


def write_lines(path, lines):
    with open(path, "w", encoding="utf-8") as f:
        f.writelines(l + "\n" for l in lines)


def append_line(path, line):
    with open(path, "a", encoding="utf-8") as f:
        f.write(line + "\n")


def account_ok(user, password):
    for line in read_lines(os.path.join(WEB, "accounts.txt")):
        u, _, p = line.partition(":")
        if u == user and p == password:
            return True
    return False


def load_settings(user):
    s = {}
    for line in read_lines(os.path.join(WEB, user, "settings.txt")):
        k, _, v = line.partition("=")
        s[k] = v
    return s


def save_settings(user, **values):
    s = load_settings(user)
    for k, v in values.items():
        s[k] = v.replace("\r", " ").replace("\n", " ")
    write_lines(os.path.join(WEB, user, "settings.txt"), [k + "=" + v for k, v in s.items()])


def delete_recent(path, hours, above=None):
    # Remove lines "utc-iso, value, unit" stamped within the last `hours`
    # hours (and, if `above` is given, only those whose value exceeds it).
    since = now() - timedelta(hours=hours)
    keep = []
    for line in read_lines(path):
        parts = [p.strip() for p in line.split(",")]
        recent = datetime.fromisoformat(parts[0]) >= since
        if recent and (above is None or float(parts[1]) > above):
            continue
        keep.append(line)
    write_lines(path, keep)


def radmon(q):
    user, password, function = q.get("user", ""), q.get("password", ""), q.get("function", "")
    good = account_ok(user, password)
    if function == "checkuser":
        return "OK" if good else "Incorrect username or password"
    if not good:
        return "Incorrect login"
    d = os.path.join(WEB, user)
    os.makedirs(d, exist_ok=True)
    try:
        if function == "submit":
            value = float(q["value"])
            line = "%s, %s, %s" % (now().isoformat(), q["value"], q.get("unit", "CPM"))
            append_line(os.path.join(d, "readings.txt"), line)
            alert = load_settings(user).get("alert")
            if alert and value > float(alert):
                append_line(os.path.join(d, "alerts.txt"), line)
        elif function == "setwarnalert":
            float(q["warn"]), float(q["alert"])
            save_settings(user, warn=q["warn"], alert=q["alert"])
        elif function == "updatedescription":
            save_settings(user, description=q["description"])
        elif function == "updatelocation":
            save_settings(user, location=q["location"])
        elif function == "setconversionfactor":
            float(q["value"])
            save_settings(user, conversion=q["value"])
        elif function == "setlatitudelongitude":
            float(q["latitude"]), float(q["longitude"])
            save_settings(user, lat=q["latitude"], lon=q["longitude"])
        elif function == "deleteuserdatahours":
            delete_recent(os.path.join(d, "readings.txt"), float(q["hours"]))
        elif function == "deleteuseralerthours":
            delete_recent(os.path.join(d, "alerts.txt"), float(q["hours"]))
        elif function == "deleteuserdatahoursabove":
            delete_recent(os.path.join(d, "readings.txt"), float(q["hours"]), float(q["cpm"]))
        else:
            return "Unknown function"
    except (KeyError, ValueError):
        return "Missing or invalid parameter"
    return "OK"


def service(q):
    if q.get("function") != "isdonator":
        return "Unknown function"
    # The donation stand-in answers unpaid, always.
    return "Lite" if account_ok(q.get("user", ""), q.get("password", "")) else "Incorrect"


def home():
    rows = []
    for line in read_lines(os.path.join(WEB, "accounts.txt")):
        user = line.partition(":")[0]
        s = load_settings(user)
        readings = read_lines(os.path.join(WEB, user, "readings.txt"))
        last = readings[-1] if readings else "no readings"
        rows.append("<tr><td>%s</td><td>%s</td><td>%s, %s</td><td>%s</td></tr>" % tuple(
            html.escape(x) for x in (user, s.get("location", ""), s.get("lat", ""), s.get("lon", ""), last)))
    return ("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>Radiation monitoring map</title></head>"
            "<body><h1>Radiation monitoring stations</h1><table border=\"1\">"
            "<tr><th>Station</th><th>Location</th><th>Lat, Lon</th><th>Last reading (UTC, value, unit)</th></tr>"
            + "".join(rows) + "</table></body></html>")


class Handler(http.server.BaseHTTPRequestHandler):
    timeout = 30

    def reply(self, code, body, ctype="text/plain; charset=utf-8"):
        if isinstance(body, str):
            body = body.encode("utf-8")
        self.send_response(code)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        url = urllib.parse.urlsplit(self.path)
        q = dict(urllib.parse.parse_qsl(url.query, keep_blank_values=True))
        path = urllib.parse.unquote(url.path)
        if path in ("/radmon.php", "/service.php"):
            with lock:
                append_line(os.path.join(WEB, "requests.log"), url.query)
                answer = radmon(q) if path == "/radmon.php" else service(q)
            self.reply(200, answer)
        elif path.startswith("/Shared/"):
            rel = path[len("/Shared/"):]
            f = os.path.join(SHARED, rel)
            if ".." in rel.split("/") or not os.path.isfile(f):
                self.reply(404, "Not found")
                return
            ctype = "application/xml" if f.endswith(".xml") else "text/plain; charset=utf-8"
            with open(f, "rb") as fh:
                self.reply(200, fh.read(), ctype)
        elif path in ("/", "/index.html"):
            with lock:
                page = home()
            self.reply(200, page, "text/html; charset=utf-8")
        else:
            self.reply(404, "Not found")


class Server(http.server.ThreadingHTTPServer):
    # The TLS handshake is done in each connection's own thread.
    def finish_request(self, request, client_address):
        request.settimeout(30)
        super().finish_request(self.ctx.wrap_socket(request, server_side=True), client_address)


def main():
    os.makedirs(WEB, exist_ok=True)
    server = Server(("127.0.0.1", 443), Handler)
    server.ctx = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    server.ctx.load_cert_chain(CERT, KEY)
    server.serve_forever()


if __name__ == "__main__":
    main()
