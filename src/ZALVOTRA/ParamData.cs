/*
 * Holds one injector's parameter record as a plain mutable bag: each member is a private field
 * exposed through a get/set property with no validation or side effects, so whatever a caller
 * assigns is returned unchanged. The constructor sets response time, checksum, coefficient,
 * calibration id and nominal class to -1 and the encoding to NO_CODING. All other fields keep
 * their language defaults until set. Test steps hang off the record as a List of TestData reached
 * through ListTestData, which nothing here creates.
 */
using System.Collections.Generic;

namespace ZALVOTRA
{
    public class ParamData
    {
#region variabili_private

        private string _manufacturer;

        private string _model;

        private string _injname;

        private string _dataparam;

        private InjectorType _InjType;

		private Equipment _rk;

		private string _subs;

        private string _profile;

		private string _newprofile;

        /// <summary>
        /// _pressMax is not set by the constructor, so a maximum pressure that was never assigned
        /// reads as 0, not -1 like the integer fields set in the constructor.
        /// </summary>
        private int _pressMax;

        private int _respTime;

        private string _test_4_RspTime;

        private EncodingType _codeType;

        private int _k_coeff;

        private int _checksum;

        private int _CalibId;

        private int _nominalClass;

        private string _charsMap;

        private string _imgFileName;

        private string _refinj;

        /// <summary>
        /// _points also starts at 0, so a reader cannot tell a point count that was never set from
        /// an explicit 0.
        /// </summary>
        private int _points;

        private string _n1;

        private string _n2;

        private string _n3;

        private string _n4;

        private string _n5;

        private string _n6;

        private string _n7;

        private string _n8;

        private string _n9;

        private string _n10;

        private string _isal;

        private string _isav;

        private string _isavLp;

        private string _isavMp;

        private string _isavNp;

        /// <summary>
        /// _testDatas stays null until ListTestData is assigned; iterating or adding to it before
        /// that throws a NullReferenceException.
        /// </summary>
        private List<TestData> _testDatas;
#endregion

        /// <summary>
        /// Sets the fields whose unset state must differ from a real 0: a fresh instance reports
        /// ResponseTime == -1 and Checksum_M == -1, while MaxRequiredPressure and Points report 0.
        /// </summary>
        public ParamData()
        {
            _respTime = -1;
            // The encoding is set explicitly to NO_CODING, whichever EncodingType member has the
            // underlying value 0.
            _codeType = EncodingType.NO_CODING;
            _checksum = -1;
            _k_coeff = -1;
            _CalibId = -1;
            _nominalClass = -1; 
        }

#region get_set
		public string Manufacturer 
		{
			get { return this._manufacturer; }
			set { this._manufacturer = value; }
		}

		public string Model 
		{
			get { return this._model; }
			set { this._model = value; }
		}

		public string Injname 
		{
			get { return this._injname; }
			set { this._injname = value; }
		}

		public string DataParam 
		{
			get { return this._dataparam; }
			set { this._dataparam = value; }
		}

        /// <summary>
        /// InjType has no constructor default, so it holds default(InjectorType) until assigned.
        /// </summary>
        public InjectorType InjType
        {
            get { return _InjType; }
            set { _InjType = value; }
        }

		public Equipment RequiredKit 
		{
			get { return _rk; }
			set { _rk = value; }
		}

		public string SubscriptionNeeded 
		{
			get { return this._subs; }
			set { _subs = value; }
		}

		public string Profile 
		{
			get { return this._profile; }
			set { _profile = value; }
		}

		public string NewProfile 
		{
			get { return this._newprofile; }
			set { this._newprofile = value; }
		}

        public int MaxRequiredPressure
        {
            get { return this._pressMax; }
            set { _pressMax = value; }
        }

        /// <summary>
        /// Only the constructor and this setter write _respTime, so a value of -1 here means
        /// ResponseTime was never assigned or was set back to -1.
        /// </summary>
        public int ResponseTime 
        {
            get { return this._respTime; }
            set { _respTime = value; }
        }

        public string TestForResponseTime
        {
            get { return _test_4_RspTime; }
            set { _test_4_RspTime = value; }
        }

        public EncodingType CodeType
        {
            get { return this._codeType; }
            set { this._codeType = value; }
        }

        public int K_Coefficient 
        {
            get { return _k_coeff; }
            set { _k_coeff = value; }
        }

        /// <summary>
        /// Checksum_M returns -1 until a checksum is stored, since the constructor sets _checksum
        /// that way.
        /// </summary>
        public int Checksum_M
        {
            get { return _checksum; }
            set { _checksum = value; }
        }

        /// <summary>
        /// Calibration_Id follows the same rule: -1 until assigned.
        /// </summary>
        public int Calibration_Id 
        {
            get { return _CalibId; }
            set { _CalibId = value; }
        }

        public int NominalClass
        {
            get { return _nominalClass; }
            set { _nominalClass = value; }
        }

        public string CharsMap 
        {
            get { return _charsMap; }
            set { _charsMap = value; }
        }
        
        public string ImageFileName
        {
            get { return _imgFileName; }
            set { _imgFileName = value; }
        }

        public string RefInj 
        {
            get { return this._refinj; }
            set { this._refinj = value; }
        }

        public int Points 
        {
            get { return this._points; }
            set { this._points = value; }
        }

        public string Note1 
        {
            get { return this._n1; }
            set { this._n1 = value; }
        }

        public string Note2 
        {
            get { return this._n2; }
            set { this._n2 = value; }
        }

        public string Note3 
        {
            get { return this._n3; }
            set { this._n3 = value; }
        }

        public string Note4 
        {
            get { return this._n4; }
            set { this._n4 = value; }
        }

        public string Note5 
        {
            get { return this._n5; }
            set { this._n5 = value; }
        }

        public string Note6 
        {
            get { return this._n6; }
            set { this._n6 = value; }
        }

        public string Note7 
        {
            get { return this._n7; }
            set { this._n7 = value; }
        }

        public string Note8 
        {
            get { return this._n8; }
            set { this._n8 = value; }
        }

        public string Note9 
        {
            get { return this._n9; }
            set { this._n9 = value; }
        }

        public string Note10 
        {
            get { return this._n10; }
            set { this._n10 = value; }
        }

        public string IsaLow 
        {
            get { return this._isal; }
            set { this._isal = value; }
        }

        public string IsaVolume 
        {
            get { return this._isav; }
            set { this._isav = value; }
        }

        public string IsaVlp 
        {
            get { return this._isavLp; }
            set { this._isavLp = value; }
        }

        public string IsaVmp 
        {
            get { return this._isavMp; }
            set { this._isavMp = value; }
        }

        public string IsaVnp 
        {
            get { return this._isavNp; }
            set { this._isavNp = value; }
        }

        /// <summary>
        /// The setter keeps the caller's list reference rather than a copy, so items added through
        /// either the caller's variable or this property are seen by both. Assigning null leaves
        /// the record with no list again.
        /// </summary>
        public List<TestData> ListTestData 
        {
            get { return this._testDatas; }
            set { this._testDatas = value ; }
        }


#endregion
    }
}
