/*
 * Tests EntityShredder.ToDataSet, which turns a graph of IEntity objects into a DataSet. Each
 * entity type gets a table with a generated "_<Type>Id" key, and scalar properties become columns.
 * An entity property becomes its own table, referenced from the parent by a "_<Type>Id" column. A
 * list property becomes a table named after the property, and its rows carry the parent's key.
 * Shred builds one invoice with a customer, two lines and an ignored Secret for the first three
 * tests. The last test checks that derived instances still land in the tables of the declared
 * types.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Velvotra.Veldelio.Commons.Entities;
using Xunit;

namespace Velvotra.Veldelio.Tests.Commons
{
    public class EntityShredderTests
    {
        /// <summary>
        /// Invoice holds one of each member kind the shredder handles: a string, a nullable int, an
        /// entity reference, a list of entities and an ignored property.
        /// </summary>
        public class Invoice : IEntity
        {
            public string Number { get; set; }

            public int? Quantity { get; set; }

            public Customer Customer { get; set; }

            public List<Line> Lines { get; set; }

            /// <summary>
            /// Ignore = true keeps Secret out of the table, which is why the first test's expected
            /// column list has no Secret.
            /// </summary>
            [EntityShredder(Ignore = true)]
            public string Secret { get; set; }
        }

        public class Customer : IEntity
        {
            public string Name { get; set; }
        }

        /// <summary>
        /// CreditNote and VipCustomer add properties that their declared base types lack; only the
        /// last test uses them.
        /// </summary>
        public class CreditNote : Invoice
        {
            public string Reason { get; set; }
        }

        public class VipCustomer : Customer
        {
            public int Level { get; set; }
        }

        public class Line : IEntity
        {
            public decimal Amount { get; set; }
        }

        private static DataSet Shred()
        {
            // Quantity stays null, and Lines holds two items with amounts 1 and 2, in the order
            // the list test expects.
            return EntityShredder.ToDataSet(new Invoice
            {
                Number = "F1",
                Customer = new Customer { Name = "ACME" },
                Lines = new List<Line> { new Line { Amount = 1 }, new Line { Amount = 2 } },
                Secret = "hidden"
            });
        }

        [Fact]
        public void ScalarPropertiesBecomeColumnsAndNullableOnesAllowDbNull()
        {
            var invoice = Shred().Tables["Invoice"];

            // The generated key comes first, then the scalars in declaration order, then the key
            // of the Customer reference; Lines adds no column here and Secret is ignored.
            Assert.Equal(new[] { "_InvoiceId", "Number", "Quantity", "_CustomerId" }, invoice.Columns.Cast<DataColumn>().Select(g => g.ColumnName));
            // A nullable int becomes an int column that allows DBNull, since DataColumn does not
            // accept Nullable<int> as its type.
            Assert.Equal(typeof(int), invoice.Columns["Quantity"].DataType);
            Assert.True(invoice.Columns["Quantity"].AllowDBNull);
            Assert.Equal("F1", Assert.Single(invoice.Rows.Cast<DataRow>())["Number"]);
        }

        [Fact]
        public void AnEntityPropertyIsATableReferencedByKey()
        {
            var dataSet = Shred();
            var invoice = dataSet.Tables["Invoice"].Rows[0];
            var customer = Assert.Single(dataSet.Tables["Customer"].Rows.Cast<DataRow>());

            Assert.Equal("ACME", customer["Name"]);
            Assert.Equal(customer["_CustomerId"], invoice["_CustomerId"]);
        }

        [Fact]
        public void AListPropertyIsATableWhoseRowsReferToTheParent()
        {
            var dataSet = Shred();
            var invoiceKey = dataSet.Tables["Invoice"].Rows[0]["_InvoiceId"];
            var lines = dataSet.Tables["Lines"].Rows.Cast<DataRow>().ToList();

            // Amount is decimal, so the boxed cells must be compared with 1m and 2m; boxed ints
            // would not be equal.
            Assert.Equal(new object[] { 1m, 2m }, lines.Select(g => g["Amount"]));
            Assert.All(lines, g => Assert.Equal(invoiceKey, g["_InvoiceId"]));
            // Two relations are expected: Invoice to Customer and Invoice to Lines.
            Assert.Equal(2, dataSet.Relations.Count);
        }

        [Fact]
        public void ADerivedInstanceFillsTheColumnsOfItsDeclaredType()
        {
            // The variable is typed Invoice but holds a CreditNote, and the customer is a
            // VipCustomer.
            Invoice invoice = new CreditNote { Number = "A1", Reason = "refund", Customer = new VipCustomer { Name = "ACME", Level = 1 } };

            var dataSet = EntityShredder.ToDataSet(invoice);

            Assert.Equal("A1", Assert.Single(dataSet.Tables["Invoice"].Rows.Cast<DataRow>())["Number"]);
            Assert.Equal("ACME", Assert.Single(dataSet.Tables["Customer"].Rows.Cast<DataRow>())["Name"]);
        }
    }
}
