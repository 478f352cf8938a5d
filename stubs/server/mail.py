#!/usr/bin/python3
# Stand-in for the radmon.org alert mail server (SMTP submission on port 587
# with STARTTLS and AUTH), which cannot be reached here. It listens on
# 127.0.0.1:587, accepts any login after STARTTLS and stores each message it
# is given as one .eml file in /srv/radlog/mail/.
import os
import ssl
import threading
import time

from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult, LoginPassword

MAIL = "/srv/radlog/mail"
CERT = "/srv/radlog/ca/server.crt"
KEY = "/srv/radlog/ca/server.key"


def accept_any(server, session, envelope, mechanism, auth_data):
    return AuthResult(success=True, auth_data=auth_data)


class SaveHandler:
    count = 0

    async def handle_DATA(self, server, session, envelope):
        SaveHandler.count += 1
        login = session.auth_data.login.decode() if isinstance(session.auth_data, LoginPassword) else ""
        head = "X-Envelope-From: %s\r\nX-Envelope-To: %s\r\nX-Auth-Login: %s\r\n" % (
            envelope.mail_from, ", ".join(envelope.rcpt_tos), login)
        name = os.path.join(MAIL, "%s-%d-%d.eml" % (time.strftime("%Y%m%dT%H%M%S"), os.getpid(), SaveHandler.count))
        with open(name + ".tmp", "wb") as f:
            f.write(head.encode() + envelope.original_content)
        os.rename(name + ".tmp", name)
        return "250 OK message accepted"


def main():
    os.makedirs(MAIL, exist_ok=True)
    ctx = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    ctx.load_cert_chain(CERT, KEY)
    # Mono's SmtpClient asks for SslProtocols.Default (TLS 1.0 only) after
    # STARTTLS; OpenSSL 3 allows TLS 1.0 only at security level 0.
    ctx.minimum_version = ssl.TLSVersion.TLSv1
    ctx.set_ciphers("DEFAULT:@SECLEVEL=0")
    controller = Controller(SaveHandler(), hostname="127.0.0.1", port=587, server_hostname="radmon.org",
                            tls_context=ctx, require_starttls=True, auth_require_tls=True,
                            authenticator=accept_any)
    controller.start()
    threading.Event().wait()


if __name__ == "__main__":
    main()
