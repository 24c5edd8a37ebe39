/*
 * Builds a fixed-size About dialog whose title and first label come from Form1.mProgramName. The
 * constructor fills the version line from Application.ProductVersion and the validity line from
 * the date passed in. The single OK button is both the accept and the cancel button, so Enter and
 * Escape both close the dialog with DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace FlashEncrypter
{
    // Shows the program's name, its version and the date it is given
    public class AboutBox1 : System.Windows.Forms.Form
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
            this.ProgramNamelabel = new System.Windows.Forms.Label();
            this.Versionlabel = new System.Windows.Forms.Label();
            this.ExpireDatelabel = new System.Windows.Forms.Label();
            this.OKbutton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ProgramNamelabel
            // 
            this.ProgramNamelabel.AutoSize = true;
            this.ProgramNamelabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ProgramNamelabel.Location = new System.Drawing.Point(16, 13);
            this.ProgramNamelabel.Name = "ProgramNamelabel";
            this.ProgramNamelabel.Size = new System.Drawing.Size(80, 13);
            this.ProgramNamelabel.TabIndex = 0;
            this.ProgramNamelabel.Text = Form1.mProgramName;
            // 
            // Versionlabel
            // 
            this.Versionlabel.AutoSize = true;
            this.Versionlabel.Location = new System.Drawing.Point(16, 38);
            this.Versionlabel.Name = "Versionlabel";
            this.Versionlabel.Size = new System.Drawing.Size(45, 13);
            this.Versionlabel.TabIndex = 1;
            // 
            // ExpireDatelabel
            // 
            this.ExpireDatelabel.AutoSize = true;
            this.ExpireDatelabel.Location = new System.Drawing.Point(16, 60);
            this.ExpireDatelabel.Name = "ExpireDatelabel";
            this.ExpireDatelabel.Size = new System.Drawing.Size(60, 13);
            this.ExpireDatelabel.TabIndex = 2;
            // 
            // OKbutton
            // 
            this.OKbutton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKbutton.Location = new System.Drawing.Point(193, 90);
            this.OKbutton.Name = "OKbutton";
            this.OKbutton.Size = new System.Drawing.Size(75, 23);
            this.OKbutton.TabIndex = 3;
            this.OKbutton.Text = "OK";
            this.OKbutton.UseVisualStyleBackColor = true;
            // 
            // AboutBox1
            // 
            this.AcceptButton = this.OKbutton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.OKbutton;
            this.ClientSize = new System.Drawing.Size(280, 125);
            this.Controls.Add(this.ProgramNamelabel);
            this.Controls.Add(this.Versionlabel);
            this.Controls.Add(this.ExpireDatelabel);
            this.Controls.Add(this.OKbutton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About " + Form1.mProgramName;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        private Label ProgramNamelabel;
        private Label Versionlabel;
        private Label ExpireDatelabel;
        private Button OKbutton;

        public AboutBox1(DateTime expireDate)
        {
            InitializeComponent();
            Versionlabel.Text = "Version " + Application.ProductVersion;
            // ToShortDateString follows the current culture, so the same date can read differently
            // on other machines.
            ExpireDatelabel.Text = "Valid until " + expireDate.ToShortDateString();
        }
    }
}
