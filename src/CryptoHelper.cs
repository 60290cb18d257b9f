/*
 * Protects strings in three ways that share only the embedded RSA key text. The first is an RSA
 * round trip through CryptoLib.RabCrypto using the key strings held in fields. The second is AES
 * password encryption keyed by a vault string plus a caller salt. The third is AES text encryption
 * salted with the public key text. Every AES path takes both key and IV from one
 * Rfc2898DeriveBytes stream, so an encrypting method and its decrypting partner must use the same
 * password, the same salt and the same read order.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;

internal static partial class CryptoHelper
{
    private static string privccm = "";
    /// <summary>
    /// Serves twice: as RSA public key XML for encryptCCM and, as UTF-8 bytes, as the PBKDF2 salt
    /// for Encrypt/Decrypt(string), so changing it makes data already saved by either path
    /// unreadable.
    /// </summary>
    private static string pubccm = "<RSAKeyValue><Modulus>+E30QZszh024/B5Z04JJSCL8ecEbsjIjH1mzmb5JaTLPARLEk8hMA59bJ5rys4KyEalPkoHyDZ0Q1ac2zKJYDQ==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

    /// <summary>
    /// The size is in bits; ToXmlString(false) exports only modulus and exponent, while true also
    /// exports the private parts, and neither key is kept by this class.
    /// </summary>
    public static void CreateKeyPair(int taillecléRSA, out string pubKey, out string privKey)
    {
        RSACryptoServiceProvider rab1 = new RSACryptoServiceProvider(taillecléRSA);
        pubKey = rab1.ToXmlString(false);

        privKey = rab1.ToXmlString(true);
        rab1.Dispose();
    }


    private static byte[] rab_encrypt(byte[] data, RSAParameters RSAKey, bool doOAEP)

    {
        // A CryptographicException is written to the console and turned into a null return, so
        // callers must test for null rather than catch.
        try
        {
            byte[] encryptedData;
            using (RSACryptoServiceProvider RSA = new RSACryptoServiceProvider())

            {
                RSA.ImportParameters(RSAKey);

                encryptedData = RSA.Encrypt(data, doOAEP);
            }

            return encryptedData;

        }
        catch (CryptographicException e)
        {

            Console.WriteLine(e.Message);
            return null;
        }

    }



    private static byte[] RSADecrypt(byte[] DataToDecrypt, RSAParameters RSAKey, bool DoOAEPPadding)
    {
        // Unlike rab_encrypt, this writes the full exception text, stack included, before
        // returning null.
        try
        {

            byte[] decryptedData;

            using (RSACryptoServiceProvider RSA = new RSACryptoServiceProvider())
            {

                RSA.ImportParameters(RSAKey);

                decryptedData = RSA.Decrypt(DataToDecrypt, DoOAEPPadding);

            }

            return decryptedData;

        }

        catch (CryptographicException e)
        {

            Console.WriteLine(e.ToString());
            return null;
        }

    }


    /// <summary>
    /// Both CCM methods read index 1, and encryption and decryption must choose the same entry or
    /// the padding will not match.
    /// </summary>
    private static CryptoLib.RSAxParameters.RSAxHashAlgorithm[] tr = new
        CryptoLib.RSAxParameters.RSAxHashAlgorithm[2] {
  CryptoLib.RSAxParameters.RSAxHashAlgorithm.RSAx160, CryptoLib.RSAxParameters.RSAxHashAlgorithm.RSAx256
        };
    public static string encryptCCM(string chaine)
    {
        // The 512 and the hash choice must match those in decryptCCM for a round trip.
        CryptoLib.RabCrypto rsaProvider = new CryptoLib.RabCrypto(pubccm, 512);
        rsaProvider.RSAxHashAlgorithm = tr[1];
        byte[] encrypted = rsaProvider.Encrypt(UTF8Encoding.UTF8.GetBytes(chaine), true, false);
        return Convert.ToBase64String(encrypted);

    }

    // Déchiffrement avec CCM
    public static string decryptCCM(string chaine)
    {
        CryptoLib.RabCrypto rsaProvider2 = new CryptoLib.RabCrypto(privccm, 512);
        rsaProvider2.RSAxHashAlgorithm = tr[1];

        byte[] encrypted2 = Convert.FromBase64String(chaine);
        // Input is Base64 text as produced by encryptCCM, decoded before decryption and read back
        // as UTF-8.
        byte[] decrypted22 = rsaProvider2.Decrypt(encrypted2, false, false);
        string maChaine = UTF8Encoding.UTF8.GetString(decrypted22);
        return maChaine;

    }


    // ReadConsole and LoadConsole are the two halves of UnLockConsole's round trip under other names.
    private static string ReadConsole(string chaine) { return encryptCCM(chaine); }

    private static void LoadConsole(string chaine) { decryptCCM(chaine); }

    /// <summary>
    /// Both console methods push a vault string through encryptCCM and then decryptCCM and discard
    /// the decrypted text, returning nothing.
    /// </summary>
    public static void LockConsole()
    {

        LoadConsole(ReadConsole(StringVault.GetString(3661)));


    }

    public static void UnLockConsole()
    {
        string encoded = encryptCCM(StringVault.GetString(3705));
        decryptCCM(encoded);
    }

    public static string EncryptPassword(string mdp, byte[] saltavecpwd)
    {
        byte[] clearBytes = Encoding.Unicode.GetBytes(mdp);
        using (Aes aes = Aes.Create())
        {
            // The salt comes from the caller and must be reused to decrypt; this constructor uses
            // 1000 iterations of HMAC-SHA1 and rejects salts shorter than 8 bytes.
            Rfc2898DeriveBytes key_pass = new Rfc2898DeriveBytes(StringVault.GetString(3781), saltavecpwd);
            aes.Key = key_pass.GetBytes(32);
            // The IV is the 16 bytes after the 32-byte key in the same stream, so DecryptPassword
            // must also call GetBytes(32) before GetBytes(16).
            aes.IV = key_pass.GetBytes(16);
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(clearBytes, 0, clearBytes.Length);
                    // Closing flushes the final padded block before ToArray; for example, 10
                    // characters become 20 UTF-16 bytes, padded to 32, giving 44 Base64
                    // characters.
                    cs.Close();
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }
    }

    public static string DecryptPassword(string mdp, byte[] saltavecpwd)
    {
        // One vault string is replaced by another before Base64 decoding, so text altered in
        // transit must be restored first.
        mdp = mdp.Replace(StringVault.GetString(3809), StringVault.GetString(3811));
        byte[] cryptedBytes = Convert.FromBase64String(mdp);
        using (Aes aes = Aes.Create())
        {
            Rfc2898DeriveBytes key_pass = new Rfc2898DeriveBytes(StringVault.GetString(3795), saltavecpwd);
            aes.Key = key_pass.GetBytes(32);
            aes.IV = key_pass.GetBytes(16);
            using (MemoryStream ms = new MemoryStream())
            {
                // A wrong salt or password usually surfaces as a CryptographicException from
                // Close, which is not caught here.
                CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write);
                cs.Write(cryptedBytes, 0, cryptedBytes.Length);
                cs.Close();
                return Encoding.Unicode.GetString(ms.ToArray());
            }
        }
    }


    // Text files (activation, CIV data) are stored as Base64 of the bytes encrypted below; the Key (salt) is
    // the one key this class holds, pubccm. rd and re are the same two methods under the names the licence
    // check calls them by.
    public static string Encrypt(string clearText) { return Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(clearText), Encoding.UTF8.GetBytes(pubccm))); }

    /// <summary>
    /// Reverses Encrypt(string): Base64 in, the same pubccm salt, and UTF-8 out.
    /// </summary>
    public static string Decrypt(string cryptedText) { return Encoding.UTF8.GetString(Decrypt(Convert.FromBase64String(cryptedText), Encoding.UTF8.GetBytes(pubccm))); }

    public static string rd(string clearText) { return Encrypt(clearText); }

    public static string re(string cryptedText) { return Decrypt(cryptedText); }

    /// <summary>
    /// Key is not the AES key but the PBKDF2 salt; the actual key and IV come from a vault string.
    /// </summary>
    public static byte[] Encrypt(byte[] clearBytes, byte[] Key)
    {
        byte[] encryptedBytes = null;

        MemoryStream ms = new MemoryStream();
        Aes aes = Aes.Create();
        Rfc2898DeriveBytes key_pass = new Rfc2898DeriveBytes(StringVault.GetString(3813), Key);


        aes.Key = key_pass.GetBytes(32);
        aes.IV = key_pass.GetBytes(16);
        System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms, aes.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write);

        cs.Write(clearBytes, 0, clearBytes.Length);
        // Close must come before ToArray so that the last padded block is included.
        cs.Close();
        encryptedBytes = ms.ToArray();

        return encryptedBytes;

    }

    public static byte[] Decrypt(byte[] cryptedBytes, byte[] Key)
    {
        byte[] decryptedBytes = null;

        MemoryStream ms = new MemoryStream();

        Aes aes = Aes.Create();

        Rfc2898DeriveBytes key_pass = new Rfc2898DeriveBytes(StringVault.GetString(3827), Key);
        aes.Key = key_pass.GetBytes(32);
        aes.IV = key_pass.GetBytes(16);
        System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms, aes.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write);

        cs.Write(cryptedBytes, 0, cryptedBytes.Length);
        cs.Close();
        decryptedBytes = ms.ToArray();

        return decryptedBytes;
    }
}
