#!/usr/bin/env python3
"""Stand-in for the SMS gateway that the PingAssist service and its client call (PingAssist.9.cs
SendSmsMessages/SendLocalSms, ServerTalk.4.cs SendTestSms/GetSmsBalance): an HTTP server on
127.0.0.1 that takes the same form posts (format=json&api_key=..&phone=..&sender=..&text=..) at
<prefix>/sendSms and <prefix>/getUserInfo (e.g. /en/api/sendSms), keeps every message it accepts
(in memory and as JSON lines in --store), takes --price off the balance per message and answers
in the JSON the callers read. GET /messages lists the messages received.

    python3 sms_gateway.py [port=8088] [--store sms_gateway.jsonl] [--balance 10] [--price 0.05]
                           [--currency USD] [--api-key KEY]   (without --api-key any key is taken)
"""
import argparse
import json
import os
import re
import threading
import time
from decimal import Decimal
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

ap = argparse.ArgumentParser()
ap.add_argument("port", nargs="?", type=int, default=8088)
ap.add_argument("--store", default="sms_gateway.jsonl")
ap.add_argument("--balance", default="10")
ap.add_argument("--price", default="0.05")
ap.add_argument("--currency", default="USD")
ap.add_argument("--api-key")
opt = ap.parse_args()

lock = threading.Lock()
messages = []
if os.path.exists(opt.store):
    with open(opt.store, encoding="utf-8") as f:
        messages = [json.loads(line) for line in f if line.strip()]


def balance():
    return Decimal(opt.balance) - sum(Decimal(m["price"]) for m in messages)


def dumps(obj):
    # Compact, in key order: the callers cut values out of the reply at fixed offsets.
    return json.dumps(obj, separators=(",", ":"))


def error(code, text):
    return {"error": text, "code": code}


def send_sms(p):
    key, phone, sender, text = (p.get(k, "") for k in ("api_key", "phone", "sender", "text"))
    if not key or (opt.api_key is not None and key != opt.api_key):
        return error("invalid_api_key", "Invalid API key")
    if not sender.strip():
        return error("src_invalid", "Sender is not set")
    if not re.fullmatch(r"\+?\d{5,15}", phone.strip()):
        return error("dest_invalid", "Invalid phone number " + phone)
    with lock:
        if balance() < Decimal(opt.price):
            return error("not_enough_money", "Not enough money on the account")
        m = {"sms_id": str(len(messages) + 1), "time": time.strftime("%Y-%m-%d %H:%M:%S"),
             "phone": phone.strip(), "sender": sender, "text": text, "price": opt.price}
        messages.append(m)
        with open(opt.store, "a", encoding="utf-8") as f:
            f.write(json.dumps(m, ensure_ascii=False) + "\n")
    return {"result": {"currency": opt.currency, "price": opt.price, "sms_id": m["sms_id"]}}


def user_info(p):
    key = p.get("api_key", "")
    if not key or (opt.api_key is not None and key != opt.api_key):
        return error("invalid_api_key", "Invalid API key")
    with lock:
        return {"result": {"login": "sms-gateway-stub", "balance": float(balance()), "currency": opt.currency,
                           "sent": len(messages)}}


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def reply(self, status, body, ctype="application/json; charset=utf-8"):
        data = body.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def handle_api(self, body):
        url = urlsplit(self.path)
        p = {k: v[0] for k, v in parse_qs(url.query, keep_blank_values=True).items()}
        p.update({k: v[0] for k, v in parse_qs(body, keep_blank_values=True).items()})
        method = url.path.rstrip("/").rsplit("/", 1)[-1]
        if method == "sendSms":
            answer = send_sms(p)
        elif method == "getUserInfo":
            answer = user_info(p)
        else:
            return self.reply(404, dumps(error("unknown_method", "Unknown method " + method)))
        self.reply(200, dumps(answer))

    def do_POST(self):
        length = int(self.headers.get("Content-Length") or 0)
        self.handle_api(self.rfile.read(length).decode("utf-8"))

    def do_GET(self):
        if urlsplit(self.path).path.rstrip("/") == "/messages":
            with lock:
                listing = {"balance": str(balance()), "currency": opt.currency, "messages": messages}
            return self.reply(200, json.dumps(listing, ensure_ascii=False, indent=1))
        self.handle_api("")


if __name__ == "__main__":
    print("SMS gateway stand-in on http://127.0.0.1:%d (store %s)" % (opt.port, opt.store), flush=True)
    ThreadingHTTPServer(("127.0.0.1", opt.port), Handler).serve_forever()
