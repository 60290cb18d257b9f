// Stand-in for CryptoLib (RabCrypto, RSAxParameters), an RSA library that can't be had here.
// Written from its callers, src/CryptoHelper.cs and src/LicenseValidator2.cs, on the framework's
// RSACryptoServiceProvider. The key is the XML key string (FromXmlString); its modulus sets the
// block size, so keySize (512 for the 512-bit CCM key, 16 from the licence reader) is not needed.
// The callers encrypt with the public key, Encrypt(data, true, false), and decrypt with the private
// key, Decrypt(data, false, false): the first flag says the public key is used, the second OAEP
// padding (false: PKCS#1 v1.5). Data longer than one block is cut into blocks.
using System;
using System.IO;
using System.Security.Cryptography;

namespace CryptoLib
{
    public class RSAxParameters
    {
        public enum RSAxHashAlgorithm { MD5, SHA1, SHA256, SHA384, SHA512, RSAx160, RSAx256 }
    }

    public class RabCrypto
    {
        private readonly RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();

        public RabCrypto(string xmlKey, int keySize)
        {
            rsa.FromXmlString(xmlKey);
        }

        // Set by the callers; the framework's OAEP uses SHA1 whatever it holds.
        public RSAxParameters.RSAxHashAlgorithm RSAxHashAlgorithm { get; set; }

        public byte[] Encrypt(byte[] message, bool usePublic, bool fOAEP)
        {
            if (!usePublic)
                throw new CryptographicException("RabCrypto: encryption with the private key is not supported");
            int block = rsa.KeySize / 8 - (fOAEP ? 42 : 11);
            return Blocks(message, block, b => rsa.Encrypt(b, fOAEP));
        }

        public byte[] Decrypt(byte[] message, bool usePublic, bool fOAEP)
        {
            if (usePublic)
                throw new CryptographicException("RabCrypto: decryption with the public key is not supported");
            return Blocks(message, rsa.KeySize / 8, b => rsa.Decrypt(b, fOAEP));
        }

        private static byte[] Blocks(byte[] data, int size, Func<byte[], byte[]> transform)
        {
            MemoryStream result = new MemoryStream();
            for (int i = 0; i < data.Length; i += size)
            {
                byte[] block = new byte[Math.Min(size, data.Length - i)];
                Array.Copy(data, i, block, 0, block.Length);
                byte[] done = transform(block);
                result.Write(done, 0, done.Length);
            }
            return result.ToArray();
        }
    }
}
