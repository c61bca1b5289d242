// Stand-in for the Windows Script Host COM library (IWshRuntimeLibrary), which no package serves.
// It holds only what GalvoRa calls: WshShell.CreateShortcut and a shortcut whose Save() writes its
// fields to the shortcut file as Name=value lines. It is no Shell Link (.lnk) writer.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string WorkingDirectory { get; set; }
        string Arguments { get; set; }
        string Description { get; set; }
        string TargetPath { get; set; }
        void Save();
    }

    public class WshShell
    {
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }

        private class WshShortcut : IWshShortcut
        {
            private string path;

            public WshShortcut(string path)
            {
                this.path = path;
            }

            public string WorkingDirectory { get; set; }
            public string Arguments { get; set; }
            public string Description { get; set; }
            public string TargetPath { get; set; }

            public void Save()
            {
                File.WriteAllLines(path, new[] {
                    "TargetPath=" + TargetPath,
                    "Arguments=" + Arguments,
                    "WorkingDirectory=" + WorkingDirectory,
                    "Description=" + Description });
            }
        }
    }
}
