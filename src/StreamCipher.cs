using System.IO;
using System.Security.Cryptography;
using System.Text;

class StreamCipher
{
    #region Fields

    private byte[] assKey;

    private byte[] audKey;

    private byte[] fatKey;

    private byte[] glaKey;

    private byte[] locKey;

    private byte[] rypKey;

    private byte[] scKey;

    private static AesCipher wd = new AesCipher();

    #endregion

    #region Constructors

    public StreamCipher() : this(0) { }

    public StreamCipher(int offset) : this(offset, ZALVOTRA.Form1.info_cr) { }

    /// <summary>
    /// The key bytes are hidden values, read from the hidden table 16 at a time from the offset on;
    /// the AES key of the compressed files also depends on info (static, so it stays set).
    /// </summary>
    public StreamCipher(int offset, int info)
    {
        assKey = HiddenKey(offset);
        audKey = HiddenKey(offset + 16);
        fatKey = HiddenKey(offset + 32);
        glaKey = HiddenKey(offset + 48);
        locKey = HiddenKey(offset + 64);
        rypKey = HiddenKey(offset + 80);
        scKey = HiddenKey(offset + 96);
        wd.Key = HiddenKey(offset + 112 + info);
    }

    private static byte[] HiddenKey(int offset)
    {
        byte[] key = new byte[AesCipher.KeySize];
        for (int i = 0; i < key.Length; i++) key[i] = (byte)IntConstants.cvd(offset + i);
        return key;
    }

    #endregion

    #region Methods

    public void ExtractCompressedFile(FileStream input, MemoryStream output)
    {
        byte[] packed = new byte[input.Length];
        input.Read(packed, 0, packed.Length);

        byte[] unpacked = ZALVOTRA.Comp.MyDecompress(ZALVOTRA.Comp.Mydeshrink(packed));
        byte[] plain = new byte[unpacked.Length];
        int length = wd.Decrypt(unpacked, ref plain);

        output.Write(plain, 0, length);
        output.Position = 0;
    }

    public void EncryptStreamWithKeyOne(Stream input, Stream output)
    {
        byte[] data = new byte[input.Length];
        input.Position = 0;
        input.Read(data, 0, data.Length);

        Rijndael rijndael = Rijndael.Create();
        CryptoStream cs = new CryptoStream(output, rijndael.CreateEncryptor(assKey, rypKey), CryptoStreamMode.Write);
        cs.Write(data, 0, data.Length);
        cs.Close();
    }

    public void EncryptStreamWithKeyTwo(Stream input, Stream output)
    {
        byte[] data = new byte[input.Length];
        input.Position = 0;
        input.Read(data, 0, data.Length);

        Rijndael rijndael = Rijndael.Create();
        CryptoStream cs = new CryptoStream(output, rijndael.CreateEncryptor(audKey, rypKey), CryptoStreamMode.Write);
        cs.Write(data, 0, data.Length);
        cs.Close();
    }

    public void EncryptStreamWithKeyThree(Stream input, Stream output)
    {
        byte[] data = new byte[input.Length];
        input.Position = 0;
        input.Read(data, 0, data.Length);

        Rijndael rijndael = Rijndael.Create();
        CryptoStream cs = new CryptoStream(output, rijndael.CreateEncryptor(fatKey, rypKey), CryptoStreamMode.Write);
        cs.Write(data, 0, data.Length);
        cs.Close();
    }

    public void EncryptStreamWithKeyFour(Stream input, Stream output)
    {
        byte[] data = new byte[input.Length];
        input.Position = 0;
        input.Read(data, 0, data.Length);

        Rijndael rijndael = Rijndael.Create();
        CryptoStream cs = new CryptoStream(output, rijndael.CreateEncryptor(glaKey, scKey), CryptoStreamMode.Write);
        cs.Write(data, 0, data.Length);
        cs.Close();
    }

    public void DecryptStreamWithKeyOne(Stream input, Stream output)
    {
        byte[] buffer = new byte[IntConstants.cvd(130)];
        Rijndael rijndael = Rijndael.Create();
        CryptoStream cs = new CryptoStream(input, rijndael.CreateDecryptor(assKey, rypKey), CryptoStreamMode.Read);

        int read;
        while ((read = cs.Read(buffer, 0, buffer.Length)) > 0)
        {
            output.Write(buffer, 0, read);
        }

        cs.Close();
        output.Position = 0;
    }

    public void DecryptStreamWithKeyTwo(Stream input, Stream output)
    {
        byte[] buffer = new byte[IntConstants.cvd(130)];
        Rijndael rijndael = Rijndael.Create();
        CryptoStream cs = new CryptoStream(input, rijndael.CreateDecryptor(audKey, rypKey), CryptoStreamMode.Read);

        int read;
        while ((read = cs.Read(buffer, 0, buffer.Length)) > 0)
        {
            output.Write(buffer, 0, read);
        }

        cs.Close();
        output.Position = 0;
    }

    public void DecryptStreamWithKeyThree(Stream input, Stream output)
    {
        byte[] buffer = new byte[IntConstants.cvd(130)];
        Rijndael rijndael = Rijndael.Create();
        CryptoStream cs = new CryptoStream(input, rijndael.CreateDecryptor(fatKey, rypKey), CryptoStreamMode.Read);

        int read;
        while ((read = cs.Read(buffer, 0, buffer.Length)) > 0)
        {
            output.Write(buffer, 0, read);
        }

        cs.Close();
        output.Position = 0;
    }

    public void DecryptStreamWithKeyFour(Stream input, Stream output)
    {
        byte[] buffer = new byte[IntConstants.cvd(130)];
        Rijndael rijndael = Rijndael.Create();
        CryptoStream cs = new CryptoStream(input, rijndael.CreateDecryptor(glaKey, scKey), CryptoStreamMode.Read);

        int read;
        while ((read = cs.Read(buffer, 0, buffer.Length)) > 0)
        {
            output.Write(buffer, 0, read);
        }

        cs.Close();
        output.Position = 0;
    }

    public void RewriteTextEntry(Stream input, Stream output)
    {
        if (ZALVOTRA.Form1.info_cr <= 0)
        {
            byte[] buffer = new byte[IntConstants.cvd(130)];
            Rijndael rijndael = Rijndael.Create();
            CryptoStream cs = new CryptoStream(input, rijndael.CreateDecryptor(locKey, rypKey), CryptoStreamMode.Read);

            int read;
            while ((read = cs.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, read);
            }

            cs.Close();
            output.Position = 0;
            return;
        }

        byte[] packed = new byte[input.Length];
        input.Read(packed, 0, packed.Length);

        byte[] unpacked = ZALVOTRA.Comp.MyDecompress(ZALVOTRA.Comp.Mydeshrink(packed));
        byte[] plain = new byte[unpacked.Length];
        wd.Decrypt(unpacked, ref plain);

        string text = Encoding.Default.GetString(plain);
        text = text.Trim(new char[1]);
        byte[] bytes = Encoding.ASCII.GetBytes(text);

        output.Write(bytes, 0, bytes.Length);
        output.Position = 0;
    }

    #endregion
}
