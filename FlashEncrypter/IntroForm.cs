/*
 * A modal welcome box showing the program name and a description, with one OK button and a check
 * box whose state the caller reads through DontDisplayNextTime after the dialog closes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace FlashEncrypter
{
    // Says what the program does; shown at start until the user asks not to see it again
    public class IntroForm : System.Windows.Forms.Form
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.DontShowcheckBox = new System.Windows.Forms.CheckBox();
            this.OKbutton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new System.Drawing.Point(16, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Welcome to " + Form1.mProgramName;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(392, 150);
            this.label2.TabIndex = 1;
            this.label2.Text = "Flash Securer keeps a folder on your USB flash drive encrypted, so that nobody " +
                "who finds the drive can read your files.\n\n" +
                "When you connect the flash drive, the secured folder is decrypted into an image: " +
                "a plain copy on this computer where you work with your files. Changes in the image " +
                "are encrypted and written back to the flash drive when you synchronize or disconnect it.\n\n" +
                "Insert a flash drive and a wizard will help you secure it. The passwords are kept on " +
                "this computer, encrypted, in the Passwords view.";
            // 
            // DontShowcheckBox
            // 
            this.DontShowcheckBox.AutoSize = true;
            this.DontShowcheckBox.Location = new System.Drawing.Point(19, 200);
            this.DontShowcheckBox.Name = "DontShowcheckBox";
            this.DontShowcheckBox.Size = new System.Drawing.Size(160, 17);
            this.DontShowcheckBox.TabIndex = 2;
            this.DontShowcheckBox.Text = "Don't show this next time";
            this.DontShowcheckBox.UseVisualStyleBackColor = true;
            // 
            // OKbutton
            // 
            this.OKbutton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKbutton.Location = new System.Drawing.Point(333, 196);
            this.OKbutton.Name = "OKbutton";
            this.OKbutton.Size = new System.Drawing.Size(75, 23);
            this.OKbutton.TabIndex = 3;
            this.OKbutton.Text = "OK";
            this.OKbutton.UseVisualStyleBackColor = true;
            // 
            // IntroForm
            // 
            this.AcceptButton = this.OKbutton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CancelButton = this.OKbutton;
            this.ClientSize = new System.Drawing.Size(420, 231);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.DontShowcheckBox);
            this.Controls.Add(this.OKbutton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IntroForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = Form1.mProgramName;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        private Label label1;
        private Label label2;
        private CheckBox DontShowcheckBox;
        /// <summary>
        /// Serves as both AcceptButton and CancelButton, so Enter and Esc each close the dialog
        /// with DialogResult.OK.
        /// </summary>
        private Button OKbutton;

        public IntroForm()
        {
            InitializeComponent();
        }

        public bool DontDisplayNextTime
        {
            // Reads the check box directly, so the value is still available after ShowDialog
            // returns, until the form is disposed.
            get { return DontShowcheckBox.Checked; }
        }
    }
}
