/*
 * Holds the state of the program's main window: constants for its log and folder names, two stacks
 * of Views next to mCurrentView, helper managers, and the many Windows Forms controls it owns. On
 * disposal, the components container is released before the base form. The device-change part
 * defines Win32 message and event codes and two broadcast header layouts. RegisterForDeviceChange
 * keeps at most one handle-based notification registration, stored in mDeviceNotifyHandle, and
 * replaces any earlier one on each call.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace FlashEncrypter
{
    public partial class Form1 : Form
    {
        
        /// <summary>
        /// Public constants can be read by other classes, and const values are compiled into each
        /// caller.
        /// </summary>
        public const string mProgramName = "Flash Securer";
        const string mChangesLog = "encrypt_changes.txt";
        const string mPortableFolder = "Flash Securer_portable_";
        public const string mErrorsLog = "errors.txt";

        public DateTime mExpireDate;

        private System.IO.FileSystemWatcher fileSystemWatcher1;

        /// <summary>
        /// Both stacks are created empty along with the form, so code can push and pop without
        /// checking for null.
        /// </summary>
        Stack<Views> mViewStack = new Stack<Views>();
        Stack<Views> mForwardStack = new Stack<Views>();
        string mKeysFolder;

        public JDErrorManager mErrors;
        bool mImageChanged;
        /// <summary>
        /// This is a nullable struct: it stays null until a value is assigned, so readers must
        /// check HasValue first.
        /// </summary>
        EncryptedFlashInfo? mCurrentFlashInfo;

        PasswordManager mKeyManager;
        JDFlashManager mFlashManager;
        string mImagesRoot;

        Views mCurrentView;

        bool mDisplay;
        bool mFullGUI;

        /// <summary>
        /// Zero means no device notification is registered. RegisterForDeviceChange sets and clears
        /// it, and a failed registration also leaves it zero, because the native call returns zero
        /// on failure.
        /// </summary>
        IntPtr mDeviceNotifyHandle;
        System.Windows.Forms.Label label1;
        System.Windows.Forms.ListBox listBox1;
        System.Windows.Forms.Button button1;

        FileStream mFileOnFlash;

        bool mRecurse;
		System.Windows.Forms.ToolStrip toolStrip1;
		System.Windows.Forms.ToolStripButton toolStripButtonSettings;
		System.Windows.Forms.Button buttonFromFlash;
		System.Windows.Forms.Button buttonWriteChg;
		System.Windows.Forms.Button buttonLoadPassword;
		System.Windows.Forms.Button buttonSavePassword;
		System.Windows.Forms.TextBox textBox1;
		System.Windows.Forms.TreeView treeView1;
		System.Windows.Forms.ToolStripButton toolStripLoadKeys;
        System.Windows.Forms.ImageList imageList1;
		System.Windows.Forms.Label labelKeyInfo;
		System.Windows.Forms.Label labelInfo;
		System.Windows.Forms.Label labelTasks;
		System.Windows.Forms.Panel panelKeysTasks;
        System.Windows.Forms.LinkLabel linkChangePassword;
        System.Windows.Forms.LinkLabel linkBackupPassword;
        System.Windows.Forms.LinkLabel linkDeletePassword;
        System.Windows.Forms.Panel panelKeysInfo;
        System.Windows.Forms.ToolStripButton toolStripLoadFlashs;
        System.Windows.Forms.Label label4;
        System.Windows.Forms.Label labelKeyDate;
        System.Windows.Forms.ToolStripButton toolStripButtonHome;
        System.Windows.Forms.Panel panelHome;
        System.Windows.Forms.Label labelMain;
		System.Windows.Forms.Panel panelSettings;
		System.Windows.Forms.LinkLabel linkFlashName;
		System.Windows.Forms.CheckBox checkAutoStart;
		System.Windows.Forms.Label labelUserName;
        System.Windows.Forms.Label label3;
        System.Windows.Forms.Label label2;
        System.Windows.Forms.Label label6;
		System.Windows.Forms.CheckBox checkKeepImage;
        System.Windows.Forms.GroupBox groupBox1;
        System.Windows.Forms.Label label7;
        System.Windows.Forms.RadioButton radioButton3;
        System.Windows.Forms.RadioButton radioButton2;
        System.Windows.Forms.RadioButton radioButton1;
        System.Windows.Forms.GroupBox groupBox2;
        System.Windows.Forms.Button buttonSynchronize;
		System.Windows.Forms.Label labelImageState;
        System.Windows.Forms.OpenFileDialog openFileDialog1;
        System.Windows.Forms.Button buttonChangeImagePath;
		System.Windows.Forms.TextBox textBoxImagePath;
		System.Windows.Forms.Label label8;
        System.Windows.Forms.NumericUpDown numericUpDown1;
        System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		System.Windows.Forms.NotifyIcon notifyIcon1;
		System.Windows.Forms.ContextMenuStrip contextMenuIcon;
		System.Windows.Forms.ToolStripMenuItem toolStripMenuWrite;
		System.Windows.Forms.ToolStripMenuItem toolStripMenuProgram;
		System.Windows.Forms.ToolStripMenuItem toolStripMenuAbout;
		System.Windows.Forms.ToolStripMenuItem toolStripMenuClose;
        System.Windows.Forms.GroupBox groupBox3;
		System.Windows.Forms.Label label9;
		System.Windows.Forms.LinkLabel linkFilesToFlash;
        System.Windows.Forms.Label label12;
		System.Windows.Forms.Label label11;
		System.Windows.Forms.Label labelLastSynchronized;
		System.Windows.Forms.Label labelAddInfo;
		System.Windows.Forms.LinkLabel linkFolderToFlash;
        System.Windows.Forms.PictureBox pictureBox1;
        System.Windows.Forms.PictureBox pictureBox2;
		System.Windows.Forms.CheckBox checkRemoveSendTo;
		System.Windows.Forms.CheckBox checkShowSendTo;
		System.Windows.Forms.LinkLabel labelFolderPath;
		System.Windows.Forms.LinkLabel labelImagePath;
        System.Windows.Forms.ToolStripSplitButton toolStripSplitHelp;
        System.Windows.Forms.ToolStripMenuItem helpToolStripMenuHelp;
        System.Windows.Forms.ToolStripMenuItem checkForUpdatesToolStripMenuUpdates;
        System.Windows.Forms.ToolStripMenuItem aboutFlashEncrypterToolStripMenuAbout;
        System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        System.Windows.Forms.ToolStripMenuItem toolStripMenuWebsite;
        System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		System.Windows.Forms.Label labelPassword;
		System.Windows.Forms.Label label10;
		System.Windows.Forms.Label label5;
		System.Windows.Forms.LinkLabel linkEditKeyHint;
        System.Windows.Forms.Button buttonMoreOptions;
		System.Windows.Forms.PictureBox ExploreImagepictureBox;
        System.Windows.Forms.LinkLabel ExploreFlashlinkLabel;
		System.Windows.Forms.PictureBox EjectpictureBox;
        System.Windows.Forms.LinkLabel UnpluglinkLabel;
        System.Windows.Forms.Label labelExploreImageinfo;
        System.Windows.Forms.LinkLabel AddPasswordlinkLabel;
		System.Windows.Forms.ToolStripButton BacktoolStripButton;
		System.Windows.Forms.ToolStripButton ForwardtoolStripButton;
		System.Windows.Forms.ToolStripButton ExperttoolStripButton;
        System.Windows.Forms.Panel panelFlashes;
        System.Windows.Forms.Panel panelDrivesInfo;
        System.Windows.Forms.Panel panelDrivesTasks;
        System.Windows.Forms.LinkLabel CopyPortablelinkLabel;
        System.Windows.Forms.LinkLabel DeleteImagelinkLabel;
        System.Windows.Forms.Label DrivesPathlabel;
		System.Windows.Forms.Label label16;
		System.Windows.Forms.Label DrivesInfolabel;
		System.Windows.Forms.Label label13;
        System.Windows.Forms.LinkLabel OpenImagelinkLabel;
		System.Windows.Forms.Label DrivesSizelabel;
		System.Windows.Forms.Label label18;
        System.Windows.Forms.LinkLabel DrivesRemoveSecuritylinkLabel;
		System.Windows.Forms.GroupBox InfoTextgroupBox;
		System.Windows.Forms.Label InfoTextlabel;
        System.Windows.Forms.PictureBox StatuspictureBox;
        System.ComponentModel.BackgroundWorker backgroundWorker1;
        System.Windows.Forms.CheckBox checkBoxAutoSynchronize;
		System.Windows.Forms.LinkLabel DisconnectlinkLabel;
        System.Windows.Forms.HelpProvider helpProvider1;
		System.Windows.Forms.LinkLabel linkLabelImageReadOnly;
		System.Windows.Forms.Label DrivesPasswordlabel;
		System.Windows.Forms.Label label14;
		System.Windows.Forms.CheckBox checkNoAutoWizard;
        System.Windows.Forms.ToolStripMenuItem synchronizeNowToolStripMenuItem;
        /// <summary>
        /// Marked private explicitly, which is the same access as the unmarked fields above, since
        /// class members default to private.
        /// </summary>
        private CheckBox checkBox1;

        #region Dispose el formulario
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing) {
			// components can be null when nothing was added to it, hence the check. base.Dispose
			// runs in every case so the form's own resources are released.
			if(disposing && components != null)
				components.Dispose ();
			base.Dispose (disposing);
		}
        #endregion

        #region Device notices
        /// <summary>
        /// Win32 message sent on hardware changes. Its wParam carries one of the DBT_ event codes
        /// below, and its lParam points to a broadcast header.
        /// </summary>
        const int WM_DEVICECHANGE = 0x0219;
        const int DBT_DEVICEARRIVAL = 0x8000;
        const int DBT_DEVICEQUERYREMOVE = 0x8001;
        const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        /// <summary>
        /// Device types found in a header's devicetype field: volume broadcasts come for
        /// drive-letter changes, and handle broadcasts come for handles registered through
        /// RegisterDeviceNotification.
        /// </summary>
        const int DBT_DEVTYP_VOLUME = 0x00000002;
        const int DBT_DEVTYP_HANDLE = 0x00000006;
        /// <summary>
        /// The value a window returns for a DBT_DEVICEQUERYREMOVE message to refuse the removal.
        /// </summary>
        const int BROADCAST_QUERY_DENY = 0x424D5144;

        /// <summary>
        /// Mirrors the Win32 DEV_BROADCAST_VOLUME layout, so field order and sizes must not change.
        /// dbcv_unitmask has one bit per drive letter, with bit 0 for A: a mask of 0x10 sets bit 4,
        /// which is E.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct DEV_BROADCAST_VOLUME
        {
            public int dbcv_size;
            public int dbcv_devicetype;
            public int dbcv_reserved;
            public int dbcv_unitmask;
            public short dbcv_flags;
        }

        /// <summary>
        /// Mirrors the Win32 DEV_BROADCAST_HANDLE layout. dbch_data marks the start of
        /// variable-length trailing data, so Marshal.SizeOf gives only the fixed part plus padding.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct DEV_BROADCAST_HANDLE
        {
            public int dbch_size;
            public int dbch_devicetype;
            public int dbch_reserved;
            public IntPtr dbch_handle;
            public IntPtr dbch_hdevnotify;
            public Guid dbch_eventguid;
            public int dbch_nameoffset;
            public byte dbch_data;
        }

        /// <summary>
        /// Registers the window for the device notices of the drive holding the open file,
        /// so that the query to remove it reaches WndProc; false unregisters.
        /// </summary>
        void RegisterForDeviceChange(bool register, SafeFileHandle handle)
        {
            // Any earlier registration is dropped first, so repeated calls never leave two
            // registrations alive, and a call with false only clears the current one.
            if (mDeviceNotifyHandle != IntPtr.Zero)
            {
                NativeMethods.UnregisterDeviceNotification(mDeviceNotifyHandle);
                mDeviceNotifyHandle = IntPtr.Zero;
            }
            if (!register)
                return;

            DEV_BROADCAST_HANDLE filter = new DEV_BROADCAST_HANDLE();
            // The header's size field tells the system how much of the structure to read, so it is
            // set from the marshaled size rather than left at zero.
            filter.dbch_size = Marshal.SizeOf(filter);
            filter.dbch_devicetype = DBT_DEVTYP_HANDLE;
            // DangerousGetHandle returns the raw handle without adding a reference, so the
            // registration refers to a file that the caller must keep open.
            filter.dbch_handle = handle.DangerousGetHandle();
            // The native call needs the filter in unmanaged memory. Passing false tells
            // StructureToPtr that the buffer holds no earlier structure to free.
            IntPtr buffer = Marshal.AllocHGlobal(filter.dbch_size);
            Marshal.StructureToPtr(filter, buffer, false);
            // Handle is this form's window handle, and flag 0 names a window as the recipient, so
            // notices arrive as WM_DEVICECHANGE messages. The result is stored even when it is
            // zero.
            mDeviceNotifyHandle = NativeMethods.RegisterDeviceNotification(Handle, buffer, 0);
            // The unmanaged copy is freed as soon as the call returns; the registration stays in
            // place until it is unregistered.
            Marshal.FreeHGlobal(buffer);
        }
        #endregion

        #region	Datos privados
        bool mSeedStored;
        bool mReallyClose;
        DateTime mLastBaloon;
        #endregion

        System.Windows.Forms.Button buttonMoreSynchronizeOptions;
        System.Windows.Forms.Label label19;
        System.Windows.Forms.Label label17;
        System.Windows.Forms.Label label15;
        System.Windows.Forms.LinkLabel linkSynchronizeSettings;
        System.Windows.Forms.LinkLabel labelPasswordName;
		System.Windows.Forms.Label labelImageInfo;
        System.Windows.Forms.Label label22;
        System.Windows.Forms.Label label21;
        System.Windows.Forms.Label label20;
		System.Windows.Forms.Label labelExploreFlash;
        System.Windows.Forms.Label label24;
        System.Windows.Forms.LinkLabel linkLabel1;
    }
}
