-- Device database, the file "ipmi". DateTime values are kept as text, e.g. '2024-01-31 13:45:00'.
-- IsLoggedIn holds 0 or 1. GetAllDevices reads nothing at all if any row has a NULL or bad value.
CREATE TABLE DeviceList (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    IPAddress TEXT,
    GroupID INTEGER,
    Name TEXT,
    Description TEXT,
    UserName TEXT,
    Password TEXT,
    LastSignInTime TEXT,
    IsLoggedIn INTEGER
);
