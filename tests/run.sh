#!/usr/bin/env bash
# Builds everything and runs all tests: a throwaway MariaDB (own data folder, 127.0.0.1, own port)
# holds the MySql vendor's test schema, and the tests run on a virtual display with a throwaway
# HOME, where the program keeps its settings.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build tests -nologo -v q
tmp=$(mktemp -d)
port=${DATASPOT_MYSQL_PORT:-33706}
mariadb-install-db --user=root --datadir="$tmp/data" > "$tmp/install.log"
mariadbd --user=root --datadir="$tmp/data" --socket="$tmp/sock" --port="$port" \
  --bind-address=127.0.0.1 > "$tmp/mariadb.log" 2>&1 &
db=$!
trap 'kill $db; wait $db || true; rm -rf "$tmp"' EXIT
for i in $(seq 60); do
  mariadb -S "$tmp/sock" -u root -e 'select 1' > /dev/null 2>&1 && break
  sleep 1
done
mariadb -S "$tmp/sock" -u root < tests/MySql/schema.sql
mkdir "$tmp/home"
HOME="$tmp/home" DATASPOT_MYSQL_PORT=$port xvfb-run -a dotnet test tests --no-build -nologo
