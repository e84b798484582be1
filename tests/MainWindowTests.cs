/*
 * Drives the main window shared through Program and checks what the user sees and what lands on
 * disk. It covers the interface tabs, Config.xml written on save and on close, the help zip, and
 * log pruning. It also loads the embedded log4net configuration and checks that logged errors
 * offer a help zip. The asserted strings show each message box as its caption, a colon and its
 * text, answered in turn with the DialogResult values given.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Ionic.Zip;
using log4net;
using log4net.Config;
using log4net.Repository;
using WELLAVIO.TasksHandler;
using WELLAVIO.Utils;
using Xunit;

namespace WELLAVIO.Tests
{
    public class MainWindowTests : ProgramTests
    {
        private static ZipFile NewestHelpZip()
        {
            // Takes the zip in the temp folder with the latest write time; Last throws when there
            // is none.
            return ZipFile.Read(new DirectoryInfo(MainConfig.TempFolder).GetFiles("*.zip").OrderBy(f => f.LastWriteTime).Last().FullName);
        }

        [Fact]
        public void StartShowsATabPerInterfacePluginWithItsSavedStateAndEnablingLoadsThePlugin()
        {
            TabControl tabs = Program.Find<TabControl>(Program.Window, "InterfacesTabControl");
            // Sorting on t != "Configuration" puts Configuration first (false sorts before true),
            // then the others alphabetically, so plug-in load order doesn't matter.
            Assert.Equal(new[] { "Configuration", "Tasks Manager", "Web Server" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Text).OrderBy(t => t != "Configuration").ThenBy(t => t));
            Assert.Equal("Web Server", Program.SelectedAtStart);
            Assert.IsType<DefaultGUI.MainControl>(Program.EnableTab("Tasks Manager"));
        }

        [Fact]
        public void SaveWritesTheShownFoldersIntoConfigXmlAndUndoShowsTheCurrentOnes()
        {
            MainForm window = Program.Window;
            TextBox tasks = Program.Find<TextBox>(window, "TasksFolderEdit");
            string other = Path.Combine(MainConfig.ApplicationPath, "Other");
            tasks.Text = other;
            Assert.Equal(new[] { "Save settings: New settings saved successfuly.\nPlease restart the program." },
                Program.Answer(() => Program.Call(window, "SaveBtn_Click", null, null), DialogResult.OK));
            XmlParameters saved = Program.Saved(MainConfig.ConfigFolder + "Config.xml");
            // The application path is stored as the "{ApplicationPath}" placeholder, so
            // ApplicationPath + "Other" is saved as "{ApplicationPath}Other".
            Assert.Equal("{ApplicationPath}Other", saved.Get("TasksDirectory/@value", ""));
            Assert.Equal("{ApplicationPath}Tmp/", saved.Get("TempDirectory/@value", ""));

            // Undo shows the folder currently in use, not the one just saved.
            Program.Call(window, "UndoBtn_Click", null, null);
            Assert.Equal(MainConfig.TasksFolder, tasks.Text);
            // Saving after undo writes the current folders back into Config.xml.
            Program.Answer(() => Program.Call(window, "SaveBtn_Click", null, null), DialogResult.OK);
        }

        [Fact]
        public void RequestForHelpWritesAZipOfTheConfigAndLogFiles()
        {
            File.WriteAllText(MainConfig.LogFolder + "help.log", "log line");
            File.WriteAllText(MainConfig.ConfigFolder + "Help.xml", "<RootNode />");
            Assert.StartsWith("Help Request: Zip with required datas has been created.", Assert.Single(Program.Answer(() => Program.Call(Program.Window, "HelpRequestBtn_Click", null, null), DialogResult.No)));
            using (ZipFile zip = NewestHelpZip())
            {
                Assert.Contains(zip.EntryFileNames, name => name.EndsWith("Log/help.log"));
                Assert.Contains(zip.EntryFileNames, name => name.EndsWith("Config/Help.xml"));
                // The zip is removed so a later NewestHelpZip can't pick up this one.
                File.Delete(zip.Name);
            }
        }

        [Fact]
        public void ClosingSavesEachTabStateAndKeepsTheLogsOfTheLastFourteenDays()
        {
            Program.EnableTab("Tasks Manager");
            string oldLog = MainConfig.LogFolder + "old.log", newLog = MainConfig.LogFolder + "new.log";
            File.WriteAllText(oldLog, "old");
            File.WriteAllText(newLog, "new");
            // Fifteen days is past the fourteen-day limit; new.log keeps its current access time
            // and must survive.
            File.SetLastAccessTime(oldLog, DateTime.Now.AddDays(-15));
            Program.Answer(() => Program.Call(Program.Window, "MainForm_FormClosed", null, null), DialogResult.No);
            Assert.False(File.Exists(oldLog));
            Assert.True(File.Exists(newLog));
            XmlParameters saved = Program.Saved(MainConfig.ConfigFolder + "Config.xml");
            // Closing writes each tab's enabled and selected state under its plug-in name.
            Assert.True(saved.Get("InterfacePlugins/Plugin[@name='Tasks Manager']/@enabled", false));
            Assert.True(saved.Get("InterfacePlugins/Plugin[@name='Tasks Manager']/@selected", false));
            Assert.False(saved.Get("InterfacePlugins/Plugin[@name='Web Server']/@selected", true));
        }

        [Fact]
        public void EmbeddedLogConfigWritesTheLogFolderAndShowsErrorsThatOfferAHelpZip()
        {
            // The embedded configuration is a non-public static resource property, reached by
            // reflection.
            PropertyInfo logConfig = typeof(MainForm).Assembly.GetType("WELLAVIO.TasksHandler.Properties.Resources").GetProperty("LogConfig", BindingFlags.Static | BindingFlags.NonPublic);
            ILoggerRepository repository = LogManager.CreateRepository("EmbeddedLogConfig");
            // The configuration goes into its own repository, so the program's own logging is left
            // as it is.
            XmlConfigurator.Configure(repository, new MemoryStream(Encoding.ASCII.GetBytes((string)logConfig.GetValue(null, null))));
            ILog log = LogManager.GetLogger(repository.Name, "Test");
            // ContextId shows up in brackets in the logged line checked below.
            log4net.LogicalThreadContext.Properties["ContextId"] = "TestContext";
            log.Info("logged to file");
            // An error opens a box offering help; Yes leads to the help request, whose own box is
            // answered OK.
            var answered = Program.Answer(() => log.Error("Failure", new InvalidOperationException("broken part")), DialogResult.Yes, DialogResult.OK);
            // Shutting the repository down closes its appenders before the log file is read.
            repository.Shutdown();

            Assert.Equal("ERROR - Test: Failure\n\nDo you want to request for help ?", answered[0]);
            Assert.StartsWith("Help Request", answered[1]);
            // Single requires exactly one LogTasksHandler log file in the log folder.
            string logged = File.ReadAllText(Directory.GetFiles(MainConfig.LogFolder, "LogTasksHandler*.log").Single());
            Assert.Contains("[TestContext] INFO  Test - logged to file", logged);
            using (ZipFile zip = NewestHelpZip())
            {
                // The exception text is written into an entry under AdditionalInfos/ inside the
                // help zip.
                ZipEntry error = zip.Entries.Single(e => e.FileName.StartsWith("AdditionalInfos/"));
                MemoryStream text = new MemoryStream();
                error.Extract(text);
                Assert.Contains("broken part", Encoding.UTF8.GetString(text.ToArray()));
                File.Delete(zip.Name);
            }
        }
    }
}
