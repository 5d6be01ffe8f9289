-- Stand-in series database: sqlite3 series.db < stubs/series.sql
-- local_series as the program reads it: column 0 the series name, column 1 its id.
CREATE TABLE local_series (name TEXT, id INTEGER);
INSERT INTO local_series VALUES ('Single Show', 80001);
INSERT INTO local_series VALUES ('Many Arts', 80002);
INSERT INTO local_series VALUES ('Nothing Here', 80003);
INSERT INTO local_series VALUES ('Logo Show', 80004);
