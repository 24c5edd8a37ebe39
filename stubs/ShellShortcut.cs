// Replacement for MSjogren.Samples.ShellLink.ShellShortcut (outside code wrapping the Windows
// shell link): keeps the shortcut's fields in the link file, one a line, and reads them back
// when the file exists.
using System.IO;

namespace MSjogren.Samples.ShellLink
{
    public class ShellShortcut
    {
        private string mLinkPath;

        public string Path { get; set; }
        public string Arguments { get; set; }
        public string Description { get; set; }
        public string IconPath { get; set; }

        public ShellShortcut(string linkPath)
        {
            mLinkPath = linkPath;
            string[] fields = File.Exists(linkPath) ? File.ReadAllLines(linkPath) : new string[0];
            Path = fields.Length > 0 ? fields[0] : "";
            Arguments = fields.Length > 1 ? fields[1] : "";
            Description = fields.Length > 2 ? fields[2] : "";
            IconPath = fields.Length > 3 ? fields[3] : "";
        }

        public void Save()
        {
            File.WriteAllLines(mLinkPath, new string[] { Path, Arguments, Description, IconPath });
        }
    }
}
