/*
 * Implements the main window's start-up and the handling of flash drives as they appear.
 * Form1_Load builds the shared objects in a fixed order: the error log, the keys folder, a
 * per-user seed kept Blowfish-encrypted in the registry, then the PasswordManager and
 * JDFlashManager. Only after that does OnAppStart scan the drives already connected. A drive
 * reaches OnFlashFound either from OnAppStart or through OnDriveMount: a known encrypted drive can
 * import a transferred password, is synchronised with its local image and gets its info file held
 * open for device notifications, while an unknown drive is offered the setup wizard. The fields
 * mCurrentFlashInfo, mImageChanged and mFileOnFlash hold the state of the one connected flash.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Security;
using System.IO;
using System.Data;
using System.Text;
using System.Runtime.InteropServices;
using ObveTec.Crypto;
using System.Security.Cryptography;
using Microsoft.Win32;


namespace FlashEncrypter
{
    /// <summary>
    /// Summary description for Form1.
    /// </summary>
    public partial class Form1 : System.Windows.Forms.Form
    {
        #region Main Part

        /// <summary>
        /// creates the main window of this application
        /// </summary>
        public Form1()
        {
            // Created before anything else so every later step, including InitializeComponent
            // failures handled elsewhere and all of Form1_Load, can report into the log file kept
            // in the current directory.
            mErrors = new JDErrorManager(Path.Combine(Directory.GetCurrentDirectory(), mErrorsLog), JDErrorManager.SaveMode.Now);
            mExpireDate = new DateTime(2015, 10, 31);     //if it said 1.1.2015, it would be expired since 31.12.2014

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            helpProvider1.HelpNamespace = Program.HelpUrl;

            // Start with no connected flash and no pending image changes; OnFlashFound and
            // OnDriveMount rely on a null mCurrentFlashInfo meaning that no flash is connected.
            mCurrentFlashInfo = null;
            mFullGUI = false;
            mDeviceNotifyHandle = IntPtr.Zero;
            mRecurse = false;
            mLastBaloon = DateTime.MinValue;

            // Both view stacks start empty; ShowView in Form1_Load pushes the first view.
            this.mViewStack = new Stack<Views>();
            this.mForwardStack = new Stack<Views>();
            this.mDisplay = true;

            this.mReallyClose = true;

        }


        /// <summary>
        /// checks if user specified is valid owner of HLL as read from the registry
        /// </summary>
        private bool IsSeedValid(string seed)
        {
            // The stored seed is five random characters followed by the Windows account name, so
            // the prefix is dropped before comparing. For example, "k3Z9qPC\ann" gives "PC\ann",
            // which matches "pc\ann" because the comparison ignores case. A seed shorter than five
            // characters makes Substring throw ArgumentOutOfRangeException.
            string nameRaw = NormalizeSeed(seed, false);
            string currentUser = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
            if (string.Compare(currentUser, nameRaw, true) == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the empty string when the registry holds no seed yet. Form1_Load takes that as
        /// the signal to create one with SetSeed. Otherwise the bytes are decrypted with the fixed
        /// seed key, and the result keeps its five-character random prefix.
        /// </summary>
        private string GetSeed()
        {
            byte[] encryptedSeed = ReadBytesFromRegistry("seed");
            if (encryptedSeed == null)
            {
                return "";
            }

            string seed = DecryptMemoryBytes(encryptedSeed, "SEED_KEY_PLACEHOLDER");
            return seed;
        }

        /// <summary>
        /// enters the user name into registry
        /// </summary>
        private void SetSeed()
        {
            // The seed is built from the identity of the account that runs the process, in the
            // form domain-or-machine backslash user, and is stored per user under
            // HKEY_CURRENT_USER.
            string userName = System.Security.Principal.WindowsIdentity.GetCurrent().Name;

            userName = NormalizeSeed(userName, true);
            byte[] encSeed = EncryptMemoryBytes(StrToByteArray(userName), "SEED_KEY_PLACEHOLDER");
            WriteBytesToRegistry("seed", encSeed);
        }

        /// <summary>
        /// Encoding adds a random five-character prefix, so the same user name gives different
        /// stored bytes on each call. Decoding removes exactly five characters, so the two modes
        /// must stay paired: a prefix length changed in one branch has to be changed in the other.
        /// </summary>
        private string NormalizeSeed(string user, bool encode)
        {
            string seed = "";
            if (encode)
            {
                // Sixteen bytes come from the cryptographic random generator; only the first five
                // characters of their text form are kept as the prefix.
                byte[] arr = new byte[16];
                System.Threading.Thread.Sleep(1);
                RandomNumberGenerator rr = RandomNumberGenerator.Create();
                System.Threading.Thread.Sleep(1);
                rr.GetBytes(arr);
                seed = ByteToStr(arr);
                seed = seed.Substring(0, 5);
                seed = seed + user;
            }
            else
            {
                seed = user.Substring(5);
            }
            return seed;
        }


        /// <summary>
        /// saves specified registry entry as current user
        /// </summary>
        private void WriteBytesToRegistry(string name, byte[] data)
        {
            // write into this registry value
            RegistryKey rkd = Registry.CurrentUser;
            // CreateSubKey opens the subkey or creates it if missing, so the first write also
            // makes the key; a null result skips the write without any error.
            rkd = rkd.CreateSubKey("Software\\ZenviVan\\FlashSecurer");
            if (rkd != null)
            {
                // A byte array is stored as a binary registry value under the fixed value name
                // seed.
                rkd.SetValue("seed", data);
                rkd.Close();
            }
        }

        private byte[] ReadBytesFromRegistry(string name)
        {
            RegistryKey rkd = Registry.CurrentUser;
            // Opened read-only; a missing subkey or a missing value both give null, which GetSeed
            // turns into the empty string.
            rkd = rkd.OpenSubKey("Software\\ZenviVan\\FlashSecurer", false);
            if (rkd != null)
            {
                object ret = rkd.GetValue("seed", null);
                rkd.Close();
                if (ret == null)
                {
                    return null;
                }
                else
                {
                    // The cast assumes the value was written as binary; a value of another
                    // registry type would throw InvalidCastException here.
                    return (byte[])ret;
                }
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// encrypts the seed using symmetric key
        /// </summary>
        /// <param name="input">array of bytes to encrypt</param>
        /// <param name="key">password to use</param>
        /// <returns>encrypted data</returns>
        public static byte[] EncryptMemoryBytes(byte[] input, string key)
        {
            byte[] bres;
            // The text key is turned into bytes by StrToByteArray, and DecryptMemoryBytes does the
            // same, so both sides derive the same Blowfish key from the same string.
            byte[] keyArray = StrToByteArray(key);

            using (MemoryStream ms = new MemoryStream())
            {
                // The Blowfish stream encrypts what is written to it and passes the result to the
                // memory stream underneath; the key must be set before the first write.
                BlowfishStream writer = new BlowfishStream(ms, BlowfishStreamMode.Write);
                writer.SetKey(keyArray);

                BinaryWriter bw = new BinaryWriter(writer);

                // BinaryWriter.Write(byte[]) writes the raw bytes with no length prefix, so the
                // decrypting side cannot read back the input length from the data.
                bw.Write(input);
                // Flushing pushes buffered ciphertext into the memory stream before it is rewound
                // and read; the returned bytes are whatever the memory stream holds at this point.
                writer.Flush();
                ms.Seek(0, SeekOrigin.Begin);

                BinaryReader br = new BinaryReader(ms);
                bres = br.ReadBytes((int)ms.Length);

                bw.Close();
                writer.Close();
                ms.Close();
            }

            return bres;
        }

        /// <summary>
        /// decrypts byte array into string
        /// </summary>
        /// <param name="data">encrypted data</param>
        /// <param name="key">password</param>
        /// <returns>data converted into chars (utf8 charset)</returns>
        public static string DecryptMemoryBytes(byte[] data, string key)
        {
            byte[] keyArray = StrToByteArray(key);

            // The ciphertext is copied into a fresh memory stream and rewound, so the Blowfish
            // reader starts decrypting at the first byte.
            MemoryStream ms = new MemoryStream(data.Length);
            ms.Write(data, 0, data.Length);
            ms.Seek(0, SeekOrigin.Begin);

            BlowfishStream reader = new BlowfishStream(ms, BlowfishStreamMode.Read);
            reader.SetKey(keyArray);

            // The output buffer is 100 bytes larger than the input, and a single Read fills as
            // much of it as the stream returns; only count bytes are turned into text. Null data
            // throws at data.Length.
            byte[] outArray = new byte[data.Length + 100];
            BinaryReader br = new BinaryReader(reader);
            int count = br.Read(outArray, 0, data.Length + 100);

            br.Close();
            reader.Close();
            ms.Close();

            return ByteToStr(outArray, count);
        }
        #endregion


        #region GUI stuff

        /// <summary>
        /// called when loading main window
        /// </summary>
        private void Form1_Load(object sender, System.EventArgs e)
        {
            this.Text = Program.WindowTitle;
            string localFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Passwords and flash records live in a folder named after the program under the
            // user's roaming application data folder.
            mKeysFolder = Path.Combine(localFolder, mProgramName);

            // The first-run flag is cleared and saved at once, so the clean-up question below is
            // asked at most once per installation, even if the rest of loading fails.
            if (Properties.Settings.Default.FirstRun)
            {
                Properties.Settings.Default.FirstRun = false;
                Properties.Settings.Default.Save();

                // No error log yet is taken to mean a fresh install. Report creates the log, so
                // the next start does not land here again; auto-start is also switched on at this
                // point.
                if (!mErrors.LogFileExists())
                {
                    mErrors.Report("This file contains errors in Flash Securer", "FirstRun");
                    SetProgramAutoStart(true);

                    if (Directory.Exists(mKeysFolder))
                    {
                        // Data left from an earlier install triggers this question. The default
                        // button is No, so pressing Enter keeps the stored passwords.
                        DialogResult rslt = MessageBox.Show("Stored passwords and flash information were found on this computer.\nIf you have just updated the program, this is normal and you should keep these data.\nIf you have reinstalled this program and wish to start with clear settings, delete the data.\n\nWould you like to delete the stored data now?\n\nYes to delete (all saved passwords and secured-flash information will be lost).\nNo to keep the saved passwords etc.", mProgramName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                        if (rslt == DialogResult.Yes)
                        {
                            try
                            {
                                Directory.Delete(mKeysFolder, true);
                            }
                            catch (Exception ext)
                            {
                                MessageBox.Show("Sorry, but the data could not be deleted. \nYou will see the old passwords etc. in the program.To delete the data yourself, delete the folder \n" + mKeysFolder + "\n\nThe error was: " + ext.Message, mProgramName);
                            }
                            try
                            {
                                // The registry subkey holding the encrypted seed is removed as
                                // well. GetSeed below then finds nothing, and a new seed is
                                // created for the new install. DeleteSubKey throws if the subkey
                                // is missing or has child keys; that case is only logged.
                                RegistryKey rkd = Registry.CurrentUser;
                                rkd = rkd.OpenSubKey("Software\\ZenviVan", true);
                                if (rkd != null)
                                {
                                    rkd.DeleteSubKey("FlashSecurer");
                                    rkd.Close();
                                }
                            }
                            catch (System.Exception ext)
                            {
                                mErrors.Report("Failed to clear registry key on 1st run, error: " + ext.Message, "Form1_Load");
                            }
                        }
                    }
                }
            }


            try
            {
                // The keys folder must be writable for PasswordManager. On failure the form is
                // closed and the method returns, because Close alone would not stop the rest of
                // Form1_Load from running.
                if (!Directory.Exists(mKeysFolder))
                {
                    Directory.CreateDirectory(mKeysFolder);
                }
            }
            catch (Exception ex)
            {
                mErrors.Report("Failed to create folder for known-password-list, path " + mKeysFolder + ", error: " + ex.Message, "Form1");
                MessageBox.Show("Sorry, the program encountered an error and cannot continue.\nFailed to create folder for list of known passwords.The path " + mKeysFolder + " seems to be read only, but the program needs write access there.", mProgramName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                this.Close();
                return;
            }

            //====security part====
            string seed = "";

            mSeedStored = true;
            if (mSeedStored)
            {
                // The seed is read and, if absent, created and read again. A second empty result
                // throws, ending the load, because PasswordManager cannot be built without it.
                seed = GetSeed();
                if (seed.Length == 0)
                {
                    SetSeed();
                    seed = GetSeed();
                    if (seed.Length == 0)
                    {
                        mErrors.Report("Unable to create main password.", "Form1");
                        throw new Exception("Unable to create main password.");
                    }
                }
            }
            else
            {
                seed = "TODO propmt..";
            }

            try
            {
                // PasswordManager signals a seed that does not fit the stored passwords with
                // ArgumentException. The user may reset all passwords, but the window closes
                // either way, so a new start is needed before the new seed is used.
                mKeyManager = new PasswordManager(mKeysFolder, seed, mErrors);
            }
            catch (ArgumentException)
            {
                DialogResult rslt = MessageBox.Show("The master password stored on this computer is not valid. The program cannot continue.\nIt is possible to delete all the saved passwords and create new master password.\nWould you like to do it now?\nNote that all saved passwords will be deleted. If you do not remember these passwords all data encrypted with them will be lost.", mProgramName, MessageBoxButtons.YesNo, MessageBoxIcon.Stop);
                string msg = "";
                if (rslt == DialogResult.Yes)
                {
                    PasswordManager.ResetPasswords(mKeysFolder);
                    msg = "Passwords have been reset.\nThe program will now terminate. Please start it again.";
                    MessageBox.Show(msg, mProgramName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                this.Close();
                return;
            }

            // The watcher is set up on the current directory with subdirectories included, but is
            // left disabled here.
            this.fileSystemWatcher1.Path = Environment.CurrentDirectory;
            this.fileSystemWatcher1.IncludeSubdirectories = true;
            this.fileSystemWatcher1.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.CreationTime;
            this.fileSystemWatcher1.EnableRaisingEvents = false;

            mImagesRoot = Properties.Settings.Default.ImagePath;
            // An empty saved image path falls back to the desktop, and only in that case is the
            // text box filled in.
            if (mImagesRoot.Length == 0)
            {
                mImagesRoot = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                textBoxImagePath.Text = mImagesRoot;
            }
            // The flash manager needs the final image root, so it is created only after
            // mImagesRoot is resolved.
            mFlashManager = new JDFlashManager(mErrors, mImagesRoot, mProgramName, mPortableFolder);

            // The switch is matched as a substring of the whole command line; when present, the
            // intro dialog is skipped and mDisplay stays false.
            if (Environment.CommandLine.Contains("/invisible"))
            {
                mDisplay = false;
            }
            else
            {
                mDisplay = true;
            }
            if (!Properties.Settings.Default.DontShowIntro && mDisplay)
            {
                IntroForm form = new IntroForm();
                form.ShowDialog();
                if (form.DontDisplayNextTime)
                {
                    Properties.Settings.Default.DontShowIntro = true;
                    Properties.Settings.Default.Save();
                }
            }
            // The views and the expert or basic layout are set before OnAppStart, whose prompts
            // can make the window visible.
            ShowView(Views.home, false);

            mFullGUI = Properties.Settings.Default.ExpertView;
            DisplayFullGUI(mFullGUI);
            this.OnAppStart();
        }


        /// <summary>
        /// called once, when the main window loads, to check if there are any flash drives connected already
        /// </summary>
        private void OnAppStart()
        {
            string[] drives;
            // Drives are handled one by one until one leaves mCurrentFlashInfo set. That happens
            // when a known encrypted drive is answered Yes or No. Cancel, or an unknown drive,
            // leaves it null, so the next drive is tried.
            if (IsFlashDriveConnected(out drives))
            {
                foreach (string drive in drives)
                {
                    this.OnFlashFound(drive, false);
                    if (mCurrentFlashInfo != null)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// called when flash is connected to computer and the program is running already
        /// </summary>
        private void OnFlashFound(string drive, bool ignoreExcluded)
        {
            // The state is cleared first, so a failed or cancelled detection never leaves the
            // previous flash looking connected.
            mImageChanged = false;
            mCurrentFlashInfo = null;
            EncryptedFlashInfo info;
            // IsDriveEncrypted fills info only for drives the flash manager already knows;
            // mCurrentFlashInfo is a nullable copy of that struct.
            if (mFlashManager.IsDriveEncrypted(drive, out info))
            {
                mCurrentFlashInfo = info;
                // A hidden window, for example one started with /invisible, is shown and put on
                // top so the following prompts are not lost behind other windows.
                if (!this.Visible)
                {
                    this.Visible = true;
                    this.TopMost = true;
                    this.Activate();
                }
                if (this.HasTransferSettings(drive))
                {
                    string pwd, pwdName, pwdHint;
                    // Passing true makes ReadTransferSettings reject data written on this same
                    // computer, so the import is only offered on other machines.
                    if (this.ReadTransferSettings(drive, out pwd, out pwdName, out pwdHint, true))
                    {
                        DialogResult reslt = MessageBox.Show(mCurrentFlashInfo.Value.flashName + "\nThis flash drive contains information for importing the password to this computer.\nWould you like to import the password now?", mProgramName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (reslt == DialogResult.Yes)
                        {
                            bool save = true;
                            // An existing password with the same name is overwritten only after
                            // the user confirms with OK; Cancel keeps the local password and skips
                            // the import.
                            if (mKeyManager.GetPassword(pwdName) != null)
                            {
                                reslt = MessageBox.Show(pwdName + "\nPassword with this name already exists on this computer.\nIs it OK to overwrite it with the password from the import data?\n\nChoose Cancel if you wish to abort the import. Note that the secured folder on this flash probably will not be accessible unless the already-stored-here password is the same as the password used for this folder.\nEither delete/overwrite the old password or remove the security from this flash drive and set it again using different password name.", mProgramName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                                if (reslt != DialogResult.OK)
                                {
                                    save = false;
                                }
                            }
                            if (save)
                            {
                                mKeyManager.SavePassword(pwdName, pwd, pwdHint);
                                string imgPath;
                                // The local image folder is created together with the imported
                                // password, so the synchronisation below has a target.
                                this.CreateImageFolder(mCurrentFlashInfo.Value.flashName, out imgPath);
                                reslt = MessageBox.Show("Password imported.\nWould you like to delete the password data from the flash now?\n\nChoose Yes if you don't want to import them on another computer.\nChoose No if you want to import on another computer.\nNote that as long as you keep the import data on the flash, the password for your\nsecured folder on this flash can be compromised (it is stored on the flash, though encrypted).", mProgramName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (reslt == DialogResult.Yes)
                                {
                                    this.DeleteTransferSettings(drive);
                                }
                            }
                        }
                    }
                }

                DialogResult rslt;
                // With auto-synchronise on, the drive is treated as if the user had answered Yes,
                // with no prompt.
                if (Properties.Settings.Default.AutoSynchronize)
                {
                    rslt = DialogResult.Yes;
                }
                else
                {
                    rslt = MessageBox.Show("Known flash drive " + info.flashName + " (" + drive + ") detected.\nSynchronize with image?\n\nClick Cancel if there are more flash drives connected and you want to skip this one.", mProgramName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                }
                if (rslt == DialogResult.Yes)
                {
                    // The image is synchronised only where it differs, and the updated info is
                    // stored back. The image folder is then opened through the Windows shell.
                    this.SynchronizeFlashImage(ref info, false, SynchronizeMode.IfDifferent, false);
                    mCurrentFlashInfo = info;
                    Shell32.Shell shl = new Shell32.ShellClass();
                    shl.Open(mCurrentFlashInfo.Value.Image);
                }
                else if (rslt == DialogResult.No)
                {
                    // No keeps the flash as the current one but without synchronising; its status
                    // is set to connected by hand.
                    info.Status = FlashStatus.connected;
                    mCurrentFlashInfo = info;
                }
                else
                {
                    // Cancel skips this drive entirely. The early return also skips
                    // UpdateFlashInfo, so the display keeps its previous content.
                    mCurrentFlashInfo = null;
                    return;
                }
                if (this.checkShowSendTo.Checked)
                {
                    this.SetSendToItem(true);
                }

                bool watch = true;
                string infPath = mFlashManager.GetInfoFilePath(drive);
                try
                {
                    // FileStream(path, FileMode.Open) opens the info file for reading and writing,
                    // and the stream stays open in mFileOnFlash until OnDriveMount closes it.
                    mFileOnFlash = new FileStream(infPath, FileMode.Open);
                }
                catch (Exception e)
                {
                    watch = false;
                    MessageBox.Show("The file with flash information could not be opened.\nYou will not be prompted to save changes from image to flash.\n\nFile: " + infPath + "\nError: " + e.Message, mProgramName);
                }
                if (watch)
                {
                    // The open file's handle is passed to RegisterForDeviceChange; without a
                    // handle no registration is made and, as the message says, no save prompt
                    // follows.
                    this.RegisterForDeviceChange(true, mFileOnFlash.SafeFileHandle);
                }
            }
            else
            {
                //ask user if he wants his project as a flash image?
                string label = GetVolumeLabel(drive);
                bool forbidden = Properties.Settings.Default.NoAutoWizard;
                // The wizard is offered when the label is not excluded and automatic wizards are
                // allowed; ignoreExcluded set to true overrides both checks.
                if ((!IsInExcludedList(label) && !forbidden) || ignoreExcluded)
                {
                    if (!this.Visible)
                    {
                        this.Visible = true;
                        this.TopMost = true;
                        this.Activate();
                    }
                    DriveInfo dri = new DriveInfo(drive);
                    // The label only serves the prompt text; the drive name is appended, such as
                    // "DATA (E:\)".
                    label = label + " (" + dri.Name + ")";
                    DialogResult rslt = MessageBox.Show("New flash drive was connected - " + label + "\nWould you like to encrypt some or all files on this flash drive using Flash Securer?\n\nIf you choose Yes, a wizard will help you configure the flash drive. You will still be able to cancel at any time.", "New flash drive detected", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (rslt == DialogResult.Yes)
                    {
                        DoNewFlashWizard(drive);
                    }
                    else
                    {
                        //if there is a label, ask if you want to exclude this one
                        string drvLbl = GetVolumeLabel(drive);
                        if (drvLbl.Length > 0 && !ignoreExcluded)
                        {
                            rslt = MessageBox.Show("Would you prefer not to be asked for this drive (" + label + ") any more?", "Don't ask next time?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (rslt == DialogResult.Yes)
                            {
                                AddToExcludedList(drvLbl);
                            }
                        }
                    }
                }
            }
            this.UpdateFlashInfo();
        }

        private void AddToExcludedList(string label)
        {
            // The list is kept as labels between semicolons. Starting empty, "USB" gives ";USB;",
            // and adding "KEY" then gives ";USB;KEY;". A label already present is not added again.
            string list = Properties.Settings.Default.ExludedLabels;
            if (this.IsInExcludedList(label))
            {
                return;
            }
            if (list.Length == 0)
            {
                list = ";";
            }
            list = list + label;
            list = list + ";";
            Properties.Settings.Default.ExludedLabels = list;
            Properties.Settings.Default.Save();
        }

        private bool IsInExcludedList(string label)
        {
            // Wrapping the label in semicolons makes the match whole-label: "USB" finds ";USB;"
            // but not ";MYUSB;".
            string search = ";" + label + ";";
            return Properties.Settings.Default.ExludedLabels.Contains(search);
        }


        /// <summary>
        /// gets volume label for drive
        /// </summary>
        public static string GetVolumeLabel(string drive)
        {
            string ret = "";
            DriveInfo di = new DriveInfo(drive);
            try
            {
                // Reading VolumeLabel throws on a drive that is not ready; that returns the empty
                // string at once, without trying autorun.inf.
                if (di.VolumeLabel.Length > 0)
                {
                    ret = di.VolumeLabel;
                }
            }
            catch (Exception)
            {
                return "";
            }

            if (ret.Length > 0)
            {
                return di.VolumeLabel;
            }

            // With no file-system label, the label written by SetVolumeLabel into autorun.inf at
            // the drive root is used instead.
            string file = Path.Combine(drive, "autorun.inf");
            if (!File.Exists(file))
            {
                return "";
            }

            try
            {
                using (StreamReader sr = new StreamReader(file))
                {
                    String line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        // The first line containing "label=" wins, and the match is
                        // case-sensitive. The line is trimmed before cutting, so "  label=MyKey "
                        // gives "MyKey". Read errors fall through to the empty string.
                        if (line.Contains("label="))
                        {
                            string val = line.Trim();
                            int idx = val.IndexOf("label=");
                            val = val.Substring(idx + 6);
                            return val;
                        }
                    }
                }
            }
            catch (Exception)
            {
                //ignore
            }

            return "";
        }

        /// <summary>
        /// sets the volume label
        /// </summary>
        public bool SetVolumeLabel(string drive, string label)
        {
            // The label is recorded only in autorun.inf; the volume label of the file system
            // itself is not changed.
            string file = Path.Combine(drive, "autorun.inf");
            if (!File.Exists(file))
            {
                // Without an existing file, a minimal autorun section holding only the label is
                // written.
                try
                {
                    using (StreamWriter sw = new StreamWriter(file))
                    {
                        sw.WriteLine("[autorun]");
                        sw.WriteLine("label=" + label);
                    }
                }
                catch (Exception ex)
                {
                    mErrors.Report("Failed to write label for " + drive + ", error: " + ex.Message, "SetVolumeLabel");
                    return false;
                }
            }
            else
            {
                //parse file and replace label if found..
                ArrayList lst = new ArrayList();
                bool labelWritten = false;

                try
                {
                    using (StreamReader sr = new StreamReader(file))
                    {
                        string line;
                        while ((line = sr.ReadLine()) != null)
                        {
                            // Every line containing "label=" is replaced by the new label line,
                            // and all other lines are kept in their order.
                            if (line.Contains("label="))
                            {
                                lst.Add("label=" + label);
                                labelWritten = true;
                            }
                            else
                            {
                                lst.Add(line);
                            }
                        }
                    }

                    if (!labelWritten)
                    {
                        // A file with no label line gets it appended as its last line.
                        lst.Add("label=" + label);
                    }

                    //save autorun.inf
                    string tmp = file + ".tmp$";
                    if (File.Exists(tmp))
                    {
                        File.Delete(tmp);
                    }
                    using (StreamWriter sw = new StreamWriter(tmp))
                    {
                        for (int i = 0; i < lst.Count; i++)
                        {
                            sw.WriteLine((string)lst[i]);
                        }
                    }

                    File.Copy(tmp, file, true);
                    File.Delete(tmp);
                }
                catch (Exception ex)
                {
                    mErrors.Report("Failed to write label for " + drive + ", error: " + ex.Message, "SetVolumeLabel");
                    return false;
                }
            }
            return true;
        }



        /// <summary>
        /// called when use should see the wizard for creating secured-flash - and when he agrees to KNOW about it
        /// </summary>
        private void DoNewFlashWizard(string drive)
        {
            // The wizard receives the password manager so it can work with stored passwords; its
            // results come back through its public fields once it closes with OK.
            FlashWizard form = new FlashWizard(drive);
            form.mKeyManager = mKeyManager;
            DialogResult rslt = form.ShowDialog();
            if (rslt == DialogResult.OK)
            {
                if (form.mSavePassword)
                {
                    mKeyManager.SavePassword(form.mKeyName, form.mKey, form.mKeyHint);
                }

                //set volume label
                if (form.mSetLabel)
                {
                    // A failed label write is reported but does not stop the set-up; the flash
                    // name is still used for the image folder.
                    if (!this.SetVolumeLabel(drive, form.mFlashName))
                    {
                        MessageBox.Show("Failed to set the label for the flash drive.\nMore information is available in the errors log file.");
                    }
                }

                //create image folder
                string imgPath;
                // The image folder must exist before CreateSecuredFolder gets its path, which is
                // why the two calls keep this order.
                CreateImageFolder(form.mFlashName, out imgPath);
                CreateSecuredFolder(form.mEncryptedPath, imgPath);

                //copy also portable program
                if (form.mCopyProgram)
                {
                    if (!CopyPortableProgram(form.mEncryptedPath))
                    {
                        MessageBox.Show("Failed to copy the portable program to the flash drive.\nMore information is available in the errors log file.", mProgramName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }

                //copy also settings for password-transfer
                if (form.mSaveTransferData)
                {
                    if (!this.CopyTransferSettings(form.mEncryptedPath, form.mKey, form.mKeyName, form.mKeyHint))
                    {
                        MessageBox.Show("Failed to copy data for transfering your settings to the flash drive.Please save the password manually on your other computer(s) where you want to use this secured flash folder.\nMore details about this error is available in the errors log file.", mProgramName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }

                // The newly set-up drive is then handled as if just inserted, so the usual
                // synchronise prompts follow. OnDriveMount can still return early, for example
                // when manual synchronisation is set.
                OnDriveMount(drive);
            }
        }


        /// <summary>
        /// stores password to flash for purpose of transfering to other computer
        /// </summary>
        private bool CopyTransferSettings(string securedFolder, string Key, string KeyName, string KeyHint)
        {
            // The transfer file goes to the root of the drive holding the secured folder, which is
            // where HasTransferSettings and ReadTransferSettings look for it.
            string fl = Path.GetPathRoot(securedFolder);
            fl = Path.Combine(fl, "flash_securer_info4.dat");

            string computerName = System.Windows.Forms.SystemInformation.ComputerName;

            string tmp = Path.GetTempFileName();
            string keyData = PasswordManager.KeyDataToString(Key, KeyName, KeyHint);
            // The computer name is put before the key data, separated by a six-character marker;
            // ReadTransferSettings splits on the same marker and skips exactly six characters, so
            // both must change together.
            keyData = computerName + "#-#_#\\" + keyData;
            byte[] arr = StrToByteArray(keyData);
            // The payload is encrypted into a temporary file first and only then copied to the
            // flash, marked hidden.
            PasswordManager.EncryptBytes(arr, tmp, "TRANSFER_KEY_PLACEHOLDER");

            try
            {
                File.Copy(tmp, fl, true);
                File.SetAttributes(fl, File.GetAttributes(fl) | FileAttributes.Hidden);
            }
            catch (Exception ex)
            {
                mErrors.Report("Error creating settings file on flash, message: " + ex.Message, "CopyTransferSettings");
                File.Delete(tmp);
                return false;
            }

            try
            {
                // A temporary file that cannot be deleted after a successful copy does not fail
                // the transfer.
                File.Delete(tmp);
            }
            catch (Exception)
            {
                //ignore
            }
            return true;
        }


        /// <summary>
        /// gets password from flash that should have been also locally imported
        /// </summary>
        private bool ReadTransferSettings(string drive, out string Key, out string KeyName, out string KeyHint, bool failOnSameComputer)
        {
            // The outputs are set to empty strings first, so callers get defined values when the
            // method returns false.
            Key = "";
            KeyName = "";
            KeyHint = "";

            string fl = Path.Combine(drive, "flash_securer_info4.dat");

            byte[] data = PasswordManager.DecryptBytes(fl, "TRANSFER_KEY_PLACEHOLDER");
            string result = ByteToStr(data);

            // Data without the marker returns false. Otherwise the part before the first marker is
            // the source computer name and the rest is the key data.
            int pt = result.IndexOf("#-#_#\\");
            if (pt < 0)
            {
                return false;
            }

            string comp = result.Substring(0, pt);
            string dat = result.Substring(pt + 6);

            if (failOnSameComputer)
            {
                // The computer name comparison is case-sensitive.
                if (System.Windows.Forms.SystemInformation.ComputerName == comp)
                {
                    return false;
                }
            }

            String key, nm, hnt;
            // A failed parse of the key data returns false and leaves the three outputs empty.
            bool bl = PasswordManager.StringToKeyData(dat, out key, out nm, out hnt);
            if (!bl)
            {
                return false;
            }
            Key = key;
            KeyName = nm;
            KeyHint = hnt;

            return true;
        }

        /// <summary>
        /// checks if any data for password-transfer is found on flash from another computer..
        /// </summary>
        private bool HasTransferSettings(string drive)
        {
            // File.Exists also finds files with the hidden attribute.
            string fl = Path.Combine(drive, "flash_securer_info4.dat");   //yes, it is hidden too..
            return File.Exists(fl);
        }

        private void DeleteTransferSettings(string drive)
        {
            string fl = Path.Combine(drive, "flash_securer_info4.dat");
            if (!File.Exists(fl))
            {
                return;
            }
            try
            {
                // A failed delete is only shown to the user, with the full path so the file can be
                // removed by hand.
                File.Delete(fl);
            }
            catch (Exception)
            {
                MessageBox.Show("Failed to delete the transfer settings from the flash drive.\nPlease delete this file manually using e.g. Windows Explorer:" + fl, mProgramName);
            }
        }



        /// <summary>
        /// creates image folder for flash
        /// </summary>
        private void CreateImageFolder(string flashName, out string imagePath)
        {
            // The image path comes from the flash manager and is returned through the out
            // parameter before any step that can fail. A failure to create the directory is not
            // caught here and reaches the caller.
            string pth = mFlashManager.GetFlashImagePath(flashName);
            imagePath = pth;
            if (!Directory.Exists(pth))
            {
                Directory.CreateDirectory(pth);
            }

            //hide it and add some data..
            string ini = Path.Combine(pth, "desktop.ini");
            try
            {
                // desktop.ini is written only when absent, so an existing one is left untouched;
                // it sets the folder's icon and tooltip.
                if (!File.Exists(ini))
                {
                    using (StreamWriter sw = new StreamWriter(ini))
                    {
                        sw.WriteLine("[.ShellClassInfo]");
                        sw.WriteLine("ConfirmFileOp=0");
                        sw.WriteLine("NoSharing=1");
                        sw.WriteLine("IconFile=Folder.ico");
                        sw.WriteLine("IconIndex=0");
                        sw.WriteLine("InfoTip=Local image of secured flash drive " + flashName);
                    }
                    File.SetAttributes(ini, File.GetAttributes(ini) | FileAttributes.Hidden | FileAttributes.ReadOnly);
                    //also in folder there is an icon..
                }
                // The icon is copied from the program folder on every call when it exists there; a
                // missing source icon is skipped.
                string ico = Path.Combine(GetProgramPath(false), "folder.ico");
                if (File.Exists(ico))
                {
                    ini = Path.Combine(pth, "folder.ico");
                    File.Copy(ico, ini, true);
                    File.SetAttributes(ini, File.GetAttributes(ini) | FileAttributes.Hidden | FileAttributes.ReadOnly);
                }
                // Windows Explorer applies a folder's desktop.ini only when the folder has the
                // read-only or system attribute, hence the read-only flag on the folder itself.
                File.SetAttributes(pth, File.GetAttributes(pth) | FileAttributes.ReadOnly);
            }
            catch (Exception ex)
            {
                // Errors here are logged, not thrown, so a folder without its custom icon is still
                // usable as an image.
                mErrors.Report("Error creating image for flash " + flashName + ". Path: " + pth + ". Ini: " + ini + ". Message: " + ex.Message + ". Stack: " + ex.StackTrace, "CreateImageFolder");
            }
        }



        /// <summary>
        /// copies the portable program to the flash
        /// </summary>
        private bool CopyPortableProgram(string secureFolderPath)
        {
            // The portable copy goes inside the secured folder, under the same folder name it has
            // next to the running program.
            string dest = Path.Combine(secureFolderPath, mPortableFolder);
            string srcPath = Path.Combine(GetProgramPath(false), mPortableFolder);
            if (!Directory.Exists(srcPath))
            {
                mErrors.Report("Source folder with portable program not found (" + srcPath, "CopyPortableProgram");
                return false;
            }

            try
            {
                if (!Directory.Exists(dest))
                {
                    Directory.CreateDirectory(dest);
                }

                CopyDirectory(srcPath, dest);
                // The copied folder is hidden, leaving the batch file at the drive root as the
                // visible way in.
                File.SetAttributes(dest, File.GetAttributes(dest) | FileAttributes.Hidden);

                //create also a file that will run "very portable" version built upon the structure we have just copied
                //use batch file to start program
                string bat = Path.GetPathRoot(secureFolderPath);
                bat = Path.Combine(bat, "Access secured data.bat");

                // The path written into the batch file is relative to the drive root. For example,
                // dest "E:\Secure\Portable" has root "E:\", so rootEnd is 3 and the line becomes
                // "Secure\Portable\setup.exe" in quotes, followed by the /name argument. The batch
                // file therefore does not depend on the drive letter.
                string shortDest = Path.GetPathRoot(dest);
                int rootEnd = dest.IndexOf(shortDest) + shortDest.Length;
                shortDest = dest.Substring(rootEnd);
                string txt = Path.Combine(shortDest, "setup.exe");
                txt = "\"" + txt;
                // Quotes are removed from the label and each % is doubled, because a batch file
                // would otherwise end the quoted argument or treat % as variable expansion.
                string volLabel = GetVolumeLabel(Path.GetPathRoot(secureFolderPath)).Replace("\"", "").Replace("%", "%%");
                txt = txt + "\" \"/name:" + volLabel + "\"";

                // Delete the file if it exists. 
                if (File.Exists(bat))
                {
                    File.Delete(bat);
                }
                using (StreamWriter outputFile = new StreamWriter(bat))
                {
                    outputFile.WriteLine(txt);
                }
            }
            catch (Exception ex)
            {
                mErrors.Report("Error while copying portable program to " + dest + "error: " + ex.Message, "CopyPortableProgram");
                return false;
            }
            return true;
        }



        /// <summary>
        /// called on Form_Close, the application is going to terminate after this point
        /// </summary>
        private void OnAppExit()
        {
            // Unsaved image changes for the connected flash are offered for writing before exit;
            // answering No leaves them unwritten.
            if (mImageChanged && mCurrentFlashInfo != null)
            {
                DialogResult rslt = MessageBox.Show("There are some files waiting to be writen to flash drive.\nWould you like to write them now?", "Changes not written to flash yet", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (rslt == DialogResult.Yes)
                {
                    EncryptedFlashInfo val = mCurrentFlashInfo.Value;
                    this.SynchronizeFlashImage(ref val, true, SynchronizeMode.IfDifferent, false);
                    mCurrentFlashInfo = val;
                }
            }
            //we dont want to save this with the default properties.Save statement..
            if (Properties.Settings.Default.DeleteSendTo && this.IsInSendTo())
            {
                this.SetSendToItem(false);
            }
            // Disposing the tray icon removes it right away instead of leaving it in the
            // notification area after the process ends.
            notifyIcon1.Dispose();
        }


        /// <summary>
        /// called when a drive has been mounted
        /// </summary>
        private void OnDriveMount(string drive)
        {
            bool go = true;

            // The checks run in order: manual synchronisation, non-flash drives, and a blocked
            // wizard while a flash is already connected each end handling before any prompt.
            if (Properties.Settings.Default.ManualSynchronize)
            {
                return;
            }

            if (!IsDriveFlash(drive))
            {
                return;
            }

            if (Properties.Settings.Default.NoAutoWizard && mCurrentFlashInfo != null)
            {
                return;
            }

            // When another flash is connected, the user chooses whether to replace it. With
            // pending changes, Yes writes them first, No drops them and Cancel keeps the current
            // flash. Without pending changes, only Yes replaces it.
            if (mCurrentFlashInfo != null)
            {
                if (mImageChanged)
                {
                    DialogResult rslt = MessageBox.Show("Flash drive has just been inserted.\nThere are some files waiting to be writen to already connected flash drive.\nWould you like to write these changes and connect the new flash drive?\n\nYes to write changes, disconnect the old flash and connect the new one.\nNo to disconnect without writing changes and connect the new flash.\nCancel to keep the current flash connected.", mProgramName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (rslt == DialogResult.Yes)
                    {
                        EncryptedFlashInfo val = mCurrentFlashInfo.Value;
                        this.SynchronizeFlashImage(ref val, true, SynchronizeMode.IfDifferent, false);
                        mCurrentFlashInfo = val;
                        go = true;
                    }
                    else if (rslt == DialogResult.Cancel)
                    {
                        go = false;
                    }
                    else
                    {
                        go = true;
                    }
                }
                else
                {
                    DialogResult rslt = MessageBox.Show("Flash drive has just been inserted.\nWould you like to disconnect the current flash drive and connect the new one?\n\nYes to disconnect the old flash and connect the newly arrived one.\nNo to keep the current flash connected.", mProgramName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (rslt == DialogResult.Yes)
                    {
                        go = true;
                    }
                    else
                    {
                        go = false;
                    }
                }
            }

            // go stays true when no flash was connected, so a first drive is always passed on.
            if (go)
            {
                mCurrentFlashInfo = null;
                mImageChanged = false;

                // Notifications and the open info file of the old flash are released before
                // handling the new one, so no handle to the old drive is left open.
                this.RegisterForDeviceChange(false, null);
                if (mFileOnFlash != null)
                {
                    mFileOnFlash.Close();
                }
                mFileOnFlash = null;


                this.OnFlashFound(drive, false);	    //will ask wheather to sync..
            }
        }


        private bool IsDriveFlash(string drive)
        {
            try
            {
                DriveInfo dif = new DriveInfo(drive);
                // A:\ is excluded because a floppy drive also reports itself as removable; ToUpper
                // makes "a:\" match too.
                if (dif.Name.ToUpper() == "A:\\")
                {
                    return false;
                }
                // A drive counts as a flash only when it is removable and ready; any exception
                // from DriveInfo, such as for a bad drive string, gives false.
                if (dif.DriveType == DriveType.Removable && dif.IsReady)
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }
        #endregion

    }
}
