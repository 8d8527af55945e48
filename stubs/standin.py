"""Shared plumbing of the HTTPS stand-ins in this folder: a threaded server with the stand-in
certificate from run/ (made by setup.sh) and a handler that dispatches to route functions."""
import json
import os
import re
import ssl
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

HERE = os.path.dirname(os.path.abspath(__file__))
LOCK = threading.Lock()


class Reply(Exception):
    """Raised by a route to answer at once with a status and a JSON body."""

    def __init__(self, status, body=None):
        super().__init__(status)
        self.status, self.body = status, body


def load(name):
    with open(os.path.join(HERE, name), encoding="utf-8") as f:
        return json.load(f)


def serve(port, routes, prefix=""):
    """routes: list of (method, regex over the path without prefix, function(request, *groups))."""

    class Handler(BaseHTTPRequestHandler):
        protocol_version = "HTTP/1.1"

        def log_message(self, fmt, *args):
            print("%s %s" % (self.address_string(), fmt % args), flush=True)

        def handle_one(self):
            url = urlparse(self.path)
            path = re.sub("/+", "/", url.path)
            if not path.startswith(prefix):
                raise Reply(404, {"error": "not found"})
            path = path[len(prefix):].strip("/")
            length = int(self.headers.get("Content-Length") or 0)
            raw = self.rfile.read(length) if length else b""
            self.body = json.loads(raw) if raw.strip() else None
            self.query = {k: v[0] for k, v in parse_qs(url.query).items()}
            for method, pattern, function in routes:
                match = re.fullmatch(pattern, path)
                if method == self.command and match:
                    with LOCK:
                        return function(self, *match.groups())
            raise Reply(404, {"error": "no route " + self.command + " " + path})

        def answer(self):
            try:
                status, body = 200, self.handle_one()
            except Reply as reply:
                status, body = reply.status, reply.body
            data = body.encode() if isinstance(body, str) else json.dumps(body).encode()
            self.send_response(status)
            self.send_header("Content-Type", "text/plain" if isinstance(body, str) else "application/json")
            self.send_header("Content-Length", str(len(data)))
            self.end_headers()
            self.wfile.write(data)

        do_GET = do_POST = do_PUT = do_DELETE = answer

    server = ThreadingHTTPServer(("127.0.0.1", port), Handler)
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(os.path.join(HERE, "run", "cert.pem"), os.path.join(HERE, "run", "key.pem"))
    server.socket = context.wrap_socket(server.socket, server_side=True)
    print("listening on https://127.0.0.1:%d%s" % (port, prefix), flush=True)
    server.serve_forever()
