// Replacement for ObveTec.Crypto.BlowfishStream (outside code): a stream that encrypts what is
// written to it, or decrypts what is read through it, with Blowfish. The cipher is BouncyCastle's
// BlowfishEngine in 8-bit CFB mode, so each byte is passed on at once and the output is as long
// as the input. Blowfish takes keys of 4 to 56 bytes; any other key is hashed to 32 bytes.
using System;
using System.IO;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;

namespace ObveTec.Crypto
{
    public class BlowfishStream : Stream
    {
        private Stream mStream;
        private BlowfishStreamMode mMode;
        private CfbBlockCipher mCipher;

        public BlowfishStream(Stream stream, BlowfishStreamMode mode)
        {
            mStream = stream;
            mMode = mode;
        }

        public void SetKey(byte[] key)
        {
            if (key.Length < 4 || key.Length > 56)
            {
                using (SHA256 sha = SHA256.Create())
                    key = sha.ComputeHash(key);
            }
            mCipher = new CfbBlockCipher(new BlowfishEngine(), 8);
            mCipher.Init(mMode == BlowfishStreamMode.Write, new ParametersWithIV(new KeyParameter(key), new byte[8]));
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int read = 0;
            int n;
            while (read < count && (n = mStream.Read(buffer, offset + read, count - read)) > 0)
                read += n;
            for (int i = offset; i < offset + read; i++)
                mCipher.ProcessBlock(buffer, i, buffer, i);
            return read;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            byte[] output = new byte[count];
            for (int i = 0; i < count; i++)
                mCipher.ProcessBlock(buffer, offset + i, output, i);
            mStream.Write(output, 0, count);
        }

        public override void Flush()
        {
            mStream.Flush();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                mStream.Close();
            base.Dispose(disposing);
        }

        public override bool CanRead { get { return mMode == BlowfishStreamMode.Read; } }
        public override bool CanWrite { get { return mMode == BlowfishStreamMode.Write; } }
        public override bool CanSeek { get { return false; } }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }
    }
}
