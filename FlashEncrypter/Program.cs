/*
 * Starts the application by enabling visual styles, hooking a handler for unhandled UI-thread
 * exceptions, and then running the main form. The form is kept in a static field so that handler
 * can write to its error log. The handler then shows an error dialog, and the dialog's result
 * decides whether the program restarts or exits.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace FlashEncrypter {
    static class Program {
        public const string HelpUrl = "http://www.flashsecurer.example/help.html";

        public static string WindowTitle {
            get { return Form1.mProgramName + " " + Application.ProductVersion; }
        }

        static Form1 mMainForm;

        /// <summary>
        /// Hlavní vstupní bod aplikace.
        /// </summary>
        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The handler is attached before Application.Run, so exceptions raised on the UI
            // thread reach OnThreadException instead of the default exception dialog.
            Application.ThreadException += new ThreadExceptionEventHandler(OnThreadException);
            mMainForm = new Form1();
            Application.Run(mMainForm);
        }

        /// <summary>
        /// An unexpected error on the UI thread: recorded in the errors log, reported there too if the user wishes
        /// </summary>
        static void OnThreadException(object sender, ThreadExceptionEventArgs e) {
            mMainForm.mErrors.Report("Unexpected error: " + e.Exception.Message, "Program");
            FormAppError errorForm = new FormAppError();
            errorForm.ProgramName = Form1.mProgramName;
            errorForm.ErrorDetails = e.Exception.ToString();
            // The details are logged a second time, as a problem report, only when the dialog
            // returns OK. They are read back from the dialog after it closes.
            if (errorForm.ShowDialog() == DialogResult.OK)
                mMainForm.mErrors.Report("Problem report: " + errorForm.ErrorDetails, "Program");
            // The program ends on both paths. RestartProgram only chooses between starting a fresh
            // instance and a plain exit.
            if (errorForm.RestartProgram)
                Application.Restart();
            else
                Application.Exit();
        }
    }
}
