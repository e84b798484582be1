#!/usr/bin/env python3
"""Stand-in for checkip.dyndns.org, the public-address service that the Web Server plug-in asks when
"Copy External Address" has no domain name to use; it can't be reached here. It listens on 127.0.0.1 as
an HTTP proxy: start the program with http_proxy=http://127.0.0.1:PORT and the fixed address reaches
this program as it is. It answers with the address the request came from.

    checkip-proxy.py [PORT]      (PORT defaults to 8123)"""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlsplit

PORT = int(sys.argv[1]) if len(sys.argv) > 1 else 8123


class CheckIp(BaseHTTPRequestHandler):
    def do_GET(self):
        if urlsplit(self.path).hostname != 'checkip.dyndns.org':
            return self.send_error(502, 'This proxy only answers checkip.dyndns.org')
        body = ('<html><head><title>Current IP Check</title></head><body>Current IP Address: %s</body></html>'
                % self.client_address[0]).encode('ascii')
        self.send_response(200)
        self.send_header('Content-Type', 'text/html')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)


server = HTTPServer(('127.0.0.1', PORT), CheckIp)
print('checkip.dyndns.org stand-in on 127.0.0.1:%d' % server.server_port, flush=True)
server.serve_forever()
