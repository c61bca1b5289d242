using GalvoRa.Properties;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace GalvoRa.assets.core
{
    /// <summary>
    /// OneDrive: sign-in by the OAuth code flow with the desktop redirect, and sync of the sites
    /// file with the app's folder on the drive. The addresses and the client id are Config settings.
    /// </summary>
    public class JPOneDrive
    {
        private JPApplication App;
        private string token;

        public bool IsConnecting { get; private set; }
        public bool IsConnected { get { return token != null; } }
        public JPOneDriveUser User { get; private set; }
        /// <summary>
        /// Size of the drive in KB.
        /// </summary>
        public long RootFolderSize { get; private set; }
        /// <summary>
        /// When the drive's copy of the sites file was last written.
        /// </summary>
        public DateTime LastUpdate { get; private set; }
        public event Action Logined;

        public JPOneDrive(JPApplication App)
        {
            this.App = App;
        }

        private string RedirectUri
        {
            get { return Config.Default.OneDriveAuthUrl + "oauth20_desktop.srf"; }
        }

        private string FileUrl
        {
            get { return Config.Default.OneDriveApiUrl + "me/drive/special/approot:/" + Path.GetFileName(App.PathSites); }
        }

        /// <summary>
        /// Opens the sign-in page in a window; the window closes on the desktop redirect, and a code
        /// found there is traded for a token before Logined is raised.
        /// </summary>
        public void Login()
        {
            IsConnecting = true;
            WebBrowser browser = new WebBrowser();
            Window window = new Window { Title = "OneDrive", Width = 500, Height = 600, Content = browser };
            JPOneDriveAuthResult result = null;
            browser.Navigated += (s, e) =>
            {
                if (!e.Uri.AbsoluteUri.StartsWith(RedirectUri)) return;
                result = new JPOneDriveAuthResult(e.Uri);
                window.Close();
            };
            window.Closed += async (s, e) =>
            {
                try
                {
                    if (result != null && result.ErrorCode == null) await SignIn(result.AuthorizeCode);
                }
                catch (WebException)
                {
                    Logout();
                }
                IsConnecting = false;
                if (IsConnected && Logined != null) Logined();
            };
            browser.Navigate(Config.Default.OneDriveAuthUrl + "oauth20_authorize.srf?client_id=" + Uri.EscapeDataString(Config.Default.OneDriveClientId)
                + "&scope=onedrive.appfolder&response_type=code&redirect_uri=" + Uri.EscapeDataString(RedirectUri));
            window.Show();
        }

        public void Logout()
        {
            token = null;
            User = null;
        }

        /// <summary>
        /// true uploads the sites file to the drive; false downloads it and takes it in place of the
        /// local one when it opens as a site list.
        /// </summary>
        public async Task Sync(bool toDrive)
        {
            App.ShowProccesAnimation(toDrive ? "Uploading to OneDrive" : "Downloading from OneDrive");
            try
            {
                using (WebClient client = Client())
                {
                    if (toDrive) await client.UploadDataTaskAsync(FileUrl + ":/content", "PUT", File.ReadAllBytes(App.PathSites));
                    else
                    {
                        string download = App.PathSites + ".drive";
                        await client.DownloadFileTaskAsync(FileUrl + ":/content", download);
                        if (App.IsValidSitesFile(download))
                        {
                            File.Copy(download, App.PathSites, true);
                            App.ReloadSites();
                        }
                        File.Delete(download);
                    }
                }
                await Refresh();
            }
            finally
            {
                App.HideProccesAnimation();
            }
        }

        private async Task SignIn(string code)
        {
            using (WebClient client = new WebClient())
            {
                NameValueCollection form = new NameValueCollection
                {
                    { "client_id", Config.Default.OneDriveClientId },
                    { "redirect_uri", RedirectUri },
                    { "code", code },
                    { "grant_type", "authorization_code" }
                };
                byte[] answer = await client.UploadValuesTaskAsync(Config.Default.OneDriveAuthUrl + "oauth20_token.srf", form);
                token = (string)JObject.Parse(Encoding.UTF8.GetString(answer))["access_token"];
            }
            using (WebClient client = Client())
            {
                JObject me = JObject.Parse(await client.DownloadStringTaskAsync(Config.Default.OneDriveApiUrl + "me"));
                BitmapImage ava = new BitmapImage();
                ava.BeginInit();
                ava.CacheOption = BitmapCacheOption.OnLoad;
                ava.StreamSource = new MemoryStream(await client.DownloadDataTaskAsync(Config.Default.OneDriveApiUrl + "me/photo/$value"));
                ava.EndInit();
                User = new JPOneDriveUser { Name = (string)me["displayName"], Ava = ava };
            }
            await Refresh();
        }

        /// <summary>
        /// Reads the drive's size and the time its copy of the sites file was written; a drive that
        /// holds no copy yet leaves LastUpdate as it is.
        /// </summary>
        private async Task Refresh()
        {
            using (WebClient client = Client())
            {
                JObject root = JObject.Parse(await client.DownloadStringTaskAsync(Config.Default.OneDriveApiUrl + "me/drive/root"));
                RootFolderSize = (long)root["size"] / 1024;
                try
                {
                    JObject item = JObject.Parse(await client.DownloadStringTaskAsync(FileUrl));
                    LastUpdate = ((DateTime)item["lastModifiedDateTime"]).ToLocalTime();
                }
                catch (WebException e) when ((e.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
                {
                }
            }
        }

        private WebClient Client()
        {
            WebClient client = new WebClient();
            client.Headers[HttpRequestHeader.Authorization] = "Bearer " + token;
            return client;
        }
    }
}
