/*
 * Stores one text per culture name in a dictionary. SetValue and ToString write and read the entry
 * for the default culture, which is DefaultCulture when set and the thread's UI culture otherwise.
 * Get writes every entry as "InternationalizedString {[key][value]}…", and Load parses that form
 * back, replacing the dictionary. Equality and the hash code look only at the current culture's
 * text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Serialization;
using System.Linq;

namespace Velvotra.Veldelio.Commons.Types
{
    [Serializable]
    public class InternationalizedString
    {
        private IDictionary<String, String> values = new Dictionary<String, String>();

        /// <summary>
        /// Lazily matches each brace-delimited item, so "{[a][b]}{[c][d]}" yields two items.
        /// </summary>
        private string itemPattern = @"\{(.*?)\}";

        /// <summary>
        /// Inside an item, the first bracket group is the culture name and the second is the text.
        /// </summary>
        private string itemKeyPattern = @"\[(.*?)\]";

        private CultureInfo defaultCulture;

        [XmlIgnore]
        public CultureInfo DefaultCulture
        {
            get { return defaultCulture; }
            set { defaultCulture = value; }
        }

        public IDictionary<String, String> Values
        {
            get { return values; }
            set { values = value; }
        }

        /// <summary>
        /// Virtual, so a subclass can choose the culture that every read and write uses.
        /// </summary>
        protected virtual CultureInfo GetDefaultLocale()
        {
            if(defaultCulture != null)
            {
                return defaultCulture;
            } else
            {
                return Thread.CurrentThread.CurrentUICulture;
            }
        }

        public void SetValue(String value)
        {
            // Remove then Add replaces any existing text for the culture, which a plain Add would
            // reject as a duplicate key.
            if(values.ContainsKey(GetDefaultLocale().Name))
            {
                values.Remove(GetDefaultLocale().Name);
            }

            values.Add(GetDefaultLocale().Name, value);
        }

        public override string ToString()
        {
            if(values.ContainsKey(GetDefaultLocale().Name))
            {
                return values[GetDefaultLocale().Name];
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Text without the marker is stored as a plain value for the current culture, and other
        /// entries are kept. Marked text such as "InternationalizedString {[en][Hi]}{[fr][Salut]}"
        /// replaces everything with en→Hi and fr→Salut. A repeated culture name makes Add throw.
        /// </summary>
        public void Load(string valuesString)
        {
            if (valuesString == null)
                return;
            if(!valuesString.Contains("InternationalizedString"))
            {
                SetValue(valuesString);
                return;
            }

            IDictionary<string, string> tmpValues = new Dictionary<string, string>();

            var itemMatchColl = Regex.Matches(valuesString,itemPattern);

            foreach(Match itemMatch in itemMatchColl)
            {
                var itemKeyValueMatch = Regex.Matches(itemMatch.Groups[1].Value, itemKeyPattern);
                var key = itemKeyValueMatch[0];
                var value = itemKeyValueMatch[1];
                tmpValues.Add(key.Groups[1].Value,value.Groups[1].Value);
            }
            values = tmpValues;
        }

        public string Get()
        {
            StringBuilder builder = new StringBuilder();
            Action<KeyValuePair<string,string>> append = keyItem=>builder.Append("{[" + string.Format("{0}][{1}", keyItem.Key, keyItem.Value) + "]}");
            // Entries come out in the dictionary's enumeration order.
            Array.ForEach(values.ToArray(), append);
            return string.Format("InternationalizedString {0}", builder);
        }

        public bool Equals(InternationalizedString other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Two instances that differ only in other cultures' texts compare equal.
            return Equals(other.ToString(), ToString());
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof (InternationalizedString)) return false;
            return Equals((InternationalizedString) obj);
        }

        public override int GetHashCode()
        {
            if (values == null)
                return 0;
            return ToString().GetHashCode();
        }
    }
}
