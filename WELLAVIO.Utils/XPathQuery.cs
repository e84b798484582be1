namespace WELLAVIO.Utils
{
    using System.Collections.Generic;

    /// <summary>
    /// An XPath string built with string.Format. The quotes of each argument are escaped before it
    /// is inserted.
    /// </summary>
    public class XPathQuery
    {
        #region Fields (1)

        private string m_Query;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the <see cref="XPathQuery"/> class.
        /// </summary>
        /// <param name="format">The format String.</param>
        /// <param name="args">The args to set.</param>
        public XPathQuery(string format, params string[] args)
        {
            List<string> safeString = new List<string>(args.Length);
            foreach (string toSecure in args)
            {
                // Only the quotes are replaced with entities, since XPath reads < > & as they are
                // and a quote would end the literal. For example, O'Neil becomes O&apos;Neil.
                safeString.Add(this.SecureArgument(toSecure));
            }
            this.m_Query = string.Format(format, safeString.ToArray());
        }

        #endregion Constructors

        #region Methods (2)

        // Public Methods (1) 

        public static implicit operator string(XPathQuery query)
        {
            return query.ToString();
        }

        /// <summary>
        /// A plain string converts with no arguments, so it is still passed through string.Format
        /// and any literal braces must be doubled.
        /// </summary>
        public static implicit operator XPathQuery(string query)
        {
            return new XPathQuery(query);
        }

        /// <summary>
        /// Get the internal string.
        /// </summary>
        /// <returns>The internal string.</returns>
        public override string ToString()
        {
            return this.m_Query;
        }

        // Private Methods (1) 

        private string SecureArgument(string toSecure)
        {
            return toSecure.Replace("'", "&apos;").Replace("\"", "&quot;");
        }

        #endregion Methods
    }
}
