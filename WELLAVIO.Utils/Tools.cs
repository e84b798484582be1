/*
 * Two helpers: GetMimeType looks a file extension up in the Windows registry's class root, and
 * CreateHelpZip bundles the Config and Log folders plus any extra files or folders into a
 * timestamped zip in MainConfig.TempFolder.
 */
using System.IO;
using System;
using Ionic.Zip;
using Microsoft.Win32;
using System.Reflection;
using log4net;

namespace WELLAVIO.Utils
{
    public static class Tools
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static string GetMimeType(string fileName)
        {
            string outp = "application/unknown";

            // The extension keeps its dot and is lower-cased, so Report.PDF looks up the .pdf key;
            // when that key or its Content Type value is missing, application/unknown is returned.
            string extension = Path.GetExtension(fileName).ToLower();
            using (RegistryKey regKey = Registry.ClassesRoot.OpenSubKey(extension))
            if (regKey != null && regKey.GetValue("Content Type") != null)
                outp = regKey.GetValue("Content Type").ToString();

            Log.DebugFormat("MimeType for file '{0}' is '{1}'", fileName, outp);
            return outp;
        }

        public static string CreateHelpZip(params string[] toAddInZip)
        {
            string zipPath =
                Path.Combine(
                    MainConfig.TempFolder,
                    DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss") + ".zip"
                );

            // Any exception while adding or saving is caught and discarded, and the path is
            // returned in every case.
            using (ZipFile helpFile = new ZipFile(zipPath))
            try
            {
                helpFile.AddDirectory(MainConfig.ConfigFolder, MainConfig.ConfigFolder);
                helpFile.AddDirectory(MainConfig.LogFolder, MainConfig.LogFolder);

                foreach (string toAdd in toAddInZip)
                {
                    // Files go into the archive's AdditionalInfos folder; an entry that is neither
                    // a file nor a folder, such as the empty string, is skipped.
                    if (File.Exists(toAdd))
                    {
                        helpFile.AddFile(toAdd, "AdditionalInfos");
                    }
                    else if (Directory.Exists(toAdd))
                    {
                        helpFile.AddDirectory(toAdd, Path.Combine("AdditionalInfos", toAdd));
                    }
                }

                helpFile.Save();
            }
            catch
            {
            }

            return zipPath;
        }

    }
}
