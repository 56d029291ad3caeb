#!/bin/bash
# Starts the site and checks what the page sends through nginx on 127.0.0.1:8080.
cd "$(dirname "$0")/.."
set -m
./start.sh > /tmp/bingmap-start.log 2>&1 &
site=$!
trap 'kill -- -$site; wait' EXIT
page=http://127.0.0.1:8080/BingMapDetails.aspx
for i in $(seq 60)
do
    [ "$(curl -s -m 30 -o /dev/null -w '%{http_code}' "$page?url=x&Name=a")" = 200 ] && break
    sleep 1
done
passed=0
failed=0

# check NAME QUERY STATUS TEXT...: the page answers QUERY with STATUS and every TEXT.
check()
{
    local body ok=1 text
    body=$(curl -s -m 30 -w '%{http_code}' "$page?$2")
    [ "${body: -3}" = "$3" ] || ok=0
    for text in "${@:4}"
    do
        [[ $body == *"$text"* ]] || ok=0
    done
    if [ $ok = 1 ]
    then
        passed=$((passed + 1))
    else
        failed=$((failed + 1))
        echo "FAILED: $1"
    fi
}

check "dashboard values cleaned and escaped" \
    "url=http%253A%252F%252Fexample.org%252Fd%253Flookatfunction%253Dgo%2526x%253D1&Name=O%27Neil&isCameraSensitive=TRUE&width=300&height=50%25" 200 \
    "loadDashboard(&#39;http://example.org/d?lookatfunction=parent.go&amp;x=1&#39;,&#39;O\u0027Neil&#39;,&#39;True&#39;,&#39;300&#39;,&#39;50%&#39;)" \
    "function loadDashboard("
check "javascript: address emptied" "url=javascript:alert(1)&Name=a" 200 "loadDashboard(&#39;&#39;,"
check "hidden javascript: address emptied" "url=%20java%09script:alert(1)&Name=a" 200 "loadDashboard(&#39;&#39;,"
check "colon after a slash kept" "url=a/b:c&Name=a" 200 "loadDashboard(&#39;a/b:c&#39;,"
check "optional values left out" "url=x&Name=a" 200 "&#39;False&#39;,&#39;&#39;,&#39;&#39;)"
check "camera flag not true or false" "url=x&Name=a&isCameraSensitive=yes" 500

echo "$passed passed, $failed failed"
[ $failed = 0 ]
