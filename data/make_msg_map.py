#!/usr/bin/env python3
# Writes data/StreamingAssets/res_msg_map.json from src/MessageID.cs: one entry per MessageID member,
# in declaration order (the member's value is its index). The game's wording is not in the code, so
# each text is the member's name followed by one "%s" for each argument its callers pass
# (MessageManager.GetMessage / SimplePopup.AddTopInformation). Rerun after MessageID changes.
import json, os, re, glob

root = os.path.join(os.path.dirname(os.path.abspath(__file__)), "..")
src = os.path.join(root, "src")

def strip_comments(t):
    t = re.sub(r"/\*.*?\*/", "", t, flags=re.S)
    return re.sub(r"//[^\n]*", "", t)

body = strip_comments(open(os.path.join(src, "MessageID.cs"), encoding="utf-8-sig").read())
body = body[body.index("enum MessageID"):]
body = body[body.index("{") + 1:body.index("}")]
names = [re.sub(r"\[[^\]]*\]", "", n).strip() for n in body.split(",")]
names = [n for n in names if n]
assert all(re.fullmatch(r"\w+", n) for n in names), "members with explicit values are not expected"

def call_args(text, open_paren):
    # Top-level arguments of the call whose "(" is at open_paren.
    depth, args, cur, i = 0, [], "", open_paren
    quote = None
    while i < len(text):
        c = text[i]
        if quote:
            cur += c
            if c == "\\": cur += text[i + 1]; i += 1
            elif c == quote: quote = None
        elif c in "\"'":
            quote = c; cur += c
        elif c in "([{":
            depth += 1
            if depth > 1: cur += c
        elif c in ")]}":
            depth -= 1
            if depth == 0:
                args.append(cur.strip()); break
            cur += c
        elif c == "," and depth == 1:
            args.append(cur.strip()); cur = ""
        else:
            cur += c
        i += 1
    return args

counts = {}
for f in glob.glob(os.path.join(src, "**", "*.cs"), recursive=True):
    t = strip_comments(open(f, encoding="utf-8-sig", errors="replace").read())
    for m in re.finditer(r"\b(GetMessage|AddTopInformation)\s*\(", t):
        args = call_args(t, m.end() - 1)
        ids = re.fullmatch(r"MessageID\.(\w+)", args[0]) if args else None
        if not ids:
            continue
        n = len(args) - 1
        if n == 1 and re.fullmatch(r"new\s+object\s*\[\s*\]\s*\{(.*)\}", args[1], re.S):
            n = len(call_args("(" + re.search(r"\{(.*)\}", args[1], re.S).group(1) + ")", 0))
        counts[ids.group(1)] = max(counts.get(ids.group(1), 0), n)

# Ids the callers compute or pass through a variable (read from the callers, see the files named).
def run(first, n, k):
    i = names.index(first)
    for name in names[i:i + n]:
        counts[name] = max(counts.get(name, 0), k)
run("GachaCostCoin", 4, 1)           # GachaMenuNode: GachaCost + PaymentType (1..4), point
run("LiveStageCondition01", 6, 1)    # AchieveConditionPopup: + AchieveType, reward.border
run("NewInformation01", 18, 1)       # NewInformationPopup: (MessageID)(281 + type), infoParam
for name in ("R70022", "C10502"):    # SimplePopup recovery window: time, hours, minutes
    if name in names:
        counts[name] = 3

items = [{"msg": n + "".join(" %s" for _ in range(counts.get(n, 0)))} for n in names]
out = os.path.join(root, "data", "StreamingAssets", "res_msg_map.json")
with open(out, "w", encoding="utf-8") as f:
    json.dump({"json": items}, f, ensure_ascii=False, indent=0)
    f.write("\n")
print("%d entries, %d with arguments -> %s" % (len(items), sum(1 for n in names if counts.get(n)), out))
