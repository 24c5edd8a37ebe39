/*
 * Holds named passwords, each with a note and a save time, in a sorted in-memory map. The
 * constructor fills the map by decrypting the file, and every SavePassword or DeletePassword
 * writes the whole map back. On disk each record is one line of four base64 fields joined by '|',
 * and the whole text is encrypted by EncryptBytes behind a length header. The same field encoding
 * backs KeyDataToString and StringToKeyData for three-field strings, and the static
 * EncryptBytes/DecryptBytes pair works on any byte data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ObveTec.Crypto;

namespace FlashEncrypter
{
    // Keeps the user's passwords, each with its note and the time it was saved, in one file
    // of the program's data folder, encrypted under the master key.
    public class PasswordManager
    {
        private const string mPasswordsFile = "passwords.dat";
        private const char mSeparator = '|';

        private struct PasswordData
        {
            public string password;
            public string note;
            public DateTime date;
        }

        private string mFile;
        private string mMasterKey;
        /// <summary>
        /// Ordinal keys make names case-sensitive and give GetPasswordNames and the file a stable
        /// byte-wise order.
        /// </summary>
        private SortedDictionary<string, PasswordData> mPasswords = new SortedDictionary<string, PasswordData>(StringComparer.Ordinal);

        public PasswordManager(string folder, string masterKey, JDErrorManager errors)
        {
            mFile = Path.Combine(folder, mPasswordsFile);
            mMasterKey = masterKey;
            // With no file yet, the map stays empty; the first save creates the file with the key
            // held here.
            if (!File.Exists(mFile))
                return;

            byte[] data;
            try
            {
                data = DecryptBytes(mFile, masterKey);
            }
            catch (FormatException)
            {
                // A FormatException from DecryptBytes is reported and then turned into an
                // ArgumentException, so no manager is built around a key that can't read the file.
                errors.Report("The stored passwords don't decrypt with the master key.", "PasswordManager");
                throw new ArgumentException("The stored passwords don't decrypt with the master key.");
            }
            foreach (string line in Encoding.UTF8.GetString(data).Split('\n'))
            {
                string[] fields = SplitFields(line);
                // Lines that aren't four valid base64 fields are skipped; the empty line after the
                // final '\n' splits to one empty field and is dropped here.
                if (fields == null || fields.Length != 4)
                    continue;
                PasswordData pd;
                pd.password = fields[1];
                pd.note = fields[2];
                pd.date = DateTime.FromBinary(long.Parse(fields[3]));
                // Indexer assignment, so with a duplicate name the last line read wins.
                mPasswords[fields[0]] = pd;
            }
        }

        // deletes the stored passwords, so that the next start uses the current master key
        public static void ResetPasswords(string folder)
        {
            File.Delete(Path.Combine(folder, mPasswordsFile));
        }

        public string GetPassword(string name)
        {
            string note;
            return GetPassword(name, out note);
        }

        public string GetPassword(string name, out string note)
        {
            PasswordData pd;
            if (!mPasswords.TryGetValue(name, out pd))
            {
                note = null;
                return null;
            }
            note = pd.note;
            return pd.password;
        }

        public DateTime GetPasswordDate(string name)
        {
            PasswordData pd;
            mPasswords.TryGetValue(name, out pd);
            // An unknown name leaves pd at its default, giving DateTime.MinValue instead of an
            // error.
            return pd.date;
        }

        public string[] GetPasswordNames()
        {
            return new List<string>(mPasswords.Keys).ToArray();
        }

        public void SavePassword(string name, string password, string note)
        {
            PasswordData pd;
            pd.password = password;
            pd.note = note;
            pd.date = DateTime.Now;
            mPasswords[name] = pd;
            // Every change rewrites the whole file at once.
            Save();
        }

        public void DeletePassword(string name)
        {
            mPasswords.Remove(name);
            Save();
        }

        private void Save()
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, PasswordData> item in mPasswords)
            {
                // ToBinary keeps the DateTime kind, so FromBinary in the constructor restores the
                // same value.
                text.Append(JoinFields(item.Key, item.Value.password, item.Value.note, item.Value.date.ToBinary().ToString()));
                text.Append('\n');
            }
            EncryptBytes(Encoding.UTF8.GetBytes(text.ToString()), mFile, mMasterKey);
        }

        public static string KeyDataToString(string key, string name, string hint)
        {
            return JoinFields(key, name, hint);
        }

        public static bool StringToKeyData(string data, out string key, out string name, out string hint)
        {
            string[] fields = SplitFields(data);
            bool valid = fields != null && fields.Length == 3;
            // On invalid input all three outs are empty strings and false is returned.
            key = valid ? fields[0] : "";
            name = valid ? fields[1] : "";
            hint = valid ? fields[2] : "";
            return valid;
        }

        // each field in base64, so that no text holds the separator
        private static string JoinFields(params string[] fields)
        {
            string[] encoded = new string[fields.Length];
            for (int i = 0; i < fields.Length; i++)
                encoded[i] = Convert.ToBase64String(Encoding.UTF8.GetBytes(fields[i]));
            // The base64 alphabet has no '|', so splitting on it recovers exactly the joined
            // fields.
            return string.Join(mSeparator.ToString(), encoded);
        }

        // null for data that JoinFields didn't make
        private static string[] SplitFields(string data)
        {
            // A field that isn't valid base64, such as plain text, throws and yields null; an
            // empty string gives one empty field.
            string[] fields = data.Split(mSeparator);
            try
            {
                for (int i = 0; i < fields.Length; i++)
                    fields[i] = Encoding.UTF8.GetString(Convert.FromBase64String(fields[i]));
            }
            catch (FormatException)
            {
                return null;
            }
            return fields;
        }

        // writes the data encrypted with the key, after its length and a check of it
        public static void EncryptBytes(byte[] data, string file, string key)
        {
            using (FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write))
            {
                BlowfishStream bfstream = new BlowfishStream(fs, BlowfishStreamMode.Write);
                bfstream.SetKey(JDFlashManager.StrToByteArray(key));
                BinaryWriter writer = new BinaryWriter(bfstream);
                writer.Write(data.Length);
                // The complement written after the length is the check that DecryptBytes compares;
                // for length 5 the pair is 5 and -6.
                writer.Write(~data.Length);
                writer.Write(data);
                writer.Close();
            }
        }

        // throws FormatException when the file wasn't written by EncryptBytes with this key
        public static byte[] DecryptBytes(string file, string key)
        {
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
            {
                if (fs.Length < 8)
                    throw new FormatException("Invalid encrypted data - too short.");
                BlowfishStream bfstream = new BlowfishStream(fs, BlowfishStreamMode.Read);
                bfstream.SetKey(JDFlashManager.StrToByteArray(key));
                BinaryReader reader = new BinaryReader(bfstream);
                int len = reader.ReadInt32();
                // With a wrong key the two decrypted header values are unlikely to pair up, so
                // this serves as the key check; len must also fit in the file after the 8 header
                // bytes, e.g. at most 12 for a 20-byte file.
                if (reader.ReadInt32() != ~len || len < 0 || len > fs.Length - 8)
                    throw new FormatException("Invalid encrypted data - checksum.");
                byte[] data = reader.ReadBytes(len);
                reader.Close();
                return data;
            }
        }
    }
}
