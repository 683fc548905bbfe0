#!/usr/bin/env bash
# Local stand-in for the S3 storage: installs the npm package s3rver and starts it in the background
# on 127.0.0.1:4568 with a fresh temporary data folder and the bucket "selsalio-backup" (keys S3RVER / S3RVER).
set -e
cd "$(dirname "$0")"
npm ci --silent --no-audit --no-fund
data=$(mktemp -d)
nohup npx s3rver -d "$data" -a 127.0.0.1 -p 4568 --silent --configure-bucket selsalio-backup >/dev/null 2>&1 &
for i in $(seq 100); do
    (echo > /dev/tcp/127.0.0.1/4568) 2>/dev/null && exit 0
    sleep 0.2
done
echo "s3rver did not start" >&2
exit 1
