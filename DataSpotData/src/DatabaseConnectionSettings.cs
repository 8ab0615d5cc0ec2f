/*
 * Holds what is needed to reach one database and turns it into a vendor-specific connection
 * string. The password is kept twice, plain and encrypted, and each setter refreshes the other.
 * Only the encrypted form goes to XML, because Password carries XmlIgnore, and setting
 * EncryptedPassword on load restores the plain password.
 */
using System;
using DataSpot.Data.Entities;

namespace DataSpot.Data
{
    [Serializable]
    public class DatabaseConnectionSettings
    {
        private string _password;
        private string _encryptedPassword;

        public string Name { get; set; }
        public DatabaseVendor Vendor { get; set; }
        public string Server { get; set; }
        public string Port { get; set; }
        public string Database { get; set; }
        public AuthenticationType AuthenticationType { get; set; }
        public string UserName { get; set; }
        public string EncryptedPassword
        {
            get { return _encryptedPassword; }
            // Both setters write both fields, so a deserializer that fills only this property
            // still leaves Password usable.
            set
            {
                _encryptedPassword = value;
                _password = Util.EncryptionUtil.Decrypt(value);
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                _encryptedPassword = Util.EncryptionUtil.Encrypt(value);
            }
        }

        public DatabaseConnectionSettings()
        {
        }

        public string GetConnectionString()
        {
            switch (Vendor)
            {
                case (DatabaseVendor.SqlServer):
                    return GetSqlServerConnectionString();
                case (DatabaseVendor.MySql):
                    return GetMySqlConnectionString();
                case (DatabaseVendor.Test):
                    // The Test vendor gets an empty string; TestDatabaseConnection's ExecuteSql
                    // overrides never read it.
                    return "";
                default:
                    throw new ApplicationException("Unknown database vendor: " + Vendor);
            }
        }
        
        private string GetSqlServerConnectionString()
        {
        	// The builder escapes values holding separators or quotes.
        	System.Data.SqlClient.SqlConnectionStringBuilder sb = new System.Data.SqlClient.SqlConnectionStringBuilder();
            sb.DataSource = this.Server;
            sb.InitialCatalog = this.Database;

            // Integrated turns on IntegratedSecurity and sets no user or password; every other
            // AuthenticationType value uses UserName and Password as a SQL login.
            switch (this.AuthenticationType)
            {
                case AuthenticationType.Integrated:
                    sb.IntegratedSecurity = true;
                    break;
                default:
                    sb.UserID = this.UserName;
                    sb.Password = this.Password;
                    break;
            }
            
            return sb.ConnectionString;
        }
        
		/// <summary>
		/// The builder quotes a value holding a semicolon, equals sign or quote, so it reads back
		/// whole.
		/// </summary>
		private string GetMySqlConnectionString()
        {
            System.Data.Common.DbConnectionStringBuilder sb = new System.Data.Common.DbConnectionStringBuilder();

            // ConnectionString joins the keys in the order they were set, for example
            // server=db1;port=3306;database=shop;user=app;password=pw.
            sb["server"] = Server;
            sb["port"] = Port;
            sb["database"] = Database;
            sb["user"] = UserName;
            sb["password"] = Password;
            
            return sb.ConnectionString;
        }
    }
}
