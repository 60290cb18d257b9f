using System;
using System.Runtime.InteropServices;

namespace ZALVOTRA
{
    /// <summary>
    /// Writes a number into a frame buffer, low byte first, the order BitConverter reads it back in
    /// (PulserInterfacing.LoadFile, CalcVoltageSetPoint).
    /// </summary>
    public static class TypesExtensions
    {
        public static void SetDestinationBytes<T>(T value, byte[] destination, int offset) where T : struct, IConvertible
        {
            ulong v = value.ToUInt64(null);
            for (int i = 0; i < Marshal.SizeOf(typeof(T)); i++)
                destination[offset + i] = (byte)(v >> (8 * i));
        }
    }
}
