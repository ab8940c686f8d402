#!/usr/bin/env python3
"""Stand-in for the TP-Link smart plug (a device) that powers the particle generator.

Speaks the plug's local protocol on 127.0.0.1 only, TCP port 9999 (the plug's own port): each
message is a 4-byte big-endian length and JSON enciphered with the autokey XOR (first key 171).
It keeps its relay state, answers system.set_relay_state and system.get_sysinfo as the plug does,
and logs each change of the relay (ON/OFF) to stdout and to the log file given as argument.
    python3 smartplug.py [logfile]
"""
import json, socket, struct, sys, time


def crypt(data, decrypt):
    key, out = 171, bytearray()
    for b in data:
        c = key ^ b
        key = b if decrypt else c
        out.append(c)
    return bytes(out)


def recv_exact(conn, n):
    data = b""
    while len(data) < n:
        chunk = conn.recv(n - len(data))
        if not chunk:
            return None
        data += chunk
    return data


relay = 1  # the generator it powers is running when the plug stand-in starts


def answer(request):
    global relay
    reply = {}
    for module, methods in request.items():
        if module != "system":
            reply[module] = {"err_code": -1, "err_msg": "module not support"}
            continue
        reply[module] = {}
        for method, args in methods.items():
            if method == "set_relay_state" and isinstance(args, dict) and args.get("state") in (0, 1):
                if args["state"] != relay:
                    relay = args["state"]
                    log("relay %s" % ("ON" if relay else "OFF"))
                reply[module][method] = {"err_code": 0}
            elif method == "get_sysinfo":
                reply[module][method] = {"alias": "Generator", "model": "HS105", "relay_state": relay, "err_code": 0}
            else:
                reply[module][method] = {"err_code": -2, "err_msg": "member not support"}
    return reply


def log(text):
    line = time.strftime("%H:%M:%S ") + text
    print(line, flush=True)
    if len(sys.argv) > 1:
        with open(sys.argv[1], "a") as f:
            f.write(line + "\n")


def main():
    server = socket.socket(socket.AF_INET, socket.SOCK_STREAM)
    server.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    server.bind(("127.0.0.1", 9999))
    server.listen(5)
    log("listening on 127.0.0.1:9999, relay ON")
    while True:
        conn, _ = server.accept()
        with conn:
            while True:
                head = recv_exact(conn, 4)
                if head is None:
                    break
                body = recv_exact(conn, struct.unpack(">I", head)[0])
                if body is None:
                    break
                try:
                    reply = answer(json.loads(crypt(body, True)))
                except ValueError:
                    break
                out = json.dumps(reply).encode()
                conn.sendall(struct.pack(">I", len(out)) + crypt(out, False))


if __name__ == "__main__":
    main()
