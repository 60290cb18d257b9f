/*
 * Runs a framed request and reply exchange over a serial port from one background thread, and
 * subclasses supply the reply handler. Subclasses can build frames with InitSettingMessage and
 * pass them to SendMessage, which sets the payload checksum and queues them under the queue's
 * lock. The scan loop sends one frame at a time. When the queue has been idle it sends a prebuilt
 * empty frame instead. It then parses incoming bytes with a state machine that checks two XOR
 * checksums. A matching reply, a failed write or a timeout is reported through AnswerNotify on a
 * new thread, after which the next send is allowed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;

namespace ZALVOTRA
{
    public abstract class BusConnection
    {

        /// <summary>
        /// Index of the first data byte in frames from InitSettingMessage, right after the position
        /// pairs at bytes 9 to 12.
        /// </summary>
        protected const int DATA_FIELD_POSTION = 13;
        /// <summary>
        /// Smallest frame length the parser accepts; a length of exactly 8 is treated as a frame
        /// with no payload.
        /// </summary>
        protected const int FRAME_HEADER_LENGTH = 8;

        /// <summary>
        /// Size of the receive buffer and also the largest frame length the parser accepts, so any
        /// accepted frame fits in the buffer.
        /// </summary>
        private const int READ_TIMEOUT_MAX = 512;
        private const byte FRAME_START_BYTE1 = 0xAA;
        private const byte MAIN_FRAME_SOURCE = 0;
        private const byte MAIN_FRAME_TARGET = 16;
        private const byte MAIN_FRAME_RECEPTOR = 0;

        protected const int RESPONSE_TIME_IP = 271;
        protected const int RESPONSE_TIME_FP = 272;

        private const int SCAN_SLEEP_MILISECONDS = 500;
        /// <summary>
        /// Built once by GetEmptyMessage and sent whenever the queue is empty and enough passes
        /// have gone by.
        /// </summary>
        private readonly byte[] EmptyMes;

        /// <summary>
        /// Starting value of the pass counter. Because it equals the idle threshold, the first pass
        /// with an empty queue sends EmptyMes at once: 50 becomes 51, which is at least 50.
        /// </summary>
        private const int READ_BEGIN_LOOP = 50;
        private const int READ_END_LOOP = 300;

        protected enum MessageType : byte
        {
            DATA_REQUEST = 0,
            DATA_SETTINGS = 1,
            RESPONSE_OF_DATA_REQUEST = 128,
            RESPONSE_OF_DATA_SETTINGS = 129,
        };

        /// <summary>
        /// Searching looks for 0xAA, HeaderFound waits for seven header bytes, PayloadReady waits
        /// for the whole frame, and Complete handles one validated frame.
        /// </summary>
        private enum ReadState : int
        {
            Searching = 0,
            HeaderFound = 1,
            PayloadReady = 2,
            Complete = 3,
        }

        /// <summary>
        /// Ok lets the loop send and Pending waits for a reply. Failed marks that a result must be
        /// reported on this pass, and a matching reply also sets it.
        /// </summary>
        private enum WriteResult : int
        {
            Ok = 0,
            Pending = 1,
            Failed = 2,
        }

        private bool keepRunning;

        private SerialPort PortSerial;
        private Thread ThreadScan;
        private Queue<byte[]> QueueMessOut;


        /// <summary>
        /// Called on a fresh thread for each finished exchange. ans is a copy of the reply frame
        /// only with WriteDataCorrect and is null otherwise. Calls for different exchanges may
        /// overlap.
        /// </summary>
        public abstract void AnswerNotify(ConnectionStatusPulser cs, byte[] ans);


        public BusConnection(string PortName)
        {

            EmptyMes = GetEmptyMessage();

            keepRunning = true;

            QueueMessOut = new Queue<byte[]>();

            PortSerial = new SerialPort();
            PortSerial.PortName = PortName;
            PortSerial.BaudRate = 115200;
            PortSerial.Parity = Parity.None;
            PortSerial.DataBits = 8;
            PortSerial.StopBits = StopBits.One;
            PortSerial.WriteTimeout = 500;
            PortSerial.Open();

            // Started only after the queue, EmptyMes and the open port exist, since PortScan uses
            // all three from its first pass.
            ThreadScan = new Thread(PortScan);
            ThreadScan.Priority = ThreadPriority.AboveNormal;
            ThreadScan.Start();

        }

        public void CloseConnection()
        {
            keepRunning = false;
            // Joining before Close lets the loop finish its current pass, which may still read or
            // write the port.
            ThreadScan.Join();
            PortSerial.Close();
        }

        /// <summary>
        /// Builds the 13-byte idle frame. Bytes 1 and 2 hold the length in 7-bit halves, so 13
        /// gives 0 and 13. Byte 6 makes the XOR of bytes 0 to 6 zero, and byte 7 makes the XOR of
        /// bytes 7 to 12 zero; these are the two checks the parser applies.
        /// </summary>
        private static byte[] GetEmptyMessage()
        {
            byte[] Mes = null;
            int x;
            int sum;

            int a = 13;

            Mes = new byte[a];


            Mes[0] = 0xAA;

            Mes[1] = (byte)((a) / 128);

            Mes[2] = (byte)((a) & 127);

            Mes[3] = 0;

            Mes[4] = 16;

            Mes[5] = 0;

            Mes[8] = 0;

            Mes[9] = 1;

            Mes[10] = 15;

            Mes[11] = 1;

            Mes[12] = 16;

            sum = 0;

            for (x = 0; x < 6; x += 1)
            {
                sum ^= Mes[x];
            }


            Mes[6] = (byte)sum;


            sum = 0;
            for (x = 8; x < a; x += 1)
            {
                sum ^= Mes[x];
            }

            Mes[7] = (byte)(sum);

            return Mes;
        }






        /// <summary>
        /// Sizes the frame for the inclusive range: 14 + Final - Initial bytes. For example, 10 to
        /// 12 gives 16 bytes, with data bytes 13 to 15 left zero. Positions are split into 7-bit
        /// pairs, so 300 becomes 2 and 44. Byte 7 stays zero because SendMessage computes it.
        /// </summary>
        protected byte[] InitSettingMessage(int InitialPosition, int FinalPosition)
        {
            byte[] Mes = null;
            int x;

            int a = 14 + FinalPosition - InitialPosition;

            Mes = new byte[a];
            Mes[0] = 0xAA;
            Mes[1] = (byte)((a) / 128);
            Mes[2] = (byte)((a) & 127);
            Mes[3] = 0;
            Mes[4] = 16;
            Mes[5] = 0;

            int sum = 0;
            for (x = 0; x < 6; x += 1)
            {
                sum ^= Mes[x];
            }

            Mes[6] = (byte)sum;

            Mes[7] = 0;
            Mes[8] = 1;

            Mes[9] = (byte)(InitialPosition / 128);
            Mes[10] = (byte)(InitialPosition & 127);
            Mes[11] = (byte)(FinalPosition / 128);
            Mes[12] = (byte)(FinalPosition & 127);

            return Mes;



        }

        /// <summary>
        /// Overwrites byte 7 of the caller's array with the XOR of bytes 8 onward, so the tail XORs
        /// to zero. The array must have at least 8 bytes and should stay unchanged afterwards,
        /// since the scan thread writes it later and compares its byte 4 with replies.
        /// </summary>
        protected void SendMessage(byte[] Mess)
        {
            int sum = 0;
            for (int x = 8; x < Mess.Length; x += 1)
            {
                sum ^= Mess[x];
            }

            Mess[7] = (byte)sum;

            // Matches the lock the scan thread takes to dequeue, since Queue is not thread-safe.
            lock (((ICollection)QueueMessOut).SyncRoot)
            {
                QueueMessOut.Enqueue(Mess);
            }
        }




        /// <summary>
        /// Each pass sleeps at least 21 ms in total and bumps cont once. The idle send after 50
        /// passes therefore comes at least about 1 s after the last write, and the 100-pass reply
        /// timeout at least about 2.1 s after it.
        /// </summary>
        private void PortScan()
        {
            ReadState StatePortSerialChain = ReadState.Searching;
            WriteResult StatusWriteState = WriteResult.Ok;
            var cont = READ_BEGIN_LOOP;

            // Bytes from IdRdIndexChain up to RdIndexChain are received but not yet consumed.
            byte[] ChainRdBuffer = new byte[READ_TIMEOUT_MAX];
            int RdIndexChain = 0;
            int IdRdIndexChain = 0;
            int ChecksumSumChain = 0;
            int FrameLen = 0;
            int checksum = 0;
            byte[] BufferLocalOutTask = null;
            

            while (keepRunning)
            {
                // Declared inside the loop so the notify lambda captures this pass's values, not
                // those of a later pass.
                ConnectionStatusPulser pulser = ConnectionStatusPulser.None;
                byte[] answer = null;

                Thread.Sleep(1);
                cont += 1;


                #region Write Component

                // Only one frame is outstanding at a time, so nothing is sent while a reply is
                // pending.
                if (StatusWriteState == WriteResult.Ok)
                {
                    BufferLocalOutTask = null;

                    if (QueueMessOut.Count != 0)
                    {
                        lock (((ICollection)QueueMessOut).SyncRoot)
                        {
                            BufferLocalOutTask = QueueMessOut.Dequeue();
                        }
                    }
                    else if (cont >= READ_BEGIN_LOOP)
                    {
                        BufferLocalOutTask = EmptyMes;
                    }

                    if (BufferLocalOutTask != null)
                    {
                        // Restarts on every send attempt, including one that throws, so both the
                        // idle interval and the timeout count from the last write.
                        cont = 0;
                        try
                        {
                            PortSerial.Write(BufferLocalOutTask, 0, BufferLocalOutTask.Length);
                            StatusWriteState = WriteResult.Pending;
                        }
                        catch
                        {
                            // Reported on this same pass with a null answer, after which the state
                            // returns to Ok.
                            StatusWriteState = WriteResult.Failed;
                            pulser = ConnectionStatusPulser.WriteDataError;
                        }
                    }
                }

                #endregion Write Component






                Thread.Sleep(10);

                // Only a still-pending write times out; a matching reply later in this pass is
                // then ignored because the state is no longer Pending.
                if (StatusWriteState == WriteResult.Pending && cont >= 100)
                {
                    StatusWriteState = WriteResult.Failed;
                    pulser = ConnectionStatusPulser.ResponseTimeout;
                }


                #region Read Component
                // Once every buffered byte is consumed, both indexes reset so the buffer refills
                // from its start.
                if (StatePortSerialChain == ReadState.Searching && RdIndexChain == IdRdIndexChain)
                {
                    RdIndexChain = 0;
                    IdRdIndexChain = 0;
                }


                // Otherwise unconsumed bytes move to the front, keeping a partial frame whole
                // while freeing room behind it.
                if (IdRdIndexChain > 0 && IdRdIndexChain <= RdIndexChain)
                {
                    Array.Copy(ChainRdBuffer, IdRdIndexChain, ChainRdBuffer, 0, RdIndexChain - IdRdIndexChain);
                    RdIndexChain -= IdRdIndexChain;
                    IdRdIndexChain = 0;
                }

                // Bytes that do not fit stay in the port's buffer for later passes.
                int BytesToRead = Math.Min(PortSerial.BytesToRead, ChainRdBuffer.Length - RdIndexChain);

                if (BytesToRead > 0) RdIndexChain += PortSerial.Read(ChainRdBuffer, RdIndexChain, BytesToRead);





                if (StatePortSerialChain == ReadState.Searching)
                {
                    // With no 0xAA found, IdRdIndexChain ends equal to RdIndexChain and the next
                    // pass clears the buffer.
                    for (; IdRdIndexChain < RdIndexChain; IdRdIndexChain += 1)
                    {
                        if (ChainRdBuffer[IdRdIndexChain] == FRAME_START_BYTE1)
                        {
                            StatePortSerialChain = ReadState.HeaderFound;
                            break;
                        }
                    }
                }

                if (StatePortSerialChain == ReadState.HeaderFound)
                {
                    // The state holds across passes until bytes 0 to 6 are buffered.
                    if (RdIndexChain > IdRdIndexChain + 6)
                    {
                        // Rebuilt from 7-bit halves, so 1 and 72 give 200.
                        FrameLen = ChainRdBuffer[IdRdIndexChain + 1] * 128 + ChainRdBuffer[IdRdIndexChain + 2];

                        for (checksum = 0, ChecksumSumChain = IdRdIndexChain; ChecksumSumChain < IdRdIndexChain + 7; ChecksumSumChain += 1)
                        {
                            checksum ^= ChainRdBuffer[ChecksumSumChain];
                        }

                        // On a bad header only one byte is skipped, so a real start byte inside it
                        // can still be found.
                        if (checksum != 0 || FrameLen < FRAME_HEADER_LENGTH || FrameLen > ChainRdBuffer.Length)
                        {
                            StatePortSerialChain = ReadState.Searching;
                            IdRdIndexChain += 1;
                        }
                        else
                        {
                            StatePortSerialChain = ReadState.PayloadReady;
                        }
                    }
                }

                if (StatePortSerialChain == ReadState.PayloadReady)
                {
                    // An 8-byte frame completes without a payload checksum check.
                    if (FrameLen == 8) // trama vacía
                    {
                        StatePortSerialChain = ReadState.Complete;
                    }
                    else if (RdIndexChain >= IdRdIndexChain + FrameLen)
                    {
                        checksum = 0;
                        for (ChecksumSumChain = IdRdIndexChain + 7; ChecksumSumChain < IdRdIndexChain + FrameLen; ChecksumSumChain += 1)
                        {
                            checksum ^= ChainRdBuffer[ChecksumSumChain];
                        }
                        if (checksum != 0)
                        {
                            StatePortSerialChain = ReadState.Searching;
                            // A frame with a bad payload checksum is skipped whole.
                            IdRdIndexChain += FrameLen;
                        }
                        else
                        {
                            StatePortSerialChain = ReadState.Complete;
                        }
                    }
                }

                if (StatePortSerialChain == ReadState.Complete)
                {
                    // A frame counts as the reply only while a write is pending and its byte 3
                    // equals the sent frame's byte 4. Other frames are dropped.
                    if (StatusWriteState == WriteResult.Pending && ChainRdBuffer[IdRdIndexChain + 3] == BufferLocalOutTask[4])
                    {
                        // A matching frame with a nonzero byte 4 is also dropped, leaving the
                        // write pending until a later frame or the timeout.
                        if (ChainRdBuffer[IdRdIndexChain + 4] == 0)
                        {
                            answer = new byte[FrameLen];
                            Array.Copy(ChainRdBuffer, IdRdIndexChain, answer, 0, FrameLen);
                            StatusWriteState = WriteResult.Failed;
                            pulser = ConnectionStatusPulser.WriteDataCorrect;
                        }
                    }

                    StatePortSerialChain = ReadState.Searching;
                    IdRdIndexChain += FrameLen;
                }

                #endregion Read Component








                Thread.Sleep(10);

                if (StatusWriteState == WriteResult.Failed)
                {
                    StatusWriteState = WriteResult.Ok;
                    // The handler runs on its own thread so the scan loop does not wait for it.
                    new Thread(() => { AnswerNotify(pulser, answer); }).Start();
                }

            }



        }// Port Chain Scan

    }
}
