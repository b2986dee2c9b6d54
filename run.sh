#!/usr/bin/env bash
# ./run.sh build   builds the program, the stand-ins under stubs/ and the tests
# ./run.sh test    builds, then runs every test under a virtual display
# ./run.sh start   builds, then starts the program with the stand-ins (stubs/data answers)
# ./run.sh with COMMAND...   builds, then runs COMMAND with the stand-ins, as start runs the program
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
cd "$here"

build() {
  mkdir -p stubs/out
  gcc -shared -fPIC -O2 -o stubs/out/libwininet.so stubs/native/wininet.c
  cp stubs/out/libwininet.so stubs/out/liburlmon.so
  dotnet build -nologo -v q liuliang.slnx
}

# what the program needs from stubs/ on its paths
export MONO_BROWSER_ENGINE=webkit MONO_IOMAP=all
export MONO_PATH="$here/stubs/out${MONO_PATH:+:$MONO_PATH}"
export LD_LIBRARY_PATH="$here/stubs/out${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
export PATH="$here/stubs/path:$PATH"

case "${1:-}" in
  build) build ;;
  test)
    build
    # a crash of the test host ends the run at once, instead of hanging in Mono's crash reporter
    export MONO_DEBUG=no-gdb-backtrace
    xvfb-run -a -s "-screen 0 1366x768x24" dotnet test -nologo --no-build tests/liuliang.Tests ;;
  start) "$0" with mono bin/liuliang.exe ;;
  with)
    shift
    build
    mkdir -p bin/data
    export STUB_COOKIE_FILE="${STUB_COOKIE_FILE:-$here/bin/data/cookies.txt}"
    export STUB_IEXPLORE_LOG="${STUB_IEXPLORE_LOG:-$here/bin/data/iexplore.log}"
    port=$(python3 -c 'import socket; s=socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
    mono stubs/out/stub-server.exe stubs/data "$port" > bin/data/server.log 2>&1 &
    server=$!
    trap 'kill $server 2>/dev/null' EXIT
    until grep -q listening bin/data/server.log; do sleep 0.2; done
    http_proxy="http://127.0.0.1:$port" "$@" ;;
  *) sed -n '2,5p' "$0"; exit 2 ;;
esac
