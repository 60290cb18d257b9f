/*
 * Two transports run the same polling exchange, one over UDP and one over a serial port. A send
 * thread takes a command from GetCommand and writes it. It then waits up to AnswerTimeout ms, in
 * PollingInterval steps, for an answer and accepts the answer when the XOR of all its bytes is
 * zero. It passes the result to AnswerNotify on a new thread and calls RefreshSatus. Each cycle is
 * padded to CycleTime ms. In the UDP variant a receive thread fills a shared buffer and sets a
 * flag that the send thread polls, while the serial variant reads the port itself and takes the
 * answer length from its second byte.
 */
using System;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Connections
{
    public class Ethernet_Communication : Communication
    {
        /// <summary>
        /// Target length of one send cycle in ms; a shorter exchange is followed by a sleep for the
        /// remainder.
        /// </summary>
        private const int CycleTime = 100;

        private const int PollingInterval = 30;

        /// <summary>
        /// Maximum wait for an answer in ms; with 30 ms polling the wait ends after at most 10
        /// sleeps.
        /// </summary>
        private const int AnswerTimeout = 300;

        private const int BufferSize = 512;

        private string ipAddress;

        private int portNumber;

        private UdpClient udpClient;

        /// <summary>
        /// Bound to any local address on the same port number as the destination, so answers are
        /// expected on the port the commands are sent to.
        /// </summary>
        private System.Net.Sockets.Socket receiveSocket;

        private Thread receiveThread;

        private Thread sendThread;

        /// <summary>
        /// Shared by both threads: ReceiveLoop writes each datagram here, and SendLoop clears it
        /// before each send and reads it once the flag is set.
        /// </summary>
        private byte[] receiveBuffer;

        /// <summary>
        /// Set by ReceiveLoop after every datagram and cleared by SendLoop before each send; it is
        /// the only signal passed between the two threads.
        /// </summary>
        private bool answerReceived;

        private int receivedLength;

        public Ethernet_Communication(string IpAddr, int PortNumber)
        {
            ipAddress = IpAddr;
            receiveBuffer = new byte[BufferSize];
            portNumber = PortNumber;
            answerReceived = false;
        }

        private void SendLoop()
        {
            ConnectionStatus ConnectionStatus;
            int checksum;
            int elapsed;
            Communication.TxElement Token = null;
            bool hasCommand = false;
            // Keeps the Token of a timed-out exchange so the same command is sent again instead of
            // fetching a new one.
            bool retry = false;

            while (true)
            {
                elapsed = 0;

                // 1 - reset the state of the previous exchange
                System.Array.Clear(receiveBuffer, 0, BufferSize);
                ConnectionStatus = ConnectionStatus.Discarded;
                answerReceived = false;
                receivedLength = 0;
                checksum = 0;

                // 2 - get a command, unless the last one has to be repeated
                if (!retry)
                {
                    hasCommand = GetCommand(out Token);
                }

                if (retry || hasCommand)
                {
                    // 3 - send it
                    try
                    {
                        // Send with no endpoint uses the default remote host fixed by
                        // udpClient.Connect in Connect.
                        udpClient.Send(Token.TxCommand, Token.TxCommand.Length);
                    }
                    catch
                    {
                        ConnectionStatus = ConnectionStatus.NotConnected;
                    }

                    // 4 - see how the answer was
                    if (ConnectionStatus != ConnectionStatus.NotConnected)
                    {
                        while (!answerReceived && elapsed < AnswerTimeout)
                        {
                            System.Threading.Thread.Sleep(PollingInterval);
                            elapsed = elapsed + PollingInterval;
                        }

                        if (!answerReceived)
                        {
                            ConnectionStatus = ConnectionStatus.Timeout;
                            // The flip allows one repeat per command: the first timeout sets retry
                            // to true and the same Token is resent, and a second timeout sets it
                            // back to false, so the next cycle fetches a new command.
                            retry = !retry;
                        }
                        else
                        {
                            retry = false;

                            // The XOR of all bytes is zero when the last byte equals the XOR of
                            // the others; for example 0x05, 0x03, 0x06 gives 5^3=6 and 6^6=0, so
                            // the status is OK.
                            for (int i = 0; i < receivedLength; i++)
                            {
                                checksum = checksum ^ receiveBuffer[i];
                            }

                            if (checksum == 0)
                            {
                                ConnectionStatus = ConnectionStatus.OK;
                            }
                            else
                            {
                                ConnectionStatus = ConnectionStatus.Communication_Error;
                            }
                        }
                    }

                    // A timeout or failed send passes a length of 0 with the cleared buffer; the
                    // handler runs on its own thread, outside this loop.
                    new System.Threading.Thread(new AnswerNotify(Token.SenderReference, ConnectionStatus, receivedLength, receiveBuffer).ThreadNotify).Start();
                }

                // Called every cycle, including cycles with no command, in which case the status
                // is still Discarded.
                RefreshSatus(ConnectionStatus);

                int pause;
                // For example, an answer after 90 ms leaves a 10 ms pause, while a timeout reaches
                // 300 ms and the next cycle starts at once.
                if (elapsed >= CycleTime)
                {
                    pause = 0;
                }
                else
                {
                    pause = CycleTime - elapsed;
                }

                System.Threading.Thread.Sleep(pause);
            }
        }

        private void ReceiveLoop()
        {
            System.Net.IPEndPoint iPEndPoint;
            System.Net.EndPoint ipep;
            iPEndPoint = new System.Net.IPEndPoint(IPAddress.Any, portNumber);

            receiveSocket = new System.Net.Sockets.Socket(iPEndPoint.Address.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
            receiveSocket.Bind(iPEndPoint);

            ipep = new IPEndPoint(IPAddress.Any, 0);

            while (true)
            {
                try
                {
                    // receivedLength is assigned before answerReceived, so once SendLoop sees the
                    // flag the length is already in place.
                    receivedLength = receiveSocket.ReceiveFrom(receiveBuffer, ref ipep);
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
                {
                    // The socket was closed by Disconnect.
                    return;
                }
                answerReceived = true;
            }
        }

        public override void Connect()
        {
            udpClient = new System.Net.Sockets.UdpClient();

            receiveThread = new System.Threading.Thread(ReceiveLoop);
            sendThread = new System.Threading.Thread(SendLoop);
            // The remote host is fixed before either thread starts, so the first Send in SendLoop
            // already has a target.
            udpClient.Connect(ipAddress, portNumber);
            receiveThread.Start();
            sendThread.Start();
            receiveThread.Priority = ThreadPriority.AboveNormal;
        }

        public override void Disconnect()
        {
            sendThread.Abort();
            udpClient.Close();
            receiveSocket.Close();
            receiveThread.Abort();
        }
    }

    public class RS232_Communication : Communication
    {
        /// <summary>
        /// An answer needs at least two bytes because its second byte carries its total length.
        /// </summary>
        private const int MinAnswerLength = 2;

        private const int CycleTime = 150;

        private const int PollingInterval = 30;

        private const int AnswerTimeout = 300;

        private const int BufferSize = 256;

        private System.IO.Ports.SerialPort serialPort;

        private Thread sendThread;

        /// <summary>
        /// Checked at the top of each cycle; Disconnect clears it so the loop ends after the
        /// current cycle.
        /// </summary>
        private bool running;

        /// <summary>
        /// 9600 baud, 8 data bits, no parity, one stop bit; only writes get a timeout, because
        /// reads take just the bytes already buffered.
        /// </summary>
        public RS232_Communication(string PortName)
        {
            serialPort = new SerialPort();
            serialPort.PortName = PortName;
            serialPort.Parity = Parity.None;
            serialPort.DataBits = 8;
            serialPort.StopBits = StopBits.One;
            serialPort.BaudRate = 9600;
            serialPort.WriteTimeout = 100;
            // The thread is created here but started only in Connect, after the port is open.
            sendThread = new Thread(SendLoop);
            sendThread.Priority = ThreadPriority.AboveNormal;
        }

        private void SendLoop()
        {
            Communication.TxElement Token = null;
            int receivedLength;
            ConnectionStatus ConnectionStatus;
            int checksum;
            bool answerReceived;
            int bytesToRead;
            int elapsed;
            byte[] buffer = new byte[BufferSize];

            while (running)
            {
                elapsed = 0;

                // 1 - get a command and reset the state of the previous exchange
                bool hasCommand = GetCommand(out Token);
                checksum = 0;
                // Discarded is the status reported when GetCommand returns no command.
                ConnectionStatus = ConnectionStatus.Discarded;
                receivedLength = 0;
                answerReceived = false;
                System.Array.Clear(buffer, 0, BufferSize);

                if (hasCommand)
                {
                    // 2 - send it
                    try
                    {
                        serialPort.Write(Token.TxCommand, 0, Token.TxCommand.Length);
                    }
                    catch
                    {
                        ConnectionStatus = ConnectionStatus.NotConnected;
                    }

                    // 3 - collect the answer; its second byte holds its length
                    if (ConnectionStatus != ConnectionStatus.NotConnected)
                    {
                        while (!answerReceived && elapsed < AnswerTimeout)
                        {
                            System.Threading.Thread.Sleep(PollingInterval);
                            elapsed = elapsed + PollingInterval;

                            bytesToRead = serialPort.BytesToRead;
                            if (bytesToRead != 0)
                            {
                                // Reads no more than the bytes already waiting and no more than
                                // the free space left in buffer, so Read returns at once and never
                                // writes past BufferSize.
                                bytesToRead = Math.Min(bytesToRead, BufferSize - receivedLength);
                                receivedLength = receivedLength + serialPort.Read(buffer, receivedLength, bytesToRead);

                                // For example, if buffer[1] is 6, the answer is complete once 6
                                // bytes have arrived over one or more polls; if the count passes
                                // the stated length, it never matches and the wait ends as a
                                // Timeout.
                                if (receivedLength >= MinAnswerLength && receivedLength == buffer[1])
                                {
                                    answerReceived = true;
                                }
                            }
                        }

                        if (!answerReceived)
                        {
                            // Unlike the UDP variant, there is no retry, and the next cycle always
                            // fetches a new command.
                            ConnectionStatus = ConnectionStatus.Timeout;
                        }
                        else
                        {
                            for (int i = 0; i < receivedLength; i++)
                            {
                                checksum = checksum ^ buffer[i];
                            }

                            if (checksum == 0)
                            {
                                ConnectionStatus = ConnectionStatus.OK;
                            }
                            else
                            {
                                ConnectionStatus = ConnectionStatus.Communication_Error;
                            }
                        }
                    }

                    // buffer is allocated once per SendLoop and is cleared at the start of the
                    // next cycle.
                    new System.Threading.Thread(new AnswerNotify(Token.SenderReference, ConnectionStatus, receivedLength, buffer).ThreadNotify).Start();
                }

                RefreshSatus(ConnectionStatus);

                int pause;
                if (elapsed >= CycleTime)
                {
                    pause = 0;
                }
                else
                {
                    pause = CycleTime - elapsed;
                }

                System.Threading.Thread.Sleep(pause);
            }
        }

        public override void Connect()
        {
            serialPort.Open();
            running = true;
            sendThread.Start();
        }

        public override void Disconnect()
        {
            running = false;
            // Join waits for the current cycle, including any answer wait and pause, to finish
            // before the port is closed.
            sendThread.Join();
            serialPort.Close();
        }
    }
}
