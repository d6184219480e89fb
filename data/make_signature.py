#!/usr/bin/env python3
# Writes data/StreamingAssets/config_signature.json: for each live-stage JSON file that
# ConfigSignature.EnqueueLoadJson checks, the HMAC-SHA1 of its UTF-8 text with the key in
# src/ConfigSignature.cs, as lowercase hex. Rerun after editing those files.
import hashlib, hmac, json, os, re

root = os.path.join(os.path.dirname(os.path.abspath(__file__)), "..")
assets = os.path.join(root, "data", "StreamingAssets")
code = open(os.path.join(root, "src", "ConfigSignature.cs"), encoding="utf-8-sig").read()
key = re.search(r'const string Key = "([^"]*)"', code).group(1)

names = ["InGameConfig.json"] + sorted(n for n in os.listdir(assets)
                                       if re.fullmatch(r"M\d+\.cs\.json|.+\.(nc|ec)\.json", n))
sigs = []
for n in names:
    text = open(os.path.join(assets, n), encoding="utf-8").read()
    sigs.append({n: hmac.new(key.encode("utf-8"), text.encode("utf-8"), hashlib.sha1).hexdigest()})
with open(os.path.join(assets, "config_signature.json"), "w", encoding="ascii", newline="\n") as f:
    f.write(json.dumps({"signature": sigs}, indent=1) + "\n")
print("\n".join("%s %s" % next(iter(s.items())) for s in sigs))
