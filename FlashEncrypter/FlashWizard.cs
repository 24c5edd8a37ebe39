/*
 * Collects the settings for securing a flash drive, checks them when Secure is clicked, and writes
 * the drive's XML info file before closing with DialogResult.OK. The caller must set mKeyManager
 * before the form loads, because the Load handler fills the saved-password list from it and
 * OKbutton_Click reads a saved password from it. The results reach the caller only through the
 * public m-fields. The label, copy and transfer flags are assigned only after the file has been
 * written.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;

namespace FlashEncrypter
{
    // Secures a new flash drive: the user names it, chooses the secured folder on it and its
    // password; on OK the drive's info file is written, the caller does the rest.
    public class FlashWizard : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelIntro = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxFlashName = new System.Windows.Forms.TextBox();
            this.checkBoxSetLabel = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.labelDrive = new System.Windows.Forms.Label();
            this.textBoxFolder = new System.Windows.Forms.TextBox();
            this.groupBoxPassword = new System.Windows.Forms.GroupBox();
            this.radioNewPassword = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxKeyName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxKey = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxKeyHint = new System.Windows.Forms.TextBox();
            this.checkBoxSavePassword = new System.Windows.Forms.CheckBox();
            this.radioSavedPassword = new System.Windows.Forms.RadioButton();
            this.comboBoxSaved = new System.Windows.Forms.ComboBox();
            this.checkBoxCopyProgram = new System.Windows.Forms.CheckBox();
            this.checkBoxTransfer = new System.Windows.Forms.CheckBox();
            this.OKbutton = new System.Windows.Forms.Button();
            this.Cancelbutton = new System.Windows.Forms.Button();
            this.groupBoxPassword.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelIntro
            // 
            this.labelIntro.Location = new System.Drawing.Point(12, 9);
            this.labelIntro.Name = "labelIntro";
            this.labelIntro.Size = new System.Drawing.Size(436, 42);
            this.labelIntro.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Flash drive name:";
            // 
            // textBoxFlashName
            // 
            this.textBoxFlashName.Location = new System.Drawing.Point(130, 57);
            this.textBoxFlashName.Name = "textBoxFlashName";
            this.textBoxFlashName.Size = new System.Drawing.Size(318, 20);
            this.textBoxFlashName.TabIndex = 2;
            // 
            // checkBoxSetLabel
            // 
            this.checkBoxSetLabel.AutoSize = true;
            this.checkBoxSetLabel.Checked = true;
            this.checkBoxSetLabel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSetLabel.Location = new System.Drawing.Point(130, 81);
            this.checkBoxSetLabel.Name = "checkBoxSetLabel";
            this.checkBoxSetLabel.Size = new System.Drawing.Size(200, 17);
            this.checkBoxSetLabel.TabIndex = 3;
            this.checkBoxSetLabel.Text = "Write this name as the drive's label";
            this.checkBoxSetLabel.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 110);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Secured folder:";
            // 
            // labelDrive
            // 
            this.labelDrive.Location = new System.Drawing.Point(130, 110);
            this.labelDrive.Name = "labelDrive";
            this.labelDrive.Size = new System.Drawing.Size(40, 13);
            this.labelDrive.TabIndex = 5;
            // 
            // textBoxFolder
            // 
            this.textBoxFolder.Location = new System.Drawing.Point(170, 107);
            this.textBoxFolder.Name = "textBoxFolder";
            this.textBoxFolder.Size = new System.Drawing.Size(278, 20);
            this.textBoxFolder.TabIndex = 6;
            this.textBoxFolder.Text = "Secured";
            // 
            // groupBoxPassword
            // 
            this.groupBoxPassword.Controls.Add(this.radioNewPassword);
            this.groupBoxPassword.Controls.Add(this.label3);
            this.groupBoxPassword.Controls.Add(this.textBoxKeyName);
            this.groupBoxPassword.Controls.Add(this.label4);
            this.groupBoxPassword.Controls.Add(this.textBoxKey);
            this.groupBoxPassword.Controls.Add(this.label5);
            this.groupBoxPassword.Controls.Add(this.textBoxKeyHint);
            this.groupBoxPassword.Controls.Add(this.checkBoxSavePassword);
            this.groupBoxPassword.Controls.Add(this.radioSavedPassword);
            this.groupBoxPassword.Controls.Add(this.comboBoxSaved);
            this.groupBoxPassword.Location = new System.Drawing.Point(12, 138);
            this.groupBoxPassword.Name = "groupBoxPassword";
            this.groupBoxPassword.Size = new System.Drawing.Size(436, 200);
            this.groupBoxPassword.TabIndex = 7;
            this.groupBoxPassword.TabStop = false;
            this.groupBoxPassword.Text = "Password";
            // 
            // radioNewPassword
            // 
            this.radioNewPassword.AutoSize = true;
            this.radioNewPassword.Checked = true;
            this.radioNewPassword.Location = new System.Drawing.Point(10, 19);
            this.radioNewPassword.Name = "radioNewPassword";
            this.radioNewPassword.Size = new System.Drawing.Size(95, 17);
            this.radioNewPassword.TabIndex = 0;
            this.radioNewPassword.TabStop = true;
            this.radioNewPassword.Text = "New password";
            this.radioNewPassword.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(28, 45);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(38, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Name:";
            // 
            // textBoxKeyName
            // 
            this.textBoxKeyName.Location = new System.Drawing.Point(118, 42);
            this.textBoxKeyName.Name = "textBoxKeyName";
            this.textBoxKeyName.Size = new System.Drawing.Size(306, 20);
            this.textBoxKeyName.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(28, 71);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Password:";
            // 
            // textBoxKey
            // 
            this.textBoxKey.Location = new System.Drawing.Point(118, 68);
            this.textBoxKey.Name = "textBoxKey";
            this.textBoxKey.Size = new System.Drawing.Size(306, 20);
            this.textBoxKey.TabIndex = 4;
            this.textBoxKey.UseSystemPasswordChar = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(28, 97);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(33, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Note:";
            // 
            // textBoxKeyHint
            // 
            this.textBoxKeyHint.Location = new System.Drawing.Point(118, 94);
            this.textBoxKeyHint.Name = "textBoxKeyHint";
            this.textBoxKeyHint.Size = new System.Drawing.Size(306, 20);
            this.textBoxKeyHint.TabIndex = 6;
            // 
            // checkBoxSavePassword
            // 
            this.checkBoxSavePassword.AutoSize = true;
            this.checkBoxSavePassword.Checked = true;
            this.checkBoxSavePassword.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSavePassword.Location = new System.Drawing.Point(118, 120);
            this.checkBoxSavePassword.Name = "checkBoxSavePassword";
            this.checkBoxSavePassword.Size = new System.Drawing.Size(210, 17);
            this.checkBoxSavePassword.TabIndex = 7;
            this.checkBoxSavePassword.Text = "Save the password on this computer";
            this.checkBoxSavePassword.UseVisualStyleBackColor = true;
            // 
            // radioSavedPassword
            // 
            this.radioSavedPassword.AutoSize = true;
            this.radioSavedPassword.Location = new System.Drawing.Point(10, 148);
            this.radioSavedPassword.Name = "radioSavedPassword";
            this.radioSavedPassword.Size = new System.Drawing.Size(200, 17);
            this.radioSavedPassword.TabIndex = 8;
            this.radioSavedPassword.Text = "A password saved on this computer:";
            this.radioSavedPassword.UseVisualStyleBackColor = true;
            // 
            // comboBoxSaved
            // 
            this.comboBoxSaved.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSaved.Location = new System.Drawing.Point(118, 170);
            this.comboBoxSaved.Name = "comboBoxSaved";
            this.comboBoxSaved.Size = new System.Drawing.Size(306, 21);
            this.comboBoxSaved.TabIndex = 9;
            // 
            // checkBoxCopyProgram
            // 
            this.checkBoxCopyProgram.AutoSize = true;
            this.checkBoxCopyProgram.Location = new System.Drawing.Point(12, 348);
            this.checkBoxCopyProgram.Name = "checkBoxCopyProgram";
            this.checkBoxCopyProgram.Size = new System.Drawing.Size(260, 17);
            this.checkBoxCopyProgram.TabIndex = 8;
            this.checkBoxCopyProgram.Text = "Copy the portable program to the flash drive";
            this.checkBoxCopyProgram.UseVisualStyleBackColor = true;
            // 
            // checkBoxTransfer
            // 
            this.checkBoxTransfer.AutoSize = true;
            this.checkBoxTransfer.Location = new System.Drawing.Point(12, 371);
            this.checkBoxTransfer.Name = "checkBoxTransfer";
            this.checkBoxTransfer.Size = new System.Drawing.Size(420, 17);
            this.checkBoxTransfer.TabIndex = 9;
            this.checkBoxTransfer.Text = "Store the password on the flash drive (encrypted) to import it on my other computers";
            this.checkBoxTransfer.UseVisualStyleBackColor = true;
            // 
            // OKbutton
            // 
            this.OKbutton.Location = new System.Drawing.Point(292, 400);
            this.OKbutton.Name = "OKbutton";
            this.OKbutton.Size = new System.Drawing.Size(75, 23);
            this.OKbutton.TabIndex = 10;
            this.OKbutton.Text = "Secure";
            this.OKbutton.UseVisualStyleBackColor = true;
            this.OKbutton.Click += new System.EventHandler(this.OKbutton_Click);
            // 
            // Cancelbutton
            // 
            this.Cancelbutton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancelbutton.Location = new System.Drawing.Point(373, 400);
            this.Cancelbutton.Name = "Cancelbutton";
            this.Cancelbutton.Size = new System.Drawing.Size(75, 23);
            this.Cancelbutton.TabIndex = 11;
            this.Cancelbutton.Text = "Cancel";
            this.Cancelbutton.UseVisualStyleBackColor = true;
            // 
            // FlashWizard
            // 
            this.AcceptButton = this.OKbutton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancelbutton;
            this.ClientSize = new System.Drawing.Size(460, 435);
            this.Controls.Add(this.labelIntro);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxFlashName);
            this.Controls.Add(this.checkBoxSetLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelDrive);
            this.Controls.Add(this.textBoxFolder);
            this.Controls.Add(this.groupBoxPassword);
            this.Controls.Add(this.checkBoxCopyProgram);
            this.Controls.Add(this.checkBoxTransfer);
            this.Controls.Add(this.OKbutton);
            this.Controls.Add(this.Cancelbutton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FlashWizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Secure the flash drive";
            this.Load += new System.EventHandler(this.FlashWizard_Load);
            this.groupBoxPassword.ResumeLayout(false);
            this.groupBoxPassword.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        private Label labelIntro;
        private Label label1;
        private TextBox textBoxFlashName;
        private CheckBox checkBoxSetLabel;
        private Label label2;
        private Label labelDrive;
        private TextBox textBoxFolder;
        private GroupBox groupBoxPassword;
        private RadioButton radioNewPassword;
        private Label label3;
        private TextBox textBoxKeyName;
        private Label label4;
        private TextBox textBoxKey;
        private Label label5;
        private TextBox textBoxKeyHint;
        private CheckBox checkBoxSavePassword;
        private RadioButton radioSavedPassword;
        private ComboBox comboBoxSaved;
        private CheckBox checkBoxCopyProgram;
        private CheckBox checkBoxTransfer;
        private Button OKbutton;
        private Button Cancelbutton;

        /// <summary>
        /// Drive root passed to the constructor; it prefixes the secured path and is the root that
        /// path must keep.
        /// </summary>
        private string mDrive;

        /// <summary>
        /// Must be assigned before the form is shown, since FlashWizard_Load dereferences it.
        /// </summary>
        public PasswordManager mKeyManager;

        public string mFlashName;
        public bool mSetLabel;
        public string mEncryptedPath;
        public string mKeyName;
        public string mKey;
        public string mKeyHint;
        public bool mSavePassword;
        public bool mCopyProgram;
        public bool mSaveTransferData;

        public FlashWizard(string drive)
        {
            InitializeComponent();
            mDrive = drive;
            labelIntro.Text = "This wizard secures a folder on the flash drive " + drive + ". Its files are kept encrypted there, "
                + "and on this computer you work with their plain copy, the image.";
            textBoxFlashName.Text = Form1.GetVolumeLabel(drive);
            labelDrive.Text = drive;
        }

        private void FlashWizard_Load(object sender, EventArgs e)
        {
            comboBoxSaved.Items.AddRange(mKeyManager.GetPasswordNames());
            // With an empty list the saved-password choice stays disabled, so the user cannot pick
            // it and OK reads the typed fields.
            radioSavedPassword.Enabled = comboBoxSaved.Items.Count > 0;
            if (comboBoxSaved.Items.Count > 0)
                comboBoxSaved.SelectedIndex = 0;
        }

        private void OKbutton_Click(object sender, EventArgs e)
        {
            mFlashName = textBoxFlashName.Text.Trim();
            mEncryptedPath = Path.Combine(mDrive, textBoxFolder.Text.Trim());
            // Only a newly typed password can be saved; one taken from the saved list is not saved
            // again.
            mSavePassword = radioNewPassword.Checked && checkBoxSavePassword.Checked;
            if (radioNewPassword.Checked)
            {
                mKeyName = textBoxKeyName.Text.Trim();
                mKey = textBoxKey.Text;
                mKeyHint = textBoxKeyHint.Text;
            }
            else
            {
                mKeyName = (string)comboBoxSaved.SelectedItem;
                mKey = mKeyManager.GetPassword(mKeyName, out mKeyHint);
            }

            // The names are trimmed but the password is not, so a password made of spaces passes
            // while a name made of spaces fails.
            if (mFlashName.Length == 0 || mKeyName.Length == 0 || mKey.Length == 0)
            {
                MessageBox.Show("Please enter the name of the flash drive, the name of the password and the password.",
                    Form1.mProgramName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // the name is the image's folder name, inside the images root
            if (mFlashName != Path.GetFileName(mFlashName) || mFlashName.Trim('.').Length == 0)
            {
                // Reached when the name holds a separator, e.g. "a\b" gives GetFileName "b", or
                // when it is only dots, such as "..", which Trim('.') empties.
                MessageBox.Show("Please enter a name of the flash drive that can be a folder name.",
                    Form1.mProgramName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Example with drive "E:\": folder "Secured" gives "E:\Secured", trimmed length 10
            // against the root's 2, so it passes. An empty folder gives "E:\" (2 against 2) and is
            // refused. A rooted entry like "C:\x" replaces the drive in Path.Combine and fails the
            // case-insensitive root compare.
            string root = Path.GetPathRoot(mEncryptedPath);
            if (string.Compare(root, mDrive, true) != 0
                || mEncryptedPath.TrimEnd(Path.DirectorySeparatorChar).Length <= root.TrimEnd(Path.DirectorySeparatorChar).Length)
            {
                MessageBox.Show("Please choose a folder below the root of the flash drive " + mDrive + ".",
                    Form1.mProgramName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                // If the write throws, the dialog stays open with its entries kept, and the caller
                // gets no OK.
                WriteFlashInfo(mDrive, mEncryptedPath, mKeyName, mKeyHint, mFlashName);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to write the information file on the flash drive.\nError: " + ex.Message,
                    Form1.mProgramName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            mSetLabel = checkBoxSetLabel.Checked;
            mCopyProgram = checkBoxCopyProgram.Checked;
            mSaveTransferData = checkBoxTransfer.Checked;
            // The Secure button has no DialogResult of its own, so a failed check keeps the form
            // open; setting DialogResult here closes it.
            DialogResult = DialogResult.OK;
        }

        // writes the drive's info file, which JDFlashManager.IsDriveEncrypted reads
        public static void WriteFlashInfo(string drive, string securedPath, string keyName, string keyHint, string flashName)
        {
            // Creates or overwrites the file at the drive root, writing one folder element with
            // path, key, hint and name. The using block closes the file even when a write throws.
            using (XmlTextWriter writer = new XmlTextWriter(Path.Combine(drive, JDFlashManager.EncrypterDataXml), Encoding.UTF8))
            {
                writer.Formatting = Formatting.Indented;
                writer.WriteStartElement("EncrypterData");
                writer.WriteStartElement("folder");
                writer.WriteElementString("path", securedPath);
                writer.WriteElementString("key", keyName);
                writer.WriteElementString("hint", keyHint);
                writer.WriteElementString("name", flashName);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }
    }
}
