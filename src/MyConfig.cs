/*
 * Keeps application settings in an XML file, next to the running assembly by default or at a given
 * path, and can store single values AES-encrypted as hyphen-separated hex text. Construction loads
 * the file into an XmlDocument, or creates it with a bare configuration root when it is missing.
 * Every later read and write works on that in-memory document and is skipped when loading failed.
 * ReadSetting finds a tag anywhere in the document and, when its text looks like hex pairs joined
 * by hyphens, tries to decrypt it, falling back to the raw text. WriteSetting encrypts the value,
 * can store the encrypted form, and saves when the value or the target file changed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Text;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Reflection;

namespace qbOnlineApiNamespace
{
    /// <summary>
    /// Holds a token, its secret and a refresh token as public fields, with no logic of its own.
    /// </summary>
    public class IToken
    {
        public string Token;
        public string TokenSecret;
        public string refreshToken;
    }

    /// <summary>
    /// Error handling never throws to the caller: init, read and write failures show a message box
    /// (for reads and writes only when bShowError is set) and end in null or false results.
    /// </summary>
    public class MyConfig
    {
        #region Declare Section - Local Variable in class


        /// <summary>
        /// In-memory copy of the whole file; it is null after a failed init, and every reader and
        /// writer checks for that before touching it.
        /// </summary>
        private XmlDocument _configDoc;
        /// <summary>
        /// default normal Doc
        /// </summary>
        private const string defaultRootElement = "configuration";

        /// <summary>
        /// Always an absolute path, because init passes the given path through Path.GetFullPath; it
        /// is null after a failed init.
        /// </summary>
        private string _configFilePath;
        /// <summary>
        /// File name used only by the parameterless constructor, which puts it in the assembly's
        /// directory.
        /// </summary>
        private const string defaultFileName = @"garrelio.config";

        /// <summary>
        /// Caption shared by every error message box in this class.
        /// </summary>
        private const string errorTitle = "Configuration file error";
        #endregion

        #region Private Method - in this class
        /// <summary>
        /// Both constructors end here, so this is the one place where _configDoc and
        /// _configFilePath are set.
        /// </summary>
        private void MyConfigCommonInit(string v_filePath)
        {
            _configDoc = new XmlDocument();
            string strFullFilePath = Path.GetFullPath(v_filePath);
            _configFilePath = strFullFilePath;

            try
            {
                // A missing file is created at once, so after a successful init the path always
                // points to a file on disk.
                if (File.Exists(strFullFilePath) == false)
                {
                    //XML Declaration (Processing instruction)
                    XmlDeclaration xmldecl;
                    xmldecl = _configDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                    XmlElement root = _configDoc.DocumentElement;

                    // DocumentElement is still null in a new document, and InsertBefore with a
                    // null reference node appends, so the declaration becomes the first child.
                    _configDoc.InsertBefore(xmldecl, root);

                    XmlNode configNode;
                    configNode = _configDoc.CreateNode(XmlNodeType.Element, defaultRootElement, "");

                    // The root element is appended after the declaration, giving the order an XML
                    // file needs.
                    _configDoc.AppendChild(configNode);

                    //SAVE
                    _configDoc.Save(strFullFilePath);
                }
                else
                {
                    _configDoc.Load(strFullFilePath);
                }
            }
            catch (Exception ex)
            {
                // Clearing both fields turns later calls into no-ops: ReadSetting returns null,
                // WriteSetting returns false and ToString returns an empty string.
                _configDoc = null;
                _configFilePath = null;

                string strExceptionMessage = string.Empty;
                if (ex.InnerException != null)
                {
                    strExceptionMessage =
                                "Exception: (" + v_filePath + "), type ="+ex.GetType().ToString()
                                + "(---- " + ex.InnerException.GetType().ToString() + " ----)"
                                + "\n\n" + "Detail: " + ex.Message
                                + "\n\n" + "Source: " + ex.Source;
                }
                else
                {
                    strExceptionMessage =
                                "Exception: (" + v_filePath + "), type =" + ex.GetType().ToString()
                                + "\n\n" + "Detail: " + ex.Message
                                + "\n\n" + "Source: " + ex.Source;
                }

                MessageBox.Show(strExceptionMessage,
                                errorTitle,
                                MessageBoxButtons.OK);
            }
        }
        #endregion

        /// <summary>
        /// Constructor,
        /// defalt use the EXE location
        /// </summary>
        public MyConfig()
        {
            string strFilePath = null;

            // CodeBase is a file URI of the executing assembly; UriBuilder.Path gives its escaped
            // path part.
            UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().GetName().CodeBase);

            // Unescaping turns sequences such as %20 back into spaces, so a folder like "My Apps"
            // gives a usable file path.
            strFilePath = Uri.UnescapeDataString(uri.Path);

            strFilePath = Path.GetDirectoryName(strFilePath);

            // For an assembly in C:\Apps\Tool\bin the config path becomes C:\Apps\Tool\bin\ plus
            // the default file name.
            strFilePath = Path.Combine(strFilePath, defaultFileName);

            MyConfigCommonInit(strFilePath);
        }
        /// <summary>
        /// Constructot
        /// </summary>
        /// <param name="v_filePath">Absolute file path, eg. D:\folderName\ABC.config </param>
        public MyConfig(string v_filePath)
        {
            MyConfigCommonInit(v_filePath);
        }

        /// <summary>
        /// [Overried] Return Ihere file INFO
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string strAllXML = string.Empty;
            try
            {
                // InnerXml throws when init failed and _configDoc is null; the empty catch leaves
                // the result empty, so the file text is tried next.
                strAllXML = _configDoc.InnerXml;
            }
            catch
            {
            }

            if (string.IsNullOrEmpty(strAllXML))
            {
                try
                {
                    // When _configFilePath is null this read throws as well, and the method
                    // returns an empty string.
                    strAllXML = File.ReadAllText(_configFilePath, Encoding.UTF8);
                }
                catch
                {
                }
            }

            return strAllXML;
        }

        public string GetConfigXMLPath()
        {
            return _configFilePath;
        }

        /// <summary>
        /// Read a property value from the xml configuration file.
        /// Encrypted values are decrypted.
        /// </summary>
        /// <param name="v_TagName">path name of tag (eg. path/tag)</param>
        /// <param name="bShowError">show a message box on error</param>
        /// <returns>Value stored in the xml file. If not found returns null.</returns>
        public string ReadSetting(string v_TagName, bool bShowError)
        {
            string strResultValue = null;

            if (_configDoc != null)
            {
                try
                {
                    XmlElement root = _configDoc.DocumentElement;
                    XmlNode nodeText;
                    // The "//" prefix searches the whole document, so a tag name or relative path
                    // matches at any depth, and only the first match in document order is used.
                    nodeText = root.SelectSingleNode("//" + v_TagName);

                    if (nodeText != null)
                    {
                        // Whitespace around the text is dropped, so the encryption test below sees
                        // the hex text as written.
                        strResultValue = nodeText.InnerText.Trim();

                        //check enc is correct
                        if (string.IsNullOrEmpty(strResultValue) == false
                            && strResultValue.IndexOf(gSepCHAR) == 2
                            && strResultValue.LastIndexOf(gSepCHAR) >= 20)
                        {
                            string strEncText = strResultValue;
                            string strDecText = string.Empty;

                            try
                            {
                                //dec by AES
                                strDecText = decryptStringFromBytes_AES(FromStringToBytes(strEncText)
                                                                            , FromStringToBytes(AES_enKey),
                                                                            FromStringToBytes(AES_enIV));
                            }
                            catch (Exception)
                            {
                            }

                            // If decryption throws or returns nothing, the raw text is kept, so a
                            // plain value that happens to match the pattern still comes back
                            // unchanged.
                            if (string.IsNullOrEmpty(strDecText) == false)
                            {
                                strResultValue = strDecText;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (bShowError)
                    {
                        string strExceptionMessage = string.Empty;
                        if (ex.InnerException != null)
                        {
                            strExceptionMessage =
                                        "Exception: (" + _configFilePath + ", Read tag= " + v_TagName + "), type =" + ex.GetType().ToString()
                                        + "(---- " + ex.InnerException.GetType().ToString() + " ----)"
                                        + "\n\n" + "Detail: " + ex.Message
                                        + "\n\n" + "Source: " + ex.Source;
                        }
                        else
                        {
                            strExceptionMessage =
                                        "Exception: (" + _configFilePath + ", Read tag= " + v_TagName + "), type =" + ex.GetType().ToString()
                                        + "\n\n" + "Detail: " + ex.Message
                                        + "\n\n" + "Source: " + ex.Source;
                        }
                        MessageBox.Show(strExceptionMessage,
                                        errorTitle,
                                        MessageBoxButtons.OK);
                    }
                }
            }

            return strResultValue;
        }

        /// <summary>
        /// Read an attribute value from the xml configuration file
        /// </summary>
        /// <param name="v_TagNamePath"></param>
        /// <param name="v_attrName"></param>
        /// <param name="bShowError"></param>
        /// <returns></returns>
        public string ReadSetting(string v_TagNamePath, string v_attrName, bool bShowError)
        {
            string strResultValue = null;

            if (_configDoc != null)
            {
                try
                {
                    XmlElement root = _configDoc.DocumentElement;
                    XmlNode nodeText;
                    nodeText = root.SelectSingleNode("//" + v_TagNamePath);
                    if (nodeText != null)
                    {
                        // Attributes[v_attrName] is null when the attribute is missing, and the
                        // NullReferenceException lands in the catch, so the result stays null.
                        strResultValue = nodeText.Attributes[v_attrName].Value;
                    }
                }
                catch (Exception ex)
                {
                    if (bShowError)
                    {
                        string strExceptionMessage = string.Empty;
                        if (ex.InnerException != null)
                        {
                            strExceptionMessage =
                                        "Exception: (" + _configFilePath + ", Read tag= " + v_TagNamePath + "), type =" + ex.GetType().ToString()
                                        + "(---- " + ex.InnerException.GetType().ToString() + " ----)"
                                        + "\n\n" + "Detail: " + ex.Message
                                        + "\n\n" + "Source: " + ex.Source;
                        }
                        else
                        {
                            strExceptionMessage =
                                        "Exception: (" + _configFilePath + ", Read tag= " + v_TagNamePath + "), type =" + ex.GetType().ToString()
                                        + "\n\n" + "Detail: " + ex.Message
                                        + "\n\n" + "Source: " + ex.Source;
                        }
                        MessageBox.Show(strExceptionMessage,
                                        errorTitle,
                                        MessageBoxButtons.OK);
                    }
                }
            }

            return strResultValue;
        }

        /// <summary>
        /// Encrypt the given text.
        /// </summary>
        /// <param name="v_newTextValue"></param>
        /// <param name="v_encryptText"></param>
        /// <returns></returns>
        public bool encryptString(string v_newTextValue, ref string v_encryptText)
        {
            // The plain text is put in the out value first, so on failure the caller still holds
            // the original value.
            v_encryptText = v_newTextValue;
            try
            {
                //AES        
                byte[] encTemp = encryptStringToBytes_AES(v_newTextValue,
                    FromStringToBytes(AES_enKey),
                    FromStringToBytes(AES_enIV));

                v_encryptText = FromByteArrayToString(encTemp, gSepCHAR);
            }
            catch (Exception)
            {
                // Encryption throws on a null or empty string, so such input always returns false
                // here.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Write the new value to the given key in the configuration file.
        /// </summary>
        /// <param name="v_newTextValue"></param>
        /// <param name="v_newFileName"></param>
        /// <param name="v_encryptText"></param>
        /// <returns></returns>
        public bool WriteSetting(string v_TagName, string v_newTextValue, string v_newFileName, bool bShowError,
            bool bEncrypt, ref string v_encryptText)
        {
            bool bResultSuccess = false;
            bool bChange = false;
            // The value is always encrypted, whatever bEncrypt says, so the caller gets the
            // encrypted form back through v_encryptText in either case.
            v_encryptText = v_newTextValue;
            try
            {
                //AES        
                byte[] encTemp = encryptStringToBytes_AES(v_newTextValue,
                    FromStringToBytes(AES_enKey),
                    FromStringToBytes(AES_enIV));

                // If encryption threw, for example on an empty value, v_encryptText keeps the
                // plain text, and that is also what gets stored when bEncrypt is set.
                v_encryptText = FromByteArrayToString(encTemp, gSepCHAR);
            }
            catch (Exception)
            {
            }

            if (bEncrypt)
            {
                v_newTextValue = v_encryptText;
            }

            if (_configDoc != null)
            {
                try
                {
                    XmlElement root = _configDoc.DocumentElement;
                    XmlNode nodeText = null;

                    nodeText = root.SelectSingleNode("//" + v_TagName);
                    if (nodeText != null)
                    {
                        // An ordinal comparison means any change in case or whitespace counts as a
                        // change and causes a save.
                        if (string.Compare(v_newTextValue, nodeText.InnerText, StringComparison.Ordinal) != 0)
                        {
                            nodeText.InnerText = v_newTextValue;
                            bChange = true;
                        }
                    }
                    else
                    {
                        bChange = true;
                        // The new element is named after v_TagName and appended straight under the
                        // root; a path containing '/' is not a valid element name, so creating it
                        // throws into the catch.
                        nodeText = _configDoc.CreateNode(XmlNodeType.Element, v_TagName, "");
                        nodeText.InnerText = v_newTextValue;
                        root.AppendChild(nodeText);
                    }

                    // A different target file counts as a change even when the value is the same,
                    // so the document is still written to the new location.
                    if (string.IsNullOrEmpty(v_newFileName) == false
                        && string.Compare(Path.GetFullPath(v_newFileName), _configFilePath, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        bChange = true;
                    }

                    if (bChange)
                    {
                        if (string.IsNullOrEmpty(v_newFileName))
                        {
                            _configDoc.Save(_configFilePath);
                        }
                        else
                        {
                            // Saving to another file does not change _configFilePath, so later
                            // writes without a file name go back to the original path.
                            _configDoc.Save(v_newFileName);
                        }
                    }
                    // Success means the document was updated and, when needed, saved; a call that
                    // changes nothing also returns true.
                    bResultSuccess = true;
                }
                catch (Exception ex)
                {
                    if (bShowError)
                    {
                        string strExceptionMessage = string.Empty;
                        if (ex.InnerException != null)
                        {
                            strExceptionMessage =
                                        "Exception: (" + _configFilePath + ", Write tag= " + v_TagName + "), type =" + ex.GetType().ToString()
                                        + "(---- " + ex.InnerException.GetType().ToString() + " ----)"
                                        + "\n\n" + "Detail: " + ex.Message
                                        + "\n\n" + "Source: " + ex.Source;
                        }
                        else
                        {
                            strExceptionMessage =
                                        "Exception: (" + _configFilePath + ", Write tag= " + v_TagName + "), type =" + ex.GetType().ToString()
                                        + "\n\n" + "Detail: " + ex.Message
                                        + "\n\n" + "Source: " + ex.Source;
                        }
                        MessageBox.Show(strExceptionMessage,
                                        errorTitle,
                                        MessageBoxButtons.OK);
                    }
                }
            }

            return bResultSuccess;
        }

        #region private const & function

        /// <summary>
        /// FromStringToBytes turns this hex text into the IV; its 16 pairs give the 16-byte IV that
        /// AES needs.
        /// </summary>
        private const string AES_enIV = "00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00";
        /// <summary>
        /// Turned into the key bytes the same way; its 32 pairs give a 32-byte, 256-bit AES key.
        /// </summary>
        private const string AES_enKey = @"00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00";
        /// <summary>
        /// Joins hex pairs when writing, is one of the split characters when reading, and is the
        /// marker ReadSetting looks for.
        /// </summary>
        private const char gSepCHAR = '-';

        private static string FromByteArrayToString(byte[] inBytes, char sepChar)
        {
            string strResult = string.Empty;

            // sepChar is kept only when char.IsSeparator counts it as a Unicode separator, such as
            // a space; any other character, the hyphen included, is replaced by gSepCHAR.
            if (char.IsSeparator(sepChar) == false)
            {
                sepChar = gSepCHAR;
            }

            int iSize = inBytes.Length;
            for (int i = 0; i < iSize; i++)
            {
                byte oneByte = inBytes[i];

                // Each byte becomes two uppercase hex digits and a separator, so bytes 0x0A and
                // 0xFF become "0A-FF-" before the trim.
                strResult = strResult + oneByte.ToString("X2") + sepChar.ToString();
            }

            // Trimming removes the trailing separator, leaving "0A-FF".
            strResult = strResult.TrimEnd(new char[] { sepChar });

            return strResult;
        }

        private static byte[] FromStringToBytes(string vStr)
        {
            byte[] tempBytes = null;
            // The lookup table holds only uppercase pairs "00" to "FF", so lowercase or other text
            // has no entry.
            Dictionary<string, byte> dict = new Dictionary<string, byte>();
            for (int i = 0; i <= 0xFF; i++)
            {
                dict.Add(i.ToString("X2"), (byte)i);
            }

            // Every listed character splits, so "0A-FF", "0A FF" and "0A:FF" all give the same two
            // pieces.
            string[] arrBytes = vStr.Split(new char[] { ' ', ',', '.', ':', '\t', gSepCHAR });

            int arrSize = arrBytes.Length;
            try
            {
                // The array has one slot per piece, so empty pieces from doubled separators stay
                // zero: "0A--FF" gives 0x0A, 0x00, 0xFF.
                tempBytes = new byte[arrSize];
                for (int i = 0; i < arrSize; i++)
                {
                    string strByte = arrBytes[i].Trim();
                    if (string.IsNullOrEmpty(strByte) == false)
                    {
                        // A piece with no table entry throws KeyNotFoundException; the empty catch
                        // returns the array with that slot and all later slots left zero.
                        tempBytes[i] = dict[strByte];
                    }
                }
            }
            catch (Exception)
            { }

            return tempBytes;
        }

        /// <summary>
        /// Returns the raw ciphertext; with the default Aes settings (CBC mode, PKCS7 padding) its
        /// length is always a whole number of 16-byte blocks.
        /// </summary>
        static byte[] encryptStringToBytes_AES(string plainText, byte[] Key, byte[] IV)
        {
            // Check arguments.
            if (plainText == null || plainText.Length <= 0)
                throw new ArgumentNullException("plainText");
            // These checks run before the try, so bad input throws to the caller; encryptString
            // and WriteSetting catch it.
            if (Key == null || Key.Length == 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length == 0)
                throw new ArgumentNullException("IV");

            // Declare the streams used
            // to encrypt to an in memory
            // array of bytes.
            MemoryStream msEncrypt = null;
            CryptoStream csEncrypt = null;
            StreamWriter swEncrypt = null;

            // Declare the Aes object
            // used to encrypt the data.
            Aes aesAlg = null;

            try
            {
                // Create an Aes object
                // with the specified key and IV.
                aesAlg = Aes.Create();
                aesAlg.Key = Key;
                aesAlg.IV = IV;

                // Create an encryptor to perform the stream transform.
                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                // Create the streams used for encryption.
                msEncrypt = new MemoryStream();
                csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);
                // StreamWriter writes the text as UTF-8, so "hello" becomes 5 bytes and is padded
                // to one 16-byte block.
                swEncrypt = new StreamWriter(csEncrypt);

                //Write all data to the stream.
                swEncrypt.Write(plainText);
            }
            finally
            {
                // Clean things up.

                // Close the streams.
                if (swEncrypt != null)
                    swEncrypt.Close();
                // Closing the writer first flushes its buffer into the CryptoStream, and closing
                // that writes the final padded block; reading the memory stream earlier would give
                // incomplete output.
                if (csEncrypt != null)
                    csEncrypt.Close();
                if (msEncrypt != null)
                    msEncrypt.Close();

                // Clear the Aes object.
                if (aesAlg != null)
                    aesAlg.Clear();
            }

            // Return the encrypted bytes from the memory stream.
            return msEncrypt.ToArray();
        }

        /// <summary>
        /// Returns null instead of throwing when the data cannot be decrypted, for example on bad
        /// padding, which lets ReadSetting fall back to the raw text.
        /// </summary>
        static string decryptStringFromBytes_AES(byte[] cipherText, byte[] Key, byte[] IV)
        {
            // Check arguments.
            if (cipherText == null || cipherText.Length == 0)
                throw new ArgumentNullException("cipherText");
            // These checks sit outside the try, so they throw to the caller; ReadSetting's inner
            // catch takes them.
            if (Key == null || Key.Length == 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length == 0)
                throw new ArgumentNullException("IV");

            // Declare the streams used
            // to decrypt from an in memory
            // array of bytes.
            MemoryStream msDecrypt = null;
            CryptoStream csDecrypt = null;
            StreamReader srDecrypt = null;

            // Declare the Aes object
            // used to decrypt the data.
            Aes aesAlg = null;

            // Declare the string used to hold
            // the decrypted text.
            string plaintext = null;

            try
            {
                // Create an Aes object
                // with the specified key and IV.
                aesAlg = Aes.Create();
                aesAlg.Key = Key;
                aesAlg.IV = IV;

                // Create a decrytor to perform the stream transform.
                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                // Create the streams used for decryption.
                msDecrypt = new MemoryStream(cipherText);
                // The stream is opened in Read mode, so decryption runs as ReadToEnd pulls bytes
                // from the memory stream.
                csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read);
                srDecrypt = new StreamReader(csDecrypt);

                // StreamReader reads the result as UTF-8 by default, matching what
                // encryptStringToBytes_AES writes.
                plaintext = srDecrypt.ReadToEnd();
            }
            catch (Exception)
            {
                // Any failure while decrypting, including a wrong key or corrupt bytes, is turned
                // into a null result.
                plaintext = null;
            }
            finally
            {
                // Clean things up.

                // Close the streams.
                if (srDecrypt != null)
                    srDecrypt.Close();
                // The reader, then the crypto stream, then the memory stream are closed in that
                // order, and the Aes object is cleared last.
                if (csDecrypt != null)
                    csDecrypt.Close();
                if (msDecrypt != null)
                    msDecrypt.Close();

                // Clear the Aes object.
                if (aesAlg != null)
                    aesAlg.Clear();
            }

            // Null here means decryption failed; an empty string means the ciphertext decrypted to
            // empty text.
            return plaintext;
        }

        #endregion end of private 
    }
}
