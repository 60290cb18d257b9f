/*
 * Wraps a single shared PulserInterfacing board object in static methods, so the rest of the
 * program drives the pulser without holding a reference to it. ConnectBoard has to run before the
 * others, because it creates the board object they all call into. Most methods catch exceptions
 * and log them through Form1.PrintLogError instead of throwing. Their results report failure only
 * as a true bool or a zero byte. The injection type stored by SetInjtype decides whether
 * SetPulseTime sends a coil time or a piezo time.
 */
using System;
using System.Windows.Forms;

namespace ZALVOTRA
{
    public static class PulserBoard
    {
        /// <summary>
        /// Null until ConnectBoard constructs it; a failed construction leaves the previous value
        /// in place.
        /// </summary>
        private static PulserInterfacing pulse_board;
        /// <summary>
        /// SetPulseTime matches only 1 or 2, so the default 0 or any other value makes it send
        /// nothing.
        /// </summary>
        public static byte inj_type;        // iniezione qual è: 1 coil - 2 piezo
        private static string pulserfilename;               // PERCORSO COMPLETO DEL FILE WAVEFORM

        /// <summary>
        /// Nothing in this class reads the stored path; it is only kept for callers.
        /// </summary>
        public static string pulse_file_name
        {
            get { return pulserfilename; }
            set { pulserfilename = value; }
        }

        public static void SetInjtype(InjType type)
        {
            // Casting the enum to byte makes COIL and PIEZO match the literal cases 1 and 2 in
            // SetPulseTime.
            inj_type = (byte)type;
        }

        public enum InjType
        {
            COIL = 1,
            PIEZO = 2,
        }

        /// <summary>
        /// The return is inverted: true means the connection failed and false means success.
        /// </summary>
        public static bool ConnectBoard(string port_name, PulserInterfacing.StatusChangedEventHandler pulse_handler, PulserInterfacing.ResponseTimeReadyEventHandler rt_handler)
        {
            bool ret = false;

            try
            {
                // attiva il pulser personalizzato
                pulse_board = new PulserInterfacing(port_name);

                // The caller's handlers are attached to the new instance only, so each reconnect
                // needs them passed again.
                pulse_board.CurrentPulser_StatusChanged += pulse_handler;
                pulse_board.ResponseTimeReady += rt_handler;
            }
            catch (Exception Ex)
            {
                ret = true;
                Form1.PrintLogError("Errore di connessione con la Pulser Board: " + Ex.Message);
            }

            return ret;
        }

        // EVENT HANDLER
        public static void CurrentPulser_StatusChanged(Object Sender, PulserEventArgs e)
        {
            // Only the status is read here; the ResponseTime carried in the same args is ignored.
            ConnectionStatusPulser NewStatus = e.NewStatus;

            switch (NewStatus)
            {
                case ConnectionStatusPulser.CONNECTED:
                    break;
                case ConnectionStatusPulser.NOT_CONNECTED:
                    break;
                case ConnectionStatusPulser.CONNECTING:
                    break;
            }
        }


        public static void DisconnectBoard()
        {
            try
            {
                pulse_board.CloseConnection();
            }
            catch (Exception Ex)
            {
                Form1.PrintLogError("Errore di disconnessione dalla Pulser Board: " + Ex.Message);
            }
        }

        /// <summary>
        /// Uses the same true-on-failure convention as ConnectBoard.
        /// </summary>
        public static bool LoadCurrProfile(string filename)
        {
            bool ret = false;

            try
            {
                pulse_board.LoadFile(filename);
            }
            catch (System.Exception Ex)
            {
                ret = true;
                Form1.PrintLogError("Errore nel caricamento del profilo corrente: " + Ex.Message);
            }

            return ret;
        }

        public static void StartInjection()
        {
            // The exception is logged and swallowed, so the caller gets no sign that the start
            // failed.
            try
            {
                // il valore 1 corrisponde a start injection sul database esterno
                pulse_board.StartStop(1);
            }
            catch (Exception Ex)
            {
                Form1.PrintLogError("Errore nell'avvio di una sequenza di iniezioni sulla Pulser Board: " + Ex.Message);
            }
        }

        public static void StopInjection()
        {
            try
            {
                // il valore 2 corrisponde a stop injection sul database esterno
                pulse_board.StartStop(2);
            }
            catch (Exception Ex)
            {
                Form1.PrintLogError("Errore nell'arresto di una sequenza di iniezioni sulla Pulser Board: " + Ex.Message);
            }
        }

        public static void SetInjRate(ushort value)
        {
            try
            {
                pulse_board.SetInjectionRate(value);
            }
            catch (Exception Ex)
            {
                Form1.PrintLogError("Errore nell'impostare il tempo di ricarica sulla Pulser Board: " + Ex.Message);
            }
        }

        public static void SetPulseTime(uint value)
        {
            try
            {
                switch (inj_type)
                {
                    // Coil type; case 2 below handles piezo.
                    case 1:
                        pulse_board.SetCoilTime(value);
                        break;
                    case 2:
                        pulse_board.SetPiezoTime(value);
                        break;
                }
            }
            catch (Exception Ex)
            {
                Form1.PrintLogError("Errore nell'impostare il tempo per impulso su Pulser Board: " + Ex.Message);
            }
        }

        /// <summary>
        /// With apply_setpoint, value goes through CalcVoltageSetPoint and is scaled by adj_tension
        /// when apply_divisor is false. The byte cast drops the fraction, so 50.0 scaled by 1.2
        /// sends 60, and 50.7 sends 50. It returns 0 if any call throws.
        /// </summary>
        public static byte SetHighVoltage(byte value, bool apply_setpoint, bool apply_divisor)
        {
            byte ret = 0;
            try
            {
                if (apply_setpoint)
                {
                    float set_point_hv = pulse_board.CalcVoltageSetPoint(value);
                    if (!apply_divisor)
                    {
                        set_point_hv *= FormTaraturaScheda.current_boardSetting.adj_tension;
                    }

                    Form1.PrintLogReserved("Impostato" + set_point_hv.ToString());
                    // imposta anche su db e alla fine del ciclo ret equivarrà al set point da esportare
                    pulse_board.SetHighVoltage((byte)set_point_hv);
                    ret = (byte)set_point_hv;
                }
                else
                {
                    // far scrivere su log i volt esatti richiesti
                    Form1.PrintLogReserved("Impostato" + value.ToString());

                    // solo impostazione su banco prova, non interessa valore in uscita
                    pulse_board.SetHighVoltage(value);
                    ret = value;
                }
            }
            catch (Exception Ex)
            {
                Form1.PrintLogError("Errore nell'impostare l'alta tensione in volt su Pulser Board: " + Ex.Message);
            }

            return ret;
        }

        public static void SetRTThreshold(ushort value)
        {
            // Unlike the other methods, there is no try/catch, so exceptions reach the caller.
            pulse_board.SetTriggerThreshold(value);
        }
    }
}
