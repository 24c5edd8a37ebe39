/*
 * Records errors: Report always stores the message and source in LastError and, only in
 * SaveMode.Now, appends a timestamped line to the log file through SaveError. The first successful
 * write of each instance also adds a dated header line, tracked by mNewRecord. An IOException
 * while writing shows a message box, and Report swallows any other exception.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace FlashEncrypter
{
	public class JDErrorManager
	{
		private struct ErrorData
		{
			public string message;
			public string source;
			public DateTime time;
		};

		public enum SaveMode { Never, Now };

		private SaveMode mSaveMode;
		private string mLogFile;
		private bool mNewRecord;
		private string lastError;
		public string LastError
		{
			get { return lastError; }
		}
		
		public JDErrorManager(string logFilePath, SaveMode saveMode)
		{
			mLogFile = logFilePath;
			mSaveMode = saveMode;
			mNewRecord = true;
			lastError = "";
		}

		public void Report(string strErrorMsg, string strSource)
		{
			ErrorData ed;
			ed.message = strErrorMsg;
			ed.source = strSource;
			ed.time = DateTime.Now;
			// Set before saving, so LastError holds the latest report even when logging is off or
			// fails, e.g. "Disk full" in "Copy" gives "Disk full in Copy".
			lastError = strErrorMsg + " in " + strSource;
			try
			{
				if (mSaveMode == SaveMode.Now)
				{
					SaveError(ed);
				}
			}
			catch (Exception) {}
		}

		private void SaveError(ErrorData errorData)
		{
			try
			{
				using (TextWriter tw = File.AppendText(mLogFile))
				{
					string timeVal;
					if (mNewRecord)
					{
						// The header uses the current date, not the error's own time.
						tw.WriteLine("Report " + DateTime.Now.ToLongDateString());
						// Cleared only after the header line is written, so a failed first write
						// retries the header on the next save.
						mNewRecord = false;
					}
					timeVal = errorData.time.ToLongTimeString();
					string tmp = timeVal + ": " + errorData.source + ": " + errorData.message;
					tw.WriteLine(tmp);
					tw.Close();
				}
			}
			catch (IOException)
			{
				MessageBox.Show("Error occured while trying to record an error in" +
					" the program.\nMaybe the disk is full or write protected.\n" +
					"Reported by JDErrorManager.");
			}
		}

		public bool LogFileExists()
		{ return (File.Exists(mLogFile)); }
	}
}
