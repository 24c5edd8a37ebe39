using System;
using System.IO;
using System.Text;
using Xunit;

namespace FlashEncrypter.Tests
{
    public class PasswordManagerTests : IDisposable
    {
        readonly TempFolder mTemp = new TempFolder();

        public void Dispose()
        {
            mTemp.Dispose();
        }

        JDErrorManager Errors()
        {
            return new JDErrorManager(mTemp.Sub("errors.txt"), JDErrorManager.SaveMode.Now);
        }

        [Fact]
        public void Saved_passwords_are_kept_with_note_and_date_until_deleted()
        {
            // Passwords are kept in passwords.dat under the given folder and opened with the
            // master key.
            PasswordManager manager = new PasswordManager(mTemp.Path, "master", Errors());
            // One second of slack below the save time for the date range check.
            DateTime before = DateTime.Now.AddSeconds(-1);
            // The name, password and note contain '|' and a newline to check that separators
            // inside the data survive.
            manager.SavePassword("mail|box\nwork", "p|w\n1", "note | one");
            manager.SavePassword("bank", "1234", "");

            PasswordManager reopened = new PasswordManager(mTemp.Path, "master", Errors());
            string note;
            Assert.Equal("p|w\n1", reopened.GetPassword("mail|box\nwork", out note));
            Assert.Equal("note | one", note);
            // Names come back in alphabetical order, not in the order they were saved.
            Assert.Equal(new[] { "bank", "mail|box\nwork" }, reopened.GetPasswordNames());
            Assert.InRange(reopened.GetPasswordDate("bank"), before, DateTime.Now);
            Assert.Null(reopened.GetPassword("unknown"));

            reopened.DeletePassword("bank");
            Assert.Null(new PasswordManager(mTemp.Path, "master", Errors()).GetPassword("bank"));
            // The deleted password must not be left readable in the file.
            Assert.DoesNotContain("1234", File.ReadAllText(mTemp.Sub("passwords.dat")));
        }

        [Fact]
        public void Another_master_key_is_refused_until_the_passwords_are_reset()
        {
            new PasswordManager(mTemp.Path, "master", Errors()).SavePassword("name", "secret", "");

            // While saved passwords exist, a different master key throws. ResetPasswords clears
            // them so a new key can be used.
            Assert.Throws<ArgumentException>(() => new PasswordManager(mTemp.Path, "other master", Errors()));

            PasswordManager.ResetPasswords(mTemp.Path);
            PasswordManager manager = new PasswordManager(mTemp.Path, "other master", Errors());
            Assert.Empty(manager.GetPasswordNames());
        }

        [Fact]
        public void Key_data_round_trips_any_text_and_garbage_is_rejected()
        {
            string key, name, hint;
            // The fields contain '|', "#-#_#" and a backslash, plus an empty hint, to check that
            // escaping is reversible.
            string data = PasswordManager.KeyDataToString("k|e#-#_#\\y", "|", "");
            Assert.True(PasswordManager.StringToKeyData(data, out key, out name, out hint));
            Assert.Equal(new[] { "k|e#-#_#\\y", "|", "" }, new[] { key, name, hint });

            Assert.False(PasswordManager.StringToKeyData("not key data", out key, out name, out hint));
            // A trailing extra separator must make parsing fail.
            Assert.False(PasswordManager.StringToKeyData(PasswordManager.KeyDataToString("a", "b", "c") + "|", out key, out name, out hint));
        }

        [Fact]
        public void Encrypted_bytes_come_back_only_with_their_key()
        {
            byte[] data = Encoding.Unicode.GetBytes("computer#-#_#\\transfer data");
            string file = mTemp.Sub("transfer.dat");

            PasswordManager.EncryptBytes(data, file, "TRANSFER_KEY_PLACEHOLDER");

            Assert.Equal(data, PasswordManager.DecryptBytes(file, "TRANSFER_KEY_PLACEHOLDER"));
            // Decrypting with the wrong key throws FormatException instead of returning bytes.
            Assert.Throws<FormatException>(() => PasswordManager.DecryptBytes(file, ""));
        }
    }
}
