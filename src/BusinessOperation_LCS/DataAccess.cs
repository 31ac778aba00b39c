using MySqlConnector;
using System;
using System.Configuration;
using System.Data;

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
