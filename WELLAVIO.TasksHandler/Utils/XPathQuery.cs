using System;
using System.Collections.Generic;

namespace WELLAVIO.TasksHandler.Utils
{
    /// <summary>
    /// Builds an XPath from a format string, escaping the quotes of each argument before it is
    /// inserted.
    /// </summary>
    public class XPathQuery
    {
        #region Private Fields
        String m_Query;
        #endregion Private Fields

        #region Conversion operators
        public static implicit operator string(XPathQuery query)
        {
            return query.ToString();
        }

        public static implicit operator XPathQuery(string query)
        {
            return new XPathQuery(query);
        }
        #endregion Conversion operators

        #region Constructors
        /// <summary>
        /// Only the arguments are escaped, never the format, and only their quotes, since XPath
        /// reads &lt; &gt; &amp; as they are. For example, an argument of a'b becomes a&amp;apos;b,
        /// so a quote in a value cannot end a quoted literal in the format.
        /// </summary>
        public XPathQuery(string format, params string[] args)
        {
            List<String> safeArgs = new List<string>(args.Length);
            foreach (string arg in args)
                safeArgs.Add(SecureArgument(arg));

            m_Query = string.Format(format, safeArgs.ToArray());
        }
        #endregion Constructors

        #region Private Methods
        private string SecureArgument(string toSecure)
        {
            return toSecure.Replace("'", "&apos;").Replace("\"", "&quot;");
        }
        #endregion Private Methods

        #region Overrides
        public override string ToString()
        {
            return m_Query;
        }
        #endregion Overrides
    }
}
