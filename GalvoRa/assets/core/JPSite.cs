/*
 * Holds site entries in a fixed favorites group, a fixed default group and any number of custom
 * groups, and loads or stores the whole tree as one BinaryFormatter file. Open returns a fresh
 * instance with the two fixed groups when the file is absent; otherwise it deserializes through a
 * binder that admits only the listed types. Save replaces the file with a serialization of the
 * current object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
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
            // Both fixed groups are built with IsComon true, so their Name is stored in the
            // display-name slot rather than the custom one.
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
                binaryFormatter.Binder = new SitesBinder();
                // The as-cast gives null if the stream's root object is some other admitted type,
                // so callers may receive null here rather than the default instance.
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
                    // If the old file cannot be deleted, the method returns without writing and
                    // leaves that file in place.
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

        /// <summary>
        /// Lets the file name only the types that a site list is made of, so a file that another
        /// party replaced cannot make BinaryFormatter build any other object.
        /// </summary>
        private sealed class SitesBinder : SerializationBinder
        {
            /// <summary>
            /// The last entry is the generic definition of the default string comparer, which a
            /// serialized Dictionary&lt;string,string&gt; carries along with its entries.
            /// </summary>
            private static readonly Type[] Known = { typeof(JPSite), typeof(JPSiteGroup), typeof(Site), typeof(string), typeof(DateTime), typeof(List<>), typeof(Dictionary<,>), typeof(KeyValuePair<,>), EqualityComparer<string>.Default.GetType().GetGenericTypeDefinition() };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // An unresolvable name makes Type.GetType return null, and that is rejected the
                // same way as an unlisted type.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsKnown(type)) throw new SerializationException("The sites file names a type it may not hold: " + typeName);
                return type;
            }

            private static bool IsKnown(Type type)
            {
                if (type.IsArray) return IsKnown(type.GetElementType());
                // A generic type passes only when both its open definition and every argument
                // pass. For example, List<Site> checks List<> and then Site. Arrays are checked
                // through their element type.
                if (type.IsGenericType) return Known.Contains(type.GetGenericTypeDefinition()) && type.GetGenericArguments().All(IsKnown);
                return Known.Contains(type);
            }
        }
    }
}
