using MySqlConnector;
using System;
using System.Configuration;
using System.Data;
using System.Linq;

namespace BusinessOperation_LCS
{
    /// <summary>
    /// The one data-access helper of all repositories: runs parameterized SQL on the
    /// database of the connection string "PmsConnection". Each "@Name" in the SQL is bound
    /// to the property of that name of the values object (a DTO or an anonymous object).
    /// </summary>
    public class DataAccess
    {
        public static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["PmsConnection"].ConnectionString; }
        }

        static MySqlCommand Command(MySqlConnection connection, string sql, object values)
        {
            MySqlCommand command = new MySqlCommand(sql, connection);
            if (values != null)
            {
                foreach (var property in values.GetType().GetProperties())
                {
                    if (sql.IndexOf("@" + property.Name, StringComparison.OrdinalIgnoreCase) >= 0)
                        command.Parameters.AddWithValue("@" + property.Name, property.GetValue(values) ?? DBNull.Value);
                }
            }
            return command;
        }

        public static DataSet ExecuteDataSet(string sql, object values = null)
        {
            DataSet ds = new DataSet();
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            using (MySqlDataAdapter adapter = new MySqlDataAdapter(Command(connection, sql, values)))
            {
                adapter.Fill(ds);
            }
            return ds;
        }

        public static DataTable ExecuteDataTable(string sql, object values = null)
        {
            DataSet ds = ExecuteDataSet(sql, values);
            return ds.Tables.Count > 0 ? ds.Tables[ds.Tables.Count - 1] : new DataTable();
        }

        public static object ExecuteScalar(string sql, object values = null)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                return Command(connection, sql, values).ExecuteScalar();
            }
        }

        public static int ExecuteNonQuery(string sql, object values = null)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                return Command(connection, sql, values).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Inserts a master row (when its key is 0) or updates it, with the columns named and dModifyOn;
        /// with audit, appends a copy of the saved row to the audit table. Returns the row's key.
        /// </summary>
        public static int SaveMaster(string table, string key, string columns, object values, bool audit = false)
        {
            string[] cols = columns.Split(',');
            int id = Convert.ToInt32(values.GetType().GetProperty(key).GetValue(values));
            if (id > 0)
                ExecuteNonQuery("UPDATE " + table + " SET " + string.Join(", ", cols.Select(c => c + " = @" + c)) + ", dModifyOn = NOW() WHERE " + key + " = @" + key, values);
            else
                id = Convert.ToInt32(ExecuteScalar("INSERT INTO " + table + " (" + columns + ", dModifyOn) VALUES (@" + string.Join(", @", cols) + ", NOW()); SELECT LAST_INSERT_ID();", values));
            if (audit)
                SaveAudit(table, key, id);
            return id;
        }

        /// <summary>Appends a copy of the saved row of a master to its audit table.</summary>
        public static void SaveAudit(string table, string keyColumn, object key)
        {
            ExecuteNonQuery("INSERT INTO " + table + "_Audit SELECT NULL, t.* FROM " + table + " t WHERE " + keyColumn + " = @key", new { key });
        }

        /// <summary>Every saved version of one row of a master, oldest first.</summary>
        public static DataTable GetAudit(string table, string keyColumn, object key)
        {
            return ExecuteDataTable("SELECT * FROM " + table + "_Audit WHERE " + keyColumn + " = @key ORDER BY nAuditNo", new { key });
        }
    }
}
