#!/usr/bin/env bash
# Builds the solution and runs every test, starting what the tests need: an X display for the
# WinForms controls, the RabbitMQ broker (localhost:5672, guest) and the stand-ins with their
# certificates (stubs/start.sh). Stops what it started.
set -u
cd "$(dirname "$0")"
export MONO_IOMAP=all
pids=()
broker=0
cleanup() {
  for p in "${pids[@]}"; do kill "$p" 2>/dev/null; done
  bash stubs/stop.sh
  [ "$broker" = 1 ] && rabbitmqctl stop >/dev/null 2>&1
}
trap cleanup EXIT

if [ -z "${DISPLAY:-}" ]; then
  Xvfb :97 -screen 0 1024x768x24 >/dev/null 2>&1 & pids+=($!)
  export DISPLAY=:97
  sleep 1
fi

rabbitmqctl status >/dev/null 2>&1 || broker=1
bash stubs/start.sh || exit 1

dotnet build Elmebex.Wacs.slnx -nologo -v q || exit 1
dotnet test Elmebex.Wacs.slnx --no-build -nologo 2>&1 | tee /tmp/wacs-test.log
rc=${PIPESTATUS[0]}
sed -nE 's/.*Failed: *([0-9]+), Passed: *([0-9]+).*/\2 passed, \1 failed/p' /tmp/wacs-test.log | tail -n 1
exit "$rc"
