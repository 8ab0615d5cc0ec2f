#!/usr/bin/env python3
"""Stand-in for the vendor's update server (www.vendor-site.example), which can't be had here.

Serves <dataspot>VERSION</dataspot> at /apps/dataspot/latestVersion.xml for the version given on
the command line, also when asked through a proxy (the request line then carries the whole URL).
Usage: python3 stubs/version_server.py VERSION [PORT]   (port 8080 by default, on 127.0.0.1)
"""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlsplit


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        if urlsplit(self.path).path != '/apps/dataspot/latestVersion.xml':
            self.send_error(404)
            return
        body = ('<dataspot>%s</dataspot>' % sys.argv[1]).encode()
        self.send_response(200)
        self.send_header('Content-Type', 'text/xml')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)


HTTPServer(('127.0.0.1', int(sys.argv[2]) if len(sys.argv) > 2 else 8080), Handler).serve_forever()
