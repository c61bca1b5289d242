using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

namespace GalvoRa.assets.core
{
    [Serializable]
    public class JPSite
    {
        /// <summary>
        /// 收藏夹组
        /// </summary>
        public JPSiteGroup Favorite { get; set; }

        /// <summary>
        /// 默认组(回收站)
        /// </summary>
        public JPSiteGroup Default { get; set; }

        /// <summary>
        /// 自定义组
        /// </summary>
        public List<JPSiteGroup> CustomGroups { get; set; }

        /// <summary>
        /// 初始化
        /// </summary>
        public JPSite()
        {
            Favorite = new JPSiteGroup("groupFavorite","pack://application:,,,/GalvoRa;component/assets/picture/groupIcons/star40.png",true);
            Default = new JPSiteGroup("groupDefault", "pack://application:,,,/GalvoRa;component/assets/picture/groupIcons/halloween1.png", true);
            CustomGroups = new List<JPSiteGroup>();
        }
        public static JPSite Open(string path)
        {
            JPSite jp = new JPSite();
            if (!System.IO.File.Exists(path)) { 
                return jp;
            }
            using (System.IO.FileStream sr = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                jp = binaryFormatter.Deserialize(sr) as JPSite;
            }
            return jp;
        }
        public void Save(string path)
        {
            try
            {
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }
            }
            catch { return; }
            using (System.IO.FileStream sr = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write))
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(sr, this);
            }
        }
    }
}
