/*
 * Shows a fixed-size dialog after an unexpected error, where the user can view the error details,
 * report the problem or decline, and choose whether to restart. The caller sets the public
 * ProgramName, ErrorDetails and RestartProgram fields after construction and before showing the
 * form, because the Load handler copies them into the label and checkbox. The result comes back
 * through DialogResult (OK for report, Cancel for "Don't send" or Esc) and through RestartProgram.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace FlashEncrypter
{
    public class FormAppError : System.Windows.Forms.Form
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
            this.ProgramNamelabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.RestartcheckBox = new System.Windows.Forms.CheckBox();
            this.DontSendbutton = new System.Windows.Forms.Button();
            this.Reportbutton = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(19, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(332, 32);
            this.label1.TabIndex = 0;
            this.label1.Text = "We are sorry for this inconvenience but unexpected error occured in this program " +
                "and the program will now close.";
            // 
            // ProgramNamelabel
            // 
            this.ProgramNamelabel.AutoSize = true;
            this.ProgramNamelabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ProgramNamelabel.Location = new System.Drawing.Point(16, 13);
            this.ProgramNamelabel.Name = "ProgramNamelabel";
            this.ProgramNamelabel.Size = new System.Drawing.Size(60, 13);
            this.ProgramNamelabel.TabIndex = 1;
            this.ProgramNamelabel.Text = "(program)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label2.Location = new System.Drawing.Point(18, 96);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(340, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Please help us improve this program by reporting this error.";

            // 
            // RestartcheckBox
            // 
            this.RestartcheckBox.AutoSize = true;
            this.RestartcheckBox.Location = new System.Drawing.Point(19, 216);
            this.RestartcheckBox.Name = "RestartcheckBox";
            this.RestartcheckBox.Size = new System.Drawing.Size(119, 17);
            this.RestartcheckBox.TabIndex = 3;
            this.RestartcheckBox.Text = "Restart the program";
            this.RestartcheckBox.UseVisualStyleBackColor = true;
            this.RestartcheckBox.CheckedChanged += new System.EventHandler(this.RestartcheckBox_CheckedChanged);
            // 
            // DontSendbutton
            // 
            this.DontSendbutton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DontSendbutton.Location = new System.Drawing.Point(293, 250);
            this.DontSendbutton.Name = "DontSendbutton";
            this.DontSendbutton.Size = new System.Drawing.Size(75, 23);
            this.DontSendbutton.TabIndex = 4;
            this.DontSendbutton.Text = "Don\'t send";
            this.DontSendbutton.UseVisualStyleBackColor = true;
            this.DontSendbutton.Click += new System.EventHandler(this.DontSendbutton_Click);
            // 
            // Reportbutton
            // 
            this.Reportbutton.Location = new System.Drawing.Point(161, 250);
            this.Reportbutton.Name = "Reportbutton";
            this.Reportbutton.Size = new System.Drawing.Size(120, 23);
            this.Reportbutton.TabIndex = 5;
            this.Reportbutton.Text = "Report the problem...";
            this.Reportbutton.UseVisualStyleBackColor = true;
            this.Reportbutton.Click += new System.EventHandler(this.Reportbutton_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(19, 250);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(108, 23);
            this.button1.TabIndex = 6;
            this.button1.Text = "View error details";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(19, 122);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(329, 68);
            this.label3.TabIndex = 7;
            this.label3.Text = "The report will send to program author\'s interent service some details of the pro" +
                "blem and information how to reproduce the program failure. Sending problem repor" +
                "ts is voluntary.";
            // 
            // FormAppError
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.CancelButton = this.DontSendbutton;
            this.ClientSize = new System.Drawing.Size(380, 285);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.Reportbutton);
            this.Controls.Add(this.DontSendbutton);
            this.Controls.Add(this.RestartcheckBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ProgramNamelabel);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormAppError";
            this.Text = "Unexpected error ";
            this.Load += new System.EventHandler(this.FormAppError_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label ProgramNamelabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox RestartcheckBox;
        private Button DontSendbutton;
        private Button Reportbutton;
        private Button button1;
        private Label label3;

        /// <summary>
        /// Defaults to true in the constructor. The checkbox's CheckedChanged handler keeps it
        /// equal to the checkbox, so it holds the user's choice whichever button closes the form.
        /// </summary>
        public bool RestartProgram;
        public string ErrorDetails;
        public string ProgramName;

        public FormAppError()
        {
            InitializeComponent();
            RestartProgram = true;
        }

        private void DontSendbutton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this.ErrorDetails, this.ProgramName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void FormAppError_Load(object sender, EventArgs e)
        {
            // This runs on Load rather than in the constructor, so values the caller sets after
            // construction are the ones shown.
            ProgramNamelabel.Text = ProgramName;
            RestartcheckBox.Checked = RestartProgram;
        }

        private void Reportbutton_Click(object sender, EventArgs e)
        {
            RestartProgram = RestartcheckBox.Checked;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void RestartcheckBox_CheckedChanged(object sender, EventArgs e)
        {
            RestartProgram = RestartcheckBox.Checked;
        }
    }
}
