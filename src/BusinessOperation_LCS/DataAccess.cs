using MySqlConnector;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace BusinessOperation_LCS
{
    /// <summary>
    /// The one data-access helper of all repositories: runs parameterized SQL on the
    /// database of the connection string "PmsConnection". Each "@Name" in the SQL is bound
    /// to the property of that name of the values object (a DTO or an anonymous object), or to
    /// the entry of that name where the values are a dictionary.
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
                foreach (var value in Values(values))
                {
                    if (sql.IndexOf("@" + value.Key, StringComparison.OrdinalIgnoreCase) >= 0)
                        command.Parameters.AddWithValue("@" + value.Key, value.Value ?? DBNull.Value);
                }
            }
            return command;
        }

        static IDictionary<string, object> Values(object values)
        {
            return values as IDictionary<string, object> ?? values.GetType().GetProperties().ToDictionary(p => p.Name, p => p.GetValue(values));
        }

        /// <summary>A table or column name, which can't be a parameter: only letters, digits and '_' pass.</summary>
        public static string Name(string identifier)
        {
            if (!Regex.IsMatch(identifier ?? "", @"^\w+$"))
                throw new ArgumentException("Not a table or column name: " + identifier);
            return identifier;
        }

        /// <summary>"a = @prefix_a AND b = @prefix_b ..." (joined by separator) for the given columns, their values added to parameters.</summary>
        public static string Pairs(IDictionary<string, string> pairs, string prefix, string separator, IDictionary<string, object> parameters)
        {
            foreach (var pair in pairs ?? new Dictionary<string, string>())
                parameters[prefix + "_" + Name(pair.Key)] = pair.Value;
            return string.Join(separator, (pairs ?? new Dictionary<string, string>()).Keys.Select(c => c + " = @" + prefix + "_" + c));
        }

        /// <summary>
        /// Inserts rows (DTOs, or column/value dictionaries) into a table, each with the values that name one of
        /// its columns, and dModifyOn where it has one; returns the rows saved. A table's first column is its key;
        /// a row whose unique columns match a saved row updates that row.
        /// </summary>
        public static DataTable InsertRows(string table, IEnumerable<object> rows)
        {
            DataColumnCollection columns = Columns(table);
            List<string> keys = new List<string> { "NULL" };
            foreach (object row in rows)
            {
                var values = Values(row).Where(v => columns.Contains(v.Key) && v.Key != columns[0].ColumnName).ToDictionary(v => v.Key, v => v.Value);
                if (columns.Contains("dModifyOn"))
                    values["dModifyOn"] = DateTime.Now;
                keys.Add(ExecuteScalar("INSERT INTO " + table + " (" + string.Join(", ", values.Keys) + ") VALUES (@" + string.Join(", @", values.Keys) + ") ON DUPLICATE KEY UPDATE "
                    + string.Join("", values.Keys.Select(c => c + " = @" + c + ", ")) + columns[0].ColumnName + " = LAST_INSERT_ID(" + columns[0].ColumnName + "); SELECT LAST_INSERT_ID();", values).ToString());
            }
            return ExecuteDataTable("SELECT * FROM " + table + " WHERE " + columns[0].ColumnName + " IN (" + string.Join(", ", keys) + ")");
        }

        /// <summary>The columns of a table; a master's first column is its key.</summary>
        public static DataColumnCollection Columns(string table)
        {
            return ExecuteDataTable("SELECT * FROM " + Name(table) + " LIMIT 0").Columns;
        }

        /// <summary>The rows of a DataTable as column/value dictionaries.</summary>
        public static IEnumerable<object> Rows(DataTable dt)
        {
            return dt.Rows.Cast<DataRow>().Select(r => dt.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => r[c]));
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
        /// with audit, appends a copy of the saved row to the audit table. Returns the row's key; null
        /// when there are no values or no row has the key.
        /// </summary>
        public static int? SaveMaster(string table, string key, string columns, object values, bool audit = false)
        {
            if (values == null)
                return null;
            string[] cols = columns.Split(',');
            int id = Convert.ToInt32(values.GetType().GetProperty(key).GetValue(values));
            if (id > 0)
            {
                if (ExecuteNonQuery("UPDATE " + table + " SET " + string.Join(", ", cols.Select(c => c + " = @" + c)) + ", dModifyOn = NOW() WHERE " + key + " = @" + key, values) == 0)
                    return null;
            }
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

        /// <summary>Whether the table keeps the history of its rows in an audit table.</summary>
        public static bool HasAudit(string table)
        {
            return ExecuteScalar("SELECT 1 FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @audit", new { audit = table + "_Audit" }) != null;
        }

        /// <summary>Every saved version of one row of a master, oldest first.</summary>
        public static DataTable GetAudit(string table, string keyColumn, object key)
        {
            return ExecuteDataTable("SELECT * FROM " + table + "_Audit WHERE " + keyColumn + " = @key ORDER BY nAuditNo", new { key });
        }
    }
}
