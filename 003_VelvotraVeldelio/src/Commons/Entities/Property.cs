/*
 * Pairs a name with a Type and never changes afterward. The constructor is private, so instances
 * come only from the two NewInstance factories.
 */
using System;

namespace Velvotra.Veldelio.Commons.Entities
{
    [Serializable]
    public class Property
    {
        private string name;
        private Type type;

        private Property(Type type, string name)
        {
            this.type = type;
            this.name = name;
        }

        public Type Type
        {
            get { return type; }
        }

        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// NewInstance&lt;int&gt;("Age") gives a Property with Type int and Name "Age".
        /// </summary>
        public static Property NewInstance<T>(string name)
        {
            return new Property(typeof (T), name);
        }

        public static Property NewInstance(string name, Type type)
        {
            return new Property(type, name);
        }
    }
}
