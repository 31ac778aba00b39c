using System;
using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Text;

namespace Utility_LCS
{
    public class Utilities
    {
        public enum DataObjOpenSaveModeEnum { Add = 1, Edit = 2 }

        public enum DataRetrievalModeEnum { ListAllFilter = 1 }

        /// <summary>A JSON array of row objects as a DataTable.</summary>
        public static DataTable ConvertJSONToDataTable(string json)
        {
            return JsonConvert.DeserializeObject<DataTable>(json);
        }

        /// <summary>The rows of a table as objects of T, each column into the property of its name; the column named by skipColumn is left out.</summary>
        public static List<T> ConvertDataTable<T>(DataTable dt, string skipColumn) where T : new()
        {
            List<T> list = new List<T>();
            foreach (DataRow row in dt.Rows)
            {
                T item = new T();
                foreach (DataColumn column in dt.Columns)
                {
                    var property = typeof(T).GetProperty(column.ColumnName);
                    if (property != null && column.ColumnName != skipColumn && row[column] != DBNull.Value)
                        property.SetValue(item, Convert.ChangeType(row[column], Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType));
                }
                list.Add(item);
            }
            return list;
        }

        /// <summary>The stored form of a password: the Base64 of its SHA-256 hash.</summary>
        public static string EncryptPassword(string password)
        {
            using (SHA256 sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? "")));
        }
    }
}
