"""Mail server stand-in (part of the Windows-PC stand-in, stubs/windows-pc.sh), not of the suite.

Listens on 127.0.0.1:587 as smtp.gmail.com, with STARTTLS and a self-signed certificate, and
writes each message it receives, as it came, into the folder given as its argument (1.eml,
2.eml, ...). It offers no AUTH, so the client's placeholder credentials are never sent.
Usage: python3 smtp-server.py FOLDER CERT.pem KEY.pem
"""
import os
import ssl
import sys
import time

from aiosmtpd.controller import Controller


class SaveMessages:
    def __init__(self, folder):
        self.folder = folder

    async def handle_DATA(self, server, session, envelope):
        count = len(os.listdir(self.folder)) + 1
        path = os.path.join(self.folder, "%d.eml" % count)
        with open(path + ".part", "wb") as f:
            f.write(envelope.original_content)
        os.rename(path + ".part", path)
        return "250 OK"


def main():
    folder, cert, key = sys.argv[1:4]
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.minimum_version = ssl.TLSVersion.TLSv1
    context.set_ciphers("DEFAULT:@SECLEVEL=0")
    context.load_cert_chain(cert, key)
    controller = Controller(SaveMessages(folder), hostname="127.0.0.1", port=587,
                            server_hostname="smtp.gmail.com", tls_context=context,
                            require_starttls=False, auth_exclude_mechanism=["LOGIN", "PLAIN"])
    controller.start()
    while True:
        time.sleep(3600)


if __name__ == "__main__":
    main()
