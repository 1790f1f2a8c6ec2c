#!/bin/bash
# Builds and serves the pages on their own port as ./serve.sh does, then checks each job over HTTP.
cd "$(dirname "$0")"
export PORT=${TEST_PORT:-8090}
url=http://127.0.0.1:$PORT
log=$(mktemp)
setsid ./serve.sh > "$log" 2>&1 &
server=$!
trap 'kill -- -$server 2>/dev/null; rm -f "$log"' EXIT
status() { [ "$(curl -s -o /dev/null -w '%{http_code}' "$url/$1")" = 200 ]; }
for i in $(seq 120); do
  status Pattern.aspx && break
  sleep 1
done
pass=0 fail=0
check() {
  if "${@:2}"; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL: $1"; fi
}

# Pattern: the second request takes the cached DataSet back through the cast.
check "Pattern.aspx answers 200 twice" eval 'status Pattern.aspx && status Pattern.aspx'

# Cache-API, by postbacks: each posts the page's state back with a button and both text boxes.
field() { sed -n "s/.*id=\"$1\" value=\"\([^\"]*\)\".*/\1/p" <<< "$page"; }
post() {
  page=$(curl -s "$url/Cache-API.aspx" --data-urlencode "__VIEWSTATE=$(field __VIEWSTATE)" \
    --data-urlencode "__EVENTVALIDATION=$(field __EVENTVALIDATION)" \
    --data-urlencode "TextBox1=$2" --data-urlencode "TextBox2=$3" --data-urlencode "$1=go")
}
labels() { [[ $page == *"\"Item1Label\">$1<"* && $page == *"\"ItemLabel2\">$2<"* ]]; }
page=$(curl -s "$url/Cache-API.aspx")
check "first load shows both empty and the duration" \
  eval 'labels "(null)" "(null)" && [[ $page == *">30 seconds<"* ]]'
post UpdateOneButton alpha ""
check "Update one shows it" labels alpha "(null)"
post UpdateTwoButton "" beta
check "Update two shows both" labels alpha beta
post UpdateOneButton gamma ""
check "replacing one evicts two" labels gamma "(null)"
post DeleteOneButton "" ""
check "Delete one leaves both empty" labels "(null)" "(null)"
post UpdateTwoButton "" delta
check "Update two without one leaves it empty" labels "(null)" "(null)"
post UpdateOneButton epsilon ""; post UpdateTwoButton "" zeta; post DeleteTwoButton "" ""
check "Delete two empties two alone" labels epsilon "(null)"

# Callbacks, last: both pages share callbackItem, which is cached for five seconds. Mono 6.8's
# cache ends the server when it expires, so the server is stopped straight after.
label() { curl -s "$url/$1" | sed -n 's/.*id="Label1">\([^<]*\)<.*/\1/p'; }
first=$(label Callbacks.aspx)
time=${first#*: }
check "Callbacks.aspx generates the time" eval '[[ -n $time ]] && [[ $first == "Generated: $time" || $first == "Cached: $time" ]]'
check "Callbacks.aspx then shows it cached" eval '[ "$(label Callbacks.aspx)" = "Cached: $time" ]'
check "Callbacks2.aspx?s=! shows the same entry" eval '[ "$(label "Callbacks2.aspx?s=!")" = "Cached: $time" ]'
kill -- -$server
[ $fail = 0 ] || cat "$log"
echo "$pass passed, $fail failed"
[ $fail = 0 ]
