/*
 * Holds one activation record: serial number, id, activation time and last run time. These are
 * kept as plain get/set properties with no checks, so nulls and any dates are stored as given. The
 * second constructor only forwards each argument to its property.
 */
using System;

namespace ZALVOTRA
{
    public class DataActivation
    {
        private string _sn;
        private string _id;
        private DateTime _date_activation;
        /// <summary>
        /// Starts as DateTime.MinValue when the parameterless constructor is used and nothing sets
        /// it.
        /// </summary>
        private DateTime _last_execution;

        public string SerialNumber
        {
            set { this._sn = value; }
            get { return this._sn; }
        }
        public string id
        {
            set { this._id = value; }
            get { return this._id; }
        }
        public DateTime date_activation
        {
            set { this._date_activation = value; }
            get { return this._date_activation; }
        }
        public DateTime last_execution
        {
            get { return this._last_execution; }
            set { this._last_execution = value; }
        }

        /**
    * Constructeur par default(nécessaire pour la serialisation)
    */
        public DataActivation()
        {
        }

        /**
        * Constructeur d'initialisation
        */
        public DataActivation(String sn, String id, DateTime date_activation, DateTime last_execution)
        {
            this.SerialNumber = sn;
            this.id = id;
            this.date_activation = date_activation;
            this.last_execution = last_execution;
        }
    }
}
