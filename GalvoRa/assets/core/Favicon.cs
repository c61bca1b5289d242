using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Windows.Interop;
using ToolTip = System.Windows.Forms.ToolTip;

namespace GalvoRa.assets.core
{
    class Favicon
    {
        /// <summary>
        /// Загружает favicon сайта в папку ~temp и отдает полный путь
        /// </summary>
        /// <param name="address">Адрес сайта</param>
        /// <param name="name">Название сайта</param>
        /// <returns></returns>
        public static string LoadFavicon(string address, string name)
        {
            if (!Directory.Exists(Directory.GetCurrentDirectory() + "\\~temp\\"))
            {
                Directory.CreateDirectory(Directory.GetCurrentDirectory() + "\\~temp\\");
            }
           if(File.Exists(Directory.GetCurrentDirectory() + "\\~temp\\" + name + ".ico"))
            {
                return Directory.GetCurrentDirectory() + "\\~temp\\" + name + ".ico";

            }
            
            // Forces the http scheme, so an https address is requested over plain http; a default
            // port is dropped with the scheme. The icon is favicon.ico beside the address's page.
            var builder = new UriBuilder(address);
            if (builder.Uri.IsDefaultPort) builder.Port = -1;
            builder.Scheme = "http";
            var uri = new Uri(builder.Uri, "favicon.ico");
            // Issues one request to check the URL, then a second one to download it.
            if (RemoteFileExists(uri.ToString()))
            {
                using (WebClient webClient = new WebClient())
                {
                    webClient.DownloadFile(uri, Directory.GetCurrentDirectory() + "\\~temp\\" + name + ".ico");

                }
                return Directory.GetCurrentDirectory() + "\\~temp\\" + name + ".ico";
            }
            else
            {
                return string.Empty;
            }
           
        }
        /// <summary>
        /// Возвращает Icon из файла по пути
        /// </summary>
        /// <param name="path">Путь до файла</param>
        public static Icon ToIcon(string path)
        {
            try
            {
                return new Icon(path);
            }
            catch
            {
                return null;
            }
             

        }
        /// <summary>
        /// Возвращает ImageSource из файла по пути
        /// </summary>
        /// <param name="path">Путь до файла</param>
        /// <returns></returns>
        public static System.Windows.Media.ImageSource ToImageSource(string path)
        {
            Icon ic = ToIcon(path);
            System.Windows.Media.ImageSource isc;
            if (ic != null)
            {
                try
                {
                    using (ic)
                    using (System.Drawing.Bitmap bitmap = ic.ToBitmap())
                    {
                        // The image is copied out of the GDI bitmap, so its handle is deleted after.
                        IntPtr hBitmap = bitmap.GetHbitmap();
                        try
                        {
                            isc = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                        }
                        finally
                        {
                            DeleteObject(hBitmap);
                        }
                    }
                }
                catch
                {
                    isc = null;
                }
            }
            else
            {
                return null;
            }
           
            return isc;

        }

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// True only for a 200 response; redirects that end in 200 count, any error or other status
        /// gives false.
        /// </summary>
        public static bool RemoteFileExists(string url)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                        return true;
                }
            }
            catch { return false; }
            return false;
        }
    }
}
