#!/usr/bin/env python3
# Stand-in for the online update service of the Monitor (002 AutoUpdateService): an HTTP server that publishes
# http://<address>:<port>/update/version.xml (<update><version/><description/><package/></update>) and the package it
# names, from the files beside this script. Start: python3 stubs/AutoUpdate/server.py [port] (default 9780, 127.0.0.1).
import functools
import http.server
import os
import sys

port = int(sys.argv[1]) if len(sys.argv) > 1 else 9780
handler = functools.partial(http.server.SimpleHTTPRequestHandler, directory=os.path.dirname(os.path.abspath(__file__)))
http.server.ThreadingHTTPServer(("127.0.0.1", port), handler).serve_forever()
