-- The local score database that SQLITECLASS reads and writes.
CREATE TABLE IF NOT EXISTS tbl_current_selection (
	player_name TEXT
);

CREATE TABLE IF NOT EXISTS tbl_score (
	player_name TEXT,
	player_score INTEGER,
	player_country TEXT,
	max_stage_no INTEGER,
	count_clean_shot INTEGER
);
