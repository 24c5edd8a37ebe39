using System;
using System.IO;
using Xunit;

namespace FlashEncrypter.Tests
{
    public class JDFlashManagerTests : IDisposable
    {
        /// <summary>
        /// Folder name the manager is given for its portable program copy. The tests expect files
        /// under it to be skipped by synchronizing, deleting and size scans.
        /// </summary>
        const string Portable = "Flash Securer_portable_";
        readonly TempFolder mTemp = new TempFolder();
        readonly JDFlashManager mManager;

        public JDFlashManagerTests()
        {
            // SaveMode.Now writes reported errors straight into the temp folder, so they are
            // removed along with it.
            JDErrorManager errors = new JDErrorManager(mTemp.Sub("errors.txt"), JDErrorManager.SaveMode.Now);
            mManager = new JDFlashManager(errors, mTemp.Sub("images"), Form1.mProgramName, Portable);
        }

        public void Dispose()
        {
            mTemp.Dispose();
        }

        /// <summary>
        /// Creates any missing parent folders and sets the write time, because the synchronize
        /// modes compare files by time.
        /// </summary>
        string Write(string text, DateTime time, params string[] parts)
        {
            string path = mTemp.Sub(parts);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            // The time is set after the content is written, since writing would change it again.
            File.SetLastWriteTime(path, time);
            return path;
        }

        [Fact]
        public void CopyToFlash_then_CopyFromFlash_gives_back_content_and_times()
        {
            DateTime modified = new DateTime(2014, 3, 5, 10, 20, 30);
            string plain = Write("secret text", modified, "plain.txt");
            string encrypted = mTemp.Sub("encrypted.txt");
            string decrypted = mTemp.Sub("decrypted.txt");

            Assert.True(mManager.CopyToFlash(plain, encrypted, "password", false));
            // The encrypted copy must not contain the plain text.
            Assert.DoesNotContain("secret", File.ReadAllText(encrypted));
            Assert.True(mManager.CopyFromFlash(encrypted, decrypted, "password"));

            Assert.Equal("secret text", File.ReadAllText(decrypted));
            // A round trip must restore the file's write time as well as its content.
            Assert.Equal(modified, File.GetLastWriteTime(decrypted));
        }

        [Fact]
        public void CopyFromFlash_with_a_wrong_password_fails_with_InvalidKey()
        {
            string plain = Write("secret text", DateTime.Now, "plain.txt");
            string encrypted = mTemp.Sub("encrypted.txt");
            mManager.CopyToFlash(plain, encrypted, "a", false);

            // A wrong key throws rather than returning false.
            SynchronizeFailedException ex = Assert.Throws<SynchronizeFailedException>(
                () => mManager.CopyFromFlash(encrypted, mTemp.Sub("decrypted.txt"), "b"));
            Assert.Equal(SynchronizeFailedException.Reasons.InvalidKey, ex.Reason);
        }

        /// <summary>
        /// Expected sets: Always copies all five files. IfDifferent skips same.txt, whose times
        /// match. IfOlder and Synchronize also skip older.txt, because its flash copy is newer than
        /// the image.
        /// </summary>
        [Theory]
        [InlineData(SynchronizeMode.Always, new[] { "same.txt", "newer.txt", "older.txt", "new.txt", "sub/deep.txt" })]
        [InlineData(SynchronizeMode.IfDifferent, new[] { "newer.txt", "older.txt", "new.txt", "sub/deep.txt" })]
        [InlineData(SynchronizeMode.IfOlder, new[] { "newer.txt", "new.txt", "sub/deep.txt" })]
        [InlineData(SynchronizeMode.Synchronize, new[] { "newer.txt", "new.txt", "sub/deep.txt" })]
        public void wSynchronizeFolder_copies_the_files_its_mode_asks_for(SynchronizeMode mode, string[] expected)
        {
            DateTime old = new DateTime(2010, 1, 1), recent = new DateTime(2012, 1, 1);
            Write("image", recent, "image", "same.txt");
            Write("image", recent, "image", "newer.txt");
            Write("image", old, "image", "older.txt");
            Write("image", recent, "image", "new.txt");
            Write("image", recent, "image", "sub", "deep.txt");
            // The info file and the portable program folder must never reach the flash.
            Write("info", recent, "image", JDFlashManager.EncrypterDataXml);
            Write("program", recent, "image", Portable, "setup.exe");
            foreach (string name in new[] { "same.txt", "older.txt" })
                Write("flash", recent, "flash", name);
            Write("flash", old, "flash", "newer.txt");

            int errors = 0, ok = 0;
            // The source is given with a "*.*" mask, the target as a bare folder.
            mManager.wSynchronizeFolder(mTemp.Sub("image", "*.*"), mTemp.Sub("flash"), "pw", true, ref errors, ref ok, mode);

            Assert.Equal(0, errors);
            // ok counts files copied; errors counts failures.
            Assert.Equal(expected.Length, ok);
            foreach (string name in new[] { "same.txt", "newer.txt", "older.txt", "new.txt", "sub/deep.txt" })
            {
                string target = mTemp.Sub("flash", name);
                // A file counts as copied when it exists and no longer holds the flash side's
                // original "flash" text.
                bool copied = File.Exists(target) && File.ReadAllText(target) != "flash";
                Assert.True(copied == Array.IndexOf(expected, name) >= 0, name);
            }
            Assert.False(File.Exists(mTemp.Sub("flash", JDFlashManager.EncrypterDataXml)));
            Assert.False(Directory.Exists(mTemp.Sub("flash", Portable)));
        }

        [Fact]
        public void wDeleteInSynchronizedFolder_removes_what_the_template_lacks()
        {
            DateTime now = DateTime.Now;
            Write("t", now, "template", "kept.txt");
            Write("t", now, "template", "sub", "kept.txt");
            Write("x", now, "target", "kept.txt");
            Write("x", now, "target", "gone.txt");
            Write("x", now, "target", "sub", "kept.txt");
            Write("x", now, "target", "sub", "gone.txt");
            Write("x", now, "target", "gonedir", "file.txt");
            Write("x", now, "target", JDFlashManager.EncrypterDataXml);
            Write("x", now, "target", Portable, "setup.exe");
            // The lower-case copy checks that the portable folder is matched regardless of case.
            Write("x", now, "target", Portable.ToLower(), "setup.exe");

            // The target takes a "*.*" mask, the template a bare folder.
            mManager.wDeleteInSynchronizedFolder(mTemp.Sub("target", "*.*"), mTemp.Sub("template"));

            Assert.True(File.Exists(mTemp.Sub("target", "kept.txt")));
            Assert.True(File.Exists(mTemp.Sub("target", "sub", "kept.txt")));
            Assert.False(File.Exists(mTemp.Sub("target", "gone.txt")));
            Assert.False(File.Exists(mTemp.Sub("target", "sub", "gone.txt")));
            Assert.False(Directory.Exists(mTemp.Sub("target", "gonedir")));
            Assert.True(File.Exists(mTemp.Sub("target", JDFlashManager.EncrypterDataXml)));
            Assert.True(Directory.Exists(mTemp.Sub("target", Portable)));
            Assert.True(Directory.Exists(mTemp.Sub("target", Portable.ToLower())));
        }

        [Fact]
        public void ScanFolderForInfo_totals_the_secured_files_only()
        {
            Write("12345", DateTime.Now, "image", "a.txt");
            Write("123", DateTime.Now, "image", "sub", "b.txt");
            Write("123456789", DateTime.Now, "image", JDFlashManager.EncrypterDataXml);
            Write("123456789", DateTime.Now, "image", Portable, "setup.exe");

            long size;
            mManager.ScanFolderForInfo(mTemp.Sub("image"), JDFlashManager.FolderScanModes.TotalSize, out size);

            // 8 = 5 bytes of a.txt + 3 of sub/b.txt. The 9-byte info file and portable setup.exe
            // are not counted.
            Assert.Equal(8, size);
        }

        [Fact]
        public void The_wizards_info_file_makes_the_drive_known()
        {
            // A unique name keeps this run's entry apart from any other. The finally block removes
            // the entry again.
            string flashName = "TestFlash: " + Guid.NewGuid().ToString("N");
            string secured = mTemp.Sub("Secured");
            // The hint contains '<' and '&' to check that they survive the info file unchanged.
            FlashWizard.WriteFlashInfo(mTemp.Path, secured, "key name", "key <hint> & note", flashName);
            try
            {
                EncryptedFlashInfo info;
                Assert.True(mManager.IsDriveEncrypted(mTemp.Path, out info));
                Assert.Equal(secured, info.path);
                Assert.Equal("key name", info.keyName);
                Assert.Equal("key <hint> & note", info.keyHint);
                Assert.Equal(flashName, info.flashName);
                // The image path is derived as the manager's images folder plus the flash name.
                Assert.Equal(mTemp.Sub("images", flashName), info.Image);
                Assert.Contains(mManager.GetFlashImages(), known => known.flashName == flashName);
            }
            finally
            {
                mManager.DeleteFlashImageInfo(flashName);
            }
            Assert.DoesNotContain(mManager.GetFlashImages(), known => known.flashName == flashName);
        }

        [Fact]
        public void ClearImage_empties_the_image_and_keeps_its_desktop_ini_only()
        {
            EncryptedFlashInfo info = new EncryptedFlashInfo();
            info.Image = mTemp.Sub("image");
            // Only desktop.ini must survive, with its content intact. Files and subfolders are
            // removed.
            Write("[.ShellClassInfo]", DateTime.Now, "image", "desktop.ini");
            Write("plain", DateTime.Now, "image", "sub", "file.txt");

            mManager.ClearImage(info);

            Assert.Equal(new[] { "desktop.ini" }, Array.ConvertAll(Directory.GetFileSystemEntries(info.Image), Path.GetFileName));
            Assert.Equal("[.ShellClassInfo]", File.ReadAllText(Path.Combine(info.Image, "desktop.ini")));
        }

        [Fact]
        public void An_info_file_whose_image_leaves_the_images_folder_is_refused()
        {
            // A flash name containing ".." would place the image outside the images folder. The
            // drive must then be neither reported as encrypted nor listed.
            FlashWizard.WriteFlashInfo(mTemp.Path, mTemp.Sub("Secured"), "key name", "", "../escaped");

            EncryptedFlashInfo info;
            Assert.False(mManager.IsDriveEncrypted(mTemp.Path, out info));
            Assert.DoesNotContain(mManager.GetFlashImages(), known => known.flashName == "../escaped");
        }
    }
}
