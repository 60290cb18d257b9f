using System;
using System.Linq;

namespace ZALVOTRA
{
    /// <summary>
    /// Correction code of an injector built from its measured flows: ApplyCode starts it with the
    /// nominal class, each measured point puts its correction in steps of the resolution at its
    /// position, LoadTable closes it for an injector. Form1 then sends the bytes to the IIC coder
    /// and stores the code on injector ReservedIndex.
    /// </summary>
    public class FrameCodec
    {
        public static int ReservedIndex;

        // As long as the frame Form1 allocates for it.
        private static byte[] codeBytes = new byte[IntConstants.cvd(6)];
        private static char[] codeChars = new char[0];

        public void ApplyCode(byte nominalClass, string charsMap)
        {
            codeBytes = new byte[IntConstants.cvd(6)];
            codeBytes[0] = nominalClass;
        }

        public void ProcessMeasurement(byte position, float nominalFlow, double measuredFlow, float resolution)
        {
            codeBytes[position] = (byte)(sbyte)Math.Round((measuredFlow - nominalFlow) / resolution);
        }

        public void jh(byte position, float nominalFlow, double measuredFlow, float resolution)
        {
            ProcessMeasurement(position, nominalFlow, measuredFlow, resolution);
        }

        public void LoadTable(int injector)
        {
            ReservedIndex = injector;
            codeChars = string.Concat(codeBytes.Select(b => b.ToString("X2"))).ToCharArray();
        }

        /// <summary>
        /// A code is valid when it is the hex text of a whole code.
        /// </summary>
        public bool TryParseFrame(string code)
        {
            return code.Length == codeBytes.Length * 2 && code.All(Uri.IsHexDigit);
        }

        public static byte[] GetByteBuffer() { return codeBytes; }

        public static char[] GetCharBuffer() { return codeChars; }
    }
}
