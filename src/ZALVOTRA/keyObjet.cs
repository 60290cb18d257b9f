/*
 * Carries a key's numeric type id, type name and serial number as plain settable properties; a new
 * instance has id 0 and null strings.
 */
namespace ZALVOTRA
{
    public class keyObjet
    {
        private int _id_key_type;
        private string _key_type;
        private string _key_sn;


        public int id_key_type
        {
            get { return this._id_key_type; }
            set { this._id_key_type = value; }
        }
        public string key_type
        {
            get { return this._key_type; }
            set { this._key_type = value; }
        }

        public string key_sn
        {
            get { return this._key_sn; }
            set { this._key_sn = value; }
        }

        public keyObjet()
        {
        }
    }
}
