/*
 * Runs the MySQL schema proxy and connection against the live test schema from MySqlTestServer.
 * The expected values depend on that schema's data: tables customer, orders and visit, a foreign
 * key from orders.customer_id to customer.id, a procedure customer_orders and a function
 * order_count. Each test opens a fresh connection through Proxy() or MySqlTestServer.Connect().
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DataSpot.Data;
using DataSpot.Data.Entities;
using Xunit;

namespace DataSpot.Tests.MySql
{
    public class MySqlVendorTests
    {
        static IDatabaseSchemaProxy Proxy()
        {
            return MySqlTestServer.Connect().SchemaProxy;
        }

        static IEnumerable<string> Names(IEnumerable<Routine> routines)
        {
            return routines.Select(r => r.Name);
        }

        [Fact]
        public void TableList()
        {
            // Matching anywhere, "rder" finds only orders.
            Assert.Equal(new[] { "orders" }, Proxy().GetTables("rder", false).Select(t => t.TableName));
        }

        [Fact]
        public void ColumnsWithKeysAndSizes()
        {
            var p = Proxy();
            // The keys are compared in alphabetical order, as the columns are listed. The notes
            // column reports int.MaxValue as its size, and IsQuotedValueColumn is true for the
            // name column.
            var customer = p.GetTableColumns("customer").ToDictionary(c => c.ColumnName);
            Assert.Equal(new[] { "email", "id", "name", "notes" }, customer.Keys);
            Assert.True(customer["id"].IsPrimaryKey);
            Assert.Equal(50, customer["name"].Size);
            Assert.Equal(int.MaxValue, customer["notes"].Size);
            Assert.True(customer["email"].IsNullable);
            var orders = p.GetTableColumns("orders").ToDictionary(c => c.ColumnName);
            Assert.True(orders["customer_id"].IsForeignKey);
            Assert.False(orders["id"].IsForeignKey);
            Assert.True(p.IsQuotedValueColumn("customer", "name"));
        }

        [Fact]
        public void RowsFilteredSortedAndLimited()
        {
            var filters = new List<ColumnFilter> { new ColumnFilter("customer_id", "=", "1") };
            // Customer 1 has orders 10 and 11. Sorting by id DESC with a limit of 1 keeps only 11.
            var rows = Proxy().GetTableRows("orders", 1, filters, "id DESC").Tables[0].AsEnumerable();
            Assert.Equal(new[] { 11 }, rows.Select(r => r.Field<int>("id")));
        }

        [Fact]
        public void RecordByKeyAndByColumn()
        {
            var p = Proxy();
            // A NULL column comes back as DBNull.Value, not null. The search value "9.25" is sent
            // as a string parameter and finds order 12. An id with no row in visit gives an empty
            // list.
            var byKey = p.GetTableRecord("customer", "2").ToDictionary(c => c.ColumnName);
            Assert.Equal("Bob", byKey["name"].Value);
            Assert.Equal(System.DBNull.Value, byKey["email"].Value);
            Assert.True(byKey["id"].IsPrimaryKey);
            var byColumn = p.GetTableRecord("orders", "amount", "9.25").ToDictionary(c => c.ColumnName);
            Assert.Equal(12, byColumn["id"].Value);
            Assert.True(byColumn["customer_id"].IsForeignKey);
            Assert.Empty(p.GetTableRecord("visit", "1"));
        }

        [Fact]
        public void ForeignKeysAndReferences()
        {
            var p = Proxy();
            // Both directions must return the same single key, with the orders side in
            // FkDisplayName and the customer side in DisplayName.
            foreach (var keys in new[] { p.GetTableForeignKeyColumns("orders"), p.GetTableReferences("customer") })
            {
                var fk = Assert.Single(keys);
                Assert.Equal("orders.customer_id", fk.FkDisplayName);
                Assert.Equal("customer.id", fk.DisplayName);
            }
        }

        [Fact]
        public void FindColumn()
        {
            // As a prefix, "note" matches only customer.notes, whose size is int.MaxValue.
            var column = Assert.Single(Proxy().GetColumns("note", true));
            Assert.Equal("customer", column.TableName);
            Assert.Equal(int.MaxValue, column.Size);
        }

        [Fact]
        public void Procedures()
        {
            // The definition and the body search both find the marker text in the procedure body.
            // Parameters accept a schema-qualified name. ExecuteStoredProc sends CALL
            // customer_orders(1), which returns the two orders of customer 1.
            var p = Proxy();
            Assert.Equal(new[] { "customer_orders" }, Names(p.GetStoredProcs("orders", false)));
            Assert.Contains("proc_body_marker", p.GetStoredProcDefinition("customer_orders"));
            var param = Assert.Single(p.GetStoredProcParameters("dataspot_test.customer_orders"));
            Assert.Equal("cust", param.Name);
            var rows = p.ExecuteStoredProc("customer_orders", "1").Tables[0].AsEnumerable();
            Assert.Equal(new[] { 10, 11 }, rows.Select(r => r.Field<int>("id")));
            Assert.Equal(new[] { "customer_orders" }, Names(p.SearchStoredProcs("proc_body_marker")));
        }

        [Fact]
        public void Functions()
        {
            // ExecuteFunction returns the value in a column named Result. Here it is 2, the order
            // count for customer 1.
            var p = Proxy();
            Assert.Equal(new[] { "order_count" }, Names(p.GetFunctions("order", true)));
            Assert.Contains("func_body_marker", p.GetFunctionDefinition("order_count"));
            Assert.Contains(p.GetFunctionParameters("dataspot_test.order_count"), x => x.Name == "cust");
            Assert.Equal(2, p.ExecuteFunction("order_count", "1").Tables[0].Rows[0].Field<int>("Result"));
            Assert.Equal(new[] { "order_count" }, Names(p.SearchFunctions("func_body_marker")));
        }

        [Fact]
        public void SqlStatement()
        {
            // Without a table name, the first table is read by index. With "customer" given, the
            // table can be read by that name, and @id is bound from an SqlParameter.
            var ds = MySqlTestServer.Connect().GetDataSet("SELECT name FROM customer WHERE email IS NULL");
            Assert.Equal("Bob", ds.Tables[0].Rows[0]["name"]);
            ds = MySqlTestServer.Connect().GetDataSet("SELECT name FROM customer WHERE id = @id", "customer", new SqlParameter("@id", 3));
            Assert.Equal("Cy", ds.Tables["customer"].Rows[0]["name"]);
        }
    }
}
