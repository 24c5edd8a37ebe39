/*
 * Runs the main window's commands for an encrypted flash drive. It registers the program in the
 * Startup folder and the SendTo menu through shell shortcuts, runs synchronization between the
 * flash's secured folder and its local image, copies user files into the image, and manages stored
 * passwords. Most handlers read the shared nullable mCurrentFlashInfo, which holds the connected
 * flash; when it is empty they either do nothing or scan drives with IsFlashDriveConnected and
 * OnFlashFound. EncryptedFlashInfo is a value type, so synchronization works on a local copy
 * passed by ref that must be stored back into the field. Option checkboxes persist at once by
 * saving the application settings, and the view history lives in a back stack and a forward stack.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MSjogren.Samples.ShellLink;
using System.Security.Cryptography;
using System.Threading;

namespace FlashEncrypter
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Views the shared tree view can show; treeView1_AfterSelect reads mCurrentView to decide
        /// what a selected node means, and it handles only flashes and keys.
        /// </summary>
        public enum Views
        {
            flashes,
            keys,
            home,
            settings
        }

        /// <summary>
        /// Creates or removes a .lnk named after mProgramName in the user's Startup folder that
        /// starts this executable with the /invisible argument. Creation is skipped when
        /// IsProgramAutoStart already finds a matching shortcut, and a shortcut pointing elsewhere
        /// is overwritten because Save writes to the same path. Removal relies on File.Delete,
        /// which does not throw when the file is absent.
        /// </summary>
        void SetProgramAutoStart(bool autoStart)
        {
            string programLink = GetProgramPath(true);

            string shortcutName = mProgramName + ".lnk";
            string shortcutPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), shortcutName);
            if (autoStart)
            {
                if (IsProgramAutoStart()) return;

                ShellShortcut shortcut = new ShellShortcut(shortcutPath);
                shortcut.Path = programLink;
                shortcut.Arguments = "/invisible";
                shortcut.Description = "Runs Flash Securer when you log on so that it can monitor for Flash drive insertion.";
                shortcut.Save();
            }
            else
            {
                File.Delete(shortcutPath);
            }
        }

        /// <summary>
        /// Returns true only when the Startup shortcut exists and its target equals this
        /// executable's full path. Both paths are upper-cased first, so a target of c:\apps\fe.exe
        /// matches C:\Apps\FE.EXE, as Windows paths ignore case.
        /// </summary>
        bool IsProgramAutoStart()
        {
            string programLink = GetProgramPath(true);

            string shortcutName = mProgramName + ".lnk";
            string shortcutPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), shortcutName);
            if(File.Exists(shortcutPath))
            {
                programLink = programLink.ToUpper();
                ShellShortcut shortcut = new ShellShortcut(shortcutPath);
                if(programLink == shortcut.Path.ToUpper()) return true;
            }
            return false;
        }

        //If includeExeName is false, then it returns either the physical drive and path (if mapped network drive),
        //    or the actual path returned by "Application.StartupPath"  The only way to determine the true path is to
        //    to retrieve the executing directory from the executing module.
        //If includeExeName is true, it creates a full path to the executable file and returns it. Again, it goes to
        //    the executing module to retrieve this value
        public static string GetProgramPath(bool includeExeName)
        {
            // The first module of the executing assembly is its main file; FullyQualifiedName
            // gives its full path, and GetDirectoryName drops the file name.
            string fullExePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);

            // Module.Name holds only the file name, so combining it with the directory rebuilds
            // the full executable path.
            if (includeExeName)
                return System.IO.Path.Combine(fullExePath, Assembly.GetExecutingAssembly().GetModules()[0].Name);
            else
                return fullExePath;
        }

               

        /// <summary>
        /// With no connected flash the link acts as a search: each drive reported by
        /// IsFlashDriveConnected goes to OnFlashFound until one sets mCurrentFlashInfo. Otherwise
        /// it opens the flash's image folder through the shell.
        /// </summary>
        private void linkFlashName_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if(!mCurrentFlashInfo.HasValue)
            {
                string[] foundDrives;
                if (IsFlashDriveConnected(out foundDrives))
                {
                    foreach (string foundDrive in foundDrives)
                    {
                        OnFlashFound(foundDrive, true);
                        if (mCurrentFlashInfo.HasValue) break;
                    }
                }
            }
            else
            {
                Shell32.Shell objShellApp = new Shell32.ShellClass();
                objShellApp.Open(mCurrentFlashInfo.Value.Image);
            }
        }

        /// <summary>
        /// Chooses a synchronization step from the connected flash's status, asking the user
        /// through FormSynchronize except when the image has changed. It refreshes the displayed
        /// info afterwards, or scans for a flash when none is connected.
        /// </summary>
        private void buttonSynchronize_Click(object sender, EventArgs e)
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            if (mCurrentFlashInfo.HasValue)
            {
                FormSynchronize synchroForm = new FormSynchronize();
                synchroForm.FlashName = mCurrentFlashInfo.Value.flashName;
                synchroForm.FlashPath = mCurrentFlashInfo.Value.path;
                synchroForm.ImagePath = mCurrentFlashInfo.Value.Image;

                switch(mCurrentFlashInfo.Value.Status)
                {
                    // Connected and nopassword flashes get the same prompt, with Flash-To-Image
                    // preselected as the first step.
                    case FlashStatus.connected:
                    case FlashStatus.nopassword:
                        synchroForm.Description = "The flash folder is connected but hasn't been synchronized yet.\n"
                            + "It is recommended to perform \"Flash-To-Image\" action now.";
                        synchroForm.SelectedAction = FormSynchronize.Action.FlashToImage;
                        if(synchroForm.ShowDialog() == DialogResult.OK)
                        {
                            DoSelectedSynchroAction(synchroForm.SelectedAction);
                        }
                        break;
                    case FlashStatus.imagechanged:
                        // The struct is copied out of the nullable because a value reached through
                        // .Value cannot be passed by ref; true selects the image-to-flash
                        // direction, as in DoSelectedSynchroAction, and IfDifferent copies only
                        // files that differ.
                        EncryptedFlashInfo flashInfo = mCurrentFlashInfo.Value;
                        SynchronizeFlashImage(ref flashInfo, true, SynchronizeMode.IfDifferent, false);
                        // Stores the copy back so that the status SynchronizeFlashImage set is not
                        // lost.
                        mCurrentFlashInfo = flashInfo;
                        break;
                    case FlashStatus.synchronized:
                        synchroForm.Description = "The flash folder and image are up-to-date. If you want to perform any synchronization anyway, please select it below and click OK.";
                        synchroForm.SelectedAction = FormSynchronize.Action.Nothing;
                        if (synchroForm.ShowDialog() == DialogResult.OK)
                        {
                            DoSelectedSynchroAction(synchroForm.SelectedAction);
                        }
                        break;
                    case FlashStatus.errorsSynchronized:
                        synchroForm.Description = "Last attempt to synchronize failed.\n"
                            + "Please select which action to perform and click OK.";
                        synchroForm.SelectedAction = FormSynchronize.Action.Nothing;
                        if (synchroForm.ShowDialog() == DialogResult.OK)
                        {
                            DoSelectedSynchroAction(synchroForm.SelectedAction);
                        }
                        break;
                    case FlashStatus.unknown:
                        MessageBox.Show("The flash drive is in unknown state, perhaps it was disconnected...\n"
                            + "Please plug the flash drive again or restart this program if it still cannot find the flash drive."
                            , mProgramName);
                        break;
                    default:
                        // Reached only for a status value that no case above lists; it is logged
                        // and reported, and the UpdateFlashInfo call below still runs.
                        mErrors.Report("Unexpected default label in swith", "buttonSynchronize_Click");
                        MessageBox.Show("Sorry, the program ran into an unexpected condition. Record has been made in error log.\n"
                        + "Please restart the program.", mProgramName);
                        break;
                }
                // Runs after every status case so the window shows any status or path change made
                // by the dialog action.
                UpdateFlashInfo();
            }
            else
            {
                // Same drive search as linkFlashName_LinkClicked: stops at the first drive that
                // OnFlashFound accepts as the current flash.
                string[] foundDrives;
                if (IsFlashDriveConnected(out foundDrives))
                {
                    foreach (string foundDrive in foundDrives)
                    {
                        OnFlashFound(foundDrive, true);
                        if (mCurrentFlashInfo.HasValue) break;
                    }
                }
            }
            Cursor.Current = oldCursor;
        }

        /// <summary>
        /// Turns the dialog's choice into SynchronizeFlashImage calls. The second argument picks
        /// the direction (false flash-to-image, true image-to-flash) and the mode picks all files
        /// or only differing ones. It works on a copy of mCurrentFlashInfo and writes it back at
        /// the end. An action with no case here, such as Nothing, changes only that write-back.
        /// </summary>
        private void DoSelectedSynchroAction(FormSynchronize.Action action)
        {
            EncryptedFlashInfo flashInfo = mCurrentFlashInfo.Value;
            switch (action)
            {
                case FormSynchronize.Action.FlashToImage:
                    SynchronizeFlashImage(ref flashInfo, false, SynchronizeMode.Always, false);
                    break;
                case FormSynchronize.Action.ImageToFlash:
                    SynchronizeFlashImage(ref flashInfo, true, SynchronizeMode.Always, false);
                    break;
                case FormSynchronize.Action.IfDifferentFlashToImage:
                    SynchronizeFlashImage(ref flashInfo, false, SynchronizeMode.IfDifferent, false);
                    break;
                case FormSynchronize.Action.IfDifferentImageToFlash:
                    SynchronizeFlashImage(ref flashInfo, true, SynchronizeMode.IfDifferent, false);
                    break;
                case FormSynchronize.Action.Synchronize:
                    // Two-way synchronization needs the key stored on this computer; without it
                    // the status falls back to connected so the next click offers the one-way
                    // actions again.
                    if (mKeyManager.GetPassword(flashInfo.keyName) == null)
                    {
                        MessageBox.Show("Sorry, this option is not available because the password for this flash drive is not saved on this computer.\n"
                            + "If you wish to use synchronization please save a password for this flash in the Expert View in Keys window."
                            , mProgramName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        flashInfo.Status = FlashStatus.connected;
                    }
                    else
                    {
                        // Runs flash-to-image and then image-to-flash, adding the returned counts:
                        // 3 files in the first pass and 2 in the second give "5 files updated".
                        int updateCount = 0;
                        bool errorsSynchro = false;
                        updateCount += SynchronizeFlashImage(ref flashInfo, false, SynchronizeMode.Synchronize, true);
                        // The status is checked after each pass because the second pass sets the
                        // status again and could hide an error from the first.
                        if (flashInfo.Status == FlashStatus.errorsSynchronized) errorsSynchro = true;
                        updateCount += SynchronizeFlashImage(ref flashInfo, true, SynchronizeMode.Synchronize, true);
                        if (flashInfo.Status == FlashStatus.errorsSynchronized) errorsSynchro = true;

                        string message = "Synchronization finished, " + updateCount.ToString() + " files updated.";
                        if (errorsSynchro)
                        {
                            message += "\nBut some error(s) occured. Last error was: \n" + mErrors.LastError;
                        }
                        MessageBox.Show(message, mProgramName);
                    }
                    break;
            }
            // Runs for every action, so status changes from any branch reach the shared field.
            mCurrentFlashInfo = flashInfo;
        }



        /// <summary>
        /// After a confirmation, lets the user pick a new root for images, starting the browser at
        /// the shown path or at mImagesRoot when the box is empty. On OK the path goes into both
        /// the text box and mImagesRoot and the settings are saved; No or Cancel change nothing.
        /// </summary>
        private void buttonChangeImagePath_Click(object sender, EventArgs e)
        {
            string startPath;

            DialogResult result1 = MessageBox.Show("Changing this location will affect also existing images.\n"
                + "If you have any flash images already in the old location, they will be abandoned.\n"
                + "Your flash drive(s) will synchronize to new images in the new location after this change.\n"
                + "\nDo you want to continue and change the loation?"
                , mProgramName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result1 != DialogResult.Yes)
            {
                return;
            }

            if (textBoxImagePath.Text.Length == 0)
            {
                startPath = mImagesRoot;
            }
            else
            {
                startPath = textBoxImagePath.Text;
            }

            folderBrowserDialog1.SelectedPath = startPath;

            DialogResult result = folderBrowserDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                textBoxImagePath.Text = folderBrowserDialog1.SelectedPath;
                mImagesRoot = textBoxImagePath.Text;
                FlashEncrypter.Properties.Settings.Default.Save();
            }
        }

        private void checkAutoStart_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Prepares a folder on the flash to become its encrypted folder. A missing folder is
        /// created empty. A non-empty one has its contents copied into the image and then written
        /// back through an image-to-flash synchronization, with an offer to undo on failure. Every
        /// path that gets past the cancel prompt ends by marking the folder hidden.
        /// </summary>
        void CreateSecuredFolder(string encryptedPath, string imagePath)
        {
            bool nonEmptyFolder;

            //first check if the root or the folder is empty
            if (Path.GetPathRoot(encryptedPath) == encryptedPath|| encryptedPath.Length == 3) //compare for root directory e.g. D:\
            {
                nonEmptyFolder = !IsDirectoryEmpty(encryptedPath);
            }
            else if(!Directory.Exists(encryptedPath))
            {
                Directory.CreateDirectory(encryptedPath);
                nonEmptyFolder = false;
            }
            else
            {                
                nonEmptyFolder = !IsDirectoryEmpty(encryptedPath);
            }


            if (nonEmptyFolder)
            {
                //the folder is not empty, encrypt contents now
                DialogResult result1 = MessageBox.Show("The folder you've selected (" + encryptedPath+ ") is not empty. The contents will be now encrypted."
                    , mProgramName, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);

                // Cancel only opens a second question; answering No there carries on with the
                // encryption, and only Yes aborts.
                if (result1 == DialogResult.Cancel)
                {
                    result1 = MessageBox.Show("If you cancel now, the files in secured folder will not be encrypted which will cause errors when trying to synchronize. Encrypted folder should contain only encrypted filesPlease delete the contents of this folder before using it with Flash Securer.\nWould you like to cancel anyway?"
                     , mProgramName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    // Returning here also skips the Hidden attribute at the end.
                    if (result1 == DialogResult.Yes) return;
                }

                try
                {
                    // Copies the plain flash contents into the image folder, overwriting files of
                    // the same name.
                    CopyDirectory(encryptedPath, imagePath);
                }
                catch (Exception exIO)
                {
                    mErrors.Report("Failed to encrypt new secured folder, " + exIO.Message, "CreateSecuredFolder");
                    MessageBox.Show("Error occured when trying to encrypt the folder: " + exIO.Message + ". \nPlease remove all files from the folder before using it with Flash Securer"
                        ,mProgramName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                EncryptedFlashInfo flashInfo;
                string flashLetter = Path.GetPathRoot(encryptedPath);
                // Fills flashInfo for the drive root; the returned bool is not checked.
                mFlashManager.IsDriveEncrypted(flashLetter, out flashInfo);
                // Always mode writes every image file back to the flash.
                SynchronizeFlashImage(ref flashInfo, true, SynchronizeMode.Always, false);
                // Any status other than synchronized counts as failure. Undo copies the image back
                // over the flash folder with overwrite, so files added to the flash in the
                // meantime stay.
                if (flashInfo.Status != FlashStatus.synchronized)
                {
                    result1 = MessageBox.Show("Some errors occured when encrypting the folder.\nWould you like to undo the encryption?"
                        , mProgramName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (result1 == DialogResult.Yes)
                    {
                        try
                        {
                            CopyDirectory(imagePath, encryptedPath);
                        }
                        catch (Exception exIO)
                        {
                            MessageBox.Show("Sorry, the attempt to restore the original contents of the encrypted folder failed.\nError: " + exIO.Message
                                , mProgramName);
                        }
                    }
                }
            }

            File.SetAttributes(encryptedPath, File.GetAttributes(encryptedPath) | FileAttributes.Hidden);
        }

        /// <summary>
        /// True only when the folder has no files and no subfolders at its top level; hidden
        /// entries count too, since GetFiles and GetDirectories list them.
        /// </summary>
        bool IsDirectoryEmpty(string encryptedPath)
        {
            string[] files = Directory.GetFiles(encryptedPath);
            string[] subdirs = Directory.GetDirectories(encryptedPath);
            if (files.Length == 0 && subdirs.Length == 0) return true;
            else return false;          
        }

        /// <summary>
        /// Recursively copies Src into Dst, creating Dst when missing and overwriting existing
        /// files. Example: Src C:\a holding b.txt and sub\c.txt with Dst D:\x gives D:\x\b.txt and
        /// D:\x\sub\c.txt. An empty Dst throws IndexOutOfRangeException at the first check.
        /// </summary>
        public static void CopyDirectory(string Src, string Dst)
        {
            // The trailing separator lets the loop build target paths by plain concatenation with
            // each entry's name.
            if (Dst[Dst.Length - 1] != Path.DirectorySeparatorChar)
                Dst += Path.DirectorySeparatorChar;
            if (!Directory.Exists(Dst)) Directory.CreateDirectory(Dst);
            // GetFileSystemEntries lists files and folders together, and Directory.Exists tells
            // them apart so folders recurse and files are copied.
            string[] Files = Directory.GetFileSystemEntries(Src);
            foreach (string Element in Files)
            {
                // Sub directories

                if (Directory.Exists(Element))
                    CopyDirectory(Element, Dst + Path.GetFileName(Element));
                // Files in directory
                else
                    File.Copy(Element, Dst + Path.GetFileName(Element), true);
            }
        }        

        /// <summary>
        /// A click on the tray balloon runs the same logic as the Synchronize button.
        /// </summary>
        private void notifyIcon1_BalloonTipClicked(object sender, EventArgs e)
        {
            buttonSynchronize_Click(notifyIcon1, EventArgs.Empty);
        }

        /// <summary>
        /// Ejects the connected flash; does nothing when none is connected.
        /// </summary>
        private void toolStripMenuWrite_Click(object sender, EventArgs e)
        {
            if (mCurrentFlashInfo.HasValue)
            {
                EjectFlashDrive(mCurrentFlashInfo);
            }
        }

        /// <summary>
        /// Brings the window back from the tray. mDisplay stops Form1_Activated from hiding it
        /// again, and the TopMost set here is cleared in Form1_Deactivate.
        /// </summary>
        private void toolStripMenuProgram_Click(object sender, EventArgs e)
        {
            mDisplay = true;
            Visible = true;
            TopMost = true;
            Activate();
        }

        private void toolStripMenuClose_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("If you close Flash Securer it will no longer be able to monitor for flash drives connected and decrypt secured folders automatically.\n"
                + "Really close?"
                , mProgramName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            // Set just before Close; Form1_Activated resets it to false whenever the window is
            // activated again.
            mReallyClose = true;

            Close();
        }

        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            toolStripMenuProgram_Click(sender, e);
        }

        /// <summary>
        /// Copies the chosen files straight into the image folder by file name, overwriting
        /// existing ones, and counts successes and failures.
        /// </summary>
        private void linkFilesToFlash_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {            
            if(!mCurrentFlashInfo.HasValue)
                return;

            string destPath;
            bool copySuccess;

            int errorCount = 0;
            int successCount = 0;

            openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            openFileDialog1.FileName = "";
            openFileDialog1.Multiselect = true;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                Cursor oldCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                foreach (string fileName in openFileDialog1.FileNames)
                {
                    destPath = Path.Combine(mCurrentFlashInfo.Value.Image, Path.GetFileName(fileName));

                    copySuccess = true;
                    bool cancelOperation = false;
                    try
                    {
                        File.Copy(fileName, destPath, true);
                    }
                    catch (IOException exIO)
                    {
                        MessageBox.Show("Failed to copy " + fileName + " to the secure flash folder.\nDetails: " + exIO.Message
                       , mProgramName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        cancelOperation = true;
                        copySuccess = false;                          
                    }
                    catch (System.Exception ex)
                    {                        
                        copySuccess = false;
                        DialogResult result = MessageBox.Show("Failed to copy " + fileName + " to the secure flash folder:\n" + ex.Message
                            + "\n\nWould you like to try next file (No to cancel)?"
                            , mProgramName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                        // For other errors the user chooses: Yes goes on to the next file, No
                        // stops after counting this failure.
                        if (result == DialogResult.No) cancelOperation = true;
                    }

                    if (copySuccess == false)
                    {
                        errorCount++;
                        if (cancelOperation) break;
                    }
                    else
                    {
                        successCount++;
                    }
                }                

                Cursor.Current = oldCursor;
                // A summary appears only when at least one file copied. Example: 4 files, one
                // non-I/O failure answered Yes, gives "3 copied ok, but copy of 1 file(s) failed";
                // when all fail the error dialogs already said so.
                if (successCount > 0 && errorCount == 0)
                {
                    MessageBox.Show("All files copied successfully."
                        , mProgramName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (successCount > 0 && errorCount > 0)
                {
                    MessageBox.Show("Not all files copied successfully.\n" + successCount.ToString() + " copied ok, but copy of " + errorCount.ToString() + " file(s) failed"
                        , mProgramName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Copies a chosen folder, with its subfolders, into the image under the folder's own name;
        /// errors are only shown, and files copied before the error stay.
        /// </summary>
        private void linkFolderToFlash_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {            
            if(!mCurrentFlashInfo.HasValue)
                return;
            
            FolderBrowserDialog folderDialog = new FolderBrowserDialog();
            folderDialog.RootFolder = Environment.SpecialFolder.Desktop;
            folderDialog.Description = "Select the folder which should be copied to the secure flash folder";
            folderDialog.ShowNewFolderButton = false;
            if(folderDialog.ShowDialog() == DialogResult.OK)
            {
                string foldername = Path.GetFileName(folderDialog.SelectedPath);
                // Example: selecting E:\ gives an empty file name, and trimming "E:\" leaves "E",
                // so the target folder is "Drive E".
                if (foldername.Length == 0) // a drive root: copy it into a folder named after the drive
                    foldername = ("Drive " + folderDialog.SelectedPath.Trim('\\', '/', ':')).Trim();
                string targetDir = Path.Combine(mCurrentFlashInfo.Value.Image, foldername);

                try
                {
                    CopyDirectory(folderDialog.SelectedPath, targetDir);
                }
                catch (Exception exIO)
                {
                  MessageBox.Show("Error occured when copying the folder: \n" + exIO.Message, mProgramName);
                }
            }
        }

        /// <summary>
        /// Creates or removes the SendTo shortcut, then sets the checkbox from IsInSendTo so it
        /// shows what really happened. Assigning Checked raises this handler again only when the
        /// value differs, such as when no shortcut could be made, and that second run takes the
        /// removal path.
        /// </summary>
        private void checkShowSendTo_CheckedChanged(object sender, EventArgs e)
        {
            Cursor oldCursor= Cursor.Current;
            Cursor.Current= Cursors.WaitCursor;
            SetSendToItem(checkShowSendTo.Checked);
            checkShowSendTo.Checked = IsInSendTo();
            // Removing the shortcut on exit is offered only while it exists.
            if (checkShowSendTo.Checked)
                checkRemoveSendTo.Enabled = true;
            else
                checkRemoveSendTo.Enabled = false;
            FlashEncrypter.Properties.Settings.Default.Save();
            Cursor.Current = oldCursor;
        }

        /// <summary>
        /// Manages the SendTo shortcut to an image folder. With a connected flash it targets that
        /// flash's image, replacing a shortcut aimed elsewhere. With none connected it keeps any
        /// existing shortcut, or else points a new one at the first subfolder under the image root.
        /// With enable false it deletes the shortcut.
        /// </summary>
        void SetSendToItem(bool enable)
        {
            string shortcutName = "Secured flash folder.lnk";
            string shortcutPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.SendTo), shortcutName);

            if (enable)
            {
                //create sendTo item
                if (mCurrentFlashInfo.HasValue)
                {
                    string targetPath = mFlashManager.GetFlashImagePath(mCurrentFlashInfo.Value.flashName);
                    // Upper-cased so the comparison below ignores case; the saved target is
                    // upper-cased too.
                    targetPath = targetPath.ToUpper();
                    ShellShortcut shortcut = new ShellShortcut(shortcutPath);
                    if (File.Exists(shortcutPath))
                    {
                        if (targetPath != shortcut.Path.ToUpper())
                        {
                            //shortcut is valid, but not for current flash
                            File.Delete(shortcutPath);
                            // The file is gone now, so the recursive call takes the create branch
                            // below.
                            SetSendToItem(true);
                            return;
                        }
                        else
                        {
                            //shortcut exists and is correct
                            shortcut.Path = targetPath;
                            shortcut.Description = "Copy to secured folder on flash ("+mCurrentFlashInfo.Value.flashName+").";
                            shortcut.IconPath = Path.Combine(GetProgramPath(false), "folder.ico");
                            shortcut.Save();                            
                        }
                    }
                    else
                    {
                        //create shortcut
                        shortcut.Path = targetPath;
                        shortcut.Description = "Copy to secured folder on flash (" + mCurrentFlashInfo.Value.flashName + ").";
                        shortcut.IconPath = Path.Combine(GetProgramPath(false), "folder.ico");
                        shortcut.Save();
                    }
                }
                else
                {
                    // In this branch an existing shortcut is kept whatever its target.
                    if (File.Exists(shortcutPath)) return; //already exists, generic

                    //create generic shortcut to All FlashStorages
                    string targetPath = mFlashManager.GetFlashImagePath("");
                    string[] subDirs;
                    try
                    {
                        subDirs = Directory.GetDirectories(targetPath);
                    }
                    catch (Exception exIO)
                    {
                        mErrors.Report("Failed to get subfolders in " + targetPath + "; Reason: " + exIO.Message, "SetSendToItem");
                        // Failures are only logged; no shortcut is made, so the caller's
                        // IsInSendTo check reports false.
                        return;
                    }
                    // With no subfolders no shortcut is made either, with the same result for the
                    // checkbox.
                    if (subDirs.Length > 0)
                    {
                        //use first subfolder from All FlashStorages
                        targetPath = Path.Combine(targetPath, subDirs[0]);

                        ShellShortcut shortcut = new ShellShortcut(shortcutPath);
                        shortcut.Path = targetPath;
                        shortcut.Description = "Copy to secured folder on flash (" + subDirs[0] + ").";
                        shortcut.IconPath = Path.Combine(GetProgramPath(false), "folder.ico");
                        shortcut.Save();
                    }
                }
            }
            else
            {
                //delete sendTo item
                if (File.Exists(shortcutPath)) File.Delete(shortcutPath);
            }
        }

        /// <summary>
        /// Checks only that the SendTo shortcut file exists, not where it points.
        /// </summary>
        bool IsInSendTo()
        {
            string shortcutName = "Secured flash folder.lnk";
            string shortcutPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.SendTo), shortcutName);
            if (File.Exists(shortcutPath))
            {
                return true;
            }
            return false;
        }



        private void labelImagePath_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (mCurrentFlashInfo.HasValue)
            {
                Shell32.Shell objShellApp = new Shell32.ShellClass();
                objShellApp.Open(mCurrentFlashInfo.Value.Image);
            }
        }

        /// <summary>
        /// Explore opens the secured folder on the flash with the folder tree, while the link above
        /// opens the image folder.
        /// </summary>
        private void labelFolderPath_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (mCurrentFlashInfo.HasValue)
            {
                Shell32.Shell objShellApp = new Shell32.ShellClass();
                objShellApp.Explore(mCurrentFlashInfo.Value.path);
            }
        }

        private void checkRemoveSendTo_CheckedChanged(object sender, EventArgs e)
        {
            // Saves the application settings as soon as the option changes; the same holds for the
            // other checkbox handlers below.
            FlashEncrypter.Properties.Settings.Default.Save();
        }

        private void helpToolStripMenuHelp_Click(object sender, EventArgs e)
        {
            // Opens the help file set as helpProvider1's HelpNamespace.
            Help.ShowHelp(this, helpProvider1.HelpNamespace);
        }

        /// <summary>
        /// Opens the program's website in the default browser through the shell.
        /// </summary>
        private void checkForUpdatesToolStripMenuUpdates_Click(object sender, EventArgs e)
        {
            Shell32.Shell objShellApp = new Shell32.ShellClass();
            objShellApp.Open("http://www.flashsecurer.example");
        }

        private void aboutFlashEncrypterToolStripMenuAbout_Click(object sender, EventArgs e)
        {
            // The about box receives mExpireDate to display.
            AboutBox1 aboutBox = new AboutBox1(mExpireDate);
            aboutBox.ShowDialog(this);
        }

        private void toolStripSplitHelp_ButtonClick(object sender, EventArgs e)
        {
            helpToolStripMenuHelp_Click(sender, e);
        }

        private void toolStripMenuWebsite_Click(object sender, EventArgs e)
        {
            Shell32.Shell objShellApp = new Shell32.ShellClass();
            objShellApp.Open("http://www.flashsecurer.example");
        }

        /// <summary>
        /// The one tree view lists flashes or keys depending on mCurrentView; in the home and
        /// settings views a selection does nothing.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            switch(mCurrentView)
            {
                case Views.flashes:
                    OnFlashSelected(e.Node);
                    break;
                case Views.keys:
                    OnKeySelected(e.Node.Text);
                    break;
            }
        }

        /// <summary>
        /// Shows the selected flash's name, image path, key name and image size; a null node or a
        /// node without a Tag clears the labels.
        /// </summary>
        void OnFlashSelected(TreeNode node)
        {
            if (node != null && node.Tag != null)
            {
                // The Tag holds a boxed EncryptedFlashInfo, so the cast unboxes a copy.
                EncryptedFlashInfo flashInfo = (EncryptedFlashInfo)node.Tag;
                DrivesInfolabel.Text = flashInfo.flashName;
                DrivesPathlabel.Text = flashInfo.Image;
                DrivesPasswordlabel.Text = flashInfo.keyName;
                long size;
                // Scans the whole image folder for its total size, so the time this takes grows
                // with the image.
                mFlashManager.ScanFolderForInfo(flashInfo.Image, JDFlashManager.FolderScanModes.TotalSize, out size);
                DrivesSizelabel.Text = GetSizeString(size);
            }
            else
            {
                DrivesInfolabel.Text = "";
                DrivesPathlabel.Text = "";
                DrivesPasswordlabel.Text = "";
                DrivesSizelabel.Text = "";
            }
        }

        /// <summary>
        /// Formats a byte count with 1024-based units. Integer division truncates kilobytes, so
        /// 1536 gives "1 kB". MB and GB use float with one decimal in the current culture: 1572864
        /// gives "1.5 MB" and 5368709120 gives "5.0 GB".
        /// </summary>
        string GetSizeString(long size)
        {
            if (size < 1024)
            {
                return size.ToString() + " B";
            }
            else if (size < 1024 * 1024)
            {
                size /= 1024;
                return size.ToString() + " kB";
            }
            else if (size < 1024 * 1024 * 1024)
            {
                float fs = size / (1024 * 1024f);
                return fs.ToString("0.0") + " MB";
            }
            else
            {
                float fs = (size / (1024 * 1024 * 1024f));
                return fs.ToString("0.0") + " GB";
            }
        }

        /// <summary>
        /// Shows a key's note and saved date, clears both on null and shows an error text when
        /// GetPassword returns null.
        /// </summary>
        void OnKeySelected(string keyName)
        {
            if (keyName == null)
            {
                labelKeyInfo.Text = "";
                labelKeyDate.Text = "";
                return;
            }

            string keyNote;
            string keyPw = mKeyManager.GetPassword(keyName, out keyNote);

            if (keyPw == null)
            {
                labelKeyInfo.Text = "ERROR: password not found!";
                labelKeyDate.Text = "not available";
                return;
            }
            labelKeyInfo.Text = keyNote;
            DateTime date = mKeyManager.GetPasswordDate(keyName);
            labelKeyDate.Text = date.ToShortDateString() + " " + date.ToShortTimeString();
        }

        /// <summary>
        /// Changes only the note of the selected key: it reads the stored password and saves it
        /// back unchanged with the edited note, then refreshes the labels. An unreadable password
        /// stops the edit before the dialog opens.
        /// </summary>
        private void linkEditKeyHint_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (treeView1.SelectedNode != null)
            {
                string pwName = treeView1.SelectedNode.Text;
                string oldNote;
                string oldPw = mKeyManager.GetPassword(pwName, out oldNote);

                if (oldPw == null)
                {
                    MessageBox.Show("Cannot edit the note.\nUnable to read the password. Maybe you do not have sufficient permissions?"
                        , mProgramName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                FormTextInput pwForm = new FormTextInput();

                pwForm.Text = "New note for " + pwName;
                pwForm.Prompt = "Please enter the note for the password named \"" + pwName + "\"" 
                    + "\nClick OK when done to apply the change." 
                    + "\nClick Cancel to exit this window without changing the note.";
                pwForm.EditedText = oldNote;
                if (pwForm.ShowDialog(this) == DialogResult.OK)
                {
                    mKeyManager.SavePassword(pwName, oldPw, pwForm.EditedText);
                    OnKeySelected(pwName);
                }

            }
        }

        private void linkDeletePassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The tree holds key names only in the keys view, so deletion is ignored elsewhere.
            if (mCurrentView != Views.keys) return;
            if (treeView1.SelectedNode != null)
            {
                DialogResult deleteResult = MessageBox.Show(treeView1.SelectedNode.Text + "\nDo you really want to delete this password?"
                    + "\n\nIf the password is used for any encrypted folder you will have to enter the key manually every time to access this folder."
                    , mProgramName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (deleteResult == DialogResult.Yes)
                {
                    mKeyManager.DeletePassword(treeView1.SelectedNode.Text);
                    // Rebuilds the key list so the deleted name disappears.
                    DisplayKeys();
                }
            }
            else
            {
                MessageBox.Show("Please select the password you want to delete in the list on the left");
            }
        }

        private void linkChangePassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        /// <summary>
        /// Only tells the user that this function is not available.
        /// </summary>
        private void linkBackupPassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MessageBox.Show("Sorry, this function is not implemented yet.");
        }

        private void toolStripMenuAbout_Click(object sender, EventArgs e)
        {
            AboutBox1 aboutBox = new AboutBox1(mExpireDate);
            aboutBox.ShowDialog(this);
        }

        /// <summary>
        /// Hides the window on activation until toolStripMenuProgram_Click sets mDisplay, so the
        /// program can run in the tray; every activation also clears mReallyClose.
        /// </summary>
        private void Form1_Activated(object sender, EventArgs e)
        {
            if(mDisplay == false)
            {
                Visible = false;
            }
            mReallyClose = false;
        }

        /// <summary>
        /// Toggles between the easy and expert layouts and saves the choice.
        /// </summary>
        private void buttonMoreOptions_Click(object sender, EventArgs e)
        {            
            mFullGUI = !mFullGUI;            
            DisplayFullGUI(mFullGUI);
        }        

        /// <summary>
        /// Shows or hides the expert controls, switches the window height between 516 and 450 and
        /// the button texts. It stores the mode in the ExpertView setting and saves it.
        /// </summary>
        private void DisplayFullGUI(bool display)
        {
            groupBox3.Visible = display;
            
            labelAddInfo.Visible = display;
            toolStripLoadFlashs.Visible = display;
            toolStripLoadKeys.Visible = display;
            linkFilesToFlash.Visible = display;
            linkFolderToFlash.Visible = display;                        
            pictureBox1.Visible = display;
            pictureBox2.Visible = display;

            if (display)
            {
                buttonMoreOptions.Text = "Less options...";
                Size = new Size(560, 516);
                ExperttoolStripButton.Text = "Easy view";
            }
            else
            {
                buttonMoreOptions.Text = "More options...";
                Size = new Size(560, 450);                
                ExperttoolStripButton.Text = "Expert view";
            }
            FlashEncrypter.Properties.Settings.Default.ExpertView = display;
            FlashEncrypter.Properties.Settings.Default.Save();
        }

        private void ExploreFlashlinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Shell32.Shell objShellApp = new Shell32.ShellClass();
            objShellApp.Open(mCurrentFlashInfo.Value.Image);
        }

        private void UnpluglinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (mCurrentFlashInfo.HasValue)
            {
                EjectFlashDrive(mCurrentFlashInfo);
            }
        }

        /// <summary>
        /// Takes the drive root of the flash, such as E:\, and hands it to ThreadWork.DoWork on a
        /// new thread, so the window stays responsive during the eject.
        /// </summary>
        private void EjectFlashDrive(EncryptedFlashInfo? flashInfo)
        {
            string oldPath = Path.GetPathRoot(flashInfo.Value.path);

            Thread worker = new Thread(new ParameterizedThreadStart(ThreadWork.DoWork));
            worker.Start(oldPath);
        }

        /// <summary>
        /// Adds a new named password after two checks: an empty password is refused, and a name for
        /// which GetPassword already returns a value is refused. Save errors are shown and the list
        /// is not refreshed.
        /// </summary>
        private void AddPasswordlinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            FormPassword frmPw = new FormPassword(FormPassword.Mode.New);
            frmPw.PasswordHint = "";
            frmPw.PasswordName = "new password";
            frmPw.Prompt = "Enter the password and name for this password. Optionally you can also enter a note about the password.";
            frmPw.SavePassword = true;

            DialogResult result = frmPw.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                if (frmPw.Password.Length == 0)
                {
                    MessageBox.Show("The password cannot be empty."
                            , mProgramName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                //check if existent
                string pw = mKeyManager.GetPassword(frmPw.PasswordName);
                if(pw != null)
                {
                    MessageBox.Show("Password with name " + frmPw.PasswordName + " already exists. Please choose a different name."
                            , mProgramName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                //save password
                try
                {
                    mKeyManager.SavePassword(frmPw.PasswordName, frmPw.Password, frmPw.PasswordHint);
                    DisplayKeys();
                }
                catch (Exception exIO)
                {
                    MessageBox.Show("Failed to save the password. \nError: " + exIO.Message,
                            mProgramName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// The top of mViewStack is the current view, so at least two entries are needed to go
        /// back. Example: stack home, keys; Back moves keys to the forward stack and shows home.
        /// ShowView gets true here and false for forward moves.
        /// </summary>
        private void BacktoolStripButton_Click(object sender, EventArgs e)
        {
            if (mViewStack.Count > 1)
            {
                mForwardStack.Push(mViewStack.Pop());
                ShowView(mViewStack.Peek(), true);
            }
        }

        private void ForwardtoolStripButton_Click(object sender, EventArgs e)
        {
            if (mForwardStack.Count > 0)
                ShowView(mForwardStack.Pop(), false);
        }

        private void BacktoolStripButton_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// The toolbar button toggles the same layout as the More options button.
        /// </summary>
        private void ExperttoolStripButton_Click(object sender, EventArgs e)
        {
            buttonMoreOptions_Click(sender, e);
        }

        /// <summary>
        /// Passes null event args; the called handler does not read them.
        /// </summary>
        private void EjectpictureBox_Click(object sender, EventArgs e)
        {
            UnpluglinkLabel_LinkClicked(sender, null);
        }

        private void ExploreImagepictureBox_Click(object sender, EventArgs e)
        {
            ExploreFlashlinkLabel_LinkClicked(sender, null);
        }

        private void synchronizeNowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            buttonSynchronize_Click(sender, e);
        }

        /// <summary>
        /// Unmounts the connected flash's drive root only after OnDriveQueryUnmount returns true.
        /// </summary>
        private void DisconnectlinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (mCurrentFlashInfo.HasValue && OnDriveQueryUnmount())
                OnDriveUnmount(Path.GetPathRoot(mCurrentFlashInfo.Value.path));
        }

        private void notifyIcon1_BalloonTipShown(object sender, EventArgs e)
        {
            // Records when the last tray balloon appeared, in mLastBaloon.
            mLastBaloon = DateTime.Now;
        }

        private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // While checkBox1 is checked the auto-synchronize option cannot be changed.
            checkBoxAutoSynchronize.Enabled = !checkBox1.Checked;
            FlashEncrypter.Properties.Settings.Default.Save();
        }

        private void checkNoAutoWizard_CheckedChanged(object sender, EventArgs e)
        {
            FlashEncrypter.Properties.Settings.Default.Save();
        }

        private void checkBoxAutoSynchronize_CheckedChanged(object sender, EventArgs e)
        {
            FlashEncrypter.Properties.Settings.Default.Save();
        }

        private void checkKeepImage_CheckedChanged(object sender, EventArgs e)
        {
            FlashEncrypter.Properties.Settings.Default.Save();
        }

        private void Form1_Deactivate(object sender, EventArgs e)
        {
            // Drops the TopMost set in toolStripMenuProgram_Click so other windows can cover the
            // form again.
            TopMost = false;
        }

        /// <summary>
        /// The flash selected in the Drives view, null when none is
        /// </summary>
        EncryptedFlashInfo? GetSelectedFlash()
        {
            // No selection, or a node without a Tag, gives null; otherwise the Tag is unboxed to a
            // copy.
            if (treeView1.SelectedNode == null || treeView1.SelectedNode.Tag == null)
                return null;
            return (EncryptedFlashInfo)treeView1.SelectedNode.Tag;
        }

        /// <summary>
        /// Flashes count as the same when their flashName matches; other fields are not compared.
        /// </summary>
        bool IsFlashConnected(EncryptedFlashInfo flashInfo)
        {
            return mCurrentFlashInfo.HasValue && mCurrentFlashInfo.Value.flashName == flashInfo.flashName;
        }

        /// <summary>
        /// True when the flash selected in the Drives view is the connected one, else the user is told to connect it
        /// </summary>
        bool IsSelectedFlashConnected()
        {
            // The message is shown whenever the answer is false, so callers only need to return.
            EncryptedFlashInfo? flashInfo = GetSelectedFlash();
            if (flashInfo.HasValue && IsFlashConnected(flashInfo.Value))
                return true;
            MessageBox.Show("Please select the connected flash drive, or connect this flash drive first."
                , mProgramName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

        /// <summary>
        /// Opens the selected flash's image folder whether or not that flash is connected.
        /// </summary>
        private void OpenImagelinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            EncryptedFlashInfo? flashInfo = GetSelectedFlash();
            if (flashInfo.HasValue)
            {
                Shell32.Shell objShellApp = new Shell32.ShellClass();
                objShellApp.Open(flashInfo.Value.Image);
            }
        }

        /// <summary>
        /// Clears the selected flash's local image after confirmation, leaving the flash itself
        /// unchanged; nothing happens when no flash is selected or the answer is not Yes.
        /// </summary>
        private void DeleteImagelinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            EncryptedFlashInfo? flashInfo = GetSelectedFlash();
            // The || short-circuits, so with no selection the dialog is never shown and
            // flashInfo.Value is never read.
            if (!flashInfo.HasValue || MessageBox.Show("All files in the image " + flashInfo.Value.Image + " will be deleted from this computer.\n"
                + "The secured folder on the flash drive is not changed.\n\nClear the image now?"
                , mProgramName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            if (IsFlashConnected(flashInfo.Value))
            {
                //the cleared image must not be written to the flash
                fileSystemWatcher1.EnableRaisingEvents = false;
                mImageChanged = false;
                EncryptedFlashInfo connected = mCurrentFlashInfo.Value;
                connected.Status = FlashStatus.connected;
                mCurrentFlashInfo = connected;
            }
            mFlashManager.ClearImage(flashInfo.Value);
            // Refreshes the labels, so the shown size drops for the cleared image.
            OnFlashSelected(treeView1.SelectedNode);
        }

        private void linkLabelImageReadOnly_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            EncryptedFlashInfo? flashInfo = GetSelectedFlash();
            if (!flashInfo.HasValue)
                return;
            try
            {
                // XOR flips only the ReadOnly bit, so Directory|ReadOnly becomes Directory and the
                // reverse; the message reports the new state.
                FileAttributes attributes = File.GetAttributes(flashInfo.Value.Image) ^ FileAttributes.ReadOnly;
                File.SetAttributes(flashInfo.Value.Image, attributes);
                MessageBox.Show("The image folder " + flashInfo.Value.Image + " is now "
                    + ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly ? "read only." : "not read only."), mProgramName);
            }
            catch (Exception exIO)
            {
                MessageBox.Show("Failed to change the attributes of the image folder.\nError: " + exIO.Message
                    , mProgramName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void CopyPortablelinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The copy runs only when the selected flash is the connected one, and a false return
            // from CopyPortableProgram brings up the warning.
            if (IsSelectedFlashConnected() && !CopyPortableProgram(mCurrentFlashInfo.Value.path))
            {
                MessageBox.Show("Failed to copy the portable program to the flash drive.\nMore information is available in the errors log file."
                    , mProgramName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Removes protection from the connected flash after two confirmations, the second also
        /// choosing whether the encrypted data on the flash is deleted. It disconnects first, and
        /// proceeds only if the disconnect cleared mCurrentFlashInfo; then it removes the stored
        /// image info and redraws the drive list.
        /// </summary>
        private void DrivesRemoveSecuritylinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!IsSelectedFlashConnected())
                return;
            // Copied before the disconnect because the field is checked afterwards to see whether
            // the disconnect went through.
            EncryptedFlashInfo flashInfo = mCurrentFlashInfo.Value;
            if (MessageBox.Show("Do you really want to remove the security from the flash drive " + flashInfo.flashName + "?\n"
                + "Its secured folder " + flashInfo.path + " will no longer be decrypted and synchronized by " + mProgramName + "."
                , mProgramName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            DialogResult deleteData = MessageBox.Show("Would you like to delete the secured (encrypted) data on the flash drive too?\n\n"
                + "Yes to delete them, No to keep them on the flash drive, Cancel to keep the security."
                , mProgramName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (deleteData == DialogResult.Cancel)
                return;

            DisconnectlinkLabel_LinkClicked(sender, null);
            if (mCurrentFlashInfo.HasValue)
                return; //the user kept it connected
            // Yes in the second dialog also deletes the encrypted data; No keeps it on the flash.
            mFlashManager.UnsecureFlash(flashInfo, deleteData == DialogResult.Yes);
            mFlashManager.DeleteFlashImageInfo(flashInfo.flashName);
            DisplayFlashDrives();
        }
    }
}
