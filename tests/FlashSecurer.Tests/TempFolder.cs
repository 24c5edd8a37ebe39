using System;
using System.IO;

namespace FlashEncrypter.Tests
{
    // A fresh folder under the temp path for one test, deleted afterwards
    public class TempFolder : IDisposable
    {
        public readonly string Path;

        public TempFolder()
        {
            // The GUID name keeps parallel tests and earlier runs from sharing a folder.
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "fs_test_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
        }

        /// <summary>
        /// Joins the parts onto the root in order and creates nothing on disk.
        /// </summary>
        public string Sub(params string[] parts)
        {
            string path = Path;
            foreach (string part in parts)
                path = System.IO.Path.Combine(path, part);
            return path;
        }

        public void Dispose()
        {
            // The recursive delete removes everything the test left behind.
            Directory.Delete(Path, true);
        }
    }
}
