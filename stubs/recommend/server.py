#!/usr/bin/env python3
"""Stand-in for the recommend server that lists the studio's other games.

A small HTTP server for a client that uses it as its HTTP proxy (http_proxy=http://127.0.0.1:PORT):
it answers GET requests by the url's path, whatever the host, from the files/ folder beside it.
"""
import argparse
import http.server
import os
import posixpath
import urllib.parse

ROOT = os.path.join(os.path.dirname(os.path.abspath(__file__)), "files")


class FileByPath(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        path = posixpath.normpath(urllib.parse.unquote(urllib.parse.urlsplit(self.path).path)).lstrip("/")
        file = os.path.join(ROOT, *path.split("/"))
        if path.startswith("..") or not os.path.isfile(file):
            self.send_error(404)
            return
        with open(file, "rb") as f:
            body = f.read()
        self.send_response(200)
        self.send_header("Content-Type", "image/png" if file.endswith(".png") else "application/json")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


def main():
    parser = argparse.ArgumentParser(description=__doc__)
    parser.add_argument("--port", type=int, default=8642)
    port = parser.parse_args().port
    server = http.server.ThreadingHTTPServer(("127.0.0.1", port), FileByPath)
    print(f"recommend stand-in serving on 127.0.0.1:{server.server_port}", flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
