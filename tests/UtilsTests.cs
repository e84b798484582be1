/*
 * Checks the shared utilities: MainConfig folders, which can be written once, XmlParameters
 * reading, writing and saving config files, PluginsHelper's folder lookup, and Task operations
 * that rename, move, copy and delete files on disk.
 */
using System;
using System.IO;
using System.Xml;
using WELLAVIO.TaskPluginBase;
using WELLAVIO.Utils;
using Xunit;

namespace WELLAVIO.Tests
{
    /// <summary>
    /// Task plug-ins looked for in a folder that is not there, and beside the program.
    /// </summary>
    public class MissingFolderPlugins : PluginsHelper<ITaskPlugin, ITaskPluginAttributes>
    {
        /// <summary>
        /// The folder given doesn't exist; the test expects plug-ins beside the program, such as
        /// Twin, to be found anyway.
        /// </summary>
        public MissingFolderPlugins() : base(MainConfig.ApplicationPath + "Missing")
        {
        }
    }

    public class UtilsTests : ProgramTests
    {
        [Fact]
        public void MainConfigFoldersAreWrittenOnceAndEndWithASeparator()
        {
            string tasks = MainConfig.TasksFolder;
            Assert.EndsWith(Path.DirectorySeparatorChar.ToString(), tasks);
            // A folder that has been set can't be set again, even to the same value or to null,
            // without an Exception.
            Assert.Throws<Exception>(() => MainConfig.TasksFolder = tasks);
            Assert.Throws<Exception>(() => MainConfig.TaskPluginsFolder = null);
            Assert.Equal(MainConfig.ApplicationPath + "Config" + Path.DirectorySeparatorChar, MainConfig.ConfigFolder);
        }

        [Fact]
        public void XmlParametersReadWriteAddAndSave()
        {
            string path = MainConfig.ConfigFolder + "Parameters.xml";
            XmlParameters parameters = XmlParameters.Get(path);
            Assert.False(parameters.PathExist("Port"));
            // A missing path returns the default given.
            Assert.Equal(80, parameters.Get("Port/@value", 80));

            parameters.Set("Port/@value", 8080);
            // The second Set overwrites the first, so 8081 is saved.
            parameters.Set("Port/@value", 8081);
            parameters.SetMultiple("Files/Name/@value", "a.html", "b.html", "c.html");
            // SetMultiple writes three Name nodes and Add appends a fourth.
            parameters.Add("Files/Name/@value", "d.html");
            // A path with an attribute predicate creates a Plugin element carrying that name
            // attribute.
            parameters.Set("Plugins/Plugin[@name='Web Server']/@enabled", true);
            parameters.Set("Plugins/Plugin[@name='Other']/@enabled", false);
            parameters.Set("Note/text()", "noted");
            Assert.True(parameters.Save());

            XmlParameters saved = Program.Saved(path);
            Assert.Equal(8081, saved.Get("Port/@value", 0));
            Assert.Equal(new[] { "a.html", "b.html", "c.html", "d.html" }, saved.GetMultiple<string>("Files/Name/@value"));
            // GetMultiple on a missing path returns the defaults given.
            Assert.Equal(new[] { "x" }, saved.GetMultiple("Missing/@value", "x"));
            Assert.True(saved.Get("Plugins/Plugin[@name='Web Server']/@enabled", false));
            Assert.False(saved.Get("Plugins/Plugin[@name='Other']/@enabled", true));
            // XPath positions count from 1, so Name[2] is b.html.
            Assert.Equal("b.html", saved.GetReader("Files").Get("Name[2]/@value", ""));
            Assert.Equal("noted", saved.Get("Note/text()", ""));
            Assert.Null(saved.GetReader("Missing"));
            // Save on the reread parameters, with nothing set, returns false.
            Assert.False(saved.Save());
            // Get returns the same instance for the same path.
            Assert.Same(parameters, XmlParameters.Get(path));

            File.WriteAllText(MainConfig.ConfigFolder + "Broken.xml", "");
            // An empty file yields the default instead of throwing.
            Assert.Equal(80, XmlParameters.Get("Broken.xml").Get("Port/@value", 80));
        }

        [Fact]
        public void PluginsHelperSkipsAMissingFolder()
        {
            Assert.Contains(new MissingFolderPlugins().AllPlugins, p => p.Metadata.PluginName == "Twin");
        }

        [Fact]
        public void TaskRenameMoveCopyAndDeleteActOnDisk()
        {
            string path = Program.TaskPath("operations.txt");
            File.WriteAllText(path, "content");
            Task task = new Task(path);
            Assert.False(task.Temp);

            // Setting Name renames the file on disk and keeps the extension.
            task.Name = "renamed";
            Assert.Equal(Program.TaskPath("renamed.txt"), task.FullPath);
            Assert.True(File.Exists(task.FullPath) && !File.Exists(path));

            // Moving into the temp folder makes the task temporary; setting Temp to false moves it
            // back into the tasks folder.
            task.Folder = MainConfig.TempFolder;
            Assert.True(task.Temp);
            Assert.Equal("content", File.ReadAllText(MainConfig.TempFolder + "renamed.txt"));
            task.Temp = false;
            Assert.Equal(Program.TaskPath("renamed.txt"), task.FullPath);
            Assert.True(task.Exists && !File.Exists(MainConfig.TempFolder + "renamed.txt"));

            Task copy = new Task(MainConfig.TasksFolder, "copied", "txt");
            copy.CopyContentFrom(task);
            // Copying again throws IOException because the target file now exists.
            Assert.Throws<IOException>(() => copy.CopyContentFrom(task));
            task.DeleteContent();
            Assert.False(task.Exists);
            Assert.Equal("content", File.ReadAllText(copy.FullPath));
            copy.DeleteContent();
        }
    }
}
