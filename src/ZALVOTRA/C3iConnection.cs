using System.Globalization;
using System.Linq;
using System.Text;

namespace ZALVOTRA
{
    /// <summary>
    /// State and frames of the C3I coder, which Form1 drives over its coder serial port.
    /// </summary>
    public class C3iConnection
    {
        /// <summary>
        /// Whether the coder path is free when the coding request goes out.
        /// </summary>
        public static bool ViaLibera;

        public bool IsLocked, acr, system_license;
        public int StepCount, ada;
        public string TextPartOne, TextPartTwo, FORM_POIN, adi;
        public byte[] WorkBuffer;
        public Message message_from_c3i = new Message();
        public FrameBuffers Buffers = new FrameBuffers();

        public class Message
        {
            public byte[] msgstready_to_send = new byte[0];
        }

        public class FrameBuffers
        {
            // Frame: 7 bytes, PWM value in bytes 3 and 4, XOR in byte 5 (Form1.invia_PWM2).
            // ael: IIC code request, code bytes up to the checksum at index cvd(9) (Form1.ProcessIicCode).
            public byte[] Frame = new byte[7], ael = new byte[IntConstants.cvd(9) + 1];
            // The coder commands, sent whole; their bytes are not in the repository.
            public byte[] adv = new byte[0], adw = new byte[0], adx = new byte[0], ady = new byte[0], adz = new byte[0],
                aec = new byte[0], aed = new byte[0], aee = new byte[0], aef = new byte[0], aeg = new byte[0],
                aeh = new byte[0], aej = new byte[0], aek = new byte[0];
        }

        /// <summary>
        /// Prepares the coding request: the response time, the checksum and the fifteen corrections
        /// as text separated by ';', kept in FORM_POIN and as the message to send.
        /// </summary>
        public void leggi_codici(float rt, float checksum, params float[] corrections)
        {
            FORM_POIN = string.Join(";", new[] { rt, checksum }.Concat(corrections).Select(v => v.ToString(CultureInfo.InvariantCulture)));
            message_from_c3i.msgstready_to_send = Encoding.ASCII.GetBytes(FORM_POIN);
        }
    }
}
