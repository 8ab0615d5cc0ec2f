/*
 * Describes the MySQL test database and opens a connection to it through the program's factory.
 * The port can be set through DATASPOT_MYSQL_PORT and has a fixed fallback.
 */
using System;
using DataSpot.Data;

namespace DataSpot.Tests.MySql
{
    /// <summary>
    /// The MySql connection to the test schema (schema.sql) that run.sh serves on 127.0.0.1.
    /// </summary>
    public static class MySqlTestServer
    {
        /// <summary>
        /// Builds a new object on each read, so a caller can change its copy without touching other
        /// tests.
        /// </summary>
        public static DatabaseConnectionSettings Settings
        {
            get
            {
                return new DatabaseConnectionSettings
                {
                    Name = "mysql",
                    Vendor = DatabaseVendor.MySql,
                    Server = "127.0.0.1",
                    Port = Environment.GetEnvironmentVariable("DATASPOT_MYSQL_PORT") ?? "33706",
                    Database = "dataspot_test",
                    UserName = "dataspot",
                    Password = "dataspot"
                };
            }
        }

        /// <summary>
        /// Reads Settings once, so the name and the settings passed on come from the same object.
        /// </summary>
        public static DatabaseConnection Connect()
        {
            var settings = Settings;
            return DatabaseConnectionFactory.CreateConnection(settings.Name, settings);
        }
    }
}
