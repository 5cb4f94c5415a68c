#!/usr/bin/env python3
"""Stand-in for the outside servers PingMonitor notifies (PingMonitor.Services TelegramService,
BaleService, SMS/NegarService, SMS/KavehnegarService): one HTTP server on 127.0.0.1 that takes
their requests as the code sends them, keeps every message it accepts (in memory and as JSON lines
in --store), takes --price off each SMS provider's balance per message and answers in the JSON the
code reads. Base URLs to set:
    Telegram  http://127.0.0.1:PORT/telegram/bot     (+ <token>/sendMessage)
    Bale      http://127.0.0.1:PORT/bale/bot         (Bale.BaseUrl)
    Negar     http://127.0.0.1:PORT/negar            (Sms.Negar.BaseUrl; any route name)
    Kavehnegar http://127.0.0.1:PORT/kavehnegar      (Sms.Kavehnegar.BaseUrl)
GET /messages lists what was received and the balances.

    python3 notify_servers.py [port=8089] [--store notify_servers.jsonl] [--balance 100] [--price 1]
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
ap.add_argument("port", nargs="?", type=int, default=8089)
ap.add_argument("--store", default="notify_servers.jsonl")
ap.add_argument("--balance", default="100")
ap.add_argument("--price", default="1")
opt = ap.parse_args()

lock = threading.Lock()
messages = []
if os.path.exists(opt.store):
    with open(opt.store, encoding="utf-8") as f:
        messages = [json.loads(line) for line in f if line.strip()]


def balance(service):
    return Decimal(opt.balance) - sum(Decimal(m["price"]) for m in messages if m["service"] == service)


def phone_ok(number):
    return re.fullmatch(r"\+?\d{5,15}", (number or "").strip()) is not None


def store(service, to, text, sender="", price="0", **extra):
    # Called under lock. The id is the message's place in the store, so it is unique across restarts.
    m = dict(id=str(len(messages) + 1), time=time.strftime("%Y-%m-%d %H:%M:%S"), service=service,
             to=str(to), sender=sender or "", text=text, price=price, **extra)
    messages.append(m)
    with open(opt.store, "a", encoding="utf-8") as f:
        f.write(json.dumps(m, ensure_ascii=False) + "\n")
    return m


def bot(service, token, p):
    # Telegram and Bale bot API: {"ok":true,"result":{message}} or {"ok":false,"error_code",...}.
    if not token:
        return 401, {"ok": False, "error_code": 401, "description": "Unauthorized"}
    if p.get("chat_id") in (None, ""):
        return 400, {"ok": False, "error_code": 400, "description": "Bad Request: chat_id is empty"}
    if not p.get("text"):
        return 400, {"ok": False, "error_code": 400, "description": "Bad Request: message text is empty"}
    with lock:
        m = store(service, p["chat_id"], p["text"], parse_mode=p.get("parse_mode"))
    return 200, {"ok": True, "result": {"message_id": int(m["id"]), "date": int(time.time()),
                                        "chat": {"id": p["chat_id"]}, "text": m["text"]}}


def negar(p):
    # Plain send (form: username, password, from, to, message) or template send (JSON: username,
    # password, templateId, parameters, destinations). Answer: HasError, ErrorModel, References.
    def fail(code, text):
        return {"HasError": True, "ErrorModel": {"ErrorCode": code, "ErrorMessage": text}, "References": None}
    if not p.get("username") or not p.get("password"):
        return fail(-101, "Invalid username or password")
    template = "templateId" in p
    numbers = (p.get("destinations") or []) if template else [p.get("to")]
    if template and not p.get("templateId"):
        return fail(-160, "Template not found")
    if not template and not p.get("from"):
        return fail(-103, "Originator is not set")
    if not template and not p.get("message"):
        return fail(-105, "Message is empty")
    if not numbers or not all(phone_ok(n) for n in numbers):
        return fail(-107, "Invalid recipient number")
    with lock:
        if balance("negar") < Decimal(opt.price) * len(numbers):
            return fail(-104, "Insufficient balance")
        if template:
            refs = [store("negar", n, "", price=opt.price, template=p["templateId"],
                          parameters=p.get("parameters"))["id"] for n in numbers]
        else:
            refs = [store("negar", p["to"], p["message"], p["from"], opt.price)["id"]]
    return {"HasError": False, "ErrorModel": None, "References": refs}


def kavehnegar(key, method, p):
    # {"return":{"status","message"},"entries":[...]}; the HTTP status is the return status.
    def fail(status, text):
        return status, {"return": {"status": status, "message": text}, "entries": None}
    if not key:
        return fail(403, "Invalid API key")
    receptors = [r for r in (p.get("receptor") or "").split(",") if r]
    if method == "sms/status":
        ids = [i for i in (p.get("messageid") or "").split(",") if i]
        if not ids:
            return fail(400, "messageid is missing")
        with lock:
            known = {m["id"] for m in messages if m["service"] == "kavehnegar"}
        return 200, {"return": {"status": 200, "message": "OK"},
                     "entries": [{"messageid": i, "status": 4 if i in known else 100,
                                  "statustext": "Delivered" if i in known else "Invalid messageid"} for i in ids]}
    if not receptors or not all(phone_ok(r) for r in receptors):
        return fail(412, "Invalid receptor")
    if method == "sms/send" and not p.get("message"):
        return fail(413, "Message is empty")
    if method == "verify/lookup" and not p.get("template"):
        return fail(424, "Template not found")
    with lock:
        if balance("kavehnegar") < Decimal(opt.price) * len(receptors):
            return fail(418, "Insufficient credit")
        if method == "sms/send":
            sent = [store("kavehnegar", r, p["message"], p.get("sender"), opt.price) for r in receptors]
        else:
            tokens = [p.get(t) for t in ("token", "token2", "token3") if p.get(t) is not None]
            sent = [store("kavehnegar", r, "", p.get("sender"), opt.price, template=p["template"],
                          parameters=tokens) for r in receptors]
    return 200, {"return": {"status": 200, "message": "OK"},
                 "entries": [{"messageid": m["id"], "message": m["text"], "status": 4, "statustext": "Delivered",
                              "sender": m["sender"], "receptor": m["to"], "date": int(time.time()),
                              "cost": float(m["price"])} for m in sent]}


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def reply(self, status, obj):
        data = json.dumps(obj, ensure_ascii=False, indent=1 if self.path.startswith("/messages") else None).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def handle_api(self, body):
        url = urlsplit(self.path)
        p = {k: v[0] for k, v in parse_qs(url.query, keep_blank_values=True).items()}
        if "json" in (self.headers.get("Content-Type") or ""):
            p.update(json.loads(body or "{}"))
        else:
            p.update({k: v[0] for k, v in parse_qs(body, keep_blank_values=True).items()})
        path = url.path
        m = re.fullmatch(r"/(telegram|bale)/bot([^/]*)/sendMessage", path)
        if m:
            return self.reply(*bot(m.group(1), m.group(2), p))
        if re.fullmatch(r"/negar/[^/]+", path):
            return self.reply(200, negar(p))
        m = re.fullmatch(r"/kavehnegar/([^/]*)/(sms/send|verify/lookup|sms/status)\.json", path)
        if m:
            return self.reply(*kavehnegar(m.group(1), m.group(2), p))
        self.reply(404, {"error": "no such API path: " + path})

    def do_POST(self):
        length = int(self.headers.get("Content-Length") or 0)
        self.handle_api(self.rfile.read(length).decode("utf-8"))

    def do_GET(self):
        if urlsplit(self.path).path.rstrip("/") == "/messages":
            with lock:
                return self.reply(200, {"balances": {s: str(balance(s)) for s in ("negar", "kavehnegar")},
                                        "messages": messages})
        self.handle_api("")


if __name__ == "__main__":
    print("Notification servers stand-in on http://127.0.0.1:%d (store %s)" % (opt.port, opt.store), flush=True)
    ThreadingHTTPServer(("127.0.0.1", opt.port), Handler).serve_forever()
