#!/usr/bin/env bash
# Starts MariaDB and Redis, creates the database and the users that src/App.config names, and
# loads the schema with its first data. Run as root; running it again starts from an empty database.
set -euo pipefail
cd "$(dirname "$0")"
service mariadb start > /dev/null
redis-cli ping > /dev/null 2>&1 || redis-server --daemonize yes > /dev/null
mysql <<'SQL'
DROP DATABASE IF EXISTS zendafen;
CREATE DATABASE zendafen CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'zendafen'@'localhost' IDENTIFIED BY 'zendafen';
CREATE USER IF NOT EXISTS 'zendafen'@'127.0.0.1' IDENTIFIED BY 'zendafen';
GRANT ALL ON zendafen.* TO 'zendafen'@'localhost';
GRANT ALL ON zendafen.* TO 'zendafen'@'127.0.0.1';
-- The program's reads (its read settings) go through an account that can only read.
CREATE USER IF NOT EXISTS 'zendafen_read'@'localhost' IDENTIFIED BY 'zendafen_read';
CREATE USER IF NOT EXISTS 'zendafen_read'@'127.0.0.1' IDENTIFIED BY 'zendafen_read';
GRANT SELECT, EXECUTE ON zendafen.* TO 'zendafen_read'@'localhost';
GRANT SELECT, EXECUTE ON zendafen.* TO 'zendafen_read'@'127.0.0.1';
SQL
mysql zendafen < schema.sql
mysql zendafen < data.sql
