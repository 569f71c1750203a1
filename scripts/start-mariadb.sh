#!/usr/bin/env bash
# Installs Debian's MariaDB when it is missing, starts it on 127.0.0.1:3306 and loads 002_DbEnt/schema.sql into a
# fresh database "backend", reached by the user backend/backend (the connection strings of the tests and README).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
if ! command -v mariadbd >/dev/null 2>&1 && ! command -v mysqld >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
if ! mariadb-admin ping >/dev/null 2>&1; then
    mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
    (mysqld_safe --user=mysql --bind-address=127.0.0.1 --port=3306 >/dev/null 2>&1 &)
    for i in $(seq 1 60); do
        mariadb-admin ping >/dev/null 2>&1 && break
        sleep 1
    done
fi
mariadb -uroot <<SQL
DROP DATABASE IF EXISTS backend;
DROP DATABASE IF EXISTS dbo;
CREATE DATABASE backend CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'backend'@'localhost' IDENTIFIED BY 'backend';
CREATE USER IF NOT EXISTS 'backend'@'127.0.0.1' IDENTIFIED BY 'backend';
GRANT ALL ON backend.* TO 'backend'@'localhost';
GRANT ALL ON backend.* TO 'backend'@'127.0.0.1';
SQL
mariadb -uroot backend < "$here/../002_DbEnt/schema.sql"
mariadb -uroot -e "GRANT EXECUTE ON dbo.* TO 'backend'@'localhost'; GRANT EXECUTE ON dbo.* TO 'backend'@'127.0.0.1';"
