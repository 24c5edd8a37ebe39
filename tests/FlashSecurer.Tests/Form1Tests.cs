using Xunit;

// Mono at times loads BouncyCastle badly when test classes first reach it on several threads at
// once ("Method has zero rva"); the program itself uses it from one thread only.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FlashEncrypter.Tests
{
    public class Form1Tests
    {
        [Fact]
        public void Memory_bytes_round_trip_the_master_key_text()
        {
            string seed = "\u00e9x1!_DOMAIN\\user";
            byte[] encrypted = Form1.EncryptMemoryBytes(Form1.StrToByteArray(seed), "SEED_KEY_PLACEHOLDER");

            Assert.NotEqual(Form1.StrToByteArray(seed), encrypted);
            Assert.Equal(seed, Form1.DecryptMemoryBytes(encrypted, "SEED_KEY_PLACEHOLDER"));
        }

        [Theory]
        [InlineData(0x1, 'A')]
        [InlineData(0x4, 'C')]
        [InlineData(0x2000000, 'Z')]
        [InlineData(0x4000000, '?')]
        public void DriveMaskToLetter_gives_the_letter_of_the_unit(int mask, char letter)
        {
            Assert.Equal(letter, Form1.DriveMaskToLetter(mask));
        }
    }
}
