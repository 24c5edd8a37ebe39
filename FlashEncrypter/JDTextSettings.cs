/*
 * Stores name/value pairs in a text file, one line per item in the form <name>value</name>, and
 * reads them back either by name or by enumerating the lines in order. Writes only append, so a
 * name can appear many times, and ReadItem returns the last occurrence. Enumeration keeps a
 * StreamReader open between calls in mEnumReader, so it must run until it returns false, or be
 * called with end set, for the file to be closed.
 */
using System;
using System.IO;

namespace FlashEncrypter
{
    class JDTextSettings
    {
        string mFile;
        StreamReader mEnumReader = null;
        /// <summary>
        /// With replace set, any existing file is deleted so later writes start a new file;
        /// otherwise new items are appended to the existing content.
        /// </summary>
        public JDTextSettings(string file, bool replace)
        {
            mFile = file;
            if (replace && File.Exists(file))
                File.Delete(file);
        }

        public void WriteItem(string name, string value)
        {
            using (TextWriter sw = File.AppendText(mFile))
            {
                string line = "<" + name + ">";
                line += value;
                line += "</" + name + ">";
                sw.WriteLine(line);
                sw.Close();
            }

        }

        public string ReadItem(string name)
        {
            string val = null;
            using (StreamReader sr = File.OpenText(mFile))
            {
                string text = sr.ReadToEnd();
                string startitem = "<" + name + ">";
                // Start and end tags are each searched for separately from the end of the text:
                // for "<a>1</a>" followed by "<a>2</a>", both hits fall on the second line, giving
                // "2". If the end tag lies before the value would begin, val stays null.
                int pos1 = text.LastIndexOf(startitem);
                if (pos1 >= 0)
                {
                    string enditem = "</" + name + ">";
                    int pos2 = text.LastIndexOf(enditem);
                    if (pos2 >= pos1 + startitem.Length)
                        val = text.Substring(pos1 + startitem.Length, pos2 - pos1 - startitem.Length);
                }
                sr.Close();
            }
            return val;
        }

        // Start enumeration or get next name=value-pair
        // Returns true if there is more items
        // Stops/resets when returning false
        public bool EnumerateItems(out string name,out string value, bool end)
        {
            name = "";
            value = "";
            if (!File.Exists(mFile))
                return false;

            if (mEnumReader == null)
                mEnumReader = File.OpenText(mFile);

            string readedline;
            char[] splitchars ;
            while (true)
            {
                readedline = mEnumReader.ReadLine();
                if (readedline == null || end)
                {
                    mEnumReader.Close();
                    mEnumReader = null;
                    return false;
                }
                splitchars = new char[2] { '<', '>' };
                readedline = readedline.Trim();
                string[] vals = readedline.Split(splitchars); // "", name, value, /name, ""
                // Only lines that split into exactly five parts count, e.g. "<a>1</a>" gives "",
                // "a", "1", "/a", "". A value containing '<' or '>', or a blank line, is skipped.
                if (vals.Length != 5)
                continue;

                name = vals[1];
                value = vals[2];
                return true;

            }



        }


    }
}
