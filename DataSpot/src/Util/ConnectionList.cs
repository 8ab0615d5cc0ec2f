/*
 * A serializable list of database connection settings.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DataSpot.Data;

namespace DataSpot.Util {
    [Serializable]
    public class ConnectionList : List<DatabaseConnectionSettings> {
        public ConnectionList() {
        }
    }
}
