/*
 * Holds the state of an injection test client: a large sensor snapshot, pump and injector flag
 * structs, fixed four-character command strings and bit masks, plus the accessors and helpers that
 * act on them. UpdatePumpState and UpdateInjectorState turn the raw words in the static
 * currentData snapshot into named booleans, so they must run after currentData is refreshed for
 * the getters to report current values. Pressure readings are scaled linearly with calibration
 * coefficients and averaged over a shared sample list. Outgoing bytes go through one
 * SocketTransport, as datagrams or UDP packets. Most state is static, so it is shared by every
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;

internal partial class InjectionTester
{
	/// <summary>
	/// Value-type snapshot: copies made by GetSensorData still share the CylinderValues and
	/// PayloadBuffer arrays, because those fields are references.
	/// </summary>
	public struct SensorData
	{
		public short Reading1;

		public short Reading2;

		public short Reading3;

		public short Reading4;

		public ushort StatusWord;

		public uint RawPairA;

		public uint RawPairB;

		public uint RawTemp;

		public float TempCelsiusA;

		public uint RawPairC;

		public uint RawPairD;

		public float TempCelsiusB;

		public uint RawPairE;

		public uint RawPairF;

		public float TempCelsiusC;

		public string BytesText;

		public string[] CylinderValues;

		public short PressureRaw;

		public short RevolutionCount;

		public float PressureAverage;

		public int ControlValue;

		public ushort ControlWord;

		public float CylinderPressure;

		public float InjectionTime;

		public byte SlotA;

		public byte ErrorCodeA;

		public byte ErrorCodeB;

		public uint StatusBits;

		public byte[] PayloadBuffer;

		public float CalibrationA;

		public float CalibrationB;

		public float CalibrationC;

		public float Temperature;

		public ushort ExtraWord;

		public byte ExtraByte;
	}

	/// <summary>
	/// Filled from bits of StatusWord by UpdatePumpState.
	/// </summary>
	public struct PumpTestFlags
	{
		public bool Enabled;

		public bool Running;

		public bool Alarm;

		public bool Reset;
	}

	/// <summary>
	/// UpdateInjectorState sets only the first eight flags from StatusBits. Bypass, Manual and the
	/// two offsets keep whatever SetInjectorState last stored.
	/// </summary>
	public struct InjectorTestFlags
	{
		public bool ValveOpen;

		public bool Ready;

		public bool Primed;

		public bool Heated;

		public bool Active;

		public bool Locked;

		public bool Pressurized;

		public bool Fault;

		public bool Bypass;

		public bool Manual;

		public int OffsetA;

		public int OffsetB;
	}

	/// <summary>
	/// Backed by a byte, so the nineteen members take the values 0 through 18 in declaration order.
	/// </summary>
	public enum EventCode : byte
	{
		Value0,
		Value1,
		Value2,
		Value3,
		Value4,
		Value5,
		Value6,
		Value7,
		Value8,
		Value9,
		Value10,
		Value11,
		Value12,
		Value13,
		Value14,
		Value15,
		Value16,
		Value17,
		Value18
	}

	/// <summary>
	/// Every command mnemonic is exactly four characters long, with shorter names padded by spaces
	/// to that width.
	/// </summary>
	public const string CmdBp0 = "BP0 ";

	public const string CmdC0 = "C 0 ";

	public const string CmdD4 = "D 4 ";

	public const string CmdD6 = "D 6 ";

	public const string CmdFo0 = "FO0 ";

	public const string CmdFs0 = "FS0 ";

	public const string CmdFs1 = "FS1 ";

	public const string CmdFs2 = "FS2 ";

	public const string CmdFs3 = "FS3 ";

	public const string CmdFs4 = "FS4 ";

	public const string CmdFs5 = "FS5 ";

	public const string CmdH0 = "H 0 ";

	public const string CmdJ0 = "J 0 ";

	public const string CmdJ2 = "J 2 ";

	public const string CmdPw0 = "PW0 ";

	public const string CmdPw1 = "PW1 ";

	public const string CmdLi0 = "LI0 ";

	public const string CmdP0 = "P 0 ";

	public const string CmdQ0 = "Q 0 ";

	public const string CmdQ1 = "Q 1 ";

	public const string CmdR1 = "R 1 ";

	public const string CmdRs0 = "RS0 ";

	public const string CmdSt1 = "ST1 ";

	public const string CmdSt0 = "ST0 ";

	public const string CmdSt2 = "ST2 ";

	public const string CmdX2 = "X 2 ";

	public const string CmdX7 = "X 7 ";

	public const string CmdX8 = "X 8 ";

	public const string CmdY0 = "Y 0 ";

	public const string CmdA2 = "A 2 ";

	public const string CmdEs0 = "ES0 ";

	public const string CmdI0 = "I 0 ";

	public const string CmdT1 = "T 1 ";

	public const string CmdT2 = "T 2 ";

	public const string CmdT3 = "T 3 ";

	public const string CmdV0 = "V 0 ";

	public const string CmdVf0 = "VF0 ";

	public const string CmdMi0 = "MI0 ";

	public const string CmdU4 = "U 4 ";

	public const string CmdSpry = "SPRY";

	public const string CmdGetm = "GETM";

	public const string CmdMstr = "MSTR";

	public const string CmdExem = "EXEM";

	public const string CmdRdy = "RDY ";

	public const string CmdMexe = "MEXE";

	public const string CmdStom = "STOM";

	public const string CmdExec = "EXEC";

	public const string CmdCexe = "CEXE";

	/// <summary>
	/// Every send and the disconnect in StopTransport go through this single transport. It must be
	/// assigned before any of them runs, or they throw NullReferenceException.
	/// </summary>
	private SocketTransport transport;

	private ThreadStart workerStart;

	private Thread workerThread;

	/// <summary>
	/// These flags and the sample buffers below are static, so all InjectionTester instances read
	/// and write the same values.
	/// </summary>
	private static bool workerRunning;

	private ThreadStart receiverStart;

	private Thread receiverThread;

	private static bool receiving;

	public static int TotalCount;

	/// <summary>
	/// GetAveragePressure averages this list.
	/// </summary>
	private static List<float> pressureSamples;

	private static float[] pressureHistory;

	private static int historyIndex;

	private static bool historyFilled;

	private const int HistorySize = 10;

	/// <summary>
	/// Shared snapshot that the flag updaters and all getters read. GetSensorData hands out a copy,
	/// not the stored value.
	/// </summary>
	private static SensorData currentData;

	/// <summary>
	/// Single-bit masks typed as ushort. The uint masks below cover bits 0 through 17.
	/// </summary>
	public const ushort ShortMask2 = 2;

	public const ushort ShortMask4 = 4;

	public const ushort ShortMask8 = 8;

	public const ushort ShortMask16 = 16;

	public const ushort ShortMask2048 = 2048;

	public const ushort ShortMask8192 = 8192;

	/// <summary>
	/// Instance fields, unlike currentData, so each tester keeps its own flags.
	/// </summary>
	public PumpTestFlags PumpState;

	public InjectorTestFlags InjectorState;

	public const uint Mask1 = 1u;

	public const uint Mask2 = 2u;

	public const uint Mask4 = 4u;

	public const uint Mask8 = 8u;

	public const uint Mask16 = 16u;

	public const uint Mask32 = 32u;

	public const uint Mask64 = 64u;

	public const uint Mask128 = 128u;

	public const uint Mask256 = 256u;

	public const uint Mask512 = 512u;

	public const uint Mask1024 = 1024u;

	public const uint Mask2048 = 2048u;

	public const uint Mask4096 = 4096u;

	public const uint Mask8192 = 8192u;

	public const uint Mask16384 = 16384u;

	public const uint Mask32768 = 32768u;

	public const uint Mask65536 = 65536u;

	public const uint Mask131072 = 131072u;

	public bool SimulationMode;

	/// <summary>
	/// Supplies koeff_press and offeset_press to ConvertPressure. It must be non-null before any
	/// conversion.
	/// </summary>
	private ZALVOTRA.Calibration calibration;

	private byte statusCounter;

	/// <summary>
	/// Static, so a request marked by one instance is seen by all of them.
	/// </summary>
	private static bool pendingRequest;

	private static byte skipSamples;

	public int GetFrameTotal()
	{
		return TotalCount;
	}

	public float GetAveragePressure()
	{
		// Fallback value, returned when averaging fails.
		float a = IntConstants.dfi(8);
		// Average throws on an empty list, and this catch swallows any exception, so an empty or
		// missing sample list returns the fallback instead of an error. The result is rounded to
		// cvd(1) decimal places.
		try
		{
			a = (float)Math.Round(pressureSamples.Average(), IntConstants.cvd(1));
		}
		catch
		{
		}
		return a;
	}

	public void StopTransport()
	{
		// The static flag is written before Disconnect, and it affects receiving for every
		// instance.
		receiving = IntConstants.cvd(2) != 0;
		transport.Disconnect();
	}

	public bool GetPendingRequest()
	{
		return pendingRequest;
	}

	/// <summary>
	/// Takes no argument and always writes the same constant-derived value.
	/// </summary>
	public void SetPendingRequest()
	{
		pendingRequest = IntConstants.cvd(2) != 0;
	}

	/// <summary>
	/// Linear scaling: raw 200 with koeff 0.1 and offset 1.5 gives 200 × 0.1 + 1.5 = 21.5.
	/// </summary>
	private float ConvertPressure(int a)
	{
		return (float)a * calibration.koeff_press + calibration.offeset_press;
	}

	/// <summary>
	/// Each flag tests whether all bits of a mask are present in StatusBits, using (x &amp; m) ==
	/// m, which is always true for a zero mask. It stores the boolean from cvd(4) on a match and
	/// from cvd(2) otherwise. The cast to int keeps the same bit pattern, so the AND compares the
	/// same bits.
	/// </summary>
	private void UpdateInjectorState()
	{
		if (((int)currentData.StatusBits & IntConstants.cvd(4)) == IntConstants.cvd(4))
		{
			InjectorState.ValveOpen = (IntConstants.cvd(4) != 0);
		}
		else
		{
			InjectorState.ValveOpen = (IntConstants.cvd(2) != 0);
		}
		if (((int)currentData.StatusBits & IntConstants.cvd(1)) == IntConstants.cvd(1))
		{
			InjectorState.Ready = (IntConstants.cvd(4) != 0);
		}
		else
		{
			InjectorState.Ready = (IntConstants.cvd(2) != 0);
		}
		if (((int)currentData.StatusBits & IntConstants.cvd(6)) == IntConstants.cvd(6))
		{
			InjectorState.Primed = (IntConstants.cvd(4) != 0);
		}
		else
		{
			InjectorState.Primed = (IntConstants.cvd(2) != 0);
		}
		if (((int)currentData.StatusBits & IntConstants.cvd(0)) == IntConstants.cvd(0))
		{
			InjectorState.Heated = (IntConstants.cvd(4) != 0);
		}
		else
		{
			InjectorState.Heated = (IntConstants.cvd(2) != 0);
		}
		if (((int)currentData.StatusBits & IntConstants.cvd(384)) == IntConstants.cvd(384))
		{
			InjectorState.Active = (IntConstants.cvd(4) != 0);
		}
		else
		{
			InjectorState.Active = (IntConstants.cvd(2) != 0);
		}
		if (((int)currentData.StatusBits & IntConstants.cvd(385)) == IntConstants.cvd(385))
		{
			InjectorState.Locked = (IntConstants.cvd(4) != 0);
		}
		else
		{
			InjectorState.Locked = (IntConstants.cvd(2) != 0);
		}
		if (((int)currentData.StatusBits & IntConstants.cvd(358)) == IntConstants.cvd(358))
		{
			InjectorState.Pressurized = (IntConstants.cvd(4) != 0);
		}
		else
		{
			InjectorState.Pressurized = (IntConstants.cvd(2) != 0);
		}
		if (((int)currentData.StatusBits & IntConstants.cvd(386)) == IntConstants.cvd(386))
		{
			InjectorState.Fault = (IntConstants.cvd(4) != 0);
		}
		else
		{
			InjectorState.Fault = (IntConstants.cvd(2) != 0);
		}
	}

	/// <summary>
	/// Same all-bits test as UpdateInjectorState, applied to StatusWord. The ushort is promoted to
	/// int before the AND, so no bits are lost.
	/// </summary>
	private void UpdatePumpState()
	{
		if ((currentData.StatusWord & IntConstants.cvd(1)) == IntConstants.cvd(1))
		{
			PumpState.Enabled = (IntConstants.cvd(4) != 0);
		}
		else
		{
			PumpState.Enabled = (IntConstants.cvd(2) != 0);
		}
		if ((currentData.StatusWord & IntConstants.cvd(6)) == IntConstants.cvd(6))
		{
			PumpState.Running = (IntConstants.cvd(4) != 0);
		}
		else
		{
			PumpState.Running = (IntConstants.cvd(2) != 0);
		}
		if ((currentData.StatusWord & IntConstants.cvd(10)) == IntConstants.cvd(10))
		{
			PumpState.Alarm = (IntConstants.cvd(4) != 0);
		}
		else
		{
			PumpState.Alarm = (IntConstants.cvd(2) != 0);
		}
		if ((currentData.StatusWord & IntConstants.cvd(18)) == IntConstants.cvd(18))
		{
			PumpState.Reset = (IntConstants.cvd(4) != 0);
		}
		else
		{
			PumpState.Reset = (IntConstants.cvd(2) != 0);
		}
	}

	/// <summary>
	/// Returns a struct copy, so editing the result does not change currentData except through its
	/// shared arrays.
	/// </summary>
	public SensorData GetSensorData()
	{
		return currentData;
	}

	/// <summary>
	/// Overwrites only CylinderPressure in the shared snapshot, using the same constant that
	/// GetAveragePressure returns as its fallback.
	/// </summary>
	public void SetPressureSample()
	{
		currentData.CylinderPressure = IntConstants.dfi(8);
	}

	public PumpTestFlags GetPumpState()
	{
		return PumpState;
	}

	public InjectorTestFlags GetInjectorState()
	{
		return InjectorState;
	}

	/// <summary>
	/// Replaces every flag at once, including Bypass, Manual and the offsets, which the updater
	/// never sets.
	/// </summary>
	public void SetInjectorState(InjectorTestFlags a)
	{
		InjectorState = a;
	}

	/// <summary>
	/// Sends the whole array length, so a null array throws before the transport is reached.
	/// </summary>
	private void SendDatagram(byte[] a)
	{
		transport.SendDatagramTo(a, a.Length);
	}

	/// <summary>
	/// Same length handling as SendDatagram, but through the transport's SendUdp path.
	/// </summary>
	private void SendPacket(byte[] a)
	{
		transport.SendUdp(a, a.Length);
	}

	private void RequestStatus()
	{
		// The buffer's name is taken from string vault entry 7190, and SendMessage performs the
		// send.
		NamedBuffer a = new NamedBuffer(StringVault.GetString(7190));
		SendMessage(a);
	}
}
