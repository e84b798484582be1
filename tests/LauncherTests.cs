/*
 * Runs Launcher.exe under mono as a separate process and checks its standard output. The checks
 * cover the argument count, path checks against the tasks folder, output through a shortcut, and
 * the deletion of a launched temporary task.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using WELLAVIO.Utils;
using Xunit;

namespace WELLAVIO.Tests
{
    public class LauncherTests : ProgramTests
    {
        private static string Launch(params string[] args)
        {
            // Each argument is wrapped in double quotes and joined with spaces, so Launch("a",
            // "b") passes "…Launcher.exe" "a" "b" to mono.
            ProcessStartInfo start = new ProcessStartInfo("mono", string.Join(" ", new[] { MainConfig.ApplicationPath + "Launcher.exe" }.Concat(args).Select(a => "\"" + a + "\"")));
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process launcher = Process.Start(start))
            {
                // Reading all output before WaitForExit keeps the child from blocking on a full
                // output pipe.
                string output = launcher.StandardOutput.ReadToEnd();
                launcher.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void LauncherRefusesWrongArgumentsAndPrintsTheOutputOfATask()
        {
            Assert.StartsWith("Error : Program takes 1 argument", Launch());
            Assert.StartsWith("Error : Program takes only 1 argument", Launch("a", "b"));
            Assert.StartsWith("Error : First argument must be an existing task path", Launch(Program.TaskPath("missing.txt")));
            string outside = MainConfig.ApplicationPath + "outside.txt";
            File.WriteAllText(outside, "outside");
            Assert.StartsWith("Error : Requested task is not in tasks folder", Launch(outside));
            // A path under the tasks folder that climbs out with "../" must still be refused.
            Assert.StartsWith("Error : Requested task is not in tasks folder", Launch(MainConfig.TasksFolder + "../outside.txt"));

            string target = Program.TaskPath("launched.txt");
            File.WriteAllText(target, "launched text");
            Program.WriteShortcut(Program.TaskPath("launched.shortcuttask"), target);
            Assert.Equal("launched text", Launch(Program.TaskPath("launched.shortcuttask")));
            // Launched directly, the text file is not displayable, while through the shortcut its
            // text is printed.
            Assert.Equal("Output is not displayable\n", Launch(target));

            string temporary = MainConfig.TempFolder + "launched.bin";
            File.WriteAllText(temporary, "once");
            Assert.Equal("Output is not displayable\n", Launch(temporary));
            // A task taken from the temp folder is deleted once it has been launched.
            Assert.False(File.Exists(temporary));
        }
    }
}
