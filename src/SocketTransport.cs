/*
 * Wraps one shared local socket, used either as a TCP listener or as a bound UDP socket, plus an
 * optional UDP client that sends to a named host. The constructor only stores the ports, backlog
 * and host. StartListening or TryBind then creates the shared socket, and whichever runs last
 * replaces the other. Accept, ReceiveFrom, SendTo and Disconnect all work on that shared socket,
 * while SendUdp works only after TryResolveHost has built the UDP client. Accepted client sockets
 * pass in and out by ref, and the caller closes them through ShutdownSocket; most methods swallow
 * exceptions.
 */
using System;
using System.Net;
using System.Net.Sockets;

internal class SocketTransport
{
    private Socket socket;
    /// <summary>
    /// TryBind sets this to an any-address endpoint, and ReceiveFrom then overwrites it with each
    /// datagram's sender, so SendDatagramTo replies to the latest sender.
    /// </summary>
    private EndPoint remoteEndPoint;
    private int localPort;
    private int backlog;
    private int remotePort;
    private string remoteHost;
    private IPEndPoint remoteIpEndPoint;
    private UdpClient udpClient;

    public SocketTransport(int localPort, int backlog, int remotePort, string remoteHost)
    {
        this.localPort = localPort;
        this.backlog = backlog;
        this.remotePort = remotePort;
        this.remoteHost = remoteHost;
    }

    /// <summary>
    /// Leaves the ports and backlog at zero and the host null, so TryResolveHost returns false.
    /// </summary>
    public SocketTransport()
    {
    }

    public void StartListening()
    {
        socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        socket.Bind(new IPEndPoint(IPAddress.Any, localPort));
        // Any failure in create, bind or listen is passed on to the caller.
        socket.Listen(backlog);
    }

    public bool TryBind()
    {
        bool result;
        try
        {
            IPEndPoint localEndPoint = new IPEndPoint(IPAddress.Any, localPort);
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.Bind(localEndPoint);
            IPEndPoint anyEndPoint = new IPEndPoint(IPAddress.Any, 0);
            remoteEndPoint = anyEndPoint;
            result = true;
        }
        catch (Exception)
        {
            result = false;
        }
        return result;
    }

    public bool TryResolveHost()
    {
        bool result;
        try
        {
            // Giving the host and port here fixes the default remote endpoint, which lets SendUdp
            // call Send without an endpoint.
            udpClient = new UdpClient(remoteHost, remotePort);
            IPHostEntry hostEntry = Dns.GetHostEntry(remoteHost);
            remoteIpEndPoint = new IPEndPoint(hostEntry.AddressList[0], remotePort);
            result = true;
        }
        catch (Exception)
        {
            result = false;
        }
        return result;
    }

    public void SendUdp(byte[] data, int length)
    {
        try
        {
            // Needs a successful TryResolveHost first; otherwise the call throws and the exception
            // is swallowed, so nothing is sent.
            udpClient.Send(data, length);
        }
        catch (Exception)
        {
        }
    }

    public void AcceptAndReceive(ref Socket client, ref byte[] buffer, ref int received)
    {
        try
        {
            // Accept blocks until a client connects, and Receive reads at most buffer.Length
            // bytes.
            client = socket.Accept();
            // A result of 0 means the peer closed, or that Accept or Receive threw.
            received = client.Receive(buffer);
        }
        catch (Exception)
        {
            received = 0;
        }
    }

    public void AcceptClient(ref Socket client)
    {
        try
        {
            // On failure, client keeps whatever value the caller passed in.
            client = socket.Accept();
        }
        catch (Exception)
        {
        }
    }

    public void ReceiveOnSocket(ref Socket client, ref byte[] buffer, ref int received)
    {
        try
        {
            received = client.Receive(buffer);
        }
        catch (Exception)
        {
            received = 0;
        }
    }

    public void ReceiveDatagram(ref byte[] buffer, ref int received)
    {
        try
        {
            // On failure, received keeps its previous value, unlike ReceiveOnSocket, which sets it
            // to zero.
            received = socket.ReceiveFrom(buffer, ref remoteEndPoint);
        }
        catch (Exception)
        {
        }
    }

    public void SendDatagramTo(byte[] data, int length)
    {
        try
        {
            socket.SendTo(data, length, SocketFlags.None, remoteEndPoint);
        }
        catch (Exception)
        {
        }
    }

    public void SendPartOnSocket(ref Socket client, byte[] data, int length)
    {
        try
        {
            client.Send(data, length, SocketFlags.None);
        }
        catch (Exception)
        {
        }
    }

    public void SendOnSocket(ref Socket client, byte[] data)
    {
        try
        {
            client.Send(data);
        }
        catch (Exception)
        {
        }
    }

    public void ShutdownSocket(ref Socket client)
    {
        try
        {
            // Shutdown errors, such as on an already disconnected socket, are ignored so that
            // Close still runs.
            client.Shutdown(SocketShutdown.Both);
        }
        catch (Exception)
        {
        }
        client.Close();
    }

    public void Disconnect()
    {
        // Closes only the shared socket, so accepted clients and the UDP client stay open.
        socket.Close();
    }

    public bool IsSocketConnected(ref Socket client)
    {
        // Connected reports the state as of the last socket operation and does not probe the peer.
        return client.Connected;
    }
}
