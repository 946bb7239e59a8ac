/*
 * Builds SQLite connection strings for the two database files, ipmi and EventLogs, both placed in
 * the process's current directory.
 */
using System.IO;

namespace EventLogger.DBHelper
{
    public class DBConfig
    {
        /// <summary>
        /// Set once when the type is first initialized, so a later change of current directory does
        /// not move either file.
        /// </summary>
        public static string ipmiFile = Directory.GetCurrentDirectory() + "\\ipmi";

        public static string IPMIDataSource
        {            
            get
            {
                return string.Format("data source={0}", ipmiFile);
            }
        }

        public static string EventLogsFile = Directory.GetCurrentDirectory() + "\\EventLogs";

        public static string EventLogDataSource
        {
            get
            {
                return string.Format("data source={0}", EventLogsFile);
            }
        }
    }
}
