// Stand-in for RSAEncryption of the outside library RSA_Lib (not served by any registry).
// Only the members the callers use: load a public key from an <RSAKeyValue> XML and run raw RSA
// with it (c^e mod n), then strip the PKCS#1 v1.5 padding. Bad input throws.
using System;
using System.Numerics;
using System.Xml;

namespace RSA_Lib
{
    public class RSAEncryption
    {
        private BigInteger modulus;
        private BigInteger exponent;
        private int modulusLength;

        public void LoadPublicFromXml(string publicXml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(publicXml);
            byte[] n = Convert.FromBase64String(doc.DocumentElement["Modulus"].InnerText);
            byte[] e = Convert.FromBase64String(doc.DocumentElement["Exponent"].InnerText);
            modulus = ToBigInteger(n);
            exponent = ToBigInteger(e);
            modulusLength = n.Length;
        }

        public byte[] PublicDecryption(byte[] encryptedData)
        {
            if (modulusLength == 0)
                throw new InvalidOperationException("No public key loaded.");
            BigInteger c = ToBigInteger(encryptedData);
            if (encryptedData.Length == 0 || c >= modulus)
                throw new ArgumentException("Data does not fit the key.");
            byte[] m = BigInteger.ModPow(c, exponent, modulus).ToByteArray();
            // little-endian two's complement -> big-endian block of the modulus length
            byte[] block = new byte[modulusLength];
            for (int i = 0; i < m.Length && i < modulusLength; i++)
                block[modulusLength - 1 - i] = m[i];
            // 00 01 FF..FF 00 data, or 00 02 (non-zero bytes) 00 data
            if (block[0] != 0 || (block[1] != 1 && block[1] != 2))
                throw new ArgumentException("Bad padding.");
            int sep = Array.IndexOf(block, (byte)0, 2);
            if (sep < 10)
                throw new ArgumentException("Bad padding.");
            byte[] data = new byte[modulusLength - sep - 1];
            Array.Copy(block, sep + 1, data, 0, data.Length);
            return data;
        }

        private static BigInteger ToBigInteger(byte[] bigEndian)
        {
            byte[] little = new byte[bigEndian.Length + 1];
            for (int i = 0; i < bigEndian.Length; i++)
                little[i] = bigEndian[bigEndian.Length - 1 - i];
            return new BigInteger(little);
        }
    }
}
