/*
 * Holds a serializable list of favorite site names with a size limit, turns it into WinForms menu
 * items, and fills those items with site icons when run on a worker thread. Sites are matched only
 * by Name, so a site whose name changes no longer matches its favorite entry.
 */
using System;
using System.Collections.Generic;
using GalvoRa.assets.window;
using System.Windows.Forms;

namespace GalvoRa.assets.core
{
    [Serializable]
    public class Favorite
    {

        private List<string> FName;


        public Favorite()
        {
            FName = new List<string>();
        }

        /// <summary>
        /// Добавить сайт в избранное
        /// </summary>
        /// <param name="s">Сайт</param>
        /// <param name="lim">Лимит сайтов в избранном</param>
        /// <returns></returns>
        public bool AddSite(Site s, int lim)
        {

            // The list is recreated when null, so a missing list counts as empty.
            if (FName == null)
                FName = new List<string>();
            // The limit is checked before duplicates: with lim 5 and five names stored, every site
            // is refused, even one already present.
            if (this.FName.Count >= lim)
                return false;
            foreach (var SFn in this.FName)
            {
                if (SFn == s.Name)
                {
                    return false;
                }
            }
            this.FName.Add(s.Name);
            return true;
        }
       /// <summary>
       /// Убирает сайт из из избранного
       /// </summary>
       /// <param name="s">Site</param>
       /// <returns></returns>
        public bool RemoveSite(Site s)
        {
            foreach (var SFn in this.FName)
            {
                if (SFn == s.Name)
                {
                    // Returning right after Remove matters, because continuing the foreach over
                    // the changed list would throw.
                    this.FName.Remove(SFn);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Список сайтов
        /// </summary>
        /// <returns></returns>
        public List<string> GetList()
        {
            // The live list is returned, so changes made by the caller change the favorites.
            return FName;
        }
        /// <summary>
        /// Лист избранных, в виде MenuItem
        /// </summary>
        /// <returns></returns>
        public List<ToolStripMenuItem> GetFavoriteSiteAsMenuItem()
        {
            List<ToolStripMenuItem> items = new List<ToolStripMenuItem>();
            ToolStripMenuItem item;
            // Items carry only the name as Text, in list order; ApplyFavicon later matches them
            // back to sites by that text.
            foreach (var fn in FName)
            {
                item = new ToolStripMenuItem();
                item.Text = fn;
                items.Add(item);
            }
            return items;
        }
        //Поток
        public void ApplyFavicon(object obj)
        {
            try
            {
                // obj must be a ThreadApplyIcon. Any exception, including a failed cast or
                // download, ends the whole pass silently and leaves the remaining items without
                // icons.
                ThreadApplyIcon r = (ThreadApplyIcon)obj;
                foreach (var site in r.app.Sites)
                {
                    foreach (var item in r.list)
                    {
                        if(site.Name == item.Text)
                        {
                            string tempPathToFile = Favicon.LoadFavicon(site.Address + "/favicon.ico", site.Name);
                            if (!string.IsNullOrWhiteSpace(tempPathToFile))
                            {
                                // ToIcon returns null for an unreadable file; that item keeps
                                // no image and the remaining items go on.
                                var icon = Favicon.ToIcon(tempPathToFile);
                                if (icon != null) item.Image = icon.ToBitmap();
                            }
                        }

                    }
                }
                
            }
            catch 
            { 
            }
        }


    }
}
