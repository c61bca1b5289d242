/*
 * Finds a site's favicon, first in a local cache folder keyed by site name, otherwise by
 * downloading favicon.ico from the site's host over plain HTTP. The synchronous and Task-based
 * entry points share Load, and both return an empty string when no icon is available.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace GalvoRa.assets.core
{
    public class JPIconLoader
    {
        public static string Icon(Site site, string path)
        {
            var res = Load(path, site);
            if (string.IsNullOrWhiteSpace(res)) return "";
            return res;
        }

        public static async Task<string> TaskIcon(Site site, string path)
        {
            // Runs the blocking file and web calls on a pool thread so the awaiting caller, such
            // as the tray menu builder, isn't held.
            return await Task.Factory.StartNew(() =>
            {
                var r = Load(path, site);
                if (string.IsNullOrWhiteSpace(r)) return "";
                return r;
            });
        }

        private static string Load(string path, Site site)
        {
            // A blank name returns an empty string, so no file named only ".ico" is read or
            // written.
            if (string.IsNullOrWhiteSpace(site.Name)) return "";
            else if (File.Exists(path + site.Name + ".ico")) return path + site.Name + ".ico";
            else
            {
                UriBuilder uriBuilder = new UriBuilder(site.Address);
                // A default port goes with the scheme, so https://host/ becomes http://host/.
                if (uriBuilder.Uri.IsDefaultPort) uriBuilder.Port = -1;
                uriBuilder.Scheme = "http";
                Uri baseUri = uriBuilder.Uri;
                if (RemoteFileExists(baseUri.ToString() + "favicon.ico"))
                {
                    using (WebClient client = new WebClient())
                    {
                        client.DownloadFile(baseUri + "favicon.ico", path + site.Name + ".ico");
                    }
                    return path + site.Name + ".ico";
                }
                return "";
            }
        }

        private static bool RemoteFileExists(string url)
        {
            try
            {
                // Any failure, including a 404 that GetResponse raises as a WebException, yields
                // false.
                using (HttpWebResponse response = (HttpWebResponse)WebRequest.Create(url).GetResponse()) return response.StatusCode == HttpStatusCode.OK;
            }
            catch
            {
                return false;
            }
        }
    }
}
