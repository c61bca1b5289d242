/*
 * Tests the favicon loading against a local HttpListener. The listener answers /favicon.ico with
 * four fixed bytes, / with an empty HTML page and every other path with 404. It counts requests,
 * so a test can tell whether a lookup was answered from a saved file or from the network.
 */
using GalvoRa.assets.core;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace GalvoRa.Tests
{
    public class IconLoaderTests : IDisposable
    {
        private readonly HttpListener server = new HttpListener();
        private readonly string address;
        /// <summary>
        /// The trailing slash matters, because the test expects the saved icon at folder + name +
        /// ".ico".
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "/";
        private int requests;

        public IconLoaderTests()
        {
            // Binding to port 0 lets the system choose a free port. The probe is stopped so that
            // HttpListener can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            server.Prefixes.Add(address);
            server.Start();
            Directory.CreateDirectory(folder);
            Task.Run(() =>
            {
                while (server.IsListening)
                {
                    HttpListenerContext context;
                    // Dispose closes the listener, which makes GetContext throw and ends this
                    // loop.
                    try { context = server.GetContext(); } catch (HttpListenerException) { return; }
                    requests++;
                    string asked = context.Request.Url.AbsolutePath;
                    byte[] body = asked == "/favicon.ico" ? new byte[] { 0, 0, 1, 0 } : asked == "/" ? Encoding.ASCII.GetBytes("<html></html>") : null;
                    context.Response.StatusCode = body != null ? 200 : 404;
                    if (body != null) context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
        }

        public void Dispose()
        {
            server.Close();
            Directory.Delete(folder, true);
        }

        [Fact]
        public async Task FaviconIsSavedUnderTheSiteNameAndThenServedFromThatFile()
        {
            Site site = new Site { Name = "home", Address = address };

            string path = await JPIconLoader.TaskIcon(site, folder);
            int asked = requests;

            Assert.Equal(folder + "home.ico", path);
            Assert.Equal(new byte[] { 0, 0, 1, 0 }, File.ReadAllBytes(path));
            // A second lookup must return the path of the file saved under the site name.
            Assert.Equal(path, JPIconLoader.Icon(site, folder));
            Assert.Equal(asked, requests);
        }

        [Fact]
        public void FaviconOfASiteAddressIsTheIconAndNotThePage()
        {
            // The address is the site root, yet the saved file must hold the favicon bytes rather
            // than the HTML page served there.
            string path = Favicon.LoadFavicon(address, Path.GetRandomFileName());

            Assert.Equal(new byte[] { 0, 0, 1, 0 }, File.ReadAllBytes(path));
            File.Delete(path);
        }

        [Fact]
        public void NoNameOrNoFaviconGivesEmpty()
        {
            Assert.Equal("", JPIconLoader.Icon(new Site { Address = address }, folder));
            Assert.Equal("", JPIconLoader.Icon(new Site { Name = "x", Address = address + "missing/" }, folder));
            Assert.False(File.Exists(folder + "x.ico"));
        }
    }
}
