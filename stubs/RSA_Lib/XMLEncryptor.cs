// Stand-in for XMLEncryptor of the outside library RSA_Lib (not served by any registry).
// Reads and writes a DataSet as XML encrypted with AES; key and IV are derived (PBKDF2) from
// the two strings given to the constructor.
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace RSA_Lib
{
    public class XMLEncryptor
    {
        private byte[] key;
        private byte[] iv;

        public XMLEncryptor(string username, string password)
        {
            byte[] salt = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(username));
            Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(password, salt, 1000);
            key = derive.GetBytes(32);
            iv = derive.GetBytes(16);
        }

        public DataSet ReadEncryptedXML(string fileName)
        {
            if (!File.Exists(fileName))
                return null;
            using (Aes aes = Aes.Create())
            using (FileStream file = File.OpenRead(fileName))
            using (CryptoStream crypto = new CryptoStream(file, aes.CreateDecryptor(key, iv), CryptoStreamMode.Read))
            {
                DataSet ds = new DataSet();
                ds.ReadXml(crypto, XmlReadMode.ReadSchema);
                return ds;
            }
        }

        public void WriteEncryptedXML(DataSet dataSet, string fileName)
        {
            using (Aes aes = Aes.Create())
            using (FileStream file = File.Create(fileName))
            using (CryptoStream crypto = new CryptoStream(file, aes.CreateEncryptor(key, iv), CryptoStreamMode.Write))
            {
                dataSet.WriteXml(crypto, XmlWriteMode.WriteSchema);
            }
        }
    }
}
