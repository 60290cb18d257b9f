/*
 * Declares nested value types and private delegate types inside the partial Form1 class; none of
 * them has methods, constructors or logic, only public fields and signatures. The structs group
 * command strings, usage counters, injector, pump and driver parameter records, test-step
 * settings, a snapshot of readings and ramp values. Because each is a struct, assigning or passing
 * one copies every field, so editing a copy leaves the stored instance unchanged; an instance kept
 * in a field or array element must be edited in place or written back. A default instance has null
 * strings, zero numbers, false bools and TimeSpan.Zero durations.
 */
using System;
using System.IO.Ports;
using System.Timers;
using System.Windows.Forms;
using Connections;


namespace ZALVOTRA
{
	public partial class Form1 : Form, CommunicationMember
	{
		/// <summary>
		/// Holds one string per command or query, and nothing here assigns them, so any field read
		/// before it is set is null. Copying the struct copies all of its string references at
		/// once, which costs more than passing one reference.
		/// </summary>
		public struct COMANDI
		{
			public string SET_CORRENTE_DRVR;
			public string SET_CORRENTE_DRVP;
			public string SET_CORRENTE_RPO;
			public string SET_TENSIONE_INVERTER;
			public string SET_DISABILITAZIONE_REGOLATORI;
			public string SET_OFFSET_CELLA1;
			public string SET_OFFSET_CELLA2;
			public string SET_OFFSET_CELLA3;
			public string SET_OFFSET_INGRESSO_ANALOG;
			public string SET_COMMUTAZIONE_CORRENTI_DRV;
			public string SET_GUADAGNO_AN1;
			public string SET_GUADAGNO_AN2;
			public string SET_GUADAGNO_AN3;
			public string SET_GUADAGNO_AN4;
			public string SET_GUADAGNO_AN5;
			public string SET_OUTPUT_POTENZA;
			public string SET_USCITE1;
			public string SET_RELE1;
			public string SET_ALTE_TENSIONI;
			public string SET_IMPOSTA_PRESSIONE;
			/// <summary>
			/// The on and off forms are separate fields, so setting one never fills the other; each
			/// must be assigned on its own.
			/// </summary>
			public string SET_CONTROLLO_PRESSIONE_ON;
			public string SET_CONTROLLO_PRESSIONE_OFF;
			public string SET_SETPOINT_TEMPERATURA;
			public string TERMOREGOLAZIONE_ON;
			public string TERMOREGOLAZIONE_OFF;
			public string SET_DEFAULT;
			public string SET_MAC;
			public string SET_IP;
			/// <summary>
			/// The plain and "2" variants are independent fields with no shared value, and the same
			/// holds for PRELEVA_TARATURA and PRELEVA_TARATURA2 below.
			/// </summary>
			public string INVIO_TARATURA;
			public string INVIO_TARATURA2;
			public string SET_PORTA_LAN;
			public string SET_KP;
			public string SET_TI_TD;
			public string SET_PONTE1;
			public string SET_PONTE2;
			public string SET_SCRIVI_FPGA;
			public string SET_ATTIVA_PILOTAGGIO;
			public string SET_DISATTIVA_PILOTAGGIO;
			public string SET_LS2_ON;
			public string SET_LS2_OFF;
			public string SET_MODALITA_TEC;
			public string SET_MODALITA_DENSO;
			public string FASATURA_ENCODER;
			/// <summary>
			/// Vacuum on and off exist in "1" and "2" forms, giving four independent strings that
			/// are each null until assigned.
			/// </summary>
			public string SET_VACUUM_ON1;
			public string SET_VACUUM_ON2;
			public string SET_VACUUM_OFF1;
			public string SET_VACUUM_OFF2;
		    public string PRELEVA_TARATURA;
			public string PRELEVA_TARATURA2;
			public string READ_VERSIONE;
			public string READ_CELLE;
			public string READ_CORRENTI_DRV;
			public string READ_ANALOGICI;
			public string READ_CORRENTI;
			public string READ_CANALI_ANALOGICI_CONTROLLO;
			public string READ_TEMP1;
			public string READ_TEMP2;
			public string READ_TEMP3;
			public string READ_ATTUATORI;
			public string READ_RELE;
			public string READ_INPUTS1_16;
			public string READ_INPUTS17_20;
			public string READ_OUTPUT_PID;
			public string READ_FLUX_INJ;
			public string READ_FLUX_PUMP;
			public string READ_FPGA_REG;
			public string READ1;
			public string READ2;
			public string READ3;
			public string READ_MATRICOLA;
			public string READ_MAC;
			public string READ_IP;
			public string READ_KV1_KV2;
			public string READ_PORTA_LAN;
			public string READ_PID;
			public string SET_CONSENSO_RIPRISTINO;
			public string SET_START_MOTORE_ABB;
			public string SET_STOP_MOTORE_ABB;
			public string SET_START_MOTORE_KEB_RIGHT;
			public string SET_START_MOTORE_KEB_LEFT;
			public string SET_STOP_MOTORE_KEB_RIGHT;
			public string SET_STOP_MOTORE_KEB_LEFT;
			public string SET_POMPA_ON;
			public string SET_POMPA_OFF;
			public string SET_VENTOLA_ON;
			public string SET_VENTOLA_OFF;
			public string SET_RESISTENZA_ON;
			public string SET_RESISTENZA_OFF;
			public string KOBOLD_MISURA_POMPA;
			public string KOBOLD_MISURA_INIETTORE;
			/// <summary>
			/// Each valve name has its own ON and OFF pair, and an unset half of a pair stays null
			/// even when the other half is filled.
			/// </summary>
			public string SET_EVF_ON;
			public string SET_EVF_OFF;
			public string SET_EVD_ON;
			public string SET_EVD_OFF;
			public string SET_EVR_ON;
			public string SET_EVR_OFF;
			public string SET_EV1_ON;
			public string SET_EV1_OFF;
			public string SET_EV2_ON;
			public string SET_EV2_OFF;
			public string SET_EV3_ON;
			public string SET_EV3_OFF;
			public string SET_EV4_ON;
			public string SET_EV4_OFF;
			public string SET_EV5_ON;
			public string SET_EV5_OFF;
			public string SET_EV6_ON;
			public string SET_EV6_OFF;
			public string SET_ROTAZIONE_DESTRA_ABB;
			public string SET_ROTAZIONE_SINISTRA_ABB;
			public string SET_INJECTION_RATE;
			public string SET_POSIZIONE_E_TIPO_INJ;
			public string ATTIVA_ARIA;
			public string DISATTIVA_ARIA;
			public string INVIA_PWM;
			public string SET_START_PUMP_CR;
			public string SET_STOP_PUMP_CR;
			public string ENABLE_KIT;
			public string DISABLE_KIT;
			public string SET_ATTIVA_FUNZ_START_DRV;
			public string SET_ACQUISIZIONE_CAMPIONI_DRV;
			public string SET_RESET_PID;
			public string SET_RESET_FUNZ_RETE;
		}
		/// <summary>
		/// Counts are plain ints, which wrap to negative past int.MaxValue in C#'s default
		/// unchecked arithmetic instead of throwing.
		/// </summary>
		public struct COUNTERS
		{
			public int numero_tests;
			/// <summary>
			/// Starts at TimeSpan.Zero; adding to it with TimeSpan arithmetic throws
			/// OverflowException if the sum passes TimeSpan.MaxValue, unlike the int counters,
			/// which wrap.
			/// </summary>
			public TimeSpan time_test;
			public int numero_codifiche;
			public TimeSpan time_codifiche;
			public int test_pompe;
			public int test_iniettori;
			public int test_pompe_bosch;
			public int test_pompe_delphi;
			public int test_pompe_denso;
			public int test_pompe_siemens;
			public int codifiche_bosch;
			public int codifiche_delphi;
			public int codifiche_denso;
			public int free_pompa;
			public int free_iniettori;
		}
		/// <summary>
		/// Every field is a string, so nominal and measured values and the result are kept as text
		/// and need parsing before any numeric comparison.
		/// </summary>
		public struct DATATEST
		{
			public string nometest;
			public string valori_nominali;
			public string valori_test;
			public string esito;
			public string codifica;
		}
		public struct DATIDRV
		{
			public string Manufacturer;
			public string DRV_Code;
			/// <summary>
			/// Stored as float, so a value such as 1.1 is kept only approximately and exact
			/// equality checks against it can fail.
			/// </summary>
			public float NominalCurrent;
		}
		public struct DATIINIETTORE
		{
			public string PulseFileName;
			public string NewPulseFileName;
			public string Serial;
			public string Release;
			/// <summary>
			/// Being a byte, Points only holds 0 to 255; assigning a larger int needs an explicit
			/// cast, which keeps the low 8 bits, so (byte)300 gives 44.
			/// </summary>
			public byte Points;
			public string Manufacturer;
			public string InjectorCode;
			public string G3P_Kit;
			public string InjectorType;
			public string CharsMap;
			/// <summary>
			/// Also a byte, with the same 0 to 255 range and cast behaviour as Points.
			/// </summary>
			public byte NominalClass;
			public string Model;
			public string estensione_parametro;
			public string Calibration_Id;
			public string QR_SubscriptionNeeded;
			public string CODICE;
			public string OLD_CODICE;
			public string SN;
			/// <summary>
			/// These two are ints here, while DATIPOMPA declares its MaxRequiredPressure as short,
			/// so moving a value from this struct to that one needs a cast.
			/// </summary>
			public int ResponseTime;
			public int MaxRequiredPressure;
			public string TestForResponseTime;
			/// <summary>
			/// N1 to N10 are ten separate fields with no indexer, so code can't loop over them by
			/// number and must name each one.
			/// </summary>
			public string N1;
			public string N2;
			public string N3;
			public string N4;
			public string N5;
			public string N6;
			public string N7;
			public string N8;
			public string N9;
			public string N10;
			public string IsaL;
			public string IsaV;
			public string IsaVLP;
			public string IsaVMP;
			public string IsaVNP;
			public string CodeType;
			public int CheckSum_M;
			public int NumberOfCodeChars;

			public string ImageFileName;

			/// <summary>
			/// K_Coefficient is an int while the driving levels and times after it are floats, so
			/// arithmetic that mixes them is done in float.
			/// </summary>
			public int K_Coefficient;
			public float SlopeUp;
			public float SlopeDown;
			public float InRushLevel;
			public float HoldLevel;
			public float HighVoltage;
			public float OnTime;
			public float OffTime;
			public float TotalPulseTime;
			public float MaxInRushTime;
			public string family;
		}
		public struct DATIPOMPA
		{
			public string estensione;
			public string PulseFileName;
			public string Serial;
			public string Model;
			public string CalibrationTests;
			public string PressureLostTest;
			public string Release;
			public string N1;
			public string N2;
			public string N3;
			public string N4;
			public string N5;
			public string N6;
			public string N7;
			public string N8;
			public string N9;
			public string N10;
			public string date;
			public string Manufacturer;
			/// <summary>
			/// Declared short (−32768 to 32767); casting a larger int in unchecked code wraps, so
			/// (short)40000 becomes 40000 − 65536 = −25536.
			/// </summary>
			public short MaxRequiredPressure;
			public string PumpCode;
			public string PumpType;
			public string PumpEquipment;
			public string PressureControl;
			public string DRV_FileName;
			public string RegulatorType;
			public string PumpDirection;
			/// <summary>
			/// WorkingTemperature and InnerVolume are also shorts with the same range and wrapping
			/// on cast.
			/// </summary>
			public short WorkingTemperature;
			public float I_RegulatorCurrent;
			public float II_RegulatorCurrent;
			public short InnerVolume;
			public float I_RegulatorCurrentForInjTests;
			public float II_RegulatorCurrentForInjTests;
			/// <summary>
			/// Kept as a string, not as a parsed table, so its contents have to be interpreted
			/// before use.
			/// </summary>
			public string RPO_Table;
			public float SwitchingCurrent;
			public float MaximumRegulatorCurrent;
			public float MinimumRegulatorCurrent;
			public float SCV_HighVoltage;
			public float SCV_CurrentLevel;
			public float SCV_SlopeUp;
			public string SCV_SlopeMultiplier;
			public string default_vacuum;
            public string VacuumPressure;

		}
		public struct DATITEST
		{
			public string Name;
			public string Info;
			public string Measurement;
			public int AdjustingTime;
			public int MeasurementTime;
			/// <summary>
			/// Defaults to 0; if it is used as a divisor, float division by zero gives Infinity or
			/// NaN instead of throwing, so a default instance produces no error, only an unusable
			/// result.
			/// </summary>
			public float FlowDivisor;
			public float NominalFlow;
			public float FlowRange;
			public float DirectNominalFlow;
			public float DirectFlowRange;
			public int MotorSpeed;
			public int SettedPressure;
			public int TestPressure;
			public int InjectionRate;
			public float InRushTime;
			public float HoldTime;
			public float TotalPulseTime;
			public int priorita;
			/// <summary>
			/// CodingFlowRange is a float next to the int MaxCorrection, so comparisons between the
			/// two are done in float.
			/// </summary>
			public float CodingFlowRange;
			public int MaxCorrection;
			public string CodeField;
			public int TestTime;
			public int Position;
			public float Resolution;
			public int Pulser_HV;
		}
		/// <summary>
		/// A default instance has Index 0 with null strings, so it can't be told apart from a real
		/// entry whose index is 0 by Index alone.
		/// </summary>
		public struct INCT
		{
			public int Index;
			public string Manufacturer;
			public string Model;
		}
		public struct PILOTAGGIO_INJ
		{
			public string Name;
			public string Release;
			public string N1;
			public string N2;
			public string N3;
			public string N4;
			public string N5;
			/// <summary>
			/// The r, t and rcnf groups each list the same eight phases in the same order, from
			/// slopeup to stop, so a change to one phase list should be matched in the other two.
			/// </summary>
			public int rslopeup;
			public int rinrush1;
			public int rboost;
			public int rinrush2;
			public int rslopedw;
			public int rhold;
			public int rslopeend;
			public int rstop;
			public int tslopeup;
			public int tinrush1;
			public int tboost;
			public int tinrush2;
			public int tslopedw;
			public int thold;
			public int tslopeend;
			public int tstop;
			public int rcnfslopeup;
			public int rcnfinrush1;
			public int rcnfboost;
			public int rcnfinrush2;
			public int rcnfslopedw;
			public int rcnfhold;
			public int rcnfslopeend;
			public int rcnfstop;

			/// <summary>
			/// cam1 to cam6 are separate ints with no array form, so code has to name each one.
			/// </summary>
			public int cam1;
			public int cam2;
			public int cam3;
			public int cam4;
			public int cam5;
			public int cam6;

			public int densoscv;
			public int scv_maxonangle;

			public int HighVoltage;
			
			/// <summary>
			/// These three are strings, so any numeric use has to parse them first.
			/// </summary>
			public string resistenza;
			public string impedenza;
			public string capacita;
		}
		/// <summary>
		/// Pairs a test name with integer thresholds, an offset and a pressure, all zero by
		/// default.
		/// </summary>
		public struct SOGLIOLE
		{
			public string test;
			public int trigger;
			public int trigger2;
			public int offset;
			public int pressione;
		}
		/// <summary>
		/// Mixes double and float members, for example tempolio is double while fluxpompa is float,
		/// so assigning between them needs an explicit cast that loses precision.
		/// </summary>
		public struct STORAGE
		{
			public double tempolio;
			public double tempolio_uscita;
			/// <summary>
			/// Each old_ field sits beside its current counterpart, such as tempolio, presrail,
			/// fluxinj and fluxpompa, and all start at zero, so the first comparison between an old
			/// and a current value is made against 0.
			/// </summary>
			public double old_tempolio;
			public double old_tempolio_uscita;
			public double tempIN;
			public double tempOUT;
			public double presrail;
			public double old_presrail;
			public double mAflussimetro;
			/// <summary>
			/// The status flags all start false, so a fresh instance reports every condition as off
			/// until it is filled in.
			/// </summary>
			public bool pressostato;
			public bool Emergenza;
			public bool max_oil;
			public bool alarm1_inverter;
			public bool min_oil;
			public bool alarm2_inverter;
			public bool cover;
			public bool termostato;
			public float efficiency;
			public float fluxpompa;
			public float fluxinj;
			public float old_fluxinj;
			public float old_fluxpompa;
			public double old_pressione_ingresso;
			/// <summary>
			/// Both are doubles at 0 by default, and nothing here keeps SemiPeriod tied to
			/// TimePeriod; whatever sets one must set the other.
			/// </summary>
			public double TimePeriod;
			public double SemiPeriod;
		}
		public struct TESTDRV_CONTINUITY
		{
			public string test;
			public float DRV_Current;
			public int WaitingTime;
			public int MeasurementTime;
		}
		/// <summary>
		/// Has the same shape as TESTDRV_FUNCTIONALITYUP except that InitialPressure takes the
		/// place of MaxPressure; the two are distinct types and can't be assigned to each other.
		/// </summary>
		public struct TESTDRV_FUNCTIONALITYDOWN
		{
			public string test;
			public int MotorSpeed;
			public int InitialPressure;
			public string ReferenceGraph;
		}
		public struct TESTDRV_FUNCTIONALITYUP
		{
			public string test;
			public int MotorSpeed;
			public int MaxPressure;
			public string ReferenceGraph;
		}
		public struct TEST_AIRCLEANING
		{
			public string Test;
			public string Vacuum;
			public int TestTime;
			public int MotorSpeed;
			public int SettedPressure;
			public float I_RegulatorCurrent;
			public float II_RegulatorCurrent;
			public float DRV_Current;
		}
		/// <summary>
		/// I1 and I2 each have their own adjusting time besides the shared AdjustingTime, giving
		/// three separate timing values that all default to 0.
		/// </summary>
		public struct TEST_CALIBRATION
		{
			public string Test;
			public string Vacuum;
			public int AdjustingTime;
			public int AdjustingTime_I1;
			public int AdjustingTime_I2;
			public int TestTime;
			public int MotorSpeed;
			public int SettedPressure;
			public float MinFlow;
			public float MaxFlow;
			public float Min_Is;
			public float Max_Is;
			public float I1;
			public float I2;
			public float Is_Offset;
			public float MinBackFlow;
			public float MaxBackFlow;
		}
		/// <summary>
		/// Has the same fields as TEST_EFFICIENCY without MinBackFlow and MaxBackFlow.
		/// </summary>
		public struct TEST_DENSOEXT
		{
			public string Test;
            public string Vacuum;
			public int AdjustingTime;
			public int TestTime;
			public int SlopeTime;
			public int MeasurementTime;
			public int MotorSpeed;
			public int SettedPressure;
			public int MinPressure;
			public float MinFlow;
			public float MaxFlow;
			public float I_RegulatorCurrent;
			public float II_RegulatorCurrent;
			public float DRV_Current;
			public bool SCV1_Enable;
			public bool SCV2_Enable;
			public float SCV_HighVoltage;
			public float SCV_CurrentLevel;
			public float SCV_SlopeUp;
			public int SCV_DutyCycle;
			public float NominalFlow;
			/// <summary>
			/// FlowRange is an int here but a float in DATITEST, so copying that value in needs an
			/// explicit cast that truncates toward zero: 2.7f becomes 2.
			/// </summary>
			public int FlowRange;
		}
		/// <summary>
		/// Its fields match TEST_REGULATOR name for name and in the same order, yet C# gives no
		/// conversion between two struct types, so moving data from one to the other means copying
		/// each field.
		/// </summary>
		public struct TEST_EFFICIENCY
		{
			public string Test;
            public string Vacuum;
			public int AdjustingTime;
			public int TestTime;
			public int SlopeTime;
			public int MeasurementTime;
			public int MotorSpeed;
			public int SettedPressure;
			public int MinPressure;
			public float MinFlow;
			public float MaxFlow;
			public float MinBackFlow;
			public float MaxBackFlow;
			public float I_RegulatorCurrent;
			public float II_RegulatorCurrent;
			public float DRV_Current;
			public bool SCV1_Enable;
			public bool SCV2_Enable;
			public float SCV_HighVoltage;
			public float SCV_CurrentLevel;
			public float SCV_SlopeUp;
			public int SCV_DutyCycle;
			public float NominalFlow;
			public int FlowRange;
		}
		/// <summary>
		/// Has the same fields as TEST_EFFICIENCY, but AdjustingTime is declared after the
		/// regulator currents; field order has no effect on named access.
		/// </summary>
		public struct TEST_LOWSPEED
		{
			public string Test;
            public string Vacuum;
			public int TestTime;
			public int SlopeTime;
			public int MeasurementTime;
			public int MotorSpeed;
			public int SettedPressure;
			public int MinPressure;
			public float MinFlow;
			public float MaxFlow;
			public float MinBackFlow;
			public float MaxBackFlow;
			public float I_RegulatorCurrent;
			public float II_RegulatorCurrent;
			public int AdjustingTime;
			public float DRV_Current;
			public bool SCV1_Enable;
			public bool SCV2_Enable;
			public float SCV_HighVoltage;
			public float SCV_CurrentLevel;
			public float SCV_SlopeUp;
			public int SCV_DutyCycle;
			public float NominalFlow;
			public int FlowRange;
		}
		/// <summary>
		/// Differs from the other test structs in having WarningPressure and no SettedPressure,
		/// AdjustingTime or back-flow limits.
		/// </summary>
		public struct TEST_PRESSURELOST
		{
			public string Test;
            public string Vacuum;
			public int TestTime;
			public int SlopeTime;
			public int MeasurementTime;
			public int MotorSpeed;
			public int WarningPressure;
			public int MinPressure;
			public float MinFlow;
			public float MaxFlow;
			public float I_RegulatorCurrent;
			public float II_RegulatorCurrent;
			public float DRV_Current;
			public bool SCV1_Enable;
			public bool SCV2_Enable;
			public float SCV_HighVoltage;
			public float SCV_CurrentLevel;
			public float SCV_SlopeUp;
			public int SCV_DutyCycle;
			public float NominalFlow;
			public int FlowRange;

		}
		public struct TEST_REGULATOR
		{
			public string Test;
            public string Vacuum;
			public int AdjustingTime;
			public int TestTime;
			public int SlopeTime;
			public int MeasurementTime;
			public int MotorSpeed;
			public int SettedPressure;
			public int MinPressure;
			public float MinFlow;
			public float MaxFlow;
			public float MinBackFlow;
			public float MaxBackFlow;
			public float I_RegulatorCurrent;
			public float II_RegulatorCurrent;
			public float DRV_Current;
			public bool SCV1_Enable;
			public bool SCV2_Enable;
			public float SCV_HighVoltage;
			public float SCV_CurrentLevel;
			public float SCV_SlopeUp;
			public int SCV_DutyCycle;
			public float NominalFlow;
			public int FlowRange;
		}

		/// <summary>
		/// Parameterless void signature; invoking a variable of this type while it is null throws
		/// NullReferenceException, and a combined delegate runs its targets in the order they were
		/// added.
		/// </summary>
		private delegate void PhaseHandler();

		/// <summary>
		/// Same shape as PhaseHandler but a distinct type, so an instance of one can't be assigned
		/// to a variable of the other without wrapping it.
		/// </summary>
		private delegate void UiUpdateHandler();

		/// <summary>
		/// A third parameterless void type, and it follows the same null and multicast rules as the
		/// two above.
		/// </summary>
		private delegate void CycleHandler();

		public struct str_PressureRamp
		{
			/// <summary>
			/// An int is 32 bits, which matches the four bytes named beside this field.
			/// </summary>
			public int dest_pressure;			//	pressure	(Command 10/12/14/16) 4 bytes
			public int start_pressure;		//	starting pressure (command 10/12)custom 
			public int intermediate_pressure;	//	max pressure in case of command 14/16  custom norm, field deleted
			/// <summary>
			/// As a byte it holds 0 to 255, and a cast from a larger value keeps only the low 8
			/// bits, so (byte)(255 + 1) gives 0.
			/// </summary>
			public byte state;		// state of machine	custom norm, field deleted
		}
	}
}
