#!/usr/bin/env python3
"""Stand-in for the SMS provider's batch-send web service (see README).

ALSAREX.SMSHelper sends GET <SMSServiceUrl>?CorpID=&pwd=&Mobile=&Content=&Cell=&SendTime= with
the content in GB2312. This server writes each message it is sent to a log file, one line
"time<TAB>CorpID<TAB>Mobile<TAB>Content", and answers as the provider does when it has sent one.
Usage: sms_server.py PORT LOGFILE
"""
import sys
import time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

SENT = '<?xml version="1.0" encoding="utf-8"?>\r\n<int xmlns="http://tempuri.org/">1</int>'


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        query = parse_qs(urlsplit(self.path).query, encoding="gb2312", errors="replace")
        line = "\t".join([time.strftime("%Y-%m-%d %H:%M:%S")] +
                         [query.get(k, [""])[0].replace("\n", " ") for k in ("CorpID", "Mobile", "Content")])
        with open(sys.argv[2], "a", encoding="utf-8") as log:
            log.write(line + "\n")
        body = SENT.encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
