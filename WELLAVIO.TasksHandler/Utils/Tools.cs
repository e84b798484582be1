/*
 * Looks up a file's MIME type in the Windows registry by its extension, and packs the
 * configuration and log folders plus any extra paths into a timestamped zip in the temp folder.
 * Both methods catch exceptions, log them and return a fallback value instead of throwing.
 */
using System;
using System.IO;
using Ionic.Zip;

namespace WELLAVIO.TasksHandler.Utils
{
    public static class Tools
    {
        #region Logger
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion Logger

        #region Public Methods
        public static string GetMimeType(string fileName)
        {
            string mimeType = "application/unknown";

            try
            {
                // A name without an extension makes OpenSubKey receive an empty key, and the
                // result falls back to application/unknown.
                string ext = Path.GetExtension(fileName).ToLower();
                // The lowercased extension is opened under HKEY_CLASSES_ROOT, and its "Content
                // Type" value replaces the default only when both the key and the value exist.
                using (Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(ext))
                if (regKey != null && regKey.GetValue("Content Type") != null)
                    mimeType = regKey.GetValue("Content Type").ToString();
            }
            catch (Exception ex)
            {
                Log.Error("GetMimeType(" + fileName + ") : exception occured", ex);
            }

            Log.DebugFormat("MimeType for file '{0}' is '{1}'", fileName, mimeType);

            return mimeType;
        }

        public static string CreateHelpZip(params string[] toAddInZip)
        {
            // The name has one-second resolution, so two calls in the same second target the same
            // file.
            string fileName = System.IO.Path.Combine(MainConfig.TempFolder, DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss") + ".zip");

            using (ZipFile zip = new ZipFile(fileName))
            try
            {
                // The second argument is the directory path used inside the archive, and here it
                // is the folder's own path.
                zip.AddDirectory(MainConfig.ConfigFolder, MainConfig.ConfigFolder);
                zip.AddDirectory(MainConfig.LogFolder, MainConfig.LogFolder);

                foreach (String toAdd in toAddInZip)
                {
                    // A file is stored flat under AdditionalInfos, a directory under
                    // AdditionalInfos joined with its given path, and a path that is neither is
                    // skipped without logging.
                    if (File.Exists(toAdd))
                        zip.AddFile(toAdd, "AdditionalInfos");
                    else if (Directory.Exists(toAdd))
                        zip.AddDirectory(toAdd, System.IO.Path.Combine("AdditionalInfos", toAdd));
                }

                // Entries are only queued until Save writes the archive to fileName.
                zip.Save();
            }
            catch (Exception ex)
            {
                Log.Error("Exception occured while creating help file", ex);
                // An empty string tells the caller the zip was not created.
                fileName = string.Empty;
            }

            return fileName;
        }
        #endregion Public Methods
    }
}
