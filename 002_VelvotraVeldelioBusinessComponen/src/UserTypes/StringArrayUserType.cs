/*
 * An NHibernate custom type that stores an IList<string> in one string column as its items joined
 * by commas, and reads it back by splitting on commas. NullSafeGet and Assemble turn the column or
 * cached string into a new List, while NullSafeSet and Disassemble join the list. Equals,
 * GetHashCode and DeepCopy let NHibernate find changed lists by comparing item by item against a
 * copied snapshot. A null list and a null column map to each other, and an empty list is stored as
 * an empty string.
 */
namespace Velvotra.Veldelio.BusinessComponents.UserTypes
{
    #region Using

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using NHibernate;
    using NHibernate.Engine;
    using NHibernate.SqlTypes;
    using NHibernate.UserTypes;

    #endregion

    /// <summary>
    /// A persistence mapper for NHibernate that maps a list of strings to their flat comma separated representation.
    /// </summary>
    public class StringArrayUserType : IUserType
    {
        #region Implementation IUserType

        /// <summary>
        /// This hides object.Equals with the two-argument IUserType form. Two nulls are equal and
        /// one null is not. Two lists are equal when they have the same count and the same items in
        /// the same order, compared ordinally.
        /// </summary>
        public new bool Equals(object x, object y)
        {
            if (ReferenceEquals(null, x) && ReferenceEquals(null, y))
            {
                return true;
            }

            if (ReferenceEquals(null, x) && !ReferenceEquals(null, y))
            {
                return false;
            }

            if (ReferenceEquals(null, y) && !ReferenceEquals(null, x))
            {
                return false;
            }

            if (ReferenceEquals(x, y))
            {
                return true;
            }

            // A non-null value that is not an IList<string> equals only itself.
            if (!(x is IList<string>))
            {
                return false;
            }

            if (!(y is IList<string>))
            {
                return false;
            }

            var valueX = x as IList<string>;
            var valueY = y as IList<string>;
            if (valueX.Count != valueY.Count)
            {
                return false;
            }

            for (var i = 0; i < valueX.Count; i++)
            {
                if (!string.Equals(valueX[i], valueY[i]))
                {
                    return false;
                }
            }

            return true;
        }

        public int GetHashCode(object x)
        {
            var val = x as IList<string>;
            if (val != null)
            {
                // The hash starts at 29 and mixes in 397 per item, so order matters. For ["a","b"]
                // it is ((29*397)^h("a"))*397^h("b"), and null items count as 0. Lists that Equals
                // treats as equal get equal hashes.
                return val.Aggregate(29, (current, item) => (current * 397) ^ (item != null ? item.GetHashCode() : 0));
            }

            return 0;
        }

        public object NullSafeGet(DbDataReader rs, string[] names, ISessionImplementor session, object owner)
        {
            // The type maps to exactly one column, which matches the single entry in SqlTypes. Any
            // other count throws.
            if (names.Length != 1)
            {
                throw new InvalidOperationException("names array has more than one element. can't handle this!");
            }

            // Retrieve value.
            var values = NHibernateUtil.String.NullSafeGet(rs, names[0], session) as string;

            // A database null stays null rather than becoming an empty list.
            if (values != null)
            {
                // A List, as DeepCopy produces, so items can be added; an empty column gives an
                // empty list.
                var splitedArray = values.Length == 0 ? new string[0] : values.Split(',');
                // Empty items between commas are kept and nothing is trimmed. "a,,b" gives
                // ["a","","b"], and "a, b" gives "a" and " b". An item that held a comma comes
                // back as two items.
                var result = splitedArray.Select(g => g).ToList();
                return result;
            }

            return null;
        }

        public void NullSafeSet(DbCommand cmd, object value, int index, ISessionImplementor session)
        {
            // This is the parameter slot NHibernate assigned to this property's single column.
            var parameter = (DbParameter)cmd.Parameters[index];

            // set value
            if (value == null)
            {
                parameter.Value = DBNull.Value;
            }
            else
            {
                // A non-null value that is not an IList<string> leaves the parameter's value as it
                // was.
                var valueIdList = value as IList<string>;
                if (valueIdList != null)
                {
                    // An empty list gives an empty string, not DBNull, so it reads back as an
                    // empty list. A null item becomes an empty segment.
                    var concatId = string.Join(",", valueIdList);
                    parameter.Value = concatId;
                }
            }
        }

        public object DeepCopy(object value)
        {
            if (value == null)
            {
                return null;
            }
            // The direct cast means a non-null value that is not an IList<string> throws
            // InvalidCastException here.
            var val = (IList<string>)value;
            // The new List holds the same immutable strings, so this snapshot does not change when
            // the caller later edits their list.
            var result = val.Select(g => g).ToList();
            return result;
        }

        public object Replace(object original, object target, object owner)
        {
            // The merge target receives the very list that original holds, not a copy.
            return original;
        }

        /// <summary>
        /// Reverses Disassemble: the cached comma-joined string is split back into a list.
        /// </summary>
        public object Assemble(object cached, object owner)
        {
            var values = cached as string;
            // The empty-string check matches NullSafeGet, so a cached empty list comes back empty
            // rather than as [""].
            if (values != null)
            {
                var splitedArray = values.Length == 0 ? new string[0] : values.Split(',');
                var result = splitedArray.Select(g => g).ToList();
                return result;
            }

            return null;
        }

        public object Disassemble(object value)
        {
            var valueIdList = value as IList<string>;
            if (valueIdList != null)
            {
                // The second-level cache holds this immutable string rather than the mutable list.
                return string.Join(",", valueIdList);
            }

            return null;
        }

        public SqlType[] SqlTypes
        {
            get
            {
                return new[] { NHibernateUtil.String.SqlType };
            }
        }

        public Type ReturnedType
        {
            get
            {
                return typeof(IList<string>);
            }
        }

        public bool IsMutable
        {
            get
            {
                // True makes NHibernate take DeepCopy snapshots and compare them with Equals at
                // flush to find changed lists.
                return true;
            }
        }

        #endregion
    }
}
