#!/usr/bin/python3
# Stand-in for a Geiger counter or GPS receiver on a serial port (the machine
# has none): it owns the master side of a pseudo-terminal, links the slave to
# LINK (e.g. /dev/ttyUSB90) and plays the device there until killed.
#
# Usage: device.py LINK MODE [values...]
#   mygeiger CPM [period_s]    "CPM,uSv/h\r\n" every period (default 1 s)
#   mightyohm CPM [period_s]   "CPS, n, CPM, m, uSv/hr, x.xx, SLOW\r\n" every period
#   gq CPM                     answers each "<GETCPM>>" with the CPM as 2 bytes, MSB first
#   pulses N_PER_SECOND        N bytes (0x55) per second, spread over the second
#   nmea LAT LON [period_s]    $GPGGA and $GPRMC with that position every period
# Prints LINK on stdout once the link exists; removes it on SIGTERM/SIGINT (after
# SIGKILL it dangles until the next run on that LINK replaces it). Data is sent only while a program
# has the port open, so nothing stale waits in the port when it is opened.
# Programs under Mono need LD_PRELOAD=libptyioctl.so (beside this file) to open it.
import datetime
import os
import select
import signal
import struct
import sys
import termios
import time
import tty


def nmea_sentence(body):
    cs = 0
    for c in body.encode('ascii'):
        cs ^= c
    return '$%s*%02X\r\n' % (body, cs)


def nmea_coord(value, degree_digits, pos, neg):
    # DDMM.mmmm / DDDMM.mmmm from decimal degrees
    units = round(abs(value) * 60 * 10000)  # 1/10000 minute
    deg, rest = divmod(units, 60 * 10000)
    text = '%0*d%02d.%04d' % (degree_digits, deg, rest // 10000, rest % 10000)
    return text, (pos if value >= 0 else neg)


def nmea_lines(lat, lon):
    now = datetime.datetime.now(datetime.timezone.utc)
    hms = now.strftime('%H%M%S') + '.%02d' % (now.microsecond // 10000)
    la, ns = nmea_coord(lat, 2, 'N', 'S')
    lo, ew = nmea_coord(lon, 3, 'E', 'W')
    gga = 'GPGGA,%s,%s,%s,%s,%s,1,08,0.9,100.0,M,47.0,M,,' % (hms, la, ns, lo, ew)
    rmc = 'GPRMC,%s,A,%s,%s,%s,%s,0.0,0.0,%s,,' % (hms, la, ns, lo, ew, now.strftime('%d%m%y'))
    return (nmea_sentence(gga) + nmea_sentence(rmc)).encode('ascii')


def main():
    link, mode, vals = sys.argv[1], sys.argv[2], sys.argv[3:]

    if mode in ('mygeiger', 'mightyohm'):
        cpm = int(vals[0])
        period = float(vals[1]) if len(vals) > 1 else 1.0
        usv = cpm * 0.0057
        if mode == 'mygeiger':
            line = '%d,%.2f\r\n' % (cpm, usv)
        else:
            line = 'CPS, %d, CPM, %d, uSv/hr, %.2f, SLOW\r\n' % (round(cpm / 60), cpm, usv)
        make = lambda: line.encode('ascii')
    elif mode == 'nmea':
        lat, lon = float(vals[0]), float(vals[1])
        period = float(vals[2]) if len(vals) > 2 else 1.0
        make = lambda: nmea_lines(lat, lon)
    elif mode == 'gq':
        reply = struct.pack('>H', int(vals[0]))
        period = None
    elif mode == 'pulses':
        rate = float(vals[0])
        period = None
    else:
        sys.exit('unknown mode ' + mode)

    master, slave = os.openpty()
    slave_name = os.ttyname(slave)
    tty.setraw(slave)  # no echo or CR/LF mapping even before the program sets the port up
    os.close(slave)  # the master now reports POLLHUP until a program opens the port
    os.set_blocking(master, False)
    if os.path.lexists(link):
        os.unlink(link)
    os.symlink(slave_name, link)

    signal.signal(signal.SIGTERM, lambda *a: sys.exit(0))
    print(link, flush=True)

    poller = select.poll()
    poller.register(master, select.POLLIN)
    received = b''
    opened = False
    next_send = 0.0   # line modes
    start = sent = 0  # pulses mode
    try:
        while True:
            now = time.monotonic()
            timeout = 0.1  # gq: woken by requests; poll always wakes on POLLHUP
            if not opened:
                timeout = 0
            elif period is not None:
                timeout = max(0.0, next_send - now)
            elif mode == 'pulses' and rate > 0:
                timeout = max(0.0, start + (sent + 1) / rate - now)
            events = poller.poll(timeout * 1000)
            flags = events[0][1] if events else 0

            if flags & select.POLLHUP:  # no program has the port open
                if opened:  # it has just closed it: drop what it left unread
                    fd = os.open(slave_name, os.O_RDWR | os.O_NOCTTY)
                    termios.tcflush(fd, termios.TCIFLUSH)
                    os.close(fd)
                    opened = False
                time.sleep(0.02)
                continue
            now = time.monotonic()
            if not opened:  # a program has just opened the port
                opened = True
                next_send = now
                start, sent = now, 0
                received = b''

            out = b''
            if flags & select.POLLIN:
                try:
                    received += os.read(master, 4096)
                except (BlockingIOError, OSError):
                    pass
                if mode == 'gq':
                    while b'<GETCPM>>' in received:
                        received = received.split(b'<GETCPM>>', 1)[1]
                        out += reply
                received = received[-16:]
            if period is not None and now >= next_send:
                out += make()
                next_send += period
                if next_send < now:
                    next_send = now + period
            if mode == 'pulses':
                due = int((now - start) * rate)
                out += b'\x55' * (due - sent)
                sent = due
            if out:
                try:
                    os.write(master, out)
                except (BlockingIOError, OSError):
                    pass  # port not being read: drop, as a real line would
    finally:
        if os.path.islink(link) and os.readlink(link) == slave_name:
            os.unlink(link)


if __name__ == '__main__':
    main()
