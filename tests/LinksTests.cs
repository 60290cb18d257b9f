// The bench board link (Connections) and the pulser bus (BusConnection, PulserInterfacing), against the
// device stand-ins that stubs/devices.sh starts (run with LD_PRELOAD=/tmp/zalvotra-ptyline.so).
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Connections;
using Xunit;
using ZALVOTRA;

public class LinksTests
{
    // Where stubs/devices.sh puts the stand-ins (and the shipped settings file points the program)
    const int BoardPort = 5020;
    const string PulserPort = "/tmp/zalvotra-pulser";

    class Member : CommunicationMember
    {
        readonly BlockingCollection<Tuple<ConnectionStatus, byte, string>> answers = new BlockingCollection<Tuple<ConnectionStatus, byte, string>>();

        // The answer text ends with the frame's closing byte, left out here
        public void AnswerReady(ConnectionStatus st, byte Num, string s)
        {
            answers.Add(Tuple.Create(st, Num, s == null ? null : s.Substring(0, s.Length - 1)));
        }

        public Tuple<ConnectionStatus, byte, string> Next()
        {
            Tuple<ConnectionStatus, byte, string> a;
            Assert.True(answers.TryTake(out a, 3000), "no answer");
            return a;
        }
    }

    // A board of the test's own on 127.0.0.2, for the answers the stand-in never gives
    static UdpClient FakeBoard(int port)
    {
        var board = new UdpClient();
        board.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
        board.Client.Bind(new IPEndPoint(IPAddress.Parse("127.0.0.2"), port));
        board.Client.ReceiveTimeout = 1000;
        return board;
    }

    [Fact]
    public void CommandsReachTheBoardAndItsAnswersComeBack()
    {
        var member = new Member();
        var link = new Ethernet_Communication("127.0.0.2", BoardPort);
        link.SetCyclicalCommand("RPM", member);
        link.SetCyclicalCommand("TEMP", member);
        link.SetOnRequestCommand("SETPOINT=40", member);
        link.Connect();
        try
        {
            Assert.Equal(Tuple.Create(ConnectionStatus.OK, (byte)0, "SETPOINT=40"), member.Next());
            Assert.Equal(Tuple.Create(ConnectionStatus.OK, (byte)0, "RPM"), member.Next());
            Assert.Equal(Tuple.Create(ConnectionStatus.OK, (byte)1, "TEMP"), member.Next());
        }
        finally { link.Disconnect(); }
    }

    [Fact]
    public void OneShotCommandsGoOnPastTheFrameCountersWrap()
    {
        var member = new Member();
        var link = new Ethernet_Communication("127.0.0.2", BoardPort);
        // 128 commands bring the frame counter round to 0 before the first is sent
        for (int i = 0; i < 128; i++) link.SetOnRequestCommand("SETPOINT=" + i, member);
        link.Connect();
        try { Assert.Equal(Tuple.Create(ConnectionStatus.OK, (byte)0, "SETPOINT=0"), member.Next()); }
        finally { link.Disconnect(); }
    }

    // A closed listener or socket: nothing is received, whatever the count held before
    [Fact]
    public void ReceiveOnAClosedSocketGivesNothing()
    {
        var transport = new SocketTransport(0, 1, 0, "127.0.0.1");
        transport.StartListening();
        transport.Disconnect();
        Socket client = null;
        var buffer = new byte[16];
        int received = 5;
        transport.AcceptAndReceive(ref client, ref buffer, ref received);
        Assert.Equal(0, received);

        client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        client.Close();
        received = 5;
        transport.ReceiveOnSocket(ref client, ref buffer, ref received);
        Assert.Equal(0, received);
    }

    [Fact]
    public void AnswerWithWrongChecksumIsAnError()
    {
        using (var board = FakeBoard(BoardPort + 1))
        {
            var member = new Member();
            var link = new Ethernet_Communication("127.0.0.2", BoardPort + 1);
            link.SetOnRequestCommand("RPM", member);
            link.Connect();
            try
            {
                IPEndPoint from = null;
                byte[] answer = board.Receive(ref from);
                answer[answer.Length - 1] ^= 1;
                board.Send(answer, answer.Length, new IPEndPoint(IPAddress.Loopback, BoardPort + 1));
                Assert.Equal(Tuple.Create(ConnectionStatus.Communication_Error, (byte)0, (string)null), member.Next());
            }
            finally { link.Disconnect(); }
        }
    }

    [Fact]
    public void NoAnswerGivesTimeoutAndOneRetry()
    {
        using (var board = FakeBoard(BoardPort + 2))
        {
            var member = new Member();
            var link = new Ethernet_Communication("127.0.0.2", BoardPort + 2);
            link.SetOnRequestCommand("RPM", member);
            link.Connect();
            try
            {
                IPEndPoint from = null;
                byte[] first = board.Receive(ref from);
                Assert.Equal(first, board.Receive(ref from));
                Assert.Equal(ConnectionStatus.Timeout, member.Next().Item1);
                Assert.Equal(ConnectionStatus.Timeout, member.Next().Item1);
                Assert.Throws<SocketException>(() => board.Receive(ref from));
            }
            finally { link.Disconnect(); }
        }
    }

    class Pulser : PulserInterfacing
    {
        public readonly BlockingCollection<Tuple<ConnectionStatusPulser, byte[]>> Answers = new BlockingCollection<Tuple<ConnectionStatusPulser, byte[]>>();

        public Pulser() : base(PulserPort) { }

        public override void AnswerNotify(ConnectionStatusPulser cs, byte[] ans)
        {
            Answers.Add(Tuple.Create(cs, ans));
            base.AnswerNotify(cs, ans);
        }

        public byte[] Setting(int first, int last, params byte[] data)
        {
            byte[] frame = InitSettingMessage(first, last);
            data.CopyTo(frame, DATA_FIELD_POSTION);
            SendMessage(frame);
            return frame;
        }
    }

    static int Xor(byte[] frame, int from, int to)
    {
        int x = 0;
        for (int i = from; i < to; i++) x ^= frame[i];
        return x;
    }

    [Fact]
    public void SettingFrameReachesThePulserAndItsReplyComesBack()
    {
        var pulser = new Pulser();
        try
        {
            byte[] frame = pulser.Setting(107, 108, 0x34, 0x12);
            Assert.Equal(0, Xor(frame, 0, 7));
            Assert.Equal(0, Xor(frame, 7, frame.Length));
            // Keep-alive replies (type 128) come too; the settings reply has type 129
            Tuple<ConnectionStatusPulser, byte[]> a;
            do Assert.True(pulser.Answers.TryTake(out a, 3000), "no reply");
            while (a.Item2 == null || a.Item2[8] != 129);
            Assert.Equal(ConnectionStatusPulser.WriteDataCorrect, a.Item1);
            Assert.Equal(frame.Skip(9), a.Item2.Skip(9));
        }
        finally { pulser.CloseConnection(); }
    }
}
