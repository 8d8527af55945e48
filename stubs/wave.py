#!/usr/bin/env python3
"""Stand-in for a WAVE video-management server: the REST routes that the transaction server calls,
over HTTPS at 127.0.0.1:PORT, answering from wave-data.json (kept in memory while it runs).
Sessions expire after their account's sessionLifetimeS. Usage: wave.py [port], 7001 by default."""
import sys
import time
import uuid

from standin import Reply, load, serve

DATA = load("wave-data.json")
SESSIONS = {}


def session_info(token):
    session = SESSIONS.get(token)
    now = time.time()
    if session is None or session["expires"] <= now:
        raise Reply(404, {"error": "3", "errorString": "session not found"})
    return {"username": session["username"], "token": token, "ageS": int(now - session["created"]),
            "expiresInS": int(session["expires"] - now)}


def authorized(request):
    try:
        session_info(request.headers.get("x-runtime-guid"))
    except Reply:
        raise Reply(401, {"error": "401", "errorString": "Unauthorized"})


def create_session(request):
    body = request.body or {}
    for account in DATA["accounts"]:
        if account["username"] == body.get("username") and account["password"] == body.get("password"):
            token = "vms-" + uuid.uuid4().hex
            now = time.time()
            SESSIONS[token] = {"username": account["username"], "created": now, "expires": now + account["sessionLifetimeS"]}
            return session_info(token)
    raise Reply(401, {"error": "401", "errorString": "Wrong user name or password"})


def get_session(request, token):
    return session_info(token)


def this_server(request):
    authorized(request)
    return DATA["server"]


def devices(request):
    authorized(request)
    wanted = request.query.get("deviceType")
    return [d for d in DATA["devices"] if wanted is None or d["deviceType"] == wanted]


def event_rules(request):
    authorized(request)
    return DATA.setdefault("eventRules", [])


def save_event_rule(request):
    """Replaces the rule with the given id, or adds the rule under a new id."""
    authorized(request)
    rule = dict(request.body)
    rules = DATA.setdefault("eventRules", [])
    if rule.get("id"):
        if not any(r["id"] == rule["id"] for r in rules):
            raise Reply(404, {"error": "4", "errorString": "no rule " + rule["id"]})
        rules[:] = [rule if r["id"] == rule["id"] else r for r in rules]
    else:
        rule["id"] = "{%s}" % uuid.uuid4()
        rules.append(rule)
    return {"id": rule["id"], "error": "0", "errorString": ""}


def remove_event_rule(request):
    authorized(request)
    rules = DATA.setdefault("eventRules", [])
    rule_id = (request.body or {}).get("id")
    if not any(r["id"] == rule_id for r in rules):
        raise Reply(404, {"error": "4", "errorId": "4", "errorString": "no rule %s" % rule_id})
    rules[:] = [r for r in rules if r["id"] != rule_id]
    return {"error": "0", "errorString": ""}


def create_event(request):
    authorized(request)
    body = request.body or {}
    DATA.setdefault("events", []).append({k: body.get(k) for k in ("source", "caption", "description", "timestamp")})
    return {"error": "0", "errorString": ""}


def recorded_events(request):
    """Not a WAVE route: shows the generic events that createEvent recorded."""
    return DATA.get("events", [])


ROUTES = [
    ("POST", r"rest/v2/login/sessions", create_session),
    ("GET", r"rest/v2/login/sessions/([^/]+)", get_session),
    ("GET", r"rest/v2/servers/this", this_server),
    ("GET", r"rest/v2/devices", devices),
    ("POST", r"api/createEvent", create_event),
    ("GET", r"ec2/getEventRules", event_rules),
    ("POST", r"ec2/saveEventRule", save_event_rule),
    ("POST", r"ec2/removeEventRule", remove_event_rule),
    ("GET", r"standin/events", recorded_events),
]

if __name__ == "__main__":
    serve(int(sys.argv[1]) if len(sys.argv) > 1 else 7001, ROUTES)
