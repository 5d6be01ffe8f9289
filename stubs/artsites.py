#!/usr/bin/env python3
"""Stand-in for the three artwork sites (fanart.tv, xbmcstuff.com, lockstockmods.net).

The sites cannot be reached here. The program uses this server as its HTTP proxy
(http_proxy=http://127.0.0.1:PORT), so every request arrives with its full URL. It answers
each site's XML look-up for the series listed in catalog.json beside this file, and serves
every image URL that such an answer lists as a small PNG of a plain colour of its own.
A series the catalog lacks gets the site's element with nothing in it; other addresses, 404.

Usage: python3 stubs/artsites.py PORT    (PORT 0 takes a free port; the port is printed.)
"""
import json
import os
import struct
import sys
import zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit
from xml.sax.saxutils import escape, quoteattr

with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "catalog.json")) as f:
    CATALOG = json.load(f)

SITES = {"fanart.tv": "fanart", "xbmcstuff.com": "xbmcstuff", "www.lockstockmods.net": "lockstockmods"}
LOOKUPS = {"/api/fanart.php": "id", "/tv_scraper.php": "thetvdb", "/logos/getlogo.php": "id"}


def images(host, series_id):
    """(kind, season, url) of each picture the catalog lists for the series on that site."""
    for n, entry in enumerate(CATALOG.get(series_id, {}).get(SITES[host], [])):
        kind, _, season = entry.partition(" ")
        yield kind, season, "http://%s/art/%s/%s-%d.png" % (host, series_id, kind, n)


def grouped(found, kinds, item):
    return "".join("<%ss>%s</%ss>" % (k, "".join(item(k, s, u) for kind, s, u in found if kind == k), k)
                   for k in kinds if any(kind == k for kind, _, _ in found))


def lookup(host, series_id):
    found = list(images(host, series_id))
    site = SITES[host]
    if site == "fanart":
        return "<fanart>%s</fanart>" % grouped(found, ("tvthumb", "clearart", "clearlogo", "seasonthumb"),
                                               lambda k, s, u: "<%s url=%s/>" % (k, quoteattr(u)))
    if site == "xbmcstuff":
        return "<tvshow>%s</tvshow>" % grouped(found, ("tvthumb", "clearart", "seasonthumb"),
                                               lambda k, s, u: "<{0}>{1}</{0}>".format("season" + s if s else k, escape(u)))
    if not found:
        return "<logos/>"
    logos = "".join("<logo url=%s/>" % quoteattr(u) for _, _, u in found)
    return "<logos show=%s>%s</logos>" % (quoteattr(CATALOG[series_id]["name"]), logos)


def png(url):
    """A 40x20 picture of one colour, taken from the URL so that each image differs."""
    colour = zlib.crc32(url.encode()).to_bytes(4, "big")[1:]
    rows = (b"\0" + colour * 40) * 20

    def chunk(tag, data):
        return struct.pack(">I", len(data)) + tag + data + struct.pack(">I", zlib.crc32(tag + data))
    return (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", 40, 20, 8, 2, 0, 0, 0))
            + chunk(b"IDAT", zlib.compress(rows)) + chunk(b"IEND", b""))


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        host = url.hostname or self.headers.get("Host", "").split(":")[0]
        full = "http://%s%s" % (host, url.path)
        if host in SITES and url.path in LOOKUPS:
            series_id = parse_qs(url.query).get(LOOKUPS[url.path], [""])[0]
            self.answer("text/xml", ('<?xml version="1.0" encoding="UTF-8"?>' + lookup(host, series_id)).encode())
        elif host in SITES and url.path.startswith("/art/") and \
                any(u == full for _, _, u in images(host, url.path.split("/")[2])):
            self.answer("image/png", png(full))
        else:
            self.send_error(404)

    def answer(self, kind, body):
        self.send_response(200)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
    print(server.server_address[1], flush=True)
    server.serve_forever()
