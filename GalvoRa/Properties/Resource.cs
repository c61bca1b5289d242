using System.Drawing;
using System.Reflection;

namespace GalvoRa.Properties
{
    /// <summary>
    /// Images embedded in the assembly: the tray icon and the fallback image of a favourite.
    /// </summary>
    internal static class Resource
    {
        public static Icon tIcon
        {
            get { return new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("GalvoRa.tIcon.ico")); }
        }

        public static Bitmap favicon
        {
            get { return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("GalvoRa.favicon.png")); }
        }
    }
}
