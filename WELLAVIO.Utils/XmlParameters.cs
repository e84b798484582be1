/*
 * Reads and writes settings held in one XML document, addressed by simple XPath strings. An
 * instance comes from a stream, from a file (a bare file name is looked for in
 * MainConfig.ConfigFolder), or as a copy of a subtree through the instance GetReader(xPath). The
 * static GetReader, GetWriter and Get keep one instance per path string in per-thread caches, so
 * repeat calls on a thread return the same object. Reads return a node's Value converted to T, or
 * a default; writes walk the path and create missing elements, attributes and text nodes, and only
 * Save writes the document back to its file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Reflection;
using log4net;
using System.IO;

namespace WELLAVIO.Utils
{
    public class XmlParameters : IXmlParametersReader, IXmlParametersWriter
    {
        private static readonly ILog Log = LogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );

		#region PROPERTIES

        /// <summary>
        /// A [ThreadStatic] field gets its initializer only on the thread that runs the static
        /// constructor; on every other thread it starts null, which is why each factory method
        /// checks for null before use.
        /// </summary>
        [ThreadStatic]
        private static Dictionary<string, IXmlParametersWriter> m_Writers = new Dictionary<string, IXmlParametersWriter>();
        /// <summary>
        /// The three caches are separate, so GetReader, GetWriter and Get on the same path give
        /// three different instances that do not see each other's unsaved changes.
        /// </summary>
        [ThreadStatic]
        private static Dictionary<string, XmlParameters> m_ReadWriters = new Dictionary<string, XmlParameters>();

        /// <summary>
        /// Stays empty for instances built from a stream or a node, which makes Save return false
        /// for them.
        /// </summary>
        private string m_FilePath = string.Empty;
        /// <summary>
        /// Every query runs against DocumentElement, so paths are relative to the root element and
        /// do not name it: &lt;RootNode&gt;&lt;a&gt;1&lt;/a&gt;&lt;/RootNode&gt; is read with
        /// a/text().
        /// </summary>
        protected XmlDocument m_XmlDoc;
        
        [ThreadStatic]
        private static Dictionary<string, IXmlParametersReader> m_Readers;

		#endregion
		
		#region CONSTRUCTORS

        public XmlParameters(Stream xmlStream) : this()
        {
            try
            {
                // A load failure is logged and leaves an empty RootNode document, so later
                // queries find nothing.
                m_XmlDoc.Load(xmlStream);
            }
            catch (Exception e)
            {
                Log.Error("XmlParameters creation from Stream failed", e);
                if (m_XmlDoc.DocumentElement == null)
                {
                    m_XmlDoc.AppendChild(m_XmlDoc.CreateElement("RootNode"));
                }
            }
        }

        /// <summary>
        /// Shared by the other constructors; it only creates the empty document they load into.
        /// </summary>
        protected XmlParameters() : base()
		{
            m_XmlDoc = new XmlDocument();
        }

		private XmlParameters( string filePath ) : this()
		{
            FilePath = filePath;
            // A name with no separator, such as Settings.xml, is placed in ConfigFolder; a path
            // containing one is used as given, relative to the current directory if it is not
            // rooted.
            if (!FilePath.Contains(Path.DirectorySeparatorChar.ToString()))
            {
                FilePath = Path.Combine(MainConfig.ConfigFolder, FilePath);
            }
            try
            {
                m_XmlDoc.Load(FilePath);
            }
            catch (Exception e)
            {
                // A missing file, or one that can't be read, starts an empty document with
                // "RootNode" as its root. Save creates the file later. Any error other than a
                // missing file is logged.
                if (!(e is FileNotFoundException))
                {
                    Log.Error("XmlParameters creation from file failed", e);
                }
                if (m_XmlDoc.DocumentElement == null)
                {
                    XmlNode root = m_XmlDoc.CreateElement("RootNode");
                    m_XmlDoc.AppendChild(root);
                }
            }
		}

        public string FilePath
        {
            get { return m_FilePath; }
            set { m_FilePath = value; }
        }

        /// <summary>
        /// Copies the node's markup into a new document whose root is that node, so queries on the
        /// result are relative to it and edits do not reach the source document.
        /// </summary>
        private XmlParameters(XmlNode node) : this()
        {
            try
            {
                m_XmlDoc.LoadXml(node.OuterXml);
            }
            catch (Exception e)
            {
                Log.Error("XmlParameters creation from XmlNode failed", e);
            }
        }

		#endregion

		#region METHODS

        #region Readers

        /// <summary>
        /// Returns the cached reader for the exact path string, creating and caching it on first
        /// request; Settings.xml and a full path to the same file are different keys.
        /// </summary>
        public static IXmlParametersReader GetReader(string filePath)
        {
            if (m_Readers == null)
            {
                m_Readers = new Dictionary<string, IXmlParametersReader>();
            }

            IXmlParametersReader reader = null;

            if (!m_Readers.ContainsKey(filePath))
            {
                reader = new XmlParameters(filePath);
                m_Readers.Add(filePath, reader);
            }
            else
            {
                reader = m_Readers[filePath];
            }

            return reader;
        }

        #endregion

        #region Writers

        /// <summary>
        /// Same caching as GetReader, in its own cache.
        /// </summary>
        public static IXmlParametersWriter GetWriter(string filePath)
        {
            if (m_Writers == null)
            {
                m_Writers = new Dictionary<string, IXmlParametersWriter>();
            }

            IXmlParametersWriter writer = null;

            if (!m_Writers.ContainsKey(filePath))
            {
                writer = new XmlParameters(filePath);
                m_Writers.Add(filePath, writer);
            }
            else
            {
                writer = m_Writers[filePath];
            }

            return writer;
        }

        #endregion

        #region Mixed

        /// <summary>
        /// Returns the concrete type, which both reads and writes; it is cached apart from readers
        /// and writers.
        /// </summary>
        public static XmlParameters Get(string filePath)
        {
            if (m_ReadWriters == null)
            {
                m_ReadWriters = new Dictionary<string, XmlParameters>();
            }

            XmlParameters readWriter = null;

            if (!m_ReadWriters.ContainsKey(filePath))
            {
                readWriter = new XmlParameters(filePath);
                m_ReadWriters.Add(filePath, readWriter);
            }
            else
            {
                readWriter = m_ReadWriters[filePath];
            }

            return readWriter;
        }

        #endregion
        #region IReaderMethods

        /// <summary>
        /// The default goes through the same conversion as a found value:
        /// Get&lt;int&gt;("a/text()", 5) on a missing node turns 5 into "5" and back into 5.
        /// Convert.ChangeType uses the current culture, so decimal numbers depend on it.
        /// </summary>
        public T Get<T>(XPathQuery xPath, T dflt)
        {
            string res = GetString(xPath, dflt.ToString());
            return (T)Convert.ChangeType(res, typeof(T));
        }

        public List<T> GetMultiple<T>(XPathQuery xPath, params T[] defaultVal)
        {
            List<T> values = new List<T>();

            XmlNodeList list = m_XmlDoc.DocumentElement.SelectNodes(xPath);
            foreach (XmlNode node in list)
            {
                // Elements have a null Value, so only text nodes and attributes contribute; a path
                // must end in text() or @name to return anything.
                if ((node.Value != null))
                {
                    values.Add((T)Convert.ChangeType(node.Value, typeof(T)));
                }
            }

            // Defaults are used only when no value was found at all, never to pad a short list.
            if ((values.Count == 0) && (defaultVal != null) && (defaultVal.Length > 0))
            {
                values.AddRange(defaultVal);
            }

            return values;
        }

        private string GetString(XPathQuery xPath, string dflt)
        {
            string outp = dflt;
            // A node that is found but has a null Value, such as an element, also falls back to
            // the default.
            XmlNode node = m_XmlDoc.DocumentElement.SelectSingleNode(xPath);
            if (node != null && node.Value != null)
            {
                outp = node.Value;
            }

            return outp;
        }

        /// <summary>
        /// Checks the path, then selects the node again to build the subtree copy; returns null
        /// when nothing matches.
        /// </summary>
        public IXmlParametersReader GetReader(XPathQuery xPath)
        {
            if (PathExist(xPath))
            {
                return new XmlParameters(GetNode(xPath));
            }

            return null;
        }

        public bool PathExist(XPathQuery xPath)
        {
            return GetNode(xPath) != null;
        }

        private XmlNode GetNode(XPathQuery xPath)
        {
            return m_XmlDoc.DocumentElement.SelectSingleNode(xPath);
        }

        #endregion
        #region IWriterMethods

        /// <summary>
        /// Overwrites the first node the path selects, or builds the path when nothing matches.
        /// </summary>
        public void Set<T>(XPathQuery xPath, T value)
        {
            SetString(xPath, value.ToString(), true);
        }

        /// <summary>
        /// Builds a new node even when the path already exists, so repeated Adds give siblings.
        /// </summary>
        public void Add<T>(XPathQuery xPath, T value)
        {
            SetString(xPath, value.ToString(), false);
        }

        public void SetMultiple<T>(XPathQuery xPath, params T[] values)
        {
            XmlNodeList list = m_XmlDoc.DocumentElement.SelectNodes(xPath);
            foreach (XmlNode node in list)
            {
                XmlNode parentNode = node;
                // An attribute is removed together with its owner element; an element or text node
                // is removed by itself.
                if (parentNode is XmlAttribute)
                {
                    parentNode = (parentNode as XmlAttribute).OwnerElement;
                }
                if ((parentNode != null) && (parentNode.ParentNode != null))
                {
                    parentNode.ParentNode.RemoveChild(parentNode);
                }
            }

            foreach (T toAdd in values)
            {
                Add(xPath, toAdd);
            }
        }

        private void SetString( XPathQuery xPath, string value, bool overrideExisting )
		{
            if (overrideExisting)
            {
                XmlNode node = m_XmlDoc.DocumentElement.SelectSingleNode(xPath);
                if (node != null)
                {
                    node.Value = value;
                }
                else
                {
                    CreateNode(xPath, value);
                }
            }
            else
            {
                CreateNode(xPath, value);
            }
        }

        private bool CreateNode(XPathQuery xPath, string value)
        {
            bool modified = true;
            string[] splitElts = xPath.ToString().Split('/');
            Boolean valueSet = false;

            XmlNode node = m_XmlDoc.DocumentElement;
            for (int i=0; i < splitElts.Length; i++)
            {
                XmlNode child = node.SelectSingleNode(splitElts[i]);
                if (child != null)
                {
                    node = child;
                    continue;
                }

                if(splitElts[i].StartsWith("@"))
                {
                    string attrName = splitElts[i].Substring(1);

                    XmlAttribute attr = m_XmlDoc.CreateAttribute(attrName);
                    // The new attribute becomes the current node, so the value is written to it at
                    // the end.
                    node = node.Attributes.Append(attr);
                    valueSet = true;
                }
                else if( splitElts[i] != "text()" )
                {
                    // A step with a predicate becomes an element plus attributes. For
                    // server[@name='main'] the parts are server and @name='main'], the last
                    // character is cut to give @name='main', and splitting on '@' gives an empty
                    // part (no '=', skipped) and name='main'.
                    string[] srcEltAndArgs = splitElts[i].Split('[');
                    string eltName = srcEltAndArgs[0];

                    XmlNode xmlNode = m_XmlDoc.CreateElement(eltName);
                    node = node.AppendChild(xmlNode);
                    valueSet = true;

                    if(srcEltAndArgs.Length == 2)
                    {
                        string args = srcEltAndArgs[1].Remove(srcEltAndArgs[1].Length - 1);
                        string[] argsSplit = args.Split('@');
                        foreach(string arg in argsSplit)
                        {
                            int equalIndex = arg.IndexOf('=');
                            if (equalIndex > 0)
                            {
                                string key = arg.Substring(0, equalIndex);
                                string val = arg.Substring(equalIndex + 1);
                                int valStart = 0;
                                int valEnd = valStart;
                                // A quoted value ends at the next same quote. An unquoted value ends
                                // at the first space or at the end of the string.
                                if (val[0] == '\'' || val[0] == '"')
                                {
                                    valStart = 1;
                                    // For 'main' the value starts at 1 and the closing quote is at
                                    // 5, so Substring(1, 4) gives main.
                                    valEnd = val.IndexOf(val[0], valStart);
                                }
                                else
                                {
                                    valEnd = val.IndexOf(' ');
                                }
                                
                                // With no closing quote or space the value runs to the end; an
                                // unquoted 3 therefore stays 3.
                                if (valEnd < 0)
                                    valEnd = val.Length;

                                val = val.Substring(valStart, (valEnd - valStart));

                                XmlAttribute attr = m_XmlDoc.CreateAttribute(key);
                                node.Attributes.Append(attr);
                                node.Attributes[key].Value = val;
                            }
                        }
                    }
                }
                else
                {
                    // A missing text node is created, so its value can be set.
                    node = node.AppendChild(m_XmlDoc.CreateTextNode(string.Empty));
                    valueSet = true;
                }
            }
            if(node != null)
            {
                // When every step already existed, the last node is cloned and appended next to
                // the original so that Add appends a sibling. An attribute has no parent node, so
                // its owner element is cloned and the clone's attribute takes the value.
                if (!valueSet)
                {
                    XmlNode original = node is XmlAttribute ? (node as XmlAttribute).OwnerElement : node;
                    XmlNode newNode = original.CloneNode(true);
                    if (original.ParentNode != null)
                    {
                        newNode = original.ParentNode.AppendChild(newNode);
                        node = node is XmlAttribute ? newNode.Attributes[node.Name] : newNode;
                        valueSet = true;
                    }
                }

                // Only a node created or cloned in this call receives the value; an existing node
                // is not overwritten here, which is Set's job.
                if (valueSet == true)
                {
                    node.Value = value;
                }
            }
            else
            {
                modified = false;
            }

            return modified;
        }

		#endregion
		
		#region PUBLIC METHODS

        /// <summary>
        /// Writes the whole document over the file; false means there is no file path, as for
        /// stream- and node-based instances.
        /// </summary>
        public bool Save()
        {
            if (FilePath == string.Empty)
            {
                return false;
            }

            m_XmlDoc.Save(FilePath);
            return true;
        }

		#endregion

		#endregion
    }
}
