using System.Collections.Generic;
using System.IO;

namespace GalvoRa.assets.core
{
    /// <summary>
    /// Texts of the interface, read from a plain key=value file.
    /// </summary>
    public class JPLanguage
    {
        private Dictionary<string, string> notes = new Dictionary<string, string>();

        public JPLanguage(string path)
        {
            foreach (string line in File.ReadAllLines(path))
            {
                int i = line.IndexOf('=');
                if (i > 0) notes[line.Substring(0, i)] = line.Substring(i + 1);
            }
        }

        /// <summary>
        /// The text of the key, or the key itself when the file does not hold it.
        /// </summary>
        public string GetNote(string key)
        {
            string note;
            return notes.TryGetValue(key, out note) ? note : key;
        }
    }
}
