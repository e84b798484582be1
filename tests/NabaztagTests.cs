/*
 * Starts a Python stub of the rabbit API and points the default web proxy at it. The test then
 * checks the name lookup, sending text and audio, and refusal of a wrong token by reading the
 * lines the stub prints.
 */
using System.Diagnostics;
using System.IO;
using System.Net;
using WELLAVIO.Utils;
using Xunit;

namespace WELLAVIO.Tests
{
    public class NabaztagTests : ProgramTests
    {
        [Fact]
        public void ClientGetsTheNameAndSendsTextAndAudioThroughTheRabbitApi()
        {
            // SendAudio with no URLs returns false; this runs before the stub is started.
            Assert.False(new Nabaztag("0013D3", "SECRET").SendAudio());

            ProcessStartInfo start = new ProcessStartInfo("python3", "\"" + Path.GetFullPath(MainConfig.ApplicationPath + "../../stubs/nabaztag/nabaztag-api.py") + "\" 0013D3 SECRET Bugs 0");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            using (Process api = Process.Start(start))
            {
                try
                {
                    string listening = api.StandardOutput.ReadLine();
                    // The stub's first output line ends with its address after the last space, and
                    // that address becomes the proxy for every web request.
                    WebRequest.DefaultWebProxy = new WebProxy("http://" + listening.Substring(listening.LastIndexOf(' ') + 1));
                    Nabaztag rabbit = new Nabaztag("0013D3", "SECRET");
                    Assert.Equal("Bugs", rabbit.Name);
                    Assert.True(rabbit.SendText("Hello & bye"));
                    Assert.True(rabbit.SendAudio("http://radio.example/one.mp3?a=1&b=2", "http://radio.example/two.mp3"));
                    Assert.False(new Nabaztag("0013D3", "OTHER").SendText("Hello"));
                    // The stub prints one line per accepted message, in order; the wrong-token
                    // send printed none, so the next line is already the first audio.
                    Assert.Equal("Bugs says: Hello & bye", api.StandardOutput.ReadLine());
                    Assert.Equal("Bugs plays: http://radio.example/one.mp3?a=1&b=2", api.StandardOutput.ReadLine());
                    Assert.Equal("Bugs plays: http://radio.example/two.mp3", api.StandardOutput.ReadLine());
                }
                finally
                {
                    // The original proxy is restored and the stub killed even when an assertion
                    // fails.
                    WebRequest.DefaultWebProxy = proxy;
                    api.Kill();
                }
            }
        }
    }
}
