-- Event log database, the file "EventLogs". DateTime values are kept as text, as written by
-- System.Data.SQLite, e.g. '2024-01-31 13:45:00.123'.
CREATE TABLE SELInfo (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    IPAddress TEXT,
    TotalRecords INTEGER,
    REA TEXT,
    FreeSpace INTEGER
);

CREATE TABLE EventLog (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    IPAddress TEXT,
    SensorType INTEGER,
    SensorName TEXT,
    TimeStamp TEXT,
    Description TEXT,
    LogTime TEXT
);
