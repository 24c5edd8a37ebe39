/*
 * Handles flash drive arrival, removal requests and removal. It keeps a file system watcher on the
 * local image folder and copies files between the encrypted folder on the flash drive and that
 * image. WndProc turns device-change messages into calls to OnDriveMount, OnDriveQueryUnmount and
 * OnDriveUnmount, and a removal request can be refused when unwritten image changes exist and the
 * user cancels. Watcher events set mImageChanged and the imagechanged status, and
 * SynchronizeFlashImage clears them when it completes a copy in either direction; that method also
 * gets the password, loops on retry prompts and records the outcome in the passed
 * EncryptedFlashInfo. mCurrentFlashInfo is the shared state read by the home panel, the status
 * controls and the tray icon, while ShowView switches between the home, drives, passwords and
 * settings panels and keeps a bounded history stack.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using Microsoft.Win32;
using FlashEncrypter.Properties;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Security.Principal;

namespace FlashEncrypter
{
     public partial class Form1 : Form
    {          
        #region Events

        #region OnDrive
        /// <summary>
        /// Runs when a volume disappears. When a flash is current, any other drive is ignored by
        /// comparing its root case-insensitively with the root of the flash's secured path, so
        /// "e:\" matches a path under "E:\". With no current flash the reset below still runs.
        /// </summary>
        private void OnDriveUnmount(string drive)
        {
            if (mCurrentFlashInfo != null)
            {
                if (string.Compare(System.IO.Path.GetPathRoot(mCurrentFlashInfo.Value.path), drive, true) != 0)
                    return;
            }

            // Unless KeepImage is set, the user may clear the local image of the removed flash;
            // the prompt is skipped when no flash is current.
            if (!Settings.Default.KeepImage && mCurrentFlashInfo != null)
            {
                if (MessageBox.Show("The contents of the image folder " + mCurrentFlashInfo.Value.Image + "\n" +
                    "will now be deleted. Ok to delete?", mProgramName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) 
                    == System.Windows.Forms.DialogResult.Yes)
                {
                    // The watcher is stopped first so that the deletions made by ClearImage do not
                    // reach OnFilesChanged and mark the just-cleared image as changed.
                    if (fileSystemWatcher1.EnableRaisingEvents)
                        fileSystemWatcher1.EnableRaisingEvents = false;

                    mFlashManager.ClearImage(mCurrentFlashInfo.Value);
                }
            }

            // Shared state is reset: no current flash, no pending changes, no watching.
            // UpdateFlashInfo then shows the disconnected layout.
            mCurrentFlashInfo = null;
            mImageChanged = false;
            fileSystemWatcher1.EnableRaisingEvents = false;
            UpdateFlashInfo();

            // With DeleteSendTo set, the Send To entry is removed while no flash is connected.
            if (Settings.Default.DeleteSendTo && IsInSendTo())
                SetSendToItem(false);


            // Device notifications are unregistered and the file held open on the flash is
            // released, since the drive is gone.
            RegisterForDeviceChange(false, null);
            if (mFileOnFlash != null)
                mFileOnFlash.Dispose();
            mFileOnFlash = null;
        }

        /// <summary>
        /// Answers a request to remove a device; returning false makes WndProc deny the removal. A
        /// prompt or an automatic write happens only when the image has pending changes, a flash is
        /// current and ManualSynchronize is off.
        /// </summary>
        private bool OnDriveQueryUnmount()
        {

            // Defaults to true, so removal is allowed whenever nothing is waiting to be written.
            bool bCloseFile = true;
            if (mImageChanged && mCurrentFlashInfo != null
                && !Settings.Default.ManualSynchronize)
            {

                System.Windows.Forms.DialogResult dlgRes;
                // AutoSynchronize acts as an implicit Yes without showing the dialog. Otherwise
                // the user picks Yes (write now), No (remove without writing) or Cancel (keep the
                // drive).
                if (Settings.Default.AutoSynchronize)
                    dlgRes = System.Windows.Forms.DialogResult.Yes;
                else
                    dlgRes = MessageBox.Show("There are some files waiting to be writen to flash drive.\n" +
                    "Would you like to write them now?\n" +
                    "Click Cancel to abort the flash removal",
                                              "Changes not written to flash yet",
                                              MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dlgRes == System.Windows.Forms.DialogResult.Yes)
                {
                    // mCurrentFlashInfo is a nullable struct, so its Value is a copy that cannot
                    // be passed by ref. It is copied to a local, written to flash with messages
                    // suppressed, and stored back so the new status survives.
                    var flashInfo = mCurrentFlashInfo.Value;
                    SynchronizeFlashImage(ref flashInfo, true, SynchronizeMode.IfDifferent, false);
                    mCurrentFlashInfo = flashInfo;
                }

                // Only Cancel vetoes the removal; No lets removal continue with the changes left
                // in the image.
                if (dlgRes == System.Windows.Forms.DialogResult.Cancel)
                    bCloseFile = false;
            }

            // mFileOnFlash is closed and released before the removal goes ahead; when the removal
            // is vetoed it stays open.
            if (bCloseFile)
            {
                if (mFileOnFlash != null)
                {
                    mFileOnFlash.Close();
                    mFileOnFlash.Dispose();
                    mFileOnFlash = null;
                }
            }

            return bCloseFile;
        }

        /// <summary>
        /// Every watcher event comes here, so any create, delete, change or rename in the image
        /// marks it changed.
        /// </summary>
        void OnFilesChanged()
        {
            mImageChanged = true;
            // Value returns a copy of the struct, so the status is set on a local and written back
            // before the status controls are refreshed.
            if (mCurrentFlashInfo != null)
            {
                EncryptedFlashInfo e = mCurrentFlashInfo.Value;
                e.Status = FlashStatus.imagechanged;
                mCurrentFlashInfo = e;
                UpdateSynchronStatus();
            }

            // The tray icon is shown and its balloon tip is raised for 8 seconds when no earlier
            // balloon time is recorded, or when more than 5 minutes have passed since mLastBaloon.
            // Within those 5 minutes further changes stay silent.
            notifyIcon1.Visible = true;
            if (mLastBaloon != DateTime.MinValue)
            {
                TimeSpan min1 = new TimeSpan(0, 5, 0);

                if ((DateTime.Now - mLastBaloon) > min1)
                    notifyIcon1.ShowBalloonTip(8000);
            }
            else
                notifyIcon1.ShowBalloonTip(8000);
        }

        /// <summary>
        /// Returns the password saved under keyName, or else asks the user for it. notSaved is true
        /// whenever nothing was saved, even if the dialog is cancelled; in that case the result is
        /// null, which callers treat as an unknown password.
        /// </summary>
        private string GetPassword(string keyName, string flashName, string keyHint, out bool notSaved)
        {
            notSaved = false;
            FormPassword fp = null;
            string pass = mKeyManager.GetPassword(keyName);
            if (pass == null)
            {
                notSaved = true;
                fp = new FormPassword(FormPassword.Mode.Enter);
                fp.PasswordHint = keyHint;               
                fp.PasswordName = keyName;
                fp.Prompt = "Password for flash drive '" + flashName + "' is not saved on this computer. Please enter the password to access the secured data.\n" +
                            "There is name of the password and its note below.";
                // The dialog starts with saving turned off, so a password typed here is not stored
                // by default.
                fp.SavePassword = false;
                if (fp.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    pass = fp.Password;
                fp.Dispose();
            }
            
            return pass;
        }

        /// <summary>
        /// Copies between the encrypted folder on the flash (info.path) and the local image
        /// (info.Image): toFlash writes the image to flash, otherwise the flash is decrypted into
        /// the image. The outcome goes into info.Status. The return value is the updated-file count
        /// from the copy, 1 when a user-chosen action ran instead, and 0 or the partial count after
        /// an abort or failure.
        /// </summary>
        private int SynchronizeFlashImage(ref EncryptedFlashInfo info, bool toFlash, SynchronizeMode mode, bool supressMsg)
        {
            // Status starts as unknown, so an early exit with no later assignment leaves the flash
            // shown as unknown.
            info.Status = FlashStatus.unknown;

            int res = 0;
            Cursor prevCurr = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // 1. Check if we can synch 
            if (!System.IO.Directory.Exists(info.path))
            {
                // A missing secured folder ends the call at once with status unknown and result 0,
                // after the cursor is restored.
                info.Status = FlashStatus.unknown;
                Cursor.Current = prevCurr;
                MessageBox.Show("The secured folder path is not valid.\n" +
                                 "Path is: " + info.path + "\n" +
                                 "It is possible the flash drive was already removed or the information file on the flash drive is corrupted.\n" +
                                 "In that case you can un-secure the drive in Expert view and configure it again.",
                                 mProgramName);
                return res;
            }

            // A missing image folder is recreated for this flash name. CreateImageFolder reports
            // the folder it used, and info.Image is switched to it when the paths differ, ignoring
            // case.
            if (!System.IO.Directory.Exists(info.Image))
            {
                string oldPath;
                CreateImageFolder(info.flashName, out oldPath);
                if (string.Compare(oldPath, info.Image, true) != 0)
                    info.Image = oldPath;
            }

            long nFound;
            // This guard applies only to a flash-to-image IfDifferent copy that is not nested.
            // mRecurse is raised while DoSelectedSynchroAction runs, so calls of this method made
            // during that action skip the check.
            if (!mRecurse && mode == SynchronizeMode.IfDifferent && !toFlash)
            {
                // this is from flash to image, lets check if image contains 'new' files 
                // and also if this synchro is worth it if there were deletions (password is necessary)
                mFlashManager.ScanFolderForInfo(info.Image, JDFlashManager.FolderScanModes.ArchiveAttribAny, out nFound);
                if (nFound > 0)
                {
                    FormSynchronize fs = new FormSynchronize();
                    fs.FlashName = info.flashName;
                    fs.FlashPath = info.path;
                    fs.ImagePath = info.Image;
                    fs.SelectedAction = FormSynchronize.Action.Nothing;
                    fs.Description = "";
                    // do we have the key ?
                    DialogResult dlgRes;
                    // Without a saved password the two-way action cannot run. The user is warned
                    // and may cancel, which sets status connected and returns 0, or continue with
                    // FlashToImage preselected.
                    if (mKeyManager.GetPassword(info.keyName) == null)
                    {
                        dlgRes = MessageBox.Show("The image has changed since the flash drive was last connected.\n" +
                            "Because the password for this flash drive is not stored on this computer, it is not possible to perform Synchronization.\n\n" +
                            "If you update the image from flash now, changes in image will be lost.\n" +
                            "If you write the image to flash first, any changes on flash will be lost.\n\n\n" +
                            "Recommendations: If there are no changes on the flash and you want to \nupdate it with the changes from image, select \"Image to Flash\".\n" +
                            "If it is OK to overwrite the changes in image, select \"Flash to Image\".\n\n" +
                            "Click OK to proceed to select an action, click Cancel to abort the operation now.", mProgramName, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);

                        if (dlgRes == DialogResult.Cancel)
                        {
                            info.Status = FlashStatus.connected;
                            Cursor.Current = prevCurr;
                            fs.Dispose();
                            return 0;
                        }
                        fs.SelectedAction = FormSynchronize.Action.FlashToImage;
                        fs.Description = "The image has changed since the flash drive was last connected but Synchronize action is not available. " +
                            "If there are no changes on the flash and you want to update it with the changes from image, select \"Image to Flash\"." +
                            "\"Flash to Image\" will overwrite the changes in image.";
                    }
                    // end of checking password and showing form
                    if (fs.Description.Length == 0)
                        fs.Description = "The image has changed since the flash drive was last connected.\n" +
                    "It is recommended to perform \"Synchronize\" action now so that the changes in image are not overwritten.";

                    // Synchronize is preselected only when nothing was chosen above, that is, when
                    // the password is saved.
                    if (fs.SelectedAction == FormSynchronize.Action.Nothing)
                        fs.SelectedAction = FormSynchronize.Action.Synchronize;

                    // OK runs the chosen action with the recursion guard raised, then reloads info
                    // from mCurrentFlashInfo, where the action leaves its result, and restarts
                    // watching the image; the method then returns 1. Closing the dialog any other
                    // way sets status connected and returns 0.
                    if (fs.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        mRecurse = true;
                        Cursor.Current = prevCurr;
                        DoSelectedSynchroAction(fs.SelectedAction);
                        fs.Dispose();
                        info = mCurrentFlashInfo.Value;
                        mRecurse = false;
                        fileSystemWatcher1.Path = info.Image;
                        fileSystemWatcher1.EnableRaisingEvents = true;
                        return 1;
                    }
                    else
                    {
                        info.Status = FlashStatus.connected;
                        Cursor.Current = prevCurr;
                        fs.Dispose();
                        return 0;
                    }                   
                }
            }
            // 2. do the synchro
            mRecurse = false;
            // src is always the flash folder and dst always the image, in both directions; the
            // image-to-flash copy below swaps their roles in the call.
            string src = info.path; // flash
            string dst = info.Image; // image
            string pass;
            bool bAskedForPass;
            bool bRetryPassword;
            int nErrors = 0;
            // Remembers whether the image was being watched, so the flash-to-image failure paths
            // can restore the watcher after it is turned off below.
            bool watching = fileSystemWatcher1.EnableRaisingEvents; // restored when flash-to-image fails
            // The outer loop repeats only when a typed password was rejected and the user chose to
            // try again. The inner while loops repeat only for the out-of-space retry.
            do // repeat while the user wants to enter the password again
            {
                bRetryPassword = false;
                // if pass is not saved then it is read here
                pass = GetPassword(info.keyName, info.flashName, info.keyHint, out bAskedForPass);
                // No password, as after a cancelled prompt, ends with status nopassword and the
                // current res, which is 0 at this point.
                if (pass == null)
                {
                    info.Status = FlashStatus.nopassword;
                    MessageBox.Show("The encrypted files on this flash drive will not be accessible because the password is unknown.", "Flash Securer - " + info.flashName);
                    Cursor.Current = prevCurr;
                    fileSystemWatcher1.EnableRaisingEvents = watching;
                    return res;
                }

                // A typed password cannot be combined with Synchronize mode; this case is reported
                // and raised as an exception rather than returned.
                if (bAskedForPass && mode == SynchronizeMode.Synchronize) 
                {
                    // Synch not possible because we don't know the password and don't have the source file
                    string msg = "Internal error - SynchronizeFlashImage called without password but with synchronize option.";
                    mErrors.Report(msg, "SynchronizeFlashImage");
                    throw new Exception(msg);
                }

                // When the password had to be typed and the copy goes to flash, mode is forced to
                // Always.
                if(bAskedForPass)
                    if (toFlash) // source  = image
                        mode = SynchronizeMode.Always;

                // Writing to flash needs only the password at this point; the copy itself runs
                // after the loop.
                if (toFlash)
                    break;

                // toImage
                fileSystemWatcher1.EnableRaisingEvents = false;

                while (true) // loop until synchronize is done or error reported
                {
                    res = 0;
                    nErrors = 0;
                    try
                    {
                        // The source is every file in the flash folder. res and nErrors are passed
                        // by ref and reset before each attempt, so a retry counts from zero.
                        mFlashManager.wSynchronizeFolder(Path.Combine(src, "*.*"), dst, pass, false, ref nErrors, ref res, mode);
                        Cursor.Current = prevCurr;
                    }
                    catch (SynchronizeFailedException ksf)
                    {
                        // An invalid key is handled by where the password came from. A typed one
                        // may be re-entered (break leaves the inner loop with bRetryPassword set);
                        // a saved one is reported as wrong and the method ends with
                        // errorsSynchronized.
                        if (ksf.Reason == SynchronizeFailedException.Reasons.InvalidKey)
                        {
                            if (bAskedForPass)
                            {
                                if (MessageBox.Show("The password you entered is not valid.\n" +
                                                     "Would you like to try to enter the password again?",
                                                     mProgramName,
                                                     MessageBoxButtons.YesNo,
                                                     MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                                {
                                    bRetryPassword = true;
                                    break;
                                }

                                info.Status = FlashStatus.errorsSynchronized;
                                Cursor.Current = prevCurr;
                                fileSystemWatcher1.EnableRaisingEvents = watching;
                                return res;
                            }

                            MessageBox.Show("The password \"" + info.keyName + "\" saved on this computer is not valid for this flash drive.\n" +
                                "Please delete the password in the Passwords window (Expert view) and save the correct password with the same name.",
                                mProgramName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                            info.Status = FlashStatus.errorsSynchronized;
                            Cursor.Current = prevCurr;
                            fileSystemWatcher1.EnableRaisingEvents = watching;
                            return res;
                        }
                        else if (ksf.Reason == SynchronizeFailedException.Reasons.OutOfFreeSpace)
                        {
                            // Yes runs the copy again through continue after the user frees space;
                            // No ends with errorsSynchronized.
                            if (MessageBox.Show("There is not enough space on the target drive.\n" +
                                                    "Please free some space on the drive and click Yes, or click No to cancel.\n\n" +
                                                    "Try again?",
                                                    mProgramName,
                                                    MessageBoxButtons.YesNo,
                                                    MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                                continue;

                            info.Status = FlashStatus.errorsSynchronized;
                            Cursor.Current = prevCurr;
                            fileSystemWatcher1.EnableRaisingEvents = watching;
                            return res;
                        }
                        else
                        {
                            MessageBox.Show("Synchronization failed for unknown reason.", mProgramName);
                            info.Status = FlashStatus.errorsSynchronized;
                            Cursor.Current = prevCurr;
                            fileSystemWatcher1.EnableRaisingEvents = watching;
                            return res;
                        }
                    } // on synch err

                    // Reached only after a copy that threw no exception.
                    break;
                } // while(true)
            } while (bRetryPassword);

            // After a flash-to-image copy, the deletion pass runs on the image against the flash
            // folder unless mode is Synchronize. The watcher is then pointed at the image and
            // enabled.
            if (!toFlash)
            {
                // toImage
                if (mode != SynchronizeMode.Synchronize) // if synchronize then do not delete in image
                    mFlashManager.wDeleteInSynchronizedFolder(Path.Combine(dst, "*.*"), src);

                fileSystemWatcher1.Path = dst;
                fileSystemWatcher1.EnableRaisingEvents = true;
            }
            else
            {
                // toFlash
                while (true) // loop until synchronize is done or error reported
                {
                    res = 0;
                    nErrors = 0;
                    try
                    {
                        // Here the image files are the source and the flash folder is the target,
                        // and the flag argument is true.
                        mFlashManager.wSynchronizeFolder(Path.Combine(dst, "*.*"), src, pass, true, ref nErrors, ref res, mode);
                        Cursor.Current = prevCurr;
                    }
                    catch (SynchronizeFailedException ksf)
                    {
                        if (ksf.Reason == SynchronizeFailedException.Reasons.OutOfFreeSpace)
                        {
                            if (MessageBox.Show("There is not enough space on the target drive. (" + Path.GetPathRoot(src) + ").\n" +
                                                    "Please free some space on the drive and click Yes, or click No to cancel.\n\n" +
                                                    "Try again?",
                                                    mProgramName,
                                                    MessageBoxButtons.YesNo,
                                                    MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                                continue;

                            info.Status = FlashStatus.errorsSynchronized;
                            Cursor.Current = prevCurr;
                            return res;
                        }
                        else
                        {
                            MessageBox.Show("Synchronization failed for unknown reason.", mProgramName);
                            info.Status = FlashStatus.errorsSynchronized;
                            Cursor.Current = prevCurr;
                            return res;
                        }
                    } // on synch err

                    break;
                } // while(true)

                // Same deletion rule as above, but on the flash folder, checked against the image.
                if (mode != SynchronizeMode.Synchronize) // if synchronize then do not delete on flash
                    mFlashManager.wDeleteInSynchronizedFolder(Path.Combine(src, "*.*"), dst);
            }

            const string msgToimage = "from flash to image";
            const string msgToFlash = "from image to flash";
            string currentmsg;
            if (toFlash)
                currentmsg = msgToFlash;
            else
                currentmsg = msgToimage;
            // Any reported errors give errorsSynchronized and a warning with the last logged error
            // unless supressMsg is set. The success message is also hidden when AutoSynchronize is
            // on, and only an error-free run records lastSynchronization.
            if (nErrors > 0)
            {
                info.Status = FlashStatus.errorsSynchronized;
                if (!supressMsg)
                    MessageBox.Show("Synchronization " + currentmsg + " done but with error(s)!\n" + nErrors + " error(s) occured.\n" +
                                    "Last error reported: " + mErrors.LastError,
                                     mProgramName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                info.Status = FlashStatus.synchronized;
                info.lastSynchronization = DateTime.Now;
                if (!Settings.Default.AutoSynchronize && !supressMsg)
                {
                    MessageBox.Show("Synchronization " + currentmsg + " finished sucessfully!\n " + res.ToString() + " file(s) updated.",
                                    mProgramName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }

            // Pending changes are cleared after a completed copy, including one that finished with
            // errors.
            mImageChanged = false;

            // A hidden form is shown and activated so the new status is visible.
            if (!this.Visible)
            {
                Visible = true;
                Activate();
            }
            return res;
        }

        #region File Watcher
        /// <summary>
        /// Like the other three watcher events, this one only calls OnFilesChanged; the event
        /// arguments are not used.
        /// </summary>
        private void fileSystemWatcher1_Created(object sender, FileSystemEventArgs e)
        {
            OnFilesChanged();
        }

        private void fileSystemWatcher1_Deleted(object sender, FileSystemEventArgs e)
        {
            OnFilesChanged();
        }

        private void fileSystemWatcher1_Changed(object sender, FileSystemEventArgs e)
        {
            OnFilesChanged();
        }

        private void fileSystemWatcher1_Renamed(object sender, RenamedEventArgs e)
        {
            OnFilesChanged();
        }
        #endregion

        /// <summary>
        /// Lists candidate drive roots: ready removable drives other than A:\, then roots from the
        /// semicolon-separated "locals" value under a key of the current user's registry. Returns
        /// whether any were found; when none are, driveNames is an empty array, not null.
        /// </summary>
        private bool IsFlashDriveConnected(out string[] driveNames)
        {
            ArrayList drives = new ArrayList();
            System.IO.DriveInfo[] info = System.IO.DriveInfo.GetDrives();

            foreach (DriveInfo i in info)
            {
                if (i.Name.ToUpper() != "A:\\" && i.DriveType == DriveType.Removable && i.IsReady)
                    drives.Add(i.Name);
            }

            string locals = "";
            // find locals
            try
            {
                RegistryKey rk = Registry.CurrentUser;
                // CreateSubKey opens the key or creates it when missing. Any registry exception is
                // swallowed and leaves locals empty.
                rk = rk.CreateSubKey("Software\\ZenviVan\\FlashSecurer");
                if (rk != null)
                {
                    object oLocals = rk.GetValue("locals");
                    rk.Close();
                    if (oLocals != null)
                        locals = (string)oLocals;
                }
                rk = null;
            }
            catch (Exception)
            {
            }
            if (locals.Length > 0)
            {
                string[] localDrives = locals.Split(';');
                // Only plain drive roots are accepted. "D:\" equals its own path root and ends
                // with the separator, while "D:" (no separator), "D:\data" (not a root) and the
                // empty pieces from ";;" are skipped.
                foreach (string localDrive in localDrives)
                    if (localDrive.Length > 0 && localDrive == Path.GetPathRoot(localDrive) && localDrive.EndsWith(Path.DirectorySeparatorChar.ToString())) // a drive root such as c:\
                        drives.Add(localDrive);
            }

            // The ArrayList entries are copied into a string array in the order found, with
            // removable drives first.
            if (drives.Count > 0)
            {
                driveNames = new string[drives.Count];
                for (int i = 0; i < drives.Count; i++)
                    driveNames[i] = (string)drives[i];
                return true;
            }

            driveNames = new string[0];
            return false;
        }



        #endregion

        #endregion

        #region GUI controls

        private void button1_Click(object sender, EventArgs e)
        {          
        }

        #region Drive

        /// <summary>
        /// Handles WM_DEVICECHANGE before the base window procedure. Arrival and removal of a
        /// volume map its unit mask to a drive root such as "E:\", and a removal query is checked
        /// against OnDriveQueryUnmount.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Listen for operating system messages.
            if (m.Msg == WM_DEVICECHANGE)
            {
                switch (m.WParam.ToInt32())
                {
                    case DBT_DEVICEARRIVAL:
                        // The broadcast header starts with a 4-byte size field, so the device type
                        // is read at offset 4 before the buffer is cast to the volume structure.
                        int devType = Marshal.ReadInt32(m.LParam, 4);                      

                        if (devType == DBT_DEVTYP_VOLUME)
                        {
                            DEV_BROADCAST_VOLUME vol = (DEV_BROADCAST_VOLUME)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_VOLUME));
                            char cDrive = DriveMaskToLetter(vol.dbcv_unitmask);
                            OnDriveMount(cDrive + ":\\");
                        }

                        break;
                    case DBT_DEVICEQUERYREMOVE:
                        devType = Marshal.ReadInt32(m.LParam, 4);
                        // Removal queries are acted on only when they arrive as handle
                        // notifications. A refusal sets the deny result and returns without
                        // calling base.WndProc.
                        if (devType == DBT_DEVTYP_HANDLE)
                        {
                            if (OnDriveQueryUnmount())
                            {

                            }
                            else
                            {
                                m.Result = new IntPtr(BROADCAST_QUERY_DENY);
                                return;
                            }
                        }

                        break;
                    case DBT_DEVICEREMOVECOMPLETE:
                        devType = Marshal.ReadInt32(m.LParam, 4);
                        if (devType == DBT_DEVTYP_VOLUME)
                        {
                            devType = Marshal.ReadInt32(m.LParam, 4);
                            if (devType == DBT_DEVTYP_VOLUME)
                            {
                                DEV_BROADCAST_VOLUME vol = (DEV_BROADCAST_VOLUME)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_VOLUME));
                                char cDrive = DriveMaskToLetter(vol.dbcv_unitmask);
                                OnDriveUnmount(cDrive + ":\\");
                            }

                        }
                        break;
                    default:
                        break;
                }
            } // if (m.Msg == WM_DEVICECHANGE)

            // Always call base WndProc in the end
            base.WndProc(ref m);
        }

        /// <summary>
        /// Converts the unit mask of a volume to its drive letter ('?' if out of range)
        /// </summary>
        public static char DriveMaskToLetter(int mask)
        {
            char letter;
            string drives = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            // index of the highest set bit
            int cnt = 0;
            // Counts how often the mask can be halved before reaching zero, which gives the index
            // of the highest set bit. For 16 (bit 4), rest goes 8, 4, 2, 1, 0, so cnt is 4 and the
            // letter is 'E'. Masks of 1 and 0 both give 'A'; with several bits set only the
            // highest counts, and a bit at index 26 or above gives '?'.
            int rest = mask / 2;
            while (rest != 0)
            {
                rest = rest / 2;
                cnt++;
            }

            if (cnt < drives.Length)
                letter = drives[cnt];
            else
                letter = '?';

            return letter;
        }

        #endregion

        /// <summary>
        /// Settings are saved on every close attempt. A user close without mReallyClose is
        /// cancelled and the form is hidden, leaving the program in the tray; other close reasons,
        /// such as shutdown, and closes with mReallyClose set go on to OnAppExit.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            Settings.Default.Save();

            if (!mReallyClose && e.CloseReason == CloseReason.UserClosing)
            {
                if (Settings.Default.InfoAboutClose)
                {
                    DialogResult dlgRes = MessageBox.Show("Flash Securer will continue running in the background to monitor for insertion of flash drives.\n" +
                                                        "You can access it through the icon in the tray (next to the clock).\n\n" +
                                                        "If you want to completely close this program please right-click the tray icon \n" +
                                                        "and choose \"Close\" from the menu.\n\n" +
                                                        "Note: click No now if you do not want to receive this message again.",
                                                        mProgramName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);

                    // No turns this notice off for good by saving InfoAboutClose as false.
                    if (dlgRes == System.Windows.Forms.DialogResult.No)
                    {
                        Settings.Default.InfoAboutClose = false;
                        Settings.Default.Save();
                    }

                }

                e.Cancel = true;
                this.Visible = false;
                return;

            }

            e.Cancel = false;
            OnAppExit();
        }

        private void toolStripButtonSettings_Click(object sender, EventArgs e)
        {
            ShowView(Views.settings, false);
        }

        private void toolStripButtonAbout_Click(object sender, EventArgs e)
        {
            MessageBox.Show("About box");
        }

        #region test of encryption functions

        /// <summary>
        /// Converts the passed in string into a byte array
        /// </summary>
        public static Byte[] StrToByteArray(string str)
        {
            // UnicodeEncoding is UTF-16 little-endian and GetBytes adds no byte order mark, so
            // "AB" becomes 4 bytes.
            System.Text.UnicodeEncoding converter = new System.Text.UnicodeEncoding();
            return converter.GetBytes(str);
        }

        /// <summary>
        /// Converts the passed in BYTE array into a string
        /// </summary>
        static public string ByteToStr(Byte[] buffer)
        {
            // Decodes the whole buffer by passing its full length as the byte count.
            return Form1.ByteToStr(buffer, buffer.Length);
        }

        /// <summary>
        /// Converts the passed in BYTE array into a string
        /// </summary>
        static public string ByteToStr(Byte[] buffer, int nCount)
        {
            System.Text.UnicodeEncoding converter = new System.Text.UnicodeEncoding();
            // nCount is a byte count taken from the start of buffer. Every two bytes make one
            // character, so 4 bytes give 2 characters.
            char[] chara = converter.GetChars(buffer, 0, nCount);
            string str = "";
            foreach (char c in chara)
                str += c;

            return str;
        }

        private void buttonToFlash_Click(object sender, EventArgs e)
        {
        }

        private void buttonFromFlash_Click(object sender, EventArgs e)
        {

            mFlashManager.CopyFromFlash(@"E:\Temp\Flash\a_sifrovany.txt", @"E:\Temp\Flash\a_desifrovany.txt", "pokus");
        }

        private void buttonWriteChg_Click(object sender, EventArgs e)
        {
        }

        private void buttonSavePassword_Click(object sender, EventArgs e)
        {
            mKeyManager.SavePassword("klíč 1", textBox1.Text, "testovací nápověda");
        }

        private void buttonLoadPassword_Click(object sender, EventArgs e)
        {
            string pass = mKeyManager.GetPassword("pokus");
            MessageBox.Show(pass);
        }
        #endregion

        #region Left menu handling

        /// <summary>
        /// Hides every panel and clears every toolbar check, then shows the requested view, checks
        /// its button and updates mCurrentView. With dontStack false the view is pushed on
        /// mViewStack. The Back button is enabled only when the stack holds more than one entry,
        /// and Forward only when mForwardStack has entries.
        /// </summary>
        public void ShowView(Views view, bool dontStack)
        {
            treeView1.Visible = false;
            panelKeysInfo.Visible = false;
            panelKeysTasks.Visible = false;
            panelFlashes.Visible = false;
            labelInfo.Visible = false;
            labelTasks.Visible = false;
            panelHome.Visible = false;
            panelSettings.Visible = false;
            InfoTextgroupBox.Visible = false;
            toolStripButtonSettings.Checked = false;
            toolStripButtonHome.Checked = false;
            toolStripLoadKeys.Checked = false;
            toolStripLoadFlashs.Checked = false;

            switch (view)
            {
                case Views.home:
                    DisplayHome();
                    mCurrentView = Views.home;
                    toolStripButtonHome.Checked = true;
                    break;
      
                case Views.flashes:
                    mCurrentView = Views.flashes;
                    DisplayFlashDrives();
                    toolStripLoadFlashs.Checked = true;
                    break;

                case Views.keys:
                    mCurrentView = Views.keys;
                    DisplayKeys();
                    toolStripLoadKeys.Checked = true;
                    break;

                case Views.settings:
                    DisplaySettings();
                    mCurrentView = Views.settings;
                    toolStripButtonSettings.Checked = true;
                    break;
            } // end switch

            if (!dontStack)
            {
                // ToArray lists the stack from top to bottom, so pushing vArr[8] down to vArr[0]
                // rebuilds it with the 9 newest views in their original order and drops the rest.
                // The push below brings the count back to 10.
                if (mViewStack.Count >= 10) // limit to 10 items
                {
                    Views[] vArr = mViewStack.ToArray();
                    mViewStack.Clear();
                    for (int i = 0; i < 9; i++)
                        mViewStack.Push(vArr[8 - i]);
                }

                mViewStack.Push(view);
            }

            if (mViewStack.Count > 1)
                BacktoolStripButton.Enabled = true;
            else
                BacktoolStripButton.Enabled = false;
            if (mForwardStack.Count > 0)
                ForwardtoolStripButton.Enabled = true;
            else
                ForwardtoolStripButton.Enabled = false;
        }
        #endregion

        #region Display-Update left side items

        /// <summary>
        /// Shows the settings panel and brings the controls in line with the actual state: the
        /// autostart box is read from the system, and the Send To entry is added or removed to
        /// match ShowSendTo.
        /// </summary>
        private void DisplaySettings()
        {          
            panelSettings.Visible = true;
            panelSettings.BringToFront();           
            labelMain.Text = "Settings";          
            checkAutoStart.Checked = IsProgramAutoStart();
            bool bSent = IsInSendTo();
            if (Settings.Default.ShowSendTo && !bSent)
                SetSendToItem(true);

            if (!Settings.Default.ShowSendTo && bSent)
                SetSendToItem(false);

            // The remove option applies only while the Send To box is checked.
            if (checkShowSendTo.Checked)
                checkRemoveSendTo.Enabled = true;
            else
                checkRemoveSendTo.Enabled = false;
                       
            // With ManualSynchronize on, the removal handler skips AutoSynchronize entirely, so
            // its box is disabled.
            checkBoxAutoSynchronize.Enabled = !Settings.Default.ManualSynchronize;
        }

        private void DisplayHome()
        {
            panelHome.Visible = true; // must be before updateFlashinfo
            panelHome.BringToFront();          
            labelMain.Text = "Secure data transfer";

            UpdateFlashInfo();
        }

        /// <summary>
        /// Fills the home panel and tray texts from mCurrentFlashInfo. With no flash it clears
        /// them, disables the eject menu item and shows the disconnected icon.
        /// </summary>
        private void UpdateFlashInfo()
        {
            if (mCurrentFlashInfo != null)
            {
                EnableBasicFlashControls(true);
                linkFlashName.Text = mCurrentFlashInfo.Value.flashName;
                UpdateSynchronStatus();
                notifyIcon1.Text = "Flash Securer - " + mCurrentFlashInfo.Value.flashName + " connected";

                // The last synchronization time is shown only for statuses other than connected,
                // nopassword, errorsSynchronized and unknown, such as synchronized or
                // imagechanged; otherwise it reads "unknown".
                if (mCurrentFlashInfo.Value.Status != FlashStatus.connected &&
                    mCurrentFlashInfo.Value.Status != FlashStatus.nopassword &&
                    mCurrentFlashInfo.Value.Status != FlashStatus.errorsSynchronized &&
                    mCurrentFlashInfo.Value.Status != FlashStatus.unknown)
                    labelLastSynchronized.Text = mCurrentFlashInfo.Value.lastSynchronization.ToShortDateString()
                                                 + " " + mCurrentFlashInfo.Value.lastSynchronization.ToShortTimeString();
                else
                    labelLastSynchronized.Text = "unknown";
                labelImagePath.Text = mCurrentFlashInfo.Value.Image;
                labelFolderPath.Text = mCurrentFlashInfo.Value.path;
                // An empty keyName means no password name is recorded for this flash, and it is
                // shown as "not saved".
                if (mCurrentFlashInfo.Value.keyName.Length == 0)
                    labelPassword.Text = "not saved";
                else
                    labelPassword.Text = mCurrentFlashInfo.Value.keyName;
                // The first tray menu item is the eject entry, and it is named after the current
                // flash.
                contextMenuIcon.Items[0].Text = "Eject '" + mCurrentFlashInfo.Value.flashName + "'";
                contextMenuIcon.Items[0].Enabled = true; 
                
            }
            else
            {
                EnableBasicFlashControls(false);
                linkFlashName.Text = "No flash drive connected";
                buttonSynchronize.Text = "Connect now";
                labelImageState.Text = "Insert your flash drive to start a Wizard which will help you configure it for secure data transfer " + 
                    "or click the link above to scan for flash drives which are already connected.";
                notifyIcon1.Text = "Flash Securer - " + linkFlashName.Text;
                labelLastSynchronized.Text = "";
                labelImagePath.Text = "";
                labelFolderPath.Text = "";
                labelPassword.Text = "";
                contextMenuIcon.Items[0].Text = "Eject the flash drive";
                contextMenuIcon.Items[0].Enabled = false;
                StatuspictureBox.Image = Resources.noconnected;
            }
        }

        private void toolStripLoadKeys_Click(object sender, EventArgs e)
        {
            ShowView(Views.keys, false);
        }

        /// <summary>
        /// Lists the saved password names; each node is keyed and labelled by its name and uses
        /// image 0. The first node is selected when any exist. With none, the hint link is hidden
        /// and OnKeySelected(null) clears the details.
        /// </summary>
        private void DisplayKeys()
        {          
            treeView1.Nodes.Clear();
            treeView1.ShowLines = false;
            treeView1.ShowPlusMinus = false;
            treeView1.ShowRootLines = false;
            string[] names = mKeyManager.GetPasswordNames();
            foreach (string name in names)
            {
                treeView1.Nodes.Add(name, name, 0, 0);            
            }

            treeView1.Visible = true;
            if (treeView1.Nodes.Count > 0)
            {
                treeView1.SelectedNode = treeView1.Nodes[0];
                linkEditKeyHint.Visible = true;               
            }
            else
            {
                linkEditKeyHint.Visible = false;
                OnKeySelected(null);
            }

            panelKeysInfo.Visible = true;   
            panelKeysTasks.Visible = true;
            labelInfo.Visible = true;
            labelTasks.Visible = true;
            labelMain.Text = "Passwords";
            InfoTextgroupBox.Visible = true;
            DisplayInfoText("Passwords", "Here you can view and edit passwords which you have saved on this computer. ");
        }

        private void DisplayInfoText(string title, string text)
        {
            InfoTextgroupBox.Text = title;
            InfoTextlabel.Text = text;
        }

        private void toolStripLoadFlashs_Click(object sender, EventArgs e)
        {
            ShowView(Views.flashes, false);
        }
     
        /// <summary>
        /// Lists flash images; each node uses image 1 and carries its EncryptedFlashInfo in Tag for
        /// later use. The first node is selected when any exist.
        /// </summary>
        private void DisplayFlashDrives()
        {          
            treeView1.Nodes.Clear();
            treeView1.ShowLines = false;
            treeView1.ShowPlusMinus = false;
            treeView1.ShowRootLines = false;

            EncryptedFlashInfo[] flashInfos = mFlashManager.GetFlashImages();
            foreach (EncryptedFlashInfo fi in flashInfos)
            {
                var node = new TreeNode(fi.flashName);
                node.ImageIndex = 1;
                node.SelectedImageIndex = 1;
                node.Tag = fi;
                treeView1.Nodes.Add(node);
            }
         
            treeView1.Visible = true;
            labelInfo.Visible = true;
            labelTasks.Visible = true;
            labelMain.Text = "Flash drives";
            panelFlashes.Visible = true;
            InfoTextgroupBox.Visible = true;
            DisplayInfoText("Flash Drives and Images", "Here you can view and edit the images of secured folders and also perform some additional tasks with flash drives. ");

            if(treeView1.Nodes.Count > 0)
                treeView1.SelectedNode = treeView1.Nodes[0];
        }
         
        /// <summary>
        /// Updates the synchronization status controls. The current flash info must be set before the call.
        /// </summary>
        private void UpdateSynchronStatus()
        {   
            // Each status sets the state text, the Synchronize button and the status icon; values
            // outside the listed cases are shown like unknown.
            switch (mCurrentFlashInfo.Value.Status)
            {
                case FlashStatus.unknown:
                    labelImageState.Text = "Status unknown";
                    buttonSynchronize.Visible = false;
                    StatuspictureBox.Image = Resources.noconnected;
                    break;
                case FlashStatus.connected:
                    labelImageState.Text = "Flash drive was connected but not synchronized with image. "+
                        "Click the Synchronize Now button before adding files or folders to the secure flash folder.";
                    buttonSynchronize.Visible = true;
                    StatuspictureBox.Image = Resources.connected;
                    break;
                case FlashStatus.nopassword:
                    labelImageState.Text = "Flash drive was not synchronized because the password is unknown. Click Synchronize button to enter the password and synchronize now.";
                    buttonSynchronize.Visible = true;
                    StatuspictureBox.Image = Resources.noconnected;
                    break;
                case FlashStatus.imagechanged:
                    labelImageState.Text = "Some files need to be written to the flash drive";
                    buttonSynchronize.Visible = true;
                    StatuspictureBox.Image = Resources.changed;
                    break;
                case FlashStatus.synchronized:
                    labelImageState.Text = "Flash drive is up-to-date";
                    buttonSynchronize.Visible = false;
                    StatuspictureBox.Image = Resources.synchronized;
                    break;
                case FlashStatus.errorsSynchronized:
                    labelImageState.Text = "Attempt to synchronize the Flash drive failed. Some or all files in the image may be out of date.";
                    buttonSynchronize.Visible = true;
                    StatuspictureBox.Image = Resources.errors;
                    break;
                default:
                    labelImageState.Text = "Status unknown";
                    buttonSynchronize.Visible = false;
                    StatuspictureBox.Image = Resources.noconnected;
                    break;
            }
            buttonSynchronize.Visible = true;
            buttonSynchronize.Text = "Synchronize now";           
            labelImageState.Visible = true;
        }

        /// <summary>
        /// Shows or hides the explore, unplug, disconnect, eject and options controls together, so
        /// they appear only while a flash is current.
        /// </summary>
        private void EnableBasicFlashControls(bool enabled)
        {
            ExploreFlashlinkLabel.Visible = enabled;
            ExploreImagepictureBox.Visible = enabled;
            UnpluglinkLabel.Visible = enabled;
            DisconnectlinkLabel.Visible = enabled;
            EjectpictureBox.Visible = enabled;            
            labelExploreImageinfo.Visible = enabled;
            buttonMoreOptions.Visible = enabled;
        }
        #endregion

        #endregion

        #region Settings control events
        private void toolStripButtonHome_Click(object sender, EventArgs e)
        {
            ShowView(Views.home, false);
        }

        /// <summary>
        /// Applies the checkbox to the autostart setting and reads it back, so the box shows what
        /// actually took effect. If the read-back differs, assigning Checked raises this handler
        /// again with that value.
        /// </summary>
        private void checkAutoStart_CheckedChanged(object sender, EventArgs e)
        {
            Cursor prevCur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            SetProgramAutoStart(checkAutoStart.Checked);
            checkAutoStart.Checked = IsProgramAutoStart();
            Cursor.Current = prevCur;
        }
        #endregion

    } // end of class form

}//end of namespace
