/*
 * Recognises flash drives that carry an XML marker file at their root, keeps a copy of each marker
 * in a per-user list of known drives, and keeps a plain "image" folder under an images root in
 * step with the Blowfish-encrypted files on the drive. DoSynchronize drives the work: it calls the
 * recursive wSynchronizeFolder, which picks files by timestamp and mode and passes each one to
 * CopyFromFlash or CopyToFlash. Those check free space and call DecryptFile or EncryptFile, which
 * read or write an 8-byte header (the payload length and that length masked) ahead of the data.
 * Per-file failures are counted and sent to the shared JDErrorManager, and the walk goes on. A
 * SynchronizeFailedException raised by the copy helpers unwinds to DoSynchronize, which asks the
 * user whether to retry; in the mirroring modes, files missing on the source side are then
 * deleted. Other members total or probe folders, clear or delete image folders, and remove a
 * drive's marker.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using System.Windows.Forms;
using System.Collections;
using System.Threading;

using Shell32;
using ObveTec.Crypto;

namespace FlashEncrypter
{
    /// <summary>
    /// Holds the images root, the program name used for dialogs and the AppData subfolder, and the
    /// portable-software folder name that every folder walk skips.
    /// </summary>
    public class JDFlashManager
    {
        /// <summary>
        /// XORed with the plaintext length to form the second header int; DecryptFile XORs it back
        /// and compares the result with the first int to detect a wrong password.
        /// </summary>
        private static int JPF_DATA_MASK = 0xE3C21A8;

        /// <summary>
        /// Name of the marker file looked for at a drive's root; all three folder walks also skip
        /// it (case-sensitive match).
        /// </summary>
        private const string mEncrypterData = "encrypt_data.xml";
        /// <summary>
        /// Subfolder under ApplicationData\&lt;program name&gt; that holds one saved copy of each
        /// known drive's marker file.
        /// </summary>
        private const string mImagesListFolder = "Known_images";

        /// <summary>
        /// Receives every error report, and its LastError is shown in the summary dialogs.
        /// </summary>
        private JDErrorManager mErrors;
        private string mImagesRoot;
        private string mProgramName;
        /// <summary>
        /// Folder name that is never synchronised, pruned or scanned, at any depth.
        /// </summary>
        private string mPortableFolder;

        public static string EncrypterDataXml
        {
            get { return mEncrypterData; }
        }

        public JDFlashManager(JDErrorManager errorManager, string imagesRoot, string programName, string portableFolder)
        {
            mErrors = errorManager;
            mImagesRoot = imagesRoot;
            mProgramName = programName;
            mPortableFolder = portableFolder;
        }

        /// <summary>
        /// Path.Combine returns flashName unchanged if flashName is rooted, which is why
        /// LoadFlashInfo checks that the result stays inside the images root.
        /// </summary>
        public string GetFlashImagePath(string flashName)
        {
            return Path.Combine(mImagesRoot, flashName);
        }

        // build path for info file located on the flash drive
        public string GetInfoFilePath(string drive)
        {

            // Same location that IsDriveEncrypted probes for the marker.
            return Path.Combine(drive, mEncrypterData);
        }

        // detect if specified drive (eg "T:\") is encrypted drive, when yes, load all
        // additional info about the drive. The info also contains the name used as directory
        // name for storing images (unencrypted files) for the drive.
        public bool IsDriveEncrypted(string drive, out EncryptedFlashInfo info)
        {
            // Assigned before any early return, so callers get a defined object even when the
            // result is false.
            info = new EncryptedFlashInfo();

            DriveInfo di = new DriveInfo(drive);
            string path = Path.Combine(drive, mEncrypterData);
            // A drive without the marker at its root is not an encrypted drive.
            if (!File.Exists(path))
                return false;
            // A marker that exists but does not parse, or names an image outside the images root,
            // also gives false.
            if (LoadFlashInfo(out info, path))
            {
                // update the saved info about this device
                DateTime dt;
                // First sighting of this drive name: store a copy of its marker in the
                // known-images list. This call is outside the try below, so an exception here
                // reaches the caller.
                if (!GetFlashImageInfoDateTime(info.flashName, out dt))
                {
                    AddFlashImageInfo(path);
                }
                else
                {
                    // The saved copy is refreshed only when the drive's marker is newer by more
                    // than Time2Sec; e.g. a marker written at 10:00:05 against a copy at 10:00:02
                    // differs by 3 s and is recopied, while 10:00:03 against 10:00:02 is not.
                    DateTime srcTime = File.GetLastWriteTime(path);
                    TimeSpan diff = srcTime - dt;
                    diff = diff.Duration();
                    try
                    {
                        if ((srcTime > dt) && (diff > JDFlashManager.Time2Sec))
                            AddFlashImageInfo(path);
                    }
                    catch(Exception ex)
                    {
                        // A failed refresh is only shown to the user; the drive is still reported
                        // as encrypted.
                        MessageBox.Show("Error occured while updating info about this flash drive.\nMessage was: " + ex.Message, mProgramName);
                    }
                }
                return true;
            }
            else return false;
        }

        // Try to load information about the flash encrypter drive and its secured data
        private bool LoadFlashInfo(out EncryptedFlashInfo info, string path)
        {
            // The strings are emptied up front so a false return still leaves non-null path, hint
            // and key name; flashName and Image stay unset.
            info = new EncryptedFlashInfo();
            info.path = "";
            info.keyHint = "";
            info.keyName = "";
            // Any failure, including malformed XML or a missing child element (SelectSingleNode
            // then returns null), is turned into a false return.
            try
            {
                using (StreamReader sReader = new StreamReader(path))
                {
                    XmlTextReader xrdr = new XmlTextReader(sReader);
                    XmlDocument xdoc = new XmlDocument();
                    xdoc.Load(xrdr);
                    // Expected shape: root EncrypterData whose first folder element has path, key,
                    // hint and name children; any further folder elements are ignored.
                    XmlNodeList nodes = xdoc.SelectNodes("EncrypterData/folder");
                    XmlNode node = nodes.Item(0);
                    string flashPath;
                    string keyName;
                    string keyHint;
                    string flashName;
                    flashPath = node.SelectSingleNode("path").InnerText;
                    keyName = node.SelectSingleNode("key").InnerText;
                    keyHint = node.SelectSingleNode("hint").InnerText;
                    flashName = node.SelectSingleNode("name").InnerText;

                    // the image must stay a folder inside the images root
                    string imagesRoot = Path.GetFullPath(mImagesRoot).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    // Containment check on fully resolved paths with ordinal, case-sensitive
                    // matching; e.g. with root C:\Images, name "..\x" resolves to C:\x and is
                    // rejected, "." resolves to C:\Images itself and is rejected, and an empty
                    // name is rejected.
                    string imagePath = Path.GetFullPath(GetFlashImagePath(flashName)).TrimEnd(Path.DirectorySeparatorChar);
                    if (flashName.Length == 0 || !imagePath.StartsWith(imagesRoot, StringComparison.Ordinal))
                        return false;

                    // The stored path carries the drive letter the flash had when the marker was
                    // written; it is rebased onto the root of the file actually read. E.g.
                    // F:\encrypt_data.xml with path "E:\Secured": srcDrive "E:\", poz 0+3=3,
                    // remainder "Secured", result "F:\Secured".
                    string currDrive = Path.GetPathRoot(path);
                    string srcDrive = Path.GetPathRoot(flashPath);
                    // For a path with no root, GetPathRoot returns an empty string, IndexOf finds
                    // it at 0, and the whole stored path is kept as the remainder.
                    int poz = flashPath.IndexOf(srcDrive) + srcDrive.Length;
                    srcDrive = flashPath;
                    srcDrive = srcDrive.Substring(poz);

                    // For copies read from the known-images list, the root comes from the AppData
                    // file, so path points at that drive rather than at the flash.
                    info.path = Path.Combine(currDrive, srcDrive); //gets the current path to the drive which was saved in info
                    info.keyName = keyName;
                    info.keyHint = keyHint;
                    info.flashName = flashName;
                    // Image is rebuilt from the current images root, not read from the file.
                    info.Image = GetFlashImagePath(info.flashName); //appends flashname onto the current imagepath

                    xdoc = null;
                    xrdr.Close();
                    xrdr = null;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        // copies one file from flash to local drive, checks character of the target drive
        // and do all necessary steps.
        public bool CopyFromFlash(string srcFile, string targetFile, string password)
        {
            // The source times are captured before decryption so the target gets them afterwards;
            // wSynchronizeFolder's later timestamp comparisons depend on this.
            DateTime srcFileModified = File.GetLastWriteTime(srcFile);
            DateTime srcFileCreated = File.GetCreationTime(srcFile);
            FileInfo fi = new FileInfo(srcFile);
            DriveInfo di = new DriveInfo(Path.GetPathRoot(targetFile));
            // Compares the encrypted file's size with free space before anything is written.
            // Running out raises SynchronizeFailedException rather than returning false, so
            // DoSynchronize can ask the user to free space and retry.
            if (di.AvailableFreeSpace < fi.Length)
            {
                SynchronizeFailedException x = new
                      SynchronizeFailedException("Out of free space destination disk.");
                x.Reason = SynchronizeFailedException.Reasons.OutOfFreeSpace;
                throw x;
            }

            try
            {
                DecryptFile(srcFile, targetFile, password);
            }
            catch (FormatException)
            {
                SynchronizeFailedException x = new
                      SynchronizeFailedException("Invalid password.");
                x.Reason = SynchronizeFailedException.Reasons.InvalidKey;
                throw x;
            }
            catch (Exception ex)
            {
                // Any other failure counts as one file error; the caller adds it to its error
                // count and goes on.
                mErrors.Report("Error decripting file " + srcFile + " into file: " + targetFile + "; Reason: " + ex.Message, "CopyFromFlash");
                return false;
            }
            File.SetCreationTime(targetFile, srcFileCreated);
            File.SetLastWriteTime(targetFile, srcFileModified);
            // When the source has Archive set, XOR clears exactly that bit, and the result becomes
            // the target's attributes; e.g. Archive|ReadOnly gives ReadOnly. A source without
            // Archive leaves the target's attributes untouched.
            if ((File.GetAttributes(srcFile) & FileAttributes.Archive) == FileAttributes.Archive)
            {
                File.SetAttributes(targetFile, File.GetAttributes(srcFile) ^ FileAttributes.Archive);
            }

            return true;
        }

        // copies one file from local drive to flash, checks character of the target drive
        // and do all necessary steps.
        public bool CopyToFlash(string srcFile, string targetFile, string password, bool createTempFile)
        {
            // As in CopyFromFlash, the times are captured first and copied onto the encrypted file
            // so both sides compare equal on the next run.
            DateTime srcFileModified = File.GetLastWriteTime(srcFile);
            DateTime srcFileCreated = File.GetCreationTime(srcFile);
            FileInfo fi = new FileInfo(srcFile);
            DriveInfo di = new DriveInfo(Path.GetPathRoot(targetFile));
            if (di.AvailableFreeSpace < fi.Length)
            {
                SynchronizeFailedException x = new
                      SynchronizeFailedException("Out of free space destination disk.");
                x.Reason = SynchronizeFailedException.Reasons.OutOfFreeSpace;
                throw x;
            }

            try
            {
                // Encryption never checks the password, so unlike CopyFromFlash there is no
                // InvalidKey path here.
                EncryptFile(srcFile, targetFile, password, createTempFile);
            }
            catch (Exception ex)
            {
                mErrors.Report("Error encrypting file " + srcFile + "\ninto file " + targetFile + "; Reason: " + ex.Message, "CopyFromFlash");
                return false;
            }
            File.SetCreationTime(targetFile, srcFileCreated);
            File.SetLastWriteTime(targetFile, srcFileModified);
            // Here Archive is cleared on the local source, marking it as copied;
            // ScanFolderForInfo's archive modes later find files that have Archive set again.
            if ((File.GetAttributes(srcFile) & FileAttributes.Archive) == FileAttributes.Archive)
            {
                File.SetAttributes(srcFile, File.GetAttributes(srcFile) ^ FileAttributes.Archive);
            }

            return true;
        }

        // decrypts one file using Blowfish especial decrypt format
        public static void DecryptFile(string source, string target, string key)
        {
            // data stays null for a zero-length payload, and that choice selects the branch at the
            // end that just creates an empty target.
            byte[] data = null;
            int dataLen = 0;
            // Temporary name is the target name plus a suffix, e.g. "a.txt" becomes
            // "a.txtx_tmp.001" in the same folder.
            string tmpFile = target + "x_tmp.001";

            FileInfo fi = new FileInfo(source);
            // Anything shorter than the two 4-byte header ints cannot be in this format.
            if (fi.Length < 8)
            {
                // file is not encrypted
                throw new Exception("Invalid stream data format - file not encrypted.");
            }
            using (FileStream fs = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // The password becomes its UTF-16 bytes; EncryptFile derives the key the same way,
                // so both sides must keep using StrToByteArray.
                byte[] strKey = JDFlashManager.StrToByteArray(key);
                BlowfishStream bfstream = new BlowfishStream(fs, BlowfishStreamMode.Read);
                bfstream.SetKey(strKey);
                BinaryReader binReader = new BinaryReader(bfstream);
                // Header: first int is the plaintext length, second is that length XOR
                // JPF_DATA_MASK. With a wrong key both ints decrypt to unrelated values, which in
                // practice fail this relation.
                int len = binReader.ReadInt32();
                int check = binReader.ReadInt32();
                int checkCheck = check ^ JPF_DATA_MASK;
                if (checkCheck != len)
                    throw new FormatException("Invalid stream data format - checksum");

                if (len > 0)
                {
                    data = new byte[len];
                    // One Read call must return the whole payload; a shorter count is treated as a
                    // read failure.
                    dataLen = binReader.Read(data, 0, len);
                    if (dataLen != len)
                        throw new System.IO.IOException("File could not be read fully.");
                }
                binReader.Close();
                bfstream.Close();
                fs.Close();
            }
            if (data != null)
            {
                // The plaintext goes to a temporary file first, so an existing target is replaced
                // only after the whole payload was read and decrypted.
                File.WriteAllBytes(tmpFile, data);
                if (File.Exists(target))
                    File.Delete(target);
                File.Copy(tmpFile, target, true);
                File.Delete(tmpFile);
            }
            else
            {
                // Zero-length payload: the target is created or truncated to empty.
                FileStream fs = File.Create(target);
                if (fs != null)
                    fs.Close();
            }
        }

        // encrypt one file using Blowfish into special format
        // The data format is special and modified in respect to the BlowfishStream class
        public static void EncryptFile(string source, string target, string key, bool createTempFile)
        {
            // With createTempFile false, as wSynchronizeFolder passes, the output is written
            // straight onto the target.
            string tmpFile = target + "x_tmp.001";
            if (!createTempFile)
                tmpFile = target;

            byte[] strKey = JDFlashManager.StrToByteArray(key);
            using (FileStream fs = new FileStream(tmpFile, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                // The whole source is read into memory, and the length in the header comes from
                // this array.
                byte[] srcData = File.ReadAllBytes(source);
                BlowfishStream bfstream = new BlowfishStream(fs, BlowfishStreamMode.Write);
                bfstream.SetKey(strKey);
                BinaryWriter binWriter = new BinaryWriter(bfstream);
                int len = srcData.Length;
                // Writes the header DecryptFile expects; e.g. a 5-byte file gives 5, then 5 XOR
                // mask, then the 5 bytes, all through the Blowfish stream.
                binWriter.Write(len);
                int test = len ^ JPF_DATA_MASK;
                binWriter.Write(test);
                binWriter.Write(srcData);
                // The writer is closed before the file stream so its buffered data has passed into
                // the Blowfish stream by then.
                binWriter.Close();
                bfstream.Close();
                fs.Close();
            }
            // The finished temporary file overwrites the target and is then removed.
            if (createTempFile)
            {
                File.Copy(tmpFile, target, true);
                File.Delete(tmpFile);
            }
        }

        // Synchronize image (folder with unencrypted data equal to the encrypted data)
        // from a flash drive. The parameter toFlash determinue whether to send data to
        // flash drive (true) or read from the flash drive (false)
        public int  DoSynchronize(ref EncryptedFlashInfo info, bool toFlash, SynchronizeMode mode,
                    ref bool retry, string imagePath, string srcPath, string key,
                    out int errors)
        {
            // Returns the number of files copied without error in the last attempt; errors reports
            // the failures of that same attempt.
            int nOK = 0;
            // The supplied imagePath overrides info.Image for the rest of the operation.
            info.Image = imagePath;
            // Reading from the flash: srcPath on the drive is the source, the image folder is the
            // target, and files are decrypted.
            if (!toFlash)
            {
                // Loops only for the out-of-space case when the user chooses Yes; counters are
                // reset so the totals describe the final pass alone.
                do
                {
                    nOK = 0;
                    errors = 0;
                    try
                    {
                        // "*.*" is appended because wSynchronizeFolder takes the folder back out
                        // with GetDirectoryName.
                        wSynchronizeFolder(Path.Combine(srcPath, "*.*"), imagePath,
                                          key, false, ref errors, ref nOK, mode);
                        break;
                    }
                    catch (SynchronizeFailedException x)
                    {
                        // retry is set only when the user wants to re-enter the password; the
                        // caller reads it to prompt again. On No, the method returns without
                        // changing info.Status.
                        if (x.Reason == SynchronizeFailedException.Reasons.InvalidKey)
                        {
                            if (MessageBox.Show("The password you entered is not valid.\nWould you like to try to enter the password again?",
                                      mProgramName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                retry = true;
                                info.Status = FlashStatus.errorsSynchronized;
                                return nOK;
                            }
                            else
                                return nOK;
                        }
                        else if (x.Reason == SynchronizeFailedException.Reasons.OutOfFreeSpace)
                        {
                            if (MessageBox.Show("There is not enough space on the target drive.\nPlease free some space on the drive and click Yes, or click No to cancel.\n\nTry again?", mProgramName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                            {
                                info.Status = FlashStatus.errorsSynchronized;
                                return nOK;
                            }
                        }
                        else
                        {
                            MessageBox.Show("Synchronization failed for unknown reason.", mProgramName);
                            info.Status = FlashStatus.errorsSynchronized;
                            return nOK;
                        }
                    }
                }
                while (true);
                // In every mode except Synchronize, image files and folders with no counterpart in
                // srcPath are pruned; names are compared directly, so encrypted and plain files
                // must share names.
                if (mode != SynchronizeMode.Synchronize)
                {
                    // inSync = false - In synchronized folder delete files not existing 
                    // in template folder
                    wDeleteInSynchronizedFolder(Path.Combine(imagePath, "*.*"), srcPath);
                }
            }
            else
            {
                // Writing to the flash: the image is the source, srcPath is the target, and files
                // are encrypted.
                do
                {
                    nOK = 0;
                    errors = 0;
                    try
                    {
                        wSynchronizeFolder(Path.Combine(imagePath, "*.*"), srcPath,
                                          key, true, ref errors, ref nOK, mode);
                        break;
                    }
                    catch (SynchronizeFailedException x)
                    {
                        if (x.Reason == SynchronizeFailedException.Reasons.OutOfFreeSpace)
                        {
                            if (MessageBox.Show("There is not enough space on the target drive. ("
                                + Path.GetPathRoot(srcPath)
                                + ").\nPlease free some space on the drive and click Yes, or click No to cancel.\n\nTry again?", mProgramName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                            {
                                info.Status = FlashStatus.errorsSynchronized;
                                return nOK;
                            }
                        }
                        else
                        {
                            // Covers every other reason, with the last reported error included for
                            // context.
                            MessageBox.Show("Synchronization failed for unknown reason.\nLast error reported: " + mErrors.LastError, mProgramName);
                            info.Status = FlashStatus.errorsSynchronized;
                            return nOK;
                        }
                    }
                }
                while (true);
                // Same pruning in the other direction: files on the flash with no counterpart in
                // the image are removed.
                if (mode != SynchronizeMode.Synchronize)
                {
                    // inSync = false - In synchronized folder delete files not existing 
                    // in template folder
                    wDeleteInSynchronizedFolder(Path.Combine(srcPath, "*.*"), imagePath);
                }
            }

            string direction;
            if (toFlash)
                direction = "from image to flash";
            else
                direction = "from flash to image";

            // Status and lastSynchronization change only here after a completed pass; deletion
            // failures during pruning are reported but not counted in errors.
            if (errors > 0)
            {
                info.Status = FlashStatus.errorsSynchronized;
                MessageBox.Show("Synchronization " + direction + " done but with errors! "
                    + errors + " error(s) occured.\nLast error reported: "
                    + mErrors.LastError, mProgramName,
                          MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                info.Status = FlashStatus.synchronized;
                info.lastSynchronization = DateTime.Now;
                MessageBox.Show("Synchronization " + direction + " finished sucessfully!", mProgramName,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return nOK;
        }

        // synchronize one folder from flash drive, including subfolders, preserve
        // directory strustore on the flash try to do the best. All erro/mistakes
        // recover and report, but do not interrupt the process.
        public void wSynchronizeFolder(string source, string target, string key, bool encrypt, ref int errors, ref int ok, SynchronizeMode mode)
        {
            // source is a folder path followed by "*.*", so dir is the folder itself; a path with
            // no directory part ends the call.
            string dir = Path.GetDirectoryName(source);
            string[] files;
            if (dir == null)
                return;

            // Catches a portable folder passed in as the top-level source; subfolders with that
            // name are filtered before recursing below.
            if (String.Compare(Path.GetFileName(dir), mPortableFolder, true) == 0)
                return; // it is root of portable software for flash

            try
            {
                // An unreadable or missing folder counts as one error, and its whole subtree is
                // skipped.
                files = Directory.GetFiles(dir);
            }
            catch (UnauthorizedAccessException)
            {
                mErrors.Report("In directory " + dir + " Access denied.", "SynchronizeFolder");
                errors++;
                return;
            }
            catch (DirectoryNotFoundException)
            {
                mErrors.Report("In directory " + dir + " DirectoryNotFoundException.", "SynchronizeFolder");
                errors++;
                return;
            }
            // The target folder is created on demand; if that fails, this subtree is skipped with
            // one error.
            if (!Directory.Exists(target))
            {
                try
                {
                    Directory.CreateDirectory(target);
                }
                catch (Exception ex)
                {
                    errors++;
                    mErrors.Report("Failed to create folder " + target + "; Reason: " + ex.Message, "SynchronizeFolder");
                    return;
                }
            }
            foreach (string path in files)
            {
                string fName = Path.GetFileName(path);
                // The marker and the shell files desktop.ini, folder.ico and thumbs.db are never
                // copied in either direction.
                if ((fName == mEncrypterData) ||
                    (String.Compare(fName, "desktop.ini", true) == 0) ||
                    (String.Compare(fName, "folder.ico", true) == 0) ||
                    (String.Compare(fName, "thumbs.db", true) == 0))
                {
                    continue; // ignore encrypter data
                }

                bool copy = false;
                string target_path = Path.Combine(target, Path.GetFileName(path));
                // Always copies every file, and a file missing on the target side is copied in
                // every mode.
                if (!File.Exists(target_path) || mode == SynchronizeMode.Always)
                {
                    copy = true;
                }
                else // check files
                {
                    // srcTime holds the target file's time and dstTime the source file's time.
                    DateTime srcTime = File.GetLastWriteTime(target_path);
                    DateTime dstTime = File.GetLastWriteTime(path);
                    TimeSpan delta = dstTime - srcTime;
                    delta = delta.Duration();
                    switch (mode)
                    {
                        // IfDifferent copies when the times are more than Time2Sec apart in either
                        // direction; e.g. source 10:00:05 against target 10:00:02 is 3 s and is
                        // copied.
                        case SynchronizeMode.IfDifferent:
                            if ((srcTime != dstTime) && (delta > JDFlashManager.Time2Sec))
                                copy = true;
                            break;
                        // IfOlder and Synchronize copy only when the target is older than the
                        // source by more than Time2Sec; a newer target is left alone.
                        case SynchronizeMode.IfOlder:
                        case SynchronizeMode.Synchronize:
                            if ((srcTime < dstTime) && (delta > JDFlashManager.Time2Sec))
                                copy = true;
                            break;
                    }
                }

                // Failures returned as false are counted; a SynchronizeFailedException from the
                // copy helpers is not caught here and unwinds the whole recursion to
                // DoSynchronize.
                if (copy)
                {
                    if (!encrypt)
                    {
                        if (!CopyFromFlash(path, target_path, key))
                            errors++;
                        else
                            ok++;
                    }
                    else
                    {
                        if (!CopyToFlash(path, target_path, key, false))
                            errors++;
                        else
                            ok++;
                    }
                }
            }
            string[] dirs;
            try
            {
                // A failed subfolder listing is reported but not added to errors.
                dirs = Directory.GetDirectories(dir);
            }
            catch (Exception ex)
            {
                mErrors.Report("Failed to find subfolders in " + dir + "; Reason: " + ex.Message, "SynchronizeFolder");
                return;
            }
            foreach (string path in dirs)
            {
                string fName = Path.GetFileName(path);
                if (String.Compare(fName, mPortableFolder, true) == 0)
                    continue; // do not copy folder for portable programs

                // Each subfolder maps to a same-named folder under the target, so the tree
                // structure is preserved.
                wSynchronizeFolder(Path.Combine(path, "*.*"),
                                  Path.Combine(target, fName), key, encrypt, ref errors, ref ok, mode);
            }
        }

        // Deletes all files and folders that doesnt exist in synchronized folder - recursive
        public void wDeleteInSynchronizedFolder(string deleteFolder, string templateFolder)
        {
            // deleteFolder is the side being pruned (a path ending in "*.*"), and templateFolder
            // decides what may stay.
            string dir = Path.GetDirectoryName(deleteFolder);
            string[] files;
            if (dir == null)
                return;

            if (String.Compare(Path.GetFileName(dir), mPortableFolder, true) == 0)
                return; // it is root of portable software for flash
            try
            {
                files = Directory.GetFiles(dir);
            }
            catch (UnauthorizedAccessException)
            {
                // Listing failures are reported but not counted, and the subtree is left as it is.
                mErrors.Report("In directory " + dir + " Access denied.", "wDeleteInSynchronizedFolder");
                return;
            }
            catch (DirectoryNotFoundException)
            {
                mErrors.Report("In directory " + dir + " DirectoryNotFoundException.", "wDeleteInSynchronizedFolder");
                return;
            }

            foreach (string path in files)
            {
                string fName = Path.GetFileName(path);
                if ((fName == mEncrypterData) ||
                    (String.Compare(fName, "desktop.ini", true) == 0) ||
                    (String.Compare(fName, "folder.ico", true) == 0) ||
                    (String.Compare(fName, "thumbs.db", true) == 0))
                {
                    continue; // ignore encrypter data
                }
                // Read-only files are kept even when the template has no counterpart.
                if ((File.GetAttributes(path) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    continue;
                }
                bool delete = false;
                string template_path = Path.Combine(templateFolder, Path.GetFileName(path));

                // Presence of a same-named file in the template is the only test; times and sizes
                // are not compared.
                if (!File.Exists(template_path))
                {
                    delete = true;
                }

                if (delete)
                {
                    try
                    {
                        File.Delete(path);
                    }
                    catch (Exception ex)
                    {
                        mErrors.Report("Failed to delete file: " + path + ". Reason: " + ex.Message, "wDeleteInSynchronizedFolder");
                    }
                }
            }

            // Delete subfolders not existing in template folder
            string[] dirs;
            try
            {
                dirs = Directory.GetDirectories(dir);
            }
            catch (Exception ex)
            {
                mErrors.Report("Failed to find subfolders in " + dir + "; Reason: " + ex.Message, "DeleteInSynchronizedFolder");
                return;
            }
            foreach (string path in dirs)
            {
                string fName = Path.GetFileName(path);
                if (String.Compare(fName, mPortableFolder, true) == 0)
                    continue; // skip folder for portable programs

                string template_path = Path.Combine(templateFolder, fName);

                // A folder with no template counterpart is removed along with its contents; a
                // failure there is reported and the loop goes on.
                if (!Directory.Exists(template_path))
                {
                    // delete folder
                    try
                    {
                        Directory.Delete(path, true);
                    }
                    catch (Exception ex)
                    {
                        mErrors.Report("Failed to delete directory " + path + ", error " + ex.Message, "DeleteInSynchronizedFolder");
                    }
                }
                else
                {
                    // recursion, scan directory deeply
                    wDeleteInSynchronizedFolder(Path.Combine(path, "*.*"),
                                      Path.Combine(templateFolder, fName));
                }
            }
        }

        // Scans folder and subfolders have to based on hte mode parameter:
        // ArchiveAttribAny - scan the folder until first file with archive atributte reset
        //                    is found. Stop scanning.
        // ArchiveAttribCount - count all file with archive atributte reset in the folder
        // Total size - sum all files total size (in bytes)
        public enum FolderScanModes { ArchiveAttribAny = 0, ArchiveAttribCount, TotalSize};

        /// <summary>
        /// nResult starts at 0; in ArchiveAttribAny mode it ends as 1 if any counted file has
        /// Archive set, otherwise 0.
        /// </summary>
        public void ScanFolderForInfo(string path, FolderScanModes mode, out long nResult)
        {
            long nTotalSize = 0;
            string pathFolder;
            // Accepts either a folder or a path already ending in "*.*"; e.g. "C:\Img" becomes
            // "C:\Img\*.*".
            if (path.Contains("*.*"))
            {
                pathFolder = path;
            }
            else
            {
                pathFolder = Path.Combine(path, @"*.*");
            }
            wScanFolderForInfo(pathFolder, mode, ref nTotalSize);

            nResult = nTotalSize;
        }

        // Scans folder and subfolders have to based on hte mode parameter:
        // ArchiveAttribAny - scan the folder until first file with archive atributte reset
        //                    is found. Stop scanning.
        // ArchiveAttribCount - count all file with archive atributte reset in the folder
        // Total size - sum all files total size (in bytes)
        private void wScanFolderForInfo(string pathFolder, FolderScanModes mode, ref long nResult)
        {
            string dir = Path.GetDirectoryName(pathFolder);
            string[] files;
            if (dir == null)
                return;

            // Unlike the synchronising walks, the portable folder name is matched case-sensitively
            // here.
            if (Path.GetFileName(dir) == mPortableFolder)
                return; // it is root of portable software for flash
            try
            {
                files = Directory.GetFiles(dir);
            }
            catch (UnauthorizedAccessException)
            {
                // Unreadable or missing folders are skipped silently and add nothing.
                return;
            }
            catch (DirectoryNotFoundException)
            {
                return;
            }

            foreach (string path in files)
            {
                string fName = Path.GetFileName(path);
                if ((fName == mEncrypterData) ||
                    (String.Compare(fName, "desktop.ini", true) == 0) ||
                    (String.Compare(fName, "folder.ico", true) == 0) ||
                    (String.Compare(fName, "thumbs.db", true) == 0))
                {
                    continue; // ignore encrypter data
                }
                switch (mode)
                {
                    // The return leaves this level only; callers further up still visit their
                    // remaining subfolders, but nResult stays 1 because nothing resets it.
                    case FolderScanModes.ArchiveAttribAny :
                        if ((File.GetAttributes(path) & FileAttributes.Archive) == FileAttributes.Archive)
                        {
                            nResult = 1;
                            return;
                        }
                        break;

                    // Counts files whose Archive bit is set, i.e. local files changed since
                    // CopyToFlash last cleared the bit.
                    case FolderScanModes.ArchiveAttribCount :
                        if ((File.GetAttributes(path) & FileAttributes.Archive) == FileAttributes.Archive)
                        {
                            nResult++;
                        }
                        break;

                    // Adds the file's length in bytes; skipped shell files and the marker are not
                    // included.
                    case FolderScanModes.TotalSize:
                        {
                            FileInfo fi = new FileInfo(path);
                            nResult += fi.Length;
                            fi = null;
                        }
                        break;
                    default:
                        // Raised only when a folder contains at least one file that is not
                        // skipped; empty folders never reach the switch.
                        throw new ArgumentException("Unexpected mode parameter in ScanFolderForInfo");
                }
            }

            string[] dirs;
            try
            {
                dirs = Directory.GetDirectories(dir);
            }
            catch (Exception ex)
            {
                mErrors.Report("Failed to find subfolders in " + dir + "; Reason: " + ex.Message, "ScanFolderForInfo");
                return;
            }
            foreach (string path in dirs)
            {
                string fName = Path.GetFileName(path);
                if (fName == mPortableFolder)
                    continue; // skip folder for portable programs

                wScanFolderForInfo(Path.Combine(path, "*.*"),
                                      mode, ref nResult);
            }
        }

        // converts string value to byte array using UTF-16 encoding
        public static byte[] StrToByteArray(string str)
        {
            // UnicodeEncoding defaults to little-endian and GetBytes adds no byte-order mark, e.g.
            // "ab" gives the 4 bytes 61 00 62 00.
            UnicodeEncoding converter = new UnicodeEncoding();
            return converter.GetBytes(str);
        }

        /// <summary>
        /// Every file in the known-images folder is parsed with LoadFlashInfo; files that fail to
        /// parse are skipped silently. The returned path values are rebased onto the AppData drive
        /// root.
        /// </summary>
        internal EncryptedFlashInfo[] GetFlashImages()
        {
            ArrayList result = new ArrayList();
            string imageListPath = GetImageListPath();
            if (Directory.Exists(imageListPath))
            {
                string[] possibleInfos = Directory.GetFiles(imageListPath);
                foreach (string infoPath in possibleInfos)
                {
                    EncryptedFlashInfo info;
                    if (LoadFlashInfo(out info, infoPath))
                    {
                        result.Add(info);
                    }
                }
            }
            // Copies into a typed array; with no valid files the result is empty, never null.
            EncryptedFlashInfo[] resultArray = new EncryptedFlashInfo[result.Count];
            for (int i = 0; i < result.Count; i++)
                resultArray[i] = (EncryptedFlashInfo)result[i];
            return resultArray;
        }

        private string GetImageListPath()
        {
            // The list lives at ApplicationData\<program name>\Known_images and is created on
            // demand by every caller.
            string appFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            appFolder = Path.Combine(appFolder, mProgramName);
            appFolder = Path.Combine(appFolder, mImagesListFolder);
            try
            {
                if (!Directory.Exists(appFolder))
                    Directory.CreateDirectory(appFolder);
            }
            catch (Exception x)
            {
                mErrors.Report("Failed to create folder for known-images-list, path " + appFolder + ", error: " + x.Message, "Form1");
                MessageBox.Show("Sorry, the program encountered an error and cannot continue.\nFailed to create folder for list of known images." +
                                    "The path " + appFolder + " seems to be read only, but the program needs write access there.",
                                    mProgramName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Application.Exit does not stop this method, so the path is still returned to the
                // caller after the error dialog.
                Application.Exit();
            }
            return appFolder;
        }

        internal void AddFlashImageInfo(string infoFilePath)
        {
            EncryptedFlashInfo info = new EncryptedFlashInfo();
            // Validating first means only markers that parse and name an image inside the images
            // root enter the list.
            if (!LoadFlashInfo(out info, infoFilePath))
            {
                throw new ArgumentException("Incorrect path to flash info file or"
                    + " the file is not valid.");
            }
            // Characters not allowed in file names become underscores; e.g. "My:Key?" is saved as
            // "My_Key_.xml".
            string saveName = info.flashName;
            saveName = saveName.Replace("?", "_");
            saveName = saveName.Replace(":", "_");
            saveName = saveName.Replace("\\", "_");
            saveName = saveName.Replace("/", "_");
            saveName = saveName.Replace("*", "_");
            saveName = saveName.Replace("\"", "_");
            saveName = saveName.Replace("<", "_");
            saveName = saveName.Replace(">", "_");
            saveName = saveName.Replace("|", "_");

            string saveFile = Path.Combine(GetImageListPath(), saveName + ".xml");
            // The whole marker file is copied, overwriting any earlier copy for the same name.
            File.Copy(infoFilePath, saveFile, true);
        }

        // the saved info file of a flash, named as AddFlashImageInfo saves it
        private string GetFlashImageInfoPath(string flashName)
        {
            // Split and Join on the same nine characters yield the name AddFlashImageInfo builds
            // with its Replace chain, e.g. "a/b" gives "a_b.xml"; both lists must be changed
            // together.
            return Path.Combine(GetImageListPath(), string.Join("_", flashName.Split('?', ':', '\\', '/', '*', '"', '<', '>', '|')) + ".xml");
        }

        public void DeleteFlashImageInfo(string flashName)
        {
            string saveFile = GetFlashImageInfoPath(flashName);
            if (File.Exists(saveFile))
            {
                File.Delete(saveFile);
            }
        }

        public bool GetFlashImageInfoDateTime(string flashName, out DateTime time)
        {
            // MinValue with false when no saved copy exists, which IsDriveEncrypted treats as a
            // first sighting.
            time = DateTime.MinValue;
            string saveFile = GetFlashImageInfoPath(flashName);
            if (!File.Exists(saveFile))
                return false;
            time = File.GetLastWriteTime(saveFile);
            return true;
        }

        public void DeleteFlashImage(EncryptedFlashInfo info)
        {
            // desktop.ini and folder.ico are set to Normal so hidden or read-only attributes do
            // not block the recursive delete.
            string desktopFile = Path.Combine(info.Image, "desktop.ini");
            try
            {
                if (File.Exists(desktopFile))
                    File.SetAttributes(desktopFile, FileAttributes.Normal);
                desktopFile = Path.Combine(info.Image, "folder.ico");
                if (File.Exists(desktopFile))
                    File.SetAttributes(desktopFile, FileAttributes.Normal);
                // Setting the folder's attributes to just Directory clears the ReadOnly flag that
                // ClearImage puts on it.
                File.SetAttributes(info.Image, FileAttributes.Directory);
                Directory.Delete(info.Image, true);
            }
            catch (Exception x)
            {
                mErrors.Report("Error while deleting image folder, message: " + x.Message, "DeleteFlashImage");
            }
        }

        /// <summary>
        /// Empties an image folder but keeps its desktop.ini and folder.ico, and marks the
        /// recreated folder read-only.
        /// </summary>
        public void ClearImage(EncryptedFlashInfo info)
        {
            bool normalChange = false;
            string desktopFile; string templateFile = "";
            string folderIconFile; string tempIcon = "";

            desktopFile = Path.Combine(info.Image, "desktop.ini");
            folderIconFile = Path.Combine(info.Image, "folder.ico");

            // Backups are made only when desktop.ini exists; each GetTempFileName call creates an
            // empty file, so tempIcon stays empty unless folder.ico is copied into it.
            if (File.Exists(desktopFile))
            {
                try
                {
                    File.SetAttributes(desktopFile, FileAttributes.Normal);
                    templateFile = Path.GetTempFileName();
                    tempIcon = Path.GetTempFileName();

                    File.Copy(desktopFile, templateFile, true);
                    if (File.Exists(folderIconFile))
                    {
                        File.Copy(folderIconFile, tempIcon, true);
                        File.SetAttributes(folderIconFile, FileAttributes.Normal);
                    }
                    // The folder's own ReadOnly flag is cleared before the recursive delete.
                    if ((File.GetAttributes(info.Image) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        File.SetAttributes(info.Image, File.GetAttributes(info.Image) ^ FileAttributes.ReadOnly);
                    }

                }
                catch (Exception x)
                {
                    mErrors.Report("Error: " + x.Message, "ClearImage");
                    // A failure while backing up returns before anything is deleted.
                    return;
                }
                normalChange = true;
            }

            try
            {
            	Thread.Sleep(20);
                // The folder is deleted and recreated, then marked ReadOnly; on Windows that
                // folder flag is what makes Explorer apply its desktop.ini.
                Directory.Delete(info.Image, true);
                if (!Directory.Exists(info.Image))
                {
                    Directory.CreateDirectory(info.Image);
                }
                File.SetAttributes(info.Image, File.GetAttributes(info.Image) | FileAttributes.ReadOnly);
            }
            catch (Exception x)
            {
                mErrors.Report("Error while deleting image folder. Message: " + x.Message, "ClearImage");
                MessageBox.Show("Error occured while deleting the image folder. \nSome files might not have been deleted. \n\nError: " + x.Message, mProgramName);
            }


            if (normalChange)
            {
                try
                {
                    // The folder is freshly created, so copying without overwrite succeeds;
                    // desktop.ini gets Hidden and ReadOnly back.
                    File.Copy(templateFile, desktopFile);
                    File.SetAttributes(desktopFile, File.GetAttributes(desktopFile) | FileAttributes.Hidden | FileAttributes.ReadOnly);
                    if (new FileInfo(tempIcon).Length > 0) // empty when the image had no folder.ico
                        File.Copy(tempIcon, folderIconFile);

                    File.Delete(templateFile);
                    File.Delete(tempIcon);
                }
                catch (Exception x)
                {
                    mErrors.Report("Error: " + x.Message, "ClearImage");
                }
            }
        }

        public void UnsecureFlash(EncryptedFlashInfo info, bool deleteData)
        {
            //have to unlink the current image
            if (info.path.Length < 4) // not a flash (path = 'X:\')
                return;
            // The marker sits at the root of the drive holding the secured folder; once it is
            // deleted, IsDriveEncrypted stops recognising the drive.
            string root = Path.GetPathRoot(info.path);
            root = Path.Combine(root, mEncrypterData);
            try
            {
                File.Delete(root);
            	// With deleteData, the secured folder is removed with all its contents, and so is
            	// a batch file at the drive root if present.
            	if (deleteData)
                {
                	Directory.Delete(info.path, true);
                	string shortcut = Path.GetPathRoot(info.path);
                	shortcut = Path.Combine(shortcut, "Access secured data.bat");
                	if (File.Exists(shortcut))
                    {
                    	File.Delete(shortcut);
                    }
                }
            }
            catch (Exception x)
            {
                // The stack trace goes only to the error manager; the user sees just the message.
                mErrors.Report("Error unsecuring flash: " + x.Message + ". " + x.StackTrace, "UnsecureFlash");
                MessageBox.Show("Failed to complete the operation. The flash may be still reported as secured.\nError was: " + x.Message);
            }
        }
        /// <summary>
        /// Tolerance used by every timestamp comparison in this class; differences up to two
        /// seconds count as equal.
        /// </summary>
        public static TimeSpan Time2Sec = new TimeSpan(0, 0, 2);

    }


    /// <summary>
    /// Reason lets callers branch on the cause without parsing the message; the public constructors
    /// set Other, and the code that throws assigns the real reason afterwards.
    /// </summary>
    public class SynchronizeFailedException : ApplicationException
    {
        public enum Reasons { OutOfFreeSpace, InvalidKey, Other };

        public Reasons Reason;

        public SynchronizeFailedException()
        {
            Reason = Reasons.Other;
        }
        public SynchronizeFailedException(string message)
            : base(message)
        {
            Reason = Reasons.Other;
        }
        public SynchronizeFailedException(string message, Exception inner)
            : base(message, inner)
        {
            Reason = Reasons.Other;
        }

        /// <summary>
        /// Assigns nothing and skips the base serialization constructor, so Reason keeps the enum
        /// default, OutOfFreeSpace, the first member.
        /// </summary>
        protected SynchronizeFailedException(
           System.Runtime.Serialization.SerializationInfo info,
           System.Runtime.Serialization.StreamingContext context)
        { }
    }

}
