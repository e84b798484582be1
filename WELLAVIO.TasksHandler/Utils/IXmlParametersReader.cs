using System.Collections.Generic;

namespace WELLAVIO.TasksHandler.Utils
{
    public interface IXmlParametersReader
    {
        /// <summary>
        /// Returns dflt when the value cannot be read at xPath.
        /// </summary>
        T Get<T>(XPathQuery xPath, T dflt);
        /// <summary>
        /// defaultVal supplies the values returned when nothing is found at xPath.
        /// </summary>
        List<T> GetMultiple<T>(XPathQuery xPath, params T[] defaultVal);

        /// <summary>
        ///     Checks the path existance.
        /// </summary>
        /// <param name="xPath">The x path.</param>
        /// <returns></returns>
        bool PathExist(XPathQuery xPath);

        /// <summary>
        ///     Gets a new instance of reader at specified xPath (starts from GetNode with the specified xPath)
        /// </summary>
        /// <param name="xPath">The x path.</param>
        /// <returns></returns>
        IXmlParametersReader GetReader(XPathQuery xPath);
    }
}
