using System;
using System.Data;
using System.IO;
using Npgsql;
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.SCCore;

namespace Torrozo.Core.RT.DBCore
{
    /// <summary>
    /// The RT's PostgreSQL database, reached with the connection settings System.DB.*. Values in
    /// new SQL are passed as parameters @p0, @p1, ... in the order given.
    /// </summary>
    public static class DB
    {
        private static string _connectionString;

        public static DataBaseStatus Status { get; private set; } = DataBaseStatus.Close;

        /// <summary>
        /// Connects with the settings and applies the schema file, whose statements create only
        /// the tables that are missing.
        /// </summary>
        public static void Initialize(string schemaFile)
        {
            _connectionString = new NpgsqlConnectionStringBuilder
            {
                Host = SC.GetStringValue("System.DB.Host"),
                Port = SC.GetValue<int>("System.DB.Port"),
                Database = SC.GetStringValue("System.DB.Name"),
                Username = SC.GetStringValue("System.DB.User"),
                Password = SC.GetStringValue("System.DB.Password"),
                // Mono's WCF host leaves an ambient System.Transactions transaction on the thread
                // that opens it; the RT's statements take none of it.
                Enlist = false,
            }.ConnectionString;
            try
            {
                ExecuteNonQuery(File.ReadAllText(schemaFile), true);
                Status = DataBaseStatus.Open;
            }
            catch (Exception ex)
            {
                Status = DataBaseStatus.Error;
                LOG.Error("Database initialization failed: " + ex.Message, ex);
            }
        }

        private static NpgsqlCommand CreateCommand(NpgsqlConnection connection, string sql, object[] args)
        {
            var command = new NpgsqlCommand(sql, connection);
            for (int i = 0; i < args.Length; i++)
                command.Parameters.AddWithValue("p" + i, args[i] ?? DBNull.Value);
            return command;
        }

        public static DataSet ExecuteDataSet(string sql, params object[] args)
        {
            using (var connection = new NpgsqlConnection(_connectionString))
            using (var adapter = new NpgsqlDataAdapter(CreateCommand(connection, sql, args)))
            {
                var dataSet = new DataSet();
                adapter.Fill(dataSet);
                return dataSet;
            }
        }

        public static DataSet ExecuteDataset(string sql, params object[] args) => ExecuteDataSet(sql, args);

        public static DataTable ExecuteDataTable(string sql, params object[] args)
        {
            return ExecuteDataSet(sql, args).Tables[0];
        }

        /// <summary>
        /// Runs the statements, inside one transaction when asked, and returns the rows affected.
        /// </summary>
        public static int ExecuteNonQuery(string sql, bool inTransaction, params object[] args)
        {
            using (var connection = new NpgsqlConnection(_connectionString))
            {
                connection.Open();
                using (var transaction = inTransaction ? connection.BeginTransaction() : null)
                using (var command = CreateCommand(connection, sql, args))
                {
                    int rows = command.ExecuteNonQuery();
                    transaction?.Commit();
                    return rows;
                }
            }
        }

        public static int Insert(string sql, params object[] args)
        {
            return ExecuteNonQuery(sql, false, args);
        }
    }
}
