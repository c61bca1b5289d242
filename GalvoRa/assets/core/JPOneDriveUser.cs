using System.Windows.Media.Imaging;

namespace GalvoRa.assets.core
{
    /// <summary>
    /// Both properties are publicly settable and null until assigned.
    /// </summary>
    public class JPOneDriveUser
    {
        /// <summary>
        /// 用户名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 头像
        /// </summary>
        public BitmapImage Ava { get; set; }

    }
}
