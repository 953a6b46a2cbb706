#!/usr/bin/env python3
# Stand-in for the indoor positioning server ("goeverywhere", port 9850 at the CMS server's address) that the
# Monitor's e-map talks to (002 MapReviewPanel): GET /goeverywhere/v1/file/<image_id> answers the floor plan picture
# of that id from this folder; the WebSocket /goeverywhere/v1/ws/subscribe takes
# {"method":"subscribe","payload":{"sub_loc_id_list":[...]}} and then reports, once a second, where the devices on
# those floors are ({"code":0,"method":"report","payload":{dev_id, location_id, sub_location_id, x, y, ...}}), each
# walking along the points indoormap.json gives it. Plain: python3's standard library only.
# Start: python3 stubs/IndoorMap/indoormap.py [address] (default 127.0.0.1, the address the Monitor logs in to).
import base64, hashlib, json, os, socket, struct, sys, threading, time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

HERE = os.path.dirname(os.path.abspath(__file__))
DATA = json.load(open(os.path.join(HERE, "indoormap.json")))
PREFIX = "/goeverywhere/v1/"
WS_GUID = "258EAFA5-E914-47DA-95CA-C5AB0DC85B11"


def frame(text):
    data = text.encode("utf-8")
    head = bytes([0x81])
    if len(data) < 126:
        head += bytes([len(data)])
    else:
        head += bytes([126]) + struct.pack(">H", len(data))
    return head + data


def read_frame(sock):
    """One client frame: (opcode, payload); client frames are masked."""
    b = sock.recv(2)
    if len(b) < 2:
        return None, None
    opcode, n = b[0] & 0x0F, b[1] & 0x7F
    if n == 126:
        n = struct.unpack(">H", sock.recv(2))[0]
    elif n == 127:
        n = struct.unpack(">Q", sock.recv(8))[0]
    mask = sock.recv(4) if b[1] & 0x80 else b"\0\0\0\0"
    data = b""
    while len(data) < n:
        part = sock.recv(n - len(data))
        if not part:
            return None, None
        data += part
    return opcode, bytes(c ^ mask[i % 4] for i, c in enumerate(data))


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def do_GET(self):
        if self.path.startswith(PREFIX + "file/"):
            name = DATA["images"].get(self.path[len(PREFIX + "file/"):])
            if not name:
                return self.send_error(404)
            body = open(os.path.join(HERE, name), "rb").read()
            self.send_response(200)
            self.send_header("Content-Type", "image/png")
            self.send_header("Content-Length", str(len(body)))
            self.send_header("Connection", "close")
            self.end_headers()
            self.wfile.write(body)
        elif self.path == PREFIX + "ws/subscribe" and self.headers.get("Upgrade", "").lower() == "websocket":
            key = self.headers["Sec-WebSocket-Key"]
            accept = base64.b64encode(hashlib.sha1((key + WS_GUID).encode()).digest()).decode()
            self.send_response(101)
            self.send_header("Upgrade", "websocket")
            self.send_header("Connection", "Upgrade")
            self.send_header("Sec-WebSocket-Accept", accept)
            self.end_headers()
            self.wfile.flush()
            self.subscribe(self.connection)
            self.close_connection = True
        else:
            self.send_error(404)

    def subscribe(self, sock):
        floors = set()
        lock = threading.Lock()
        alive = [True]

        def report():
            step = 0
            while alive[0]:
                with lock:
                    for dev in DATA["devices"]:
                        if dev["sub_location_id"] not in floors:
                            continue
                        x, y = dev["path"][step % len(dev["path"])]
                        now = int(time.time())
                        msg = {"code": 0, "msg": "", "method": "report",
                               "payload": {"dev_id": dev["dev_id"], "location_id": dev["location_id"],
                                           "sub_location_id": dev["sub_location_id"], "x": x, "y": y, "z": 0,
                                           "data_ts": now, "ts": now}}
                        try:
                            sock.sendall(frame(json.dumps(msg)))
                        except OSError:
                            alive[0] = False
                step += 1
                time.sleep(1)

        threading.Thread(target=report, daemon=True).start()
        while alive[0]:
            opcode, data = read_frame(sock)
            if opcode is None or opcode == 8:
                break
            if opcode == 1:
                msg = json.loads(data.decode("utf-8"))
                if msg.get("method") == "subscribe":
                    with lock:
                        floors.update(msg.get("payload", {}).get("sub_loc_id_list") or [])
        alive[0] = False

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    address = sys.argv[1] if len(sys.argv) > 1 else "127.0.0.1"
    ThreadingHTTPServer((address, 9850), Handler).serve_forever()
