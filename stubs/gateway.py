#!/usr/bin/env python3
"""Stand-in for the WACS gateway server: its REST API at https://127.0.0.1:PORT/api/v1/ with a JWT
login, only the routes that the transaction server calls, answering from gateway-data.json (kept in
memory while it runs). It grants no licence. Usage: gateway.py [port], 8080 by default."""
import base64
import hashlib
import hmac
import json
import sys
import time

from standin import Reply, load, serve

DATA = load("gateway-data.json")
TOKENS = set()


def b64(data):
    return base64.urlsafe_b64encode(data).rstrip(b"=").decode()


def make_token(account):
    now = int(time.time())
    claims = {"iss": "Elmebex Vision", "iat": now, "exp": now + 3600, "loginId": account["loginId"],
              "companyId": account["companyId"], "role": account["role"]}
    claims.update(DATA["messaging"])
    signing_input = b64(json.dumps({"alg": "HS256", "typ": "JWT"}).encode()) + "." + b64(json.dumps(claims).encode())
    signature = hmac.new(DATA["tokenKey"].encode(), signing_input.encode(), hashlib.sha256).digest()
    return signing_input + "." + b64(signature)


def authorized(request):
    token = (request.headers.get("Authorization") or "").replace("Bearer ", "", 1).strip()
    if token not in TOKENS:
        raise Reply(401, {"message": "invalid token"})


def login(request):
    body = request.body or {}
    if not body.get("password"):
        raise Reply(400, {"message": "empty password"})
    for account in DATA["accounts"]:
        if account["loginId"] == body.get("loginId") and account["password"] == body["password"]:
            token = make_token(account)
            TOKENS.add(token)
            return token
    raise Reply(401, {"message": "wrong login id or password"})


def update_status(request):
    authorized(request)
    DATA["waveConnectionStatus"] = bool(request.body)
    return True


def listing(key):
    def route(request):
        authorized(request)
        return DATA[key]
    return route


def visitor(request, psn_id):
    authorized(request)
    return DATA["visitors"].get(psn_id)


def synced_codes(request):
    authorized(request)
    codes = {}
    for rule in DATA["genericEventRules"]:
        if rule["serverWaveId"] == request.query.get("serverWAVEId"):
            codes[rule["eventCode"]] = {"eventCode": rule["eventCode"], "name": rule["eventName"]}
    return list(codes.values())


def rule_by_param(request, param):
    authorized(request)
    for rule in DATA["softTriggers"]:
        if rule["param"] == param:
            return rule.get("controllers", [])
    return []


def create_soft_trigger(request):
    authorized(request)
    rule = dict(request.body, id=max([r["id"] for r in DATA["softTriggers"]] + [0]) + 1)
    DATA["softTriggers"].append(rule)
    return rule


def update_soft_trigger(request, rule_id):
    authorized(request)
    for i, rule in enumerate(DATA["softTriggers"]):
        if rule["id"] == int(rule_id):
            DATA["softTriggers"][i] = dict(rule, **request.body)
            return DATA["softTriggers"][i]
    raise Reply(404, {"message": "no soft trigger " + rule_id})


def delete_soft_triggers(request):
    authorized(request)
    DATA["softTriggers"] = [r for r in DATA["softTriggers"] if r["id"] not in request.body]
    return True


def map_soft_triggers(request):
    """Keeps the WAVE id of each rule that was saved in WAVE, and drops it for a removed one."""
    authorized(request)
    for result in request.body:
        for rule in DATA["softTriggers"]:
            if result.get("isSuccess") and rule["id"] == result.get("wacsId"):
                rule["waveId"] = None if result.get("operation") == "Delete" else result.get("waveId")
    return True


def map_generic_events(request):
    authorized(request)
    for given in request.body:
        for rule in DATA["genericEventRules"]:
            if rule["id"] == given.get("id"):
                rule["waveId"] = given.get("waveId")
    return True


def delete_generic_events(request):
    authorized(request)
    DATA["genericEventRules"] = [r for r in DATA["genericEventRules"] if r.get("waveId") not in request.body]
    return True


ROUTES = [
    ("POST", r"auth/login", login),
    ("PUT", r"wave/configuration/updateStatus", update_status),
    ("GET", r"system/controllers", listing("controllers")),
    ("GET", r"system/boards", listing("boards")),
    ("GET", r"system/doors", listing("doors")),
    ("GET", r"system/lifts", listing("lifts")),
    ("GET", r"system/inputs", listing("inputs")),
    ("GET", r"system/outputs", listing("outputs")),
    ("GET", r"system/buildings", listing("buildings")),
    ("GET", r"system/buildingfloors", listing("buildingFloors")),
    ("GET", r"system/eventcodes", listing("eventCodes")),
    ("GET", r"operations/cards", listing("cards")),
    ("GET", r"operations/cardholders", listing("cardHolders")),
    ("GET", r"operations/companies", listing("companies")),
    ("GET", r"apps/vm/visitors/(\d+)/visits", visitor),
    ("GET", r"wave/genericevent/event/synced", synced_codes),
    ("GET", r"wave/softtrigger/all", listing("softTriggers")),
    ("POST", r"wave/softtrigger", create_soft_trigger),
    ("PUT", r"wave/softtrigger/(\d+)", update_soft_trigger),
    ("DELETE", r"wave/softtrigger", delete_soft_triggers),
    ("PUT", r"wave/softtrigger/updateAll", map_soft_triggers),
    ("GET", r"wave/genericevent/simple", listing("genericEventRules")),
    ("PUT", r"wave/genericevent/mutiplewaruleid", map_generic_events),
    ("DELETE", r"wave/genericevent/deleterulesbywaveruleids", delete_generic_events),
    ("GET", r"wave/softtrigger/getRuleByParam/([^/]+)", rule_by_param),
]

if __name__ == "__main__":
    serve(int(sys.argv[1]) if len(sys.argv) > 1 else 8080, ROUTES, "/api/v1")
