#!/usr/bin/env bash
# Starts what a run of the TS needs, each only when it does not answer yet: the certificates
# (setup.sh), the RabbitMQ broker with its management plugin (for rabbitmqadmin), the gateway
# stand-in on 8080 and the WAVE stand-in on 7001.
# Their output goes to stubs/run/*.log; stop.sh ends the stand-ins.
set -u
cd "$(dirname "$0")"
bash setup.sh
if ! rabbitmqctl status >/dev/null 2>&1; then
  rabbitmq-server -detached >/dev/null 2>&1
  for i in $(seq 1 60); do rabbitmqctl status >/dev/null 2>&1 && break; sleep 2; done
fi
rabbitmq-plugins enable rabbitmq_management >/dev/null
start() {
  curl -s -o /dev/null "https://127.0.0.1:$2/" && return
  python3 "$1.py" "$2" > "run/$1.log" 2>&1 & echo $! > "run/$1.pid"
  for i in $(seq 1 50); do curl -s -o /dev/null "https://127.0.0.1:$2/" && return; sleep 0.2; done
  echo "stand-in $1 did not start"; exit 1
}
start gateway 8080
start wave 7001
