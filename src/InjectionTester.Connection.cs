using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

internal partial class InjectionTester
{
	/// <summary>
	/// The board is reached at the address and port of the bench settings file (Form1.IP_Address,
	/// Form1.PortNumber); its answers come back to the same port number on this machine.
	/// </summary>
	public InjectionTester(bool simulation)
	{
		SimulationMode = simulation;
		calibration = new ZALVOTRA.Calibration().GetData();
		pressureSamples = new List<float>();
		int port = int.Parse(ZALVOTRA.Form1.PortNumber);
		transport = new SocketTransport(port, 1, port, ZALVOTRA.Form1.IP_Address);
	}

	/// <summary>
	/// Starts the worker, which asks the board for its status once a second, and the receiver,
	/// which counts and keeps the board's answers.
	/// </summary>
	public void StartWorker()
	{
		workerRunning = true;
		receiving = true;
		workerStart = new ThreadStart(RunWorker);
		workerThread = new Thread(workerStart) { IsBackground = true };
		workerThread.Start();
		receiverStart = new ThreadStart(RunReceiver);
		receiverThread = new Thread(receiverStart) { IsBackground = true };
		receiverThread.Start();
	}

	private void RunWorker()
	{
		if (!transport.TryResolveHost())
		{
			return;
		}
		while (workerRunning)
		{
			RequestStatus();
			Thread.Sleep(1000);
		}
	}

	private void RunReceiver()
	{
		if (!transport.TryBind())
		{
			return;
		}
		byte[] buffer = new byte[1024];
		while (receiving)
		{
			int received = 0;
			transport.ReceiveDatagram(ref buffer, ref received);
			if (received > 0)
			{
				TotalCount++;
				currentData.PayloadBuffer = buffer.Take(received).ToArray();
				currentData.BytesText = Encoding.ASCII.GetString(currentData.PayloadBuffer);
			}
		}
	}

	/// <summary>
	/// Sends the command name in ASCII followed by the buffer's data.
	/// </summary>
	private void SendMessage(NamedBuffer a)
	{
		byte[] message = Encoding.ASCII.GetBytes(a.Name);
		if (a.Length > 0)
		{
			message = message.Concat(a.Data.Take(a.Length)).ToArray();
		}
		SendPacket(message);
	}
}
