#!/bin/bash
# Starts a private MariaDB on 127.0.0.1:3307 (data in a temporary folder) unless one answers
# there, and creates the database and user of the sample module's leg_master.ini.
PORT=3307
SOCK=/tmp/leg_mariadb_$PORT.sock
if ! mariadb-admin --protocol=tcp -h127.0.0.1 -P$PORT -uleg -plegpass ping >/dev/null 2>&1; then
  DATA=$(mktemp -d /tmp/leg_mariadb.XXXXXX)
  mariadb-install-db --no-defaults --user="$(id -un)" --datadir="$DATA" --auth-root-authentication-method=socket >"$DATA.log" 2>&1 || { cat "$DATA.log"; exit 1; }
  mariadbd --no-defaults --user="$(id -un)" --datadir="$DATA" --bind-address=127.0.0.1 --port=$PORT --socket=$SOCK --skip-log-bin >>"$DATA.log" 2>&1 &
  for i in $(seq 60); do mariadb-admin --socket=$SOCK -uroot ping >/dev/null 2>&1 && break; sleep 1; done
  mariadb --socket=$SOCK -uroot <<'SQL' || exit 1
CREATE DATABASE IF NOT EXISTS leg_sample;
CREATE USER IF NOT EXISTS 'leg'@'127.0.0.1' IDENTIFIED BY 'legpass';
CREATE USER IF NOT EXISTS 'leg'@'localhost' IDENTIFIED BY 'legpass';
GRANT ALL ON leg_sample.* TO 'leg'@'127.0.0.1';
GRANT ALL ON leg_sample.* TO 'leg'@'localhost';
SQL
fi
# Sample data of the quest system, which the Teleport form lists for quest requirements.
mariadb --protocol=tcp -h127.0.0.1 -P$PORT -uleg -plegpass leg_sample <<'SQL' || exit 1
CREATE TABLE IF NOT EXISTS leg_quest_mainquests (QuestID varchar(10) NOT NULL PRIMARY KEY, Title varchar(64) NOT NULL);
INSERT IGNORE INTO leg_quest_mainquests VALUES ('Q1', 'The Lost Key'), ('Q2', 'Bandit Camp'), ('Q3', 'Sunken Temple');
SQL
mariadb-admin --protocol=tcp -h127.0.0.1 -P$PORT -uleg -plegpass ping
