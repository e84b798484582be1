/*
 * Finds plugin exports through MEF for a contract type and its metadata view type. The constructor
 * stores the folders and calls Refresh. Refresh builds one catalog from the dlls in those folders,
 * their subfolders and the application folder, then composes this object so that AllPlugins
 * receives one lazy entry per matching export. GetAssemblyName reports which dll provides an
 * export whose metadata matches given key/value pairs. It uses a map from each export to its file,
 * built on first use by scanning the same folders again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Reflection;
using System.ComponentModel.Composition.Primitives;

namespace WELLAVIO.TasksHandler.Utils
{
    public abstract class PluginsHelper<Contract, ContractAttributes>
    {
        #region Logger
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion Logger

        /// <summary>
        /// Null until FillDictionary first runs, and not rebuilt afterwards, even after Refresh.
        /// </summary>
        private Dictionary<ExportDefinition, String> m_AllPluginsAssemblies;

        private String[] m_Folders;
        private Lazy<Contract, ContractAttributes>[] m_AllPlugins;

        public PluginsHelper(params String[] folders)
        {
            Log.DebugFormat("Creating for folders {0}", String.Join(" ; ", folders));

            Folders = folders;

            // Composition runs in the constructor; a missing folder is skipped.
            Refresh();

            Log.DebugFormat("Created for folders {0}", String.Join(" ; ", folders));
        }

        public String[] Folders
        {
            get { return m_Folders; }
            private set { m_Folders = value; }
        }

        /// <summary>
        /// Each call builds a new catalog and container and composes again, replacing AllPlugins;
        /// the application folder is added whether or not any plugin folder exists.
        /// </summary>
        public void Refresh()
        {
            Log.DebugFormat("Refreshing for folders {0}", String.Join(" ; ", Folders));

            // An aggregate catalog that combines multiple catalogs
            var catalog = new AggregateCatalog();

            // Build catalog with dll in folders and subfolders
            foreach (string folder in Folders)
                if (Directory.Exists(folder))
                    AddFolder(folder, catalog);

            // Add the main app
            catalog.Catalogs.Add(new DirectoryCatalog(MainConfig.ApplicationPath));

            // Create the CompositionContainer with the parts in the catalog
            var _container = new CompositionContainer(catalog);

            // Fill the imports of this object
            _container.ComposeParts(this);

            Log.DebugFormat("Refreshed successfully for folders {0}", String.Join(" ; ", Folders));
        }

        /// <summary>
        /// Recursion adds subfolders before their parent, so every folder at any depth gets its own
        /// DirectoryCatalog, which reads only the dlls directly inside it.
        /// </summary>
        private void AddFolder(string folder, AggregateCatalog catalog)
        {
            Log.DebugFormat("Adding folder {0} in catalog", String.Join(" ; ", folder));

            string[] subFolders = Directory.GetDirectories(folder);

            foreach (string subFolder in subFolders)
                AddFolder(subFolder, catalog);

            catalog.Catalogs.Add(new DirectoryCatalog(folder));

            Log.DebugFormat("Folder {0} successfuly added in catalog", String.Join(" ; ", folder));
        }

        /// <summary>
        /// Composition assigns one lazy entry per export of Contract found in the catalog; a plugin
        /// object is created only when its entry's Value is read.
        /// </summary>
        [ImportMany]
        public Lazy<Contract, ContractAttributes>[] AllPlugins
        {
            get { return m_AllPlugins; }
            private set { m_AllPlugins = value; }
        }

        private void FillDictionary()
        {
            Log.DebugFormat("Filling Dictionary for Plugins Path");

            if (m_AllPluginsAssemblies != null)
                return;

            m_AllPluginsAssemblies = new Dictionary<ExportDefinition, string>();

            foreach (String folder in Folders)
            {
                // Missing folders are skipped here, as in Refresh.
                if (Directory.Exists(folder))
                    FillDictionaryFromFolder(folder);
            }

            FillDictionaryFromFolder(MainConfig.ApplicationPath);

            Log.DebugFormat("Dictionary for Plugins Path filled successfuly");
        }

        /// <summary>
        /// Subfolders are scanned first; then each dll is loaded as an AssemblyCatalog and every
        /// export of every part is recorded against that file path.
        /// </summary>
        private void FillDictionaryFromFolder(String folder)
        {
            Log.DebugFormat("Filling dictionary for Plugins Path with folder {0}", folder);

            string[] folders = Directory.GetDirectories(folder);
            foreach (string subFolder in folders)
                FillDictionaryFromFolder(subFolder);

            foreach (string file in Directory.GetFiles(folder, "*.dll"))
            {
                AssemblyCatalog catalog;
                try
                {
                    catalog = new AssemblyCatalog(file);
                }
                catch (BadImageFormatException)
                {
                    // A native dll holds no plugin.
                    continue;
                }

                foreach (ComposablePartDefinition partDef in catalog.Parts)
                    foreach (ExportDefinition exportDef in partDef.ExportDefinitions)
                        m_AllPluginsAssemblies.Add(exportDef, file);
            }
        }

        /// <summary>
        /// Returns the file of the first export, in map order, whose metadata has every given key
        /// with a value whose ToString equals the given string. An empty metaData matches the first
        /// export, and no match gives an empty string.
        /// </summary>
        public string GetAssemblyName(Dictionary<String, String> metaData)
        {
            FillDictionary();

            foreach (var kvp in m_AllPluginsAssemblies)
            {
                Boolean ok = true;

                foreach (String metaDataKey in metaData.Keys)
                {
                    // The key check runs before the indexer, so a missing key fails the match
                    // without raising KeyNotFoundException.
                    ok &= kvp.Key.Metadata.ContainsKey(metaDataKey) && (kvp.Key.Metadata[metaDataKey].ToString() == metaData[metaDataKey]);

                    if (!ok)
                        break;
                }

                if (ok)
                    return kvp.Value;
            }

            return String.Empty;
        }
    }
}
