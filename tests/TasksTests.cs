/*
 * Checks how tasks are handled and edited. RequestHandler picks a plug-in for a task:
 * ShortcutTaskPlugin for shortcuts, DefaulTaskPlugin for plain files, and MessageTaskPlugin when
 * two plug-ins claim one extension. The shortcut editor saves and refills targets and refuses a
 * missing one. CreateTaskWindow saves through that editor. The Tasks Manager tab lists plug-ins
 * and filtered tasks, and drops a temporary task after processing it. TwinTaskPlugin exists only
 * to create the two-plug-in conflict.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WELLAVIO.Core;
using WELLAVIO.DefaultGUI;
using WELLAVIO.TaskPluginBase;
using WELLAVIO.Utils;
using Xunit;

namespace WELLAVIO.Tests
{
    /// <summary>
    /// Two plug-ins that claim the extension "twin", found beside the program as any plug-in is.
    /// </summary>
    [Export(typeof(ITaskPlugin))]
    [Export(typeof(ITaskPlugin))]
    [ExportMetadata("PluginName", "Twin")]
    [ExportMetadata("PluginSummary", "Twin")]
    [ExportMetadata("PluginVersion", "1.0")]
    [ExportMetadata("PluginAuthor", "Tésts")]
    [ExportMetadata("PluginAuthorMail", "tests@plugins.example")]
    [ExportMetadata("TaskExtensions", "twin")]
    public class TwinTaskPlugin : DefaulTaskPlugin
    {
    }

    public class TasksTests : ProgramTests
    {
        /// <summary>
        /// Writes a text file named name.txt beside the program holding text and returns its path,
        /// for use as a shortcut target.
        /// </summary>
        private static string ShortcutTo(string name, string text)
        {
            string target = MainConfig.ApplicationPath + name + ".txt";
            File.WriteAllText(target, text);
            return target;
        }

        private static ITaskPluginAttributes Plugin(string name)
        {
            // First throws when no plug-in has that name.
            return TaskPluginHelper.NewInstance.AllPlugins.First(p => p.Metadata.PluginName == name).Metadata;
        }

        private static ListViewItem Select(ListView list, string name)
        {
            // Clearing first leaves only the named item selected.
            list.SelectedItems.Clear();
            // An item matches by its key or by its second column, so every item needs at least two
            // columns.
            ListViewItem item = list.Items.Cast<ListViewItem>().First(i => i.Name == name || i.SubItems[1].Text == name);
            item.Selected = true;
            return item;
        }

        [Fact]
        public void RequestHandlerChoosesTheShortcutTheDefaultOrTheMessageHandler()
        {
            string text = Program.TaskPath("handled.txt");
            File.WriteAllText(text, "plain");
            Program.WriteShortcut(Program.TaskPath("handled.shortcuttask"), text);
            File.WriteAllText(Program.TaskPath("handled.twin"), "twin");

            RequestHandler shortcut = new RequestHandler(new Task(Program.TaskPath("handled.shortcuttask")));
            Assert.Equal("ShortcutTaskPlugin", shortcut.TaskHandler.GetType().Name);
            Assert.Equal("plain", shortcut.Output.GetAsString());
            // OutputName is the target's file name, not the shortcut's.
            Assert.Equal("handled.txt", shortcut.Output.OutputName);

            // A .txt file with no dedicated plug-in falls back to DefaulTaskPlugin.
            RequestHandler plain = new RequestHandler(new Task(text));
            Assert.IsType<DefaulTaskPlugin>(plain.TaskHandler);
            Assert.Equal("text/plain", plain.Output.MimeType);

            Task twin = new Task(Program.TaskPath("handled.twin"));
            RequestHandler message = new RequestHandler(twin);
            Assert.IsType<MessageTaskPlugin>(message.TaskHandler);
            // Both claimants are listed in an HTML message that names their author.
            Assert.StartsWith("There are 2 plugins that say they can handle extension twin", message.Output.GetAsString());
            Assert.Contains("by Tésts", message.Output.GetAsString());
            Assert.Equal("text/html", message.Output.MimeType);
            // Reporting the conflict leaves the task file on disk.
            Assert.True(twin.Exists);
        }

        [Fact]
        public void ShortcutEditorSavesTheTargetThatProcessingReturnsAndRefusesAMissingOne()
        {
            // Single requires that exactly one editor exists, the shortcut one, which is why Twin
            // reports no editor.
            Lazy<ITaskPluginEditor, ITaskPluginAttributes> editor = TaskEditorHelper.NewInstance.AllPlugins.Single();
            Assert.True(editor.Metadata.HasTaskEditor);
            Assert.False(Plugin("Twin").HasTaskEditor);
            string path = Program.TaskPath("edited.shortcuttask");
            UserControl control = editor.Value.TaskEditionControl();
            TextBox target = Program.Find<TextBox>(control, "PathEdit");

            target.Text = ShortcutTo("first", "first target");
            Assert.True(editor.Value.Save(control, path).Succeed);
            Assert.Equal("first target", new RequestHandler(new Task(path)).Output.GetAsString());

            UserControl edition = editor.Value.TaskEditionControl();
            // FillFromTask reads the saved target back into a new control's PathEdit.
            editor.Value.FillFromTask(edition, path);
            Assert.Equal(target.Text, Program.Find<TextBox>(edition, "PathEdit").Text);
            Program.Find<TextBox>(edition, "PathEdit").Text = ShortcutTo("second", "second target");
            Assert.True(editor.Value.Save(edition, path).Succeed);
            RequestHandler processed = new RequestHandler(new Task(path));
            Assert.Equal("second target", processed.Output.GetAsString());
            Assert.True(processed.Output.CanBeDisplayed);

            // A target that doesn't exist is refused with its path in the message, and the
            // shortcut saved before is kept.
            target.Text = MainConfig.ApplicationPath + "missing.txt";
            TaskSaveResult refused = editor.Value.Save(control, path);
            Assert.False(refused.Succeed);
            Assert.Equal("Path " + target.Text + " is invalid", refused.Message);
            Assert.Equal("second target", new RequestHandler(new Task(path)).Output.GetAsString());
        }

        [Fact]
        public void CreateTaskWindowSavesANewTaskThroughTheEditorAndRefusesAnEmptyOrUsedName()
        {
            string path = Program.TaskPath("created.shortcuttask");
            CreateTaskWindow window = new CreateTaskWindow(Plugin("Shortcut to file"));
            // PathEdit is found inside the window because the constructor loaded the editor's
            // control into EditorPanel.
            Program.Find<TextBox>(window, "PathEdit").Text = ShortcutTo("created", "created target");
            Assert.Equal(new[] { "Error creating: Could not create task. A name is needed." },
                Program.Answer(() => Program.Call(window, "SaveBtn_Click", null, null)));
            Program.Find<TextBox>(window, "NameEdit").Text = "created";
            // A successful save shows no message box and sets DialogResult to OK.
            Assert.Empty(Program.Answer(() => Program.Call(window, "SaveBtn_Click", null, null)));
            Assert.Equal(DialogResult.OK, window.DialogResult);
            Assert.Equal("created target", new RequestHandler(new Task(path)).Output.GetAsString());

            CreateTaskWindow again = new CreateTaskWindow(Plugin("Shortcut to file"));
            Program.Find<TextBox>(again, "NameEdit").Text = "created";
            // A valid target doesn't help when the name "created" already maps to an existing task
            // path.
            Program.Find<TextBox>(again, "PathEdit").Text = MainConfig.ApplicationPath + "created.txt";
            Assert.Equal(new[] { "Error creating: Could not create task. New path is already used." },
                Program.Answer(() => Program.Call(again, "SaveBtn_Click", null, null)));

            // Editing fills PathEdit from the saved shortcut.
            CreateTaskWindow edit = new CreateTaskWindow(Plugin("Shortcut to file"), new Task(path));
            Assert.Equal(MainConfig.ApplicationPath + "created.txt", Program.Find<TextBox>(edit, "PathEdit").Text);
            // Twin has no editor, so the constructor throws.
            Assert.Throws<NotImplementedException>(() => new CreateTaskWindow(Plugin("Twin")));
        }

        [Fact]
        public void TasksManagerListsPluginsAndFilteredTasksAndDropsAProcessedTemporaryTask()
        {
            File.WriteAllText(Program.TaskPath("listed.txt"), "listed");
            // A shortcut with no target is still listed, since listing doesn't read the content.
            File.WriteAllText(Program.TaskPath("listed.shortcuttask"), "<RootNode />");
            File.WriteAllText(Program.TaskPath("listed.twin"), "twin");
            File.WriteAllText(Program.TaskPath("listed"), "no extension");
            string temporary = MainConfig.TempFolder + "listed.shortcuttask";
            // A shortcut in the temp folder is listed as a temporary task.
            Program.WriteShortcut(temporary, ShortcutTo("listed", "listed target"));
            MainControl manager = (MainControl)Program.EnableTab("Tasks Manager");
            ListView plugins = Program.Find<ListView>(manager, "PluginsLV"), tasks = Program.Find<ListView>(manager, "TasksLV");

            // The third column of the plugins list holds the plug-in type.
            Func<string, string> type = name => plugins.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == name).SubItems[2].Text;
            Assert.Equal("Task Handler / Editor", type("Shortcut to file"));
            Assert.Equal("User Interface", type("Web Server"));
            Assert.Equal("User Interface", type("Tasks Manager"));
            Select(plugins, "Shortcut to file");
            // A .dll in the plug-ins folder that is not an assembly must not change the path
            // reported for the selected plug-in; it is deleted afterwards.
            File.WriteAllText(MainConfig.TaskPluginsFolder + "native.dll", "not an assembly");
            Assert.Equal(new[] { "Plugin path: Plugin path is :\n" + MainConfig.TaskPluginsFolder + "WELLAVIO.TasksHandler.TaskPlugins.ShortcutTask.dll" },
                Program.Answer(() => Program.Call(manager, "getPluginPathToolStripMenuItem_Click", null, null)));
            File.Delete(MainConfig.TaskPluginsFolder + "native.dll");

            // The tasks list is keyed by full path.
            Func<string, bool> listed = name => tasks.Items.ContainsKey(Program.TaskPath(name));
            Program.Find<RadioButton>(manager, "AllTasksRadio").Checked = true;
            Assert.True(listed("listed.txt") && listed("listed.shortcuttask") && listed("listed.twin") && listed("listed"));
            Assert.Equal("no extension", new RequestHandler(new Task(Program.TaskPath("listed"))).Output.GetAsString());
            Program.Find<RadioButton>(manager, "HandledOnlyRadio").Checked = true;
            // Handled-only drops .txt, which only the default plug-in takes, but keeps .twin.
            Assert.True(!listed("listed.txt") && listed("listed.shortcuttask") && listed("listed.twin"));
            Program.Find<RadioButton>(manager, "TasksWithSelectedPluginRadio").Checked = true;
            // Filtering by the selected plug-in, Shortcut to file, keeps only shortcut tasks.
            Assert.True(!listed("listed.txt") && listed("listed.shortcuttask") && !listed("listed.twin"));
            // The fourth column marks tasks from the temp folder.
            Assert.Equal("Temporary", tasks.Items[temporary].SubItems[3].Text);
            Program.WriteShortcut(Program.TaskPath("button.shortcuttask"), MainConfig.ApplicationPath + "listed.txt");
            Program.Answer(() => Program.Call(manager, "CreateTaskBtn_Click", null, null));
            // The list shows a shortcut written before the click once the handler returns.
            Assert.True(listed("button.shortcuttask"));

            Select(tasks, temporary);
            // Processing shows the output in a box with an empty caption, then deletes the
            // temporary task and removes its row.
            Assert.Equal(new[] { ": listed target" }, Program.Answer(() => Program.Call(manager, "processToolStripMenuItem_Click", null, null)));
            Assert.False(File.Exists(temporary));
            Assert.False(tasks.Items.ContainsKey(temporary));
        }
    }
}
