/*
 * Tests the in-memory Test vendor through the same factory, schema proxy and script builder the
 * program uses. The expected values come from that vendor's sample tables Address, Contact, Email
 * and Phone in schema dbo. One connection and its proxy are made once for the class and shared by
 * the schema tests, which only read through them. The last two tests use
 * DatabaseConnectionSettings alone, covering XML serialization of the password and the connection
 * string for each vendor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using DataSpot.Data;
using DataSpot.Data.Entities;
using DataSpot.Data.Util;
using MySql.Data.MySqlClient;
using Xunit;

namespace DataSpot.Tests.Data
{
    /// <summary>
    /// The in-memory Test vendor, through the connection the program makes.
    /// </summary>
    public class TestVendorTests
    {
        /// <summary>
        /// Static, so it is created once, when the class is first used, and every test sees the
        /// same instance.
        /// </summary>
        static readonly DatabaseConnection Connection = DatabaseConnectionFactory.CreateConnection(
            "t", new DatabaseConnectionSettings { Name = "t", Vendor = DatabaseVendor.Test });
        static readonly IDatabaseSchemaProxy Proxy = Connection.SchemaProxy;

        [Fact]
        public void TableList()
        {
            // The flag picks prefix matching over matching anywhere in the name, without regard to
            // case. With true, "con" finds Contact but "act" finds nothing; with false, "act"
            // finds Contact. Results come in name order.
            Assert.Equal(new[] { "Address", "Contact", "Email", "Phone" }, Proxy.GetTables("", false).Select(t => t.TableName));
            Assert.Equal(new[] { "Contact" }, Proxy.GetTables("con", true).Select(t => t.TableName));
            Assert.Empty(Proxy.GetTables("act", true));
            Assert.Equal(new[] { "Contact" }, Proxy.GetTables("act", false).Select(t => t.TableName));
        }

        [Fact]
        public void ColumnsWithKeys()
        {
            // A schema-qualified name is accepted. Columns come in table order, with EmailID as
            // the primary key and ContactFK as the foreign key.
            var columns = Proxy.GetTableColumns("dbo.Email");
            Assert.Equal(new[] { "EmailID", "ContactFK", "EmailAddress" }, columns.Select(c => c.ColumnName));
            Assert.Equal(new[] { true, false, false }, columns.Select(c => c.IsPrimaryKey));
            Assert.Equal(new[] { false, true, false }, columns.Select(c => c.IsForeignKey));
            Assert.Equal(100, columns[2].Size);
        }

        [Fact]
        public void RowsAndFilteredRows()
        {
            // With null filters and sort, all six Email rows fall under the limit of 100. The LIKE
            // value carries its own quotes, as a filter value enters the query as SQL text. The
            // two filters together leave exactly one row.
            Assert.Equal(6, Proxy.GetTableRows("Email", 100, null, null).Tables[0].Rows.Count);
            var filters = new List<ColumnFilter> { new ColumnFilter("ContactFK", "=", "3"), new ColumnFilter("EmailAddress", "LIKE", "'Casey@%'") };
            var rows = Proxy.GetTableRows("dbo.Email", 100, filters, "EmailID DESC").Tables[0];
            Assert.Equal(new[] { "Casey@Morgan.example" }, rows.AsEnumerable().Select(r => r["EmailAddress"]));
        }

        [Fact]
        public void RecordByKeyAndByColumn()
        {
            // The two-argument form looks the row up by primary key and gives its values in column
            // order. A key with no row gives an empty list. The three-argument form searches a
            // named column; there, the first value is the EmailID.
            var record = Proxy.GetTableRecord("Contact", "2");
            Assert.Equal(new object[] { 2, "Sam", "Porter" }, record.Select(v => v.Value));
            Assert.True(record[0].IsPrimaryKey);
            Assert.Equal(6, Proxy.GetTableRecord("Email", "EmailAddress", "alex@samplesoftware.example")[0].Value);
            Assert.Empty(Proxy.GetTableRecord("Contact", "99"));
        }

        [Fact]
        public void ForeignKeysAndReferences()
        {
            // Phone holds exactly one foreign key. FullName gives schema.table.column of the
            // referenced side, and FkDisplayName gives table.column of the referencing side
            // without schema. Three tables reference Contact, listed by name.
            var fk = Proxy.GetTableForeignKeyColumns("Phone").Single();
            Assert.Equal("dbo.Contact.ContactID", fk.FullName);
            Assert.Equal("Phone.ContactFK", fk.FkDisplayName);
            Assert.Equal(new[] { "Address", "Email", "Phone" }, Proxy.GetTableReferences("dbo.Contact").Select(r => r.FkTableName));
        }

        [Fact]
        public void FindColumn()
        {
            // The flag works as in GetTables. As a prefix, "contact" matches one column in each of
            // the four tables. Anywhere in the name, "address" matches AddressID and EmailAddress.
            Assert.Equal(new[] { "Address", "Contact", "Email", "Phone" }, Proxy.GetColumns("contact", true).Select(c => c.TableName));
            Assert.Equal(new[] { "AddressID", "EmailAddress" }, Proxy.GetColumns("address", false).Select(c => c.ColumnName));
        }

        [Fact]
        public void Scripts()
        {
            string n = Environment.NewLine;
            // Scripts put names in brackets, one column per line with a leading comma, and use
            // Environment.NewLine. WHERE compares the primary key with 0. INSERT and UPDATE use
            // the column name as the value, in quotes for the text columns and bare for ContactID.
            Assert.Equal("SELECT [ContactID]" + n + ", [FirstName]" + n + ", [LastName]" + n + "FROM Contact" + n + "WHERE [ContactID] = 0" + n,
                SqlQueryBuilder.GetTableSelect("Contact", Connection));
            Assert.Equal("INSERT INTO Contact (" + n + "[ContactID]" + n + ", [FirstName]" + n + ", [LastName]" + n + ")" + n + "VALUES (" + n
                + "ContactID" + n + ", 'FirstName'" + n + ", 'LastName'" + n + ")" + n, SqlQueryBuilder.GetTableInsert("Contact", Connection));
            Assert.Equal("UPDATE Contact SET" + n + "[ContactID] = ContactID" + n + ", [FirstName] = 'FirstName'" + n + ", [LastName] = 'LastName'" + n
                + "WHERE [ContactID] = 0" + n, SqlQueryBuilder.GetTableUpdate("Contact", Connection));
            Assert.Equal("DELETE FROM Contact WHERE [ContactID] = 0" + n, SqlQueryBuilder.GetTableDelete("Contact", Connection));
        }

        [Fact]
        public void PasswordIsSavedOnlyEncrypted()
        {
            // The password holds a ';'. The XML carries only the EncryptedPassword element, and
            // reading the XML back restores the plain Password.
            var settings = new DatabaseConnectionSettings { Name = "s", Vendor = DatabaseVendor.MySql, Password = "secret;1" };
            var serializer = new XmlSerializer(typeof(DatabaseConnectionSettings));
            var writer = new StringWriter();
            serializer.Serialize(writer, settings);
            Assert.DoesNotContain("secret", writer.ToString());
            Assert.Contains("<EncryptedPassword>" + settings.EncryptedPassword + "</EncryptedPassword>", writer.ToString());
            var read = (DatabaseConnectionSettings)serializer.Deserialize(new StringReader(writer.ToString()));
            Assert.Equal("secret;1", read.Password);
        }

        [Fact]
        public void ConnectionStringForEachVendor()
        {
            // One settings object is switched through the vendors. A MySQL password holding ';'
            // and '=' is written so that MySqlConnectionStringBuilder parses it back unchanged.
            // Integrated SQL Server authentication drops the user and password. Test gives an
            // empty string, and Unknown throws ApplicationException both here and in the factory.
            var settings = new DatabaseConnectionSettings { Server = "db", Port = "3307", Database = "shop", UserName = "u", Password = "p",
                AuthenticationType = AuthenticationType.UserPassword };
            settings.Vendor = DatabaseVendor.MySql;
            Assert.Equal("server=db;port=3307;database=shop;user=u;password=p", settings.GetConnectionString());
            settings.Password = "p;w=1";
            Assert.Equal("p;w=1", new MySqlConnectionStringBuilder(settings.GetConnectionString()).Password);
            settings.Password = "p";
            settings.Vendor = DatabaseVendor.SqlServer;
            Assert.Equal("Data Source=db;Initial Catalog=shop;User ID=u;Password=p", settings.GetConnectionString());
            settings.AuthenticationType = AuthenticationType.Integrated;
            Assert.Equal("Data Source=db;Initial Catalog=shop;Integrated Security=True", settings.GetConnectionString());
            settings.Vendor = DatabaseVendor.Test;
            Assert.Equal("", settings.GetConnectionString());
            settings.Vendor = DatabaseVendor.Unknown;
            Assert.Throws<ApplicationException>(() => settings.GetConnectionString());
            Assert.Throws<ApplicationException>(() => DatabaseConnectionFactory.CreateConnection("u", settings));
        }
    }
}
