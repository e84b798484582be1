/*
 * Tests the web server over real loopback HTTP. Each server test builds an XmlParameters config
 * bound to a free port with UPnP off, starts a WebServer on it, sends GETs through the Get helper
 * and checks status codes, bodies and headers. Filter and authentication settings are changed on
 * the same config object after Start, and the next request is expected to obey them without a
 * restart. The last test drives the Web Server settings tab through Program helpers, then reads
 * back the saved WebServer.xml.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using WELLAVIO.Utils;
using WELLAVIO.WebServer;
using Xunit;

namespace WELLAVIO.Tests
{
    public class WebServerTests : ProgramTests
    {
        /// <summary>
        /// Binding to port 0 makes the OS pick an unused port. The listener is stopped at once so
        /// that the server under test can bind that number.
        /// </summary>
        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Port and UPnP are overwritten on whatever the named file held, so each test gets its own
        /// free port and no UPnP mapping.
        /// </summary>
        private static XmlParameters Settings(string name)
        {
            XmlParameters config = XmlParameters.Get(MainConfig.ConfigFolder + name + ".xml");
            config.Set("Port/@value", FreePort());
            config.Set("UPnP/@value", false);
            return config;
        }

        /// <summary>
        /// Status, then body and headers, of a GET on the server's loopback address.
        /// </summary>
        private static KeyValuePair<int, string> Get(XmlParameters config, string path, string credentials = null, WebHeaderCollection headers = null)
        {
            // The port is read back from the same config the server was given. The 0 default only
            // applies if Port/@value is absent.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + config.Get("Port/@value", 0) + path);
            request.Proxy = null;
            // The credentials string goes in as "user:password" unchanged, so "user:pass:word" is
            // sent with both colons inside the base64 value.
            if (credentials != null)
                request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(credentials));
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e)
            {
                // GetResponse throws for 4xx and 5xx statuses. Taking the response from the
                // exception lets callers assert on 401, 403 and 404 like any other status.
                response = (HttpWebResponse)e.Response;
            }
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                // Headers are copied into the caller's collection so a test can inspect
                // Content-Type, content-disposition or WWW-Authenticate after the response is
                // disposed.
                if (headers != null)
                    headers.Add(response.Headers);
                // The key is the numeric status and the value is the whole body, so one
                // Assert.Equal checks both.
                return new KeyValuePair<int, string>((int)response.StatusCode, reader.ReadToEnd());
            }
        }

        [Fact]
        public void ServerStartsServesTasksDefaultFilesAndTemporaryTasksOnceAndStops()
        {
            XmlParameters config = Settings("Served");
            // Order matters: site/ holds only index.htm, so "/site/" is expected to fall through
            // index.html to the second name.
            config.SetMultiple("DefaultFiles/Name/@value", "index.html", "index.htm");
            Directory.CreateDirectory(Program.TaskPath("site"));
            File.WriteAllText(Program.TaskPath("site/index.htm"), "<p>site</p>");
            File.WriteAllText(Program.TaskPath("served.txt"), "served text");
            File.WriteAllText(Program.TaskPath("my file.txt"), "spaced");
            File.WriteAllText(Program.TaskPath("tmpnotes.txt"), "notes");
            Program.WriteShortcut(Program.TaskPath("served.shortcuttask"), Program.TaskPath("served.txt"));
            string temporary = MainConfig.TempFolder + "served.txt";
            File.WriteAllText(temporary, "once");
            WebServer.WebServer server = new WebServer.WebServer(config);
            Assert.True(server.Start());
            Assert.True(server.Running);

            WebHeaderCollection headers = new WebHeaderCollection();
            Assert.Equal(new KeyValuePair<int, string>(200, "served text"), Get(config, "/served.txt", null, headers));
            Assert.Equal("text/plain", headers["Content-Type"]);
            headers.Clear();
            Assert.Equal(new KeyValuePair<int, string>(200, "served text"), Get(config, "/served.shortcuttask", null, headers));
            Assert.Equal("inline;filename=\"served.txt\"", headers["content-disposition"]);
            Assert.Equal(404, Get(config, "/missing.txt").Key);
            // An existing file name under a directory that doesn't exist must still give 404.
            Assert.Equal(404, Get(config, "/missing/served.txt").Key);
            Assert.Equal(new KeyValuePair<int, string>(200, "<p>site</p>"), Get(config, "/site/"));
            // The %20 in the URL must be decoded to match "my file.txt" on disk.
            Assert.Equal(new KeyValuePair<int, string>(200, "spaced"), Get(config, "/my%20file.txt"));
            // A file whose name merely begins with "tmp" is still served from the task folder, not
            // mistaken for the temporary directory.
            Assert.Equal(new KeyValuePair<int, string>(200, "notes"), Get(config, "/tmpnotes.txt"));

            string address = new HttpTask(temporary, server.TmpVirtualDir).VirtualPath;
            Assert.Equal("/tmp/served.txt", address);
            // A temporary task is served once. The identical second request must then return 404.
            Assert.Equal(new KeyValuePair<int, string>(200, "once"), Get(config, address));
            Assert.Equal(404, Get(config, address).Key);

            // After Restart the regular task must still be served.
            Assert.True(server.Restart());
            Assert.Equal(200, Get(config, "/served.txt").Key);
            server.Stop();
            Assert.False(server.Running);
        }

        [Fact]
        public void ServerRefusesFilteredAddressesAndAsksForBasicCredentials()
        {
            XmlParameters config = Settings("Secured");
            File.WriteAllText(Program.TaskPath("secured.txt"), "secured");
            WebServer.WebServer server = new WebServer.WebServer(config);
            Assert.True(server.Start());

            config.Set("IPFilters/@enabled", true);
            config.Set("IPFilters/@type", "refuse");
            config.SetMultiple("IPFilters/IP/@value", "10.0.0.1", "127.0.0.1");
            Assert.Equal(403, Get(config, "/secured.txt").Key);
            config.Set("IPFilters/@type", "allow");
            Assert.Equal(200, Get(config, "/secured.txt").Key);
            config.SetMultiple("IPFilters/IP/@value", "10.0.0.1");
            Assert.Equal(403, Get(config, "/secured.txt").Key);
            // Filtering is switched off so the authentication checks below aren't masked by a 403.
            config.Set("IPFilters/@enabled", false);

            config.Set("BasicAuthentication/@enabled", true);
            config.Set("BasicAuthentication/Username/@value", "user");
            config.Set("BasicAuthentication/Password/@value", "pass:word");
            WebHeaderCollection headers = new WebHeaderCollection();
            // With no credentials the server must answer 401 with a Basic challenge header.
            Assert.Equal(401, Get(config, "/secured.txt", null, headers).Key);
            Assert.StartsWith("Basic", headers["WWW-Authenticate"]);
            Assert.Equal(401, Get(config, "/secured.txt", "user:wrong").Key);
            // The password itself contains a colon. Success here requires the server to split the
            // decoded value at the first colon only.
            Assert.Equal(new KeyValuePair<int, string>(200, "secured"), Get(config, "/secured.txt", "user:pass:word"));
            server.Stop();

            TcpListener used = new TcpListener(IPAddress.Loopback, config.Get("Port/@value", 0));
            // Holding the server's port with another listener makes Start return false.
            used.Start();
            Assert.False(server.Start());
            server.Stop();
            used.Stop();
            // Stop after the failed Start, then a new free port, must allow a clean Start. The
            // authentication settings from before still apply.
            config.Set("Port/@value", FreePort());
            Assert.True(server.Start());
            Assert.Equal(200, Get(config, "/secured.txt", "user:pass:word").Key);
            server.Stop();
        }

        [Fact]
        public void SecurityRulesVirtualPathsAndAddresses()
        {
            IPAddress local = IPAddress.Loopback;
            List<string> list = new List<string> { "127.0.0.1" };
            Assert.True(new SecurityChecker(SecurityChecker.FilterMode.Accept, list, local).HasAccess);
            // A null list accepts nothing, whether the mode is Accept or Refuse.
            Assert.False(new SecurityChecker(SecurityChecker.FilterMode.Accept, null, local).AcceptedIp);
            Assert.False(new SecurityChecker(SecurityChecker.FilterMode.Refuse, list, local).AcceptedIp);
            Assert.False(new SecurityChecker(SecurityChecker.FilterMode.Refuse, null, local).AcceptedIp);
            // With the leading flag false and mode Unused, access is expected to be denied.
            Assert.False(new SecurityChecker(false, SecurityChecker.FilterMode.Unused, null, null).HasAccess);

            Directory.CreateDirectory(Program.TaskPath("deep"));
            File.WriteAllText(Program.TaskPath("deep/path.txt"), "deep");
            // The virtual path is taken relative to the task folder: "deep/path.txt" becomes
            // "/deep/path.txt", and the "files" argument does not appear in it.
            Assert.Equal("/deep/path.txt", new HttpTask(Program.TaskPath("deep/path.txt"), "files").VirtualPath);
            // A file that does not exist gets a null virtual path.
            Assert.Null(new HttpTask(Program.TaskPath("deep/none.txt"), "/tmp").VirtualPath);

            XmlParameters config = Settings("Addresses");
            config.Set("Port/@value", 8080);
            config.Set("DomainName/@enabled", true);
            config.Set("DomainName/@value", "http://tasks.example");
            Assert.Equal("http://tasks.example:8080", new WebServer.WebServer(config).DefaultRootAddress(true));
            config.Set("Port/@value", 80);
            Assert.Equal("http://tasks.example", new WebServer.WebServer(config).DefaultRootAddress(true));
        }

        [Fact]
        public void WebServerTabSavesItsSettingsAndStartsByItselfWhenAutoStartIsSet()
        {
            Control tab = Program.EnableTab("Web Server");
            int port = FreePort();
            Program.Find<NumericUpDown>(tab, "PortUpDown").Value = port;
            Program.Find<CheckBox>(tab, "UPnPCheckBox").Checked = false;
            Program.Find<CheckBox>(tab, "AutoStartCheckBox").Checked = true;
            Program.Find<TextBox>(tab, "DefaultFilesEdit").Lines = new[] { "home.html", "home.htm" };
            Program.Find<CheckBox>(tab, "IPFilteringCheckbox").Checked = true;
            Program.Find<RadioButton>(tab, "RefuseIPRadio").Checked = true;
            Program.Find<TextBox>(tab, "IPListEdit").Lines = new[] { "10.0.0.1", "10.0.0.2" };
            // Clicking Start must make Program.Answer yield exactly one item, which it answers
            // with Yes.
            Assert.Single(Program.Answer(() => Program.Call(tab, "StartBtn_Click", null, null), DialogResult.Yes));
            Assert.False(Program.Find<Button>(tab, "StartBtn").Enabled);
            Assert.True(Program.Find<Button>(tab, "StopBtn").Enabled);

            XmlParameters saved = Program.Saved(MainConfig.ConfigFolder + "WebServer.xml");
            Assert.Equal(port, saved.Get("Port/@value", 0));
            Assert.False(saved.Get("UPnP/@value", true));
            Assert.True(saved.Get("AutoStart/@value", false));
            Assert.Equal(new[] { "home.html", "home.htm" }, saved.GetMultiple<string>("DefaultFiles/Name/@value"));
            // The Refuse radio button is stored as "refuse", the same value the server test set
            // directly.
            Assert.Equal("refuse", saved.Get("IPFilters/@type", ""));
            Assert.Equal(new[] { "10.0.0.1", "10.0.0.2" }, saved.GetMultiple<string>("IPFilters/IP/@value"));

            // ActivateCheckBox sits two levels above the tab, in its parent's parent.
            CheckBox enabled = (CheckBox)tab.Parent.Parent.Controls.Find("ActivateCheckBox", false)[0];
            enabled.Checked = false;
            Assert.False(Program.Property<WebServer.WebServer>(tab, "WebServerInstance").Running);
            // Re-checking starts the server again, which the test expects because AutoStart was
            // saved as true.
            enabled.Checked = true;
            Assert.True(Program.Property<WebServer.WebServer>(tab, "WebServerInstance").Running);
            Assert.False(Program.Find<CheckBox>(tab, "UPnPCheckBox").Checked);
            // Unchecking again stops the server, as the first uncheck showed, so no listener
            // outlives the test.
            enabled.Checked = false;
        }
    }
}
