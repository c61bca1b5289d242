/*
 * Checks ConfigStream against a fresh temporary file in each test. Keys added between BeginInit
 * and EndInit are read back by a new instance. EditValue and RemoveByKey return false for absent
 * keys and persist changes for present ones. ClearFile leaves no content.
 */
using MeldeVex.EConfig;
using System;
using System.IO;
using Xunit;

namespace GalvoRa.Tests
{
    public class ConfigStreamTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own random path, which
        /// Dispose deletes.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public void Dispose()
        {
            File.Delete(path);
        }

        /// <summary>
        /// Seeds the file through the init block, which is the only way these tests expect Add to
        /// reach the file.
        /// </summary>
        private void Init(string key, object value)
        {
            ConfigStream config = new ConfigStream(path);
            config.BeginInit();
            config.Add(key, value);
            config.EndInit();
        }

        [Fact]
        public void KeysAddedDuringInitAreReadBackFromTheFile()
        {
            Init("Lock", true);
            ConfigStream outside = new ConfigStream(path);
            outside.Add("Late", 1);

            ConfigStream read = new ConfigStream(path);
            Assert.True(read.GetByKey<bool>("Lock"));
            Assert.False(read.ContainKey("Late"));
            // A key the file never held is expected to read as default(int), which is 0.
            Assert.Equal(0, read.GetByKey<int>("Missing"));
        }

        [Fact]
        public void EditAndRemoveChangeTheFileOnlyForExistingKeys()
        {
            Init("Limit", 5);
            ConfigStream config = new ConfigStream(path);

            Assert.False(config.EditValue("Missing", 1));
            Assert.False(config.RemoveByKey("Missing"));
            Assert.True(config.EditValue("Limit", 7));
            Assert.Equal(7, new ConfigStream(path).GetByKey<int>("Limit"));
            Assert.True(config.RemoveByKey("Limit"));
            Assert.False(new ConfigStream(path).ContainKey("Limit"));
        }

        [Fact]
        public void ClearFileEmptiesIt()
        {
            Init("Lock", true);
            new ConfigStream(path).ClearFile();

            Assert.Empty(new ConfigStream(path).GetContent());
        }
    }
}
