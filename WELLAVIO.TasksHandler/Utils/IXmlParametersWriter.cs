/*
 * Declares how parameter values are written at XPath locations and then persisted by Save.
 */
namespace WELLAVIO.TasksHandler.Utils
{
    public interface IXmlParametersWriter
    {
        void Set<T>(XPathQuery xPath, T value);
        void Add<T>(XPathQuery xPath, T value);
        void SetMultiple<T>(XPathQuery xPath, params T[] values);


        bool Save();
    }
}
