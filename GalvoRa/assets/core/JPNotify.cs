/*
 * Builds and owns the tray icon and its context menu: up to FavoriteLimit favorite sites with
 * favicons, then fixed commands. Most commands show a hidden window through JPApplication, so
 * JPShow's lock dialog still applies, then navigate the main window's frame to a page. UpdateMenu
 * rebuilds the whole menu from App.Sites. JPApplication reuses menuItem.open to relabel it as the
 * window is shown or hidden.
 */
using GalvoRa.assets.pages;
using GalvoRa.Properties;
using System;
using System.Drawing;
using System.Windows.Forms;
using WPoint = System.Windows.Point;

namespace GalvoRa.assets.core
{
    public class JPNotify : IDisposable
    {
        public JPNotifyMenuItem menuItem;
        public NotifyIcon Icon { get; set; }
        private JPApplication App;
        private ContextMenuStrip menu;
        /// <summary>
        /// One font shared by every menu item, disposed once in Dispose.
        /// </summary>
        private Font Verdana;

        private bool disposed = false;

        public JPNotify(JPApplication App)
        {
            this.App = App;
            Verdana = new Font(new FontFamily("Verdana"), 9);
            menu = new ContextMenuStrip();
            Icon = new NotifyIcon();

            // UpdateMenu assigns menuItem.open before its first await, so that entry exists when
            // this constructor returns.
            UpdateMenu();
            Icon.ContextMenuStrip = menu;
            Icon.MouseDoubleClick += IconMouseDoubleClick;

            Icon.Icon = Resource.tIcon;
            Icon.Text = "GalvoRa 5";
            Icon.Visible = true;
        }

        /// <summary>
        /// Because this is async void and awaits each favicon, favorites are appended as their
        /// icons load. The fixed commands come only after the last favorite, so the menu keeps
        /// filling after the call returns.
        /// </summary>
        public async void UpdateMenu()
        {
            // Any exception stops the build and is swallowed, leaving whatever items were already
            // added.
            try
            {
                // Every item is recreated after clearing, so click handlers attach to fresh
                // objects instead of piling up on old ones.
                menu.Items.Clear();

                menuItem.open = new ToolStripMenuItem("Show window");
                menuItem.open.Font = Verdana;

                menuItem.add = new ToolStripMenuItem("Add site");
                menuItem.add.Font = Verdana;

                menuItem.list = new ToolStripMenuItem("Open list");
                menuItem.list.Font = Verdana;

                menuItem.opt = new ToolStripMenuItem("Open options");
                menuItem.opt.Font = Verdana;

                menuItem.cloud = new ToolStripMenuItem("Open OneDrive");
                menuItem.cloud.Font = Verdana;

                menuItem.exit = new ToolStripMenuItem("Exit");
                menuItem.exit.Font = Verdana;

                menuItem.open.Click += new EventHandler(openClick);
                menuItem.add.Click += new EventHandler(addClick);
                menuItem.list.Click += new EventHandler(listClick);
                menuItem.opt.Click += new EventHandler(optClick);
                menuItem.cloud.Click += new EventHandler(cloudClick);
                menuItem.exit.Click += new EventHandler(exitClick);

                //add sites
                if (App.Sites.Favorite.Count > 0)
                {
                    // Loops to FavoriteLimit but adds only existing favorites, so the smaller
                    // count wins; e.g. limit 5 and 3 favorites gives 3 items.
                    for (int i = 0; i < Config.Default.FavoriteLimit; i++)
                    {
                        if (i < App.Sites.Favorite.Count)
                        {
                            ToolStripMenuItem fav = new ToolStripMenuItem();
                            fav.Text = App.Sites.Favorite.Sites[i].Name;
                            fav.Click += new EventHandler(favoriteClick);
                            fav.Font = Verdana;
                            //загружаем иконки сайтов
                            try
                            {
                                string s = await JPIconLoader.TaskIcon(App.Sites.Favorite.Sites[i], App.PathIcon);
                                // An empty path leaves the item without an image; an icon file
                                // that can't be read throws into the catch.
                                if (!string.IsNullOrWhiteSpace(s)) fav.Image = new Icon(s).ToBitmap();
                            }
                            catch
                            {
                                // Fallback image when loading or converting the favicon fails.
                                fav.Image = Resource.favicon;
                            }
                            menu.Items.Add(fav);
                        }
                    }
                    if (App.Sites.Favorite.Count > 0) menu.Items.Add(new ToolStripSeparator());
                }

                menu.Items.Add(menuItem.open);
                menu.Items.Add(menuItem.add);
                menu.Items.Add(menuItem.list);
                menu.Items.Add(menuItem.opt);
                menu.Items.Add(menuItem.cloud);
                menu.Items.Add(new ToolStripSeparator());
                menu.Items.Add(menuItem.exit);
            }
            catch
            {
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing; with disposing false only the flag is set.
            if (!disposed)
                if (disposing)
                {
                    menuItem.open.Dispose();
                    menuItem.add.Dispose();
                    menuItem.list.Dispose();
                    menuItem.opt.Dispose();
                    menuItem.cloud.Dispose();
                    menuItem.exit.Dispose();
                    menu.Dispose();
                    Verdana.Dispose();
                }
            disposed = true;
        }

        private void openClick(Object sender, EventArgs e)
        {
            if (App.IsShow) App.JPHide();
            else App.JPShow();
        }

        private void addClick(Object sender, EventArgs e)
        {
            if (!App.IsShow) App.JPShow();
            App.mainWindow.frame.Navigate(new newwebsite(App));
        }

        private void listClick(Object sender, EventArgs e)
        {
            if (!App.IsShow) App.JPShow();
            App.mainWindow.frame.Navigate(new listGroup(App));
        }

        private void optClick(Object sender, EventArgs e)
        {
            if (!App.IsShow) App.JPShow();
            App.mainWindow.frame.Navigate(new options(App));
        }

        private void cloudClick(Object sender, EventArgs e)
        {
            if (!App.IsShow) App.JPShow();
            // Chooses the OneDrive page or its login page by the current connection state.
            if (App.Drive.IsConnected) App.mainWindow.frame.Navigate(new cloud(App));
            else App.mainWindow.frame.Navigate(new cloudLogin(App));
        }

        private void exitClick(Object sender, EventArgs e)
        {
            App.JPExit(true);
        }

        private void IconMouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (!App.IsShow) App.JPShow();
            App.mainWindow.frame.Navigate(new home(App));
        }

        private void favoriteClick(Object sender, EventArgs e)
        {
            ToolStripMenuItem smi = sender as ToolStripMenuItem;
            // Finds the site by the clicked item's text, which is the favorite's name; navigation
            // happens before showing, so the page is already in place when the window appears.
            App.mainWindow.frame.Navigate(new detail(App, App.Sites.Favorite, App.Sites.Favorite.GetByName(smi.Text)));
            if (!App.IsShow) App.JPShow();
        }
    }
}
