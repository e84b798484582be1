using System;
using System.Collections.Generic;
using System.Xml;

namespace WELLAVIO.TasksHandler.Utils
{
	/// <summary>
	/// Reads and writes values in an XML document through XPath. All queries are relative to the
	/// document element.
	/// </summary>
	public class XmlParameters : IXmlParametersReader, IXmlParametersWriter
    {
        #region Logger
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion Logger

        #region _CTOR_
        public XmlParameters(System.IO.Stream xmlStream) : this()
        {
            // load xml doc from stream
            try
            {
                // A load failure is logged and leaves an empty RootNode document, so later
                // queries find nothing.
                m_XmlDoc.Load(xmlStream);
            }
            catch (Exception ex)
            {
                Log.Error("XmlParameters creation from Stream failed", ex);
                if (m_XmlDoc.DocumentElement == null)
                    m_XmlDoc.AppendChild(m_XmlDoc.CreateElement("RootNode"));
            }
        }
		#endregion _CTOR_

        #region Private Fields
        private string m_FilePath = String.Empty;
        #endregion Private Fields

        #region Protected Fields
        protected XmlDocument m_XmlDoc;
        #endregion Protected Fields

        #region _CTORs_
        protected XmlParameters()
        {
			m_XmlDoc = new XmlDocument();
        }

        private XmlParameters(String filePath) : this()
        {
			FilePath = filePath;

			// Si on n'est pas avec un chemin absolu
			if (!FilePath.Contains(System.IO.Path.DirectorySeparatorChar.ToString()))
				// alors il est relatif au dossier de config
				FilePath = System.IO.Path.Combine(MainConfig.ConfigFolder, FilePath);

			// load xml doc from file
			try
			{
				m_XmlDoc.Load(FilePath);
			}
			catch (Exception ex)
			{
				// A missing file, or one that can't be read, starts an empty RootNode document, and
				// Save creates the file. Any error other than a missing file is logged.
				if (!(ex is System.IO.FileNotFoundException))
                    Log.Error("XmlParameters creation from file failed - File Path is " + FilePath, ex);
				if (m_XmlDoc.DocumentElement == null)
				{
					// create the file with <RootNode /> as only node
					// the document may be saved later with 'Save'
					XmlNode root = m_XmlDoc.CreateElement("RootNode");
					m_XmlDoc.AppendChild(root);
				}
			}
		}

        public String FilePath
        {
            get { return m_FilePath; }
            set { m_FilePath = value; }
        }
        #endregion _CTORs_

        #region _CTOR_
        private XmlParameters(XmlNode node) : this()
        {
            try
            {
                // Copies the node into a standalone document, so changes made through the returned
                // reader do not affect the parent document.
                m_XmlDoc.LoadXml(node.OuterXml);
            }
            catch (Exception ex)
            {
                Log.Error("XmlParameters creation from XmlNode failed", ex);
            }
        }
		#endregion _CTOR_

        #region Public Static Methods
        public static IXmlParametersReader GetReader(Task task)
        {
            return GetReader(task.FullPath);
        }

        public static IXmlParametersReader GetReader(String filePath)
        {
            return Get(filePath);
        }

        public static IXmlParametersWriter GetWriter(Task task)
        {
            return GetWriter(task.FullPath);
        }

        public static IXmlParametersWriter GetWriter(String filePath)
        {
            return Get(filePath);
        }

        public static XmlParameters Get(Task task)
        {
            return Get(task.FullPath);
        }

        public static XmlParameters Get(String filePath)
        {
            return new XmlParameters(filePath);
        }
		#endregion Public Static Methods

		#region Public Methods
		public List<T> GetMultiple<T>(XPathQuery xPath, params T[] defaultVal)
        {
            List<T> res = new List<T>();

            bool found = false;

            // Only nodes with a Value are kept, meaning attributes and text(). Elements have a
            // null Value and are skipped.
            XmlNodeList foundNodes = m_XmlDoc.DocumentElement.SelectNodes(xPath);
            foreach (XmlNode node in foundNodes)
            {
                if (node.Value != null)
                {
                    res.Add((T)Convert.ChangeType(node.Value, typeof(T)));
                    found = true;
                }
            }

            // Defaults are used only when nothing was found, never mixed with found values.
            if (res.Count == 0 && defaultVal != null && defaultVal.Length > 0)
                res.AddRange(defaultVal);

            Log.DebugFormat("GetMultiple : FilePath is '{0}', XPath is '{1}', value returned are '{2}'. {3}",
                FilePath, xPath, string.Join(" ; ", res), found ? "Node found" : "Default value returned");

            return res;
        }

        public T Get<T>(XPathQuery xPath, T dflt)
        {
            // The default goes through ToString and back, so T must be convertible from its string
            // form; a null default throws.
            string res = GetString(xPath, dflt.ToString());
            // Convert.ChangeType uses the current culture, so for example "1.5" may fail to parse
            // as double on a French locale.
            return (T)Convert.ChangeType(res, typeof(T));
        }

		private String GetString(XPathQuery xPath, string defaultVal)
		{
			string res = defaultVal;

            bool found = false;

			XmlNode node = m_XmlDoc.DocumentElement.SelectSingleNode(xPath);
			if (node != null)
			{
				if (node.Value != null)
                {
                    res = node.Value;
                    found = true;
                }
			}

            Log.DebugFormat("GetString : FilePath is '{0}', XPath is '{1}', value returned is '{2}'. {3}",
                FilePath, xPath, res, found ? "Node found" : "Default value returned");

			return res;
		}

		public IXmlParametersReader GetReader(XPathQuery xPath)
		{
			if (PathExist(xPath))
				return new XmlParameters(GetNode(xPath));

			return null;
		}

		public Boolean PathExist(XPathQuery xPath)
		{
			return (GetNode(xPath) != null);
		} 

		private XmlNode GetNode(XPathQuery xPath)
		{
			return m_XmlDoc.DocumentElement.SelectSingleNode(xPath);
		}

		public void Set<T>(XPathQuery xPath, T value)
		{
			SetString(xPath, value.ToString(), true);
		}

		public void Add<T>(XPathQuery xPath, T value)
		{
			SetString(xPath, value.ToString(), false);
		}

		public void SetMultiple<T>(XPathQuery xPath, params T[] values)
        {
            XmlNodeList foundNodes = m_XmlDoc.DocumentElement.SelectNodes(xPath);
            foreach (XmlNode node in foundNodes)
            {
                XmlNode nodeToRemove = node;
                // For an attribute match, the whole owner element is removed, not just the
                // attribute.
                if (nodeToRemove is XmlAttribute)
                    nodeToRemove = (nodeToRemove as XmlAttribute).OwnerElement;
                
                if (nodeToRemove != null && nodeToRemove.ParentNode != null)
                    nodeToRemove.ParentNode.RemoveChild(nodeToRemove);
            }

            // Each value is added as a new node after the removal, so the count of nodes ends up
            // equal to values.Length.
            foreach (T value in values)
                Add(xPath, value);
        }

		private void SetString(XPathQuery xPath, string value, bool overrideExisting)
		{
			if (overrideExisting)
			{
				XmlNode foundNode = m_XmlDoc.DocumentElement.SelectSingleNode(xPath);

				if (foundNode != null)
				{
					Log.DebugFormat("SetString : XPath is '{0}', value is '{1}'. Node did exist with value '{2}'. Value replaced.", xPath, value, foundNode.Value);
					foundNode.Value = value;
				}
                else if (CreateNode(xPath, value))
				{
					// le noeud a été crée
					Log.DebugFormat("SetString : XPath is '{0}', value is '{1}'. Node did not exist. Created successfuly.", xPath, value);
				}
                else
                {
                    Log.ErrorFormat("SetString : XPath is '{0}', value is '{1}'. Node could not be created!", xPath, value);
                }
			}
			else
			{
                if (CreateNode(xPath, value))
				{
					// le noeud a été crée
					Log.DebugFormat("SetString : XPath is '{0}', value is '{1}'. Node created successfuly (even if another node already existed).", xPath, value);
				}
                else
                {
                    Log.ErrorFormat("SetString : XPath is '{0}', value is '{1}'. Node could not be created!", xPath, value);
                }
			}
		}

		private bool CreateNode(XPathQuery xPath, string value)
		{
            bool isGood = true;

            try
            {
                // A splitting on '/' breaks paths containing '//' or a '/' inside a predicate.
                string[] splittedPath = xPath.ToString().Split('/');
                bool valueMustBeSet = false;

                XmlElement lastExistingNode = m_XmlDoc.DocumentElement;
                XmlNode helpNode = lastExistingNode;

                // On a le chemin complet (0/1/2/3/...)
                // On parcourt chaque fois que l'on peut ce chemin à la recherche du bon noeud
                for (int i = 0; i < splittedPath.Length; i++)
                {
                    XmlNode currentHelpNode = helpNode.SelectSingleNode(splittedPath[i]);
                    if (currentHelpNode != null)
                    {
                        helpNode = currentHelpNode;

                        // because <node attrX='valX'>valXY</node> does exist as path
                        // but <node attrX='valXY'></node> would not be found
                        if (helpNode is XmlElement)
                            // this is used to copy the element if the path refer to an attribute
                            lastExistingNode = helpNode as XmlElement;
                    }
                    else if (splittedPath[i].StartsWith("@"))
                    {
                        // C'est un attribut qui n'existe pas, on le créé
                        string attribute = splittedPath[i].Substring(1);
                        XmlAttribute attributeToAdd = m_XmlDoc.CreateAttribute(attribute);
                        helpNode = helpNode.Attributes.Append(attributeToAdd);
                        valueMustBeSet = true;
                    }
                    else if (splittedPath[i] != "text()")
                    {
                        // C'est un noeud qui n'existe pas
                        // On vérifie s'il ne faut pas gérer les attributs
                        string[] nodeAttrs = splittedPath[i].Split('[');
                        string nodeName = nodeAttrs[0];

                        XmlNode nodeToAdd = m_XmlDoc.CreateElement(nodeName);
                        helpNode = helpNode.AppendChild(nodeToAdd);
                        valueMustBeSet = true;

                        // Il y a peut être des attributs pour ce node
                        if (nodeAttrs.Length == 2)
                        {
                            string nodeAttrsString = nodeAttrs[1].Remove(nodeAttrs[1].Length - 1);
                            string[] attributes = nodeAttrsString.Split('@');
                            foreach (string attrDefinition in attributes)
                            {
                                int valueDelimiter = attrDefinition.IndexOf('=');
                                if (valueDelimiter > 0)
                                {
                                    string attrName = attrDefinition.Substring(0, valueDelimiter);
                                    string attrValue = attrDefinition.Substring(valueDelimiter + 1);

                                    int begin = 0;
                                    int end = 0;

                                    // A quoted value ends at the next same quote, and an unquoted
                                    // one ends at a space or at the end. For example, "a='x' and "
                                    // gives x.
                                    if (attrValue[0] == '\'' || attrValue[0] == '"')
                                    {
                                        begin = 1;
                                        end = attrValue.IndexOf(attrValue[0], begin);
                                    }
                                    else
                                        end = attrValue.IndexOf(' ');

                                    if (end < 0)
                                        end = attrValue.Length;

                                    attrValue = attrValue.Substring(begin, end - begin);

                                    XmlAttribute attrToAdd = m_XmlDoc.CreateAttribute(attrName);
                                    helpNode.Attributes.Append(attrToAdd);
                                    helpNode.Attributes[attrName].Value = attrValue;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A missing text node is created, so its value can be set
                        helpNode = helpNode.AppendChild(m_XmlDoc.CreateTextNode(string.Empty));
                        valueMustBeSet = true;
                    }
                }

                // à ce stade, helpNode référence le bon node
                if (helpNode != null)
                {
                    // If every step already existed, the matching element is cloned before itself
                    // and the original gets the new value. So Add keeps the old node and appends a
                    // sibling.
                    if (!valueMustBeSet)
                    {
                        // Le noeud existait déjà, on copie cette branche juste avant pour la préserver
                        if (lastExistingNode != null)
                        {
                            XmlElement copiedElement = (XmlElement)lastExistingNode.CloneNode(true);
                            lastExistingNode.ParentNode.InsertBefore(copiedElement, lastExistingNode);
                            valueMustBeSet = true;
                        }
                    }

                    // Et on change sa valeur
                    if (valueMustBeSet)
                    {
                        helpNode.Value = value;
                    }
                }
                else
                    isGood = false;
            }
            catch (Exception ex)
            {
                isGood = false;
                Log.Error("CreateNode('" + xPath + "', '" + value + "') : Exception occured", ex);
            }

            return isGood;
		}
        #endregion Public Methods

        #region Persistence
        public Boolean Save()
        {
            // Returns false when there is no file path or the write fails, which is logged.
            if (FilePath == String.Empty)
                return false;

            try
            {
                m_XmlDoc.Save(FilePath);
            }
            catch (Exception ex)
            {
                Log.Error("Save(" + FilePath + ") : Exception occured", ex);
                return false;
            }

            return true;
        }
        #endregion Persistence
	}
}
