/*
 * Turns a vendor, name and connection string, or a saved settings object, into the matching
 * vendor-specific DatabaseConnection. The settings overload builds the connection string from the
 * settings first and then goes through the same vendor switch.
 */
using System;
using DataSpot.Data.Entities;

namespace DataSpot.Data
{
	public class DatabaseConnectionFactory
	{
	    public static DatabaseConnection CreateConnection(string name, DatabaseConnectionSettings settings)
	    {
	        return CreateConnection(settings.Vendor, name, settings.GetConnectionString());
	    }
	    
	    public static DatabaseConnection CreateConnection(DatabaseVendor vendor, string name, string connStr)
	    {
	        switch (vendor)
	        {
	            case DatabaseVendor.SqlServer:
	                return new SqlServer.SqlServerDatabaseConnection(name, connStr);
				case DatabaseVendor.MySql:
					return new MySql.MySqlDatabaseConnection(name, connStr);
				case DatabaseVendor.Test:
					return new Test.TestDatabaseConnection(name, connStr);
	            default:
	               	// Any vendor value without a case here, including an integer cast to
	               	// DatabaseVendor, ends in this exception.
	               	throw new ApplicationException("Unknown database vendor: " + vendor);
	        }
	    }
	}
}
