/*
 * Represents a named list of Site entries with an icon, kept sorted by name. Name is routed to one
 * of two private backing properties depending on IsComon, so the flag must be set before Name, as
 * both constructors do. Add checks for duplicate names and raises NameIsOccupied, while IsFree and
 * GetByName search the same list linearly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;

namespace GalvoRa.assets.core
{
    [Serializable]
    public class JPSiteGroup
    {
        /// <summary>
        /// 收藏夹和默认组为系统组，不可改名
        /// </summary>
        public bool IsComon { get;set; }
        /// <summary>
        /// 系统组的显示名称
        /// </summary>
        private string DisplayName
        {
            get; set;
        }
        /// <summary>
        /// 自定义组的真实名称
        /// </summary>
        private string RealName
        {
            get; set;
        }
        /// <summary>
        /// 表示组名称
        /// </summary>
        public string Name
        {
            get
            {
                // Flipping IsComon after construction makes Name read the other backing value,
                // which holds whatever was last written under that flag.
                if (IsComon)
                {
                    return DisplayName;
                }
                else
                {
                    return RealName;
                }
            }
            set
            {
                if (IsComon)
                {
                    DisplayName = value;
                }
                else
                {
                    RealName = value;
                }
            }
        }
        /// <summary>
        /// 组中的项
        /// </summary>
        public List<Site> Sites { get; set; }
        /// <summary>
        /// 命名冲突的提示事件
        /// </summary>
        public event Action<string> NameIsOccupied;
        /// <summary>
        /// 图标路径
        /// </summary>
        public string path;
        /// <summary>
        /// 组的图片
        /// </summary>
        public BitmapImage Icon
        {
            get {
                // A new BitmapImage is created from path on every read; path may be a pack URI or
                // a relative one.
                return new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute));
            }
            
        }
        /// <summary>
        /// 组中包含的sites个数
        /// </summary>
        public int Count
        {
            get
            {
                return Sites.Count;
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public JPSiteGroup(string Name, string BGpath, bool IsComon = false)
        {
            this.IsComon = IsComon;
            Sites = new List<Site>();
            this.Name = Name;
            path = BGpath;
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public JPSiteGroup(string Name, string BGpath, List<Site> Sites, bool IsComon = false)
        {
            this.IsComon = IsComon;
            // The caller's list is stored by reference, so later changes made through either side
            // are seen by both.
            this.Sites = Sites;
            this.Name = Name;
            path = BGpath;
        }
        /// <summary>
        /// 添加项
        /// </summary>
        public void Add(Site site)
        {
            foreach (Site s in Sites)
            {
                // A duplicate name is refused only when a handler is attached; with no subscriber
                // the loop never returns early and the duplicate is added.
                if (s.Name == site.Name && NameIsOccupied != null)
                {
                    NameIsOccupied(site.Name);
                    return;
                }
            }
            Sites.Add(site);
            // The whole list is re-sorted after each insert, ordered by string.CompareTo on Name.
            Sites.Sort(delegate (Site site1, Site site2) {
                return site1.Name.CompareTo(site2.Name);
            });
        }
        /// <summary>
        /// 测试name是否被占用
        /// </summary>
        public bool IsFree(string name)
        {
            foreach (Site s in Sites)
            {
                if (s.Name == name) return false;
            }
            return true;
        }
        /// <summary>
        /// 删除项
        /// </summary>
        public bool Remove(Site site)
        {
            // Contains uses Site's value equality, which compares every field (CustomFields by
            // reference), and Remove deletes only the first match.
            if (Sites.Contains(site))
            {
                Sites.Remove(site);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 从组中获取site对象
        /// </summary>
        public Site GetByName(string name)
        {
            foreach(Site s in Sites)
            {
                if (s.Name == name)
                {
                    return s;
                }
            }
            // When nothing matches, a default Site is returned instead of an error, with every
            // field null or default.
            return new Site();
        }
        public override string ToString()
        {
            if (IsComon) return DisplayName;
            return RealName;
        }
    }
}
