using System;

namespace ZALVOTRA
{
    /// <summary>
    /// Delphi injector codes: a code is hex pairs whose last pair is the XOR of the others (the
    /// rule LicenseValidator applies to the Denso codes); its first two pairs carry the injector's
    /// original response time, kept per injector slot in kf.
    /// </summary>
    public class SlotTable
    {
        public struct Slot
        {
            public float mf;
        }

        public Slot[] kf = new Slot[9];

        public bool ki(string code, int injector)
        {
            byte[] bytes = new byte[code.Length / 2];
            byte control = 0;
            try
            {
                for (int i = 0; i < bytes.Length; i++) bytes[i] = Convert.ToByte(code.Substring(i * 2, 2), 16);
            }
            catch (FormatException)
            {
                return false;
            }
            for (int i = 0; i < bytes.Length - 1; i++) control ^= bytes[i];
            if (control != bytes[bytes.Length - 1]) return false;
            kf[injector].mf = bytes[0] * 256 + bytes[1];
            return true;
        }
    }
}
