-- The legacy main database that SQLiteQueriesClass reads and writes.
-- sqlite3 <the database file that SQLiteQueriesClass names> < legacy.sql
-- Columns and types follow the class's queries and reader calls (GetString for TEXT, GetInt32 for INTEGER).
-- No InfoGame row: VersionDB inserts the version on the first start.
-- Characters and Requeriments start empty: every character that Requeriments lists must be an unlocked
-- Characters row (RunLevel, DataBase), and no caller needs any.

CREATE TABLE InfoGame (version TEXT NOT NULL, mapPosition INTEGER NOT NULL DEFAULT 0);

CREATE TABLE level (level INTEGER NOT NULL, stars INTEGER NOT NULL DEFAULT 0, end INTEGER NOT NULL DEFAULT 0, estado INTEGER NOT NULL DEFAULT 0, user TEXT NOT NULL DEFAULT 'user1');

CREATE TABLE Characters (name TEXT PRIMARY KEY, cant INTEGER NOT NULL DEFAULT 0, maxStorage INTEGER NOT NULL DEFAULT 0, unlocked INTEGER NOT NULL DEFAULT 0, costo INTEGER NOT NULL DEFAULT 0);

CREATE TABLE Requeriments (level INTEGER NOT NULL, character TEXT NOT NULL, cant INTEGER NOT NULL DEFAULT 0);

CREATE TABLE Wallet (user TEXT NOT NULL, cant_coins INTEGER NOT NULL DEFAULT 0);

CREATE TABLE PowerUps (name TEXT NOT NULL, cant INTEGER NOT NULL DEFAULT 0);

-- The six power-ups that Store shows, none owned at the start.
INSERT INTO PowerUps (name, cant) VALUES ('Freeze', 0);
INSERT INTO PowerUps (name, cant) VALUES ('Destroy', 0);
INSERT INTO PowerUps (name, cant) VALUES ('Swap', 0);
INSERT INTO PowerUps (name, cant) VALUES ('Reverse', 0);
INSERT INTO PowerUps (name, cant) VALUES ('Slow', 0);
INSERT INTO PowerUps (name, cant) VALUES ('Comodin', 0);
