using System;
using System.IO;
using Xunit;

namespace FlashEncrypter.Tests
{
    public class SettingsAndErrorsTests : IDisposable
    {
        readonly TempFolder mTemp = new TempFolder();

        public void Dispose()
        {
            mTemp.Dispose();
        }

        [Fact]
        public void JDTextSettings_writes_reads_and_enumerates_items()
        {
            JDTextSettings settings = new JDTextSettings(mTemp.Sub("settings.txt"), true);
            settings.WriteItem("name", "first");
            settings.WriteItem("size", "12");
            // The name is repeated: ReadItem gives the latest value, while enumeration still
            // yields both entries in write order.
            settings.WriteItem("name", "second");
            settings.WriteItem("note", "");

            Assert.Equal("second", settings.ReadItem("name"));
            // An empty value reads back as "", and a missing name as null.
            Assert.Equal("", settings.ReadItem("note"));
            Assert.Null(settings.ReadItem("missing"));

            string name, value;
            // Each call returns the next item, and false after the last one.
            Assert.True(settings.EnumerateItems(out name, out value, false));
            Assert.Equal("name=first", name + "=" + value);
            Assert.True(settings.EnumerateItems(out name, out value, false));
            Assert.Equal("size=12", name + "=" + value);
            Assert.True(settings.EnumerateItems(out name, out value, false));
            Assert.Equal("name=second", name + "=" + value);
            Assert.True(settings.EnumerateItems(out name, out value, false));
            Assert.Equal("note=", name + "=" + value);
            Assert.False(settings.EnumerateItems(out name, out value, false));
        }

        [Fact]
        public void JDErrorManager_logs_errors_to_its_file_when_saving_now()
        {
            string log = mTemp.Sub(Form1.mErrorsLog);
            JDErrorManager errors = new JDErrorManager(log, JDErrorManager.SaveMode.Now);
            // The log line reads "where: message", while LastError reads "message in where".
            errors.Report("disk full", "CopyToFlash");

            Assert.True(errors.LogFileExists());
            Assert.Contains("CopyToFlash: disk full", File.ReadAllText(log));
            Assert.Equal("disk full in CopyToFlash", errors.LastError);

            // SaveMode.Never creates no log file at all.
            JDErrorManager never = new JDErrorManager(mTemp.Sub("never.txt"), JDErrorManager.SaveMode.Never);
            never.Report("lost", "Test");
            Assert.False(never.LogFileExists());
        }
    }
}
