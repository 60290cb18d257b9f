#!/usr/bin/env python3
# Stand-in for the CIV coding server that src/ZALVOTRA/CivClient.cs talks to (outside the bench). It listens on
# 127.0.0.1:PORT (stubs/devices.sh); the program takes the address from FormTaraturaScheda.current_boardSetting
# (ip_addr, port). A request is the XML of one CivProtocolData (src/ZALVOTRA/Admin.cs) ended by the client's
# shutdown of its sending side; the answer is the XML of one CivProtocolDataResult. command is "NAME SERIAL":
# - CHECK: command "CODE_CALCULATE" for a code of hex digits, "ERRORE_NO_CODICE" (refused) for any other;
# - TARGET: data = accepted, rt_value = rt, code "{rt:00}\{reason}" as Admin.cs describes c_result.code;
# - INJECTION: command "CODE_CALCULATE" and trg_res with the request's rt.
# Usage: civ.py [PORT] (default 5030)
import re
import socketserver
import string
import sys
import xml.etree.ElementTree as ET


def answer(req):
    name = (req.findtext("command") or "").split(" ")[0]
    code = req.findtext("code") or ""
    rt = int(req.findtext("rt") or 0)
    res = ET.Element("CivProtocolDataResult")
    if name == "CHECK":
        ok = code != "" and all(c in string.hexdigits for c in code)
        ET.SubElement(res, "command").text = "CODE_CALCULATE" if ok else "ERRORE_NO_CODICE"
    elif name == "TARGET":
        data = ET.SubElement(res, "data")
        for tag, value in (("result", "true"), ("reason", "0"), ("rt_value", str(rt)), ("code", "%02d\\0" % rt)):
            ET.SubElement(data, tag).text = value
    elif name == "INJECTION":
        ET.SubElement(res, "command").text = "CODE_CALCULATE"
        ET.SubElement(ET.SubElement(res, "trg_res"), "rt").text = str(rt)
    return ET.tostring(res)


class Handler(socketserver.StreamRequestHandler):
    def handle(self):
        text = self.rfile.read().decode("utf-8")
        req = ET.fromstring(re.sub(r"^\s*<\?xml[^>]*\?>", "", text))
        self.wfile.write(answer(req))


socketserver.ThreadingTCPServer.allow_reuse_address = True
socketserver.ThreadingTCPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 5030), Handler).serve_forever()
