using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Velvotra.Veldelio.Utils.Reflexions
{
    /// <summary>
    /// Type tests used to tell values, lists and nullable values apart.
    /// </summary>
    public static class TypeExtensions
    {
        /// <summary>
        /// A type of the System namespace: string, numbers, dates, Guid, Nullable of those.
        /// </summary>
        public static bool IsSystemType(this Type type)
        {
            return type.Namespace == "System";
        }

        public static bool IsList(this Type type)
        {
            return typeof(IList).IsAssignableFrom(type) || type.IsGenericList();
        }

        /// <summary>
        /// IList&lt;T&gt; or a generic type that implements it, such as List&lt;T&gt;.
        /// </summary>
        public static bool IsGenericList(this Type type)
        {
            return type.IsGenericType
                   && (type.GetGenericTypeDefinition() == typeof(IList<>)
                       || type.GetInterfaces().Any(g => g.IsGenericType && g.GetGenericTypeDefinition() == typeof(IList<>)));
        }

        public static bool IsNullable(this Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>);
        }
    }
}
