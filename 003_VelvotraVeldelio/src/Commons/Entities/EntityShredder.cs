/*
 * Turns an entity object graph into a DataSet. BuildDataSet reflects over a type and creates one
 * table per entity or list property, named after the property (the root table is named after the
 * type). Each table gets a string key column "_<Table>Id", one column per plain-typed property,
 * and relations to its child tables. ToDataSet then walks an instance with LoadData, which adds
 * one row per object under a freshly generated Guid key. A single entity property is linked
 * through a foreign key column in the parent row. A list item is linked through a parent key
 * column in the item's row. Properties marked with EntityShredderAttribute and Ignore = true are
 * skipped by both the schema and the data passes.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Common.Logging;
using Velvotra.Veldelio.Utils.Reflexions;

namespace Velvotra.Veldelio.Commons.Entities
{
    public class EntityShredder
    {
        private static ILog LOGGER = LogManager.GetLogger(typeof (EntityShredder));
        private const BindingFlags shredderBindingFlags = BindingFlags.Instance | BindingFlags.Public;

        /// <summary>
        /// The schema is built from T and the root row goes into T's table, so a derived instance
        /// held as T fills the columns of T.
        /// </summary>
        public static DataSet ToDataSet<T>(T entity) where T:IEntity
        {
            // The schema is built even for a null entity, so callers always get the full table
            // layout back, with empty tables in that case.
            DataSet dataSet = BuildDataSet(typeof (T));
            if (entity != null)
            {
                // The table name matches BuildDataSet's naming of the root table after the type,
                // for example "Order" for an Order entity.
                DataTable entityDataTable = dataSet.Tables[typeof(T).Name];
                LoadData(dataSet, entityDataTable, entity, null, null);
            }
            return dataSet;
        }

        private static void LoadDataTable()
        {
            
        }

        /// <summary>
        /// Adds one row for instance to dataTable and returns the Guid string generated as that
        /// row's key. parentKey and parentKeyName are only passed when instance is a list item; its
        /// row then stores the owning row's key in the column BuildRelation added.
        /// </summary>
        private static string LoadData(DataSet dataSet, DataTable dataTable, object instance, string parentKey, string parentKeyName)
        {
            // Same naming as BuildSchemaTable, so table "Order" gives "_OrderId". Every table
            // built by this class has this column.
            string key = "_" + dataTable.TableName + "Id";
            // A new Guid is made for each row, so keys are unique within the DataSet but differ on
            // every call.
            string guidKey = Guid.NewGuid().ToString();
            // Values are placed by column index. Slots that no property fills stay null.
            var values = new object[dataTable.Columns.Count];

            if (dataTable.Columns.Contains(key))
            {
                int indx = dataTable.Columns.IndexOf(key);
                values[indx] = guidKey;
                if (LOGGER.IsDebugEnabled)
                {
                    LOGGER.Debug(String.Format("Primary key {0} - value {1}", key, guidKey));
                }
            }
            else
            {
                if (LOGGER.IsDebugEnabled)
                {
                    LOGGER.Debug(String.Format("No primary key"));
                }
            }

            // For a list property Lines of an Order, the child table "Lines" holds column
            // "_OrderId", and here it receives the Order row's Guid.
            if (!string.IsNullOrEmpty(parentKeyName))
            {
                var parendKeyIndx = dataTable.Columns.IndexOf(parentKeyName);
                values[parendKeyIndx] = parentKey;
                if (LOGGER.IsDebugEnabled)
                {
                    LOGGER.Debug(String.Format("Parent key {0} - value {1}", parentKeyName, parentKey));
                }
            }else
            {
                if (LOGGER.IsDebugEnabled)
                {
                    LOGGER.Debug(String.Format("No parent key"));
                }
            }

            // Single child entities are loaded first so that their generated key can be stored in
            // this row's foreign key column before the row is added. Properties of a derived type
            // that the declared type's schema lacks are left out here and below.
            foreach(var propertyInfo in instance.GetType().GetProperties(BindingFlags.Instance|BindingFlags.Public).Where(g=>typeof(IEntity).IsAssignableFrom(g.PropertyType) && !IsFilter(g) && dataTable.Columns.Contains("_" + g.Name + "Id")).ToList())
            {
                object propertyValue = propertyInfo.GetValue(instance, null);
                if (propertyValue != null)
                {
                    // Child tables are looked up by property name, matching how GetSchemaTable
                    // named them.
                    DataTable dataRelationTable = dataSet.Tables[propertyInfo.Name];
                    // The child gets no parent key, because the link lives in this row's
                    // "_<Property>Id" column and is filled from the returned key.
                    string dataRelationKey = LoadData(dataSet, dataRelationTable, propertyValue, null, null);
                    int index = dataTable.Columns.IndexOf("_" + propertyInfo.Name + "Id");
                    values[index] = dataRelationKey;
                }
            }

            // Plain-typed, non-list properties are copied into the column with the same name.
            // Properties with no such column in this table are not copied.
            foreach (var systemPropertyInfo in instance.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(g=>g.PropertyType.IsSystemType() && !g.PropertyType.IsList() && !IsFilter(g) && dataTable.Columns.Contains(g.Name)).ToList())
            {
                values[dataTable.Columns.IndexOf(systemPropertyInfo.Name)] = systemPropertyInfo.GetValue(instance, null);
                if (LOGGER.IsDebugEnabled)
                {
                    LOGGER.Debug(String.Format("Value name {0} - value {1}", systemPropertyInfo.Name,systemPropertyInfo.GetValue(instance, null)));
                }
            }
            // The row now holds its key, foreign keys and plain values. List items are added after
            // it, each carrying this row's guidKey.
            dataTable.Rows.Add(values);
            
            foreach(var propertyInfo in instance.GetType().GetProperties(BindingFlags.Instance|BindingFlags.Public).Where(g=>g.PropertyType.IsGenericList() && !IsFilter(g) && dataSet.Tables.Contains(g.Name)).ToList())
            {
                object genericListValue = propertyInfo.GetValue(instance, null);
                if (genericListValue != null)
                {
                    // The indexer and Count getters are found on the runtime type of the list, so
                    // any list type that exposes both can be walked by index.
                    MethodInfo getMethodInfo = genericListValue.GetType().GetMethod("get_Item", BindingFlags.GetProperty|BindingFlags.Instance |BindingFlags.Public | BindingFlags.NonPublic);
                    MethodInfo getCountMethodInfo = genericListValue.GetType().GetMethod("get_Count", BindingFlags.GetProperty|BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    int count = (int)getCountMethodInfo.Invoke(genericListValue, new object[] { });
                    DataTable dataRelationTable = dataSet.Tables[propertyInfo.Name];
                    for (int index = 0; index < count; index++)
                    {
                        object indexedValueInList = getMethodInfo.Invoke(genericListValue, new object[] {index});
                        // Each item goes into the table named after the list property, with this
                        // row's key and key column name as its parent link.
                        LoadData(dataSet, dataRelationTable, indexedValueInList, guidKey, key);
                    }
                }
            }
            return guidKey;
        }

        /// <summary>
        /// Writes the text gathered in writer to the log between banner lines, only when debug
        /// logging is on.
        /// </summary>
        private static void PrintOutput(TextWriter writer,string caption)
        {
            if (!LOGGER.IsDebugEnabled) return;
            var builder = new StringBuilder();
            builder.Append(" ");
            builder.Append("==============================");
            builder.Append("==============================");
            builder.Append(caption);
            builder.Append("==============================");
            builder.Append("==============================");
            builder.Append(" ");
            builder.Append(writer.ToString());
            LOGGER.Debug(builder.ToString());
        }



        public static DataSet BuildDataSet(Type type)
        {
            DataSet ds = new DataSet();
            // The root table takes the type's name. Nested tables take the names of the properties
            // that reach them.
            GetSchemaTable(ds, type, type.Name);
            return ds;
        }

        /// <summary>
        /// Returns the table named tableName, building it first if it is not there yet. Because an
        /// existing table is returned at once, a type that refers back to itself ends the
        /// recursion. It also means two properties with the same name share one table, whose
        /// columns come from the first type seen.
        /// </summary>
        private static DataTable GetSchemaTable(DataSet dataSet, Type type,string tableName)
        {
            var dataTable = dataSet.Tables[tableName];
            if(dataTable != null)
                return dataTable;
            dataTable = BuildSchemaTable(type,tableName);
            dataSet.Tables.Add(dataTable);
            // An entity-typed property becomes a child table. BuildRelation then adds
            // "_<Property>Id" to this table to point at the child's key.
            foreach(var propertyInfo in type.GetProperties(BindingFlags.Instance|BindingFlags.Public).Where(g=>typeof(IEntity).IsAssignableFrom(g.PropertyType) && !IsFilter(g)).ToList())
            {
                var subDataRelationTable = GetSchemaTable(dataSet, propertyInfo.PropertyType, propertyInfo.Name);
                BuildRelation(dataSet,dataTable, subDataRelationTable,false);
            }

            foreach(var propertyInfo in type.GetProperties(BindingFlags.Instance|BindingFlags.Public).Where(g=>g.PropertyType.IsGenericList() && !IsFilter(g)).ToList())
            {
                var typeArguments = propertyInfo.PropertyType.GetGenericArguments();
                // The first generic argument is taken as the element type, so List<Line> in
                // property Lines gives table "Lines" built from Line.
                if (typeArguments != null && typeArguments.Count() != 0)
                {
                    var subDataRelationTable = GetSchemaTable(dataSet, typeArguments[0], propertyInfo.Name);
                    BuildRelation(dataSet, dataTable, subDataRelationTable,true);
                }
            }

            return dataTable;
        }

        /// <summary>
        /// Builds a table with a non-null string key column "_&lt;tableName&gt;Id", a primary key
        /// constraint named key + "Pk" that rejects duplicate keys, and one column per plain,
        /// non-list, non-ignored property.
        /// </summary>
        private static DataTable BuildSchemaTable(Type type,string tableName)
        {
            var dataTable = new DataTable(tableName);
            string key = "_" + tableName + "Id";
            var columnId = dataTable.Columns.Add(key);
            columnId.DataType = typeof(string);
            columnId.AllowDBNull = false;
            dataTable.Constraints.Add(key + "Pk", columnId, true);

            foreach(var systemPropertyInfo in type.GetProperties(BindingFlags.Instance|BindingFlags.Public).Where(g=>g.PropertyType.IsSystemType() && !IsFilter(g) && !g.PropertyType.IsList()).ToList())
            {
                var dataColumn = dataTable.Columns.Add(systemPropertyInfo.Name);
                // Lets a nullable property such as int? map to an int column that accepts nulls.
                SetDataColumnType(dataColumn, systemPropertyInfo.PropertyType);
            }
            return dataTable;
        }

        /// <summary>
        /// Links two tables through a string key column, adding the column if it is not there yet.
        /// The relation is named "_" + from + to + "Relation", for example "_OrderLinesRelation".
        /// It is created without constraints, so rows are not checked against each other.
        /// </summary>
        private static void BuildRelation(DataSet dataSet, DataTable fromDataTable, DataTable toDataTable, bool isOneToMany)
        {
            string relationName = "_" + fromDataTable.TableName + toDataTable.TableName + "Relation";
            if (isOneToMany)
            {
                // One-to-many: the parent table's key column name is repeated in the child table
                // as a nullable column that holds the parent's Guid.
                string key = "_" + fromDataTable.TableName + "Id";
                DataColumn dataColumnPk = fromDataTable.Columns[key];
                var dataColumnFk = toDataTable.Columns[key];
                if (dataColumnFk == null)
                {
                    dataColumnFk = toDataTable.Columns.Add(key);
                    dataColumnFk.DataType = typeof (string);
                    dataColumnFk.AllowDBNull = true;
                }
                dataSet.Relations.Add(relationName, dataColumnPk, dataColumnFk, false);
                return;
            }
            else
            {
                // One-to-one: the foreign key column sits in the parent table and is named after
                // the child table's key column.
                string key = "_" + toDataTable.TableName + "Id";
                var dataColumnFk = fromDataTable.Columns[key];
                if (dataColumnFk == null)
                {
                    dataColumnFk = fromDataTable.Columns.Add(key);
                    dataColumnFk.DataType = typeof (string);
                    dataColumnFk.AllowDBNull = true;
                }

                DataColumn dataColumnPk = toDataTable.Columns[key];
                dataSet.Relations.Add(relationName, dataColumnFk, dataColumnPk, false);
            }
        }

        /// <summary>
        /// For Nullable&lt;T&gt; the column type becomes T and nulls are allowed. Any other type is
        /// used as the column type unchanged.
        /// </summary>
        private static void SetDataColumnType(DataColumn dataColumn,Type type)
        {
            if (type.IsNullable())
            {
                dataColumn.DataType = type.GetGenericArguments()[0];
                dataColumn.AllowDBNull = true;
            }else
            {
                dataColumn.DataType = type;
            }
        }

        /// <summary>
        /// A property is filtered out when any EntityShredderAttribute on it, inherited ones
        /// included, has Ignore set. Because the attribute allows several copies, a single Ignore =
        /// true on any of them is enough.
        /// </summary>
        private static bool IsFilter(PropertyInfo info)
        {
            if (info.GetCustomAttributes(typeof (EntityShredderAttribute),true) == null)
                return false;
            var atts = info.GetCustomAttributes(typeof (EntityShredderAttribute), true);
            foreach (EntityShredderAttribute att in atts)
            {
                if (att.Ignore)
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Put this on a property with Ignore = true to leave it out of both the schema and the data.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property,AllowMultiple = true)]
    public class EntityShredderAttribute:Attribute
    {
        public bool Ignore { get; set; }
    }
}
