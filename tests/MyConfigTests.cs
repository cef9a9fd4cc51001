/*
 * Tests MyConfig against real files: each case writes settings, then reads them through a new
 * MyConfig so the values come back from disk. It covers plain values, encrypted values stored as
 * the text encryptString gives, saving to another file name, and reading attributes of
 * hand-written elements.
 */
using System;
using System.IO;
using Xunit;

using qbOnlineApiNamespace;

namespace qbOnlineApi.Tests
{
    // Each test works on new files in a temp folder; bShowError is false, so no message box opens.
    public class MyConfigTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder, made in the
        /// constructor and deleted with its files in Dispose.
        /// </summary>
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public MyConfigTests()
        {
            Directory.CreateDirectory(m_folder);
        }

        public void Dispose()
        {
            Directory.Delete(m_folder, true);
        }

        [Fact]
        public void PlainValueIsWrittenAndReadBack()
        {
            string path = Path.Combine(m_folder, "a.config");
            string encText = null;
            // a.config does not exist yet; the write returns true and creates it.
            Assert.True(new MyConfig(path).WriteSetting("Folder", "/home/books", null, false, false, ref encText));

            MyConfig config = new MyConfig(path);
            Assert.Equal("/home/books", config.ReadSetting("Folder", false));
            Assert.Null(config.ReadSetting("Missing", false));
        }

        [Fact]
        public void EncryptedValueIsStoredEncryptedAndReadBackPlain()
        {
            string path = Path.Combine(m_folder, "a.config");
            MyConfig config = new MyConfig(path);
            string encText = null;
            config.WriteSetting("Token", "my-secret-token", null, false, true, ref encText);
            string expected = null;
            // Encrypting the same text again gives the same string that was written, so the
            // encryption repeats here.
            Assert.True(config.encryptString("my-secret-token", ref expected));

            Assert.Equal(expected, encText);
            Assert.Contains("<Token>" + expected + "</Token>", File.ReadAllText(path));
            Assert.DoesNotContain("my-secret-token", File.ReadAllText(path));
            // A fresh instance still decrypts the value, so decryption does not depend on the
            // instance that wrote it.
            Assert.Equal("my-secret-token", new MyConfig(path).ReadSetting("Token", false));
        }

        [Fact]
        public void NewFileNameSavesToThatFile()
        {
            string path = Path.Combine(m_folder, "a.config");
            string other = Path.Combine(m_folder, "b.config");
            string encText = null;
            // A non-null third argument saves to that file instead, and the last line shows that
            // a.config gets no Folder.
            new MyConfig(path).WriteSetting("Folder", "/home/books", other, false, false, ref encText);

            Assert.Equal("/home/books", new MyConfig(other).ReadSetting("Folder", false));
            Assert.Null(new MyConfig(path).ReadSetting("Folder", false));
        }

        [Fact]
        public void AttributeIsReadAndMissingOneGivesNull()
        {
            string path = Path.Combine(m_folder, "a.config");
            File.WriteAllText(path, "<configuration><Server port=\"8080\" /></configuration>");
            MyConfig config = new MyConfig(path);

            Assert.Equal("8080", config.ReadSetting("Server", "port", false));
            Assert.Null(config.ReadSetting("Server", "host", false));
            Assert.Null(config.ReadSetting("Missing", "port", false));
        }
    }
}
