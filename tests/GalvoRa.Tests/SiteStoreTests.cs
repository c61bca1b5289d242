/*
 * Tests JPSite, the saved site store, and JPSiteGroup. It covers a save-and-open round trip
 * through a temporary file, the empty store from a missing file, and refusal of a serialized file
 * holding other types. It also checks a group's name order, its duplicate-name event, lookup by
 * name and removal.
 */
using GalvoRa.assets.core;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace GalvoRa.Tests
{
    public class SiteStoreTests
    {
        /// <summary>
        /// Each site gets an empty CustomFields dictionary and an address built from its name, for
        /// example "git" gives "git.example".
        /// </summary>
        private static Site NewSite(string name)
        {
            return new Site { Name = name, Address = name + ".example", CustomFields = new Dictionary<string, string>() };
        }

        [Fact]
        public void SaveThenOpenKeepsGroupsIconsAndCustomFields()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            JPSite store = new JPSite();
            Site site = NewSite("mail");
            site.CustomFields.Add("PIN", "1234");
            store.Favorite.Add(site);
            // The group icon is a pack URI, and after reopening only the end of its file name is
            // compared.
            store.CustomGroups.Add(new JPSiteGroup("Work", "pack://application:,,,/GalvoRa;component/assets/picture/groupIcons/code13.png"));
            store.CustomGroups[0].Add(NewSite("git"));
            store.Save(path);

            JPSite opened = JPSite.Open(path);
            File.Delete(path);

            Assert.Equal("1234", opened.Favorite.GetByName("mail").CustomFields["PIN"]);
            Assert.Equal("Work", opened.CustomGroups.Single().Name);
            Assert.EndsWith("code13.png", opened.CustomGroups[0].path);
            Assert.Equal("git.example", opened.CustomGroups[0].Sites.Single().Address);
            // The Default group was never touched before saving, yet it opens with an icon path
            // ending in halloween1.png.
            Assert.EndsWith("halloween1.png", opened.Default.path);
        }

        [Fact]
        public void OpenOfMissingFileGivesTheTwoBuiltInGroupsEmpty()
        {
            JPSite store = JPSite.Open(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));

            // Favorite and Default are the built-in groups (IsComon). Their Name and ToString give
            // groupFavorite and groupDefault.
            Assert.True(store.Favorite.IsComon && store.Default.IsComon);
            Assert.Equal("groupFavorite", store.Favorite.Name);
            Assert.Equal("groupDefault", store.Default.ToString());
            Assert.Equal(0, store.Favorite.Count + store.Default.Count + store.CustomGroups.Count);
        }

        [Fact]
        public void OpenRefusesAFileThatHoldsOtherTypes()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // A BinaryFormatter file holding an ArrayList of strings is valid serialization but
            // not a site store, so Open must throw SerializationException.
            using (FileStream stream = File.Create(path))
                new BinaryFormatter().Serialize(stream, new ArrayList { "mail" });

            Assert.Throws<SerializationException>(() => JPSite.Open(path));
            File.Delete(path);
        }

        [Fact]
        public void GroupKeepsSitesSortedAndRefusesTakenNames()
        {
            JPSiteGroup group = new JPSiteGroup("Work", "");
            string occupied = null;
            group.NameIsOccupied += name => occupied = name;
            group.Add(NewSite("zeta"));
            group.Add(NewSite("alpha"));
            // Adding "zeta" a second time raises NameIsOccupied with that name and keeps only one
            // zeta. Sites stay in name order, so alpha comes before zeta even though it was added
            // later.
            group.Add(NewSite("zeta"));

            Assert.Equal(new[] { "alpha", "zeta" }, group.Sites.Select(s => s.Name));
            Assert.Equal("zeta", occupied);
            Assert.False(group.IsFree("alpha"));
            Assert.True(group.IsFree("beta"));
        }

        [Fact]
        public void RemoveAndGetByNameOfUnknownSite()
        {
            JPSiteGroup group = new JPSiteGroup("Work", "");
            group.Add(NewSite("alpha"));

            // Removing a site that was never added returns false. GetByName of an unknown name
            // returns a site whose Name is null, not a null reference.
            Assert.False(group.Remove(NewSite("beta")));
            Assert.Null(group.GetByName("beta").Name);
            Assert.True(group.Remove(group.GetByName("alpha")));
            Assert.Equal(0, group.Count);
        }
    }
}
