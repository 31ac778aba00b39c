# Stand-in for the mail server (SMTP): an aiosmtpd server on 127.0.0.1:587 with STARTTLS
# and a login, that prints each mail it gets. Run with Debian's /usr/bin/python3.
# Usage: smtp_server.py CERT KEY USER PASSWORD
import ssl, sys, time
from aiosmtpd.controller import Controller
from aiosmtpd.smtp import SMTP, AuthResult, LoginPassword

cert, key, user, password = sys.argv[1:5]
# the program's mail bodies are HTML on one line, longer than RFC 5321's 1000: take them as a mail server does
SMTP.line_length_limit = 1 << 20


class PrintHandler:
    async def handle_DATA(self, server, session, envelope):
        print("MAIL FROM:", envelope.mail_from, "TO:", ", ".join(envelope.rcpt_tos))
        print(envelope.content.decode("utf-8", "replace"), flush=True)
        return "250 OK"


def authenticate(server, session, envelope, mechanism, auth_data):
    ok = isinstance(auth_data, LoginPassword) and auth_data.login.decode() == user and auth_data.password.decode() == password
    return AuthResult(success=ok)


context = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
context.set_ciphers("DEFAULT@SECLEVEL=0")
context.load_cert_chain(cert, key)
controller = Controller(PrintHandler(), hostname="127.0.0.1", port=587, tls_context=context,
                        require_starttls=True, authenticator=authenticate, auth_require_tls=True)
controller.start()
print("SMTP stand-in listening on 127.0.0.1:587", flush=True)
while True:
    time.sleep(3600)
