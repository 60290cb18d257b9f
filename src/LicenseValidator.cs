using System;

public class LicenseValidator
{
    public bool IsValid;

    public LicenseValidator()
    {
    }

    /// <summary>
    /// NoK is a hex string whose last byte must equal the XOR of the bytes before it. For "MCC"
    /// with bytes 01 02 04 08 10 20 40 the check byte is 7F, so "010204081020407F" passes. An
    /// unknown Chk returns false, and a non-hex NoK throws from Convert.ToByte.
    /// </summary>
    public bool Validate(string Chk, string NoK, string KeyMask)
    {
        bool functionReturnValue = false;

        byte ControlByte = 0;

        byte[] BytesK = new byte[20];

        if (Chk == StringVault.GetString(10589))
        {
            //Master code
            //Recomputed control byte must be compared with the last byte of NoK

            //if NoK lenght not equal to desidered length than return FALSE
            if (NoK.Length != 30)
            {
                return false;
            }

            //FROM HEX
            //every byte is made of two hex digits
            for (int i = 0; i < 15; i++)
            {
                BytesK[i] = System.Convert.ToByte(NoK.Substring(i * 2, 2), 16);
            }

            for (int i = 0; i < 14; i++)
            {
                ControlByte = (byte)(ControlByte ^ BytesK[i]);
            }

            //Compare the computed control byte with the last block
            if (ControlByte == BytesK[14])
            {
                functionReturnValue = true;
            }
        }
        else if (Chk == "MCC")
        {
            //MCC represent Manufacturer code.
            if (NoK.Length != 16)
            {
                return false;
            }

            //From HEX
            for (int i = 0; i < 8; i++)
            {
                BytesK[i] = System.Convert.ToByte(NoK.Substring(i * 2, 2), 16);
            }

            for (int i = 0; i < 7; i++)
            {
                ControlByte ^= BytesK[i];
            }

            if (ControlByte == BytesK[7])
            {
                functionReturnValue = true;
            }
        }
        else if (Chk == StringVault.GetString(10593))
        {
            if (NoK.Length != 24)
            {
                return false;
            }

            //From HEX
            for (int i = 0; i < 12; i++)
            {
                BytesK[i] = System.Convert.ToByte(NoK.Substring(i * 2, 2), 16);
            }

            for (int i = 0; i < 11; i++)
            {
                ControlByte ^= BytesK[i];
            }

            if (ControlByte == BytesK[11])
            {
                functionReturnValue = true;
            }
        }
        else if (Chk == "Dongle")
        {
            if (NoK.Length != 22)
            {
                return false;
            }

            for (int i = 0; i < 11; i++)
            {
                BytesK[i] = System.Convert.ToByte(NoK.Substring(i * 2, 2), 16);
            }

            //the key mask is the starting value of the control byte
            ControlByte = System.Convert.ToByte(KeyMask, 16);
            for (int i = 0; i < 10; i++)
            {
                ControlByte ^= BytesK[i];
            }
            if (ControlByte == BytesK[10])
            {
                functionReturnValue = true;
            }
        }

        return functionReturnValue;
    }

    /// <summary>
    /// Wrd[0] holds the key mask, so the control byte always covers it. Wch needs at least NWch + 1
    /// entries, because reading runs from Wch[NWch] down to Wch[1].
    /// </summary>
    public string GenerateCode(string Chk, int NWch, string KeyMask, int[] Wch)
    {
        byte Wi;

        byte[] Wrd;

        string CTmp;

        byte CodeLength = 0;

        int Missing;

        ZALVOTRA.c_result HRL = default(ZALVOTRA.c_result);

        HRL.result = true;

        CTmp = "";

        Wrd = new byte[20];

        //The code starts with the key mask
        HRL.code = HRL.code + KeyMask;

        Wi = System.Convert.ToByte(KeyMask, 16);

        Wrd[0] = Wi;

        if (Chk == StringVault.GetString(10597))
        {
            CodeLength = (byte)IntConstants.cvd(38);
        }
        else if (Chk == StringVault.GetString(10599))
        {
            CodeLength = 14;
        }
        else if (Chk == StringVault.GetString(10601) || Chk == StringVault.GetString(10603))
        {
            CodeLength = 22;
        }
        else if (Chk == "Dongle")
        {
            CodeLength = 26;
        }

        //data are taken from the last one backwards
        int k = NWch;
        for (int i = 0; i < NWch; i++)
        {
            Wrd[i + 1] = (byte)Wch[k];

            HRL.code += ToHexByte(Wch[k]);

            k -= 1;
        }

        if (Chk != StringVault.GetString(10603))
        {
            //fill the missing digits up to the code length
            Missing = CodeLength - HRL.code.Length;

            if (Missing > 0)
            {
                for (int i = 1; i < Missing + 1; i++)
                {
                    HRL.code += StringVault.GetString(10597);
                }
            }
        }

        byte ControlByte = 0;
        // Wrd entries never filled stay zero and leave the XOR unchanged.
        for (int i = 0; i < CodeLength / 2; i++)
        {
            ControlByte ^= Wrd[i];
        }

        CTmp = System.Convert.ToString(ControlByte, 16);

        if (CTmp.Length == 1)
        {
            CTmp = StringVault.GetString(10597) + CTmp;
        }

        HRL.code = HRL.code + CTmp;

        // Convert.ToString gives lower-case hex.
        HRL.code = HRL.code.ToUpper();

        if (Chk != "Dongle")
        {
            //drop the key mask
            HRL.code = HRL.code.Substring(2, CodeLength);
        }

        return HRL.code;
    }

    // The same checks under the name the injector test form calls them by.
    public bool mp(string Chk, string NoK, string KeyMask) { return Validate(Chk, NoK, KeyMask); }

    public string mp(string Chk, int NWch, string KeyMask, int[] Wch) { return GenerateCode(Chk, NWch, KeyMask, Wch); }

    //Two hex digits of the integer
    private string ToHexByte(int Dt)
    {
        //Inerith the integer and translate it into an hex string
        string NStr = System.Convert.ToString(Dt, 16);

        string TStrF;

        if (NStr.Length == 1)
        {
            TStrF = StringVault.GetString(10607) + NStr;
        }
        else
        {
            TStrF = NStr;
        }

        // Only the last two hex digits are kept: 0x1A3 gives "a3".
        return TStrF.Substring(TStrF.Length - 2, 2);
    }
}
