using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;

namespace WELLAVIO.Utils
{
    /// <summary>
    /// Reads parameters from an XML source.
    /// </summary>
    public interface IXmlParametersReader
    {
        /// <summary>
        /// Returns the first matching value in the XML source to match the 'xPath' argument.
        /// </summary>
        /// <typeparam name="T">The type of the matching value.</typeparam>
        /// <param name="xPath">The xpath string matching the targeted value.</param>
        /// <param name="dflt">The default value if needed.</param>
        /// <returns>The first value matching the xpath string.</returns>
        T Get<T>(XPathQuery xPath, T dflt);

        /// <summary>
        /// Returns a list of value matching the 'xPath' argument.
        /// </summary>
        /// <typeparam name="T">The type of the values</typeparam>
        /// <param name="xPath">The xpath name.</param>
        /// <param name="defaultVal">The default values (if no matching values are found).</param>
        /// <returns>The list of values matching the xpath string.</returns>
        List<T> GetMultiple<T>(XPathQuery xPath, params T[] defaultVal);

        /// <summary>
        /// Returns true if the xPath selector exist in the source file.
        /// </summary>
        bool PathExist(XPathQuery xPath);

        /// <summary>
        /// Gets a new reader for the section given as parameter.
        /// </summary>
        /// <param name="xPath">The xPath selector.</param>
        /// <returns>A new reader instance.</returns>
        IXmlParametersReader GetReader(XPathQuery xPath);      
    }

    /// <summary>
    /// Writes parameters to an XML source.
    /// </summary>
    public interface IXmlParametersWriter
    {
        /// <summary>
        /// Set the first value matching the 'xPath' argument. This function will create the path if the path does not exist.
        /// </summary>
        /// <typeparam name="T">The type of the matching value.</typeparam>
        /// <param name="xPath">The xpath string matching the targeted value.</param>
        /// <param name="value">The value to set.</param>
        void Set<T>(XPathQuery xPath, T value);

        /// <summary>
        /// Adds the value matching the 'xPath' argument. This function will create the path if the path does not exist.
        /// </summary>
        /// <typeparam name="T">The type of the values</typeparam>
        /// <param name="xPath">The xpath name.</param>
        /// <param name="value">The value to add.</param>
        void Add<T>(XPathQuery xPath, T value);

        /// <summary>
        /// Set the values matching the 'xPath' argument. This function will create the path if the path does not exist.
        /// </summary>
        /// <typeparam name="T">The type of the matching values.</typeparam>
        /// <param name="xPath">The xpath string matching the targeted value.</param>
        /// <param name="values">The values to set.</param>
        void SetMultiple<T>(XPathQuery xPath, params T[] values);


        /// <summary>
        /// Saves the underlying serialized file.
        /// </summary>
        /// <returns>True if all goes fine.</returns>
        bool Save();
    }
}
