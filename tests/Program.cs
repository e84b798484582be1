using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WELLAVIO.TasksHandler;
using WELLAVIO.Utils;
using Xunit;

namespace WELLAVIO.Tests
{
    /// <summary>
    /// The program as the tests share it: MainConfig's folders are set once per process, by the one
    /// main window, from Config/Config.xml under the test output folder.
    /// </summary>
    static class Program
    {
        public static readonly MainForm Window;
        public static readonly string SelectedAtStart;

        static Program()
        {
            foreach (string folder in new[] { "Config", "Log", "Tasks", "Tmp", "InterfacePlugins" })
            {
                string path = Path.Combine(MainConfig.ApplicationPath, folder);
                if (Directory.Exists(path))
                    Directory.Delete(path, true);
            }
            Directory.CreateDirectory(MainConfig.ConfigFolder);
            File.WriteAllText(Path.Combine(MainConfig.ConfigFolder, "Config.xml"),
                "<RootNode><InterfacePlugins><Plugin name='Web Server' enabled='False' selected='True' /></InterfacePlugins></RootNode>");
            Window = new MainForm();
            Window.Show();
            SelectedAtStart = Find<TabControl>(Window, "InterfacesTabControl").SelectedTab.Text;
        }

        /// <summary>
        /// Selects the plug-in's tab and checks its Enabled box, as the user does, and returns the control it loads.
        /// </summary>
        public static Control EnableTab(string title)
        {
            TabControl tabs = (TabControl)Window.Controls.Find("InterfacesTabControl", true)[0];
            TabPage tab = tabs.TabPages.Cast<TabPage>().First(t => t.Text == title);
            tabs.SelectedTab = tab;
            ((CheckBox)tab.Controls.Find("ActivateCheckBox", false)[0]).Checked = true;
            return tab.Controls.Find("HolderPanel", false)[0].Controls[0];
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// The settings file as it is on disk, past the readers that XmlParameters caches.
        /// </summary>
        public static XmlParameters Saved(string path)
        {
            return new XmlParameters(new MemoryStream(File.ReadAllBytes(path)));
        }

        public static void WriteShortcut(string taskPath, string target)
        {
            File.WriteAllText(taskPath, "<RootNode><Target value=\"" + target + "\" /></RootNode>");
        }

        public static string TaskPath(string name)
        {
            return Path.Combine(MainConfig.TasksFolder, name);
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        public static T Property<T>(object target, string name)
        {
            return (T)target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target, null);
        }

        /// <summary>
        /// Runs the action and answers, in order, each modal box it opens; returns their captions,
        /// each followed by the message of a message box (Mono's MessageBoxForm keeps it in a field).
        /// </summary>
        public static List<string> Answer(Action action, params DialogResult[] answers)
        {
            List<string> captions = new List<string>();
            Queue<DialogResult> queue = new Queue<DialogResult>(answers);
            List<Form> before = Application.OpenForms.Cast<Form>().ToList(), answered = new List<Form>();
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !before.Contains(f)).ToList())
                {
                    FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    captions.Add(form.Text + (message == null ? "" : ": " + message.GetValue(form)));
                    form.DialogResult = queue.Count > 0 ? queue.Dequeue() : DialogResult.Cancel;
                    answered.Add(form);
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
                // Disposed here, not by Mono's finalizer after GDI+ has shut down at exit.
                answered.ForEach(form => form.Dispose());
            }
            return captions;
        }
    }

    /// <summary>
    /// Every test starts behind the program's own start, which clears its folders.
    /// </summary>
    public abstract class ProgramTests
    {
        protected ProgramTests()
        {
            Assert.NotNull(Program.Window);
        }
    }
}
