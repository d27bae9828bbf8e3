#!/usr/bin/env python3
"""Sign-in stand-in. Signing in is another program's job; this stand-in only adds a live block
for a logon id to ZZLIVE and prints the page's address with ZZLiveBlock set to that block.

    python3 stubs/signin.py ADMIN
"""
import os, sqlite3, sys, uuid

logon = sys.argv[1] if len(sys.argv) > 1 else "ADMIN"
block = uuid.uuid4().hex
db = sqlite3.connect(os.path.join(os.path.dirname(os.path.abspath(__file__)), "..", "web", "App_Data", "UID02111A.db"))
db.execute("INSERT INTO ZZLIVE (LIVE_BLOCK, LOGON_ID, LOGON_LANG) VALUES (?, ?, ?)", (block, logon, "EN"))
db.commit()
print("http://127.0.0.1:8080/UID02111A.aspx?ZZLiveBlock=" + block)
