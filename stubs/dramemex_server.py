#!/usr/bin/env python3
"""Stand-in for the Dramemex translation-management server, which cannot be had here.

Serves on 127.0.0.1:PORT the addresses that FensaNix's ApiUrls builds, from dramemex_data.json beside
this file. Sign-in is a plain stand-in: the authorize address leads to a login form, and a known user
and password there are sent back to the redirect_uri with a bearer token in the fragment. Every /api
address answers 401 without a token that this server issued.

Usage: python3 stubs/dramemex_server.py PORT
"""
import html
import json
import os
import secrets
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlencode, urlsplit

with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "dramemex_data.json"), encoding="utf-8") as f:
    DATA = json.load(f)
TOKENS = {}  # token -> user id

LOGIN_FORM = """<html><body><h1>Dramemex sign in</h1><p style="color:red">{error}</p>
<form method="post" action="{action}"><input name="username"><input name="password" type="password">
<button type="submit">Sign in</button></form></body></html>"""


def find(kind, item_id):
    return next((item for item in DATA[kind] if item["id"] == item_id), None)


def entity(properties, cls=None, entities=None):
    result = {"class": [cls] if cls else [], "properties": properties}
    if entities is not None:
        result["entities"] = entities
    return result


class Handler(BaseHTTPRequestHandler):
    def send(self, status, body=b"", content_type="application/json", headers=()):
        if not isinstance(body, bytes):
            body = json.dumps(body).encode() if content_type == "application/json" else body.encode()
        self.send_response(status)
        for name, value in headers:
            self.send_header(name, value)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def redirect(self, location):
        self.send(302, "", "text/html", [("Location", location)])

    def login_page(self, error=""):
        self.send(200, LOGIN_FORM.format(error=html.escape(error), action=html.escape(self.path)), "text/html")

    def do_GET(self):
        url = urlsplit(self.path)
        query = {key: values[0] for key, values in parse_qs(url.query).items()}
        parts = [part for part in url.path.split("/") if part]
        if url.path == "/sso/dialog/authorize":
            if not query.get("client_id") or not query.get("redirect_uri") or query.get("response_type") != "token":
                return self.send(400, {"message": "client_id, redirect_uri and response_type=token are required"})
            return self.redirect("/sso/login?" + urlencode(
                {"client_id": query["client_id"], "redirect_uri": query["redirect_uri"]}))
        if url.path == "/sso/login":
            return self.login_page()
        if url.path == "/lingopoint/portal/logout.action":
            return self.redirect("/sso/login")
        if parts[:1] != ["api"]:
            return self.send(404, {"message": "not found"})
        scheme, _, token = self.headers.get("Authorization", "").partition(" ")
        user_id = TOKENS.get(token.strip()) if scheme.lower() == "bearer" else None
        if user_id is None:
            return self.send(401, {"message": "a bearer token from sign-in is required"})
        self.api(parts[1:], query, user_id)

    def api(self, parts, query, user_id):
        if parts == ["user", "me"]:
            user = find("users", user_id)
            return self.send(200, {"id": user["id"], "displayName": user["displayName"]})
        if parts == ["community"]:
            communities = DATA["communities"]
            return self.send(200, entity({"total": len(communities)}, "community-list",
                                         [entity(c, "community") for c in communities]))
        if parts == ["project"]:
            projects = [p for p in DATA["projects"] if p["community_id"] == query.get("community_id")]
            projects = projects[:int(query.get("limit", len(projects)))]
            return self.send(200, entity({"total": len(projects)}, "project-list",
                                         [entity({"id": p["id"], "title": p["title"]}, "project") for p in projects]))
        if parts == ["task"]:
            return self.tasks(query)
        if len(parts) == 3 and parts[0] == "task" and parts[2] == "content":
            task = find("tasks", parts[1])
            return self.send(200, task["content"], "application/xml") if task else self.send(404, {"message": "no task"})
        if len(parts) == 4 and parts[0] == "task" and parts[2:] == ["reference-material", "content"]:
            document = find("documents", parts[1])
            if not document or "reference_material" not in document:
                return self.send(404, {"message": "no reference material"})
            return self.send(200, document["reference_material"], "application/octet-stream")
        if len(parts) == 2 and parts[0] == "document":
            return self.document(find("documents", parts[1]))
        if len(parts) == 4 and parts[0] == "document" and parts[2] == "analysis":
            task = next((t for t in DATA["tasks"]
                         if t["document_id"] == parts[1] and t["translation_locale"] == parts[3]), None)
            if not task:
                return self.send(404, {"message": "no analysis"})
            if "word_counts" not in task:  # not analysed yet: an empty list
                return self.send(200, entity({"id": task["id"]}, "analysis-list", []))
            bands = [entity({"title": title, "word_count": count}, "band") for title, count in task["word_counts"].items()]
            return self.send(200, entity({"id": task["id"]}, "analysis-list", [entity({}, "analysis", bands)]))
        self.send(404, {"message": "not found"})

    def tasks(self, query):
        tasks = [t for t in DATA["tasks"] if t["community_id"] == query.get("community_id")]
        if "active" in query:
            tasks = [t for t in tasks if t["active"] == (query["active"].lower() == "true")]
        if query.get("assigned_to"):
            tasks = [t for t in tasks if t["assigned_to"] == query["assigned_to"]]
        offset = int(query.get("offset", 0))
        page = tasks[offset:offset + int(query["limit"])] if "limit" in query else tasks[offset:]
        fields = ("id", "title", "project_name", "document_id", "translation_locale", "due_date",
                  "translation_due_date", "status", "reference_url", "assigned_to")
        self.send(200, entity({"total": len(tasks)}, "task-list", [entity(
            dict({k: t[k] for k in fields if k in t}, document_name=find("documents", t["document_id"])["name"]), "task")
            for t in page]))

    def document(self, document):
        if not document:
            return self.send(404, {"message": "no document"})
        owner = find("users", document["owner"])
        properties = {"id": document["id"], "name": document["name"],
                      "document_upload_date": document["upload_date"],
                      "document_last_upload_date": document["last_upload_date"]}
        if "note" in document:
            properties["note"] = document["note"]
        self.send(200, entity(properties, "document", [
            entity({"id": owner["id"], "title": owner["displayName"]}, "owner"),
            entity(document["source"], "source-locale")]))

    def do_POST(self):
        url = urlsplit(self.path)
        if url.path != "/sso/login":
            return self.send(404, {"message": "not found"})
        query = {key: values[0] for key, values in parse_qs(url.query).items()}
        length = int(self.headers.get("Content-Length", 0))
        form = {key: values[0] for key, values in parse_qs(self.rfile.read(length).decode()).items()}
        if not query.get("redirect_uri"):
            return self.send(400, {"message": "redirect_uri is required"})
        user = next((u for u in DATA["users"] if u["username"] == form.get("username")
                     and u["password"] == form.get("password")), None)
        if user is None:
            return self.login_page("Wrong user name or password.")
        token = secrets.token_urlsafe(24)
        TOKENS[token] = user["id"]
        self.redirect(query["redirect_uri"] + "#" + urlencode({"access_token": token, "token_type": "bearer"}))

    def log_message(self, format, *args):
        pass


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
    print("Dramemex stand-in on http://127.0.0.1:%d" % server.server_address[1], flush=True)
    server.serve_forever()
