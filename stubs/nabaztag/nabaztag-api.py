#!/usr/bin/env python3
"""Stand-in for the Nabaztag rabbit's HTTP API (api.nabaztag.com), a device's service that can't be had
here, written from the calls of WELLAVIO.Utils.Nabaztag. It listens on 127.0.0.1 as an HTTP proxy: run
the caller with http_proxy=http://127.0.0.1:PORT and its fixed address reaches this program as it is.

    nabaztag-api.py SERIAL TOKEN NAME [PORT]      (PORT defaults to 8124)

api.jsp answers the rabbit's name for action=10 and TTSSENT for tts; api_stream.jsp answers WEBRADIOSENT
for urlList; another serial or token gives NOGOODTOKENORSERIAL. It prints what the rabbit is asked to
say or play."""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlsplit
from xml.sax.saxutils import escape

SERIAL, TOKEN, NAME = sys.argv[1:4]
PORT = int(sys.argv[4]) if len(sys.argv) > 4 else 8124


class Rabbit(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        query = parse_qs(url.query)
        if url.hostname != 'api.nabaztag.com':
            return self.send_error(502, 'This proxy only answers api.nabaztag.com')
        if query.get('sn') != [SERIAL] or query.get('token') != [TOKEN]:
            answer = '<message>NOGOODTOKENORSERIAL</message>'
        elif url.path.endswith('/api.jsp') and query.get('action') == ['10']:
            answer = '<rabbitName>%s</rabbitName>' % escape(NAME)
        elif url.path.endswith('/api.jsp') and 'tts' in query:
            print('%s says: %s' % (NAME, query['tts'][0]), flush=True)
            answer = '<message>TTSSENT</message>'
        elif url.path.endswith('/api_stream.jsp') and 'urlList' in query:
            for stream in query['urlList'][0].split('|'):
                print('%s plays: %s' % (NAME, stream), flush=True)
            answer = '<message>WEBRADIOSENT</message>'
        else:
            answer = '<message>NOCORRECTPARAMETERS</message>'
        body = ('<?xml version="1.0" encoding="UTF-8"?><rsp>%s</rsp>' % answer).encode('utf-8')
        self.send_response(200)
        self.send_header('Content-Type', 'text/xml; charset=utf-8')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, format, *args):
        pass


server = HTTPServer(('127.0.0.1', PORT), Rabbit)
print('Nabaztag API stand-in for %s on 127.0.0.1:%d' % (NAME, server.server_port), flush=True)
server.serve_forever()
