/*
 * Describes one test step of an injector record as settable properties over private fields, with
 * no validation. The constructor sets CodeField to NONE and most numeric settings to -1. TimeAdj,
 * TimeMeas, Pressure and RPM start at 0, and the strings start at null.
 */
namespace ZALVOTRA
{
    public class TestData
    {
        #region variabili_var_private

        private string _tp;

        private string _name_test;

        private BoschTestsNames _bt;

        private MeasurementType _mt;  

        /// <summary>
        /// _timeAdj, _timeMeas, _pressione and _rpm are not set by the constructor, so a value
        /// never assigned reads as 0 and looks the same as an explicit 0.
        /// </summary>
        private int _timeAdj;

        private int _timeMeas;

        private int _v_power;

        private int _pressione;

        private int _rpm;

        private int _pulse;

        private int _injrate;

        private float _target;

        private float _tolerance;

        private float _stdDev;

        private float _coding_flow_range;

        private float _resolution;

        private int _maxCorrection;

        private int _pos;

        #endregion

        /// <summary>
        /// A fresh instance reads, for example, Pulse == -1 and Position == -1 but Pressure == 0,
        /// so a check for a missing value can use -1 only for the members set here.
        /// </summary>
        public TestData()
        {
            // CodeField starts at NONE, whichever BoschTestsNames member has the underlying value
            // 0.
            _bt = BoschTestsNames.NONE;

            _pos = -1;
            _pulse = -1;
            _v_power = -1;
            _injrate = -1;
            // The integer literal -1 converts implicitly to -1.0f for the float fields, so a later
            // comparison with -1 still matches exactly.
            _target = -1;
            _resolution = -1;
            _stdDev = -1;
            _tolerance = -1;
            _coding_flow_range = -1;
            _maxCorrection = -1; 

        }

        #region get_set

        public string TP 
        {
            get { return _tp; }
            set { _tp = value; }
        }

        public string NameTest 
        {
            get { return _name_test; }
            set { _name_test = value; }
        }

        public BoschTestsNames CodeField
        {
            get { return _bt; }
            set { _bt = value; }
        }

        public MeasurementType Measurement 
        {
            get { return _mt; }
            set { _mt = value; }
        }

        public int TimeAdj 
        {
            get { return _timeAdj; }
            set { _timeAdj = value; }
        }

        public int TimeMeas 
        {
            get { return _timeMeas; }
            set { _timeMeas = value; }
        }

        public int Pulser_HV 
        {
            get { return _v_power; }
            set { _v_power = value; }
        }

        public int Pressure 
        {
            get { return _pressione; }
            set { _pressione = value; }
        }

        public int RPM 
        {
            get { return _rpm; }
            set { _rpm = value; }
        }

        public int Pulse 
        {
            get { return _pulse; }
            set { _pulse = value; }
        }

        public int InjectionRate 
        {
            get { return _injrate; }
            set { _injrate = value; }
        }

        /// <summary>
        /// Target, Tolerance, StdDev, CodingFlowRange and Resolution all read -1.0f until loaded.
        /// </summary>
        public float Target 
        {
            get { return _target; }
            set { _target = value; }
        }

        public float Tolerance 
        {
            get { return _tolerance; }
            set { _tolerance = value; }
        }

        public float StdDev 
        {
            get { return _stdDev; }
            set { _stdDev = value; }
        }

        public float CodingFlowRange
        {
            get { return _coding_flow_range; }
            set { _coding_flow_range = value; }
        }

        public float Resolution 
        {
            get { return _resolution; }
            set { _resolution = value; }
        }

        public int MaxCorrection 
        {
            get { return this._maxCorrection; }
            set { this._maxCorrection = value; }
        }

        /// <summary>
        /// Position starts at -1, so an entry never given a place reads -1 and stays distinct from
        /// position 0.
        /// </summary>
        public int Position
        {
            get { return _pos; }
            set { _pos = value; }
        }

#endregion
     }
}
