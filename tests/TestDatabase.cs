/*
 * Builds the test database once for the "db" collection and offers helpers that the test classes
 * share. xUnit creates TestDatabase once as the collection fixture, and its constructor replaces
 * the whole database with the schema script. Api builds controllers ready to answer, and Rows with
 * Value turns their answers into JSON rows. AddReceipt writes receipt rows directly and answers
 * the new key.
 */
using BusinessOperation_LCS;
using MySqlConnector;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Net.Http;
using System.Web.Http;
using Xunit;

namespace Tests
{
    /// <summary>Recreates the test database from src/Database/schema.sql once per run.</summary>
    public class TestDatabase
    {
        public TestDatabase()
        {
            var builder = new MySqlConnectionStringBuilder(DataAccess.ConnectionString);
            string name = builder.Database;
            // The database name is saved and then cleared, so the connection opens at the server
            // even when that database does not exist yet.
            builder.Database = "";
            string dir = Directory.GetCurrentDirectory();
            while (!File.Exists(Path.Combine(dir, "src/Database/schema.sql"))) dir = Path.GetDirectoryName(dir);
            using (var connection = new MySqlConnection(builder.ConnectionString))
            {
                connection.Open();
                // One multi-statement command drops, recreates and selects the database, then runs
                // the script, so every run starts from an empty schema.
                new MySqlCommand("DROP DATABASE IF EXISTS " + name + "; CREATE DATABASE " + name + "; USE " + name + ";\n"
                    + File.ReadAllText(Path.Combine(dir, "src/Database/schema.sql")), connection).ExecuteNonQuery();
            }
        }

        /// <summary>A controller made as Web API makes it.</summary>
        public static T Api<T>() where T : ApiController, new()
        {
            // Setting Request and Configuration lets actions that build responses from Request
            // work outside a web host.
            return new T { Request = new HttpRequestMessage(), Configuration = new HttpConfiguration() };
        }

        /// <summary>The rows that an action answered, as JSON.</summary>
        public static JArray Rows(object answer)
        {
            // Responses are unwrapped to the object they carry; any other answer is turned into
            // JSON as it is.
            return JArray.FromObject(answer is HttpResponseMessage response ? Value(response) : answer);
        }

        /// <summary>Stock received: a receipt row, as the data that no action writes.</summary>
        public static int AddReceipt(string vWorkSpaceID, int nProductNo, int nStudyProductBatchNo, int nStorageLocationNo, int iReceivedQty)
        {
            // LAST_INSERT_ID in the same command answers the new receipt key, converted to int.
            return System.Convert.ToInt32(DataAccess.ExecuteScalar("INSERT INTO PmsStudyProductReceipt (vWorkSpaceID, nProductNo, nStudyProductBatchNo, nStorageLocationNo, iReceivedQty, vUnit, vRefDocumentNo, dReceiptDate) VALUES (@vWorkSpaceID, @nProductNo, @nStudyProductBatchNo, @nStorageLocationNo, @iReceivedQty, 'Box', 'GRN-1', NOW()); SELECT LAST_INSERT_ID();",
                new { vWorkSpaceID, nProductNo, nStudyProductBatchNo, nStorageLocationNo, iReceivedQty }));
        }

        /// <summary>The value that an action answered inside its response.</summary>
        public static object Value(HttpResponseMessage response)
        {
            return ((ObjectContent)response.Content).Value;
        }
    }

    [CollectionDefinition("db")]
    public class DatabaseCollection : ICollectionFixture<TestDatabase> { }
}
