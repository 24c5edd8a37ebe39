/*
 * Shows a flash drive's name, secured folder and image path, and lets the user pick one
 * synchronization Action. The caller fills the display properties and may preselect SelectedAction
 * before ShowDialog, then reads SelectedAction after OK. The dialog copies nothing itself. Each
 * Action maps to one radio button through mActionButtons.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace FlashEncrypter
{
    // Lets the user choose how the secured folder on the flash and its image are synchronized
    public class FormSynchronize : System.Windows.Forms.Form
    {
        /// <summary>
        /// The member order matters: SelectedAction converts between an Action and an index into
        /// mActionButtons.
        /// </summary>
        public enum Action { Nothing, FlashToImage, ImageToFlash, IfDifferentFlashToImage, IfDifferentImageToFlash, Synchronize }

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
            this.labelDescription = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labelFlashName = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelFlashPath = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelImagePath = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioNothing = new System.Windows.Forms.RadioButton();
            this.radioFlashToImage = new System.Windows.Forms.RadioButton();
            this.radioImageToFlash = new System.Windows.Forms.RadioButton();
            this.radioIfDifferentFlashToImage = new System.Windows.Forms.RadioButton();
            this.radioIfDifferentImageToFlash = new System.Windows.Forms.RadioButton();
            this.radioSynchronize = new System.Windows.Forms.RadioButton();
            this.OKbutton = new System.Windows.Forms.Button();
            this.Cancelbutton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelDescription
            // 
            this.labelDescription.Location = new System.Drawing.Point(12, 9);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(416, 56);
            this.labelDescription.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 72);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Flash drive:";
            // 
            // labelFlashName
            // 
            this.labelFlashName.AutoSize = true;
            this.labelFlashName.Location = new System.Drawing.Point(110, 72);
            this.labelFlashName.Name = "labelFlashName";
            this.labelFlashName.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 92);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Secured folder:";
            // 
            // labelFlashPath
            // 
            this.labelFlashPath.AutoSize = true;
            this.labelFlashPath.Location = new System.Drawing.Point(110, 92);
            this.labelFlashPath.Name = "labelFlashPath";
            this.labelFlashPath.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 112);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(39, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Image:";
            // 
            // labelImagePath
            // 
            this.labelImagePath.AutoSize = true;
            this.labelImagePath.Location = new System.Drawing.Point(110, 112);
            this.labelImagePath.Name = "labelImagePath";
            this.labelImagePath.TabIndex = 6;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioNothing);
            this.groupBox1.Controls.Add(this.radioFlashToImage);
            this.groupBox1.Controls.Add(this.radioImageToFlash);
            this.groupBox1.Controls.Add(this.radioIfDifferentFlashToImage);
            this.groupBox1.Controls.Add(this.radioIfDifferentImageToFlash);
            this.groupBox1.Controls.Add(this.radioSynchronize);
            this.groupBox1.Location = new System.Drawing.Point(12, 136);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(416, 168);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Action";
            // 
            // radioNothing
            // 
            this.radioNothing.AutoSize = true;
            this.radioNothing.Location = new System.Drawing.Point(12, 20);
            this.radioNothing.Name = "radioNothing";
            this.radioNothing.TabIndex = 0;
            this.radioNothing.Text = "Do nothing now";
            // 
            // radioFlashToImage
            // 
            this.radioFlashToImage.AutoSize = true;
            this.radioFlashToImage.Location = new System.Drawing.Point(12, 44);
            this.radioFlashToImage.Name = "radioFlashToImage";
            this.radioFlashToImage.TabIndex = 1;
            this.radioFlashToImage.Text = "Flash-To-Image: replace the image with the secured folder";
            // 
            // radioImageToFlash
            // 
            this.radioImageToFlash.AutoSize = true;
            this.radioImageToFlash.Location = new System.Drawing.Point(12, 68);
            this.radioImageToFlash.Name = "radioImageToFlash";
            this.radioImageToFlash.TabIndex = 2;
            this.radioImageToFlash.Text = "Image-To-Flash: replace the secured folder with the image";
            // 
            // radioIfDifferentFlashToImage
            // 
            this.radioIfDifferentFlashToImage.AutoSize = true;
            this.radioIfDifferentFlashToImage.Location = new System.Drawing.Point(12, 92);
            this.radioIfDifferentFlashToImage.Name = "radioIfDifferentFlashToImage";
            this.radioIfDifferentFlashToImage.TabIndex = 3;
            this.radioIfDifferentFlashToImage.Text = "Flash-To-Image, only the files that differ";
            // 
            // radioIfDifferentImageToFlash
            // 
            this.radioIfDifferentImageToFlash.AutoSize = true;
            this.radioIfDifferentImageToFlash.Location = new System.Drawing.Point(12, 116);
            this.radioIfDifferentImageToFlash.Name = "radioIfDifferentImageToFlash";
            this.radioIfDifferentImageToFlash.TabIndex = 4;
            this.radioIfDifferentImageToFlash.Text = "Image-To-Flash, only the files that differ";
            // 
            // radioSynchronize
            // 
            this.radioSynchronize.AutoSize = true;
            this.radioSynchronize.Location = new System.Drawing.Point(12, 140);
            this.radioSynchronize.Name = "radioSynchronize";
            this.radioSynchronize.TabIndex = 5;
            this.radioSynchronize.Text = "Synchronize: copy the newer files both ways";
            // 
            // OKbutton
            // 
            this.OKbutton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKbutton.Location = new System.Drawing.Point(272, 314);
            this.OKbutton.Name = "OKbutton";
            this.OKbutton.Size = new System.Drawing.Size(75, 23);
            this.OKbutton.TabIndex = 8;
            this.OKbutton.Text = "OK";
            this.OKbutton.UseVisualStyleBackColor = true;
            // 
            // Cancelbutton
            // 
            this.Cancelbutton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancelbutton.Location = new System.Drawing.Point(353, 314);
            this.Cancelbutton.Name = "Cancelbutton";
            this.Cancelbutton.Size = new System.Drawing.Size(75, 23);
            this.Cancelbutton.TabIndex = 9;
            this.Cancelbutton.Text = "Cancel";
            this.Cancelbutton.UseVisualStyleBackColor = true;
            // 
            // FormSynchronize
            // 
            this.AcceptButton = this.OKbutton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancelbutton;
            this.ClientSize = new System.Drawing.Size(440, 349);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelFlashName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelFlashPath);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.labelImagePath);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.OKbutton);
            this.Controls.Add(this.Cancelbutton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSynchronize";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Synchronize flash drive and image";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        private Label labelDescription;
        private Label label1;
        private Label labelFlashName;
        private Label label2;
        private Label labelFlashPath;
        private Label label3;
        private Label labelImagePath;
        private GroupBox groupBox1;
        private RadioButton radioNothing;
        private RadioButton radioFlashToImage;
        private RadioButton radioImageToFlash;
        private RadioButton radioIfDifferentFlashToImage;
        private RadioButton radioIfDifferentImageToFlash;
        private RadioButton radioSynchronize;
        private Button OKbutton;
        private Button Cancelbutton;

        // one button for each Action, in the order of the enum
        private RadioButton[] mActionButtons;

        public FormSynchronize()
        {
            InitializeComponent();
            // Built after InitializeComponent so that the buttons exist. Its order must match the
            // Action enum; for example, index 3 is IfDifferentFlashToImage.
            mActionButtons = new RadioButton[] { radioNothing, radioFlashToImage, radioImageToFlash,
                radioIfDifferentFlashToImage, radioIfDifferentImageToFlash, radioSynchronize };
        }

        public string FlashName
        {
            set { labelFlashName.Text = value; }
        }

        public string FlashPath
        {
            set { labelFlashPath.Text = value; }
        }

        public string ImagePath
        {
            set { labelImagePath.Text = value; }
        }

        public string Description
        {
            get { return labelDescription.Text; }
            set { labelDescription.Text = value; }
        }

        public Action SelectedAction
        {
            // FindIndex gives -1 when no button is checked, as when nothing was preselected or
            // clicked, and -1 casts to an Action outside the named members.
            get { return (Action)Array.FindIndex(mActionButtons, button => button.Checked); }
            // Checking one button unchecks the others in the same group box, so only one Action
            // stays selected. A value outside the enum's range throws IndexOutOfRangeException.
            set { mActionButtons[(int)value].Checked = true; }
        }
    }
}
