using System;

namespace ZALVOTRA
{

    /// <summary>
    /// Licence identity of the device, stored in the local database. UpdateIdentity stores a new
    /// one after removing the first existing entry.
    /// </summary>
    public partial class Identity
    {
        private string _serial;
        private string _id_device;
        private DateTime _currdatetime;
        /// <summary>
        /// Licence expiry date, kept as a DateTime next to currdatetime.
        /// </summary>
        private DateTime _expLicDate;



        public string serial
        {
            get { return this._serial; }
            set { this._serial = value; }
        }
        public string id_device
        {
            get { return this._id_device; }
            set { this._id_device = value; }

        }
        public DateTime currdatetime
        {
            get { return this._currdatetime; }
            set { this._currdatetime = value; }

        }
        public DateTime expLicDate
        {
            get { return this._expLicDate; }
            set { this._expLicDate = value; }

        }
    }
}
