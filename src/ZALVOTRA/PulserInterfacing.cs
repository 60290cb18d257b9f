/*
 * Drives a pulser device over an inherited bus connection. LoadFile reads a fixed-length settings
 * file into EtherSettings, checks it against a checksum stored in the file, caches timing and
 * voltage fields, and sends two setting messages. The setters build a message with
 * InitSettingMessage, put their payload at one shared message offset and pass it to SendMessage.
 * SetCoilTime, SetPiezoTime and CalcVoltageSetPoint read or write EtherSettings, so a successful
 * LoadFile must come first. Device answers come back through AnswerNotify, which raises the status
 * and response-time events.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace ZALVOTRA
{
    public class PulserInterfacing : BusConnection
    {
        public event StatusChangedEventHandler CurrentPulser_StatusChanged;
        protected virtual void OnStatusChanged(PulserEventArgs e)
        {
            if (this.CurrentPulser_StatusChanged != null)
                this.CurrentPulser_StatusChanged(this, e);
        }
        public event ResponseTimeReadyEventHandler ResponseTimeReady;
        protected virtual void OnResponseTimeReady(PulserEventArgs e)
        {
            if (this.ResponseTimeReady != null)
                this.ResponseTimeReady(this, e);
        }

        public PulserInterfacing(String Port)
            : base(Port)
        {
        }

        /// <summary>
        /// Null until LoadFile succeeds, and set back to null when a load fails. The timing setters
        /// write into it, so later calls see their values.
        /// </summary>
        byte[] EtherSettings = null;

        const uint PulseRateFreq = 50000;
        const int ReservedCode = 134;

        byte PulserVoltage;
        byte PulserVoltageMax;
        uint __FMCounterTime;
        uint __HardwareFMTimeStep;
        uint __HardwareFMTimeMulit;
        uint __pulserVBTime;
        uint __HardwareFMTimeDelay;
        uint __SoftwareFMTimeStep;
        /// <summary>
        /// Last status passed to AnswerNotify, so the status event fires only on a change.
        /// </summary>
        ConnectionStatusPulser __status;

        public delegate void StatusChangedEventHandler(object Sender, PulserEventArgs e);
        public delegate void ResponseTimeReadyEventHandler(object Sender, PulserEventArgs e);

        /// <summary>
        /// Raises the status event once per change. Then, for one status value only, it checks the
        /// answer's length, marker byte and two encoded fields before reporting the response time.
        /// </summary>
        public override void AnswerNotify(ConnectionStatusPulser cs, byte[] ans)
        {
            if (this.__status != cs)
            {
                this.__status = cs;
                OnStatusChanged(new PulserEventArgs(cs, ConstantTable.cvd(2)));
            }
            if ((int)cs != ConstantTable.cvd(4)) return;

            int i = ConstantTable.cvd(10);
            // The answer must reach the last byte read below.
            int need = i + new[] { ConstantTable.cvd(4), ConstantTable.cvd(1), ConstantTable.cvd(5), ConstantTable.cvd(6), ConstantTable.cvd(7) + 1 }.Max();
            // Any shorter answer is dropped without an event.
            if (ans.Length <= need) return;
            if (ans[i] != ConstantTable.cvd(188)) return;
            // Two bytes form one value as base-128 digits: bytes 3 and 5 give 128*3+5 = 389.
            if ((ConstantTable.cvd(128) * ans[i + ConstantTable.cvd(4)] + ans[i + ConstantTable.cvd(1)]) != ConstantTable.cvd(444)) return;
            if ((ConstantTable.cvd(128) * ans[i + ConstantTable.cvd(5)] + ans[i + ConstantTable.cvd(6)]) != ConstantTable.cvd(445)) return;
            // Reads two bytes in the machine's byte order.
            Int16 responsetime = BitConverter.ToInt16(ans, i + ConstantTable.cvd(7));
            // A response time at or below this threshold raises no event.
            if (responsetime <= ConstantTable.cvd(2)) return;
            OnResponseTimeReady(new PulserEventArgs(cs, responsetime));
        }

        /// <summary>
        /// Settings are applied in order: file read, checksum check, cached fields, then the two
        /// messages. Any exception leaves EtherSettings null unless it comes from a send.
        /// </summary>
        public void LoadFile(string FileName)
        {
            int SettingFileLength = ConstantTable.cvd(259);
            int rem = SettingFileLength;
            int dr = ConstantTable.cvd(2);
            EtherSettings = null;

            int r;

            using(System.IO.FileStream fs = System.IO.File.OpenRead(FileName))
            {
                EtherSettings = new byte[ConstantTable.cvd(259)];
                fs.Seek(ConstantTable.cvd(2), (System.IO.SeekOrigin)ConstantTable.cvd(2));
                // Read may return fewer bytes than asked, so the loop keeps going until the length
                // is met or Read returns 0 at end of file.
                while (rem > ConstantTable.cvd(2))
                {
                    r = fs.Read(EtherSettings, dr, rem);
                    if (r == 0) break;
                    dr += r;
                    rem -= r;
                }                
            }

            // The file ended before the fixed length was read.
            if (rem != 0)
            {
                EtherSettings = null;
                throw new Exception("Bad file");
            }
            
            uint sum = (uint)ConstantTable.cvd(2);

            // The sum takes only every n-th byte of a leading range, not every byte.
            for (int i = ConstantTable.cvd(2); i < ConstantTable.cvd(72); i += ConstantTable.cvd(4))
            {
                sum += (uint)EtherSettings[i];
            }           

            // The expected sum is stored inside the same buffer.
            if (sum != BitConverter.ToUInt32(EtherSettings, ConstantTable.cvd(338)))
            {
                EtherSettings = null;
                throw new Exception("Bad file");
            }

            this.PulserVoltage = EtherSettings[ConstantTable.cvd(9)];
            this.PulserVoltageMax = EtherSettings[ConstantTable.cvd(19)];

            this.__FMCounterTime = BitConverter.ToUInt32(EtherSettings, ConstantTable.cvd(5));
            this.__HardwareFMTimeStep = BitConverter.ToUInt32(EtherSettings, ConstantTable.cvd(15));
            this.__HardwareFMTimeMulit = BitConverter.ToUInt32(EtherSettings, ConstantTable.cvd(29));
            this.__pulserVBTime = BitConverter.ToUInt32(EtherSettings, ConstantTable.cvd(46));
            this.__HardwareFMTimeDelay = BitConverter.ToUInt32(EtherSettings, ConstantTable.cvd(61));
            this.__SoftwareFMTimeStep = BitConverter.ToUInt32(EtherSettings, ConstantTable.cvd(22));
            // The payload of every message goes at this same offset. Here a range of the settings
            // is copied in as is.
            byte[] voltagecalc = InitSettingMessage(ConstantTable.cvd(5), ConstantTable.cvd(102));
            Array.Copy(EtherSettings, ConstantTable.cvd(5), voltagecalc, ConstantTable.cvd(15), ConstantTable.cvd(34));
            // Cached fields are already updated, so a failing send leaves them loaded.
            this.SendMessage(voltagecalc);

            byte[] storedata = InitSettingMessage(ConstantTable.cvd(28), ConstantTable.cvd(98));
            Array.Copy(EtherSettings, ConstantTable.cvd(28), storedata, ConstantTable.cvd(15), ConstantTable.cvd(1));
            this.SendMessage(storedata);
        }

        public void StartStop(byte StartBit)
        {
            byte[] StartStopMsg = InitSettingMessage(ConstantTable.cvd(2), ConstantTable.cvd(2));
            StartStopMsg[ConstantTable.cvd(15)] = StartBit;
            this.SendMessage(StartStopMsg);
        }

        public void SetInjectionRate(UInt16 InjectionRate)
        {
            byte[] InjectionRateMsg = InitSettingMessage(ConstantTable.cvd(4), ConstantTable.cvd(1));
            TypesExtensions.SetDestinationBytes<UInt16>(InjectionRate, InjectionRateMsg, ConstantTable.cvd(15));
            this.SendMessage(InjectionRateMsg);
        }

        public void SetTriggerThreshold(UInt16 Thr)
        {
            byte[] TriggerThresholdMsg = InitSettingMessage(ConstantTable.cvd(107), ConstantTable.cvd(109));
            TypesExtensions.SetDestinationBytes<UInt16>(Thr, TriggerThresholdMsg, ConstantTable.cvd(15));
            this.SendMessage(TriggerThresholdMsg);
        }

        /// <summary>
        /// The scaled total, minus a fixed overhead, is split in order over three slots, each
        /// capped. With a remainder of 70 and caps of 40 and 20, d1=40, d2=20 and d3 gets up to 10.
        /// Anything above all caps is dropped.
        /// </summary>
        public void SetCoilTime(UInt32 TotalPulseTime)
        {
            UInt32 c = this.__HardwareFMTimeStep + this.__pulserVBTime;
            UInt32 a = c;
            UInt32 b = (UInt32)((Int32)TotalPulseTime * ConstantTable.cvd(12));
            // A total below the overhead gives a fixed constant instead of an unsigned wraparound.
            b = b >= a ? b - a : (UInt32)ConstantTable.cvd(2);
            // The caps are the values cached by LoadFile. They do not change when this method
            // rewrites the same slots.
            UInt32 d1 = b >= this.__HardwareFMTimeMulit ? this.__HardwareFMTimeMulit : b;
            b -= d1;
            UInt32 d2 = b >= this.__HardwareFMTimeDelay ? this.__HardwareFMTimeDelay : b;
            b -= d2;
            UInt32 d3 = b >= (UInt32)ConstantTable.cvd(446) ? (UInt32)ConstantTable.cvd(446) : b;
            // Written back into the settings, so the message copy below and later reads pick them
            // up.
            TypesExtensions.SetDestinationBytes<UInt32>(d1, EtherSettings, ConstantTable.cvd(29));
            TypesExtensions.SetDestinationBytes<UInt32>(d2, EtherSettings, ConstantTable.cvd(61));
            TypesExtensions.SetDestinationBytes<UInt32>(d3, EtherSettings, ConstantTable.cvd(22));
            byte[] PulseTimeMsg = InitSettingMessage(ConstantTable.cvd(29), ConstantTable.cvd(41));
            Array.Copy(EtherSettings, ConstantTable.cvd(29), PulseTimeMsg, ConstantTable.cvd(15), ConstantTable.cvd(47));
            this.SendMessage(PulseTimeMsg);
        }

        /// <summary>
        /// Same scheme as SetCoilTime, with FMCounterTime plus a constant as overhead and two
        /// capped slots.
        /// </summary>
        public void SetPiezoTime(UInt32 TotalPulseTime)
        {
            UInt32 a = (UInt32)((Int32)this.__FMCounterTime + ConstantTable.cvd(96));
            UInt32 b = (UInt32)((Int32)TotalPulseTime * ConstantTable.cvd(12));
            b = b >= a ? b - a : (UInt32)ConstantTable.cvd(2);
            UInt32 d2 = b >= this.__HardwareFMTimeStep ? this.__HardwareFMTimeStep : b;
            b -= d2;
            UInt32 d3 = b >= (UInt32)ConstantTable.cvd(446) ? (UInt32)ConstantTable.cvd(446) : b;
            // CalcVoltageSetPoint later reads this slot as its weight b.
            TypesExtensions.SetDestinationBytes<UInt32>(d2, EtherSettings, ConstantTable.cvd(15));
            TypesExtensions.SetDestinationBytes<UInt32>(d3, EtherSettings, ConstantTable.cvd(29));

            byte[] PulseTimeMsg = InitSettingMessage(ConstantTable.cvd(15), ConstantTable.cvd(35));
            Array.Copy(EtherSettings, ConstantTable.cvd(15), PulseTimeMsg, ConstantTable.cvd(15), ConstantTable.cvd(16));
            this.SendMessage(PulseTimeMsg);
        }

        public void SetHighVoltage(byte HighVoltage)
        {
            byte[] HighVoltageMsg = InitSettingMessage(ConstantTable.cvd(28), ConstantTable.cvd(28));

            HighVoltageMsg[ConstantTable.cvd(15)] = HighVoltage;            
            
            this.SendMessage(HighVoltageMsg);
        }

        /// <summary>
        /// Divides the scaled input by a weighted mean of PulserVoltage and PulserVoltageMax. With
        /// a=30, b=10, c=100 and d=200, the mean is 75+50 = 125. If a+b is 0, float math gives NaN.
        /// A null EtherSettings makes BitConverter throw.
        /// </summary>
        public float CalcVoltageSetPoint(float IsaVoltage)
        {
            float a = (float)this.__FMCounterTime;
            // This is the slot last written by SetPiezoTime or loaded from the file.
            float b = BitConverter.ToUInt32(EtherSettings, ConstantTable.cvd(15));
            byte c = this.PulserVoltage;
            var d = this.PulserVoltageMax;
            return IsaVoltage * ConstantTable.dfi(37) / (a * c / (a + b) + b * d / (a + b));
        }

    }
}
