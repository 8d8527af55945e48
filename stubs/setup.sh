#!/usr/bin/env bash
# Makes the stand-ins' CA and certificate in stubs/run/ (once), has the system and Mono trust the
# CA, and binds the certificate to the TS's soft-trigger port (8088, or $1) for Mono's HttpListener.
set -eu
cd "$(dirname "$0")"
mkdir -p run && cd run
port=${1:-8088}
if [ ! -f cert.pem ]; then
  # A CA name of its own each time, so that no CA made by an earlier setup stands in Mono's store
  # under the same name.
  openssl req -x509 -newkey rsa:2048 -nodes -keyout ca.key -out ca.pem -days 3650 -subj "/CN=Back end stand-in CA $(openssl rand -hex 4)" 2>/dev/null
  openssl req -newkey rsa:2048 -nodes -keyout key.pem -out cert.csr -subj "/CN=localhost" 2>/dev/null
  printf 'subjectAltName=DNS:localhost,DNS:127.0.0.1,IP:127.0.0.1\nbasicConstraints=CA:FALSE\nextendedKeyUsage=serverAuth\n' > ext.cnf
  openssl x509 -req -in cert.csr -CA ca.pem -CAkey ca.key -CAcreateserial -out cert.pem -days 3650 -extfile ext.cnf 2>/dev/null
  openssl x509 -in cert.pem -outform DER -out cert.cer
  openssl rsa -in key.pem -outform PVK -pvk-none -out key.pvk 2>/dev/null
fi
if ! cmp -s ca.pem /usr/local/share/ca-certificates/backend-standin-ca.crt; then
  cp ca.pem /usr/local/share/ca-certificates/backend-standin-ca.crt
  update-ca-certificates >/dev/null 2>&1
fi
httpcfg -del -port "$port" >/dev/null 2>&1 || true
httpcfg -add -port "$port" -cert cert.cer -pvk key.pvk >/dev/null
