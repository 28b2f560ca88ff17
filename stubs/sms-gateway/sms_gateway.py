#!/usr/bin/env python3
"""Stand-in for the outside SMS gateway, which can't be reached from here.

Serves on loopback. Any GET with the query fields TO and MESSAGE (the gateway's sending
call, as the configured sms_url builds it) is recorded and answered with "OK"; a GET without
them is refused with 400. GET /sent lists what was recorded, oldest first, as JSON
[{"to": ..., "message": ...}].

Usage: sms_gateway.py [HOST] [PORT]   (default 127.0.0.1 8091)
"""
import json
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

sent = []


class Gateway(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        if url.path == "/sent":
            self.reply(200, "application/json", json.dumps(sent))
            return
        query = parse_qs(url.query)
        to, message = query.get("TO", [""])[0], query.get("MESSAGE", [""])[0]
        if not to or not message:
            self.reply(400, "text/plain", "TO and MESSAGE are required")
            return
        sent.append({"to": to, "message": message})
        self.reply(200, "text/plain", "OK")

    def reply(self, status, content_type, text):
        body = text.encode()
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, format, *args):
        pass


if __name__ == "__main__":
    host = sys.argv[1] if len(sys.argv) > 1 else "127.0.0.1"
    port = int(sys.argv[2]) if len(sys.argv) > 2 else 8091
    ThreadingHTTPServer((host, port), Gateway).serve_forever()
