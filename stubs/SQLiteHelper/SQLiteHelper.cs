// A small stand-in for the third-party SQLiteHelper class, with only the members this program
// calls. Values always go to SQLite as parameters; table and column names come from the caller.
using System.Collections.Generic;

namespace System.Data.SQLite
{
    public class SQLiteHelper
    {
        private SQLiteCommand cmd;

        /// <summary>
        /// The command must already have an open connection.
        /// </summary>
        public SQLiteHelper(SQLiteCommand command)
        {
            cmd = command;
        }

        public DataTable Select(string sql)
        {
            return Select(sql, new Dictionary<string, object>());
        }

        public DataTable Select(string sql, Dictionary<string, object> parameters)
        {
            cmd.CommandText = sql;
            cmd.Parameters.Clear();
            foreach (KeyValuePair<string, object> parameter in parameters)
            {
                cmd.Parameters.AddWithValue(parameter.Key, parameter.Value);
            }

            DataTable dt = new DataTable();
            using (SQLiteDataReader reader = cmd.ExecuteReader())
            {
                dt.Load(reader);
            }
            return dt;
        }

        public void Insert(string table, Dictionary<string, object> values)
        {
            cmd.Parameters.Clear();
            List<string> columns = new List<string>();
            List<string> names = new List<string>();
            foreach (KeyValuePair<string, object> value in values)
            {
                string name = "@v" + names.Count;
                columns.Add(value.Key);
                names.Add(name);
                cmd.Parameters.AddWithValue(name, value.Value);
            }

            cmd.CommandText = "INSERT INTO " + table + " (" + string.Join(", ", columns) + ") VALUES (" + string.Join(", ", names) + ")";
            cmd.ExecuteNonQuery();
        }

        public void Update(string table, Dictionary<string, object> values, string column, object value)
        {
            cmd.Parameters.Clear();
            List<string> assignments = new List<string>();
            foreach (KeyValuePair<string, object> pair in values)
            {
                string name = "@v" + assignments.Count;
                assignments.Add(pair.Key + " = " + name);
                cmd.Parameters.AddWithValue(name, pair.Value);
            }
            cmd.Parameters.AddWithValue("@where", value);

            cmd.CommandText = "UPDATE " + table + " SET " + string.Join(", ", assignments) + " WHERE " + column + " = @where";
            cmd.ExecuteNonQuery();
        }
    }
}
