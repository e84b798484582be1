/*
 * Discovers MEF plugins that export Contract with ContractAttributes metadata, from the given
 * folders, their subfolders and the application folder. Refresh builds one catalog from all of
 * them and composes this object, which fills AllPlugins with lazily created instances.
 * GetAssemblyName answers the reverse question: on first use it loads the dlls of the same
 * folders, maps each export to its file, and returns the first file whose export metadata matches
 * the given key/value pairs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel.Composition.Primitives;

namespace WELLAVIO.Utils
{
    public abstract class PluginsHelper<Contract, ContractAttributes>
    {
        /// <summary>
        /// Export definition to dll path, built on the first GetAssemblyName call and kept
        /// afterwards; Refresh does not rebuild it.
        /// </summary>
        private Dictionary<ExportDefinition, string> m_AllPluginsAssemblies;

        public PluginsHelper(params string[] folders)
        {
            Folders = folders;
            // Discovery runs in the constructor; a missing folder in the list is skipped.
            Refresh();
        }

        public string[] Folders
        {
            get;
            private set;
        }

        /// <summary>
        /// Can be called again to pick up dlls added since; a fresh catalog and container are built
        /// each time and AllPlugins is set again by the new composition.
        /// </summary>
        public void Refresh()
        {
            var catalog = new AggregateCatalog();
            foreach (string folder in Folders)
            {
                if (Directory.Exists(folder))
                {
                    AddFolder(folder, catalog);
                }
            }

            // Add current folder
            catalog.Catalogs.Add(new DirectoryCatalog(MainConfig.ApplicationPath));

            // The application folder is added by itself, without its subfolders, unlike the listed
            // folders.
            var container = new CompositionContainer(catalog);
            // ComposeParts fills the [ImportMany] property on this instance, so a composition
            // failure throws from here, and on first run from the constructor.
            container.ComposeParts(this);
        }

        /// <summary>
        /// Adds subfolders depth first, then the folder itself, so every level of the tree is
        /// searched.
        /// </summary>
        private void AddFolder(string folder, AggregateCatalog catalog)
        {
            string[] subFolders = Directory.GetDirectories(folder);
            foreach (string subfolder in subFolders)
            {
                AddFolder(subfolder, catalog);
            }

            catalog.Catalogs.Add(new DirectoryCatalog(folder));
        }

        [ImportMany]
        public Lazy<Contract, ContractAttributes>[] AllPlugins
        {
            get;
            private set;
        }

        private void FillDictionary()
        {
            if (m_AllPluginsAssemblies != null)
            {
                return;
            }

            m_AllPluginsAssemblies = new Dictionary<ExportDefinition, string>();

            foreach (string folder in Folders)
            {
                // Missing folders are skipped here, as in Refresh.
                if(Directory.Exists( folder ))
                {
                    FillDictionaryFromFolder(folder);
                }
            }

            FillDictionaryFromFolder(MainConfig.ApplicationPath);
        }

        /// <summary>
        /// Mirrors AddFolder's recursion, but here it is also applied to the application folder, so
        /// its subfolders are scanned as well.
        /// </summary>
        private void FillDictionaryFromFolder(string folder)
        {
            string[] subFolders = Directory.GetDirectories(folder);
            foreach (string subfolder in subFolders)
            {
                FillDictionaryFromFolder(subfolder);
            }

            string[] assemblies = Directory.GetFiles(folder, "*.dll");
            foreach(string dll in assemblies)
            {
                AssemblyCatalog assemblyCatalog;
                try
                {
                    assemblyCatalog = new AssemblyCatalog(dll);
                }
                catch (BadImageFormatException)
                {
                    // A native dll holds no plugin.
                    continue;
                }
                foreach (ComposablePartDefinition partDef in assemblyCatalog.Parts)
                {
                    foreach (ExportDefinition exportDef in partDef.ExportDefinitions)
                    {
                        m_AllPluginsAssemblies.Add(exportDef, dll);
                    }
                }
            }
        }

        /// <summary>
        /// Every key in metaData must be present in an export's metadata with a value whose
        /// ToString equals the given string; for example {Name: Csv} matches an export whose Name
        /// metadata is Csv and returns its dll path. An empty metaData matches the first entry
        /// enumerated, and no match returns the empty string.
        /// </summary>
        public string GetAssemblyName(Dictionary<string, string> metaData)
        {            
            FillDictionary();

            foreach (KeyValuePair<ExportDefinition, string> keyVal in m_AllPluginsAssemblies)
            {
                bool success = true;
                foreach (string key in metaData.Keys)
                {
                    // The loop stops at the first failed key, so later keys are not looked up.
                    success &= keyVal.Key.Metadata.ContainsKey(key) && (keyVal.Key.Metadata[key].ToString() == metaData[key]);
                    if (!success)
                    {
                        break;
                    }
                }

                if (success)
                {
                    return keyVal.Value;
                }
            }

            return string.Empty;
        }
    }
}
