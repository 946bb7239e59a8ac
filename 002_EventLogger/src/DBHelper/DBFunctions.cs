/*
 * Reads devices from the ipmi database and reads and writes event data in the EventLogs database
 * through SQLite. Each public method opens its own connection from DBConfig, runs a statement
 * through SQLiteHelper on a command bound to that connection, and closes it. Any exception is
 * caught and turned into null or false, so callers learn of failure only through the return value.
 * In MainWindow each timer tick calls GetAllDevices, then for each device GetSELInfo,
 * InsertEventLogs once per new entry, and finally UpdateSELInfo or InsertSELInfo.
 */
using System;

using System.Collections.Generic;
using System.Linq;

using System.Data;
using System.Data.SQLite;

using EventLogger.Model;

namespace EventLogger.DBHelper
{
    public static class DBFunctions
    {
        /// <summary>
        /// Opens and closes a connection to the ipmi file only; true means the open succeeded, and
        /// no table is read.
        /// </summary>
        public static bool TestConnection()
        {
            try
            {
                using (SQLiteConnection con = new SQLiteConnection(DBConfig.IPMIDataSource))
                {
                    con.Open();
                    con.Close();
                }

                return true;
            }
            catch (Exception) 
            {
                return false;
            }
        }

        /// <summary>
        /// Maps every DeviceList row to a Device; returns null both when the table has no rows and
        /// when anything throws.
        /// </summary>
        public static List<Device> GetAllDevices()
        {
            // Stays null unless at least one row exists, so an empty table and a failed read look
            // the same to the caller.
            List<Device> devList = null;
            try
            {
                using (SQLiteConnection con = new SQLiteConnection(DBConfig.IPMIDataSource))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        con.Open();
                        cmd.Connection = con;

                        SQLiteHelper sqlh = new SQLiteHelper(cmd);

                        DataTable dt = sqlh.Select("Select * From DeviceList");

                        if(dt.Rows.Count>0)
                        {
                            devList = new List<Device>();

                            foreach (DataRow dr in dt.Rows)
                            {
                                Device dev = new Device();

                                // Numbers and dates go through their string form, so an empty or
                                // null column throws, and the catch below returns null for the
                                // whole list, not just that row.
                                dev.ID = Convert.ToInt32(dr["ID"].ToString());
                                dev.IPAddress = dr["IPAddress"].ToString();
                                dev.GroupID = Convert.ToInt32(dr["GroupID"].ToString());
                                dev.Name = dr["Name"].ToString();
                                dev.Description = dr["Description"].ToString();
                                dev.UserName = dr["UserName"].ToString();
                                dev.Password = dr["Password"].ToString();
                                dev.LastSignInTime = Convert.ToDateTime(dr["LastSignInTime"].ToString());
                                // Converts the raw column value; a DBNull here throws
                                // InvalidCastException and ends the read with null.
                                dev.IsLoggedIn = Convert.ToBoolean(dr["IsLoggedIn"]);

                                devList.Add(dev);
                            }
                        }

                        con.Close();
                    }

                    return devList;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Looks up the stored summary for one IP address, bound as a parameter; returns null when
        /// none exists or on error.
        /// </summary>
        public static SELInfo GetSELInfo(string ipaddress)
        {
            SELInfo selInfo = null;

            try
            {
                using (SQLiteConnection con = new SQLiteConnection(DBConfig.EventLogDataSource))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        con.Open();
                        cmd.Connection = con;

                        SQLiteHelper sqlh = new SQLiteHelper(cmd);

                        Dictionary<string, object> parameters = new Dictionary<string, object>();
                        parameters["@ipaddress"] = ipaddress;

                        DataTable dt = sqlh.Select("Select * From SELInfo WHERE IPAddress = @ipaddress", parameters);

                        if (dt.Rows.Count > 0)
                        {
                            selInfo = new SELInfo();

                            // Each matching row overwrites the same object, so with duplicate rows
                            // for an address the last one read wins.
                            foreach (DataRow dr in dt.Rows)
                            {
                                selInfo.ID = Convert.ToInt32(dr["ID"].ToString());
                                selInfo.IPAddress = dr["IPAddress"].ToString();
                                selInfo.TotalRecords = Convert.ToInt32(dr["TotalRecords"].ToString());
                                selInfo.REA = Convert.ToDateTime(dr["REA"].ToString());
                                selInfo.FreeSpace = Convert.ToInt32(dr["FreeSpace"].ToString());
                            }
                        }

                        con.Close();
                    }
                }
                return selInfo;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Adds a summary row keyed by column name; ID is not written.
        /// </summary>
        public static bool InsertSELInfo(SELInfo selInfo)
        {
            try
            {
                using (SQLiteConnection con = new SQLiteConnection(DBConfig.EventLogDataSource))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        cmd.Connection = con;
                        con.Open();

                        SQLiteHelper sqlh = new SQLiteHelper(cmd);

                        Dictionary<string, object> values = new Dictionary<string, object>();

                        values["IPAddress"] = selInfo.IPAddress;                       
                        values["TotalRecords"] = selInfo.TotalRecords;                        
                        values["REA"] = selInfo.REA;
                        values["FreeSpace"] = selInfo.FreeSpace;

                        sqlh.Insert("SELInfo", values);

                        con.Close();
                    }

                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes all fields, ID included, passing IPAddress as the key column and the record's own
        /// address as the key value.
        /// </summary>
        public static bool UpdateSELInfo(SELInfo selInfo)
        {
            try
            {
                using (SQLiteConnection con = new SQLiteConnection(DBConfig.EventLogDataSource))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        cmd.Connection = con;
                        con.Open();

                        SQLiteHelper sqlh = new SQLiteHelper(cmd);

                        Dictionary<string, object> values = new Dictionary<string, object>();

                        values["ID"] = selInfo.ID;
                        values["IPAddress"] = selInfo.IPAddress;
                        values["TotalRecords"] = selInfo.TotalRecords;
                        values["REA"] = selInfo.REA;
                        values["FreeSpace"] = selInfo.FreeSpace;

                        sqlh.Update("SELInfo", values, "IPAddress", selInfo.IPAddress);

                        con.Close();
                    }

                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Stores one event row; EventID is not written.
        /// </summary>
        public static bool InsertEventLogs(EvtLog eventLog)
        {
            try
            {
                using (SQLiteConnection con = new SQLiteConnection(DBConfig.EventLogDataSource))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        cmd.Connection = con;
                        con.Open();

                        SQLiteHelper sqlh = new SQLiteHelper(cmd);

                        Dictionary<string, object> values = new Dictionary<string, object>();

                        values["IPAddress"] = eventLog.IPAddress;
                        values["SensorType"] = eventLog.SensorType;
                        values["SensorName"] = eventLog.SensorName;
                        values["TimeStamp"] = eventLog.TimeStamp;
                        values["Description"] = eventLog.Description;
                        // LogTime is the local time of the insert, unlike TimeStamp, which comes
                        // from the device entry.
                        values["LogTime"] = DateTime.Now;

                        sqlh.Insert("EventLog", values);

                        con.Close();
                    }

                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Fields are not zero-padded: month 7, day 4, 9:05:03.007 gives "-7-4 9:5:3.7" after the
        /// year.
        /// </summary>
        private static string DateTimeSQLite(DateTime datetime)
        {
            string dateTimeFormat = "{0}-{1}-{2} {3}:{4}:{5}.{6}";
            return String.Format(dateTimeFormat, datetime.Year, datetime.Month, datetime.Day, datetime.Hour, datetime.Minute, datetime.Second, datetime.Millisecond);
        }
    }
}
