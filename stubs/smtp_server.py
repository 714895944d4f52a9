# Stand-in for the user's own mail server: a small SMTP server on 127.0.0.1 for trying and testing
# the program's mail. The work is done by Debian's python3-aiosmtpd; this script only starts it with
# AUTH offered without TLS, accepts the one login and password it is given, and writes each message
# it receives to a numbered .eml file in the folder it is given.
# Usage: /usr/bin/python3 stubs/smtp_server.py PORT LOGIN PASSWORD FOLDER
import os
import sys
import time

from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult, LoginPassword

port, login, password, folder = int(sys.argv[1]), sys.argv[2], sys.argv[3], sys.argv[4]
os.makedirs(folder, exist_ok=True)


def authenticator(server, session, envelope, mechanism, auth_data):
    ok = isinstance(auth_data, LoginPassword) and auth_data.login.decode() == login \
        and auth_data.password.decode() == password
    return AuthResult(success=ok, handled=False)


class SaveHandler:
    async def handle_DATA(self, server, session, envelope):
        name = os.path.join(folder, "%d-%d.eml" % (time.time() * 1000, len(os.listdir(folder))))
        with open(name, "wb") as f:
            f.write(envelope.original_content or envelope.content)
        return "250 Message accepted for delivery"


controller = Controller(SaveHandler(), hostname="127.0.0.1", port=port,
                        authenticator=authenticator, auth_require_tls=False)
controller.start()
print("SMTP server on 127.0.0.1:%d, saving to %s" % (port, folder), flush=True)
try:
    while True:
        time.sleep(3600)
except KeyboardInterrupt:
    controller.stop()
