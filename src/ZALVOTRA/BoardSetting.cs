namespace ZALVOTRA
{
    /// <summary>
    /// Plain holder of board settings: every property reads and writes its field directly, with no
    /// checks, conversion or change notification, so callers own all validation.
    /// </summary>
    public class BoardSetting
    {
        /// <summary>
        /// As a byte, the RT threshold spans 0 to 255, so a wider value must be narrowed by the
        /// caller before it is assigned.
        /// </summary>
        byte tRT;
        byte chanPiezo;
        float tolleranssKobolt;
        /// <summary>
        /// Signed, so the offset may be negative.
        /// </summary>
        int offset;
        float tensioneAdj;

        //parametri impostabili dal dispositivo in configurazione
        string ipAddr;
        int ipPort;
        float opzF2;
        string opzS2;
        int opzI3;
        float opzF3;
        string opzS3;
        /// <summary>
        /// Both flags start false, so neither option is active until it is set explicitly.
        /// </summary>
        bool opzB3;
        bool opzB4;

        /// <summary>
        /// 5.0.1.2 threshold for Real time acquisition
        /// </summary>
        public byte RT_threshold
        {
            get { return tRT; }
            set { tRT = value; }
        }
        /// <summary>
        /// 4.5.1.0  compatibility with 4AS10 and 4AS24
        /// </summary>
        public byte piezo_channel
        {
            get { return chanPiezo; }
            set { chanPiezo = value; }
        }

        /// <summary>
        /// 4.6.2.0-type card output impulse check
        /// </summary>
        public float Kobolt_tollerance
        {
            get { return tolleranssKobolt; }
            set { tolleranssKobolt = value; }
        }

        /// <summary>
        /// 4.7.2.0 Offset tra succ e piez
        /// </summary>
        public int offset_rt
        {
            get { return offset; }
            set { offset = value; }
        }

        /// <summary>
        /// 4.7.4.0 tensione di adj
        /// </summary>
        public float adj_tension
        {
            get { return tensioneAdj; }
            set { tensioneAdj = value; }
        }


        /// <summary>
        /// indirizzo ip del dispositivo 
        /// </summary>
        public string ip_addr
        {
            // Returns null until assigned, since the field has no initializer.
            get { return ipAddr; }
            set { ipAddr = value; }
        }

        /// <summary>
        /// 4.5.8.1
        /// porta per la connessione ip. La lettura di RT da seriale è invece attraverso la GPRS_port
        /// </summary>
        public int port
        {
            // Any int is stored as given, including values outside 0 to 65535.
            get { return ipPort; }
            set { ipPort = value; }
        }


        /// <summary>
        /// opzioni configurabili 1.7.1
        /// </summary>
        public float float2
        {
            get { return opzF2; }
            set { opzF2 = value; }
        }
        

        /// <summary>
        /// opzioni configurabili
        /// </summary>
        public string string2
        {
            get { return opzS2; }
            set { opzS2 = value; }
        }


        /// <summary>
        /// opzioni configurabili
        /// </summary>
        public int ThirdInt
        {
            get { return opzI3; }
            set { opzI3 = value; }
        }

        /// <summary>
        /// opzioni configurabili
        /// </summary>
        public float float3
        {
            get { return opzF3; }
            set { opzF3 = value; }
        }

        /// <summary>
        /// opzioni configurabili
        /// </summary>
        public string string3
        {
            get { return opzS3; }
            set { opzS3 = value; }
        }

        /// <summary>
        /// opzioni configurabili 5.0.3.4
        /// disattiva la route e seleziona ch7 da keyboard
        /// </summary>
        public bool disable_c2i_RT
        {
            get { return opzB3; }
            set { opzB3 = value; }
        }

        /// <summary>
        /// opzioni configurabili 0101.2
        /// ferma la misura se il test di RT fail
        /// </summary>
        public bool stop_RT_fail
        {
            get { return opzB4; }
            set { opzB4 = value; }
        }
    }
}
